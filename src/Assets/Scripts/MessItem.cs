/*
 * Shows one inbox message. Its text color depends on read state, and the item handles opening or
 * deleting the message through server requests and dialogs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessItem : MonoBehaviour {
	public Text textNoiDung;
	public Text textFrom;
	public Text textTime;
	private MessInfo info;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the inbox dialog and shows the message body in the reader dialog. A read request is
	/// sent only if the message is still unread.
	/// </summary>
	public void onClick(){
		GameController.Instance ().dialogManager.getDialogHomThu ().OnHide ();
		GameController.Instance ().dialogManager.getDialogDocThu ().OnShow (info.noiDung);
		if (info.isread == 0) {
			SendData.onReadMessage (info.id);
		}
	}

	public void onDelete(){
		GameController.Instance ().dialogManager.getDialogConfirm ().OnShow ("Bạn có muốn xóa tin nhắn này?", () => {
			// The unread counter goes down only for an unread message and only while it is above
			// zero, so it never goes negative.
			if(info.isread == 0 && InfoGame.alertInfo.numMess>0){
				InfoGame.alertInfo.numMess--;
			}
			SendData.onDelMessage (info.id);
			GameController.Instance ().dialogManager.getDialogHomThu ().OnHide ();
		});
	}

	public void initInfo(MessInfo _info){
		info = _info;
		textNoiDung.text = info.noiDung;
		textFrom.text = "Từ: " + info.guitu;
		textTime.text = "Lúc: " + info.guiLuc;

		// Unread messages use the first color. Read ones (isread 1) use half-transparent white.
		Color c = new Color (0, 255, 255);
		if (info.isread == 1) {
			c = new Color (1, 1, 1, 0.5f);
		}

		textNoiDung.color = c;
		textFrom.color = c;
		textTime.color = c;
	}
}
