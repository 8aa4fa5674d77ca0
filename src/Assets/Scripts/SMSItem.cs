/*
 * Shows one SMS top-up option and passes its SMSInfo to the dialog from getDialogNapTien when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SMSItem : MonoBehaviour {
	public Text textCharge;
	public Text textGet;
	private SMSInfo info;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(SMSInfo _info){
		info = _info;
		// The first label uses moneyGet after "Nạp". The second shows moneyCharge with "đ"
		// appended.
		textCharge.text = "Nạp " + FormatUtil.formatMoney (_info.moneyGet);
		textGet.text = FormatUtil.formatMoneyDetailNoUnit (_info.moneyCharge) + "đ";
	}

	public void onClick(){
		GameController.Instance ().dialogManager.getDialogNapTien ().clickSMSItem (info);

	}
}
