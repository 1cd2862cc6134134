/// <summary>
/// Horizontal placement of text against its position: the position is the left edge, the centre
/// or the right edge of each line. The top and bottom names place text the same way as the
/// alignment they share a value with.
/// </summary>
public enum TextAlignment
{
    Left = 0,
    Center = 1,
    Right = 2,
    TopLeft = Left,
    BottomLeft = Left,
    TopCenter = Center
}
