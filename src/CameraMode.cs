/// <summary>
/// Which art resolution is in use: Default reads the full-size image archives, ZoomedOut the
/// downsampled ones that go with half-size render targets. Zoomed names the same downsampled
/// mode, in which sprites are kept on even coordinates so they land on whole pixels.
/// </summary>
public enum CameraMode
{
    Default = 0,
    ZoomedOut = 1,
    Zoomed = ZoomedOut
}
