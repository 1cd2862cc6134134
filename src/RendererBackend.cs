/// <summary>
/// RenderBridge.SetBackend takes OpenGL for GlRenderer; any other value selects the native
/// Direct3D 11 renderer.
/// </summary>
public enum RendererBackend
{
    OpenGL = 0
}
