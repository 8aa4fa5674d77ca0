using System.Collections.Generic;

// The unread-mail count and the queue of notices the menu's marquee shows one after another.
public class AlertInfo
{
    public int numMess;
    Queue<AlertMess> messages = new Queue<AlertMess>();

    public void addMess(AlertMess mess) { messages.Enqueue(mess); }
    public string getAlertMessView() { return messages.Count == 0 ? "" : messages.Dequeue().mess; }
}
