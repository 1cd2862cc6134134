using System;

/// <summary>
/// One texture on the active render backend and what is known about its image. Size is the
/// logical size that drawing and layout use; ImageSizeInPixels is the size of the pixels actually
/// uploaded, which is half of it for downsampled art. BackendTextureObject is zero until the
/// pixels have been uploaded.
/// </summary>
public sealed class Texture
{
    public Vector2 Size;
    public Index2 ImageSizeInPixels;
    public IntPtr BackendTextureObject;
    public PixelFormat ImageType;
    /// <summary>
    /// Where the image is drawn from, relative to the 1024 by 1024 frame its art was cut from.
    /// </summary>
    public Vector2 DrawingOrigin;
    public Vector2 CollisionCenterPixels;
    /// <summary>
    /// The inner rectangle, in texture pixels, that nine-patch drawing stretches.
    /// </summary>
    public Range2 CullingInPixels;
    public int AnimationSpeed;
    public Maybe<string> DiskFilename;
    public bool IsAdditivelyBlended;
    /// <summary>
    /// Only writable textures accept pixel updates and serve as copy sources.
    /// </summary>
    public bool writable;
    /// <summary>
    /// Set on the colour texture of a render target.
    /// </summary>
    public bool nonResidentWindow;

    public float GetWidth()
    {
        return Size.X;
    }

    public float GetHeight()
    {
        return Size.Y;
    }
}
