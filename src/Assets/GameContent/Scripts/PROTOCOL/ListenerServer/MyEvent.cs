/// <summary>
/// Five strings, dateOpen and dateEnd included, all kept as text.
/// </summary>
public class MyEvent
{
    public string title, content, link, dateOpen, dateEnd;
}
