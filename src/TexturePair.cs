/// <summary>
/// Holds two textures together with a name for each, set once through the constructor; the fields
/// stay public and writable afterwards.
/// </summary>
public sealed class TexturePair {
    public Texture Primary;
    public Texture Secondary;
    public string PrimaryName;
    public string SecondaryName;

    public TexturePair(Texture primary, Texture secondary, string primaryName, string secondaryName)
    {
        this.Primary = primary;
        this.Secondary = secondary;
        this.PrimaryName = primaryName;
        this.SecondaryName = secondaryName;
    }
}
