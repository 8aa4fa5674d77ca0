//Mậu binh: 13 cards, indices 0-2 are chi 3 (3 cards), 3-7 chi 2 and 8-12 chi 1; chi 1 >= chi 2 >= chi 3 or the hand is "lủng"
public class MauBinh
{
    public class HandTypeMauBinh
    {
        public HandType[] allHandRank;
        public bool binhLung;
    }

    /// <summary>
    /// scores[0] is chi 3; each score holds the category above five 4-bit ranks, so &gt;&gt; 20
    /// gives the index into codes. The hand is lủng when chi 3 outscores chi 2 or chi 2 outscores
    /// chi 1.
    /// </summary>
    public static HandTypeMauBinh getCardType(Hand[] hands)
    {
        HandTypeMauBinh result = new HandTypeMauBinh();
        result.allHandRank = new HandType[3];
        int[] scores = new int[3];
        for (int i = 0; i < 3; i++)
        {
            Hand chi = getChi(hands[0], i);
            scores[i] = PokerXito.getScore(chi);
            result.allHandRank[i] = new HandType(PokerXito.codes[scores[i] >> 20], chi);
        }
        result.binhLung = scores[0] > scores[1] || scores[1] > scores[2];
        return result;
    }

    //Each chi from its lowest card to its highest
    public static Hand sortHand(Hand hand, HandTypeMauBinh handType)
    {
        // Expects 13 cards in chi order; the output keeps each chi in its own slots.
        Hand sorted = new Hand(hand.gameID);
        for (int i = 0; i < 3; i++)
        {
            Hand chi = getChi(hand, i);
            chi.Sort((card1, card2) => PokerXito.rank(card1).CompareTo(PokerXito.rank(card2)));
            sorted.addCards(chi);
        }
        return sorted;
    }

    //The arrangement that is not lủng with the strongest chi 1, then chi 2, then chi 3
    public static Hand autoXepBai(Hand hand)
    {
        // all is 8191, the mask of all 13 cards; only 3- and 5-card masks get a score, and the
        // rest stay 0.
        int all = (1 << 13) - 1;
        int[] score = new int[all + 1];
        for (int mask = 0; mask <= all; mask++)
        {
            int count = countCards(mask);
            if (count == 3 || count == 5) score[mask] = PokerXito.getScore(PokerXito.pick(hand, mask));
        }
        int best1 = 0, best2 = 0, bestScore1 = -1, bestScore2 = 0, bestScore3 = 0;
        for (int m1 = 0; m1 <= all; m1++)
        {
            if (countCards(m1) != 5) continue;
            int rest = all ^ m1;
            // m2 walks every submask of rest, from rest down to 1, and m3 takes what is left, so
            // the three chi always split all 13 cards; an 8-card rest gives 256 submasks, 56 of
            // them with 5 cards.
            for (int m2 = rest; m2 > 0; m2 = (m2 - 1) & rest)
            {
                int m3 = rest ^ m2;
                // Skips any split that would be lủng.
                if (countCards(m2) != 5 || score[m1] < score[m2] || score[m2] < score[m3]) continue;
                // Compares chi 1 first, then chi 2, then chi 3; because bestScore1 starts at -1,
                // the first valid split is always kept.
                if (score[m1] != bestScore1 ? score[m1] > bestScore1 : score[m2] != bestScore2 ? score[m2] > bestScore2 : score[m3] > bestScore3)
                {
                    bestScore1 = score[m1];
                    bestScore2 = score[m2];
                    bestScore3 = score[m3];
                    best1 = m1;
                    best2 = m2;
                }
            }
        }
        // Builds chi 3, then chi 2, then chi 1, to match indices 0-2, 3-7 and 8-12.
        Hand result = PokerXito.pick(hand, all ^ best1 ^ best2);
        result.addCards(PokerXito.pick(hand, best2));
        result.addCards(PokerXito.pick(hand, best1));
        return sortHand(result, null);
    }

    //How many cards a mask picks
    private static int countCards(int mask)
    {
        int count = 0;
        // Each pass clears the lowest set bit; 0b10110 takes 3 passes.
        for (; mask != 0; mask &= mask - 1) count++;
        return count;
    }

    //The cards in the server's order (the table reversed them on arrival)
    public static int[] getDataToSend(Hand hand)
    {
        int[] data = hand.toIdArray();
        System.Array.Reverse(data);
        return data;
    }

    /// <summary>
    /// Chi i spans chiStart[i] up to chiStart[i+1]; index 1, chi 2, is cards 3 to 7.
    /// </summary>
    private static int[] chiStart = { 0, 3, 8, 13 };

    private static Hand getChi(Hand hand, int chiIndex)
    {
        return new Hand(hand.gameID, hand.GetRange(chiStart[chiIndex], chiStart[chiIndex + 1] - chiStart[chiIndex]));
    }
}
