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
        if (cardId >= 52)
        {
            //99: a hidden card
            name = name2 = "?";
            return;
        }
        value = cardId % 13 + (GameIDMap.Get(gameID).cardType == 0 ? 1 : 3);
        sumTotalValue = value + LogicUtility.suitModifier[getTypeInt()];
        //Sâm has no suit order
        sumValue = gameID == 6 ? value : sumTotalValue;
        name = value + getType();
        name2 = LogicUtility.faceName[value] + LogicUtility.suitName2[getTypeInt()];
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
