/// <summary>
/// The SpriteBatch state that queued geometry is drawn with. Each queued operation keeps its own
/// Copy, so later changes do not reach it.
/// </summary>
public sealed class DrawConfig
{
    public IRenderable Target;
    public SaveFileInfo Shader;
    public Matrix4 ProjectionMatrix;
    public Matrix4 ViewMatrix;
    public Matrix4 ModelMatrix;
    public Bounds2 PerFrameBounds;
    public Texture[] Textures;
    public BlendMode[] Samplers;
    /// <summary>
    /// While false, queued geometry and clears are dropped.
    /// </summary>
    public bool EnableDrawing;
    public bool EnableEvenCoordinateRounding;
    /// <summary>
    /// The second texture coordinate that textured quads get.
    /// </summary>
    public Vector2 TexCoord1;

    /// <summary>
    /// The texture and sampler arrays are copied too, since SpriteBatch changes their slots in
    /// place.
    /// </summary>
    public DrawConfig Copy()
    {
        DrawConfig copy = (DrawConfig)MemberwiseClone();
        copy.Textures = (Texture[])Textures?.Clone();
        copy.Samplers = (BlendMode[])Samplers?.Clone();
        return copy;
    }
}
