/*
 * An amount picker for a bet. show binds it to a bet button whose child Text shows the amount. The
 * amount is entered by quick-add buttons or digit keys, and clickOK sends it for one side. show
 * must run before the other methods, because it sets text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickMoney : MonoBehaviour {
	private Button button;
	private Text text;
	private bool isTai;
	public GameObject chonNhanh;
	public GameObject keyBoard;
	private int currentMoney = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void showChonNhanh(){
		// Switching input modes resets the amount to 0.
		currentMoney = 0;
		text.text = "0";
		keyBoard.SetActive (false);
		chonNhanh.SetActive (true);
	}

	public void showKeyBoard(){
		currentMoney = 0;
		text.text = "0";
		keyBoard.SetActive (true);
		chonNhanh.SetActive (false);
	}

	public void clickChonNhanh(int money){
		currentMoney += money;
		// Amounts are capped at 99,999,999, so 99,999,000 + 5,000 becomes 99,999,999.
		if (currentMoney > 99999999) {
			currentMoney = 99999999;
		}
		text.text = FormatUtil.formatMoneyDetailNoUnit(currentMoney);
	}

	public void clickOK(){
		// Only amounts from 100 to 2,000,000 are sent. Anything else shows a toast and sends
		// nothing.
		if (currentMoney < 100) {
			GameController.Instance ().dialogManager.getToast ().OnShow ("Không thể cược ít hơn " + FormatUtil.formatMoneyDetail (100) + " trong 1 lượt cược!");
			return;
		} else if (currentMoney > 2000000) {
			GameController.Instance ().dialogManager.getToast ().OnShow ("Không thể cược nhiều hơn " + FormatUtil.formatMoneyDetail (2000000) + " trong 1 lượt cược!");
			return;
		}
		// An info request is sent before the bet and another after it.
		SendData.onGetInfoTX ();
		if (isTai) {
			// Side 1 is sent when isTai is set, side 0 otherwise.
			SendData.onRiseTX (1, currentMoney);
		} else {
			SendData.onRiseTX (0, currentMoney);
		}
		SendData.onGetInfoTX ();
	}

	public void clickKeyboard(string value){
		if (!value.Equals ("Xóa")) {
			// Appends the key as a digit: 1234 and "5" give 12345. Even the cap of 99,999,999 plus
			// one digit still fits an int, and the cap below then applies.
			currentMoney = int.Parse (currentMoney + value);
		} else {
			// "Xóa" removes the last digit: 1234 becomes 123, and any single digit becomes 0.
			if (currentMoney < 10) {
				currentMoney = 0;
			} else {
				currentMoney = int.Parse((currentMoney + "").Substring (0, (currentMoney + "").Length - 1));
			}
		}

		if (currentMoney > 99999999) {
			currentMoney = 99999999;
		}
		text.text = FormatUtil.formatMoneyDetailNoUnit(currentMoney);
	}
	
	public void show(Button buttonDatTai, bool isTai){
		this.text = buttonDatTai.GetComponentInChildren<Text> ();
		this.isTai = isTai;
		this.gameObject.SetActive (true);
		button = buttonDatTai;
	}

	public void hide(){
		this.gameObject.SetActive (false);
		// Hiding resets the amount and label, and restores the bet button's default sprite.
		this.currentMoney = 0;
		if (text != null) {
			text.text = "0";
		}
		if (button != null) {
			button.image.overrideSprite = Resources.Load<Sprite> (SpritePath.TX_BUTTONBET);
		}
	}
}
