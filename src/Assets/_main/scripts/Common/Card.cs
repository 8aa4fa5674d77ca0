/// <summary>
/// Works out a card's values once, from its game and id. An id past the deck (52, or 100 for Chắn)
/// gets only the name "?". A Chắn id is handled by setChan. Any other id gets a face value from id
/// % 13 and a suit from id / 13. The getters then only return these stored fields.
/// </summary>
public class Card
{
    public int cardId;
    public int gameID;
    public string name;
    public string name2;
    public float sumValue;
    private int value;
    private float sumTotalValue;

    public Card(int gameID, int cardId)
    {
        this.gameID = gameID;
        this.cardId = cardId;
        int cardType = GameIDMap.Get(gameID).cardType;
        bool chan = cardType == 2;
        // A hidden card, such as 99, keeps value 0 and both sums at 0.
        if (cardId >= (chan ? 100 : 52))
        {
            //99: a hidden card
            name = name2 = "?";
            return;
        }
        if (chan)
        {
            setChan();
            return;
        }
        // cardType 0 counts id % 13 from 1 (A), and the other types count from 3; so id 11 gives
        // 14 (A) and id 12 gives 15 (the 2) outside cardType 0.
        value = cardId % 13 + (cardType == 0 ? 1 : 3);
        sumTotalValue = value + LogicUtility.suitModifier[getTypeInt()];
        //Sâm has no suit order
        sumValue = gameID == 6 ? value : sumTotalValue;
        name = value + getType();
        name2 = LogicUtility.faceName[value] + LogicUtility.suitName2[getTypeInt()];
    }
    // Chắn's 100 cards: id / 4 is the face (Nhị to Cửu of Vạn, then of Văn, then of Sách; 24 is Chi chi), id % 4 which of its 4 copies
    private void setChan()
    {
        int face = cardId / 4, suit = face / 8;
        value = face == 24 ? 1 : face % 8 + 2;
        sumValue = sumTotalValue = value + (face == 24 ? 0 : LogicUtility.suitModifier[suit]) + LogicUtility.sameIndexValueChan[cardId % 4];
        name = face == 24 ? "CC" : value + LogicUtility.suitNameChan[suit];
        name2 = face == 24 ? "Chi chi" : LogicUtility.faceNameChan[value] + " " + LogicUtility.suitName2Chan[suit];
    }
    public int getValue()
    {
        return value;
    }
    public int getTypeInt()
    {
        return cardId / 13;
    }
    public string getType()
    {
        return LogicUtility.suitName[getTypeInt()];
    }
    public float getSumValue()
    {
        return sumValue;
    }
    public float getSumTotalValue()
    {
        return sumTotalValue;
    }
    public string getValueStr(string checkValue)
    {
        return checkValue == "face_value" ? value.ToString() : name;
    }
    public string toString()
    {
        return name;
    }
}
