using System;

/// <summary>
/// An axis-aligned rectangle from Min to Max. Y points up: Bottom is Min.Y and Top is Max.Y.
/// </summary>
public struct Bounds2
{
    public Vector2 Min;
    public Vector2 Max;

    /// <summary>
    /// Holds nothing: Min is +infinity and Max is -infinity, so a union with it gives the other side.
    /// </summary>
    public static readonly Bounds2 Undefined = new Bounds2
    {
        Min = new Vector2(float.PositiveInfinity, float.PositiveInfinity),
        Max = new Vector2(float.NegativeInfinity, float.NegativeInfinity),
    };

    public static Bounds2 WithCorners(Vector2 min, Vector2 max) => new Bounds2 { Min = min, Max = max };

    public static Bounds2 WithCorners(float minX, float minY, float maxX, float maxY) => WithCorners(new Vector2(minX, minY), new Vector2(maxX, maxY));

    public static Bounds2 WithSize(Vector2 min, Vector2 size) => WithCorners(min, min + size);

    public static Bounds2 WithSize(float x, float y, float width, float height) => WithSize(new Vector2(x, y), new Vector2(width, height));

    public float Left => Min.X;

    public float Right => Max.X;

    public float Bottom => Min.Y;

    public float Top => Max.Y;

    public float Width => Max.X - Min.X;

    public float Height => Max.Y - Min.Y;

    public Vector2 Size => Max - Min;

    public Vector2 Center => (Min + Max) / 2f;

    public Vector2 BottomLeft => Min;

    public Vector2 BottomRight => new Vector2(Max.X, Min.Y);

    public Vector2 TopLeft => new Vector2(Min.X, Max.Y);

    public Vector2 TopRight => Max;

    public Vector2 LeftCenter => new Vector2(Min.X, Center.Y);

    public Vector2 GetEdgePosition(Anchor anchor)
    {
        switch (anchor)
        {
            case Anchor.BottomRight: return BottomRight;
            default: throw new ArgumentOutOfRangeException(nameof(anchor));
        }
    }

    /// <summary>
    /// Min is inclusive and Max exclusive.
    /// </summary>
    public bool Contains(Vector2 point) => point.X >= Min.X && point.X < Max.X && point.Y >= Min.Y && point.Y < Max.Y;

    public bool Overlaps(Bounds2 other) => Min.X < other.Max.X && other.Min.X < Max.X && Min.Y < other.Max.Y && other.Min.Y < Max.Y;

    public Bounds2 Translated(Vector2 offset) => WithCorners(Min + offset, Max + offset);

    public Bounds2 Expanded(float left, float right, float bottom, float top) => WithCorners(Min.X - left, Min.Y - bottom, Max.X + right, Max.Y + top);

    public Bounds2 Expanded(float x, float y) => Expanded(x, x, y, y);

    public Bounds2 Expanded(Vector2 amount) => Expanded(amount.X, amount.Y);

    public Bounds2 UnionedWith(Bounds2 other) => WithCorners(
        Math.Min(Min.X, other.Min.X), Math.Min(Min.Y, other.Min.Y),
        Math.Max(Max.X, other.Max.X), Math.Max(Max.Y, other.Max.Y));

    public Bounds2 UnionedWith(Vector2 point) => WithCorners(
        Math.Min(Min.X, point.X), Math.Min(Min.Y, point.Y),
        Math.Max(Max.X, point.X), Math.Max(Max.Y, point.Y));

    /// <summary>
    /// A region of the given size with the same centre.
    /// </summary>
    public Bounds2 GetCenteredSubregion(float width, float height)
    {
        Vector2 size = new Vector2(width, height);
        return WithSize(Center - size / 2f, size);
    }
}
