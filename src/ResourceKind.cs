/// <summary>
/// Id of a PSD image resource block. 1032 (0x0408) holds the grid and guide settings.
/// </summary>
public enum ResourceKind : ushort
{
    GridAndGuides = 1032
}
