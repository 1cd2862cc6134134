/// <summary>
/// Picks a point of a Bounds2 for GetEdgePosition, which handles only BottomRight.
/// </summary>
public enum Anchor
{
    BottomRight,
}
