/// <summary>
/// Direction byte of a PSD guide: 0 is a vertical guide (an x position), 1 a horizontal one (a y
/// position).
/// </summary>
public enum GuideOrientation : byte
{
    Vertical = 0,
    Horizontal = 1
}
