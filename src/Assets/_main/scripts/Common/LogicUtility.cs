/*
 * Static card tables and helpers shared by the card games: suit and face label arrays, poker hand
 * type descriptions, match type and result code constants, conversions between card ids and card
 * names, and list operations on Hand objects. A card id packs suit and face as 13 * suit plus an
 * offset face, and GetValueFromCardId and GetTypeIntFromCardId undo that packing. The Hand helpers
 * only read their inputs and return new Hand objects.
 */
using System;
using System.Collections.Generic;
public class LogicUtility
{
    public static float[] suitModifier = { 0.01f, 0.02f, 0.04f, 0.08f };
    public static float[] suitModifier2 = { 0.01f, 0.02f, 0.08f, 0.04f };
    public static float[] sameIndexValueChan = { 0.001f, 0.002f, 0.003f, 0.004f };
    /// <summary>
    /// Suit letters at indices 0 to 3. GetCardDataFromString maps the same letters to the same
    /// indices.
    /// </summary>
    public static string[] suitName = { "B", "T", "R", "C" };
    public static string[] suitNameChan = {"V", "W", "S"};
    public static string[] suitName2Chan = { "vạn", "văn", "sách" };
    public static string[] faceNameChan = { string.Empty, string.Empty, "Nhị", "Tam", "Tứ", "Ngũ", "Lục", "Thất", "Bát", "Cửu" };
    /// <summary>
    /// Indexed by face value from 1. Index 0 is empty, and indices 14 and 15 repeat the labels of 1
    /// and 2.
    /// </summary>
    public static string[] faceName = {
        string.Empty,"A","2","3","4","5","6","7","8","9","10","J","Q","K","A","2"
    };
    public static string[] suitName2 = { "♠", "♣", "♦", "♥" };
    public static char[] CARD_TYPE = { 'B', 'T', 'R', 'C' };
    /// <summary>
    /// Names for matchType 0 to 3, in the same order as the single-type constants of
    /// MATCH_TYPE_TALA.
    /// </summary>
    public static string[] MATCH_TYPE = { "NO_MATCH", "STRAIGHT", "SAME_KIND", "CROSS" };
    public class HAND_TYPE_DATA
    {
        public string name;
        public string spritePath;
        public string type;
        public int cardType;
        public HAND_TYPE_DATA(int cardType,string type, string name, string spritePath)
        {
            this.name = name;
            this.spritePath = spritePath;
            this.cardType = cardType;
            this.type = type;
        }
    }
    /// <summary>
    /// Each key equals the cardType stored in its entry. There is no key 9.
    /// </summary>
    public static Dictionary<int, HAND_TYPE_DATA> POKER_HAND_TYPE = new Dictionary<int, HAND_TYPE_DATA>()
    {
        {10,new HAND_TYPE_DATA(10, "ff" ,"Ngũ quý", SpritePath.POKER_TYPE_NGUQUY) },
        {8,new HAND_TYPE_DATA(8, "sf" ,"Thùng phá sảnh", SpritePath.POKER_TYPE_THUNGPHASANH) },
        {7,new HAND_TYPE_DATA(7, "fk" ,"Tứ quý", SpritePath.POKER_TYPE_TUQUY) },
        {6,new HAND_TYPE_DATA(6, "fh" ,"Cù lũ", SpritePath.POKER_TYPE_CULU) },
        {5,new HAND_TYPE_DATA(5, "flu", "Thùng", SpritePath.POKER_TYPE_THUNG) },
        {4,new HAND_TYPE_DATA(4, "str", "Sảnh", SpritePath.POKER_TYPE_SANH) },
        {3,new HAND_TYPE_DATA(3, "trk", "Sám cô", SpritePath.POKER_TYPE_SAMCO) },
        {2,new HAND_TYPE_DATA(2, "tp" ,"Thú", SpritePath.POKER_TYPE_THU) },
        {1,new HAND_TYPE_DATA(1, "tk" ,"Đôi", SpritePath.POKER_TYPE_DOI) },
        {0,new HAND_TYPE_DATA(0, "s" ,"Mậu thầu", SpritePath.POKER_TYPE_MAUTHAU) },

    };
    /// <summary>
    /// Searches the entries one by one for a matching type code and returns the first match, or
    /// null when none matches.
    /// </summary>
    public static HAND_TYPE_DATA getHandTypeDataFromTypeStr(string type)
    {
        foreach(var item in POKER_HAND_TYPE)
        {
            if(item.Value.type == type)
            {
                return item.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Single types run from 0 to 3. A two-digit value names a pair of types, with the tens digit
    /// for the first and the units digit for the second, so STRAIGHT_KIND is 12: STRAIGHT 1, then
    /// SAME_KIND 2.
    /// </summary>
    public class MATCH_TYPE_TALA
    {
        public const int NO_MATCH = 0;
        public const int STRAIGHT = 1;
        public const int SAME_KIND = 2;
        public const int CROSS = 3;
        public const int STRAIGHT_STRAIGHT = 11;
        public const int KIND_KIND = 22;
        public const int CROSS_CROSS = 33;
        public const int STRAIGHT_KIND = 12;
        public const int KIND_STRAIGHT = 21;
        public const int KIND_CROSS = 23;
        public const int CROSS_KIND = 32;
        public const int STRAIGHT_CROSS = 13;
        public const int CROSS_STRAIGHT = 31;

    }
    //TaLa's names for the MATCH_TYPE_TALA values
    public class Constant
    {
        public const int MATCH_TYPE_NONE = MATCH_TYPE_TALA.NO_MATCH;
        public const int MATCH_TYPE_STRAIGHT = MATCH_TYPE_TALA.STRAIGHT;
        public const int MATCH_TYPE_KIND = MATCH_TYPE_TALA.SAME_KIND;
        public const int MATCH_TYPE_CROSS = MATCH_TYPE_TALA.CROSS;
    }
    /// <summary>
    /// Negative values from -200 downward report failed moves, and positive values from 200 upward
    /// report outcomes.
    /// </summary>
    public class RES_CODE
    {
        public RES_CODE()
        {
        }

        public static int FAILED_TALA_UNCAUGHT_ERROR = -200;
        public static int FAILED_TALA_CARD_CANT_BE_PLAY = -201;
        public static int FAILED_TALA_CARD_NO_MATCH_UP = -202;
        public static int FAILED_TALA_TAKEN_CARD = -203;
        public static int FAILED_TALA_CROSS_CROSS_1 = -204;
        public static int FAILED_TALA_CROSS_CROSS_2 = -205;
        public static int FAILED_TALA_CROSS_CROSS_3 = -206;
        public static int FAILED_TALA_KIND_CROSS_1 = -207;
        public static int FAILED_TALA_STRAIGHT_CROSS_1 = -208;
        public static int FAILED_TALA_STRAIGHT_STRAIGHT_1 = -209;
        public static int FAILED_TALA_STRAIGHT_STRAIGHT_2 = -210;
        public static int FAILED_TALA_KIND_1 = -211;
        public static int FAILED_TALA_STRAIGHT_1 = -212;
        public static int FAILED_TALA_STRAIGHT_2 = -213;
        public static int FAILED_TALA_DECK_OUT = -214;
        public static int FAILED_TALA_INVALID_CARD = -215;
        public static int FAILED_TALA_DRAW_CARD = -216;
        public static int FAILED_TALA_MULTI_MATCH = -217;
        public static int FAILED_TALA_NOT_CURRENT_TURN = -218;
        public static int FAILED_TALA_MATCH_NOT_FOUND = -219;
        public static int FAILED_TALA_ADD_CARD_TO_MATCH = -220;
        public static int FAILED_TALA_CHECK_SHOW_CARD = -221;

        public static int TALA_CARD_PLAYED = 200;
        public static int TALA_CARD_TAKE_KIND = 201;
        public static int TALA_CARD_TAKE_STRAIGHT = 202;
        public static int TALA_CARD_TAKE_CROSS = 203;
        public static int TALA_CARD_NO_TAKEN_CARD = 204;
        public static int TALA_CARD_NOT_IN_TAKEN_MATCH = 205;
        public static int TALA_CARD_NOT_IN_ANY_TAKEN_MATCH = 206;
        public static int TALA_CROSS_CROSS_USABLE_1 = 207;
        public static int TALA_CROSS_CROSS_USABLE_2 = 208;
        public static int TALA_CROSS_CROSS_USABLE_3 = 209;
        public static int TALA_CROSS_CROSS_USABLE_4 = 210;
        public static int TALA_CROSS_CROSS_USABLE_5 = 211;
        public static int TALA_CROSS_CROSS_USABLE_6 = 212;
        public static int TALA_CROSS_CROSS_USABLE_7 = 213;
        public static int TALA_STRAIGHT_CROSS_USABLE_1 = 214;
        public static int TALA_STRAIGHT_CROSS_USABLE_2 = 215;
        public static int TALA_STRAIGHT_STRAIGHT_USABLE_1 = 216;
        public static int TALA_KIND_USABLE_1 = 217;
        public static int TALA_STRAIGHT_USABLE_1 = 218;
        public static int TALA_CROSS_USABLE_1 = 219;
        public static int TALA_DRAW_SUCCESSFULLY = 220;
        public static int TALA_MULTI_MATCH = 221;
        public static int TALA_SHOWDOWN_ALREADY = 222;
        public static int TALA_SUCCESS_CHECK_SHOW_CARD = 223;

    }
    /// <summary>
    /// Recovers the face from an id: id 35 gives 1 + 35 % 13 = 10.
    /// </summary>
    public static int GetValueFromCardId(int cardId)
    {
        return 1 + cardId % 13;
    }
    /// <summary>
    /// Recovers the suit index: id 35 gives 35 / 13 = 2. Only ids 0 to 51 give 0 to 3, the indices
    /// CARD_TYPE holds.
    /// </summary>
    public static int GetTypeIntFromCardId(int cardId)
    {
        return (cardId / 13);
    }
    public static char GetTypeFromCardId(int cardId)
    {
        return CARD_TYPE[GetTypeIntFromCardId(cardId)];
    }
    public static List<int> GetCardsIdFromString(int gameID, string[] cardName)
    {
        int length = cardName == null ? 0 : cardName.Length;
        List<int> cardIds = new List<int>();
        for (int i = 0; i < length; i++)
        {
            cardIds.Add(GetCardIdFromString(gameID, cardName[i]));
        }
        return cardIds;
    }
    /// <summary>
    /// Packs a parsed name into an id, with the offset chosen by the cardType of this game's
    /// GameIDMap entry. For "10R" the data is [10, 2]. A cardType of 0 gives 13 * 2 + 10 - 1 = 35,
    /// which the two decoders turn back into 10 and 2, and any other cardType gives 33.
    /// </summary>
    public static int GetCardIdFromString(int gameID, string cardName)
    {
        int[] cardData = GetCardDataFromString(cardName);
        int gameCardType = GameIDMap.Get(gameID).cardType;
        if (gameCardType == 0)
        {
            return 13 * cardData[1] + cardData[0] - 1;
        }
        else
        {
            return 13 * cardData[1] + cardData[0] - 3;
        }
    }
    /// <summary>
    /// Splits a name such as "10R" into [face, suit]: the last character picks the suit and the
    /// rest is parsed as an integer. An unknown suit letter leaves the suit at 0, a non-numeric
    /// prefix makes int.Parse throw, and an empty name fails on the index.
    /// </summary>
    public static int[] GetCardDataFromString(string cardName)
    {
        int[] cardData = new int[2];
        int nameLength = cardName.Length;
        switch (cardName[nameLength - 1])
        {
            case 'B':
                cardData[1] = 0;
                break;
            case 'T':
                cardData[1] = 1;
                break;
            case 'R':
                cardData[1] = 2;
                break;
            case 'C':
                cardData[1] = 3;
                break;
        }
        cardData[0] = int.Parse(cardName.Substring(0, nameLength - 1));
        return cardData;
    }

    /// <summary>
    /// Returns the cards of array1 that IndexOf cannot find in array2, in array1's order. Each
    /// duplicate in array1 is kept.
    /// </summary>
    public static Hand getDifferentElement(Hand array1, Hand array2)
    {
        Hand differentElement = new Hand(array1.gameID);
        for (int i = 0, count = array1.Count; i < count; i++)
        {
            Card card = array1[i];
            if (array2.IndexOf(card) == -1)
            {
                differentElement.addCard(card);
            }
        }
        return differentElement;
    }
    /// <summary>
    /// Returns the cards of array1 that array2 also contains, in array1's order.
    /// </summary>
    public static Hand getSameElement(Hand array1, Hand array2)
    {
        Hand sameElement = new Hand(array1.gameID);
        for (int i = 0, count = array1.Count; i < count; i++)
        {
            Card card = array1[i];
            if (array2.IndexOf(card) != -1)
            {
                sameElement.addCard(card);
            }
        }
        return sameElement;
    }
    /// <summary>
    /// Joins every hand into one new Hand that takes the first hand's gameID, keeping duplicates.
    /// An empty list gives an empty Hand with gameID 0.
    /// </summary>
    public static Hand mergeAllElement(List<Hand> allElement)
    {
        if (allElement.Count == 0)
        {
            return new Hand(0);
        }
        Hand mergedElement = new Hand(allElement[0].gameID);
        for (int i = 0, count = allElement.Count; i < count; i++)
        {
            mergedElement.addCards(allElement[i]);
        }
        return mergedElement;
    }
    /// <summary>
    /// Both indices must lie within the list or the indexer throws. Equal indices leave the list
    /// unchanged.
    /// </summary>
    public static void swapTwoElement<T>(List<T> array, int index1, int index2)
    {
        T temp = array[index1];
        array[index1] = array[index2];
        array[index2] = temp;
    }
}
