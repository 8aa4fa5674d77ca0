/*
 * Tests SamTLMN's play rules on coded cards under game ids 1 and 6. BeatRules feeds checkPlayAble
 * a chosen hand and a table hand and compares the verdict. The tap tests replay hand picking: Tap
 * works out every playable set for the player against the table, then hands that data to
 * chooseCardHandle with the tapped card's id, the current pick and the table, and gets back the
 * new pick. Chained Tap calls feed each result in as the next pick, so the order of taps decides
 * the outcome.
 */
using Xunit;

public class SamTLMNTests
{
    /// <summary>
    /// The result serves as a Hand too, which is how the player hands are built.
    /// </summary>
    static ChosenHand H(int gameID, string cards)
    {
        return new ChosenHand(gameID, cards.Split(' '));
    }
    static ChosenHand Tap(string card, Hand player, ChosenHand chosen, ChosenHand table)
    {
        // Playable sets are recomputed on every tap against the current table.
        SamTLMN.PlayAbleData data = SamTLMN.getAllPlayAbleCards(player, table);
        return SamTLMN.chooseCardHandle(CardPool.Get(player.gameID, card).cardId, player, chosen, table, data);
    }

    [Theory]
    [InlineData(1, "7B 7C", "7R 7T", true)]
    [InlineData(1, "7B 7T", "7R 7C", false)]
    [InlineData(1, "6B 7B 8B 9B", "5R 6R 7R", false)]
    [InlineData(1, "13B 14B 15B", "3R 4R 5R", false)]
    [InlineData(1, "5B 5T 5R 5C", "15B", true)]
    [InlineData(1, "3B 3T 4B 4T 5B 5T", "15C", true)]
    [InlineData(1, "3B 3T 4B 4T 5B 5T", "15B 15C", false)]
    [InlineData(1, "3B 3T 4B 4T 5B 5T 6B 6T", "15B 15C", true)]
    [InlineData(1, "9B 9T 9R 9C", "3B 3T 4B 4T 5B 5T", true)]
    [InlineData(1, "3B 3T 4B 4T 5B 5T 6B 6T", "9B 9T 9R 9C", true)]
    [InlineData(1, "3B 3T 4B 4T 5B 5T 6B 6T", "7B 7T 8B 8T 9B 9T", true)]
    [InlineData(6, "5C", "5B", false)]
    [InlineData(6, "9B 9T 9R 9C", "15B", true)]
    [InlineData(6, "15B 3T 4R", "14C 15T 3C", true)]
    [InlineData(6, "14C 15T 3C", "3B 4T 5R", false)]
    [InlineData(6, "12B 13T 14R", "11B 12T 13R", true)]
    public void BeatRules(int gameID, string chosen, string table, bool playable)
    {
        Assert.Equal(playable, SamTLMN.checkPlayAble(H(gameID, chosen), H(gameID, table)));
    }

    [Fact]
    public void TapPicksAStraightThatBeatsTheTable()
    {
        ChosenHand table = H(1, "5B 6C 7R");
        ChosenHand chosen = Tap("5R", H(1, "3R 4T 5R 6T 7T 7C 8B 8T 9R 11C 12R 13C 15R"), new ChosenHand(1), table);
        // Starting from 5R, the pick grows to three cards, the same length as the table's
        // straight, and it beats it.
        Assert.Equal(new[] { "5R", "6T", "7C" }, chosen.ConvertAll(card => card.name));
        Assert.True(SamTLMN.checkPlayAble(chosen, table));
    }

    [Fact]
    public void TapSwapsASuitInsideTheChosenStraightPairs()
    {
        ChosenHand table = H(1, "15B");
        Hand player = H(1, "3T 5R 5C 6B 6C 7B 7T 7R 8T 9R 10R 12C 13C");
        // The second tap keeps the pick at six cards but now includes 7R.
        ChosenHand chosen = Tap("7R", player, Tap("5R", player, new ChosenHand(1), table), table);
        Assert.Equal(6, chosen.Count);
        Assert.Contains(CardPool.Get(1, "7R"), chosen);
        Assert.True(SamTLMN.checkPlayAble(chosen, table));
    }

    [Fact]
    public void SecondTapOfTheSameFaceMakesAPair()
    {
        ChosenHand table = new ChosenHand(1);
        Hand player = H(1, "3B 6B 6C 9R 11T 13C 15R");
        ChosenHand chosen = Tap("6C", player, Tap("6B", player, new ChosenHand(1), table), table);
        // handType is only filled once setHand runs.
        chosen.setHand();
        Assert.Equal("tk", chosen.handType);
        Assert.Equal(2, chosen.Count);
    }
}
