/*
 * Shows one transaction history row with its name, status text, request time and a cancel button.
 * The cancel button asks for confirmation and then sends a reject request for the stored trans_id.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LichSuItem : MonoBehaviour {
	public Image bkg;
	public Text textName;
	public Text textTrangThai;
	public Text textTime;
	public Button buttonHuyGiaoDich;
	private TransactionItem info;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setInfo(TransactionItem _info,int i){
		this.info = _info;
		if (i % 2 == 0) {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_1);
		} else {
			bkg.overrideSprite = Resources.Load<Sprite>(SpritePath.DOITHUONG_BKG_2);
		}
		textName.text = info.giftname;

		// The cancel button is hidden first and then shown again only for status 1, so a reused
		// row never keeps it by mistake.
		buttonHuyGiaoDich.gameObject.SetActive (false);

		if (info.status == 1) {
			buttonHuyGiaoDich.gameObject.SetActive (true);
			textTrangThai.text = "chờ duyệt";
			textTrangThai.color = Color.white;
		} else if (info.status == 3) {
			textTrangThai.text = "đang duyệt";
			textTrangThai.color = Color.cyan;
		} else if (info.status == 5) {
			textTrangThai.text = "thành công";
			textTrangThai.color = Color.yellow;
		}
		textTime.text = info.request_time;
	}

	public void clickHuyGD(){
		// The reject request and the waiting dialog run only after the user confirms.
		GameController.Instance ().dialogManager.getDialogConfirm ().OnShow ("Bạn muốn hủy giao dịch này?", () => {
			SendData.onRejectTrans(info.trans_id);
			GameController.Instance().dialogManager.getDialogWaiting().OnShow();
		});
	}
}
