/// <summary>
/// Integer rectangle from Start (inclusive) to End (exclusive).
/// </summary>
public struct Range2
{
    public Index2 Start;
    public Index2 End;

    public Range2(Index2 start, Index2 end)
    {
        Start = start;
        End = end;
    }

    /// <summary>
    /// Size is End minus Start on each axis, so Start (2,3) and End (5,7) give a size of (3,4).
    /// </summary>
    public Index2 Size => new Index2(End.X - Start.X, End.Y - Start.Y);

    /// <summary>
    /// End is found by adding size to start, and it stays exclusive.
    /// </summary>
    public static Range2 WithSize(Index2 start, Index2 size) => new Range2(start, start + size);

    public static Range2 WithSize(int x, int y, int width, int height) => WithSize(new Index2(x, y), new Index2(width, height));
}
