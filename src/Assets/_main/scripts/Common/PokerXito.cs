/*
 * Rates a poker hand as one integer, so that hands compare by plain integer order. getCardType
 * pools the real cards (ids under 52) from every given hand and tries each subset of min(5, count)
 * cards, keeping the highest score. codes turns the score's category back into a type string. rank
 * makes A 14 and 2 worth 2 under either value encoding.
 */
using System.Collections.Generic;
//Poker hand of Xì tố (2), Joker17 (7), Poker (8, with the table cards) and a Mậu binh chi
public class PokerXito
{
    public static string[] codes = { "s", "tk", "tp", "trk", "str", "flu", "fh", "fk", "sf" };

    public static HandType getCardType(Hand[] hands)
    {
        Hand all = new Hand(hands[0].gameID);
        foreach (Hand hand in hands)
        {
            all.addCards(hand.FindAll(card => card.cardId < 52));
        }
        Hand best = all;
        int bestScore = -1;
        // Seven cards give 128 masks, of which 21 pick five cards.
        for (int mask = 0; mask < 1 << all.Count; mask++)
        {
            Hand five = pick(all, mask);
            int score = five.Count == System.Math.Min(5, all.Count) ? getScore(five) : -1;
            if (score > bestScore)
            {
                bestScore = score;
                best = five;
            }
        }
        return new HandType(codes[bestScore >> 20], best);
    }

    //Category (index of codes) in the high bits, then the ranks by group size, then by rank
    public static int getScore(Hand cards)
    {
        int[] count = new int[15];
        foreach (Card card in cards)
        {
            count[rank(card)]++;
        }
        List<int> order = new List<int>();
        for (int r = 2; r <= 14; r++)
        {
            if (count[r] > 0) order.Add(r);
        }
        // Orders by group size and then by rank, both descending; a full house 3 3 3 9 9 gives [3,
        // 9].
        order.Sort((r1, r2) => (count[r2] * 16 + r2).CompareTo(count[r1] * 16 + r1));
        bool flush = cards.Count == 5 && cards.TrueForAll(card => card.getTypeInt() == cards[0].getTypeInt());
        bool straight = order.Count == 5 && (order[0] - order[4] == 4 || order[0] == 14 && order[1] == 5);
        // In the A-5 straight, A moves to the end as 1, so the straight counts as 5 high.
        if (straight && order[0] == 14 && order[1] == 5)
        {
            order.RemoveAt(0);
            order.Add(1);
        }
        int top = count[order[0]], second = order.Count > 1 ? count[order[1]] : 0;
        int score = straight && flush ? 8 : top == 4 ? 7 : top == 3 && second == 2 ? 6 : flush ? 5 : straight ? 4
            : top == 3 ? 3 : top == 2 && second == 2 ? 2 : top == 2 ? 1 : 0;
        for (int i = 0; i < 5; i++)
        {
            // Each rank is one hex digit below the category; a pair of 9s with K, 7 and 4 gives
            // 0x19D740.
            score = score * 16 + (i < order.Count ? order[i] : 0);
        }
        return score;
    }

    //A high, 2 low, in either card encoding
    public static int rank(Card card)
    {
        int value = card.getValue();
        return value == 1 ? 14 : value == 15 ? 2 : value;
    }

    public static Hand pick(Hand cards, int mask)
    {
        Hand picked = new Hand(cards.gameID);
        for (int i = 0; i < cards.Count; i++)
        {
            if ((mask >> i & 1) == 1) picked.addCard(cards[i]);
        }
        return picked;
    }
}
