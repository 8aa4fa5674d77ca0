/*
 * Tests the message layer and its dispatch. Message writes and reads big-endian fields.
 * ProcessHandler turns a frame into a call on the registered IChatListener, using a second game
 * handler for some ids. NetworkUtil frames outgoing messages and delivers received ones to the
 * listener on a frame. Recorder, built with DispatchProxy, keeps every listener call so the tests
 * can compare callback names and arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    // Records each IChatListener call: the callback's name and its arguments.
    public class Recorder : DispatchProxy
    {
        public List<(string name, object[] args)> calls = new List<(string, object[])>();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            calls.Add((method.Name, args));
            return null;
        }
    }

    static Recorder listen()
    {
        // Each test registers a fresh recorder, so calls[0] is the first callback of that test.
        IChatListener listener = DispatchProxy.Create<IChatListener, Recorder>();
        ProcessHandler.setListenner(listener);
        // The proxy both implements IChatListener and derives from Recorder, so the double cast
        // reaches its calls list.
        return (Recorder)(object)listener;
    }

    [Fact]
    public void MessageReadsBackEachFieldBigEndian()
    {
        Message m = new Message(CMD.LOGIN);
        m.writer().WriteByte(-2);
        m.writer().WriteShort(-300);
        m.writer().WriteInt(70000);
        m.writer().WriteLong(-5L << 40);
        m.writer().WriteBoolean(true);
        m.writer().WriteUTF("Phỏm");
        m.writer().WriteByte(51);
        m.writer().WriteByte(-1);
        m.writer().WriteByte(7);
        // -2 is written as 0xfe, -300 as the short 0xfed4, and 70000 as 0x00011170, each high byte
        // first.
        Assert.Equal(new byte[] { 0xfe, 0xfe, 0xd4, 0, 1, 0x11, 0x70 }, m.getData()[..7]);

        IMessage r = new Message(m.command, m.getData()).reader();
        Assert.Equal(-2, r.ReadByte());
        Assert.Equal(-300, r.ReadShort());
        Assert.Equal(70000, r.ReadInt());
        Assert.Equal(-5L << 40, r.ReadLong());
        Assert.True(r.ReadBoolean());
        Assert.Equal("Phỏm", r.ReadUTF());
        int[] cards = new int[3];
        // Read(cards, 1, 2) fills cards[1] and cards[2] from the next two bytes, so index 0 stays
        // 0 and the byte -1 reads back as -1.
        r.Read(cards, 1, 2);
        Assert.Equal(new[] { 0, 51, -1 }, cards);
        // Only the byte 7 is left, one byte short of a short.
        Assert.ThrowsAny<IOException>(() => r.ReadShort());
    }

    [Fact]
    public void HandlersReadTheCallbackParametersInOrder()
    {
        Recorder rec = listen();
        Message m = new Message(CMD.USER_JOIN_TABLE);
        m.WriteInt(7); m.WriteUTF("neo"); m.WriteByte(2); m.WriteInt(5000); m.WriteByte(1); m.WriteInt(300); m.WriteUTF("Neo Anh"); m.WriteUTF("");
        Assert.True(ProcessHandler.getInstance().processMessage(m));
        Assert.Equal("onUserJoinTable", rec.calls[0].name);
        // The arguments come back in wire order with their wire types: bytes as sbyte, ints as
        // int.
        Assert.Equal(new object[] { 7, "neo", (sbyte)2, 5000, (sbyte)1, 300, "Neo Anh", "" }, rec.calls[0].args);

        m = new Message(CMD.JOIN_ROOM);
        m.WriteInt(1); m.WriteShort(12);
        ProcessHandler.getInstance().processMessage(m);
        // JOIN_ROOM passes the message itself after its first int, and the short is still unread
        // when the callback gets it.
        Assert.Equal(new object[] { 1, m }, rec.calls[1].args);
        Assert.Equal(12, m.ReadShort());

        m = new Message(CMD.FIRE_CARD);
        m.WriteUTF("a"); m.WriteUTF("b"); m.WriteByte(2); m.WriteInt(40); m.WriteInt(3);
        ProcessHandler.getInstance().processMessage(m);
        // FIRE_CARD's count byte of 2 becomes an int array of that length.
        Assert.Equal(new object[] { "a", "b", new[] { 40, 3 } }, rec.calls[2].args);
    }

    [Fact]
    public void UnknownIdsGoToTheSecondHandlerOfTheGame()
    {
        Recorder rec = listen();
        Message skip = new Message(CMD.SKIP);
        skip.WriteUTF("a"); skip.WriteUTF("b"); skip.WriteInt(100);
        ProcessHandler.setSecondHandler(XiToHandler.getInstance());
        ProcessHandler.getInstance().processMessage(skip);
        Assert.Equal(new object[] { "a", "b", 100 }, rec.calls[0].args);

        Message eat = new Message(CMD.EAT_CARD);
        eat.WriteUTF("a"); eat.WriteUTF("b"); eat.WriteInt(12);
        ProcessHandler.setSecondHandler(TLMNHandler.getInstance());
        // EAT_CARD is not handled with the TLMN handler as second handler, so the call returns
        // false. With PHandler it is handled and reaches onEatCardSuccess.
        Assert.False(ProcessHandler.getInstance().processMessage(eat));
        ProcessHandler.setSecondHandler(PHandler.getInstance());
        Assert.True(ProcessHandler.getInstance().processMessage(eat));
        Assert.Equal("onEatCardSuccess", rec.calls[1].name);
    }

    [Fact]
    public void NetworkUtilSendsFramesAndHandsRepliesOverOnAFrame()
    {
        using StartTests net = new StartTests();
        Recorder rec = listen();
        NetworkUtil.GI().send(SendData.getMessageInfoGame(40, 100));
        byte[] frame = new byte[13];
        net.server.ReadExactly(frame);
        // ReadExactly waits for all 13 bytes: the command byte, a 4-byte length of 8, then the
        // ints 40 and 100.
        Assert.Equal(new byte[] { (byte)CMD.INFO_GAME, 0, 0, 0, 8, 0, 0, 0, 40, 0, 0, 0, 100 }, frame);

        net.Send(CMD.LOGIN_FAIL, 3, "sai");
        Thread.Sleep(300);
        // After 300 ms the reply has arrived but no callback has run yet. The callback only runs
        // on the next frame.
        Assert.Empty(rec.calls);
        Engine.RunFrame();
        Assert.Equal("onLoginFail", rec.calls[0].name);
        Assert.Equal(new object[] { 3, "sai" }, rec.calls[0].args);

        net.server.Close();
        Thread.Sleep(300);
        Engine.RunFrame();
        // Closing the server end is reported as onDisConnect, again only after a frame.
        Assert.Equal("onDisConnect", rec.calls[1].name);
    }

    [Fact]
    public void AConnectionThatCannotOpenReportsConnectionFail()
    {
        new StartTests().Dispose(); // its port is closed now
        Recorder rec = listen();
        NetworkUtil.GI().connect(new Message(CMD.LOGIN));
        // Connecting to the closed port reports onConnectionFail at once, before any frame runs.
        Assert.Equal("onConnectionFail", rec.calls[0].name);
    }
}
