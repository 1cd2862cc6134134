public enum RequestKind
{
    /// <summary>
    /// A span of an animation's frames.
    /// </summary>
    Range = 0,
    /// <summary>
    /// The animation as a whole.
    /// </summary>
    Reference = 1,
    /// <summary>
    /// A single texture.
    /// </summary>
    Texture = 2
}
