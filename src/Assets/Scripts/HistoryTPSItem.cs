/*
 * Fills one history row for a slot round from a HistorySlot: round id, time, line bet, bet, the
 * winning lines and the win amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryTPSItem : MonoBehaviour {
	public Image bkg;
	public Text textPhien;
	public Text textThoiGian;
	public Text textDongCuoc;
	public Text textDatCuoc;
	public Text textDongTrung;
	public Text textNhan;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(int index, HistorySlot info){
		if (index % 2 == 0) {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_1);
		} else {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_2);
		}
		textPhien.text = "#" + info.idMatch;
		textThoiGian.text = info.time;
		textNhan.text = FormatUtil.formatMoneyDetailNoUnit(info.win);
		textDongCuoc.text = info.lineBet + "";
		textDatCuoc.text = FormatUtil.formatMoneyDetail(info.bet);
		string rs = "";
		// Each result entry is shown plus one and followed by a space, so [0, 4] becomes "1 5 "
		// with a trailing space.
		for (int i =0; i< info.result.Length; i++) {
			rs += (info.result [i] + 1) + " ";
		}
		textDongTrung.text = rs;
		// This assignment runs last, so the win text is formatted with formatMoneyDetail.
		textNhan.text = FormatUtil.formatMoneyDetail (info.win);
	}
}
