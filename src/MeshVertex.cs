using System.Runtime.InteropServices;

/// <summary>
/// One vertex as both backends read it: position, normal, two texture coordinates and a packed
/// RGBA colour, 44 bytes with no padding. The second texture coordinate carries values for the
/// shader, such as (-1, 0) for solid rectangles and (1, 0) for glyphs.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct MeshVertex
{
    public Vector3 Position;
    public Vector3 Normal;
    public Vector2 TexCoord0;
    public Vector2 TexCoord1;
    public PixelColor Color;

    public MeshVertex(Vector3 position, Vector3 normal, Vector2 texCoord0, Vector2 texCoord1, PixelColor color)
    {
        Position = position;
        Normal = normal;
        TexCoord0 = texCoord0;
        TexCoord1 = texCoord1;
        Color = color;
    }
}
