/// <summary>
/// Abstract sound source that mixes into a raw short buffer at a volume, reports readiness and
/// playback position, and is released.
/// </summary>
public abstract class Renderer
{
    public abstract unsafe void MixInto(short* buffer, int count, float volume, bool first, bool last);

    public abstract bool IsReady();

    public abstract void SetElapsed(double elapsed);

    public abstract double GetPlaybackPosition();

    public abstract void Release();
}
