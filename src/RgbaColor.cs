/// <summary>
/// Four float channels. FromBytes divides each byte by 255, so 255 gives 1 and 51 gives 0.2. Lerp
/// blends channel by channel with (1 - amount) * from + amount * to: amount 0 gives from, 1 gives
/// to, and amounts outside 0 to 1 are not clamped, so they extrapolate.
/// </summary>
public struct RgbaColor
{
    public float Red;
    public float Green;
    public float Blue;
    public float Alpha;

    public RgbaColor(float red, float green, float blue, float alpha)
    {
        Red = red;
        Green = green;
        Blue = blue;
        Alpha = alpha;
    }

    public static RgbaColor FromBytes(byte red, byte green, byte blue, byte alpha) //FromBytes
    {
        RgbaColor color;
        color.Red = red / 255f;
        color.Green = green / 255f;
        color.Blue = blue / 255f;
        color.Alpha = alpha / 255f;
        return color;
    }

    public static RgbaColor Lerp(RgbaColor from, RgbaColor to, float amount)
    {
        return new RgbaColor(InterpolateComponent(from.Red, to.Red, amount), InterpolateComponent(from.Green, to.Green, amount), InterpolateComponent(from.Blue, to.Blue, amount), InterpolateComponent(from.Alpha, to.Alpha, amount));
    }

    public static float InterpolateComponent(float from, float to, float amount)
    {
        return (1f - amount) * from + amount * to;
    }
}
