/// <summary>
/// Pairs a Name with its Frames array; both stay null until assigned.
/// </summary>
public sealed class SpriteAnimation
{
    public string Name;
    public TextureFrameSource[] Frames;

    public SpriteAnimation()
    {
    }
}
