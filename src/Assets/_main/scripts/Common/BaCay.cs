//Ba cây: the last digit of the points of three cards (A is 1, 10 J Q K are 10); three of J Q K are "ba tây"
public class BaCay
{
    public static HandType getCardType(Hand[] hands)
    {
        Hand hand = hands[0];
        return new HandType("s", hand) { message = isBaTay(hand) ? "Ba tây" : getPoint(hand) + " điểm" };
    }
    public static bool isBaTay(Hand hand)
    {
        return hand.TrueForAll(card => PokerXito.rank(card) > 10 && PokerXito.rank(card) < 14);
    }
    public static int getPoint(Hand hand)
    {
        int sum = 0;
        foreach (Card card in hand)
        {
            int rank = PokerXito.rank(card);
            sum += rank == 14 ? 1 : rank > 10 ? 10 : rank;
        }
        return sum % 10;
    }
}
