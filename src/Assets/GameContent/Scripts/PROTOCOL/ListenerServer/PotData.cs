/// <summary>
/// One pot's amount and the names in moneyDataName.
/// </summary>
public class PotData
{
    public int money;
    public string[] moneyDataName;
}
