/// <summary>
/// One tile of an animation frame: where it is read from on the atlas and where it is drawn,
/// both in pixels.
/// </summary>
public struct AnimationPatch
{
    public ushort SrcX;
    public ushort SrcY;
    public ushort DestX;
    public ushort DestY;
}
