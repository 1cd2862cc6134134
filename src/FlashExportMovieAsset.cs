/// <summary>
/// Frames hold arrays of bitmaps, each with a texture index, tint and transform.
/// </summary>
public class FlashExportBitmap
{
    public ushort TextureIndex;
    public Color Color;
    public Matrix4 Transform;
}

public class FlashExportFrame
{
    public FlashExportBitmap[] Bitmaps;    
}
