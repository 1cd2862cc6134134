/// <summary>
/// Section divider type from a PSD layer's "lsct" block: 0 a normal layer, 1 or 2 an open or
/// closed group, 3 the hidden divider that closes a group.
/// </summary>
public enum LayerType
{
}
