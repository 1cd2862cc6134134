/*
 * A 2D float vector with componentwise arithmetic, lengths, distances, rotation and several kinds
 * of rounding. As a mutable struct, it is copied on assignment.
 */
using System;

public struct Vector2
{
    public float X;
    public float Y;

    public static readonly Vector2 Zero = new Vector2(0f, 0f);

    public Vector2(float x, float y)
    {
        X = x;
        Y = y;
    }

    public float Length() => (float)Math.Sqrt(X * X + Y * Y);

    public float LengthSquared() => X * X + Y * Y;

    public static float Dot(Vector2 a, Vector2 b) => a.X * b.X + a.Y * b.Y;

    public static float Distance(Vector2 a, Vector2 b) => (a - b).Length();

    /// <summary>
    /// Skips the square root; compare the result against a squared radius.
    /// </summary>
    public static float DistanceSquared(Vector2 a, Vector2 b) => (a - b).LengthSquared();

    /// <summary>
    /// Turns counter-clockwise by the angle in radians (y points up).
    /// </summary>
    public Vector2 Rotated(float angle)
    {
        float cos = (float)Math.Cos(angle);
        float sin = (float)Math.Sin(angle);
        // This is the standard rotation matrix: (1, 0) turned by π/2 gives about (0, 1).
        return new Vector2(X * cos - Y * sin, X * sin + Y * cos);
    }

    /// <summary>
    /// A zero vector has length 0, so this divides 0 by 0 and yields NaN components; ScaledToLength
    /// does the same.
    /// </summary>
    public Vector2 Normalized() => this / Length();

    public Vector2 ScaledToLength(float length) => this * (length / Length());

    public Vector2 Translated(float x, float y) => new Vector2(X + x, Y + y);

    /// <summary>
    /// Distance from the infinite line through start along direction.
    /// </summary>
    public float DistanceFromLine(Vector2 start, Vector2 direction)
    {
        Vector2 offset = this - start;
        // The cross product's magnitude divided by the direction's length. Example: point (0, 2),
        // start (0, 0) and direction (3, 0) give |0·0 − 2·3| / 3 = 2.
        return Math.Abs(offset.X * direction.Y - offset.Y * direction.X) / direction.Length();
    }

    public Vector2 Rounded() => new Vector2((float)Math.Round(X), (float)Math.Round(Y));

    /// <summary>
    /// Rounds each component to the nearest even whole number.
    /// </summary>
    public Vector2 RoundedToEven() => new Vector2(Utility.RoundToEven(X), Utility.RoundToEven(Y));

    public Vector2 Floored() => new Vector2((float)Math.Floor(X), (float)Math.Floor(Y));

    /// <summary>
    /// Floors before the cast, so −0.5 gives −1 where a plain cast would give 0.
    /// </summary>
    public Index2 FlooredToInt() => new Index2((int)Math.Floor(X), (int)Math.Floor(Y));

    public Vector3 ToVector3(float z) => new Vector3(X, Y, z);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);

    public static Vector2 operator -(Vector2 a) => new Vector2(-a.X, -a.Y);

    /// <summary>
    /// Multiplies per component; this is not a dot product.
    /// </summary>
    public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.X * b.X, a.Y * b.Y);

    public static Vector2 operator *(Vector2 a, float b) => new Vector2(a.X * b, a.Y * b);

    public static Vector2 operator *(float a, Vector2 b) => new Vector2(a * b.X, a * b.Y);

    public static Vector2 operator /(Vector2 a, Vector2 b) => new Vector2(a.X / b.X, a.Y / b.Y);

    public static Vector2 operator /(Vector2 a, float b) => new Vector2(a.X / b, a.Y / b);
}
