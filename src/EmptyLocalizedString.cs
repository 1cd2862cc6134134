/// <summary>
/// A LocalizedString whose current and English texts are both empty.
/// </summary>
public sealed class EmptyLocalizedString : LocalizedString
{
    public EmptyLocalizedString() { }

    public override string GetCurrentText() => string.Empty;

    public override string GetEnglishText() => string.Empty;
}
