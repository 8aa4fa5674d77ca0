/// <summary>
/// One Trứng phục sinh history row; startSpine in TrungPhucSinh fills every field.
/// </summary>
public class HistorySlot
{
    public long idMatch;
    public string time;
    public int win;
    public int bet;
    public int lineBet;
    public sbyte[] result;
}
