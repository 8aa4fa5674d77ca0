/// <summary>
/// A ranking row of name, time, bet and win.
/// </summary>
public class TopPlayerSlotInfo
{
    public string name, time;
    public int bet, win;
}
