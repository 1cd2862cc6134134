/// <summary>
/// Factory whose Create always returns one shared static NullAudioSink; the base constructor gets a
/// decoded resource string.
/// </summary>
public sealed class DefaultScreen : BaseFactory
{
    private static NullAudioSink sink = new NullAudioSink();

    public DefaultScreen() : base(ResourceStrings.DecodeString(604558241))
    {
    }

    public override Renderer Create()
    {
        return sink;
    }
}
