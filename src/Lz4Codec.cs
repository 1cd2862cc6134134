/*
 * Decodes an LZ4 block, a run of sequences that each hold a token, some literal bytes copied as
 * they are, and a back-reference that repeats earlier output. Decompress returns the number of
 * bytes written, and the caller must size destination for the whole output.
 */
using System;

public static class Lz4Codec
{
    public static int Decompress(byte[] source, byte[] destination)
    {
        int sourcePos = 0;
        int destPos = 0;
        while (true)
        {
            byte token = source[sourcePos++];
            // The high nibble is the literal count and the low nibble the match count; 15 in
            // either means extra length bytes follow.
            int literalLength = token >> 4 & 15;
            if (literalLength == 15)
            {
                literalLength += ReadLength(source, ref sourcePos);
            }
            Array.Copy(source, sourcePos, destination, destPos, literalLength);
            sourcePos += literalLength;
            destPos += literalLength;
            // The last sequence ends after its literals and has no offset.
            if (sourcePos == source.Length)
            {
                break;
            }
            int offset = ReadOffset(source, ref sourcePos);
            int matchStart = destPos - offset;
            int matchLength = token & 15;
            if (matchLength == 15)
            {
                matchLength += ReadLength(source, ref sourcePos);
            }
            // Matches are at least 4 bytes long, so the stored count is 4 less than the real one.
            matchLength += 4;
            // When the match overlaps the bytes being written, they are copied one at a time so a
            // short pattern repeats: offset 1 with length 5 writes the previous byte five times.
            if (!(offset < matchLength))
            {
                Array.Copy(destination, matchStart, destination, destPos, matchLength);
            }
            else
            {
                CopyOverlapping(destination, matchStart, destPos, matchLength);
            }
            destPos += matchLength;
        }
        return destPos;
    }

    private static int ReadLength(byte[] data, ref int position)
    {
        int total = 0;
        byte value;
        do
        {
            // Each 255 byte means another length byte follows: 255 then 10 adds 265.
            value = data[position++];
            total += value;
        }
        while (value >= 255);
        return total;
    }

    private static int ReadOffset(byte[] data, ref int position)
    {
        byte low = data[position++];
        // Read little-endian, with the low byte first.
        return data[position++] << 8 | low;
    }

    private static void CopyOverlapping(byte[] buffer, int from, int to, int count)
    {
        for (int i = 0; i < count; i++)
        {
            buffer[to + i] = buffer[from + i];
        }
    }
}
