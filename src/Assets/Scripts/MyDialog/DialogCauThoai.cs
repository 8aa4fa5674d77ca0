/*
 * An in-game chat dialog with three panels: emotes, quick-chat phrases and message history.
 * Exactly one panel is visible at a time, and history is the default. Quick-chat buttons are built
 * from InfoGame.ListChat and grouped by game ID, so each showing displays only general phrases and
 * those for the current game. Incoming messages are added to a history capped at MAX_CHAT_HISTORY.
 * Any send goes through sendChatMessage, which ignores empty text and hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogCauThoai : MyDialogs
{

    public enum FOCUS
    {
        EMO,
        QUICK_CHAT,
        HISTORY_CHAT
    }

    public GameObject scrollEmo;
    public GameObject scrollQuickChat;
    public GameObject scrollHistoryChat;
    public InputField textChat;
    public GameObject prefabButtonQuickChat;
    public GameObject prefabChatMessageHistory;
    public GameObject contentEmo;
    public GameObject contentQuickchat;
    public GameObject contentHistoryChat;
    public static int MAX_CHAT_HISTORY = 20;
    private FOCUS currentFocus;
    private List<Button> emoButtonList = new List<Button>();
    private List<GameObject> chatMessageList = new List<GameObject>();
    /// <summary>
    /// Keyed by game ID, where -1 marks phrases that are shown in every game.
    /// </summary>
    private Dictionary<int, List<GameObject>> listQuickChat = new Dictionary<int, List<GameObject>>();

    // Use this for initialization
    void Start()
    {
        // Emotes and quick chat are built once here, so later changes to ListChat need a new call
        // to InitQuickchatContent.
        InitEmoContent();
        InitQuickchatContent();
        SetFocus(FOCUS.HISTORY_CHAT);
        OnShow();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnShow()
    {
        base.OnShow();
        // Refreshes which quick-chat buttons are visible for the current game each time the dialog
        // opens.
        OnShowQuickChat();
        SetFocus(FOCUS.HISTORY_CHAT);
    }

    public void OnChatMessage(ChatMessage chatMsg)
    {
        GameObject chatObj = Instantiate(prefabChatMessageHistory);
        chatMessageList.Add(chatObj);
        // Adding the 21st message destroys the oldest one, so at most 20 stay in the history.
        if (chatMessageList.Count > MAX_CHAT_HISTORY)
        {
            GameObject first = chatMessageList[0];
            chatMessageList.Remove(first);
            Destroy(first);
        }
        ChatMessageItem item = chatObj.GetComponent<ChatMessageItem>();
        item.SetMessage(chatMsg);
        chatObj.transform.SetParent(contentHistoryChat.transform);
        chatObj.transform.localScale = Vector3.one;
        // A normalized position of 0 scrolls to the bottom, where the newest message sits.
        scrollHistoryChat.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;

    }

    public void OnShowQuickChat()
    {
        foreach (KeyValuePair<int, List<GameObject>> item in listQuickChat)
        {
            // The check for a null instance lets this run before the GameController exists, in
            // which case only general (-1) phrases are shown.
            bool active = item.Key == -1 || (GameController.Instance() != null && item.Key == GameController.Instance().gameID);
            for (int i = 0; i < item.Value.Count; ++i)
            {
                item.Value[i].SetActive(active);
            }
        }
    }

    public void InitEmoContent()
    {
        // Creates emotes numbered 1 to 30, each loading the sprite named "emo" followed by its
        // number.
        for (int i = 1; i <= 30; i++)
        {
            CreateEmo(i);
        }
    }

    public void InitQuickchatContent()
    {
        EmptyQuickChat();
        
        foreach (KeyValuePair<int, List<string>> item in InfoGame.ListChat)
        {
            List<string> ls = item.Value;
            // The list for each game ID is created before its buttons, because CreateQuickChat
            // adds to listQuickChat[gameID] and would throw for a missing key.
            listQuickChat[item.Key] = new List<GameObject>();
            for (int i = 0; i < ls.Count; i++)
            {
                CreateQuickChat(ls[i], item.Key);
            }
        }
    }

    public void EmptyQuickChat()
    {
        foreach (KeyValuePair<int, List<GameObject>> item in listQuickChat)
        {   
            for (int i = 0; i < item.Value.Count; ++i){
                Destroy(item.Value[i]);
            }
        }   
        listQuickChat.Clear();
    }

    public void CreateQuickChat(string chatMsg, int gameID)
    {
        GameObject objButton = Instantiate(prefabButtonQuickChat);
        objButton.GetComponentInChildren<Text>().text = chatMsg;
        objButton.transform.SetParent(contentQuickchat.transform);
        objButton.transform.localScale = Vector3.one;
        // The phrase text is captured by the click handler, so a click sends exactly the text
        // shown on the button.
        objButton.GetComponent<Button>().onClick.AddListener(() => { sendChatMessage(chatMsg); });
        listQuickChat[gameID].Add(objButton);
    }

    public void CreateEmo(int index)
    {
        GameObject objButton = new GameObject();
        objButton.AddComponent<Image>();
        objButton.AddComponent<Button>();
        objButton.transform.SetParent(contentEmo.transform);
        Image image = objButton.GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(SpritePath.EMO + "emo" + index);
        image.transform.localScale = Vector3.one;
        image.SetNativeSize();
        Button btn = objButton.GetComponent<Button>();
        // An emote is sent as the plain chat text "emo" followed by its number, such as "emo7".
        btn.onClick.AddListener(() => { sendChatMessage("emo" + index); });
        emoButtonList.Add(objButton.GetComponent<Button>());
    }

    public void SetFocus(FOCUS select)
    {
        // Choosing the emote or quick-chat panel while it is already open switches back to
        // history, so those buttons act as toggles.
        if (currentFocus == select && currentFocus != FOCUS.HISTORY_CHAT)
        {
            currentFocus = FOCUS.HISTORY_CHAT;
        }
        else
        {
            currentFocus = select;
        }
        scrollEmo.SetActive(currentFocus == FOCUS.EMO);
        scrollQuickChat.SetActive(currentFocus == FOCUS.QUICK_CHAT);
        scrollHistoryChat.SetActive(currentFocus == FOCUS.HISTORY_CHAT);
        if (currentFocus == FOCUS.HISTORY_CHAT)
        {
            scrollHistoryChat.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }

    }

    public void onClickEmo()
    {
        SetFocus(FOCUS.EMO);
    }

    public void onClickQuickChat()
    {
        SetFocus(FOCUS.QUICK_CHAT);
    }


    public void onClickSendChat()
    {
        sendChatMessage(textChat.text);
        // The input is cleared even when the send was skipped because the text was empty.
        textChat.text = string.Empty;
    }

    public void sendChatMessage(string chatMsg)
    {
        // Null or empty text is dropped and the dialog stays open.
        if (chatMsg == null || chatMsg.Length == 0)
        {
            return;
        }
        SendData.onSendMsgChat(chatMsg);
        // Every successful send, including emotes and quick chat, closes the dialog.
        OnHide();
    }
}
