/// <summary>
/// Section divider type from a PSD layer's "lsct" block: a normal layer, an open or closed group,
/// or the hidden divider that closes a group.
/// </summary>
public enum LayerType
{
    Layer = 0,
    OpenFolder = 1,
    ClosedFolder = 2,
    SectionDivider = 3
}
