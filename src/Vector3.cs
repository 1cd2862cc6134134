/*
 * A 3D float vector with an XY projection, a right-handed cross product, distance, and flooring of
 * X and Y to even numbers.
 */
using System;

public struct Vector3
{
    public float X;
    public float Y;
    public float Z;

    public static readonly Vector3 Zero = new Vector3(0f, 0f, 0f);

    public Vector3(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public Vector2 XY => new Vector2(X, Y);

    /// <summary>
    /// Floors X and Y to even whole numbers; Z is kept.
    /// </summary>
    public Vector3 FlooredToEven() => new Vector3(2f * (float)Math.Floor(X / 2f), 2f * (float)Math.Floor(Y / 2f), Z);

    /// <summary>
    /// Right-handed: Cross((1,0,0), (0,1,0)) gives (0,0,1).
    /// </summary>
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        // Example: (3, 4, 0) against the origin gives 5.
        return (float)Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
}
