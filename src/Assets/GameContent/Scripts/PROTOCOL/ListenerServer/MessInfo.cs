/// <summary>
/// A mail entry whose isread field is an int, not a bool.
/// </summary>
public class MessInfo
{
    public int id, isread, type;
    public string guitu, guiLuc, noiDung;
}
