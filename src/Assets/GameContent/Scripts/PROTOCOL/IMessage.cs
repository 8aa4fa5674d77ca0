// The read side of a Message: big-endian fields, read on from where the last read stopped; a read past the end throws EndOfStreamException.
public interface IMessage
{
    sbyte ReadByte();
    short ReadShort();
    int ReadInt();
    long ReadLong();
    bool ReadBoolean();
    string ReadUTF();
    void Read(sbyte[] buf, int off, int len);
    void Read(int[] buf, int off, int len);
}
