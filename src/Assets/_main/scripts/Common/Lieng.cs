using System.Collections.Generic;
//Liêng: sáp (three of a kind) > liêng (three in a row, A-2-3 to Q-K-A) > ảnh (three of J Q K) > points as in Ba cây
public class Lieng
{
    public static HandType getCardType(Hand[] hands)
    {
        Hand hand = hands[0];
        List<int> ranks = hand.ConvertAll(PokerXito.rank);
        ranks.Sort();
        if (ranks[0] == ranks[2])
        {
            return new HandType("trk", hand);
        }
        if (ranks[0] + 1 == ranks[1] && ranks[1] + 1 == ranks[2] || ranks[0] == 2 && ranks[1] == 3 && ranks[2] == 14)
        {
            return new HandType("str", hand);
        }
        return new HandType("s", hand) { message = BaCay.isBaTay(hand) ? "Ảnh" : BaCay.getPoint(hand) + " điểm" };
    }
}
