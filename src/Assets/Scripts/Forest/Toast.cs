using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MyDialogs
{
    public Text textContain;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnShow(string contain)
    {
        base.OnShow();
        textContain.text = contain;
        // Drops any pending hide so each new message stays a full 2 seconds.
        CancelInvoke();
        Invoke("OnHide", 2);
    }
}
