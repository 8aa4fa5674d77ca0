/// <summary>
/// One chi's result: a PlayerInfoMauBinh per player, each with its card ints.
/// </summary>
public class MauBinhRankInfo
{
    public int chi;
    public PlayerInfoMauBinh[] playerInfo;

    public class PlayerInfoMauBinh
    {
        public string name;
        public int typeCard, moneyEarn;
        public int[] cardChi;
    }
}
