/*
 * Holds an ordered list of Card objects tied to a game id, with ways to fill it by id, name, array
 * or other hand, and to search, empty, convert and print it. Every constructor calls init before
 * adding cards, because adding by id or name looks the card up in CardPool with this hand's
 * gameID. Lookups by id scan from the end, so when ids repeat the last match wins, and removal by
 * id goes through that lookup. The matchType, kindHand, straightHand and winCard fields are set
 * from outside and read back by the getters and the debug printer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Hand : List<Card>
{
    /// <summary>
    /// Passed to CardPool.Get when cards are added by id or name, and compared with Res.PHOM when
    /// printing.
    /// </summary>
    public int gameID;
    /// <summary>
    /// Set by init, and true only when gameID is 6.
    /// </summary>
    public bool isSam;
    /// <summary>
    /// Used as an index into LogicUtility.MATCH_TYPE when printed, so getMatchTypeStr works only
    /// for values 0 to 3.
    /// </summary>
    public int matchType;
    /// <summary>
    /// Printed as nested hands only when kindHand and straightHand are both non-null.
    /// </summary>
    public Hand kindHand;
    public Hand straightHand;
    public Card winCard;
    public Hand(int gameID)
    {
        init(gameID);
    }
    public Hand(int gameID, Hand cardArray)
    {
        init(gameID);
        addCards(cardArray);
    }

    public Hand(int gameID, Card card)
    {
        init(gameID);
        addCard(card);
    }
    public Hand(int gameID, int cardId)
    {
        init(gameID);
        addCard(cardId);
    }

    public Hand(int gameID, Card[] cards)
    {
        init(gameID);
        addCards(cards);

    }
    public Hand(int gameID, string[] cardStr)
    {
        init(gameID);
        addCards(cardStr);
    }
    public Hand(int gameID, List<int> cardsId)
    {
        init(gameID);
        addCards(cardsId);
    }
    public Hand(int gameID, int[] cardsId)
    {
        init(gameID);
        addCards(cardsId);
    }
    public Hand(int gameID, List<Card> cardList)
    {
        init(gameID);
        addCards(cardList);
    }
    public void init(int gameID)
    {
        this.gameID = gameID;
        this.isSam = gameID == 6;
    }
    public void removeAll()
    {
        base.Clear();
    }
    public void setCards(int[] cards)
    {
        // Clearing first makes the hand hold exactly the given cards instead of appending to what
        // it had.
        removeAll();
        addCards(cards);
    }
    public void setCards(Hand cards)
    {
        removeAll();
        addCards(cards);
    }
    public void removeCards(Hand cards)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            removeCard(cards[i]);
        }
    }
    public void removeCards(int[] cards)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            removeCard(cards[i]);
        }
    }
    public void removeCard(int cardId)
    {
        // getCard returns null when no card has this id, and that null is what Remove is then
        // asked to remove.
        base.Remove(getCard(cardId));
    }
    public void removeCard(Card card)
    {
        base.Remove(card);
    }
    public void removeCardAt(int index)
    {
        base.RemoveAt(index);
    }
    public void addCardAt(Card card, int index)
    {
        base.Insert(index, card);
    }
    public void addCard(Card card)
    {
        base.Add(card);
    }
    public void addCard(string cardName)
    {
        base.Add(CardPool.Get(gameID, cardName));
    }
    public void addCard(int cardId)
    {
        base.Add(CardPool.Get(gameID, cardId));
    }
    public void addCards(Card[] cards)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            addCard(cards[i]);
        }
    }
    public void addCards(List<int> cardsId)
    {
        for (int i = 0; i < cardsId.Count; i++)
        {
            addCard(cardsId[i]);
        }
    }
    public void addCards(int[] cardsId)
    {
        for (int i = 0; i < cardsId.Length; i++)
        {
            addCard(cardsId[i]);
        }
    }
    public void addCards(string[] cardStr)
    {
        for (int i = 0; i < cardStr.Length; i++)
        {
            addCard(cardStr[i]);
        }
    }
    public void addCards(Hand cards)
    {
        for (int i = 0, count = cards.Count; i < count; i++)
        {
            addCard(cards[i]);
        }
    }
    public void addCards(List<Card> cardList)
    {
        for (int i = 0, count = cardList.Count; i < count; i++)
        {
            addCard(cardList[i]);
        }
    }
    public Card getCard(int cardId)
    {
        int index = getCardIndex(cardId);
        if (index != -1)
        {
            return base[index];
        }
        else {
            return null;
        }
    }
    /// <summary>
    /// Scans from the last card down, so a repeated id gives the higher index: ids [5, 9, 5] with
    /// cardId 5 give 2. A result of -1 means no card matched.
    /// </summary>
    public int getCardIndex(int cardId)
    {
        for (int i = base.Count - 1; i >= 0; i--)
        {
            if (base[i].cardId == cardId)
            {
                return i;
            }
        }
        return -1;
    }
    public int[] toIdArray()
    {
        int[] cardsIdArray = new int[base.Count];
        for (int i = 0, count = base.Count; i < count; i++)
        {
            cardsIdArray[i] = base[i].cardId;
        }
        return cardsIdArray;
    }
    /// <summary>
    /// Each id is cast to byte without a check, so ids 0 to 255 keep their value and higher ids
    /// keep only their low eight bits.
    /// </summary>
    public byte[] toByteIdArray()
    {
        byte[] cardsIdArray = new byte[base.Count];
        for (int i = 0, count = base.Count; i < count; i++)
        {
            cardsIdArray[i] = (byte)base[i].cardId;
        }
        return cardsIdArray;
    }
    /// <summary>
    /// Sums Card.getValue over every card, and an empty hand gives 0.
    /// </summary>
    public int calculateFaceValue()
    {
        int value = 0;
        for (int i = base.Count - 1; i >= 0; i--)
        {
            value += base[i].getValue();
        }
        return value;
    }
    /// <summary>
    /// Gives the same array as toIdArray.
    /// </summary>
    public int[] toCardIdArray()
    {
        int count = base.Count;
        int[] cardIdsArray = new int[count];
        for (int i = 0; i < count; i++)
        {
            cardIdsArray[i] = base[i].cardId;
        }
        return cardIdsArray;
    }
    public List<int> toListIntArray()
    {
        int count = base.Count;
        List<int> cardIdArrayList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            cardIdArrayList.Add(base[i].cardId);

        }
        return cardIdArrayList;
    }
    public void setMatchType(int matchType)
    {
        this.matchType = matchType;
    }
    public int getMatchType()
    {
        return matchType;
    }
    /// <summary>
    /// Reads index Count - 1, so on an empty hand List throws ArgumentOutOfRangeException.
    /// </summary>
    public Card getLastCard()
    {
        return base[base.Count - 1];
    }
    public string getMatchTypeStr()
    {
        return LogicUtility.MATCH_TYPE[matchType];
    }
    public virtual void printCardArray()
    {
        Debug.Log(getPrintCardArray());
    }
    public string getAllCardsString2()
    {
        string str = string.Empty;
        for (int i = 0, count = base.Count; i < count; i++)
        {
            if (i != 0)
            {
                str += ' ';
            }
            str += base[i].name2;
        }
        return str;
    }
    /// <summary>
    /// Builds one debug line in this order: the match type name, only for Res.PHOM hands; the win
    /// card when set; the card names joined by commas; and, when both sub-hands are set, their own
    /// lines built by this same method.
    /// </summary>
    public virtual string getPrintCardArray()
    {
        string str = string.Empty;
        if (gameID == Res.PHOM)
        {
            str += " Hand Type: " + getMatchTypeStr();
        }
        if (winCard != null)
        {
            str += " --- WinCards: " + winCard.toString();
        }
        str += " --- Cards: ";
        for (int i = 0, count = base.Count; i < count; i++)
        {
            Card card = base[i];
            if (i != 0)
            {
                str += ',';
            }
            str += card.name;
        }
        if (straightHand != null && kindHand != null)
        {
            str += " --- Straight Hand: ";
            str += straightHand.getPrintCardArray();
            str += " --- Kind Hand: ";
            str += kindHand.getPrintCardArray();
        }
        return str;
    }
    public void swapTwoElement(int index1, int index2)
    {
        LogicUtility.swapTwoElement(this, index1, index2);
    }
    /// <summary>
    /// IndexOf finds the first occurrence of each card. A card missing from the hand yields -1, and
    /// the swap's indexer throws on it.
    /// </summary>
    public void swapTwoElement(Card card1, Card card2)
    {
        swapTwoElement(base.IndexOf(card1), base.IndexOf(card2));
    }
    /// <summary>
    /// Orders by Card.sumValue ascending. List.Sort is not stable, so cards with equal sumValue may
    /// change places.
    /// </summary>
    public void sortByValue()
    {
        base.Sort((card1, card2) => { return card1.sumValue.CompareTo(card2.sumValue); });
    }


}
