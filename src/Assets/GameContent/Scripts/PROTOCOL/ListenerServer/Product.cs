/// <summary>
/// A key and a moneyCharge string paired with an int moneyGet.
/// </summary>
public class Product
{
    public string key, moneyCharge;
    public int moneyGet;
}
