/*
 * Fills one leaderboard row with an alternating background, rank, name and money.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour {
	public Image bkg;
	public Text textRank;
	public Text textName;
	public Text textMoney;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(int index, TopPlayerTXInfo info){
		if (index % 2 == 0) {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_1);
		} else {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_2);
		}
		// The index is zero-based, so index 0 shows rank "1".
		textRank.text = (1 + index) + "";
		textName.text = info.name;
		textMoney.text = FormatUtil.formatMoneyDetail(info.money);
	}
}
