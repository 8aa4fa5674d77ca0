using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Mậu binh table from the start, the server played by StartTests.
public class MauBinhTableTests : IDisposable
{
    StartTests net = new StartTests();
    /// <summary>
    /// mark is static and only grows, so each got waits for a count that no earlier message could
    /// have set, even across tests in one run.
    /// </summary>
    static int mark;
    /// <summary>
    /// It is read through the controller each time, so it follows whichever casino is current after
    /// the last message.
    /// </summary>
    MauBinhController table => (MauBinhController)GameController.Instance().screenManager.currentCasino;
    // me (seat 1 of 4) with an (0) and binh (3); my cards in the server's order: 333 44 (chi 1), 8-Q♠ (chi 2), AAA (chi 3): lủng
    static readonly int[] myCards = { 0, 13, 26, 1, 14, 5, 6, 7, 8, 9, 11, 24, 37 };

    public MauBinhTableTests()
    {
        InfoGame.mainInfo.idPlayer = "me";
        // Going through got means the game id has been handled before the test joins.
        got(CMD.GAME_ID, (sbyte)3);
    }

    public void Dispose()
    {
        net.Dispose();
    }

    // the messages sent so far reach the table: the unread-mail count that follows them shows when
    void got(sbyte cmd, params object[] fields)
    {
        net.Send(cmd, fields);
        net.Send(CMD.UNREAD_MESSAGE, ++mark);
        // The loop gives up after 500 rounds of 5 ms, about 2.5 s plus frame time, and returns
        // without error, so a later assertion is what fails.
        for (int i = 0; i < 500 && InfoGame.alertInfo.numMess != mark; i++)
        {
            Thread.Sleep(5);
            Engine.RunFrame();
        }
    }

    void join(bool playing)
    {
        net.Send(CMD.JOIN_TABLE, (sbyte)4, (short)1, 100, (sbyte)0, "an", (sbyte)3, 20, playing, 1000, 100000,
            "an", (sbyte)0, 7000, (sbyte)1, true, 7000, "An", "", "me", (sbyte)1, 50000, (sbyte)0, false, 50000, "Tôi", "",
            "binh", (sbyte)3, 9000, (sbyte)0, true, 9000, "Bình", "");
    }

    void start(sbyte time)
    {
        join(false);
        // The fields are 13 ids, the count 3 with three names, and the sort time. With 60, the
        // count-down text after 2 s starts with 5. With 2, the hand is sent without a click.
        got(CMD.START, 13, StartTests.Bytes(myCards), (sbyte)3, "an", "me", "binh", time);
        Engine.RunSeconds(2);
    }

    // the frame of my arrangement: its cards
    int[] sent()
    {
        Message m = net.Recv(CMD.FINAL_MAUBINH);
        // The frame holds a count byte followed by that many int card ids.
        return Enumerable.Range(0, m.ReadByte()).Select(i => m.ReadInt()).ToArray();
    }

    string[] chiTexts()
    {
        // The labels run from chi 3 down to chi 1, as their "3.", "2.", "1." prefixes show.
        return table.allChiText.Select(t => t.text).ToArray();
    }

    CommonCard card(int id)
    {
        return table.cardGroup.GetCardObjFromCardId(id).GetComponent<CommonCard>();
    }

    // the stand-in's pointer stays at the origin: the card dropped on is put under it
    void drag(int from, int to)
    {
        card(from).OnBeginDrag();
        // Moving the target to the origin is what makes the drop land on it. The chi labels after
        // a drag show that the two cards have swapped places.
        card(to).transform.position = Vector3.zero;
        card(from).OnDrag();
        card(from).OnEndDrag();
    }

    // what is shown beside the players: state and hand-type images, money texts
    T[] shown<T>() where T : Component
    {
        // A frame runs first so that images set by the last message are in place. Children without
        // a T are skipped, which lets state images and TextEff money texts share one parent.
        Engine.RunFrame();
        Transform state = table.players[0].playerState;
        return Enumerable.Range(0, state.childCount).Select(i => state.GetChild(i).GetComponent<T>()).Where(c => c != null).ToArray();
    }

    string[] images()
    {
        return shown<Image>().Select(i => i.overrideSprite.name).ToArray();
    }

    [Fact]
    public void DealPutsMyCardsInTheThreeChiWithTheirTypesAndTheCountDown()
    {
        start(60);
        // With AAA in chi 3 over 333 44 in chi 1, the hand is lủng, so the lủng text shows.
        Assert.Equal(new[] { "3. Xám chi cuối", "2. Thùng phá sảnh chi 2", "1. Cù lũ" }, chiTexts());
        Assert.True(table.binhLungText.activeInHierarchy);
        Assert.StartsWith("Thời gian xếp: 5", table.sortCountDownText.text);
        // The hand lists its ids in the reverse of the deal order.
        Assert.Equal(myCards.Reverse(), table.playerHand.toIdArray());
        Assert.All(myCards, id => Assert.Equal("up", card(id).faceState));
        Assert.Equal(13, table.getPlayer("binh").cardObjects.Count(o => o.GetComponent<CommonCard>().faceState == "down"));
        // Each card's bottom edge, its centre y minus half the big card height, must stay between
        // 0 and 720.
        Assert.All(table.players[0].cardObjects, o => Assert.InRange(o.transform.position.y - table.CARD_SIZE["bigHeight"] / 2, 0, 720));
        Assert.True(table.buttonXepXong.gameObject.activeSelf && table.buttonTuDongXep.gameObject.activeSelf);
    }

    [Fact]
    public void SwappingAndAutoArrangingUpdateTheChi()
    {
        start(60);
        drag(37, 14); // A♦ of chi 3 with 4♣ of chi 1
        Assert.Equal(new[] { 14, 24, 11 }, table.playerHand.toIdArray().Take(3));
        // Moving the ace out of chi 3 leaves only a pair there, while chi 1 drops to a three of a
        // kind.
        Assert.Equal(new[] { "3. Đôi", "2. Thùng phá sảnh chi 2", "1. Sám cô" }, chiTexts());
        table.clickTuDongXep();
        Assert.Equal(new[] { "3. Xám chi cuối", "2. Cù lũ chi 2", "1. Thùng phá sảnh" }, chiTexts());
        Assert.False(table.binhLungText.activeInHierarchy);
    }

    [Fact]
    public void DoneAsksWhenLungThenSendsAndMarksTheFinishedPlayers()
    {
        start(60);
        // Done on a lủng hand asks first, and only OK sends the cards in the hand's current order.
        table.clickXepXong();
        DialogConfirm confirm = GameController.Instance().dialogManager.getDialogConfirm();
        Assert.Equal("Binh đang lủng, bạn có muốn tiếp tục?", confirm.text.text);
        confirm.onClickButtonOK();
        Assert.Equal(myCards, sent());
        Assert.False(table.buttonXepXong.gameObject.activeSelf);
        // Each FINAL_MAUBINH from the server names a finished player. Once mine arrives the
        // arrange-again button shows, and two xepxong images are listed.
        got(CMD.FINAL_MAUBINH, "an");
        got(CMD.FINAL_MAUBINH, "me");
        Assert.True(table.buttonXepLai.gameObject.activeSelf);
        Assert.Equal(new[] { "xepxong", "xepxong" }, images());
    }

    [Fact]
    public void UnderTwoSecondsLeftMyArrangementIsSentByItself()
    {
        // With a sort time of 2, the 2 s already run by start reach the cut-off, so the unchanged
        // hand goes out without a click.
        start(2);
        Assert.Equal(myCards, sent());
    }

    [Fact]
    public void ArrangingAgainAfterDoneSendsTheNewOrder()
    {
        start(60);
        table.clickTuDongXep();
        table.clickXepXong();
        sent();
        got(CMD.FINAL_MAUBINH, "me");
        table.clickXepLai();
        drag(0, 5); // 3♠ of chi 3 with 8♠ of chi 1
        Assert.StartsWith("3. Đôi", chiTexts()[0]);
        table.clickXepXong(true);
        // Card 0 is among the first five ids sent, so the frame follows the hand as swapped.
        Assert.Contains(0, sent().Take(5));
        // arranging again and letting the count-down run out sends the hand by itself
        got(CMD.FINAL_MAUBINH, "me");
        table.clickXepLai();
        // Restarting the count-down with one second is enough for a single frame to send all 13
        // cards.
        table.onStartSortCountDown(1);
        Engine.RunFrame();
        Assert.Equal(13, sent().Length);
    }

    [Fact]
    public void CompareShowsLungEachChiWithItsMoneySapChiAndAWin()
    {
        start(60);
        // The server's order replaces my hand, which relabels the chi and hides the count-down.
        got(CMD.CARD_ALL_MAUBINH, 13, StartTests.Bytes(9, 8, 7, 6, 5, 11, 24, 37, 14, 1, 26, 13, 0));
        Assert.Equal(new[] { "3. Xám chi cuối", "2. Cù lũ chi 2", "1. Thùng phá sảnh" }, chiTexts());
        Assert.False(table.sortCountDownText.gameObject.activeSelf);
        got(CMD.RANK_MAUBINH, (sbyte)5, (sbyte)3, "binh", -300, "an", 150, "me", 150);
        // After the chi-1 compare, an's five cards sit from index 8 in ascending order, the
        // reverse of how they were sent, and face up.
        got(CMD.RANK_MAUBINH, (sbyte)1, (sbyte)3, "me", (sbyte)8, 0, new[] { 9, 8, 7, 6, 5 },
            "an", (sbyte)5, -100, new[] { 48, 46, 44, 42, 40 }, "binh", (sbyte)-1, -100, new[] { 33, 18, 17, 25, 12 });
        Engine.RunSeconds(1);
        Player an = table.getPlayer("an");
        Assert.Equal(new[] { 40, 42, 44, 46, 48 }, an.cardObjects.Skip(8).Select(o => o.GetComponent<CommonCard>().cardId));
        Assert.Equal("up", an.cardObjects[8].GetComponent<CommonCard>().faceState);
        // Two money texts show, -100 then +100, and binh's lủng image comes first among the
        // images.
        Assert.Equal(new[] { "- 100 Xu", "+ 100 Xu" }, shown<TextEff>().Select(t => t.text.text));
        Assert.Equal("chi1", table.mauBinhChiText.sprite.name);
        Assert.Equal(new[] { "rank_lung", "type_thungphasanh", "type_thung" }, images());
        got(CMD.RANK_MAUBINH, (sbyte)4, (sbyte)2, "an", -300, "me", 300);
        // The later rank message adds sapchi as the newest image, and WIN_MAUBINH then adds the
        // special-win image.
        Assert.Equal("sapchi", images().Last());
        got(CMD.WIN_MAUBINH, "binh", (sbyte)3);
        Assert.Equal("maubinh_lucphebon", images().Last());
    }

    [Fact]
    public void BackIntoAGameRebuildsTheTableAndMyHand()
    {
        join(true);
        // This is sent without waiting, but the got for INFO_ME that follows ensures both are
        // handled before the checks. The 40 leads to a count-down text starting with 3.
        net.Send(CMD.INFO_CARD_PLAYER_IN_TBL, "", 40, (sbyte)3, "an", false, "me", true, "binh", true);
        // INFO_ME's boolean picks the button: true here leaves Done shown, while false in the next
        // test shows Arrange again instead.
        got(CMD.INFO_ME, (sbyte)0, true, myCards);
        Engine.RunFrame();
        Assert.StartsWith("Thời gian xếp: 3", table.sortCountDownText.text);
        Assert.Equal(new[] { "3. Xám chi cuối", "2. Thùng phá sảnh chi 2", "1. Cù lũ" }, chiTexts());
        Assert.Equal("up", card(37).faceState);
        Assert.Equal(13, table.getPlayer("an").cardObjects.Count);
        Assert.Equal(new[] { "xepxong" }, images());
        Assert.True(table.buttonXepXong.gameObject.activeSelf);
    }

    [Fact]
    public void BackIntoAGameIHadFinishedOffersArrangingAgain()
    {
        join(true);
        net.Send(CMD.INFO_CARD_PLAYER_IN_TBL, "", 40, (sbyte)1, "me", false);
        got(CMD.INFO_ME, (sbyte)0, false, myCards);
        Assert.Equal(13, table.players[0].cardObjects.Count);
        Assert.Equal(new[] { "xepxong" }, images());
        Assert.True(table.buttonXepLai.gameObject.activeSelf);
        Assert.False(table.buttonXepXong.gameObject.activeSelf);
    }
}
