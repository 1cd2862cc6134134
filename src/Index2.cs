/*
 * Integer pair compared part by part. The hash combines the same two parts, so values that are
 * equal under == hash alike.
 */
using System;

public struct Index2 : IEquatable<Index2>
{
    public int X;
    public int Y;

    public static readonly Index2 Zero = new Index2(0, 0);

    public Index2(int x, int y)
    {
        X = x;
        Y = y;
    }

    public Vector2 ToVector2() => new Vector2(X, Y);

    public static Index2 operator +(Index2 a, Index2 b) => new Index2(a.X + b.X, a.Y + b.Y);

    /// <summary>
    /// Divides each part with truncation toward zero, so (7, -7) / 2 gives (3, -3).
    /// </summary>
    public static Index2 operator /(Index2 a, int b) => new Index2(a.X / b, a.Y / b);

    public static bool operator ==(Index2 a, Index2 b) => a.X == b.X && a.Y == b.Y;

    public static bool operator !=(Index2 a, Index2 b) => !(a == b);

    public bool Equals(Index2 other) => this == other;

    public override int GetHashCode() => HashCode.Combine(X, Y);
}
