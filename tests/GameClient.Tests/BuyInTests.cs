/*
 * Plays the buy-in tables of the Poker, XiTo, Lieng, Joker17 and BaCay controllers from the start.
 * Each test selects a game and joins a five-seat table by pushing server frames through the
 * network helper, steps the client with net.Until, then checks cards, chips, buttons and the
 * requests read back with net.Recv. Frames are written as text with one typed field per word,
 * which Send and Field turn into values. Indices in players[] are local: the joined player is 0,
 * the master 3 and the remaining player 2. The constructor fixes the id, money of 50000 and
 * auto-withdraw off, which the buy-in test relies on.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The buy-in tables from the start (Program.BuildScene) against StartTests' server.
public class BuyInTests : IDisposable
{
    StartTests net = new StartTests();
    GameController gc;

    public BuyInTests()
    {
        gc = net.gc;
        InfoGame.mainInfo.idPlayer = "me";
        InfoGame.mainInfo.money = 50000;
        InfoGame.isAutoWithdraw = false;
    }

    public void Dispose()
    {
        net.Dispose();
    }

    // A frame written as in a stand-in script: "<cmd> b:1 h:2 i:3 z:1 s:text" (s: alone is "").
    void Send(string line)
    {
        // Words split on single spaces, so a text field cannot hold a space, and a double space
        // gives an empty word that Field cannot read; the first word is the command byte.
        string[] words = line.Split(' ');
        net.Send(sbyte.Parse(words[0]), words.Skip(1).Select(Field).ToArray());
    }

    static object Field(string word)
    {
        // Everything after the two-character prefix is the value; the letter picks the type, and
        // any letter other than b, h, i or z is read as text.
        string v = word.Substring(2);
        if (word[0] == 'b') return sbyte.Parse(v);
        if (word[0] == 'h') return short.Parse(v);
        if (word[0] == 'i') return int.Parse(v);
        // z is a bool that is true only for 1.
        if (word[0] == 'z') return v == "1";
        return v;
    }

    // A 5-seat table of stake 100 (buy-in 1000..100000): an (master, 10000) at seat 3, me (5000) at 0, binh (8000) at 2.
    const string JOIN = "40 b:5 h:7 i:100 b:0 s:an b:3 i:20 z:{0} i:1000 i:100000 s:an b:0 i:90000 b:0 z:1 i:10000 s:An s: "
        + "s:me b:2 i:45000 b:0 z:0 i:5000 s:Tèo s: s:binh b:4 i:30000 b:1 z:1 i:8000 s:Bình s:";

    T Join<T>(int gameID, params string[] after) where T : CasinoController
    {
        // The game is selected first; the join frame's {0} becomes 1 only when follow-up frames
        // are passed, as in the back-in tests.
        Send("34 b:" + gameID);
        Send(string.Format(JOIN, after.Length > 0 ? 1 : 0));
        foreach (string line in after) Send(line);
        // The pause lets the follow-up frames arrive before the client is pumped, so they are read
        // together with the join.
        Thread.Sleep(50);
        net.Until(() => gc.screenManager.currentCasino is T && gc.screenManager.currentCasino.players[0].isSit);
        return (T)gc.screenManager.currentCasino;
    }

    void Deal(string cards, params string[] after)
    {
        // "11 24" becomes "15 i:2 b:11 b:24 b:3 s:an s:me s:binh": the card count, each card as a
        // byte, then 3 and the three nicks.
        Send("15 i:" + cards.Split(' ').Length + " b:" + cards.Replace(" ", " b:") + " b:3 s:an s:me s:binh");
        foreach (string line in after) Send(line);
    }

    static CommonCard[] Cards(Player p)
    {
        return p.cardObjects.Select(o => o.GetComponent<CommonCard>()).ToArray();
    }

    static string Faces(Player p)
    {
        // A card whose faceState is "up" shows its id and any other shows ?, so "? ?" means two
        // hidden cards.
        return string.Join(" ", Cards(p).Select(c => c.faceState == "up" ? c.cardId.ToString() : "?"));
    }

    // the actions, hand types and money shown over the players
    static string[] Shown(CasinoController t)
    {
        // Takes active objects whose parent is seat 0's playerState; an Image contributes its
        // overrideSprite name (action and hand-type icons), anything else the text of its first
        // Text child.
        return Engine.SceneObjects().Where(o => o.activeInHierarchy && o.transform.parent == t.players[0].playerState)
            .Select(o => o.GetComponent<Image>() != null ? o.GetComponent<Image>().overrideSprite.name : o.GetComponentInChildren<Text>().text).ToArray();
    }

    static string Labels(HasBuyInCasino t)
    {
        return Labels(t.raiseButtons);
    }

    static string Labels(params Button[] buttons)
    {
        // A hidden button counts as "-", and the label is found even on an inactive Text child.
        return string.Join("|", buttons.Select(b => b.gameObject.activeSelf ? b.GetComponentInChildren<Text>(true).text : "-"));
    }

    [Fact]
    public void BuyInGoesWithTheJoinAndWhenTheServerAsks()
    {
        Send("34 b:8");
        // Waiting for gameID 8 makes sure the selection frame was handled before the table is
        // clicked.
        net.Until(() => gc.gameID == 8);
        Table row = new GameObject().AddComponent<Table>();
        row.tableItem = new TableItem { id = 7, needMoney = 1000, maxMoney = 100000 };
        row.clickTable();
        DialogRutTien dialog = gc.dialogManager.getDialogRutTien();
        // The slider runs from the table's 1000 minimum up to the 50000 the player holds, which is
        // below the table's 100000 maximum.
        Assert.Equal("1000 50000", dialog.moneySlider.minValue + " " + dialog.moneySlider.maxValue);
        dialog.moneySlider.value = 5500;
        dialog.OnClickRutTien();
        Message join = net.Recv(CMD.JOIN_TABLE, true);
        // The 5500 set on the slider goes out as 5000 in the join, after the nick, the table id
        // and an empty string.
        Assert.Equal("me 7  5000", join.ReadUTF() + " " + join.ReadShort() + " " + join.ReadUTF() + " " + join.ReadInt());
        PokerController table = Join<PokerController>(8);
        // With auto-withdraw off, the server's request opens the same dialog, and its amount goes
        // out as GET_MONEY.
        Send("81");
        net.Until(() => dialog.isShowing);
        dialog.moneySlider.value = 2000;
        dialog.OnClickRutTien();
        Assert.Equal(2000, net.Recv(CMD.GET_MONEY, true).ReadInt());
        table.buttonRutTien.onClick.Invoke();
        Assert.True(dialog.isShowing);
        dialog.OnHide();
        // With auto-withdraw on there is no dialog: 3000 goes out whole, while 500 brings the
        // top-up confirm instead.
        InfoGame.isAutoWithdraw = true;
        InfoGame.mainInfo.money = 3000;
        Send("81");
        Assert.Equal(3000, net.Recv(CMD.GET_MONEY, true).ReadInt());
        InfoGame.mainInfo.money = 500;
        Send("81");
        net.Until(() => gc.dialogManager.getDialogConfirm().isShowing);
        Assert.Equal("Bạn cần nạp thêm tiền để tiếp tục chơi!", gc.dialogManager.getDialogConfirm().text.text);
    }

    [Fact]
    public void PokerDealsMyCardsBlindsAndTableCardsAndShowsMyHand()
    {
        PokerController table = Join<PokerController>(8);
        // The blinds frame puts 100 on the master's seat (index 3) and 200 on index 2.
        Deal("11 24", "84 s:an s:binh i:300");
        net.Until(() => Faces(table.players[0]) == "11 24" && Faces(table.players[3]) == "? ?" && table.chipGroup.getChipValueFromIndex(2) != 0);
        Assert.Equal(new[] { 100, 200 }, new[] { table.chipGroup.getChipValueFromIndex(3), table.chipGroup.getChipValueFromIndex(2) });
        // After the three table cards the chips are gathered: the master's stack is gone, and the
        // pot reads 300, the 100 and 200 blinds together.
        Send("85 i:3 b:10 b:23 b:36");
        net.Until(() => Shown(table).Contains("type_culu"));
        Assert.Equal("10 23 36", string.Join(" ", table.tableHand.toCardIdArray()));
        Assert.Null(table.chipGroup.getChipFromIndex(3));
        Assert.Equal("300", table.chipGroup.potMoneyText.text);
        Assert.True(table.chipGroup.pot.activeSelf);
    }

    [Fact]
    public void XiToFlipsTheCardITapAndDealsTheNextFaceUp()
    {
        XiToController table = Join<XiToController>(2);
        // After the deal and the stake frame, the second card becomes tappable; tapping it sends
        // its id 24.
        Deal("11 24", "82 b:10");
        net.Until(() => Faces(table.players[0]) == "11 24" && Cards(table.players[0])[1].eventFunction != null);
        Assert.Equal(100, table.chipGroup.getChipValueFromIndex(2));
        Cards(table.players[0])[1].OnClick();
        Assert.Equal(24, net.Recv(CMD.FIRE_CARD, true).ReadInt());
        // Each following frame deals one face-up card, so the master's row reads "? ? 40" and mine
        // "11 24 37".
        Send("83 b:24");
        Send("5 s:an i:40");
        Send("5 s:me i:37");
        net.Until(() => Faces(table.players[0]) == "11 24 37" && Faces(table.players[3]) == "? ? 40");
        Assert.True(Cards(table.players[0])[1].selected);
        Assert.Contains("type_samco", Shown(table));
    }

    // Liêng: my sám cô; my check, binh raises 300, I call out of turn, then raise.
    [Fact]
    public void BetsGoOutInTurnOrWhenMyTurnComesAndShowOnTheTable()
    {
        LiengController table = Join<LiengController>(5);
        Deal("4 17 30", "22 s:me i:0");
        net.Until(() => Labels(table) == "ÚP BÀI|XEM BÀI|THEO|TỐ" && Shown(table).Contains("SÁM CÔ"));
        // Clicking XEM BÀI sends THEO and hides all four buttons until the server moves on.
        table.raiseButtons[1].onClick.Invoke();
        net.Recv(CMD.THEO, true);
        Assert.Equal("-|-|-|-", Labels(table));
        Send("80 i:0 s:me s:binh i:0");
        // The raise of 300 puts the amount on the call label and brings the raiser's stack to 400.
        Send("79 i:600 i:300 i:300 s:binh s:an i:300");
        net.Until(() => Labels(table) == "ÚP BÀI|ÚP/XEM|THEO 300|THEO HẾT" && table.chipGroup.getChipValueFromIndex(2) == 400);
        Assert.Contains("action_xembai", Shown(table));
        Assert.Contains("action_to", Shown(table));
        // THEO 300 pressed out of turn is held; it goes out as THEO only after the master folds
        // and the turn reaches seat 0.
        table.raiseButtons[2].onClick.Invoke();
        Send("63 s:an s:me i:300");
        net.Recv(CMD.THEO, true);
        Assert.True(table.players[3].isFold);
        Send("80 i:300 s:me s:binh i:0");
        Send("80 i:0 s:binh s:me i:0");
        net.Until(() => Labels(table) == "ÚP BÀI|XEM BÀI|THEO|TỐ" && Shown(table).Contains("action_theo"));
        // The first press of TỐ opens the slider and relabels the button ĐỒNG Ý; the second sends
        // CUOC with -99 and the slider value.
        table.raiseButtons[3].onClick.Invoke();
        Assert.True(table.sliderRaise.gameObject.activeSelf);
        Assert.Equal("ĐỒNG Ý", Labels(table.raiseButtons[3]));
        table.sliderRaise.slider.value = 1000;
        table.raiseButtons[3].onClick.Invoke();
        Message raise = net.Recv(CMD.CUOC, true);
        Assert.Equal("-99 1000", raise.ReadInt() + " " + raise.ReadInt());
    }

    [Fact]
    public void APreselectedCheckFoldsOnABetAndARaiseDropsAPreselectedCall()
    {
        LiengController table = Join<LiengController>(5);
        // The turn is the master's, so the buttons offer preselections.
        Deal("4 17 30", "22 s:an i:0");
        net.Until(() => Labels(table) == "ÚP BÀI|ÚP/XEM|THEO|THEO HẾT");
        // The master's raise (their stack goes to 400) clears the preselected THEO.
        table.raiseButtons[2].onClick.Invoke();
        Send("79 i:600 i:300 i:300 s:an s:binh i:300");
        net.Until(() => table.chipGroup.getChipValueFromIndex(3) == 400);
        Assert.False(table.raiseButtons[2].GetComponentInChildren<Toggle>(true).isOn);
        // A preselected ÚP/XEM sends SKIP when the turn arrives with 300 to call.
        table.raiseButtons[1].onClick.Invoke();
        Send("80 i:300 s:binh s:me i:300");
        net.Recv(CMD.SKIP, true);
    }

    [Theory]
    [InlineData(200, "ÚP BÀI|XEM BÀI|THEO 200|TỐ", "True False True True")]
    [InlineData(5000, "ÚP BÀI|XEM BÀI|TẤT TAY|TỐ", "True False True False")]
    [InlineData(0, "ÚP BÀI|XEM BÀI|THEO|TỐ", "True True False True")]
    public void MyTurnEnablesWhatTheBetAllows(int bet, string labels, string enabled)
    {
        PokerController table = Join<PokerController>(8);
        // 200 to call disables only XEM BÀI; 5000, all of my 5000, turns THEO into TẤT TAY and
        // disables TỐ; 0 disables THEO and enables XEM BÀI.
        Deal("11 24", "79 i:300 i:" + bet + " i:" + bet + " s:an s:me i:" + bet);
        net.Until(() => Labels(table) == labels);
        Assert.Equal(enabled, string.Join(" ", table.raiseButtons.Select(b => b.interactable)));
    }

    // my raise is capped by the richest other player still in: an (10000) folds, so binh's 8000
    [Fact]
    public void TheRaiseSliderStopsAtTheRichestPlayerLeft()
    {
        PokerController table = Join<PokerController>(8);
        // Lifting my own money above 8000 keeps my stack from being the limit, so the maximum seen
        // comes from the other players.
        table.players[0].setMoney(20000);
        Deal("11 24", "63 s:an s:me i:0");
        net.Until(() => Labels(table) == "ÚP BÀI|XEM BÀI|THEO|TỐ");
        table.raiseButtons[3].onClick.Invoke();
        Assert.Equal("200 8000", table.sliderRaise.slider.minValue + " " + table.sliderRaise.slider.maxValue);
    }

    [Fact]
    public void Joker17ChangesMyCardsWhileTheBetsWait()
    {
        Joker17Controller table = Join<Joker17Controller>(7);
        Deal("0 13 6 33 47", "86 b:10");
        // The countdown is on, and the five cards sit centred at x 640, within 1.
        net.Until(() => table.countDownStart.gameObject.activeInHierarchy && Faces(table.players[0]) == "0 13 6 33 47");
        Assert.Equal(640, table.players[0].cardObjects.Average(o => o.transform.position.x), 1); // centred on my seat
        Assert.Equal("-|-|-|-", Labels(table));
        // b:5 is followed by the five ids that become my hand; the hand type and the bet buttons
        // then return.
        Send("87 b:1 b:5 b:0 b:13 b:26 b:6 b:19");
        net.Until(() => Shown(table).Contains("type_culu"));
        Assert.Equal("0 13 26 6 19", string.Join(" ", table.playerHand.toCardIdArray()));
        Assert.Equal("ÚP BÀI|ÚP/XEM|THEO|THEO HẾT", Labels(table));
    }

    [Fact]
    public void BaCayStakesGoToTheMasterAndTheBettor()
    {
        BaCayController table = Join<BaCayController>(4);
        // Before staking, all four bet buttons and the withdraw button are hidden.
        Assert.Equal("-|-|-|-|-", Labels(table.raiseButtons.Append(table.buttonRutTien).ToArray()));
        Send("76 b:10");
        net.Until(() => table.baCayBetButton.All(b => b.gameObject.activeSelf));
        Assert.Equal("CƯỢC 100|CƯỢC 200|CƯỢC 500|CƯỢC 1K", Labels(table.baCayBetButton));
        table.baCayBetButton[2].onClick.Invoke();
        // Staking 500 sends it and hides the stake buttons.
        Assert.Equal(500, net.Recv(CMD.CUOC_3CAY, true).ReadInt());
        Assert.False(table.baCayBetButton[0].gameObject.activeSelf);
        Send("77 b:1 s:me i:500");
        Send("77 b:1 s:binh i:200");
        // Both stakes gather on the master's seat, 500 + 200 = 700, while my seat keeps a 500
        // chip.
        net.Until(() => table.chipGroup.getChipValueFromIndex(3) == 700);
        Assert.Equal(500, table.chipGroup.getChipValueFromIndex(0));
    }

    // the show goes out once, by the button or by peeling the last cover
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BaCayShowsMyCardsOnce(bool peel)
    {
        BaCayController table = Join<BaCayController>(4);
        Deal("11 13 28");
        net.Until(() => table.cardGroup.coverCardList.Count == 3 && table.buttonHienBai.gameObject.activeSelf);
        // Peeling calls callbackDisappear on a copy of the cover list; either path must send
        // FLIP_3CAY.
        if (peel) table.cardGroup.coverCardList.ToList().ForEach(c => c.GetComponent<CommonCard>().callbackDisappear(null, 0));
        else table.clickHienBai();
        net.Recv(CMD.FLIP_3CAY, true);
        // A chat sent right after must be the next frame, which shows that no second FLIP_3CAY
        // went out.
        SendData.onSendMsgChat("x");
        Assert.Equal(CMD.CHAT, net.Next(true).command);
        Assert.Contains("9 ĐIỂM", Shown(table));
        Assert.False(table.buttonHienBai.gameObject.activeSelf);
    }

    // Liêng: an and binh split the pot; binh shows a sảnh
    [Fact]
    public void TheEndShowsTheHandsAndSendsTheChipsToTheWinners()
    {
        LiengController table = Join<LiengController>(5);
        Deal("4 17 31", "79 i:600 i:300 i:300 s:binh s:an i:300");
        // Seat 2's three cards are shown, the result frame gives the master +300, seat 2 +200 and
        // me -400, and the money frame updates my balance.
        Send("32 s:binh i:3 b:8 b:9 b:10");
        Send("33 b:3 s:an b:1 i:300 s:binh b:1 i:200 s:me b:3 i:-400");
        Send("69 b:1 s:me i:45000 i:4600");
        net.Until(() => Faces(table.players[2]) == "8 9 10" && table.players[3].commonPlayer.winEffect.gameObject.activeSelf && Shown(table).Contains("- 400 Xu"));
        Assert.Contains("SẢNH", Shown(table));
        // Once no Chip object is left in the scene, the pot is hidden, the bet buttons are gone
        // and the withdraw button shows.
        net.Until(() => !Engine.SceneObjects().Any(o => o.GetComponent<Chip>() != null));
        Assert.False(table.chipGroup.pot.activeSelf);
        Assert.Equal("-|-|-|-", Labels(table));
        Assert.True(table.buttonRutTien.gameObject.activeSelf);
    }

    [Fact]
    public void WithNoChipsInThePotTheWinnersCardsRiseStillTilted()
    {
        PokerController table = Join<PokerController>(8);
        Deal("11 24");
        net.Until(() => Faces(table.players[0]) == "11 24");
        // The results come with no chips in play; my winning cards rise as selected, and a second
        // later they still hold their angles of 20 and 345 degrees.
        Send("33 b:3 s:an b:2 i:-100 s:binh b:3 i:-200 s:me b:1 i:300");
        net.Until(() => Cards(table.players[0]).All(c => c.selected));
        Engine.RunSeconds(1);
        Assert.Equal(new[] { 20f, 345f }, Cards(table.players[0]).Select(c => (float)System.Math.Round(c.transform.eulerAngles.z)));
    }

    // the game in progress comes with the join, in the same read
    [Fact]
    public void BackInAGameRebuildsCardsBetsPotAndTurn()
    {
        // Two follow-up frames describe the game in progress; my cards, the table cards 10 23 36,
        // bets of 400 and 200, a pot of 600, the turn and the action icon must all be rebuilt from
        // them.
        PokerController table = Join<PokerController>(8, "-100 s:me i:15 b:3 s:an b:1 i:400 s:me b:1 i:0 s:binh b:0 i:0 i:3 b:10 b:23 b:36 b:1 i:600 b:3 s:an s:me s:binh",
            "-88 b:0 b:2 b:11 b:24 b:3 b:10 b:23 b:36 z:0 s:me i:15 i:4800 i:200 i:600");
        net.Until(() => table.tableHand != null && table.tableHand.Count == 3);
        Assert.Equal("11 24", Faces(table.players[0]));
        Assert.Equal("? ?", Faces(table.players[3]));
        Assert.Equal(new[] { 400, 200 }, new[] { table.chipGroup.getChipValueFromIndex(3), table.chipGroup.getChipValueFromIndex(0) });
        Assert.Equal("600", table.chipGroup.potMoneyText.text);
        Assert.Equal("ÚP BÀI|XEM BÀI|THEO 200|TỐ", Labels(table));
        Assert.Contains("action_upbo", Shown(table));
    }

    [Fact]
    public void BaCayBackInKeepsMyCardsUnderCoversTillShown()
    {
        // The follow-up frames restore stakes of 700 and 500 and my cards, which stay under covers
        // until shown.
        BaCayController table = Join<BaCayController>(4, "-100 s: i:0 b:3 s:an i:700 s:me i:500 s:binh i:200", "-88 b:0 b:0 b:8 b:3 b:11 b:13 b:28");
        net.Until(() => table.cardGroup.coverCardList.Count == 3);
        Assert.Equal(new[] { 700, 500 }, new[] { table.chipGroup.getChipValueFromIndex(3), table.chipGroup.getChipValueFromIndex(0) });
        table.clickHienBai();
        net.Recv(CMD.FLIP_3CAY, true);
        net.Until(() => Faces(table.players[0]) == "11 13 28");
    }
}
