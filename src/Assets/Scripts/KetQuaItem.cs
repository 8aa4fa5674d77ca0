/*
 * Fills one end-of-game result row: the player name, the signed money change and, when present,
 * the player's cards laid out by a CardGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class KetQuaItem : MonoBehaviour {
	public Text nameText;
	public Text moneyText;
	public GameObject cards;
	public Transform cardPosition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(PlayerInfoOver info, int gameID){
		// The name is shortened by formatLongString to length 12. The current player also gets "
		// (Tôi)" appended and shown in green.
		nameText.text = FormatUtil.formatLongString (info.full_name, 12);
		if (info.isMe) {
			nameText.text += " (Tôi)";
		}
		nameText.color = info.isMe ? Color.green : Color.white;
		// Zero and positive amounts get "+", negative ones get "-" before the absolute value. Only
		// a strictly positive amount turns yellow, so zero shows "+" in white.
		moneyText.text = (info.money>=0?"+":"-") + FormatUtil.formatMoney (Mathf.Abs (info.money));
		moneyText.color = info.money > 0 ? Color.yellow : Color.white;
		CardGroup cg = cards.GetComponent<CardGroup>();
		// The group is cleared first, so reusing the row for a player without cards leaves it
		// empty.
		cg.Clear();
		if(info.cards != null){
			cg.cardType = GameIDMap.Get (gameID).cardType;
			float scale = 0.5f;
			float extra = 0.5f;
			// Game ids 1 and 3 overlap the cards more tightly, with extra 0.45. Every other id
			// keeps 0.5.
			switch (gameID) {
			case 1:
			case 3:
				extra = 0.45f;
				break;
			case 6:
				extra = 0.5f;
				break;
			}
			// Card spacing is card width × 0.5 scale × RATIO × extra. With width 100, RATIO 1 and
			// game 1, that is 100 × 0.5 × 1 × 0.45 = 22.5.
			float space = CONST.CARD_SIZE_WIDTH * scale * CONST.RATIO * extra;
			cg.CreateCardArray(new Hand(gameID,info.cards), info.cards.Length, null, cardPosition.position, space, false,scale);
		}
	}
}
