/// <summary>
/// Something SpriteBatch can draw into: a window or a render target. The clears that
/// SpriteBatch.ClearTarget queues call SetTint, BeginFrame and EndFrame in that order, for the
/// colour, depth and stencil buffers.
/// </summary>
public interface IRenderable
{
    /// <summary>
    /// True for a window. A render target answers false, and is then drawn upside down on the
    /// alternate backend.
    /// </summary>
    bool WantsSync();

    /// <summary>
    /// The logical size that drawing coordinates cover.
    /// </summary>
    Vector2 GetSize();

    /// <summary>
    /// The size in pixels.
    /// </summary>
    Index2 SizeAsIndexFloored();

    void Activate();

    void SetTint(Color color);

    void BeginFrame();

    void EndFrame();
}
