/*
 * Compresses width times height byte-sized pixel indices with variable-width LZW and writes them
 * to a stream as a code-size byte, length-prefixed packets of at most 254 bytes, and a zero-length
 * terminator. Compress resets the pixel counters and calls CompressPixels, which pulls pixels from
 * NextPixel, looks up each prefix-plus-pixel string in an open-addressed hash table and sends
 * codes to Output. Output packs codes low bit first into an accumulator, hands whole bytes to
 * AddChar, and widens codes as the dictionary grows; AddChar buffers bytes until FlushPacket
 * writes them.
 */
using System;
using System.IO;

public sealed class LzwEncoder
{
    private static readonly int EndOfInput = -1;
    /// <summary>
    /// Codes never exceed 12 bits, so the dictionary holds at most 4096 codes.
    /// </summary>
    private static readonly int MaxBitsLimit = 12;
    private static readonly int HashSizeLimit = 5003;

    private int width;
    private int height;
    private byte[] pixels;
    private int initCodeSize;
    private int remaining;
    private int currentPixel;
    private int bitCount;
    private int maxCode;
    private int freeEntry;
    private bool clearFlag;
    private int initialBits;
    private int clearCode;
    private int endCode;
    private int accumulator;
    private int accumulatedBits;
    private int packetCount;

    private int maxBits = MaxBitsLimit;
    private int maxMaxCode = 1 << MaxBitsLimit;
    private int[] hashTable = new int[HashSizeLimit];
    private int[] codeTable = new int[HashSizeLimit];
    private int hashSize = HashSizeLimit;
    /// <summary>
    /// masks[n] keeps the low n bits of a value.
    /// </summary>
    private int[] masks = new int[] { 0, 1, 3, 7, 15, 31, 63, 127, 255, 511, 1023, 2047, 4095, 8191, 16383, 32767, 65535 };
    private byte[] packet = new byte[256];

    public LzwEncoder(int width, int height, byte[] pixels, int colorDepth)
    {
        this.width = width;
        this.height = height;
        this.pixels = pixels;
        // A depth of 1 still uses 2, giving a clear code of 4 and 3-bit starting codes.
        initCodeSize = Math.Max(2, colorDepth);
    }

    private void AddChar(byte value, Stream output)
    {
        packet[packetCount++] = value;
        // Packets are cut at 254 data bytes; FlushPacket writes each packet's length byte before
        // its data.
        if (packetCount >= 254)
        {
            FlushPacket(output);
        }
    }

    /// <summary>
    /// Sends the clear code at the current width; setting clearFlag first makes Output reset the
    /// width right after it.
    /// </summary>
    private void ClearBlock(Stream output)
    {
        ClearHash(hashSize);
        freeEntry = clearCode + 2;
        clearFlag = true;
        Output(clearCode, output);
    }

    private void ClearHash(int size)
    {
        for (int i = 0; i < size; i++)
        {
            hashTable[i] = -1;
        }
    }

    /// <summary>
    /// bits is the starting code width; for bits 3 the clear code is 4, the end code 5, the first
    /// free entry 6 and maxCode 7.
    /// </summary>
    private void CompressPixels(int bits, Stream output)
    {
        initialBits = bits;
        clearFlag = false;
        bitCount = initialBits;
        maxCode = MaxCode(bitCount);
        clearCode = 1 << (bits - 1);
        endCode = clearCode + 1;
        freeEntry = clearCode + 2;
        packetCount = 0;

        int code;
        int index;
        int pixel;
        int prefix = NextPixel();
        int shift = 0;
        // 5003 doubles four times before reaching 65536, so shift ends as 4 and the index (pixel
        // << 4) ^ prefix stays below 4096, inside the table.
        for (code = hashSize; code < 65536; code *= 2)
        {
            shift++;
        }
        shift = 8 - shift;
        int tableSize = hashSize;
        ClearHash(tableSize);
        Output(clearCode, output);

        while ((pixel = NextPixel()) != EndOfInput)
        {
            // Unique key per string, since prefix is below 4096 and fits under the 12-bit shift of
            // pixel.
            code = (pixel << maxBits) + prefix;
            index = (pixel << shift) ^ prefix;
            if (hashTable[index] == code)
            {
                prefix = codeTable[index];
                continue;
            }
            // On a collision, probe backwards by tableSize minus index (1 at slot 0), wrapping
            // around, until the key or an empty slot (-1) is found.
            if (hashTable[index] >= 0)
            {
                int step = tableSize - index;
                if (index == 0)
                {
                    step = 1;
                }
                bool found = false;
                do
                {
                    if ((index -= step) < 0)
                    {
                        index += tableSize;
                    }
                    if (hashTable[index] == code)
                    {
                        prefix = codeTable[index];
                        found = true;
                        break;
                    }
                } while (hashTable[index] >= 0);
                if (found)
                {
                    continue;
                }
            }
            // No match: emit the longest known string and start a new one from this pixel, storing
            // the extended string in the empty slot just found.
            Output(prefix, output);
            prefix = pixel;
            // Once 4096 entries exist, the dictionary is reset instead of extended.
            if (freeEntry < maxMaxCode)
            {
                codeTable[index] = freeEntry++;
                hashTable[index] = code;
            }
            else
            {
                ClearBlock(output);
            }
        }
        Output(prefix, output);
        Output(endCode, output);
    }

    public void Compress(Stream output)
    {
        // The code-size byte precedes the codes; compression starts one bit wider than it.
        output.WriteByte(Convert.ToByte(initCodeSize));
        remaining = width * height;
        currentPixel = 0;
        CompressPixels(initCodeSize + 1, output);
        output.WriteByte(0);
    }

    private void FlushPacket(Stream output)
    {
        if (packetCount > 0)
        {
            output.WriteByte(Convert.ToByte(packetCount));
            output.Write(packet, 0, packetCount);
            packetCount = 0;
        }
    }

    private int MaxCode(int bits)
    {
        return (1 << bits) - 1;
    }

    private int NextPixel()
    {
        if (remaining == 0)
        {
            return EndOfInput;
        }
        remaining--;
        // Pixels missing from a short array are read as 255.
        if (currentPixel < pixels.Length)
        {
            return pixels[currentPixel++] & 255;
        }
        return 255;
    }

    private void Output(int code, Stream output)
    {
        // Drops leftover bits above the ones still pending.
        accumulator &= masks[accumulatedBits];
        if (accumulatedBits > 0)
        {
            accumulator |= code << accumulatedBits;
        }
        else
        {
            accumulator = code;
        }
        // With 5 bits pending and 9-bit codes this gives 14: one byte is written and 6 bits
        // remain.
        accumulatedBits += bitCount;
        while (accumulatedBits >= 8)
        {
            AddChar((byte)(accumulator & 255), output);
            accumulator >>= 8;
            accumulatedBits -= 8;
        }
        // Width grows by one when freeEntry passes maxCode; at 12 bits maxCode becomes 4096, which
        // freeEntry never exceeds, so the width stops there.
        if (freeEntry > maxCode || clearFlag)
        {
            if (clearFlag)
            {
                maxCode = MaxCode(bitCount = initialBits);
                clearFlag = false;
            }
            else
            {
                bitCount++;
                if (bitCount == maxBits)
                {
                    maxCode = maxMaxCode;
                }
                else
                {
                    maxCode = MaxCode(bitCount);
                }
            }
        }
        // The end code drains the last partial byte and flushes the packet buffer.
        if (code == endCode)
        {
            while (accumulatedBits > 0)
            {
                AddChar((byte)(accumulator & 255), output);
                accumulator >>= 8;
                accumulatedBits -= 8;
            }
            FlushPacket(output);
        }
    }
}
