/// <summary>
/// Holds a label, a description and an optional position, all publicly settable. Name just returns
/// Label, and ToString prints the three under the keys title, description and approximation.
/// </summary>
public sealed class NamedPosition {
    public string Label;
    public string Description;
    public Maybe<Vector2> Position;

    public string Name => Label;

    public NamedPosition() {
    }

    public NamedPosition(string title, string description, Maybe<Vector2> approximation) {
        Label = title;
        Description = description;
        Position = approximation;
    }

    private string ToStringPrivate() {
        return string.Format("{{ title: {0}, description: {1}, approximation: {2} }}", Label, Description, Position);
    }
    public override string ToString() {
        return ToStringPrivate();
    }
}
