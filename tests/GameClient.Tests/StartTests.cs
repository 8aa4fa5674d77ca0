/*
 * Starts the client against a loopback TcpListener and speaks its wire format from the server
 * side. Each frame is a command byte, a four-byte big-endian length and a payload. The constructor
 * resets the engine, points Res at the listener's port, builds the scene, runs one frame so the
 * client connects, then accepts that socket and reads the first INFO_GAME. Send encodes fields and
 * writes one frame, and Next and Recv read frames. Nothing else drives the engine, so Until and
 * Next(run) step its frames themselves. PhomTests reuses an instance through its internal members.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Login, register, the lobby and joining a table, each from the start (Program.BuildScene) against a server played by a TcpListener.
public class StartTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port, which is read back after Start.
    /// </summary>
    TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    internal NetworkStream server;
    internal GameController gc;
    /// <summary>
    /// The INFO_GAME the client sends on connecting, kept for the first test to read.
    /// </summary>
    Message first;

    public StartTests()
    {
        // Closes any connection left by an earlier test before the engine and scene are reset.
        NetworkUtil.GI().close();
        Engine.Reset();
        // Saved data goes to a folder under the temp path.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "start-tests");
        listener.Start();
        Res.IP = "127.0.0.1";
        Res.PORT = ((IPEndPoint)listener.LocalEndpoint).Port;
        gc = Program.BuildScene();
        // One frame lets the client open its connection; AcceptSocket blocks until it arrives.
        Engine.RunFrame();
        // The stream owns the socket, and the 5 s read timeout turns a missing frame into an
        // IOException.
        server = new NetworkStream(listener.AcceptSocket(), true) { ReadTimeout = 5000 };
        first = Recv(CMD.INFO_GAME);
    }

    public void Dispose()
    {
        NetworkUtil.GI().close();
        server.Dispose();
        listener.Stop();
    }

    // the next frame the client sends; when run, frames run till it comes
    internal Message Next(bool run = false)
    {
        // Runs up to 300 frames 5 ms apart, stopping once bytes are waiting; without run it relies
        // on the blocking read alone.
        for (int i = 0; run && i < 300 && !server.DataAvailable; i++)
        {
            Engine.RunFrame();
            Thread.Sleep(5);
        }
        byte[] head = new byte[5];
        server.ReadExactly(head);
        // Bytes 1 to 4 are the length in big-endian. For example, the head 5, 0, 0, 1, 2 means
        // command 5 and a payload of 1 × 256 + 2 = 258 bytes.
        byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1))];
        server.ReadExactly(payload);
        return new Message((sbyte)head[0], payload);
    }

    // the client's frames skipped up to the first of that command
    internal Message Recv(sbyte cmd, bool run = false)
    {
        Message m = Next(run);
        // Each frame of another command is dropped by recursing; if no match comes, the read
        // timeout ends the wait.
        return m.command == cmd ? m : Recv(cmd, run);
    }

    // the fields of a server message: an sbyte[] is its bytes, an int[] a byte count then a byte each
    static Message Encode(sbyte cmd, object[] fields)
    {
        Message m = new Message(cmd);
        foreach (object f in fields)
        {
            // The wire type follows the field's runtime type, so the caller's casts choose it:
            // (sbyte)0 goes through WriteByte and a bare 0 through WriteInt. Any other type is
            // cast to string.
            if (f is sbyte) m.WriteByte((sbyte)f);
            else if (f is bool) m.WriteBoolean((bool)f);
            else if (f is short) m.WriteShort((short)f);
            else if (f is int) m.WriteInt((int)f);
            else if (f is long) m.WriteLong((long)f);
            else if (f is sbyte[]) Array.ForEach((sbyte[])f, m.WriteByte);
            else if (f is int[])
            {
                // The count goes as a single byte, and each value is cut to one byte.
                m.WriteByte((sbyte)((int[])f).Length);
                foreach (int c in (int[])f) m.WriteByte((sbyte)c);
            }
            else m.WriteUTF((string)f);
        }
        return m;
    }

    // numbers (cards) written one byte each
    internal static sbyte[] Bytes(params int[] v)
    {
        // The cast is unchecked, so 200 becomes −56.
        return v.Select(x => (sbyte)x).ToArray();
    }

    // a server message written to the client
    internal void Send(sbyte cmd, params object[] fields)
    {
        // Uses the same layout Next reads: command byte, big-endian payload length, payload.
        byte[] data = Encode(cmd, fields).getData();
        byte[] head = new byte[5];
        head[0] = (byte)cmd;
        BinaryPrimitives.WriteInt32BigEndian(head.AsSpan(1), data.Length);
        server.Write(head.Concat(data).ToArray());
    }

    // a server message handled at once, as the frame loop hands it on
    internal void Reply(sbyte cmd, params object[] fields)
    {
        // Bypasses the socket and the frame loop entirely.
        ProcessHandler.getInstance().processMessage(Encode(cmd, fields));
    }

    internal void Until(Func<bool> done)
    {
        // Up to 300 frames with 5 ms sleeps, at least 1.5 s in all; the final assert checks the
        // condition again, so a timeout fails the test.
        for (int i = 0; i < 300 && !done(); i++)
        {
            Engine.RunFrame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    // The game info: stakes 100 (money 1000..1000000), 1000 (10000..), 10000 (1000000..).
    LoginController OpenLogin()
    {
        Send(CMD.INFO_GAME, "Xu", false, false, "http://game.example", "forum", "share", "", false, false, false, false, "MK", 1000, "8085",
            (sbyte)0, 1, "0900000001", (sbyte)3, 100, 1000, 1000000, 1000, 10000, 100000000, 10000, 1000000, 1000000000,
            (sbyte)0, (sbyte)0, false, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
        // Waits until the login screen exists and is wired to its game controller.
        Until(() => gc.screenManager.login != null && gc.screenManager.login.gameController != null);
        return gc.screenManager.login;
    }

    internal void LogIn()
    {
        LoginController login = OpenLogin();
        login.doLogin("user01", "pass01");
        // Earlier frames are skipped until the LOGIN the call sends; the LOGIN reply and PROFILE
        // then finish the login.
        Recv(CMD.LOGIN);
        Send(CMD.LOGIN, (sbyte)9);
        Send(CMD.PROFILE, "user01", 50000, "Tèo", (sbyte)0, 1, 2, 3, 4, "", "", 0, false, 0, "");
    }

    internal string Toast()
    {
        return gc.dialogManager.getToast().textContain.text;
    }

    [Fact]
    public void StartSendsGameInfoAndOpensLogin()
    {
        // The client's opening INFO_GAME starts with the int 40.
        Assert.Equal(40, first.ReadInt());
        OpenLogin();
        Assert.Equal(ScreenManager.StateGame.LOGIN, gc.screenManager.stateGame);
    }

    [Fact]
    public void LoginChecksSendsAndOpensMenuWithAlert()
    {
        LoginController login = OpenLogin();
        login.inputUsername.text = "";
        // Empty fields end in a toast at once.
        login.doLogin();
        Assert.Equal("Tên đăng nhập không được để trống!", Toast());
        login.inputUsername.text = "user01";
        login.inputPassword.text = "";
        login.doLogin();
        Assert.Equal("Mật khẩu không được để trống!", Toast());
        login.inputPassword.text = "pass01";
        login.doLogin();
        Message m = Recv(CMD.LOGIN);
        Assert.Equal("user01 pass01", m.ReadUTF() + " " + m.ReadUTF());
        Send(CMD.LOGIN_FAIL, 1, "Sai mật khẩu");
        Until(() => Toast() == "Sai mật khẩu");
        // The fields are still filled, so this retry sends LOGIN again.
        login.doLogin();
        Recv(CMD.LOGIN);
        Send(CMD.LOGIN, (sbyte)9);
        Send(CMD.PROFILE, "user01", 50000, "Tèo", (sbyte)0, 1, 2, 3, 4, "", "", 0, false, 0, "");
        Send(CMD.ALERT_LINK, (sbyte)1, "Chào mừng", "");
        // The ALERT_LINK text appears on the menu screen.
        Until(() => gc.screenManager.menu != null && gc.screenManager.menu.text.text == "Chào mừng");
        Assert.Equal(ScreenManager.StateGame.MENU, gc.screenManager.stateGame);
    }

    [Fact]
    public void RegisterChecksSendsAndReturnsToLogin()
    {
        LoginController login = OpenLogin();
        login.toReg();
        login.inputUsernameReg.text = "user02";
        login.inputPasswordReg.text = "abc123";
        login.inputRePasswordReg.text = "abc124";
        // Passwords that differ are caught with a toast.
        login.doReg();
        Assert.Equal("Mật khẩu không giống nhau", Toast());
        login.inputRePasswordReg.text = "abc123";
        login.doReg();
        Message m = Recv(CMD.REGISTER);
        Assert.Equal("user02 abc123", m.ReadUTF() + " " + m.ReadUTF());
        Send(CMD.REGISTER, "Đăng ký thành công");
        Until(() => gc.dialogManager.getDialogConfirm().text.text == "Đăng ký thành công");
        // Success returns to the login panel with the new name filled in.
        Assert.True(login.login.activeSelf);
        Assert.Equal("user02", login.inputUsername.text);
    }

    [Fact]
    public void ForgotPasswordSendsNameAndOffersSms()
    {
        OpenLogin().quenMatKhau();
        DialogTextField field = gc.dialogManager.getDialogTextField();
        field.input.text = "";
        // An empty name is refused with a toast.
        field.clickOK();
        Assert.Equal("Nhập vào tên đăng nhập!", Toast());
        field.input.text = "user01";
        field.clickOK();
        Assert.Equal("user01", Recv(CMD.GET_PASS).ReadUTF());
        Send(CMD.GET_PASS, (sbyte)1, false, "MK user01", 1000, "8085");
        DialogConfirm confirm = gc.dialogManager.getDialogConfirm();
        Until(() => confirm.isShowing);
        Assert.StartsWith("Chương trình sẽ gửi tin nhắn để lấy lại mật khẩu", confirm.text.text);
    }

    [Fact]
    public void FacebookLoginSendsTheToken()
    {
        OpenLogin().clickLoginFB();
        // The token sent is whatever FB.token holds.
        Assert.Equal(Facebook.Unity.FB.token, Recv(CMD.FACEBOOK_LOGIN).ReadUTF());
    }

    // Table rows: id, status, players, lock, stake, money needed, max money, seats.
    void SendTables(sbyte cmd, sbyte players, params int[] stakes)
    {
        object[] fields = new object[] { stakes.Length };
        for (int i = 0; i < stakes.Length; i++)
        {
            // For each row, the money needed and the max money are 10× and 100× the stake.
            fields = fields.Concat(new object[] { (short)(i + 1), (sbyte)1, players, (sbyte)0, stakes[i], stakes[i] * 10, stakes[i] * 100, (sbyte)4 }).ToArray();
        }
        Send(cmd, fields);
    }

    Table[] Rows()
    {
        // Only active Table components count, so hidden rows are left out.
        return Engine.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Table>()).Where(t => t != null).ToArray();
    }

    [Fact]
    public void LobbyListsTablesInRangeFiltersAndPlaysNow()
    {
        LogIn();
        Send(CMD.GAME_ID, (sbyte)1);
        // With 50000 money and the ranges from the game info, stakes 100 and 1000 fit but 10000
        // needs 1000000, so two rows show.
        SendTables(CMD.JOIN_ROOM, 1, 100, 1000, 10000);
        Until(() => Rows().Length == 2);
        RoomController room = gc.screenManager.room;
        Assert.Equal(ScreenManager.StateGame.ROOM, gc.screenManager.stateGame);
        // Index 2 limits the list to stake 1000 and sends UPDATE_ROOM.
        room.dropDown.value = 2;
        room.onMucCuocChange();
        Recv(CMD.UPDATE_ROOM);
        SendTables(CMD.UPDATE_ROOM, 1, 100, 1000, 10000);
        Until(() => Rows().Length == 1 && Rows()[0].tableItem.money == 1000);
        Assert.Equal(2, room.dropDown.value);
        // three empty tables of a kind show as two
        SendTables(CMD.UPDATE_ROOM, 0, 1000, 1000, 1000);
        Until(() => Rows().Length == 2 && Rows().All(t => t.tableItem.nUser == 0));
        // Play now sends AUTO_JOIN_TABLE.
        room.playNow();
        Recv(CMD.AUTO_JOIN_TABLE);
    }

    [Fact]
    public void JoinTableOpensTheGameWithItsPlayers()
    {
        LogIn();
        Send(CMD.GAME_ID, (sbyte)8);
        SendTables(CMD.JOIN_ROOM, 1, 100, 1000);
        Until(() => Rows().Length == 2);
        // In game 8, clicking a table opens the buy-in dialog.
        Rows()[0].clickTable();
        Assert.True(gc.dialogManager.getDialogRutTien().isShowing);
        InfoGame.mainInfo.money = 10;
        // With money at 10, the second row is refused with a top-up message.
        Rows()[1].clickTable();
        Assert.Equal("Số tiền của bạn không đủ để vào bàn, vui lòng nạp thêm!", gc.dialogManager.getDialogConfirm().text.text);
        InfoGame.mainInfo.money = 50000;
        // With gameID 1, the click sends JOIN_TABLE directly.
        gc.gameID = 1;
        Rows()[0].clickTable();
        Message m = Recv(CMD.JOIN_TABLE);
        // JOIN_TABLE carries my name and the table id.
        Assert.Equal("user01 1", m.ReadUTF() + " " + m.ReadShort());
        Send(CMD.JOIN_TABLE, (sbyte)4, (short)1, 100, (sbyte)0, "user01", (sbyte)2, 20, false, 1000, 100000,
            "user01", (sbyte)0, 50000, (sbyte)0, false, 50000, "Tèo", "", "an", (sbyte)1, 7000, (sbyte)1, false, 7000, "An", "");
        Until(() => gc.screenManager.currentCasino is SamTLMNController);
        // One more frame so the player names are drawn.
        Engine.RunFrame();
        string[] shown = Engine.SceneObjects().Where(o => o.activeInHierarchy && o.GetComponent<Text>() != null).Select(o => o.GetComponent<Text>().text).ToArray();
        Assert.Contains("Tèo", shown);
        Assert.Contains("An", shown);
    }

    [Fact]
    public void DisconnectAsksToLogInAgain()
    {
        LogIn();
        Until(() => gc.screenManager.stateGame == ScreenManager.StateGame.MENU);
        // Closing the server end is what the client sees as a lost connection.
        server.Close();
        DialogConfirm confirm = gc.dialogManager.getDialogConfirm();
        Until(() => confirm.isShowing && confirm.text.text == "Mất kết nối đến server, vui lòng đăng nhập lại!");
        confirm.onClickButtonOK();
        Until(() => gc.screenManager.login != null);
        Assert.Equal(ScreenManager.StateGame.LOGIN, gc.screenManager.stateGame);
    }

    [Fact]
    public void BackKeyHidesTheOpenDialog()
    {
        DialogConfirm confirm = gc.dialogManager.getDialogConfirm();
        confirm.OnShow("?");
        // Escape hides the open dialog.
        Engine.PressKey(KeyCode.Escape);
        Engine.RunFrame();
        Assert.False(confirm.gameObject.activeSelf);
    }
}
