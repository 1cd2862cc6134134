/// <summary>
/// Pairs a unit id with a 2D offset vector.
/// </summary>
public sealed class Placement
{
    public UnitID UnitId;

    public Vector2 Offset;
}
