using UnityEngine;
using UnityEngine.UI;

public class IAPItem : MonoBehaviour {
	public Image image;
	public Text text;
	private Product product;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClick(){
	}

	public void setInfo(Product _product,int id){
		product = _product;
		text.text = FormatUtil.formatMoneyDetailNoUnit (product.moneyGet);
		// The sprite is picked by appending id to SpritePath.PRODUCT, e.g. id 2 loads PRODUCT +
		// "2".
		image.overrideSprite = Resources.Load<Sprite>(SpritePath.PRODUCT + id);
	}
}
