/*
 * One row of a friend invite list. Clicking it sends an invite for the stored nick and tells the
 * DialogMoiBan cached in Start which row was used.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoiBanItem : MonoBehaviour {
	public Text nameText;
	public Text moneyText;
	private DialogMoiBan parent;
	private string nick;
	// Use this for initialization
	void Start () {
		parent = GameController.Instance ().dialogManager.getDialogMoiBan ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClickMoiChoi(){
		// The invite uses info.name. The row displays full_name shortened to 20.
		SendData.onInviteFriend (nick);
		parent.onClickMoiChoi (gameObject);
	}

	public void setInfo(InviteProfile info){
		nick = info.name;
		nameText.text = FormatUtil.formatLongString (info.full_name, 20);
		moneyText.text = info.value;
	}
}
