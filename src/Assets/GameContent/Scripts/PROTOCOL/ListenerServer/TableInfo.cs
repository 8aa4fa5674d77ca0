/// <summary>
/// A table record with a PlayerInfo per seat next to its settings and master.
/// </summary>
public class TableInfo
{
    public int numberPlayer, idTable, moneyTable, rule, playerLength, timerTurnTable, currentMinMoney, currentMaxMoney;
    public string master;
    public bool isPlaying;
    public PlayerInfo[] playerInfo;
}
