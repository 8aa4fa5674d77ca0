/*
 * Drives the Phỏm table through the real client. Each test builds a fresh StartTests, logs in and
 * joins a table. It then alternates server messages written with start.Send and client frames read
 * with start.Recv, stepping frames with start.Until until the screen reaches the expected state.
 * Join, Seat, Deal and Rejoin build on each other: Seat and Rejoin both call Join, and Deal sends
 * a play order that assumes Seat has seated binh and cuc. The table field is assigned only inside
 * Join's wait condition, so every test starts with Join, Seat or Rejoin before anything reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Phỏm table and what every table shares, from the start against StartTests' server.
public class PhomTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new PhomTests for each test, so each test gets its own listener, socket and
    /// freshly built scene.
    /// </summary>
    StartTests start = new StartTests();
    /// <summary>
    /// Assigned inside Join's Until condition once the current casino is a PhomController; null
    /// until then.
    /// </summary>
    PhomController table;

    public void Dispose()
    {
        // Teardown is left to StartTests, which closes the client network, the server stream and
        // the listener.
        start.Dispose();
    }

    // Logged in as user01 and joined at server seat 2 of 4, beside an (master, server seat 1); then what the server sends next.
    void Join(bool playing, params (sbyte cmd, object[] fields)[] next)
    {
        start.LogIn();
        InfoGame.Setting.ready = true;
        // The game id picks which controller the JOIN_TABLE below opens; Join's wait expects that
        // controller to be a PhomController.
        start.Send(CMD.GAME_ID, (sbyte)0);
        start.Send(CMD.JOIN_ROOM, 0); // the room (its table list empty), then the table
        // The player blocks give an at server seat 1 and user01 at seat 2, each with money and a
        // shown name. The playing flag says whether a game is under way, and Rejoin sets it before
        // sending in-game state.
        start.Send(CMD.JOIN_TABLE, (sbyte)4, (short)1, 100, (sbyte)0, "an", (sbyte)2, 20, playing, 1000, 100000,
            "an", (sbyte)1, 7000, (sbyte)1, false, 7000, "An", "", "user01", (sbyte)2, 50000, (sbyte)0, false, 50000, "Tèo", "");
        // These go out on the same stream after JOIN_TABLE, so the client reads them after it has
        // built the table.
        foreach (var m in next) start.Send(m.cmd, m.fields);
        // Slot 0 is always me, and local slots are server seats rotated by my seat 2. For example,
        // binh at server seat 3 lands in slot (3−2) mod 4 = 1, and an at seat 1 lands in slot 3,
        // which is why an's chat bubble is players[3].
        start.Until(() => (table = start.gc.screenManager.currentCasino as PhomController) != null && table.players[0].isSit);
    }

    // Joined (and what I do there), then binh (server seat 3, ready) and cuc (seat 0) join and an leaves: I am the master.
    void Seat(Action joined = null)
    {
        Join(false);
        // The callback runs while only an and user01 are seated, which gives the ready test a
        // window to see the READY traffic before others arrive.
        if (joined != null) joined();
        start.Send(CMD.USER_JOIN_TABLE, 1, "binh", (sbyte)3, 9000, (sbyte)1, 9000, "Bình", "");
        start.Send(CMD.USER_JOIN_TABLE, 1, "cuc", (sbyte)0, 8000, (sbyte)0, 8000, "Cúc", "");
        // Only binh is marked ready; cuc never is, which is why starting later asks for
        // confirmation.
        start.Send(CMD.READY, (short)1, (sbyte)1, "binh", true);
        // The last field names who takes over; the wait below needs the client to pass mastery to
        // slot 0.
        start.Send(CMD.USER_EXIT_TABLE, 1, "user01", "an");
        start.Until(() => table.players[0].playerInfo.isMaster);
    }

    // The start (my cards, then the order of play me, binh, cuc, and who holds the 10th card) and my turn.
    void Deal(params int[] cards)
    {
        // The card count goes as an int and each card as one sbyte, matching how Encode writes
        // them. The (sbyte)3 counts the names in the play order, and the extra name after them is
        // the holder of the 10th card.
        start.Send(CMD.START, new object[] { cards.Length }.Concat(cards.Select(c => (object)(sbyte)c)).Concat(new object[] { (sbyte)3, "user01", "binh", "cuc", "user01" }).ToArray());
        start.Send(CMD.SET_TURN, "user01");
        // Both conditions must hold, so the test sees the finished deal and not cards still
        // turning face up.
        start.Until(() => table.CheckIsCurrentTurn() && table.players[0].cardObjects.All(c => c.GetComponent<CommonCard>().faceState == "up"));
    }

    /// <summary>
    /// Reaches the CommonCard behind a card id through the table's card group, for clicks and
    /// selection checks.
    /// </summary>
    CommonCard Card(int id)
    {
        return table.cardGroup.GetCardObjFromCardId(id).GetComponent<CommonCard>();
    }

    /// <summary>
    /// Orders by screen x, so assertions check how a hand is laid out left to right rather than the
    /// list order.
    /// </summary>
    static int[] Ids(Player player)
    {
        return player.cardObjects.Select(c => c.GetComponent<CommonCard>()).OrderBy(c => c.transform.position.x).Select(c => c.cardId).ToArray();
    }

    static readonly int[] hand = { 6, 12, 4, 21, 27, 34, 49, 5, 16, 47 }; // 7♠ K♠ 5♠ 9♣ 2♦ 9♦ J♥ 6♠ 4♣ 9♥

    [Fact]
    public void SeatsFollowJoinsLeavesAndTheMaster()
    {
        Seat();
        // After the rotation, slots 0, 1 and 2 show user01, binh and cuc by their shown names.
        Assert.Equal(new[] { "Tèo", "Bình", "Cúc" }, table.players.Take(3).Select(p => p.commonPlayer.textName.text));
        // Slot 3 (server seat 1) is empty once an leaves, so it shows the invite control instead
        // of a name.
        Assert.False(table.players[3].commonPlayer.textName.gameObject.activeInHierarchy);
        Assert.True(table.players[3].commonPlayer.invite.activeSelf);
        Assert.True(table.players[0].commonPlayer.imageMaster.gameObject.activeSelf);
        // The start button is shown only to the master.
        Assert.True(table.buttonBatDau.gameObject.activeSelf);
    }

    [Fact]
    public void ReadyAndStartThenTheDealShowsMySortedHandAndMyTurn()
    {
        Seat(() =>
        {
            // A READY carrying 1 has already gone out on joining; clicking the ready button sends
            // a second one and hides the button.
            Assert.Equal(1, start.Recv(CMD.READY).ReadInt());
            table.clickOnButton("CMD_READY");
            Assert.Equal(1, start.Recv(CMD.READY).ReadInt());
            Assert.False(table.buttonSanSang.gameObject.activeSelf);
        });
        // cuc never became ready, so starting first asks for confirmation, and OK then sends
        // START.
        table.clickOnButton("CMD_START_GAME");
        DialogConfirm confirm = start.gc.dialogManager.getDialogConfirm();
        Assert.StartsWith("Còn người chưa sẳn sàng", confirm.text.text);
        confirm.onClickButtonOK();
        start.Recv(CMD.START);
        Deal(hand);
        // The hand on screen equals TaLa's sort of the dealt cards with an empty eaten list, so
        // the table lays out its hand through that sort.
        Assert.Equal(TaLa.sortPlayerHand(new Hand(0, hand), new List<int>()).toCardIdArray(), Ids(table.players[0]));
        // binh does not hold the 10th card, so he gets nine face-down cards.
        Assert.Equal(9, table.players[1].cardObjects.Count);
        Assert.All(table.players[1].cardObjects, c => Assert.Equal("down", c.GetComponent<CommonCard>().faceState));
        Assert.True(table.players[0].commonPlayer.timer.gameObject.activeSelf);
        Assert.True(table.buttonDanh.gameObject.activeSelf);
    }

    [Fact]
    public void MyTurnFiresTheTappedCardAndEatsWhatFitsAfterARefusal()
    {
        Seat();
        Deal(hand);
        // A tap only selects the card; the fire button then sends the selected id.
        Card(49).OnClick();
        Assert.True(Card(49).selected);
        table.clickOnButton("CMD_FIRE_CARD");
        Assert.Equal(49, start.Recv(CMD.FIRE_CARD).ReadInt());
        // The server's echo names who fired and who plays next; my card leaves the hand and binh's
        // timer starts.
        start.Send(CMD.FIRE_CARD, "user01", "binh", (sbyte)1, 49);
        start.Until(() => table.playerHand.getCard(49) == null && table.players[1].commonPlayer.timer.gameObject.activeSelf);
        start.Send(CMD.GET_CARD_NOC, "binh", 99);
        start.Send(CMD.FIRE_CARD, "binh", "cuc", (sbyte)1, 28);
        start.Send(CMD.GET_CARD_NOC, "cuc", 99);
        start.Send(CMD.FIRE_CARD, "cuc", "user01", (sbyte)1, 8);
        // 9♠ makes a phỏm with my 9♣ 9♦ 9♥: they are chosen for eating
        start.Until(() => table.buttonAn.gameObject.activeSelf);
        // These three are selected without any click once the eat button appears.
        Assert.True(Card(21).selected && Card(34).selected && Card(47).selected);
        table.clickOnButton("CMD_EAT_CARD");
        start.Recv(CMD.EAT_CARD);
        // A refused eat shows the server's text, keeps the eat button and leaves card 8 out of my
        // hand, so the eat can be tried again.
        start.Send(CMD.EAT_CARD_FAIL, "Không ăn được lá này");
        start.Until(() => start.Toast() == "Không ăn được lá này" && table.buttonAn.gameObject.activeSelf);
        Assert.Null(table.playerHand.getCard(8));
        table.clickOnButton("CMD_EAT_CARD");
        start.Recv(CMD.EAT_CARD);
        // Only the server's EAT_CARD naming me and cuc puts card 8 in my hand and moves me on to
        // firing.
        start.Send(CMD.EAT_CARD, "user01", "cuc", 8);
        start.Until(() => table.playerHand.getCard(8) != null && table.buttonDanh.gameObject.activeSelf);
    }

    // Back in round 4 on my turn before the draw: binh and cuc have dropped their phỏm (cuc's 7♥ 8♥ 9♥), 15 of 20 s are left.
    void Rejoin()
    {
        // INFO_ME sends my nine cards as 3, 4, 5, 6, 8, 21, 34, 48, 16, but the hand shows 16
        // before 48, so the client re-sorts what it is given.
        Join(true, (CMD.USER_JOIN_TABLE, new object[] { 1, "cuc", (sbyte)0, 8000, (sbyte)0, 8000, "Cúc", "" }),
            (CMD.INFO_CARD_PLAYER_IN_TBL, new object[] { "user01", 15, (sbyte)3,
                "an", (sbyte)3, 0, 4, 22, 33, 44, 24, (sbyte)2, (sbyte)3, (sbyte)0, (sbyte)1, (sbyte)2, (sbyte)3, (sbyte)25, (sbyte)38, (sbyte)51,
                "cuc", (sbyte)5, 0, 4, 23, 28, 43, 14, (sbyte)1, (sbyte)3, (sbyte)45, (sbyte)46, (sbyte)47,
                "user01", (sbyte)9, 0, 0, (sbyte)0, (sbyte)8 }),
            (CMD.INFO_ME, new object[] { (sbyte)0, (sbyte)9, (sbyte)3, (sbyte)4, (sbyte)5, (sbyte)6, (sbyte)8, (sbyte)21, (sbyte)34, (sbyte)48, (sbyte)16,
                (sbyte)3, (sbyte)49, (sbyte)12, (sbyte)27, (sbyte)0, (sbyte)0, "user01", 15, false, false, false, (sbyte)0 }));
        // This waits only for my turn; the extra 0.2 s lets card layout and the turn timer settle
        // before positions and fill are read.
        start.Until(() => table.CheckIsCurrentTurn());
        Engine.RunSeconds(0.2f);
    }

    [Fact]
    public void BackIntoAGameRebuildsTheTableMyHandAndMyTurn()
    {
        Rejoin();
        Assert.Equal(new[] { 3, 4, 5, 6, 8, 21, 34, 16, 48 }, Ids(table.players[0]));
        // an's slot rebuilds three cards face down.
        Assert.Equal(3, table.players[3].cardObjects.Count(c => c.GetComponent<CommonCard>().faceState == "down"));
        // The cards 45, 46 and 47 are placed above y 600 and not in a hand row.
        Assert.All(new[] { 45, 46, 47 }, id => Assert.True(Card(id).transform.position.y > 600));
        // The timer resumes part-way rather than full. It is checked as a range because frame time
        // keeps draining it.
        Assert.InRange(table.players[0].commonPlayer.timer.imageTime.fillAmount, 0.5f, 0.65f);
        Assert.True(table.buttonBoc.gameObject.activeSelf);
        Assert.Equal("8", table.drawCardNumber.text);
        // and no Ù went out for the hand before it was known
        start.server.ReadTimeout = 300;
        Assert.ThrowsAny<System.IO.IOException>(() => start.Recv(CMD.BAO_U));
    }

    [Fact]
    public void AfterTheDrawIDropMyPhomAndSendTheCardThatFits()
    {
        Rejoin();
        // Drawing sends GET_CARD_NOC, and the reply hands me card 11, bringing the hand to ten.
        table.clickOnButton("CMD_GET_CARD");
        start.Recv(CMD.GET_CARD_NOC);
        start.Send(CMD.GET_CARD_NOC, "user01", 11);
        start.Until(() => table.buttonHa.gameObject.activeSelf);
        table.clickOnButton("CMD_DROP_PHOM");
        Message drop = start.Recv(CMD.DROP_PHOM);
        // 7 is the total card count of the two groups the server later confirms, 4 + 3.
        Assert.Equal(7, drop.ReadByte());
        start.Send(CMD.DROP_PHOM_FAIL, "Phỏm không hợp lệ");
        start.Until(() => start.Toast() == "Phỏm không hợp lệ" && table.buttonHa.gameObject.activeSelf);
        // A refused drop leaves all ten cards in hand.
        Assert.Equal(10, table.playerHand.Count);
        // Two groups, of 4 (3, 4, 5, 6) and 3 (8, 21, 34) cards, take the hand from 10 to 10 − 7 =
        // 3.
        start.Send(CMD.DROP_PHOM, "user01", (sbyte)2, (sbyte)4, 3, 4, 5, 6, (sbyte)3, 8, 21, 34);
        // 10♥ goes on cuc's 7♥ 8♥ 9♥
        start.Until(() => table.buttonGui.gameObject.activeSelf && Card(48).selected);
        Assert.Equal(3, table.playerHand.Count);
        table.clickOnButton("CMD_GUI_CARD");
        Message gui = start.Recv(CMD.ATTACH_CARD);
        // ATTACH_CARD carries a count byte of 1 and then card 48.
        Assert.Equal(1, gui.ReadByte());
        Assert.Equal(48, gui.ReadInt());
        // A negative first byte is a refusal with a message; the send button stays up for another
        // try.
        start.Send(CMD.ATTACH_CARD, (sbyte)-1, "Không gửi được");
        start.Until(() => start.Toast() == "Không gửi được" && table.buttonGui.gameObject.activeSelf);
        // Success: card 48 goes onto cuc's cards, leaves my hand, and firing comes next.
        start.Send(CMD.ATTACH_CARD, (sbyte)1, (sbyte)48, "cuc", (sbyte)0);
        start.Until(() => table.playerHand.getCard(48) == null && table.buttonDanh.gameObject.activeSelf);
    }

    [Fact]
    public void UFromTheDealIsSentAndTheEndShowsHandsRanksAndMoney()
    {
        Seat();
        Deal(0, 1, 2, 17, 30, 43, 33, 34, 35, 36); // A♠ 2♠ 3♠, 5♣ 5♦ 5♥, 8♦ 9♦ 10♦ J♦
        // The client sends BAO_U by itself right after this deal, with no click.
        start.Recv(CMD.BAO_U);
        start.Send(CMD.BAO_U, 1, "user01");
        // binh's nine cards are revealed at the end and shown face up in screen order.
        start.Send(CMD.ALL_CARD_FINISH, "binh", 9, (sbyte)6, (sbyte)7, (sbyte)19, (sbyte)20, (sbyte)40, (sbyte)41, (sbyte)42, (sbyte)48, (sbyte)50);
        // Three players, each with a rank and a money change: +4000 for me and −2000 each for the
        // others.
        start.Send(CMD.FINISH_GAME, (sbyte)3, "user01", (sbyte)1, 4000, "binh", (sbyte)2, -2000, "cuc", (sbyte)3, -2000);
        // Money shows with a dot as the thousands separator, so 7000 becomes "7.000 Xu".
        start.Send(CMD.UPDATE_MONEY_TBL, (sbyte)2, "user01", 54000, 54000, "binh", 7000, 7000);
        start.Until(() => table.players[1].commonPlayer.textMoney.text == "7.000 Xu");
        Engine.RunSeconds(0.2f);
        Assert.Equal("54.000 Xu", table.players[0].commonPlayer.textMoney.text);
        Assert.Equal(new[] { 6, 7, 19, 20, 40, 41, 42, 48, 50 }, Ids(table.players[1]));
        Assert.All(table.players[1].cardObjects, c => Assert.Equal("up", c.GetComponent<CommonCard>().faceState));
        // Single fails the test unless exactly one image in the scene shows a rank_ sprite.
        Image u = Engine.SceneObjects().Select(o => o.GetComponent<Image>()).Single(i => i != null && i.overrideSprite != null && i.overrideSprite.name.StartsWith("rank_"));
        Assert.Equal("rank_u", u.overrideSprite.name);
        // The rank image sits on my seat.
        Assert.Equal(table.players[0].transform.position, u.transform.position);
        // ready again by itself for the next game
        start.Recv(CMD.READY);
        Assert.True(table.buttonBatDau.gameObject.activeSelf);
    }

    [Fact]
    public void ChatShowsInTheSendersBubbleAndTheDialogSendsWhatITyped()
    {
        Join(false);
        // an sits at server seat 1, so the chat lands in slot 3.
        start.Send(CMD.CHAT, "an", "chào cả nhà", false);
        start.Until(() => table.players[3].commonPlayer.chat.textChat.text == "chào cả nhà");
        Assert.True(table.players[3].commonPlayer.chat.gameObject.activeSelf);
        DialogCauThoai dialog = start.gc.dialogManager.getDialogCauThoai();
        dialog.OnShow();
        // Empty text sends nothing and leaves the dialog open.
        dialog.textChat.text = "";
        dialog.onClickSendChat();
        Assert.True(dialog.isShowing);
        dialog.textChat.text = "xin chào";
        dialog.onClickSendChat();
        Assert.Equal("xin chào", start.Recv(CMD.CHAT).ReadUTF());
        // A sent message closes the dialog.
        Assert.False(dialog.isShowing);
    }

    [Fact]
    public void InviteListsTheFreePlayersAndAnInvitationIsAccepted()
    {
        Join(false);
        InfoGame.Setting.nhanLoiMoiChoi = true;
        // Inviting into an empty slot asks the server for the list of free players.
        table.players[1].commonPlayer.onClickInvite();
        start.Recv(CMD.LIST_INVITE);
        // The count comes first, then per player a name, money, a byte and a string.
        start.Send(CMD.LIST_INVITE, (short)2, "dung", 20000, (sbyte)0, "", "em", 15000, (sbyte)1, "");
        MoiBanItem[] rows = null;
        start.Until(() => (rows = Engine.SceneObjects().Select(o => o.GetComponent<MoiBanItem>()).Where(r => r != null && r.gameObject.activeInHierarchy).ToArray()).Length == 2);
        // One more frame so the row texts are filled before they are read.
        Engine.RunFrame();
        Assert.Equal("em", rows[1].nameText.text);
        rows[1].onClickMoiChoi();
        Assert.Equal("em", start.Recv(CMD.INVITE).ReadUTF());
        // The invited row hides once its invite is sent.
        Assert.False(rows[1].gameObject.activeSelf);
        // Accepting echoes the first byte, both shorts and the last int of this message, giving "0
        // 1 5 -1".
        start.Send(CMD.INVITE, "dung", (sbyte)0, (short)1, (short)5, 100, 1000, -1);
        DialogConfirm confirm = start.gc.dialogManager.getDialogConfirm();
        start.Until(() => confirm.isShowing);
        Assert.StartsWith("dung mời bạn đánh Game Phỏm", confirm.text.text);
        confirm.onClickButtonOK();
        Message accept = start.Recv(CMD.ACCEPT_INVITE);
        Assert.Equal("0 1 5 -1", accept.ReadByte() + " " + accept.ReadShort() + " " + accept.ReadShort() + " " + accept.ReadInt());
        Assert.True(start.gc.dialogManager.getDialogWaiting().gameObject.activeSelf);
        // a buy-in table's invitation asks how much to bring
        InfoGame.mainInfo.money = 50000;
        // Here the first byte is 8, like the buy-in tables in the lobby, so OK opens the buy-in
        // dialog. The slider's 2000 then replaces the last field in the reply.
        start.Send(CMD.INVITE, "dung", (sbyte)8, (short)1, (short)6, 100, 1000, 100000);
        start.Until(() => confirm.isShowing);
        confirm.onClickButtonOK();
        DialogRutTien buyIn = start.gc.dialogManager.getDialogRutTien();
        Assert.True(buyIn.isShowing);
        buyIn.moneySlider.value = 2000;
        buyIn.OnClickRutTien();
        accept = start.Recv(CMD.ACCEPT_INVITE);
        Assert.Equal("8 1 6 2000", accept.ReadByte() + " " + accept.ReadShort() + " " + accept.ReadShort() + " " + accept.ReadInt());
    }

    [Fact]
    public void TheMasterKicksAndAPlayersProfileOpens()
    {
        Seat();
        CommonPlayer binh = table.players[1].commonPlayer;
        // As master, clicking another player opens the kick panel.
        binh.onClickPlayer();
        Assert.True(binh.InfoKickPanel.gameObject.activeSelf);
        binh.onKick();
        Assert.Equal("binh", start.Recv(CMD.KICK).ReadUTF());
        Assert.False(binh.InfoKickPanel.gameObject.activeSelf);
        table.players[2].commonPlayer.onInfo();
        Assert.Equal("cuc", start.Recv(CMD.DETAIL_USER).ReadUTF());
        // The info dialog shows the shown name and the wins count, here 12.
        start.Send(CMD.DETAIL_USER, "cuc", 8000, "Cúc", (sbyte)1, 12, 7, 50000, 3, "01/05 20:00");
        DialogThongTin info = start.gc.dialogManager.getDialogThongTin();
        start.Until(() => info.isShowing);
        Assert.Equal("Cúc 12", info.textName.text + " " + info.textSoLanThang.text);
        // The change-password control stays hidden for someone else's profile.
        Assert.False(info.goDoiMK.activeSelf);
    }

    [Fact]
    public void TheBackKeyAsksToLeaveAndTheServerRegistersItOrTakesMeBack()
    {
        Join(false);
        start.gc.dialogManager.hideAllDialog(); // the back key closes an open dialog first
        // With no dialog left open, Escape sends EXIT_TABLE.
        Engine.PressKey(KeyCode.Escape);
        Engine.RunFrame();
        start.Recv(CMD.EXIT_TABLE);
        // Reply 1 with a message means the leave is registered for the end of the game, and the
        // table keeps that in haveRegisterLeave.
        start.Send(CMD.EXIT_TABLE, (sbyte)1, "Bạn sẽ rời bàn khi hết ván");
        start.Until(() => start.Toast() == "Bạn sẽ rời bàn khi hết ván");
        Assert.True(table.haveRegisterLeave);
        // USER_EXIT_TABLE naming me as the one leaving takes the client out of the table.
        start.Send(CMD.USER_EXIT_TABLE, 1, "an", "user01");
        // back in the room, which lists the tables the server sends next
        start.Send(CMD.UPDATE_ROOM, 1, (short)1, (sbyte)1, (sbyte)1, (sbyte)0, 100, 1000, 100000, (sbyte)4);
        start.Until(() => start.gc.screenManager.room != null && Engine.SceneObjects().Count(o => o.GetComponent<Table>() != null && o.activeInHierarchy) == 1);
        // currentCasino is cleared once the client is back in the room.
        Assert.Null(start.gc.screenManager.currentCasino);
    }
}
