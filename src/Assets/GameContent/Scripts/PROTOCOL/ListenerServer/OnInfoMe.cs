/// <summary>
/// Adds further ints, card arrays, names and flags on top of PlayerInfoTable's per-seat fields.
/// </summary>
public class OnInfoMe : PlayerInfoTable
{
    public int haveRegisterLeave, turnTime, time, money, moneyInPot, isBet, numCardDaGui;
    public int[] cardHand, cardFire, tableCards;
    public string turnName, nickFire;
    public bool hasGetCard, isDrop, isGui;
}
