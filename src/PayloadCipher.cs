/// <summary>
/// Transforms data in place and returns the same array, XOR-ing each byte with the seed, the
/// previous input byte plus 3, and a key byte from a linear congruential state built from header
/// bytes 0 and 2. Header needs at least three bytes.
/// </summary>
internal static class PayloadCipher
{
    public static byte[] Transform(byte[] header, byte[] data)
    {
        byte seed = (header[1]);
        int length = data.Length;
        // The chain starts from the length and seed; for length 5 and seed 2 this is 16 ^ 9 = 25.
        byte previous = (byte)((length + 11) ^ (seed + 7));
        uint state = ((uint)header[0] | ((uint)header[2] << 8)) + ((uint)previous << 3);
        ushort bits = 0;

        for (int i = 0; i < length; i++)
        {
            // One state step yields 16 bits: the low byte keys the even index, and the high byte
            // keys the odd index after it.
            if ((i & 1) == 0)
            {
                state = state * 214013u + 2531011u;
                bits = (ushort)(state >> 16);
            }
            byte keyByte = (byte)bits;
            bits >>= 8;
            byte current = (data[i]);
            data[i] = (byte)(current ^ seed ^ (previous + 3) ^ keyByte);
            previous = current;
        }
        return data;
    }
}
