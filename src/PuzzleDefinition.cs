/// <summary>
/// Holds one puzzle's id, texts, part palette, flags and signals. By default it has an empty
/// palette, is enabled, has no Signal, and holds one default signal.
/// </summary>
public sealed class PuzzleDefinition
{
    public PuzzleID Id;
    public string Name = string.Empty;
    public string Description = string.Empty;
    public string Hint = string.Empty;
    public PuzzlePartID[] Parts = new PuzzlePartID[0];
    public bool IsEnabled = true;
    public bool IsHidden;
    public bool IsRequired;
    public Maybe<PuzzleSignal> Signal = MaybeHelper.None;
    public PuzzleSignal[] Signals = new PuzzleSignal[]
    {
        new PuzzleSignal()
    };

    public PuzzleDefinition() { }
}
