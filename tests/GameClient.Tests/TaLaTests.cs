using System.Collections.Generic;
using System.Linq;
using Xunit;

public class TaLaTests
{
    static Hand H(string cards)
    {
        // Cards are separated by single spaces, and the hand belongs to player 0.
        return new Hand(0, cards.Split(' '));
    }
    static List<int> Ids(string cards)
    {
        // These are the ids of the same cards, for the lists of eaten cards.
        return H(cards).toListIntArray();
    }

    [Fact]
    public void BestDropTakesTheSharedCardWhereItLeavesFewestPoints()
    {
        //7T fits the straight 5T 6T 7T and the kind 7B 7C 7R 7T: only the split into both phỏm drops it all
        TaLa.MatchResult result = TaLa.getAvailableMatch(H("5T 6T 7T 7B 7C 7R 13C 12B 1R"), new List<int>());
        Assert.Equal(2, result.resultMatchs.Count);
        Assert.False(result.isPerfectWin);
        // The three cards outside any phỏm score 13 + 12 + 1 = 26.
        Assert.Equal(26, result.resultValue);
    }

    [Fact]
    public void EatenCardsInSeparatePhomMakeU()
    {
        TaLa.MatchResult result = TaLa.getAvailableMatch(H("5T 5B 5C 6R 6C 7R 8R 6B 6T"), Ids("5T 6T"));
        Assert.True(result.isPerfectWin);
        // All nine cards form three phỏm of three.
        Assert.Equal(0, result.resultPerfectValue);
        Assert.All(result.resultMatchs, match => Assert.Equal(3, match.Count));
    }

    [Fact]
    public void AnEatenCardInNoPhomLeavesTheHandWhole()
    {
        // All six cards stay in the hand.
        Assert.Equal(6, TaLa.sortPlayerHand(H("5T 5B 5C 9B 12C 1R"), Ids("5T 9B")).Count);
        Assert.Equal(LogicUtility.RES_CODE.TALA_CARD_NOT_IN_ANY_TAKEN_MATCH, TaLa.checkCardUseable(CardPool.Get(0, "1R"), Ids("5T 9B 7R"), new[] { H("5T 5B 5C"), null, H("7R 8R 9R") }));
    }

    [Fact]
    public void CardIsTakableOnlyWithoutBreakingAnEatenPhom()
    {
        Hand hand = H("7B 5T 9C 8T 7T 3C 8R 7R 5B");
        Assert.Equal(3, TaLa.getTakableCard(CardPool.Get(0, "8B"), hand, Ids("7B")).Count);
        //5T 6T 7T 8T would take 7T from the eaten 7B 7T 7R
        Assert.Null(TaLa.getTakableCard(CardPool.Get(0, "6T"), hand, Ids("7B")));
    }

    [Fact]
    public void SendsCardsThatFitOnlyOneAfterAnother()
    {
        var phom = new Dictionary<string, List<Hand>>
        {
            ["2"] = new List<Hand> { TaLa.getPossibleMatch(null, H("2B 2T 2R"), new List<int>()), TaLa.getPossibleMatch(null, H("5R 6R 7R"), new List<int>()) }
        };
        Dictionary<int, string[]> sent = TaLa.sendCard(H("9R 8R 2C"), phom);
        //9R joins the straight 5R 6R 7R only after 8R
        Assert.Equal(new[] { "2", "1" }, sent[CardPool.Get(0, "9R").cardId]);
        Assert.Equal(new[] { "2", "0" }, sent[CardPool.Get(0, "2C").cardId]);
        // 9R, 8R and 2C are all sent, and the phỏm passed in keeps its three cards.
        Assert.Equal(3, sent.Count);
        Assert.Equal(3, phom["2"][1].Count);
    }
}
