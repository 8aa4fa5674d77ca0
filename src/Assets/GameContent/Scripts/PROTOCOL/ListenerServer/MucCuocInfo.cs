/// <summary>
/// Three ints with no check that money lies between minMoney and maxMoney.
/// </summary>
public class MucCuocInfo
{
    public int money, minMoney, maxMoney;
}
