/// <summary>
/// A plain record of four ints plus timeOpen and timeClose strings; it has no logic.
/// </summary>
public class GameInfo
{
    public int id, status, index, indexWeb;
    public string timeOpen, timeClose;
}
