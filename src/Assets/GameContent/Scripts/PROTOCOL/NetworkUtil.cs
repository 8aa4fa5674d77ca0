using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

// The connection to the game server. A frame is the command id (1 byte), the payload length (int, big-endian), the payload.
// A background thread reads frames into a queue; each frame GameController hands them to the registered handler.
public class NetworkUtil
{
    static NetworkUtil instance = new NetworkUtil();
    TcpClient client;
    MessageHandler handler;
    ConcurrentQueue<Message> queue = new ConcurrentQueue<Message>(); // null: the connection was lost
    public bool hold; // set while a stage loads: the messages after the one that opened it wait for it

    public static NetworkUtil GI() { return instance; }

    public void registerHandler(MessageHandler handler) { this.handler = handler; }

    public void connect(Message m)
    {
        if (client == null)
        {
            try
            {
                TcpClient c = client = new TcpClient(Res.IP, Res.PORT);
                new Thread(() => run(c)) { IsBackground = true }.Start();
            }
            catch (SocketException)
            {
                handler.onConnectionFail();
                return;
            }
        }
        send(m);
    }

    public void send(Message m)
    {
        TcpClient c = client;
        if (c == null) return;
        byte[] payload = m.getData();
        byte[] frame = new byte[5 + payload.Length];
        frame[0] = (byte)m.command;
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(1), payload.Length);
        payload.CopyTo(frame, 5);
        try { c.GetStream().Write(frame); } catch (Exception) { } // a broken connection is reported by the reading thread
    }

    public void close()
    {
        TcpClient c = Interlocked.Exchange(ref client, null);
        if (c != null) c.Close();
        hold = false;
        queue.Clear();
    }

    void run(TcpClient c)
    {
        try
        {
            Stream s = c.GetStream();
            byte[] head = new byte[5];
            while (true)
            {
                s.ReadExactly(head);
                byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1))];
                s.ReadExactly(payload);
                queue.Enqueue(new Message((sbyte)head[0], payload));
            }
        }
        catch (Exception) { }
        if (Interlocked.CompareExchange(ref client, null, c) == c)
        {
            c.Close();
            queue.Enqueue(null);
        }
    }

    // called each frame by GameController.Update
    public void update()
    {
        Message m;
        while (!hold && queue.TryDequeue(out m))
        {
            try
            {
                if (m == null) handler.onDisConnect();
                else handler.processMessage(m);
            }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
