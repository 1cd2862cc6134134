/// <summary>
/// Pairs a read-only flag with a label; IsValid just returns Enabled.
/// </summary>
public sealed class LabeledFlag {
    public readonly bool Enabled;
    public readonly string Label;

    public bool IsValid => Enabled;

    public LabeledFlag(bool enabled, string label) {
        Enabled = enabled;
        Label = label;
    }
}
