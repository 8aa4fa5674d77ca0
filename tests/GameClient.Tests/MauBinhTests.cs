/*
 * Checks the Mậu binh hand logic on 13-card hands built from space-separated card strings.
 * getCardType ranks each chi and flags lủng. autoXepBai must return a non-lủng order made of the
 * same cards.
 */
using System.Linq;
using Xunit;

public class MauBinhTests
{
    static Hand H(string cards)
    {
        return new Hand(3, cards.Split(' '));
    }

    [Fact]
    public void RanksEachChiAndFindsBinhLung()
    {
        MauBinh.HandTypeMauBinh result = MauBinh.getCardType(new[] { H("3B 5T 9R 8B 8T 10R 10C 4B 9T 10B 11T 12R 13C") });
        // allHandRank lists the chi from chi 3 to chi 1, so index 2 below is chi 1, where the four
        // aces must end up.
        Assert.Equal(new[] { "s", "tp", "str" }, result.allHandRank.Select(rank => rank.handType));
        Assert.False(result.binhLung);
        //A pair of aces in chi 3 against no pair in chi 2
        Assert.True(MauBinh.getCardType(new[] { H("14B 14T 3R 5B 7T 9R 11C 13B 4C 6C 8R 10T 12T") }).binhLung);
    }

    [Fact]
    public void AutoArrangePutsTheFourAcesInChi1WithoutLung()
    {
        Hand hand = H("14B 14T 3B 14R 5T 7R 9C 14C 11B 13T 4R 6C 8B");
        Hand arranged = MauBinh.autoXepBai(hand);
        MauBinh.HandTypeMauBinh result = MauBinh.getCardType(new[] { arranged });
        Assert.Equal("fk", result.allHandRank[2].handType);
        Assert.False(result.binhLung);
        // Sorting both hands by card id shows that the arrangement only reorders: no card is
        // added, lost or duplicated.
        Assert.Equal(hand.OrderBy(card => card.cardId), arranged.OrderBy(card => card.cardId));
    }
}
