/*
 * Shows one chat line as the sender's nick, a colon and the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatMessageItem : MonoBehaviour
{
    public Text text;

    public void SetMessage(ChatMessage chatMsg)
    {
        text.text = chatMsg.nick + ": " + chatMsg.msg;
    }
}
