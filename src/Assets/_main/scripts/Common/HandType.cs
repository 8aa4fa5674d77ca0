//A hand's result: its code (LogicUtility.POKER_HAND_TYPE), the text and sprite shown, and the cards that make it
public class HandType
{
    public string handType;
    public string message;
    public string spritePath;
    public Hand allChooseCard;

    public HandType(string handType, Hand allChooseCard)
    {
        LogicUtility.HAND_TYPE_DATA data = LogicUtility.getHandTypeDataFromTypeStr(handType);
        this.handType = handType;
        message = data.name;
        spritePath = data.spritePath;
        this.allChooseCard = allChooseCard;
    }
}
