using System;

/// <summary>
/// Colour with float channels, normally 0 to 1, in R, G, B, A order. Not premultiplied unless
/// WithPremultipliedAlpha was applied.
/// </summary>
public struct Color
{
    public float R;
    public float G;
    public float B;
    public float A;

    public static readonly Color White = new Color(1f, 1f, 1f, 1f);
    public static readonly Color Black = new Color(0f, 0f, 0f, 1f);
    public static readonly Color Transparent = new Color(0f, 0f, 0f, 0f);
    public static readonly Color Red = new Color(1f, 0f, 0f, 1f);
    public static readonly Color Green = new Color(0f, 1f, 0f, 1f);
    public static readonly Color Blue = new Color(0f, 0f, 1f, 1f);
    public static readonly Color Cyan = new Color(0f, 1f, 1f, 1f);
    public static readonly Color LightGray = Gray(192);
    public static readonly Color MediumGray = Gray(128);
    public static readonly Color DarkGray = Gray(64);

    public Color(float r, float g, float b, float a)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }

    /// <summary>
    /// Opaque grey with all three channels at level / 255.
    /// </summary>
    public static Color Gray(int level)
    {
        float v = level / 255f;
        return new Color(v, v, v, 1f);
    }

    /// <summary>
    /// Takes 0xRRGGBB, opaque; bits above 24 are dropped. For example, 0xFF8000 gives 1, 0.5, 0.
    /// </summary>
    public static Color FromHex(int rgb)
    {
        return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
    }

    public static Color FromHex(uint rgb) => FromHex((int)rgb);

    public Color WithAlpha(float alpha) => new Color(R, G, B, alpha);

    /// <summary>
    /// R, G and B multiplied by A; A itself is kept.
    /// </summary>
    public Color WithPremultipliedAlpha() => new Color(R * A, G * A, B * A, A);

    /// <summary>
    /// Each channel clamped to 0..1 and rounded to a byte, in the same R, G, B, A order.
    /// </summary>
    public PixelColor Packed() => new PixelColor(ToByte(R), ToByte(G), ToByte(B), ToByte(A));

    /// <summary>
    /// Per-channel linear blend; t is not clamped.
    /// </summary>
    public static Color Lerp(Color from, Color to, float t)
    {
        return new Color(
            from.R + (to.R - from.R) * t,
            from.G + (to.G - from.G) * t,
            from.B + (to.B - from.B) * t,
            from.A + (to.A - from.A) * t);
    }

    private static byte ToByte(float channel)
    {
        if (!(channel > 0f))
        {
            return 0;
        }
        if (channel >= 1f)
        {
            return 255;
        }
        return (byte)(channel * 255f + 0.5f);
    }

    /// <summary>
    /// Per-channel product, as a tint applied over another tint.
    /// </summary>
    public static Color operator *(Color a, Color b) => new Color(a.R * b.R, a.G * b.G, a.B * b.B, a.A * b.A);

    public static bool operator ==(Color a, Color b) => a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;

    public static bool operator !=(Color a, Color b) => !(a == b);

    public override int GetHashCode() => HashCode.Combine(R, G, B, A);
}
