//Cards chosen to play in Tiến lên (1) and Sâm (6): s, tk, trk, fk, str or sp
public class ChosenHand : Hand
{
    public bool isValid;
    public string handType = string.Empty;
    public float value;
    public bool isBuster;

    public ChosenHand(int gameID) : base(gameID)
    {
    }
    public ChosenHand(int gameID, string[] cardStr) : base(gameID, cardStr)
    {
    }
    public ChosenHand(int gameID, ChosenHand cards) : base(gameID, cards)
    {
    }
    public ChosenHand(ChosenHand cards) : base(cards.gameID, cards)
    {
    }

    /// <summary>
    /// Sorts the list in place and then sets handType, isValid, isBuster and value from the cards,
    /// so call it again after any change to the cards.
    /// </summary>
    public void setHand()
    {
        //Sâm straights may start with A-2 or 2 before 3: A counts 1 and 2 counts 2 there
        bool wrap = isSam && have2InHand() != null && haveValueInHand(3) != null;
        Sort((c1, c2) => rank(c1, wrap).CompareTo(rank(c2, wrap)));
        int count = Count;
        // After the sort, equal values at both ends mean that every card has that face.
        bool sameFace = count > 0 && this[0].getValue() == this[count - 1].getValue();
        bool straight = count >= 3 && (wrap || this[count - 1].getValue() < 15);
        // Pairs rise one face at a time, so an odd index must equal the card before it and an even
        // index must be one more; for example, 3 3 4 4 5 5 passes.
        bool straightPair = !isSam && count >= 6 && count % 2 == 0 && this[count - 1].getValue() < 15;
        for (int i = 1; i < count; i++)
        {
            // The int cast drops any fraction that the suit modifier adds, so only face steps
            // count; with wrap, A-2-3 ranks 1, 2, 3.
            straight &= (int)rank(this[i], wrap) == (int)rank(this[i - 1], wrap) + 1;
            straightPair &= this[i].getValue() == this[i - 1].getValue() + (i % 2 == 0 ? 1 : 0);
        }
        // All one face with 1 to 4 cards is named by the count (s, tk, trk, fk); otherwise a
        // straight is tried before straight pairs, and an empty string means not playable.
        handType = sameFace && count <= 4 ? new[] { "s", "tk", "trk", "fk" }[count - 1]
            : straight ? "str" : straightPair ? "sp" : string.Empty;
        isValid = handType != string.Empty;
        isBuster = handType == "fk" || handType == "sp";
        // The top card's sumValue, which in Sâm carries no suit part.
        value = isValid ? this[count - 1].getSumValue() : 0;
    }
    private static float rank(Card card, bool wrap)
    {
        return card.getSumTotalValue() - (wrap && card.getValue() >= 14 ? 13 : 0);
    }
    public Card have2InHand()
    {
        return haveValueInHand(15);
    }
    public Card haveValueInHand(int value)
    {
        return Find(card => card.getValue() == value);
    }
}
