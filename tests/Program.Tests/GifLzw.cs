/*
 * Decodes a GIF LZW stream so the tests can check the encoder's bytes. It first joins the data
 * sub-blocks up to the zero terminator, then reads codes least significant bit first, widening
 * them as the table fills.
 */
using System.Collections.Generic;

/// <summary>
/// A plain GIF LZW decoder (minimum code size byte, sub-blocks, LSB-first variable-width codes),
/// used to check what the encoder writes.
/// </summary>
internal static class GifLzw
{
    public static byte[] Decode(byte[] data)
    {
        int minCodeSize = data[0];
        var bytes = new List<byte>();
        int pos = 1;
        while (data[pos] != 0)
        {
            int length = data[pos++];
            for (int i = 0; i < length; i++) bytes.Add(data[pos++]);
        }

        // Codes below clear stand for single bytes, and the two nulls fill the slots of the clear
        // and end codes.
        int clear = 1 << minCodeSize, end = clear + 1;
        var table = new List<List<byte>>();
        void Reset()
        {
            table.Clear();
            for (int i = 0; i < clear; i++) table.Add(new List<byte> { (byte)i });
            table.Add(null);
            table.Add(null);
        }
        Reset();
        int codeSize = minCodeSize + 1, bitPos = 0;
        List<byte> previous = null;
        var output = new List<byte>();
        while (true)
        {
            int code = 0;
            for (int i = 0; i < codeSize; i++, bitPos++)
                code |= ((bytes[bitPos >> 3] >> (bitPos & 7)) & 1) << i;
            if (code == clear) { Reset(); codeSize = minCodeSize + 1; previous = null; continue; }
            if (code == end) break;
            // A code not yet in the table is the previous string followed by that string's own
            // first byte.
            List<byte> entry = code < table.Count ? table[code] : new List<byte>(previous) { previous[0] };
            output.AddRange(entry);
            if (previous != null && table.Count < 4096)
            {
                table.Add(new List<byte>(previous) { entry[0] });
                // With minimum size 4, codes start at 5 bits and widen to 6 once the table holds
                // 32 entries, never past 12 bits.
                if (table.Count == (1 << codeSize) && codeSize < 12) codeSize++;
            }
            previous = entry;
        }
        return output.ToArray();
    }
}
