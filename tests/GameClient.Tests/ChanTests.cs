/*
 * Drives the Chắn table through a scripted server. Each test sends server messages through its
 * StartTests instance, lets the client handle them, then checks the ChanController that the screen
 * manager holds as its current casino. The constructor sets my id to "me" and sends game id 9
 * before any table message. Join seats "an" and me at a four-seat table. Names maps card objects
 * to the name2 of their faces.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The Chắn table (game 9) from the start, its server played by StartTests.
public class ChanTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own StartTests
    /// instance, which Dispose releases.
    /// </summary>
    StartTests net = new StartTests();
    GameController gc;

    public ChanTests()
    {
        gc = net.gc;
        InfoGame.Setting.ready = false;
        // My id has to match the "me" record in the Join message, because the tests read my hand
        // from players[0].
        InfoGame.mainInfo.idPlayer = "me";
        net.Send(CMD.GAME_ID, (sbyte)9);
    }

    public void Dispose()
    {
        net.Dispose();
    }

    // what the server sent so far reaches the client together, then frames run
    void Frames(float seconds)
    {
        // Without the pause, bytes still in flight could be handled after the frames have run, and
        // the assertions would race them.
        Thread.Sleep(200);
        Engine.RunSeconds(seconds);
    }

    // a table of 4 where the master "an" sits at server seat 0 and I at seat 1
    void Join(bool playing)
    {
        // The playing flag is the only field the tests vary: false before a fresh deal, true when
        // coming back into a running game.
        net.Send(CMD.JOIN_TABLE, (sbyte)4, (short)1, 100, (sbyte)0, "an", (sbyte)2, 20, playing, 1000, 100000,
            "an", (sbyte)0, 7000, (sbyte)1, false, 7000, "An", "", "me", (sbyte)1, 50000, (sbyte)0, false, 50000, "Tôi", "");
    }

    ChanController Table()
    {
        // The as-cast gives null when the current casino is not a ChanController, so a wrong table
        // shows up as a null reference in the assertions.
        return gc.screenManager.currentCasino as ChanController;
    }

    static string[] Names(ChanController table, System.Collections.Generic.IEnumerable<GameObject> cards)
    {
        // Inactive and face-down cards are dropped, so an opponent's hidden hand gives an empty
        // array. Each remaining card is looked up by the table's game id and its own card id.
        return cards.Where(o => o.activeSelf).Select(o => o.GetComponent<CommonCard>()).Where(c => c.faceState == "up")
            .Select(c => CardPool.Get(table.gameID, c.cardId).name2).ToArray();
    }

    [Fact]
    public void JoinReadyAndStartDealMyCardsSortedByTheirChanNames()
    {
        Join(false);
        Frames(0.2f);
        ChanController table = Table();
        Assert.Equal(table.players[3], table.getPlayer("an"));
        table.clickOnButton("CMD_READY");
        // The click hides the ready button at once and sends READY, which Recv then reads.
        Assert.False(table.buttonSanSang.gameObject.activeSelf);
        net.Recv(CMD.READY);

        // The 19 card ids come in server order, followed by the count byte and the two names. The
        // expected list below is the same cards sorted by Chắn name, not in the order sent.
        net.Send(CMD.START, 19, new sbyte[] { 62, 0, 96, 33, 68, 20, 4, 92, 61, 1, 16, 36, 64, 28, 8, 60, 24, 12, 32 }, (sbyte)2, "an", "me");
        Frames(4);
        Assert.Equal(("Chi chi|Nhị vạn|Nhị vạn|Nhị văn|Nhị văn|Nhị sách|Tam vạn|Tam văn|Tam sách|Tứ vạn|Ngũ vạn|Lục vạn|Thất vạn|Bát vạn" +
            "|Cửu vạn|Cửu văn|Cửu văn|Cửu văn|Cửu sách").Split('|'), Names(table, table.players[0].cardObjects));
        Assert.Equal("cardall_chan8", table.players[0].cardObjects[3].GetComponent<CommonCard>().spriteCard.sprite.name);
        // The right edge of the rightmost card is its centre x plus half the big card width, and
        // it must stay between 0 and 1280.
        Assert.InRange(table.players[0].cardObjects.Max(o => o.transform.position.x) + table.CARD_SIZE["bigWidth"] / 2, 0, 1280);
        Assert.Equal(19, table.players[3].cardObjects.Count);
        // All 19 of an's cards exist but are face down, so Names returns none.
        Assert.Empty(Names(table, table.players[3].cardObjects));
    }

    [Fact]
    public void ServerMessagesShowOnTheTable()
    {
        Join(true);
        Frames(0.2f);
        ChanController table = Table();
        // Each message is checked by reading the current toast after a short run of frames.
        Action<string> shows = text =>
        {
            Frames(0.1f);
            Assert.Equal(text, gc.dialogManager.getToast().textContain.text);
        };
        net.Send(CMD.BOC_CAI_CHAN, (sbyte)23, "an", 97);
        shows("an bốc cái Chi chi, nọc còn 23 lá");
        // Amounts are shortened with a comma as the decimal mark: 5000 shows as 5K and 5100 as
        // 5,1K.
        net.Send(CMD.BAO_U_CHAN, (sbyte)1, "an", 5000);
        shows("an ù, thắng 5K Xu");
        net.Send(CMD.BAO_U_CHAN, (sbyte)2, "me", 5100, "thiên ù");
        shows("me ù thiên ù, thắng 5,1K Xu");
        net.Send(CMD.BAO_U_CHAN, (sbyte)0, 0);
        shows("Không ai ù");
        net.Send(CMD.LOI_CHAN, (sbyte)1, "me", "1.000 Xu");
        shows("me bị bắt lỗi, phạt 1.000 Xu");
        // With a count of 2, both names are listed after the amount. A count of -1 carries no
        // names and shows only the amount.
        net.Send(CMD.GA_CHAN, (sbyte)1, 2000, (sbyte)2, "an", "me");
        shows("Gà 2K Xu: an, me");
        net.Send(CMD.GA_CHAN, (sbyte)-1, 3000);
        shows("Gà 3K Xu");
    }

    // the join and the game's state come together, before the table has loaded
    [Fact]
    public void BackIntoAGameRebuildsEachPlayersCardsAndMyHand()
    {
        Join(true);
        // dropped, dropped again, chíu, the chắn groups and the cạ groups of each player
        net.Send(CMD.INFO_CARD_PLAYER_IN_TBL, "an", 15, (sbyte)2,
            "an", new[] { 8, 12 }, new int[0], new[] { 16, 17, 18 }, (sbyte)1, new[] { 20, 21 }, (sbyte)1, new[] { 24, 56 },
            "me", new[] { 40 }, new[] { 44 }, new int[0], (sbyte)2, new[] { 60, 61 }, new[] { 64, 65 }, (sbyte)0,
            (sbyte)23, (sbyte)-1, (sbyte)0);
        // INFO_ME repeats my groups and adds my four hand cards. Frames(1) then handles all three
        // messages in one run.
        net.Send(CMD.INFO_ME, (sbyte)0, new[] { 97, 1, 0, 96 }, new[] { 40 }, new[] { 44 }, new int[0],
            (sbyte)2, new[] { 60, 61 }, new[] { 64, 65 }, (sbyte)0, "an", 15);
        Frames(1);
        ChanController table = Table();
        Assert.Equal(new[] { "Chi chi", "Chi chi", "Nhị vạn", "Nhị vạn" }, Names(table, table.players[0].cardObjects));
        Assert.Equal(new[] { "Tứ vạn", "Ngũ vạn", "Lục vạn", "Lục vạn", "Lục vạn", "Thất vạn", "Thất vạn", "Bát vạn", "Bát văn" },
            Names(table, new[] { 8, 12, 16, 17, 18, 20, 21, 24, 56 }.Select(table.cardGroup.GetCardObjFromCardId)));
        Assert.Equal(new[] { "Tứ văn", "Ngũ văn", "Cửu văn", "Cửu văn", "Nhị sách", "Nhị sách" },
            Names(table, new[] { 40, 44, 60, 61, 64, 65 }.Select(table.cardGroup.GetCardObjFromCardId)));
        // The table holds my 4 hand cards plus 15 others. The 15 is the number sent with "an", and
        // it matches the groups: an has 2+0+3+2+2 = 9 and me has 1+1+0+2+2 = 6.
        Assert.Equal(4 + 15, table.cardGroup.allCards.Count);
        // The timer shows on "an", the name sent at the head of INFO_CARD_PLAYER_IN_TBL and at the
        // end of INFO_ME.
        Assert.True(table.getPlayer("an").commonPlayer.timer.gameObject.activeSelf);
    }
}
