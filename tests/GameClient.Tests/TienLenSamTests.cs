/*
 * Drives the Tiến lên and Sâm table controllers in two ways. The first group scripts server
 * messages through a StartTests connection, waits with Until for the client to react, and checks
 * both the screen and what the client sends back. The second group calls the controller callbacks
 * directly on a table from CasinoTests.open. Every network test joins with Join first, because the
 * controller it asserts on exists only once the join has been handled. Cards, Card and Turn read
 * what is visible: card faces, one card's component, and whose timer runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Tiến lên (1) and Sâm (6) tables from the start, the server played over the real network.
public class TienLenSamTests : IDisposable
{
    /// <summary>
    /// Each test gets its own connection, released in Dispose, so no table state carries over
    /// between tests.
    /// </summary>
    StartTests net = new StartTests();

    public void Dispose()
    {
        net.Dispose();
    }

    // I (user01, master) sit with an and binh at a table of 4
    T Join<T>(sbyte gameID, bool playing) where T : SamTLMNController
    {
        // The client's own name is set before the join so it can tell which of the seated entries
        // in the payload is itself.
        InfoGame.mainInfo.idPlayer = "user01";
        net.Send(CMD.GAME_ID, gameID);
        net.Send(CMD.JOIN_TABLE, (sbyte)4, (short)1, 100, (sbyte)0, "user01", (sbyte)3, 20, playing, 1000, 100000,
            "user01", (sbyte)0, 50000, (sbyte)0, false, 50000, "Tèo", "", "an", (sbyte)1, 7000, (sbyte)1, true, 7000, "An", "",
            "binh", (sbyte)2, 8000, (sbyte)0, true, 8000, "Bình", "");
        // Messages are handled asynchronously, so the join counts as done only once the current
        // casino is the wanted controller type and seat 2 shows seated.
        net.Until(() => net.gc.screenManager.currentCasino is T && net.gc.screenManager.currentCasino.players[2].isSit);
        return (T)net.gc.screenManager.currentCasino;
    }

    // the start: my cards, and the three of us playing
    void Start(params int[] cards)
    {
        // Builds the START payload in order: the card count as an int, each card id narrowed to
        // sbyte, then the player count 3 and the three names. With 13 cards that is 1 + 13 + 1 + 3
        // = 18 values.
        net.Send(CMD.START, new object[] { cards.Length }.Concat(cards.Select(c => (object)(sbyte)c)).Concat(new object[] { (sbyte)3, "user01", "an", "binh" }).ToArray());
    }

    static string Cards(Player p)
    {
        // A face-down card reads as "?", so a hand of backs is one "?" per card and whole hands
        // can be compared as strings.
        return string.Join(" ", p.cardObjects.Select(o => o.GetComponent<CommonCard>()).Select(c => c.faceState == "up" ? CardPool.Get(1, c.cardId).name : "?"));
    }

    static CommonCard Card(CasinoController t, int id)
    {
        // Finds the card object by id in the table's card group, whether it lies in a hand or on
        // the table.
        return t.cardGroup.GetCardObjFromCardId(id).GetComponent<CommonCard>();
    }

    static bool Turn(Player p)
    {
        // A running turn timer is how a player's turn shows on screen, so it stands for whose turn
        // it is.
        return p.commonPlayer.timer.gameObject.activeSelf;
    }

    [Fact]
    public void DealShowsMyCardsSortedTheOthersBacksAndTheTurn()
    {
        SamTLMNController t = Join<SamTLMNController>(1, false);
        // The ids are dealt out of order; the expected string shows the hand sorted after the
        // deal.
        Start(12, 0, 51, 27, 1, 40, 2, 15, 3, 28, 14, 5, 18);
        // The turn goes to an, so user01 must see neither its own timer nor the fire button.
        net.Send(CMD.SET_TURN, "an");
        net.Until(() => Turn(t.players[1]) && !Cards(t.players[0]).Contains("?"));
        Assert.Equal("3B 4B 4T 4R 4C 5B 5T 5R 6B 8B 8T 15B 15C", Cards(t.players[0]));
        Assert.Equal(string.Join(" ", Enumerable.Repeat("?", 13)), Cards(t.players[2]));
        Assert.False(Turn(t.players[0]) || t.buttonDanh.gameObject.activeSelf);
    }

    [Fact]
    public void TapChoosesACardThatBeatsTheTableAndTapAgainReleasesIt()
    {
        SamTLMNController t = Join<SamTLMNController>(1, false);
        Start(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
        // an fires card 15 at user01, putting it on the table and passing the turn, which brings
        // up the fire button.
        net.Send(CMD.FIRE_CARD, "an", "user01", (sbyte)1, 15);
        net.Until(() => t.buttonDanh.gameObject.activeSelf);
        // The first tap selects card 3 and enables firing; the second tap releases it and disables
        // the button again.
        CasinoTests.click(t, 3);
        Assert.True(Card(t, 3).selected && t.buttonDanh.interactable);
        CasinoTests.click(t, 3);
        Assert.False(Card(t, 3).selected || t.buttonDanh.interactable);
    }

    [Fact]
    public void FireAndSkipAreSentAndTheServerMovesTheTable()
    {
        SamTLMNController t = Join<SamTLMNController>(1, false);
        Start(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
        net.Send(CMD.SET_TURN, "user01");
        net.Until(() => t.buttonDanh.gameObject.activeSelf);
        CasinoTests.click(t, 0);
        t.clickOnButton("CMD_FIRE_CARD");
        Message m = net.Recv(CMD.FIRE_CARD);
        // The FIRE_CARD request carries the card count as a byte followed by each id: here one
        // card, id 0.
        Assert.Equal("1 0", m.ReadByte() + " " + m.ReadInt());
        // The server echo moves card 0 to the table; an then beats it with 30 and binh skips,
        // handing the turn back with the skip button.
        net.Send(CMD.FIRE_CARD, "user01", "an", (sbyte)1, 0);
        net.Send(CMD.FIRE_CARD, "an", "binh", (sbyte)1, 30);
        net.Send(CMD.SKIP, "binh", "user01");
        net.Until(() => t.buttonBoLuot.gameObject.activeSelf);
        Assert.Equal("12 12", t.players[0].cardObjects.Count + " " + t.players[1].cardObjects.Count);
        // The beaten card is dimmed while the top card 30 keeps full colour.
        Assert.True(Card(t, 0).spriteCard.color.r < 1 && Card(t, 30).spriteCard.color.r == 1);
        Assert.Equal("action_boluot", t.players[2].currentStateImage.overrideSprite.name);
        t.clickOnButton("CMD_SKIP");
        net.Recv(CMD.SKIP);
        net.Send(CMD.SKIP, "user01", "an");
        // After user01 also skips, the round closes and both fired cards leave the table.
        net.Until(() => !Card(t, 30).gameObject.activeSelf && !Card(t, 0).gameObject.activeSelf);
    }

    [Fact]
    public void SamQuestionShowsItsButtonsAnswersAreSentAndTheIconGoesToThePlayer()
    {
        SamController t = Join<SamController>(6, false);
        Start(0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        net.Send(CMD.BAO_XAM, (sbyte)0, (sbyte)10);
        net.Until(() => t.buttonBaoSam.gameObject.activeSelf && t.baoSamCountdown.gameObject.activeSelf);
        // Answering yes and then no sends 1 and then 0; after the answers both buttons are hidden.
        t.clickOnButton("baoxam");
        Assert.Equal(1, net.Recv(CMD.BAO_XAM).ReadInt());
        t.clickOnButton("huybaoxam");
        Assert.Equal(0, net.Recv(CMD.BAO_XAM).ReadInt());
        Assert.False(t.buttonBaoSam.gameObject.activeSelf || t.buttonHuyBaoSam.gameObject.activeSelf);
        // Seat 1 is moved to a known spot so the icon flying to an can be checked by position
        // equality.
        t.players[1].transform.position = new Vector3(300, 50, 0);
        net.Send(CMD.BAO_XAM, (sbyte)1, "an");
        net.Until(() => t.baoSamIcon.transform.position == t.players[1].transform.position);
        // an's report also gives an the turn, makes the icon inert and stops the countdown.
        Assert.True(Turn(t.players[1]) && !t.baoSamIcon.GetComponent<Button>().interactable && !t.baoSamCountdown.gameObject.activeSelf);
    }

    [Fact]
    public void EndShowsTheRemainingCardsRanksAndMoney()
    {
        SamTLMNController t = Join<SamTLMNController>(1, false);
        Start(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
        net.Send(CMD.SET_TURN, "user01");
        // an's two remaining cards, 30 and 17, are shown face up ahead of the rest, which stay
        // face down.
        net.Send(CMD.ALL_CARD_FINISH, "an", 2, (sbyte)30, (sbyte)17);
        net.Send(CMD.FINISH_GAME, (sbyte)3, "user01", (sbyte)1, 1900, "an", (sbyte)2, -900, "binh", (sbyte)3, -1000);
        net.Until(() => t.players[0].commonPlayer.winEffect.gameObject.activeSelf);
        Assert.StartsWith("7R 7T ?", Cards(t.players[1]));
        Assert.Equal("Tèo 1 1900, An 2 -900, Bình 3 -1000", string.Join(", ", InfoGame.KetquaVanDau.playerInfo.Select(i => i.full_name + " " + i.rank + " " + i.money)));
        // Only the winner shows the win effect, and the table leaves the playing state with no
        // turn running.
        Assert.False(t.players[1].commonPlayer.winEffect.gameObject.activeSelf || t.isPlaying);
        Assert.False(t.buttonDanh.gameObject.activeSelf || Turn(t.players[0]));
    }

    [Fact]
    public void BackIntoAGameRebuildsTheTableAndMyHand()
    {
        // Joining with playing set to true means a game is already under way, so no START follows
        // and the table is rebuilt from the two info messages.
        SamTLMNController t = Join<SamTLMNController>(1, true);
        net.Send(CMD.INFO_CARD_PLAYER_IN_TBL, "user01", 15, (sbyte)3, "user01", (sbyte)3, "an", (sbyte)8, "binh", (sbyte)12);
        net.Send(CMD.INFO_ME, (sbyte)0, (sbyte)3, (sbyte)12, (sbyte)0, (sbyte)51, (sbyte)2, (sbyte)6, (sbyte)19, "user01", 15, "an");
        net.Until(() => Cards(t.players[0]) == "3B 15B 15C");
        Assert.Equal(8, t.players[1].cardObjects.Count);
        // The fired cards 6 and 19 lie face up and the turn is user01's, so tapping 12 makes
        // firing possible.
        Assert.True(Card(t, 6).gameObject.activeSelf && Card(t, 19).faceState == "up" && Turn(t.players[0]));
        CasinoTests.click(t, 12);
        Assert.True(t.buttonDanh.interactable);
    }

    // the branches, through the callbacks (CasinoTests.open: me, c beside me, b the master)
    static SamTLMNController TienLen()
    {
        // Runs without the network: three players start with me holding 0 to 12, then b fires 15
        // at me, so it is my turn with 15 to beat.
        SamTLMNController t = CasinoTests.open<SamTLMNController>(1);
        t.startTableOk(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, null, new[] { "b", "me", "c" });
        t.onFireCard("b", "me", new[] { 15 });
        return t;
    }

    [Fact]
    public void OnlyAChoiceThatBeatsTheTableIsFiredAndARefusalGivesTheButtonsBack()
    {
        SamTLMNController t = TienLen();
        // Card 0 alone is not fired and the button stays; once card 3 is chosen the fire goes out,
        // and onFireCardFail restores both buttons.
        CasinoTests.click(t, 0);
        t.clickOnButton("CMD_FIRE_CARD");
        Assert.True(t.buttonDanh.gameObject.activeSelf);
        CasinoTests.click(t, 3);
        t.clickOnButton("CMD_FIRE_CARD");
        Assert.False(t.buttonDanh.gameObject.activeSelf);
        t.onFireCardFail();
        Assert.True(t.buttonDanh.interactable && t.buttonBoLuot.gameObject.activeSelf);
    }

    [Fact]
    public void CardsChosenOutOfTurnAreReleasedWhenANewRoundBegins()
    {
        SamTLMNController t = TienLen();
        t.onNickSkip("me", "c");
        CasinoTests.click(t, 5);
        Assert.True(Card(t, 5).selected);
        t.onNickSkip("c", "b");
        Assert.False(Card(t, 5).selected);
    }

    [Fact]
    public void SamBackAfterABaoSamShowsTheIconButNotTheQuestion()
    {
        SamController t = CasinoTests.open<SamController>(6);
        // nickbaoxam names c as already in bao sâm, so the rebuilt table shows the icon while the
        // question stays closed.
        t.InfoCardPlayerInTbl(new OnInfoPlayer { turnName = "c", time = 10, playingName = new[] { "b", "me", "c" }, numCards = new[] { 10, 10, 10 }, nickbaoxam = "c" });
        t.OnInfoMe(new OnInfoMe { cardHand = new[] { 0, 1, 2 }, cardFire = new int[0], turnName = "c", turnTime = 10, nickFire = "" });
        Assert.True(t.baoSamIcon.gameObject.activeSelf && Turn(t.players[1]));
        Assert.False(t.buttonBaoSam.gameObject.activeSelf || t.baoSamCountdown.gameObject.activeSelf);
    }

    [Fact]
    public void WhenNobodyBaoSamTheTurnClosesTheQuestion()
    {
        SamController t = CasinoTests.open<SamController>(6);
        t.startTableOk(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, null, new[] { "b", "me", "c" });
        // The question opens, and passing the turn to b closes it with no icon, since nobody
        // answered.
        t.onHoiBaoXam(10);
        t.setTurn("b");
        Assert.False(t.buttonBaoSam.gameObject.activeSelf || t.baoSamIcon.gameObject.activeSelf || t.baoSamCountdown.gameObject.activeSelf);
    }
}
