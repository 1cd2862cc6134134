/// <summary>
/// Holds a compression header and four separate byte buffers.
/// </summary>
public sealed class PackedTextureData
{
    public Compression Header;
    public byte[] PrimaryBytes;
    public byte[] SecondaryBytes;
    public byte[] TertiaryBytes;
    public byte[] QuaternaryBytes;

    public PackedTextureData() { }
}
