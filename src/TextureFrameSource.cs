/// <summary>
/// One frame of a queued sprite animation: the art name on disk and the texture object that the
/// loader fills once the pixels are decoded.
/// </summary>
public sealed class TextureFrameSource
{
    public readonly string DiskName;
    public readonly Texture Texture;

    public TextureFrameSource(string diskName, Texture texture)
    {
        DiskName = diskName;
        Texture = texture;
    }
}
