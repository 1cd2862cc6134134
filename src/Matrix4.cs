/*
 * Builds and combines 4x4 affine transforms for 2D drawing. Factories make translation, scale, Z
 * rotation and a screen-to-clip projection, the * operator chains them, and TransformPoint applies
 * the result to a point. TranslateRotateScale shows the composition order, with factories applied
 * right to left.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A 4x4 matrix stored row by row (M11, M12, ... M44). Points are column vectors, so a
/// translation sits in M14, M24 and M34, and in A * B the matrix B is applied first.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct Matrix4
{
    /// <summary>
    /// Sequential layout keeps these sixteen floats in row order, 64 bytes with no gaps, so the
    /// struct can be copied as one block.
    /// </summary>
    public float M11, M12, M13, M14;
    public float M21, M22, M23, M24;
    public float M31, M32, M33, M34;
    public float M41, M42, M43, M44;

    /// <summary>
    /// Arguments come row by row, the same way the factories below lay out their entries.
    /// </summary>
    public Matrix4(
        float m11, float m12, float m13, float m14,
        float m21, float m22, float m23, float m24,
        float m31, float m32, float m33, float m34,
        float m41, float m42, float m43, float m44)
    {
        M11 = m11; M12 = m12; M13 = m13; M14 = m14;
        M21 = m21; M22 = m22; M23 = m23; M24 = m24;
        M31 = m31; M32 = m32; M33 = m33; M34 = m34;
        M41 = m41; M42 = m42; M43 = m43; M44 = m44;
    }

    /// <summary>
    /// A scale of 1 gives ones on the diagonal and zeros elsewhere.
    /// </summary>
    public static Matrix4 Identity() => UniformScale(1f);

    public static Matrix4 Translation(Vector3 offset) => new Matrix4(
        1f, 0f, 0f, offset.X,
        0f, 1f, 0f, offset.Y,
        0f, 0f, 1f, offset.Z,
        0f, 0f, 0f, 1f);

    /// <summary>
    /// Passes 0 for z, so a 2D offset leaves depth unchanged.
    /// </summary>
    public static Matrix4 Translation(Vector2 offset) => Translation(offset.ToVector3(0f));

    public static Matrix4 Scale(Vector3 scale) => new Matrix4(
        scale.X, 0f, 0f, 0f,
        0f, scale.Y, 0f, 0f,
        0f, 0f, scale.Z, 0f,
        0f, 0f, 0f, 1f);

    public static Matrix4 UniformScale(float scale) => Scale(new Vector3(scale, scale, scale));

    /// <summary>
    /// Turns counter-clockwise about the Z axis by the angle in radians.
    /// </summary>
    public static Matrix4 RotationZ(float angle)
    {
        // With angle pi/2, cos is 0 and sin is 1, so TransformPoint sends (1, 0, 0) to (0, 1, 0).
        float cos = (float)Math.Cos(angle);
        float sin = (float)Math.Sin(angle);
        return new Matrix4(
            cos, -sin, 0f, 0f,
            sin, cos, 0f, 0f,
            0f, 0f, 1f, 0f,
            0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Scales first, then rotates, then translates.
    /// </summary>
    public static Matrix4 TranslateRotateScale(Vector2 translation, float angle, Vector2 scale) =>
        Translation(translation) * RotationZ(angle) * Scale(scale.ToVector3(1f));

    /// <summary>
    /// Maps the rectangle from (0, 0) to size onto clip space with y pointing up, so (0, 0) goes to
    /// (-1, -1). Upside down maps (0, 0) to (-1, 1) instead.
    /// </summary>
    public static Matrix4 ScreenProjection(Vector2 size, bool upsideDown)
    {
        // For a size of (1920, 1080), x = 1920 gives 2/1920 * 1920 - 1 = 1 and y = 1080 gives 1;
        // upside down, y = 1080 gives -2/1080 * 1080 + 1 = -1.
        float sy = upsideDown ? -2f / size.Y : 2f / size.Y;
        return new Matrix4(
            2f / size.X, 0f, 0f, -1f,
            0f, sy, 0f, upsideDown ? 1f : -1f,
            0f, 0f, 1f, 0f,
            0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Swaps rows and columns, so the translation moves from M14, M24 and M34 into the bottom row.
    /// </summary>
    public Matrix4 Transposed() => new Matrix4(
        M11, M21, M31, M41,
        M12, M22, M32, M42,
        M13, M23, M33, M43,
        M14, M24, M34, M44);

    /// <summary>
    /// Treats the point's w as 1 and ignores the bottom row, so no perspective divide happens.
    /// </summary>
    public Vector3 TransformPoint(Vector3 p) => new Vector3(
        M11 * p.X + M12 * p.Y + M13 * p.Z + M14,
        M21 * p.X + M22 * p.Y + M23 * p.Z + M24,
        M31 * p.X + M32 * p.Y + M33 * p.Z + M34);

    /// <summary>
    /// Entry (i, j) is row i of a dotted with column j of b; products do not commute, so swapping a
    /// and b changes the result in general.
    /// </summary>
    public static Matrix4 operator *(Matrix4 a, Matrix4 b) => new Matrix4(
        a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41,
        a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42,
        a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43,
        a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44,
        a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41,
        a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42,
        a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43,
        a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44,
        a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41,
        a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42,
        a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43,
        a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44,
        a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41,
        a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42,
        a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43,
        a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44);

    /// <summary>
    /// Compares floats exactly, so tiny rounding differences make matrices unequal, and any NaN
    /// entry makes a matrix unequal even to itself.
    /// </summary>
    public static bool operator ==(Matrix4 a, Matrix4 b) =>
        a.M11 == b.M11 && a.M12 == b.M12 && a.M13 == b.M13 && a.M14 == b.M14 &&
        a.M21 == b.M21 && a.M22 == b.M22 && a.M23 == b.M23 && a.M24 == b.M24 &&
        a.M31 == b.M31 && a.M32 == b.M32 && a.M33 == b.M33 && a.M34 == b.M34 &&
        a.M41 == b.M41 && a.M42 == b.M42 && a.M43 == b.M43 && a.M44 == b.M44;

    public static bool operator !=(Matrix4 a, Matrix4 b) => !(a == b);
}
