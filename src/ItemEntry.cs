/// <summary>
/// One loaded glyph atlas in the font cache, keyed by resolved file path, pixel size and whether
/// the extended code ranges were packed.
/// </summary>
public sealed class ItemEntry
{
    public string FileName;
    public float PixelSize;
    public bool Extended;
    public GlyphAtlas Data;
}
