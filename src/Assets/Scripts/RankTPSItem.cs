/*
 * Fills one slot leaderboard row with an alternating background and the time, name, bet and win.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTPSItem : MonoBehaviour {
	public Image bkg;
	public Text textTime;
	public Text textName;
	public Text textBet;
	public Text textWin;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(int index, TopPlayerSlotInfo info){
		// Even indexes use BKG_1 and odd ones BKG_2.
		if (index % 2 == 0) {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_1);
		} else {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_2);
		}
		textTime.text = info.time;
		textName.text = info.name;
		textBet.text = FormatUtil.formatMoneyDetail (info.bet);
		textWin.text = FormatUtil.formatMoneyDetail (info.win);
	}
}
