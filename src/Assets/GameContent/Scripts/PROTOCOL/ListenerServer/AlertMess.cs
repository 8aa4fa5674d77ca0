/// <summary>
/// A link and text pair. AlertInfo queues these and shows only mess.
/// </summary>
public class AlertMess
{
    public string link, mess;
}
