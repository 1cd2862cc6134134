/*
 * Holds a font's three style atlases, its line spacing, optional kerning pairs and a fallback
 * font. It also works out one box large enough for every printable ASCII glyph of the regular
 * atlas. The one-atlas constructor uses the same atlas for regular, bold and italic.
 */
using System;
using System.Collections.Generic;

public sealed class FontBounds
{
    public readonly FontBounds Fallback;
    public readonly float LineSpacing;
    public readonly Dictionary<KerningPair, float> KerningPairs;
    public readonly Vector2 Origin;
    public readonly Vector2 Extent;
    public Vector2 CharSize => Extent;

    public FontBounds(GlyphAtlas atlas, float lineSpacing)
        : this(atlas, atlas, atlas, lineSpacing, null) { }

    public readonly Dictionary<FontStyle, GlyphAtlas> Sources = new Dictionary<FontStyle, GlyphAtlas>();
    public Dictionary<FontStyle, GlyphAtlas> Atlases => Sources;

    public FontBounds(GlyphAtlas regular, GlyphAtlas bold, GlyphAtlas italic, float lineSpacing, FontBounds fallback = null, Dictionary<KerningPair, float> kerningPairs = null)
    {
        Sources[FontStyle.Regular] = regular;
        Sources[FontStyle.Bold] = bold;
        Sources[FontStyle.Italic] = italic;
        Fallback = fallback;
        LineSpacing = lineSpacing;
        KerningPairs = kerningPairs;
        Origin.X = float.MinValue;
        Origin.Y = float.MinValue;
        float maxRight = float.MinValue;
        float maxBottom = float.MinValue;
        // For example, a glyph with OffsetX -2 and Width 10 gives Origin.X 2 and maxRight 8, so
        // Extent.X is 10 if no other glyph reaches further.
        for (char ch = ' '; ch < '\u007f'; ch++)
        {
            FontGlyphInfo glyph = regular.GetGlyph(ch);
            Origin.X = Math.Max(Origin.X, -glyph.OffsetX);
            Origin.Y = Math.Max(Origin.Y, -glyph.OffsetY);
            maxRight = Math.Max(maxRight, glyph.OffsetX + glyph.Width);
            maxBottom = Math.Max(maxBottom, glyph.OffsetY + glyph.Height);
        }
        Extent = Origin + new Vector2(maxRight, maxBottom);
    }

    public static List<ItemEntry> GetEntries() => GameLogic.Instance.ItemEntries;
}
