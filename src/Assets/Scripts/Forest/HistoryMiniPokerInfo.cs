/// <summary>
/// One MiniPoker history row: match id, bet, win, time, result.
/// </summary>
public class HistoryMiniPokerInfo
{
    public long idMatch;
    public int bet;
    public int win;
    public string time;
    public int[] result;
}
