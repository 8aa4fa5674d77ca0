/// <summary>
/// A table snapshot: seats as PlayerInfoTable and pots as PotData, plus turn, timer and card
/// counts.
/// </summary>
public class OnInfoPlayer
{
    public string turnName, nickbaoxam, name, tN;
    public int time, numCardDeck, timebaoxam, turnType, changeCardTime, totalCardNoc, preCard, type, moneyGa;
    public string[] playingName;
    public PlayerInfoTable[] playerInfo;
    public int[] numCards, tableCards;
    public PotData[] potData;
}
