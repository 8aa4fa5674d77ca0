/*
 * Checks the hand evaluators on coded cards: PokerXito for poker and xì tố, and Lieng and BaCay
 * for three-card results. Each case builds Hand objects from a game id and card codes and compares
 * only the result's handType or message. Poker cases also require exactly five chosen cards.
 */
using Xunit;

public class PokerTests
{
    [Theory]
    [InlineData("14B 13B", "12B 11B 10B 15R 15C", "sf")]
    [InlineData("14B 15T", "3R 4C 5B 9T 11R", "str")]
    [InlineData("5B 6B", "7T 8R 9B 13B 3B", "flu")]
    [InlineData("9B 9T", "9R 4B 4T 12B 3B", "fh")]
    public void PokerTakesTheBestFiveOfHandAndTable(string hand, string table, string handType)
    {
        // Hand and table go in as two Hands, and the best five are chosen across both.
        HandType result = PokerXito.getCardType(new[] { new Hand(8, hand.Split(' ')), new Hand(8, table.Split(' ')) });
        Assert.Equal(handType, result.handType);
        Assert.Equal(5, result.allChooseCard.Count);
    }

    [Fact]
    public void XiToSkipsTheHiddenCard()
    {
        // Id 99 stands for the hidden card, so the type comes from 5 and 18 alone.
        Assert.Equal("tk", PokerXito.getCardType(new[] { new Hand(2, new[] { 99, 5, 18 }) }).handType);
    }

    [Theory]
    [InlineData(5, "7B 7T 7R", "Sám cô")]
    [InlineData(5, "14B 15T 3R", "Sảnh")]
    [InlineData(5, "13B 14T 15R", "3 điểm")]
    [InlineData(5, "11B 13T 11R", "Ảnh")]
    [InlineData(4, "14B 9T 13C", "0 điểm")]
    [InlineData(4, "15B 3T 4C", "9 điểm")]
    [InlineData(4, "11B 12T 13R", "Ba tây")]
    public void LiengAndBaCayResults(int gameID, string cards, string message)
    {
        Hand[] hand = { new Hand(gameID, cards.Split(' ')) };
        // Game id 5 goes to Lieng and any other id to BaCay.
        Assert.Equal(message, (gameID == 5 ? Lieng.getCardType(hand) : BaCay.getCardType(hand)).message);
    }
}
