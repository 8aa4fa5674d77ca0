/*
 * Drives the profile, password, activation, inbox, quest, event, reward, top-up, settings and
 * server-notice dialogs of a freshly built game. Each test injects server replies with net.Reply,
 * clicks dialog methods, then checks the widgets and the requests the client sent, read back with
 * net.Recv in the order they went out. Links the client opens are recovered from console output,
 * which the constructor redirects into a StringWriter and Dispose puts back. Every test starts
 * from the same InfoGame player holding 50000. Because that state is static and shared, the tests
 * depend on the assembly setting that runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The account dialogs from the start: the server's replies go through ProcessHandler, the requests are read from StartTests' server.
public class AccountDialogTests : IDisposable
{
    StartTests net = new StartTests();
    StringWriter output = new StringWriter();
    /// <summary>
    /// Field initialisers run before the constructor body, so this holds the real writer before
    /// Console is redirected, and Dispose can restore it.
    /// </summary>
    TextWriter console = Console.Out;
    GameController gc;
    DialogManager dm;

    public AccountDialogTests()
    {
        gc = net.gc;
        dm = gc.dialogManager;
        // Assertions such as the formatted "50.000 Xu" and the "user01" in SMS bodies come from
        // this record.
        InfoGame.mainInfo = new MainInfo { idPlayer = "user01", namePlayer = "Tèo", money = 50000 };
        InfoGame.alertInfo = new AlertInfo();
        // From here on, anything written to Console lands in output, which Urls parses.
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        net.Dispose();
    }

    static T[] Rows<T>(Transform content) where T : Component
    {
        // Children are taken in sibling order, so the array matches the order in which the dialog
        // laid out its rows; a child without T gives a null entry.
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<T>()).ToArray();
    }

    string[] Urls()
    {
        // Keeps lines starting with "OpenURL ", drops those 8 characters and any trailing \r so a
        // Windows line ending stays out of the URL; results keep the order in which links were
        // opened over the whole test.
        return output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8).TrimEnd('\r')).ToArray();
    }

    DialogConfirm Confirm() { return dm.getDialogConfirm(); }

    MenuController Menu()
    {
        // One frame is run after opening the stage, before its menu controller is handed to
        // callers that open the reward and setting dialogs.
        gc.OpenStage(ScreenManager.StateGame.MENU);
        Engine.RunFrame();
        return gc.screenManager.menu;
    }

    [Fact]
    public void ProfileShowsMeAndChangesNameAndAvatar()
    {
        // Money 50000 is shown with a dot separator as "50.000 Xu", and the 12 and 7 land in
        // textSoLanThang and textSoLanThua.
        net.Reply(CMD.DETAIL_USER, "user01", 50000, "Tèo", (sbyte)0, 12, 7, 90000, 4, "01/01 10:00");
        DialogThongTin p = dm.getDialogThongTin();
        Assert.Equal("Tèo 50.000 Xu 12 7", string.Join(" ", p.textName.text, p.textMoney.text, p.textSoLanThang.text, p.textSoLanThua.text));
        // All three own-account buttons show because the id matches the logged-in player; the next
        // test shows that another id hides them.
        Assert.True(p.goChangeName.activeSelf && p.goChangeAvatar.activeSelf && p.goKichHoat.activeSelf);
        p.clickChangeName();
        DialogTextField field = dm.getDialogTextField();
        field.input.text = "Tèo Mới";
        field.clickOK();
        // A name change goes out as UPDATE_PROFILE with kind 1 and the new name; the avatar change
        // below uses kind 2 with the avatar number as a string.
        Message m = net.Recv(CMD.UPDATE_PROFILE);
        Assert.Equal("1 Tèo Mới", m.ReadInt() + " " + m.ReadUTF());
        // The reply echoes the kind, a status byte of 1 and the value; it updates mainInfo, shows
        // a toast and closes both the text field and the profile dialog.
        net.Reply(CMD.UPDATE_PROFILE, (sbyte)1, (sbyte)1, "Tèo Mới");
        Assert.Equal("Tèo Mới", InfoGame.mainInfo.namePlayer);
        Assert.Equal("Cập nhật tên hiển thị thành công", net.Toast());
        Assert.False(field.isShowing || p.isShowing);
        p.clickChangeAvatar();
        dm.getDialogThayAvatar().clickButton(3);
        m = net.Recv(CMD.UPDATE_PROFILE);
        Assert.Equal("2 3", m.ReadInt() + " " + m.ReadUTF());
        net.Reply(CMD.UPDATE_PROFILE, (sbyte)2, (sbyte)1, "3");
        // Kind 2 writes the avatar number into mainInfo.gender.
        Assert.Equal(3, InfoGame.mainInfo.gender);
    }

    [Fact]
    public void OwnButtonsOnlyOnMyProfileAndByAccountType()
    {
        DialogThongTin p = dm.getDialogThongTin();
        // A different idPlayer hides every own-account control, including the ID text; the second
        // call shows that type 2 with editedName set also hides the password and rename buttons.
        p.OnShow(new MainInfo { idPlayer = "an", LanDangNhapCuoi = "" });
        Assert.False(p.goChangeName.activeSelf || p.goDoiMK.activeSelf || p.goKichHoat.activeSelf || p.textID.gameObject.activeSelf);
        p.OnShow(new MainInfo { idPlayer = "user01", type = 2, editedName = true, LanDangNhapCuoi = "" });
        Assert.False(p.goDoiMK.activeSelf || p.goChangeName.activeSelf);
    }

    [Fact]
    public void ChangePasswordChecksTheFieldsThenSendsAndShowsTheAnswer()
    {
        DialogDoiMK d = dm.getDialogDoiMK();
        d.OnShow();
        d.inputMatKhauCu.text = "pass01";
        // With only the old password filled, the request is refused locally; nothing is sent until
        // all three fields are filled and the two new ones match.
        d.clickOK();
        Assert.Equal("Bạn hãy nhập đủ thông tin!", net.Toast());
        d.inputMatKhauMoi.text = "abc123";
        d.inputNhapLaiMK.text = "abc124";
        d.clickOK();
        Assert.Equal("Mật khẩu mới và nhập lại mật khẩu mới phải giống nhau!", net.Toast());
        d.inputNhapLaiMK.text = "abc123";
        d.clickOK();
        Message m = net.Recv(CMD.CHANGE_PASS);
        Assert.Equal("pass01 abc123", m.ReadUTF() + " " + m.ReadUTF());
        // A server message with flag 1 becomes a toast; flag 0 becomes a confirm, as the notices
        // test shows.
        net.Reply(CMD.MESSAGE_SERVER, "Đổi mật khẩu thành công", (sbyte)1);
        Assert.Equal("Đổi mật khẩu thành công", net.Toast());
    }

    [Fact]
    public void ActivationOpensTheSmsAfterAConfirmOrThroughThe9029Dialog()
    {
        // With the false flag the reply carries one SMS body and the number 8085, and a confirm
        // asks first; the second reply, with true, adds another body and uses the 9029 dialog
        // instead.
        net.Reply(CMD.LOGIN, (sbyte)1, false, "ACT user01", "8085", "Kích hoạt bằng SMS?");
        dm.getDialogThongTin().clickKichHoat();
        Assert.Equal("Kích hoạt bằng SMS?", Confirm().text.text);
        Confirm().onClickButtonOK();
        net.Reply(CMD.LOGIN, (sbyte)1, true, "ACT user01", "VT user01", "9029", "Kích hoạt 9029");
        dm.getDialogThongTin().clickKichHoat();
        DialogSMS9029 sms = dm.getDialogSMS9029();
        Assert.Equal("Kích hoạt 9029", sms.text.text);
        Engine.RunFrame();
        sms.clickOK();
        // Both links follow sms:<number>?addresses=&body=<text>, in the order the two OKs were
        // pressed.
        Assert.Equal(new[] { "sms:8085?addresses=&body=ACT user01", "sms:9029?addresses=&body=VT user01" }, Urls());
    }

    [Fact]
    public void InboxListsUnreadFirstReadsAndDeletes()
    {
        // The unread count of 2 set here is what READ_MESSAGE later lowers to 1.
        net.Reply(CMD.UNREAD_MESSAGE, 2);
        // Three letters, each with id, sender, date, text and two flags; the first flag of 1 marks
        // letter 1 as read, the last flag of 1 keeps letter 3 out of the mail list, and the list
        // shows the unread letter before the read one.
        net.Reply(CMD.INBOX, (sbyte)3, 1, "admin", "01/01", "Thư cũ", (sbyte)1, (sbyte)0, 2, "admin", "02/01", "Thư mới", (sbyte)0, (sbyte)0,
            3, "admin", "03/01", "Quà", (sbyte)0, (sbyte)1);
        DialogHomThu box = dm.getDialogHomThu();
        MessItem[] mail = Rows<MessItem>(box.contentTinNhan.transform);
        Assert.Equal(new[] { "Thư mới", "Thư cũ" }, mail.Select(i => i.textNoiDung.text));
        Assert.Equal("(1) (1)", box.textNumNT.text + " " + box.textNumTN.text);
        mail[0].onClick();
        Assert.Equal("Thư mới", dm.getDialogDocThu().text.text);
        // Opening letter 2 shows its text and sends its id; the empty reply lowers
        // alertInfo.numMess from 2 to 1.
        Assert.Equal(2, net.Recv(CMD.READ_MESSAGE).ReadInt());
        net.Reply(CMD.READ_MESSAGE);
        Assert.Equal(1, InfoGame.alertInfo.numMess);
        mail[1].onDelete();
        // Deleting asks for confirmation first; only after OK does DEL_MESSAGE carry id 1, the
        // read letter.
        Confirm().onClickButtonOK();
        Assert.Equal(1, net.Recv(CMD.DEL_MESSAGE).ReadInt());
        // An inbox of zero letters is answered with a toast, not an empty list.
        net.Reply(CMD.INBOX, (sbyte)0);
        Assert.Equal("Bạn không có thư nào để đọc!", net.Toast());
    }

    static object[] Quest(int id, int type, string name, int process, int status)
    {
        // Fields are in the order the NEW_EVENT and COMPLETE_QUEST frames carry them: id and type
        // as bytes, name, empty description, 1000, the progress, 10 and the status byte.
        return new object[] { (sbyte)id, (sbyte)type, name, "", 1000, process, 10, (sbyte)status };
    }

    [Fact]
    public void QuestsShowProgressClaimAndGoAndEventsOpenTheirLink()
    {
        // One event (title, content, link, two dates), then a quest count of 2 and the two quests.
        net.Reply(CMD.NEW_EVENT, new object[] { (sbyte)1, "Nạp x2", "Gấp đôi", "http://event.example", "01/01", "31/01", (sbyte)2 }
            .Concat(Quest(1, 2, "MiniPoker", 4, 0)).Concat(Quest(2, 1, "Đổi tên", 10, 1)).ToArray());
        dm.getDialogQuest().OnShow();
        QuestItem[] quests = Rows<QuestItem>(dm.getDialogQuest().content.transform);
        // The finished quest 2 (status 1) is listed before the running quest 1, and only it shows
        // the claim button.
        Assert.Equal("Đổi tên 10/10", quests[0].textName.text + " " + quests[0].textProgress.text);
        Assert.True(quests[0].buttonNhanThuong.gameObject.activeSelf && quests[1].buttonDangLam.gameObject.activeSelf);
        quests[0].clickNhanThuong();
        Assert.Equal(2, net.Recv(CMD.COMPLETE_QUEST).ReadInt());
        // The reply carries quest 2 with status -1; after a frame the list is rebuilt with the
        // claimed quest second, showing buttonDaNhan, so the rows must be read again.
        net.Reply(CMD.COMPLETE_QUEST, Quest(2, 1, "Đổi tên", 10, -1));
        Engine.RunFrame();
        quests = Rows<QuestItem>(dm.getDialogQuest().content.transform);
        Assert.True(quests[1].buttonDaNhan.gameObject.activeSelf);
        // The running quest has type 2, whose go button opens MiniPoker.
        quests[0].clickDangLam();
        Assert.True(dm.getMiniPoker().isShowing);
        DialogEvent ev = dm.getDialogEvent();
        ev.OnShow();
        Assert.Equal("Nạp x2 Gấp đôi", ev.eventButtons[0].GetComponentInChildren<Text>().text + " " + ev.textContent.text);
        ev.clickDetail();
        Assert.Equal(new[] { "http://event.example" }, Urls());
    }

    [Fact]
    public void AQuestDoneIsAnnouncedAndEachGoOpensItsPlace()
    {
        InfoGame.isActive9029 = false;
        // One quest for each type 0 to 4, one per place a go button can open; with isActive9029
        // cleared, type 0 opens a confirm.
        dm.getDialogQuest().initQuest(Enumerable.Range(0, 5).Select(t => new MyQuest { id = t, type = t, name = "q" + t, des = "" }).ToList());
        dm.getDialogQuest().OnShow();
        QuestItem[] quests = Rows<QuestItem>(dm.getDialogQuest().content.transform);
        MyDialogs[] places = { Confirm(), dm.getDialogTextField(), dm.getMiniPoker(), dm.getTrungPhucSinh(), dm.getTaiXiu() };
        for (int t = 0; t < 5; t++)
        {
            quests[t].clickDangLam();
            Assert.True(places[t].isShowing);
            // Each opened dialog is hidden again so the next isShowing check starts from a closed
            // one.
            places[t].OnHide();
        }
        // Marking quest 2 done brings a delayed confirm; 1.2 seconds of engine time lets it
        // appear, and its OK reopens the quest dialog.
        dm.getDialogQuest().updateQuest(new MyQuest { id = 2, type = 2, name = "MiniPoker", des = "", status = 1 });
        Engine.RunSeconds(1.2f);
        Assert.Equal("Đã hoàn thành nhiệm vụ MiniPoker. Hãy đến nhận thưởng!", Confirm().text.text);
        Confirm().onClickButtonOK();
        Assert.True(dm.getDialogQuest().isShowing);
    }

    [Fact]
    public void RewardsListByKindRefuseTooLittleExchangeAndCancelAPendingOne()
    {
        // With the gift list empty, opening rewards from the menu first requests INFO_GIFT.
        InfoGame.listGift.Clear();
        Menu().clickDoiThuong();
        net.Recv(CMD.INFO_GIFT);
        // Three gifts: the two of kind 1 go to the card tab with the leading "Thẻ cào " dropped
        // from their labels, and the one of kind 2 goes to the item tab.
        net.Reply(CMD.INFO_GIFT, 3, 1, 1, "Thẻ cào Viettel 50K", 0, "VTT", 60000, 10000, "", 2, 1, "Thẻ cào Mobi 20K", 0, "VMS", 25000, 5000, "",
            3, 2, "Điện thoại X", 0, "", 40000, 5000, "");
        DialogDoiThuong d = dm.getDialogDoiThuong();
        Engine.RunFrame();
        Assert.Equal(new[] { "Viettel 50K", "Mobi 20K" }, Rows<GiftItem>(d.theCaoContent).Select(g => g.text.text));
        Assert.Equal(1, d.vatPhamContent.childCount);
        d.clickDoiThuong();
        // With the first card selected, the player's 50000 falls short of the 70.000 named in the
        // refusal; after selecting the second card the exchange goes out as SEND_GIFT with id 2.
        Assert.StartsWith("Bạn cần phải có ít nhất 70.000", Confirm().text.text);
        Rows<GiftItem>(d.theCaoContent)[1].onClick();
        d.clickDoiThuong();
        Confirm().onClickButtonOK();
        Assert.Equal(2, net.Recv(CMD.SEND_GIFT).ReadInt());
        // Switching to tab 2 requests the transaction history.
        d.tab.setFocus(2);
        net.Recv(CMD.LIST_TRANS);
        net.Reply(CMD.LIST_TRANS, 2, "T1", "Thẻ cào Viettel 50K", 1, "02/01", "T2", "Thẻ cào Mobi 20K", 5, "01/01");
        LichSuItem[] rows = Rows<LichSuItem>(d.transContent);
        // Status 1 reads chờ duyệt and status 5 reads thành công; only the pending one keeps its
        // cancel button.
        Assert.Equal("chờ duyệt thành công", rows[0].textTrangThai.text + " " + rows[1].textTrangThai.text);
        Assert.False(rows[1].buttonHuyGiaoDich.gameObject.activeSelf);
        rows[0].clickHuyGD();
        Confirm().onClickButtonOK();
        Assert.Equal("T1", net.Recv(CMD.REJECT_TRANS).ReadUTF());
        // The rejection reply carries 60000, shown as 60.000 in the confirm, and the list is then
        // requested again.
        net.Reply(CMD.REJECT_TRANS, (sbyte)99, 60000);
        Assert.StartsWith("Hủy giao dịch thành công, bạn nhận lại 60.000", Confirm().text.text);
        net.Recv(CMD.LIST_TRANS);
    }

    [Fact]
    public void TopUpChecksTheCardSendsItAndOpensTheSmsApp()
    {
        // One SMS option with 20000, 16000 Xu, two body prefixes and the number 9029; tygias then
        // gets a single card price, so the rate list has one row.
        net.Reply(CMD.SYNTAX_9029, (sbyte)1, 20000, 16000, "NAP20 ", "VT20 ", (short)9029);
        InfoGame.tygias.Clear();
        InfoGame.tygias.Add(new TyGia(50000, 55000));
        DialogNapTien n = dm.getDialogNapTien();
        n.OnShow();
        Engine.RunFrame();
        Assert.Equal("Thẻ cào 50K", Rows<TiGiaItem>(n.tiGiaContent).Single().textName.text);
        n.inputMaso.text = "1234567890123456";
        // A 16-digit code is refused as invalid, a 12-digit one passes and the empty serial is
        // refused next; CHARGING goes out only when both are filled.
        n.clickNapThe();
        Assert.Equal("Mã số thẻ không hợp lệ!", net.Toast());
        n.inputMaso.text = "123456789012";
        n.clickNapThe();
        Assert.Equal("Bạn hãy nhập vào số serial", net.Toast());
        n.inputSeri.text = "998877";
        n.setTypeTelco(1);
        n.clickNapThe();
        Message m = net.Recv(CMD.CHARGING);
        Assert.Equal("user01 0 123456789012 998877", m.ReadUTF() + " " + m.ReadInt() + " " + m.ReadUTF() + " " + m.ReadUTF());
        n.tab.setFocus(1);
        Rows<SMSItem>(n.smsContent).Single().onClick();
        // With telco 1 the SMS row asks about MOBIFONE; after switching to telco 0, OK opens an
        // SMS to 9029 whose body is the second prefix followed by the player id.
        Assert.Equal("Nạp 16.000 Xu bằng SMS của nhà mạng MOBIFONE?", Confirm().text.text);
        n.setTypeTelco(0);
        Rows<SMSItem>(n.smsContent).Single().onClick();
        Confirm().onClickButtonOK();
        Assert.Equal(new[] { "sms:9029?addresses=&body=VT20 user01" }, Urls());
    }

    [Fact]
    public void SettingsAreKeptForTheNextStartAndSupportOpensItsLinks()
    {
        Menu().doSetting();
        Engine.RunFrame();
        dm.getDialogSetting().toggleSound.isOn = false;
        Assert.False(InfoGame.Setting.sound);
        // Clearing Preference's private static instance and putting sound back to true in memory
        // means the false seen after the rebuild can only come from the saved setting.
        typeof(Preference).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        InfoGame.Setting.sound = true;
        // Reset and BuildScene give a new scene and controller, so gc is replaced and the dialogs
        // below are read from it, not from dm.
        Engine.Reset();
        gc = Program.BuildScene();
        gc.OpenStage(ScreenManager.StateGame.LOGIN);
        Engine.RunFrame();
        gc.screenManager.login.doSetting();
        Engine.RunFrame();
        Toggle sound = gc.dialogManager.getDialogSetting().toggleSound;
        Assert.False(sound.isOn || InfoGame.Setting.sound);
        sound.isOn = true;
        gc.dialogManager.getDialogSupport().callHotLine();
        for (int i = 0; i < 4; i++) gc.dialogManager.getDialogSupport().clickSupport(i);
        Assert.Equal(new[] { "tel://" + InfoGame.TXT_PhoneNumber, Res.support_thecao, Res.support_sms, Res.support_doithuong, Res.support_gopy }, Urls());
    }

    [Fact]
    public void ServerNoticesShowAConfirmAToastTheMarqueeAndTheUpdate()
    {
        MenuController menu = Menu();
        net.Reply(CMD.MESSAGE_SERVER, "Bảo trì lúc 23h", (sbyte)0);
        Assert.Equal("Bảo trì lúc 23h", Confirm().text.text);
        net.Reply(CMD.MESSAGE_SERVER, "Chào bạn", (sbyte)1);
        Assert.Equal("Chào bạn", net.Toast());
        // ALERT_LINK with 3 sets numMess; after 1.5 seconds the menu's text announces the 3
        // messages.
        net.Reply(CMD.ALERT_LINK, (sbyte)0, 3);
        Engine.RunSeconds(1.5f);
        Assert.Equal(" Bạn có 3 tin nhắn", menu.text.text);
        Assert.Equal(3, InfoGame.alertInfo.numMess);
        // The version notice shows its text in a confirm, and its URL opens only on OK.
        net.Reply(CMD.UPDATE_VERSION, (sbyte)1, "http://game.example/new", "Đã có phiên bản mới");
        Assert.Equal("Đã có phiên bản mới", Confirm().text.text);
        Confirm().onClickButtonOK();
        Assert.Equal(new[] { "http://game.example/new" }, Urls());
    }

    [Fact]
    public void AForcedUpdateAsksForTheUpdateInsteadOfTheLogin()
    {
        // With both flags true, INFO_GAME leaves no stage opened, and the confirm's OK opens the
        // update URL.
        net.Reply(CMD.INFO_GAME, "Xu", true, true, "http://game.example/update");
        Assert.Null(gc.screenManager.currentStage);
        Confirm().onClickButtonOK();
        Assert.Equal(new[] { "http://game.example/update" }, Urls());
    }
}
