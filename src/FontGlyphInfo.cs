/// <summary>
/// Where one glyph sits in its atlas page and how it is placed, in pixels. The font cache stores
/// these fields in declaration order.
/// </summary>
public struct FontGlyphInfo
{
    /// <summary>
    /// The atlas page that holds the glyph.
    /// </summary>
    public int TextureIndex;
    public float X;
    public float Y;
    public float Width;
    public float Height;
    /// <summary>
    /// From the pen position to the glyph's left edge.
    /// </summary>
    public float OffsetX;
    /// <summary>
    /// From the pen position to the glyph's bottom edge.
    /// </summary>
    public float OffsetY;
    /// <summary>
    /// How far the pen moves after the glyph.
    /// </summary>
    public float AdvanceX;
}
