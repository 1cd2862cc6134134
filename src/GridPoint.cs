/*
 * Integer 2D point with a sequential 4-byte-packed layout, so X and Y lie in that order as two
 * ints; each operator works part by part and returns a new value.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct GridPoint
{
    public int X;
    public int Y;

    public static GridPoint Zero = new GridPoint(0, 0);

    public GridPoint(int x, int y)
    {
        X = x;
        Y = y;
    }

    public override string ToString()
    {
        return string.Format(ResourceStrings.DecodeString(604507193), X, Y);
    }

    /// <summary>
    /// Converts an Index2 and multiplies both parts, so (2, 3) with factor 4 gives (8, 12).
    /// </summary>
    public static GridPoint Scaled(Index2 index, int factor)
    {
        return factor * new GridPoint(index.X, index.Y);
    }

    public static GridPoint operator -(GridPoint point)
    {
        return new GridPoint(-point.X, -point.Y);
    }

    public static GridPoint operator +(GridPoint left, GridPoint right)
    {
        return new GridPoint(left.X + right.X, left.Y + right.Y);
    }

    public static GridPoint operator -(GridPoint left, GridPoint right)
    {
        return new GridPoint(left.X - right.X, left.Y - right.Y);
    }

    public static GridPoint operator *(int factor, GridPoint point) //Multiply
    {
        return new GridPoint(factor * point.X, factor * point.Y);
    }

    public static GridPoint operator *(GridPoint point, int factor) //Multiply
    {
        return new GridPoint(factor * point.X, factor * point.Y);
    }

    /// <summary>
    /// Integer division truncates toward zero, so (-3, 5) / 2 gives (-1, 2); a divisor of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public static GridPoint operator /(GridPoint point, int divisor) //Divide
    {
        return new GridPoint(point.X / divisor, point.Y / divisor);
    }
}
