/// <summary>
/// Rotation in quarter turns; the value times 90 gives degrees.
/// </summary>
public enum QuarterRotations
{
    None = 0,
    Rotate90 = 1,
    Rotate180 = 2,
    Rotate270 = 3,
}
