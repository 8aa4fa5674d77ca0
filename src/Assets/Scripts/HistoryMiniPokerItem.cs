/*
 * Fills one mini poker history row, with alternating backgrounds and the result cards shown as
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryMiniPokerItem : MonoBehaviour {
	public Image bkg;
	public Text textPhien;
	public Text textThoiGian;
	public Text textMucCuoc;
	public Text textKetQua;
	public Text textNhan;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(int index, HistoryMiniPokerInfo info){
		if (index % 2 == 0) {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_1);
		} else {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_2);
		}
		textPhien.text = "#" + info.idMatch;
		textThoiGian.text = info.time;
		textMucCuoc.text = FormatUtil.formatMoneyDetailNoUnit(info.bet);
		textNhan.text = FormatUtil.formatMoneyDetailNoUnit(info.win);
		// Builds a Hand with game id 8 from the result bytes and shows its getAllCardsString2
		// text.
		textKetQua.text = (new Hand (8, info.result)).getAllCardsString2 ();
	}
}
