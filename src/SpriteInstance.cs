/// <summary>
/// Volume and FadeGain start at 1, while FadeRate starts at 0. Each instance creates its own
/// silent Source until the queue gives it one.
/// </summary>
public sealed class SpriteInstance
{
    public uint Id;

    public SoundOptions Category;

    public Renderer Source = AudioEngine.SilentSource.Create();
    public float Volume = 1f;
    public bool IsLooping;
    public float FadeGain = 1f;
    public float FadeRate;
    public float Delay;
    public bool SwapsChannels;

    public SpriteInstance()
    {
    }
}
