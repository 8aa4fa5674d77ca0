/// <summary>
/// One ranked entry with its cards held as a raw sbyte array.
/// </summary>
public class InfoWinTo
{
    public string name;
    public int rank, money, type, typeCard;
    public sbyte[] arrCard;
}
