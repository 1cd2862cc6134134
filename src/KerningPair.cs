/// <summary>
/// Two characters in drawing order, the key of a font's kerning table.
/// </summary>
public struct KerningPair
{
    public readonly char First;
    public readonly char Second;

    public KerningPair(char first, char second)
    {
        First = first;
        Second = second;
    }
}
