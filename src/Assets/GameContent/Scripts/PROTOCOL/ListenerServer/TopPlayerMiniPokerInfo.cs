/// <summary>
/// A ranking row whose card array holds that hand's cards.
/// </summary>
public class TopPlayerMiniPokerInfo
{
    public string name, time;
    public int bet, win;
    public int[] card;
}
