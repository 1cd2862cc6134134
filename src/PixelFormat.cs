/// <summary>
/// Pixel layout of an image or texture: one byte per pixel (R) or four bytes in R, G, B, A order
/// (RGBA). The value is written as an int into image archives, so the numbers must not change.
/// </summary>
public enum PixelFormat
{
    R = 0,
    RGBA = 1
}
