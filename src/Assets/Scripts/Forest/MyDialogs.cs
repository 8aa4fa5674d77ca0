/*
 * Base class for the dialogs. OnShow and OnHide set isShowing and activate or deactivate the
 * GameObject, and each enable moves it to the last sibling so it draws above its siblings.
 */
using UnityEngine;

public class MyDialogs : MonoBehaviour {
    public GameObject group;
    [HideInInspector]
    public bool isShowing = false;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    public virtual void OnHide()
    {
        isShowing = false;
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        transform.SetAsLastSibling();
    }
    public virtual void OnShow()
    {
        isShowing = true;
        gameObject.SetActive(true);
    }
}
