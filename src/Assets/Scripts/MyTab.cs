/*
 * A tab bar in which image[i] is the button for tab i and groups[i] is its content. Only one tab
 * is shown as focused at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTab : MonoBehaviour {

	public Image[] image;
    public GameObject[] groups;
	private TabEvent secondEvent;
	public int value = 0;

	/// <summary>
	/// An optional callback run after each focus change.
	/// </summary>
	public delegate void TabEvent();

	// Use this for initialization
	void Start () {
		// Start applies the initial value. A second event set before Start fires here, but one set
		// later fires only on later changes.
		setFocus (value);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setFocus(int id){
		value = id;
		// groups must be at least as long as image. Null entries are allowed and simply have no
		// content to toggle.
		for (int i = 0; i < image.Length; i++) {
			image [i].overrideSprite = Resources.Load<Sprite>(SpritePath.BUTTON_TAB);
			if(groups[i] != null)
				groups [i].SetActive (false);
		}
		image [id].overrideSprite = Resources.Load<Sprite> (SpritePath.BUTTON_TAB_FOCUS);
		if (groups [id] != null)
			groups [id].SetActive (true);
		if(secondEvent!= null)
			secondEvent ();
	}

	public void setSecondEvent(TabEvent _secondEvent){
		secondEvent = _secondEvent;
	}

	public void setVisible(int id, bool isVisible){
		image [id].gameObject.SetActive (isVisible);
	}

	public int countTab(){
		int count = 0;
		for(int i=0;i< image.Length;i++){
			// Counts only tabs active in the hierarchy, so an inactive tab bar returns 0.
			if(image[i].gameObject.activeInHierarchy){
				count++;
			}
		}
		return count;
	}
}
