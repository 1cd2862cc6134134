/// <summary>
/// An abstract maker of a Renderer that carries the label passed to its constructor.
/// </summary>
public abstract class BaseFactory
{
    public readonly string Label = ResourceStrings.DecodeString(604557969);

    public BaseFactory(string label)
    {
        Label = label;
    }

    public abstract Renderer Create();
}
