/*
 * Reads little-endian numbers, length-prefixed strings and hex coordinates from one byte array
 * through a single cursor. Each read starts at the current position and moves it past the bytes it
 * used, so values must be read in the order they were written. Only SetPosition checks its
 * argument. A read that runs past the end throws from the array access or the library call.
 */
using System;
using System.Text;

public sealed class ByteReader
{
    private byte[] buffer;
    private int position;
    /// <summary>
    /// ReadString decodes its bytes with this encoding.
    /// </summary>
    public Encoding TextEncoding = Encoding.UTF8;

    public ByteReader(byte[] bytes)
    {
        buffer = bytes;
    }

    public int GetPosition() //GetPosition
    {
        return position;
    }

    public void SetPosition(int value) //SetPosition
    {
        // A value equal to the buffer length is allowed and leaves nothing to read. A negative
        // value or one past the end throws.
        if ((value < 0) || (value > buffer.Length)) throw new GameException(ResourceStrings.DecodeString(604558346));

        position = value;
    }

    public int GetLength() //Size
    {
        return buffer.Length;
    }

    public byte ReadByte() //ReadByte
    {
        return buffer[position++];
    }

    public byte[] ReadBytes(int count) //ReadBytes
    {
        byte[] result = new byte[count];
        Array.Copy(buffer, position, result, 0, count);
        position += count;
        return result;
    }

    public short ReadInt16() //ReadInt16
    {
        int b0 = buffer[position++];
        // Low byte first, so bytes 0x34, 0x12 give 0x1234. The cast to short turns 0xFF, 0xFF into
        // -1.
        return (short)((buffer[position++] << 8) | b0);
    }

    public ushort ReadUInt16() //ReadUInt16
    {
        int b0 = buffer[position++];
        return (ushort)((buffer[position++] << 8) | b0);
    }

    public int ReadInt32() //ReadInt32
    {
        int b0 = buffer[position++];
        int b1 = buffer[position++];
        int b2 = buffer[position++];
        // Bytes 01 00 00 00 give 1. The last byte, shifted by 24, supplies the sign bit.
        return (buffer[position++] << 24) | (b2 << 16) | (b1 << 8) | b0;
    }

    public int ReadInt32BigEndian() //ReadInt32BigEndian
    {
        byte b0 = buffer[position++];
        int b1 = buffer[position++];
        int b2 = buffer[position++];
        int b3 = buffer[position++];
        // Most significant byte first, the reverse of ReadInt32, so bytes 00 00 01 00 give 256.
        return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
    }

    public uint ReadUInt32() //ReadUInt32
    {
        uint b0 = buffer[position++];
        uint b1 = buffer[position++];
        uint b2 = buffer[position++];
        // The uint casts keep the top byte from making the result negative.
        return ((uint)buffer[position++] << 24) | (b2 << 16) | (b1 << 8) | b0;
    }

    public long ReadInt64() //ReadInt64
    {
        // BitConverter uses the machine's byte order, unlike the hand-assembled reads above.
        long value = BitConverter.ToInt64(buffer, position);
        position += 8;
        return value;
    }

    public ulong ReadUInt64() //ReadUInt64
    {
        ulong value = BitConverter.ToUInt64(buffer, position);
        position += 8;
        return value;
    }

    public bool ReadBool() //ReadBoolean
    {
        // Any non-zero byte reads as true.
        return this.ReadByte() != 0;
    }

    public float ReadSingle() //ReadSingle
    {
        float value = BitConverter.ToSingle(buffer, position);
        position += 4;
        return value;
    }

    public string ReadString() //ReadString
    {
        // The prefix counts bytes, not characters: 5 followed by the bytes of "hello" reads
        // "hello". A prefix of 0 gives an empty string.
        int length = ReadInt32();
        string text = TextEncoding.GetString(buffer, position, length);
        position += length;
        return text;
    }

    public Hex ReadHex() //ReadHex
    {
        // Two 32-bit values, 8 bytes in all.
        int first = ReadInt32();
        int second = ReadInt32();
        return new Hex(first, second);
    }

    public Hex ReadShortHex()
    {
        short first = ReadInt16();
        // Two 16-bit values, 4 bytes in all, widened to int with their sign kept.
        int second = ReadInt16();
        return new Hex(first, second);
    }
}
