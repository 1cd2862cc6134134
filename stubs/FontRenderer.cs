// Replacement for the native FontRenderer glyph rasteriser that FontAtlasBuilder calls
// (CreateFontRenderer, GetGlyphIndex, GetGlyphBitmap, DestroyFontRenderer). It hands the work on
// to StbTrueTypeSharp. Bitmaps are one byte per pixel, rows top to bottom; the y offset is the
// distance from the baseline up to the glyph's top edge.

using System;
using System.IO;
using System.Runtime.InteropServices;
using StbTrueTypeSharp;

public static unsafe class FontRenderer
{
    private sealed class Renderer
    {
        public GCHandle FontData;
        public StbTrueType.stbtt_fontinfo Info;
        public float Scale;
    }

    /// <summary>
    /// Opens a TrueType file for rasterising at the given pixel height. Returns IntPtr.Zero when
    /// the file is missing or is not a font. The metrics come back in pixels; the third is the
    /// distance from one baseline to the next, which the text drawing steps each line by.
    /// </summary>
    public static IntPtr CreateFontRenderer(string file, float size, out float ascent, out float descent, out float lineGap)
    {
        ascent = 0f;
        descent = 0f;
        lineGap = 0f;
        if (!File.Exists(file))
        {
            return IntPtr.Zero;
        }

        var renderer = new Renderer();
        renderer.FontData = GCHandle.Alloc(File.ReadAllBytes(file), GCHandleType.Pinned);
        renderer.Info = new StbTrueType.stbtt_fontinfo();
        byte* data = (byte*)renderer.FontData.AddrOfPinnedObject();
        int offset = StbTrueType.stbtt_GetFontOffsetForIndex(data, 0);
        if (offset < 0 || StbTrueType.stbtt_InitFont(renderer.Info, data, offset) == 0)
        {
            renderer.FontData.Free();
            return IntPtr.Zero;
        }

        renderer.Scale = StbTrueType.stbtt_ScaleForPixelHeight(renderer.Info, size);
        int fontAscent, fontDescent, fontLineGap;
        StbTrueType.stbtt_GetFontVMetrics(renderer.Info, &fontAscent, &fontDescent, &fontLineGap);
        ascent = fontAscent * renderer.Scale;
        descent = fontDescent * renderer.Scale;
        lineGap = (fontAscent - fontDescent + fontLineGap) * renderer.Scale;
        return GCHandle.ToIntPtr(GCHandle.Alloc(renderer));
    }

    /// <summary>
    /// Glyph index of a codepoint, or 0 when the font has no glyph for it.
    /// </summary>
    public static int GetGlyphIndex(IntPtr handle, int codepoint)
    {
        return StbTrueType.stbtt_FindGlyphIndex(Get(handle).Info, codepoint);
    }

    /// <summary>
    /// Measures a glyph and, when width * height fits in pixels, renders it there with a stride
    /// of width. The sizes are always reported, so the caller can tell when the buffer was too
    /// small.
    /// </summary>
    public static void GetGlyphBitmap(IntPtr handle, int glyphIndex, byte[] pixels, out int width, out int height, out int offsetX, out int offsetY, out float advanceX)
    {
        Renderer renderer = Get(handle);
        int x0, y0, x1, y1;
        StbTrueType.stbtt_GetGlyphBitmapBox(renderer.Info, glyphIndex, renderer.Scale, renderer.Scale, &x0, &y0, &x1, &y1);
        width = x1 - x0;
        height = y1 - y0;
        offsetX = x0;
        offsetY = -y0;

        int advanceWidth, leftSideBearing;
        StbTrueType.stbtt_GetGlyphHMetrics(renderer.Info, glyphIndex, &advanceWidth, &leftSideBearing);
        advanceX = advanceWidth * renderer.Scale;

        if (width > 0 && height > 0 && width * height <= pixels.Length)
        {
            fixed (byte* output = pixels)
            {
                StbTrueType.stbtt_MakeGlyphBitmap(renderer.Info, output, width, height, width, renderer.Scale, renderer.Scale, glyphIndex);
            }
        }
    }

    public static void DestroyFontRenderer(IntPtr handle)
    {
        GCHandle handleRef = GCHandle.FromIntPtr(handle);
        var renderer = (Renderer)handleRef.Target;
        renderer.Info.Dispose();
        renderer.FontData.Free();
        handleRef.Free();
    }

    private static Renderer Get(IntPtr handle)
    {
        return (Renderer)GCHandle.FromIntPtr(handle).Target;
    }
}
