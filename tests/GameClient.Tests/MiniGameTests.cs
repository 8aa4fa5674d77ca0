/*
 * Opens each mini-game from the floating button and drives it against the StartTests server. Sent
 * drains every request the client wrote since the last call, Ids reduces them to command ids, and
 * net.Reply feeds answers in. The tests check polling, betting, spins, histories, rankings and
 * rules through the texts, sprite names and active flags of the dialogs the dialog manager
 * returns. The constructor sets 50000 money and no wheel spins, then drains whatever start-up
 * sent, so each test counts only its own requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mini-games opened from the floating button of the started scene (Program.BuildScene);
// the server's replies go through the real handler, the requests are read from StartTests' server.
public class MiniGameTests : IDisposable
{
    StartTests net = new StartTests();
    GameController gc;
    DialogManager dm;

    public MiniGameTests()
    {
        gc = net.gc;
        dm = gc.dialogManager;
        InfoGame.mainInfo.money = 50000;
        InfoGame.mainInfo.soLuotQuay = 0;
        Sent();
    }

    public void Dispose()
    {
        net.Dispose();
    }

    // The requests sent since the last call.
    List<Message> Sent()
    {
        // The 100 ms pause lets the client's writes reach the server socket. Anything that arrives
        // later shows up in the next call instead.
        Thread.Sleep(100);
        List<Message> sent = new List<Message>();
        while (net.server.DataAvailable) sent.Add(net.Next());
        return sent;
    }

    sbyte[] Ids()
    {
        return Sent().Select(m => m.command).ToArray();
    }

    static T[] Rows<T>() where T : Component
    {
        Engine.RunFrame();
        // After a frame, every active scene object carrying a T becomes a row. The tests' Single()
        // therefore expects exactly one such object in the whole scene.
        return Engine.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    [Fact]
    public void TaiXiuPollsShowsTheRoundTakesABetRollsTheResultAndKeepsItsHistory()
    {
        gc.miniGame.onClick();
        gc.miniGame.openTaiXiu();
        TaiXiu tx = dm.getTaiXiu();
        Assert.Equal(new[] { CMD.INFO_TX }, Ids());
        Engine.RunSeconds(2.1f);
        // Opening sends one INFO_TX, and another follows about two seconds later while the dialog
        // stays open.
        Assert.Equal(new[] { CMD.INFO_TX }, Ids());
        // The reply ends with the round number 1234, shown as #1234. The bets and player counts
        // show as 120.000, 80.000, 12 and 7, with dots as thousand separators.
        net.Reply(CMD.INFO_TX, 0, 0, 120000, 80000, 12, 7, (sbyte)3, (sbyte)4, (sbyte)5, 25000, 0, (sbyte)3, (sbyte)1, (sbyte)0, (sbyte)2, 1234);
        Engine.RunSeconds(1.6f);
        Assert.Equal("120.000 80.000 12 7 #1234", string.Join(" ", tx.textAllBetTai.text, tx.textAllBetXiu.text, tx.textSoNgTai.text, tx.textSoNgXiu.text, tx.textPhien.text));
        Assert.True(tx.textTimeBet.gameObject.activeSelf);
        Image[] dots = Enumerable.Range(0, 20).Select(i => tx.dotParent.transform.GetChild(i).GetComponent<Image>()).ToArray();
        // Two of the first four dots show and the second uses the xỉu sprite. The remaining dots
        // stay hidden.
        Assert.Equal(new[] { true, true, false, false }, dots.Take(4).Select(d => d.gameObject.activeSelf));
        Assert.Equal("btn_xiu", dots[1].overrideSprite.name);

        tx.clickTai();
        tx.pickMoney.showChonNhanh();
        tx.pickMoney.clickChonNhanh(1000);
        tx.pickMoney.clickChonNhanh(500);
        // Quick picks add up: 1000 then 500 gives 1.500 on the tài button.
        Assert.Equal("1.500", tx.textButtonTai.text);
        tx.pickMoney.clickOK();
        Message rise = Sent().Single(m => m.command == CMD.RISE_TX);
        // RISE_TX carries the side and then the amount. The side is 1 after clickTai here and 0
        // after clickXiu in the keypad test.
        Assert.Equal(new[] { 1, 1500 }, new[] { rise.ReadInt(), rise.ReadInt() });
        net.Reply(CMD.RISE_TX, (sbyte)1, (sbyte)1, 1500, 48500);
        Engine.RunSeconds(1.6f);
        Assert.Equal("1.500", tx.textMyBetTai.text);
        Assert.False(tx.pickMoney.gameObject.activeSelf);
        // A -1 reply carries only a message, and the message is shown as a toast.
        net.Reply(CMD.RISE_TX, (sbyte)-1, "Hết thời gian đặt cược!");
        Assert.Equal("Hết thời gian đặt cược!", net.Toast());

        // Dice 6, 5 and 4 total 15, so after the roll tài is enlarged and the history row lists
        // tài with my 1.500 bet.
        net.Reply(CMD.MINI_GAME_FINISH, (sbyte)1, (sbyte)6, (sbyte)5, (sbyte)4, 121500, 80000, 13, 7);
        Assert.True(tx.xucXac.gameObject.activeSelf);
        Assert.Equal("xx04", tx.xucXac.imageXX3.sprite.name);
        Engine.RunSeconds(2.15f);
        Assert.True(tx.imageTai.transform.localScale.x > 1);
        tx.clickLichSu();
        HistoryItem row = Rows<HistoryItem>().Single();
        Assert.Equal("#1234 Tài 6-5-4 Tài 1.500", string.Join(" ", row.textPhien.text, row.textCuaDat.text, row.textKetQua.text, row.textDat.text));

        // A new round resets my bet to 0. With the dialog hidden, the floating button shows the
        // time left, starting with 00:2.
        net.Reply(CMD.START_MINI_GAME, 30000);
        Assert.Equal("0", tx.textMyBetTai.text);
        tx.OnHide();
        Engine.RunFrame();
        Assert.True(gc.miniGame.textTime.gameObject.activeSelf);
        Assert.StartsWith("00:2", gc.miniGame.textTime.text);
    }

    [Fact]
    public void PickMoneyRefusesUnder100AndOver2000000AndTheKeypadEditsTheAmount()
    {
        gc.miniGame.openTaiXiu();
        TaiXiu tx = dm.getTaiXiu();
        PickMoney pm = tx.pickMoney;
        tx.clickXiu();
        pm.showKeyBoard();
        pm.clickKeyboard("9");
        pm.clickKeyboard("9");
        pm.clickOK();
        // Two nines make 99, which is under the 100 minimum, so OK only shows a toast.
        Assert.Equal("Không thể cược ít hơn 100 Xu trong 1 lượt cược!", net.Toast());
        for (int i = 0; i < 6; i++) pm.clickKeyboard("0");
        pm.clickKeyboard("0");
        // Seven more zeros would make 990000000, but the text stops at 99.999.999. Four Xóa
        // presses then cut eight nines down to four: 9.999.
        Assert.Equal("99.999.999", tx.textButtonXiu.text);
        pm.clickOK();
        Assert.Equal("Không thể cược nhiều hơn 2.000.000 Xu trong 1 lượt cược!", net.Toast());
        // This clears the requests so far, so the Single below sees only what the last OK sends.
        Sent();
        for (int i = 0; i < 4; i++) pm.clickKeyboard("Xóa");
        Assert.Equal("9.999", tx.textButtonXiu.text);
        pm.clickOK();
        Message rise = Sent().Single(m => m.command == CMD.RISE_TX);
        Assert.Equal(new[] { 0, 9999 }, new[] { rise.ReadInt(), rise.ReadInt() });
    }

    [Fact]
    public void TaiXiuTenOrLessIsXiuAndOnlyARoundWithABetGoesToTheHistory()
    {
        gc.miniGame.openTaiXiu();
        TaiXiu tx = dm.getTaiXiu();
        Engine.RunFrame();
        // The 6-6-6 round had no bet and adds no history row. After a 2000 bet, 4+3+3 = 10 counts
        // as xỉu.
        tx.onFinishGame(6, 6, 6, 0, 0, 0, 0);
        tx.OnRaise(0, 2000, 48000);
        tx.onFinishGame(4, 3, 3, 0, 0, 0, 0);
        Engine.RunSeconds(2.15f);
        Assert.True(tx.imageXiu.transform.localScale.x > 1);
        tx.clickLichSu();
        HistoryItem row = Rows<HistoryItem>().Single();
        Assert.Equal("Xỉu 4-3-3 Xỉu 2.000", string.Join(" ", row.textCuaDat.text, row.textKetQua.text, row.textDat.text));
    }

    [Fact]
    public void MiniPokerStakeSpinResultHistoryRefusalAndAutoSpin()
    {
        gc.miniGame.openMiniPoker();
        MiniPoker mp = dm.getMiniPoker();
        Engine.RunFrame();
        mp.setTypeBet(1);
        // Opening sends INFO_MINI_POKER and setTypeBet(1) sends it again.
        Assert.Equal(new[] { CMD.INFO_MINI_POKER, CMD.INFO_MINI_POKER }, Ids());
        net.Reply(CMD.INFO_MINI_POKER, (sbyte)3, 500000, 5000000, 25000000);
        Engine.RunSeconds(1.6f);
        // Of the three pot values, the second one shows after setTypeBet(1), and the spin below
        // carries 1.
        Assert.Equal("5.000.000", mp.textPot.text);

        mp.startSpin();
        Assert.Equal(new sbyte[] { 1 }, Sent().Single(m => m.command == CMD.START_MINI_POKER).getData().Select(b => (sbyte)b));
        net.Reply(CMD.START_MINI_POKER, (sbyte)0, (sbyte)1, 777L, (sbyte)5, (sbyte)12, (sbyte)25, (sbyte)38, (sbyte)51, (sbyte)11, (sbyte)7, 4000, 46000, "");
        // The spin reply has arrived but the reels are still turning, so a second spin is refused
        // with a toast.
        mp.startSpin();
        Assert.Equal("Vui lòng chờ quay hết ván!", net.Toast());
        Engine.RunSeconds(2.1f);
        Assert.Equal("cardall_1", mp.miniPokerCards.cells[0].image.sprite.name);
        Assert.Equal("+4.000 Xu", mp.textMoneyWin.text);
        Assert.Equal("type_tuquy", mp.imageTypeCard.sprite.name);
        Assert.True(mp.imageTypeCard.gameObject.activeSelf);
        mp.clickLichSu();
        HistoryMiniPokerItem row = Rows<HistoryMiniPokerItem>().Single();
        // The row shows round #777, stake 1.000, the five cards as rank and suit, and the 4.000
        // won.
        Assert.Equal("#777 1.000 2♠ 2♣ 2♦ 2♥ A♠ 4.000", string.Join(" ", row.textPhien.text, row.textMucCuoc.text, row.textKetQua.text, row.textNhan.text));

        net.Reply(CMD.START_MINI_POKER, (sbyte)-1, "Bạn không đủ tiền!");
        Assert.Equal("Bạn không đủ tiền!", net.Toast());
        Sent();
        mp.tgAuto.isOn = true;
        Engine.RunSeconds(4.1f);
        // With auto on, 4.1 s of frames produce two START_MINI_POKER requests.
        Assert.Equal(2, Sent().Count(m => m.command == CMD.START_MINI_POKER));
    }

    [Fact]
    public void TrungPhucSinhLinesSpinReelsWinningLinesJackpotsAndAutoSpin()
    {
        gc.miniGame.openTrungPhucSinh();
        TrungPhucSinh tps = dm.getTrungPhucSinh();
        Assert.Equal(new[] { CMD.INFO_SLOT }, Ids());
        net.Reply(CMD.INFO_SLOT, (sbyte)3, 300000, 3000000, 15000000);
        Engine.RunSeconds(1.6f);
        Assert.Equal("300.000", tps.textPot.text);
        Assert.Equal(StartTests.Bytes(0, 2, 1, 4), Spin(tps, d => { d.clickHuy(); Item(d, 1).onClick(); Item(d, 4).onClick(); }));
        Assert.Equal("2", tps.textLine.text);

        net.Reply(CMD.START_SLOT, (sbyte)0, (sbyte)0, 555L, (sbyte)3, (sbyte)5, (sbyte)1, (sbyte)2, (sbyte)3, (sbyte)4, (sbyte)5,
            (sbyte)5, (sbyte)1, (sbyte)1, (sbyte)1, (sbyte)1, (sbyte)1, (sbyte)5, (sbyte)2, (sbyte)3, (sbyte)4, (sbyte)5, (sbyte)6,
            (sbyte)2, (sbyte)1, (sbyte)4, (sbyte)3, 1200, 48800, "");
        tps.startSpin();
        // As with mini poker, a spin before the reels stop is refused with a toast.
        Assert.Equal("Vui lòng chờ quay hết ván!", net.Toast());
        Engine.RunSeconds(3.1f);
        Assert.Equal("2", tps.threeCells.cellEggs[0].images[0].sprite.name);
        // The first egg cell shows sprite "2", and the winning lines text reads 2 5 with +1.200
        // Xu.
        Assert.Equal("2 5 +1.200 Xu", tps.textLineWin.text + " " + tps.textMoneyWin.text);
        tps.clickLichSu();
        HistoryTPSItem row = Rows<HistoryTPSItem>().Single();
        // The line ends in a space because the winning-lines text itself carries a trailing one.
        Assert.Equal("#555 2 200 Xu 2 5 ", string.Join(" ", row.textPhien.text, row.textDongCuoc.text, row.textDatCuoc.text, row.textDongTrung.text));

        Sent();
        tps.tgAuto.isOn = true;
        Engine.RunSeconds(4.1f);
        Assert.Equal(2, Sent().Count(m => m.command == CMD.START_SLOT));
    }

    static ChonDongItem Item(DialogChonDongCuoc d, int i)
    {
        // Children are taken by index, so Item(d, 1) is the picker's second child.
        return d.chonDongParent.transform.GetChild(i).GetComponent<ChonDongItem>();
    }

    // Opens the line picker, makes the choice, closes it and spins: what START_SLOT carries.
    sbyte[] Spin(TrungPhucSinh tps, Action<DialogChonDongCuoc> choose)
    {
        tps.clickChonDong();
        Engine.RunFrame();
        DialogChonDongCuoc d = dm.getDialogChonDongCuoc();
        choose(d);
        d.OnHide();
        // This drains what opening and closing the picker sent, so the Single below finds only the
        // spin.
        Sent();
        tps.startSpin();
        return Sent().Single(m => m.command == CMD.START_SLOT).getData().Select(b => (sbyte)b).ToArray();
    }

    [Fact]
    public void LineChoicesOddEvenAllAndNone()
    {
        gc.miniGame.openTrungPhucSinh();
        TrungPhucSinh tps = dm.getTrungPhucSinh();
        // Lẻ selects the indexes 0 to 18 and Chẵn selects 1 to 19, ten lines each. All sends the
        // count 20 with 0 to 19, and Huỷ sends a count of 0.
        Assert.Equal(StartTests.Bytes(0, 10, 0, 2, 4, 6, 8, 10, 12, 14, 16, 18), Spin(tps, d => d.clickLe()));
        Assert.Equal(StartTests.Bytes(0, 10, 1, 3, 5, 7, 9, 11, 13, 15, 17, 19), Spin(tps, d => d.clickChan()));
        Assert.Equal(StartTests.Bytes(new[] { 0, 20 }.Concat(Enumerable.Range(0, 20)).ToArray()), Spin(tps, d => d.clickAll()));
        Assert.Equal(StartTests.Bytes(0, 0), Spin(tps, d => d.clickHuy()));
        Assert.Equal("0", tps.textLine.text);
    }

    [Fact]
    public void QuaySoSpinStopsOnThePrizeAndTheSpinsLeftShowOnTheButton()
    {
        InfoGame.mainInfo.soLuotQuay = 2;
        gc.miniGame.openQuaySo();
        QuaySo qs = dm.getQuaySo();
        Engine.RunFrame();
        Assert.Equal("2", gc.miniGame.textNumQS.text);
        qs.startSpin();
        qs.startSpin();
        Assert.Equal("Xin chờ quay xong!", net.Toast());
        // The second press while the wheel turns is refused, so only one START_VQMM goes out.
        Assert.Equal(new[] { CMD.START_VQMM }, Ids());
        net.Reply(CMD.START_VQMM, (sbyte)0, (sbyte)3, "5.000 Xu", (sbyte)2, 5000);
        Engine.RunSeconds(5.1f);
        // The wheel stops at 75 degrees, checked to within one degree, and the count on the
        // floating button drops from 2 to 1.
        Assert.Equal(75, qs.imageBackground.transform.localRotation.eulerAngles.z, 1);
        Assert.Equal("+5.000 Xu", qs.textMoneyWin.text);
        Assert.Equal("1", gc.miniGame.textNumQS.text);
        Engine.RunSeconds(1.6f);

        qs.startSpin();
        net.Reply(CMD.START_VQMM, (sbyte)-1, "Bạn đã hết lượt quay!");
        Assert.Equal("Bạn đã hết lượt quay!", net.Toast());
        qs.startSpin();
        // After the refusal, the next press sends again, so two requests are counted.
        Assert.Equal(new[] { CMD.START_VQMM, CMD.START_VQMM }, Ids());
        net.Reply(CMD.UPDATE_NUM_QS, (sbyte)3);
        Engine.RunFrame();
        // UPDATE_NUM_QS sets the count shown on the floating button.
        Assert.Equal("3", gc.miniGame.textNumQS.text);
    }

    [Fact]
    public void RankingButtonsAskTheServerAndListTheAnswer()
    {
        GameObject waiting = dm.getDialogWaiting().gameObject;
        dm.getTaiXiu().clickBXH();
        // The waiting dialog shows while the ranking request is out and hides when TOP_TX arrives.
        Assert.True(waiting.activeSelf);
        Assert.Equal(new[] { CMD.TOP_TX }, Ids());
        net.Reply(CMD.TOP_TX, (sbyte)2, "an", 900000, "binh", 500000);
        Assert.False(waiting.activeSelf);
        Assert.Equal(new[] { "1 an 900.000 Xu", "2 binh 500.000 Xu" }, Rows<RankItem>().Select(r => r.textRank.text + " " + r.textName.text + " " + r.textMoney.text));

        dm.getMiniPoker().clickBXH();
        Assert.Equal(new[] { CMD.TOP_MINI_POKER }, Ids());
        net.Reply(CMD.TOP_MINI_POKER, (sbyte)1, "an", 1000, 4000, "10:00", (sbyte)5, (sbyte)12, (sbyte)25, (sbyte)38, (sbyte)51, (sbyte)11);
        RankMiniPokerItem mp = Rows<RankMiniPokerItem>().Single();
        Assert.Equal("an 2♠ 2♣ 2♦ 2♥ A♠", mp.textName.text + " " + mp.textCards.text);
        // After the mini poker ranking, no plain RankItem rows are left active.
        Assert.Empty(Rows<RankItem>());

        dm.getTrungPhucSinh().clickBXH();
        Assert.Equal(new[] { CMD.TOP_SLOT }, Ids());
        net.Reply(CMD.TOP_SLOT, (sbyte)1, "binh", 2000, 90000, "09:00");
        Assert.Equal("binh 90.000 Xu", Rows<RankTPSItem>().Single().textName.text + " " + Rows<RankTPSItem>().Single().textWin.text);
        Assert.True(dm.getDialogBXH().titleTrungPhucSinh.activeSelf);
    }

    [Fact]
    public void RulesButtonsOpenTheirGamesRules()
    {
        DialogLuatChoi rules = dm.getDialogLuatChoi();
        dm.getTaiXiu().clickLuatChoi();
        Engine.RunFrame();
        Assert.Equal("LUẬT CHƠI TÀI XỈU", rules.textHeader.text);
        dm.getMiniPoker().clickLuatChoi();
        Assert.Equal("LUẬT CHƠI MINIPOKER", rules.textHeader.text);
        Assert.True(rules.ruleMiniPoker.gameObject.activeSelf);
        dm.getTrungPhucSinh().clickLuatChoi();
        // The TPS rules text is the luatchoi of entry 12 in GameIDMap.
        Assert.Equal(GameIDMap.Get(12).luatchoi, rules.textLuatChoi.text);
        Assert.True(rules.ruleTPS1.gameObject.activeSelf);
        dm.getTrungPhucSinh().clickLuatChoi();
        // A second click keeps ruleTPS1 shown rather than hiding it.
        Assert.True(rules.ruleTPS1.gameObject.activeSelf);
    }
}
