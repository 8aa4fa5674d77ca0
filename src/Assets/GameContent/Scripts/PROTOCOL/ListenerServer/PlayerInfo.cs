/// <summary>
/// A seat record with the nick, the money and three flags.
/// </summary>
public class PlayerInfo
{
    public string nick, full_name, url_avatar;
    public int pos, posServer, money, gender, folowMoney;
    public bool isReady, isMaster, isVisibleInvite;
}
