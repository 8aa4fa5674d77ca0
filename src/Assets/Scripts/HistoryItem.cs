/*
 * Fills one row of a history table from a HistoryTXInfo, with row backgrounds alternating by
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryItem : MonoBehaviour {
	public Image bkg;
	public Text textPhien;
	public Text textThoiGian;
	public Text textCuaDat;
	public Text textKetQua;
	public Text textDat;
	public Text textTraLai;
	public Text textNhan;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(int index, HistoryTXInfo info){
		// Even indexes get BKG_1 and odd ones BKG_2, so rows 0, 1, 2 show 1, 2, 1.
		if (index % 2 == 0) {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_1);
		} else {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_2);
		}
		textPhien.text = "#" + info.id;
		textThoiGian.text = info.time;
		// A cuaDat of 1 shows "Tài". Any other value shows "Xỉu".
		textCuaDat.text = info.cuaDat == 1?"Tài":"Xỉu";
		// Shows the three faces joined by dashes, followed by the result from getRs. For faces 2,
		// 5 and 6 this gives "2-5-6 " and then that text.
		textKetQua.text = info.result.face1 + "-" + info.result.face2 + "-" + info.result.face3 + " " + info.result.getRs ();
		textDat.text = FormatUtil.formatMoneyDetailNoUnit(info.dat);
		textTraLai.text = FormatUtil.formatMoneyDetailNoUnit(info.traLai);
		textNhan.text = FormatUtil.formatMoneyDetailNoUnit(info.nhan);
	}
}
