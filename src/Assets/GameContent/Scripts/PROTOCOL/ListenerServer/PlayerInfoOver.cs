/// <summary>
/// An end-of-game row; isMe marks the local player's row.
/// </summary>
public class PlayerInfoOver
{
    public string name, full_name;
    public int rank, money, score, pos;
    public bool isMe;
    public int[] cards;
}
