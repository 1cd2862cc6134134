// Replacement for the native LZ4 helpers that ImageArchive calls: fpy is the compress bound and
// fpw compresses one LZ4 block. It hands the work on to K4os.Compression.LZ4 and, like the native
// LZ4_compress_default, returns 0 when the output does not fit.

using K4os.Compression.LZ4;

public static unsafe class NativeCodec
{
    public static int fpy(int sourceLength)
    {
        return LZ4Codec.MaximumOutputSize(sourceLength);
    }

    public static int fpw(byte* source, byte* destination, int sourceLength, int destinationCapacity)
    {
        // An empty input is one block holding a single token with no literals, as the native
        // compressor writes it.
        if (sourceLength == 0 && destinationCapacity > 0)
        {
            destination[0] = 0;
            return 1;
        }
        int written = LZ4Codec.Encode(source, sourceLength, destination, destinationCapacity, LZ4Level.L00_FAST);
        return written > 0 ? written : 0;
    }
}
