/*
 * Event dialog: one tab button per entry in InfoGame.listEvent. The focused event's title, dates
 * and content are shown, and its link is opened on demand.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogEvent : MyDialogs
{

    public Button[] eventButtons;
    public Text textTime;
    public Text textContent;
    /// <summary>
    /// Link of the focused event. clickDetail opens it.
    /// </summary>
    String link;

    void Start()
    {

    }

    void Update()
    {

    }
    public void clickDetail()
    {
        Application.OpenURL(link);
    }

    public void setFocus(int id)
    {
        for (int i = 0; i < eventButtons.Length; i++)
        {
            eventButtons[i].image.overrideSprite = Resources.Load<Sprite>(SpritePath.EVENT_BKG_2);
        }
        // Every button is first reset to the unfocused sprite, then only this one gets the focused
        // sprite.
        eventButtons[id].image.overrideSprite = Resources.Load<Sprite>(SpritePath.EVENT_BKG_1);
        // The text is only updated when the id has an event, so an extra button keeps the old
        // text.
        if (InfoGame.listEvent.Count > id)
        {
            textContent.text = InfoGame.listEvent[id].content;
            textTime.text = "Sự kiện bắt đầu: " + InfoGame.listEvent[id].dateOpen + ", kết thúc: " + InfoGame.listEvent[id].dateEnd;
            link = InfoGame.listEvent[id].link;
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < eventButtons.Length; i++)
        {
            eventButtons[i].gameObject.SetActive(false);
        }
        // Requires eventButtons to have at least as many entries as there are events.
        for (int i = 0; i < InfoGame.listEvent.Count; i++)
        {
            eventButtons[i].gameObject.SetActive(true);
            eventButtons[i].GetComponentInChildren<Text>().text = InfoGame.listEvent[i].title;
        }
        if (InfoGame.listEvent.Count > 0)
        {
            setFocus(0);
        }
    }
}
