/// <summary>
/// A ranking entry whose constructor takes rank, name and money in that order.
/// </summary>
public class TopPlayerTXInfo
{
    public int rank, money;
    public string name;

    public TopPlayerTXInfo(int rank, string name, int money)
    {
        this.rank = rank;
        this.name = name;
        this.money = money;
    }
}
