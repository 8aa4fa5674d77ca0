/*
 * Serves both directions of NetworkUtil's frames. SendData appends fields to a fresh Message and
 * getData copies them out. A received payload is written in once, then MessageHandler's reads
 * consume it from the front.
 */
using System;
using System.IO;
using System.Text;

// A command id and its payload. The message is its own writer (fields appended big-endian)
// and its own reader (IMessage), which keeps its place between calls.
public class Message : IMessage
{
    public sbyte command;
    MemoryStream data = new MemoryStream();
    /// <summary>
    /// The read cursor, kept apart from the stream's own Position, so writes and reads do not move
    /// each other.
    /// </summary>
    int pos;

    public Message(int command)
    {
        this.command = (sbyte)command;
    }

    public Message(sbyte command, byte[] payload)
    {
        this.command = command;
        data.Write(payload);
    }

    public Message writer() { return this; }
    public IMessage reader() { return this; }
    public byte[] getData() { return data.ToArray(); }

    void put(long v, int n)
    {
        // Writes the most significant byte first: put(258, 2) writes 0x01 then 0x02.
        for (int i = n - 1; i >= 0; i--) data.WriteByte((byte)(v >> (8 * i)));
    }

    public void WriteByte(sbyte v) { put(v, 1); }
    public void WriteShort(short v) { put(v, 2); }
    public void WriteInt(int v) { put(v, 4); }
    public void WriteLong(long v) { put(v, 8); }
    public void WriteBoolean(bool v) { put(v ? 1 : 0, 1); }

    public void WriteUTF(string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        // The prefix is the UTF-8 byte count, not the char count, so "é" counts 2.
        put(b.Length, 2);
        data.Write(b);
    }

    ArraySegment<byte> take(int n)
    {
        // The bounds check runs before pos moves, so a failed read leaves the cursor where it was.
        if (pos + n > data.Length) throw new EndOfStreamException();
        pos += n;
        // GetBuffer may be longer than Length, so the segment is bounded by pos and n.
        return new ArraySegment<byte>(data.GetBuffer(), pos - n, n);
    }

    long get(int n)
    {
        long v = 0;
        // Builds the value unsigned; the callers' casts then restore the sign. FF FE gives 65534
        // here, and ReadShort turns that into -2.
        foreach (byte b in take(n)) v = v << 8 | b;
        return v;
    }

    public sbyte ReadByte() { return (sbyte)get(1); }
    public short ReadShort() { return (short)get(2); }
    public int ReadInt() { return (int)get(4); }
    public long ReadLong() { return get(8); }
    public bool ReadBoolean() { return get(1) != 0; }
    public string ReadUTF() { return Encoding.UTF8.GetString(take((int)get(2))); }

    public void Read(sbyte[] buf, int off, int len)
    {
        for (int i = 0; i < len; i++) buf[off + i] = ReadByte();
    }

    public void Read(int[] buf, int off, int len)
    {
        // Each int element comes from one signed byte, not four bytes.
        for (int i = 0; i < len; i++) buf[off + i] = ReadByte();
    }
}
