/// <summary>
/// A chat line as data: the sender's nick and the message text.
/// </summary>
public class ChatMessage
{
    public string nick;
    public string msg;
}
