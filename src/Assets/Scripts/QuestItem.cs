/*
 * Shows one quest with its icon, reward, progress and one of three buttons chosen by status. It
 * sends a completion request, opens the screen tied to the quest type, or shows a toast that the
 * reward was taken.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class QuestItem : MonoBehaviour {
	public Image imageIcon;
	public Text textMoney;
	public Text textName;
	public Text textProgress;
	public Text textDescription;
	public Button buttonNhanThuong;
	public Button buttonDangLam;
	public Button buttonDaNhan;
	private MyQuest questInfo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void clickNhanThuong(){
		SendData.onSendCompleteQuest (questInfo.id);
	}

	public void clickDangLam(){
		// Type 0 uses the SMS flow. Types 1 to 4 open the dialog or game linked to the type, and
		// any other type opens nothing. In every case the quest dialog is then hidden.
		switch (questInfo.type) {
		case 0:
			// When isActive9029 is set, the SMS dialog is shown. Otherwise a confirm dialog sends
			// the SMS with the stored syntax and port.
			if (InfoGame.isActive9029) {
				GameController.Instance().dialogManager.getDialogSMS9029().OnShow(InfoGame.activeSMS.mess,InfoGame.activeSMS);
				
			} else {
				GameController.Instance ().dialogManager.getDialogConfirm ().OnShow (InfoGame.activeSMS.mess, () => {
					GameController.sendSMS (InfoGame.activeSMS.syntax, InfoGame.activeSMS.port);
				});
			}
			break;
		case 1:
			GameController.Instance().dialogManager.getDialogTextField().OnShow(2);
			break;
		case 2:
			GameController.Instance().dialogManager.getMiniPoker().OnShow();
			break;
		case 3:
			GameController.Instance().dialogManager.getTrungPhucSinh().OnShow();
			break;
		case 4:
			GameController.Instance().dialogManager.getTaiXiu().OnShow();
			break;
		}
		GameController.Instance ().dialogManager.getDialogQuest ().OnHide ();
	}

	public void clickDaNhan(){
		GameController.Instance ().dialogManager.getToast ().OnShow ("Bạn đã nhận thưởng");
	}

	public void setInfo(MyQuest myQuest){
		// The icon suffix is type + 1, so type 2 loads NHIEMVU + "3".
		imageIcon.overrideSprite = Resources.Load<Sprite> (SpritePath.NHIEMVU + (1+myQuest.type));
		textMoney.text = "+" + FormatUtil.formatMoney(myQuest.money);
		textName.text = myQuest.name;
		textDescription.text = myQuest.des;
		textProgress.text = myQuest.process + "/" + myQuest.require;
		questInfo = myQuest;
		// All three buttons are hidden and then one is shown: status 0 shows buttonDangLam, 1
		// shows buttonNhanThuong and -1 shows buttonDaNhan. Any other status shows none.
		buttonNhanThuong.gameObject.SetActive (false);
		buttonDangLam.gameObject.SetActive (false);
		buttonDaNhan.gameObject.SetActive (false);
		if (myQuest.status == 0) {
			buttonDangLam.gameObject.SetActive (true);
		} else if (myQuest.status == 1) {
			buttonNhanThuong.gameObject.SetActive (true);
		} else if (myQuest.status == -1) {
			buttonDaNhan.gameObject.SetActive (true);
		}
	}
}
