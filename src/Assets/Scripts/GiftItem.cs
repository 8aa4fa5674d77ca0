/*
 * Fills one gift entry in a list from a GiftInfo and reports a click on it to the dialog returned
 * by getDialogDoiThuong. Type 1 gifts get a local sprite chosen by their telco code. Other gifts
 * get their image downloaded from info.links whenever the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GiftItem : MonoBehaviour {
	public Image image;
	public Text text;
	public GiftInfo info;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClick(){
		GameController.Instance ().dialogManager.getDialogDoiThuong ().setTemp (info);
	}

	/// <summary>
	/// The image loads only when the object becomes enabled while info is already set. Calling
	/// setInfo on an item that is already active does not start a download until it is disabled and
	/// enabled again.
	/// </summary>
	void OnEnable(){
		if (info != null && info.type != 1) {
			StartCoroutine (loadImage (info.links));
		}
	}

	public void setInfo(GiftInfo _info){
		info = _info;
		// The label is two words of the space-split name. Type 1 shows words 2 and 3, so "a b c d"
		// becomes "c d". Other types show words 0 and 1. If the name has too few words, the index
		// error is caught and the whole name is shown.
		string[] txt = info.name.Split (' ');
		if (info.type == 1) {
			try{
				text.text = txt[2] + " " + txt[3];
			}
			catch{
				text.text = info.name;
			}
			// A telco code other than these three leaves the sprite unchanged.
			if(info.telco.Equals("VMS")){
				image.overrideSprite = Resources.Load<Sprite>(SpritePath.MOBIFONE);
			}
			else if(info.telco.Equals("VNP")){
				image.overrideSprite = Resources.Load<Sprite>(SpritePath.VINAPHONE);
			}
			else if(info.telco.Equals("VTT")){
				image.overrideSprite = Resources.Load<Sprite>(SpritePath.VIETTEL);
			}
		}
		else{
			try{
				text.text = txt[0] + " " + txt[1];
			}
			catch{
				text.text = info.name;
			}
		}
	}

	IEnumerator loadImage(string url){
		// Waits one frame before starting the request.
		yield return null;
		WWW www = new WWW (url);
		yield return www;
		if (string.IsNullOrEmpty(www.error)) {
			Texture2D texture = www.texture;
			// The sprite covers the whole texture, with its pivot at the bottom-left corner (0,0).
			image.overrideSprite = Sprite.Create(texture , new Rect(0,0,texture.width,texture.height),new Vector2(0,0));
		}
		www.Dispose();
	}
}
