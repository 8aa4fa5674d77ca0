/// <summary>
/// A plain record of five ints and three strings with no behaviour.
/// </summary>
public class GiftInfo
{
    public int id, type, cost, price, reqMoney;
    public string name, telco, links;
}
