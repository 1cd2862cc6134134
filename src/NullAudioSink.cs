/// <summary>
/// A Renderer that does nothing: mixing writes no samples, it never reports ready, and its playback
/// position stays 0.
/// </summary>
public sealed class NullAudioSink : Renderer{
    public NullAudioSink(){
    }
    public override unsafe void MixInto(short* samples, int count, float volume, bool loop, bool stereo){
    }
    public override bool IsReady(){
        return false;
    }
    public override void SetElapsed(double seconds){
    }
    public override double GetPlaybackPosition(){
        return 0;
    }
    public override void Release(){
    }
}
