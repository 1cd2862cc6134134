using System;

/// <summary>
/// A render backend as RenderBridge drives it: GlRenderer for OpenGL 3.3 through SDL, or
/// NativeRendererBridge for the native Direct3D 11 library. Handles are backend objects carried
/// as IntPtr.
/// </summary>
public interface IRenderer
{
    /// <summary>
    /// Runs once, before the window's render context exists.
    /// </summary>
    void InitializeRenderer(bool debugMode);

    /// <summary>
    /// Prepares the SDL window for drawing and returns the handle that the window's later calls
    /// take as its render handle.
    /// </summary>
    IntPtr CreateWindowHandle(IntPtr window, int width, int height);

    /// <summary>
    /// Rebuilds the shader when its source is newer than shader.Timestamp, and says whether it
    /// looked at a newer source.
    /// </summary>
    bool ReloadShaderIfChanged(SaveFileInfo shader);

    void DestroyShader(IntPtr shader);

    IntPtr CreateTexture(PixelFormat format, byte[] data, uint width, uint height);

    /// <summary>
    /// An RGBA texture whose pixels can be replaced later.
    /// </summary>
    IntPtr CreateDynamicTexture(uint width, uint height);

    void SetTextureData(IntPtr texture, uint x, uint y, uint width, uint height, byte[] data);

    /// <summary>
    /// Reads all of level 0 as RGBA bytes into data.
    /// </summary>
    void GetTextureData(IntPtr texture, byte[] data);

    /// <summary>
    /// Copies the pixels of one texture into another of the same size.
    /// </summary>
    void CopyTextureData(IntPtr texture, IntPtr destination);

    void DestroyTexture(IntPtr texture);

    void CreateMesh(MeshVertex[] vertices, uint numVertices, ushort[] indexes, uint numIndexes, out IntPtr meshHandle, out IntPtr vertexBuffer, out IntPtr indexBuffer);

    void CreateDynamicMesh(uint maxVertices, uint maxIndices, out IntPtr meshHandle, out IntPtr vertexBuffer, out IntPtr indexBuffer);

    void SetMeshData(IntPtr meshHandle, IntPtr vertexBuffer, MeshVertex[] vertices, int numVertices, ushort[] indices, int numIndices);

    /// <summary>
    /// Returns the render target and gives its colour texture in textureHandle.
    /// </summary>
    IntPtr CreateRenderTarget(uint width, uint height, bool enableAntialiasing, out IntPtr textureHandle);

    void DestroyRenderTarget(IntPtr handle);

    void ClearWindow(IntPtr window, Color color);

    void ClearRenderTarget(IntPtr renderTarget, Color color);

    void ClearDepthBuffer(IntPtr renderTarget);

    void ClearStencilBuffer(IntPtr renderTarget);

    /// <summary>
    /// Draws into the window from now on, over a viewport of the given width and height.
    /// </summary>
    void SetRenderTargetToWindow(IntPtr window, float width, float height);

    void SetRenderTarget(IntPtr renderTarget, float width, float height);

    void SetBackfaceCullingMode(bool enabled);

    void SetDepthStencilMode(BlendMode2 mode);

    void SetShader(IntPtr shader);

    /// <summary>
    /// One handle per texture slot, RenderBridge.TextureSlotCount in all.
    /// </summary>
    void SetTextures(IntPtr[] textureHandles);

    void SetSamplers(BlendMode[] samplers);

    void SetPerFrameConstants(float time, PackedFloat4 frameState);

    void SetPerCameraConstants(ref Matrix4 worldToCameraMatrix, ref Matrix4 cameraToClipMatrix);

    void SetPerMeshConstants(ref Matrix4 meshToWorldMatrix, Color materialColor);

    void SetMesh(IntPtr mesh, IntPtr meshHandle, IntPtr vertexBuffer);

    /// <summary>
    /// Draws a count of 16-bit indices starting at an index, with baseVertex added to each.
    /// </summary>
    void DrawSubmesh(uint indexCount, uint startIndex, int baseVertex);

    void Present(IntPtr window, IntPtr renderHandle, int vsyncInterval);

    void OnWindowResize(IntPtr window, int width, int height);

    void SetTextureDebugName(IntPtr texture, string name);

    void InsertDebugMarker(string name);

    void BeginDebugRegion(string name);

    void EndDebugRegion();
}
