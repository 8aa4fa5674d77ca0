using System.Collections.Generic;
//One shared Card per game and id: the logic compares cards by reference
public class CardPool
{
    private static Dictionary<int, Card> cards = new Dictionary<int, Card>();

    public static Card Get(int gameID, int cardId)
    {
        int key = gameID * 1000 + cardId;
        Card card;
        if (!cards.TryGetValue(key, out card))
        {
            card = cards[key] = new Card(gameID, cardId);
        }
        return card;
    }
    public static Card Get(int gameID, string cardName)
    {
        return Get(gameID, LogicUtility.GetCardIdFromString(gameID, cardName));
    }
}
