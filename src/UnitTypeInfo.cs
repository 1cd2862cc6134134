/// <summary>
/// Name, source text, icon and scale (default 1); prints as Name.
/// </summary>
public sealed class UnitTypeInfo {
    public string Name;
    public LocalizedString Source;
    public Texture Icon;
    public float Scale = 1f;

    public override string ToString() {
        return Name;
    }
}
