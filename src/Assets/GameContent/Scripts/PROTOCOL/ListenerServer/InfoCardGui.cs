/// <summary>
/// Two ints and the guiToi string, filled in from outside.
/// </summary>
public class InfoCardGui
{
    public int card, phomIndex;
    public string guiToi;
}
