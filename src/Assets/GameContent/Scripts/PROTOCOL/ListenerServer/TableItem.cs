/// <summary>
/// A lobby table row whose id is a short, unlike the int counts.
/// </summary>
public class TableItem
{
    public short id;
    public int status, nUser, isLock, money, needMoney, maxMoney, maxUser;
}
