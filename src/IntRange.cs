/// <summary>
/// Immutable half-open integer range [Start, End): Contains includes Start but excludes End, so
/// FromStartLength(3, 2) covers 3 and 4 and Length() gives 2.
/// </summary>
public struct IntRange
{
  public readonly int Start;
  public readonly int End;

  public IntRange(int start, int end)
  {
    Start = start;
    End = end;
  }

  public static readonly IntRange Empty = new IntRange(0, 0);

  public int Length() => End - Start;

  public static IntRange FromStartLength(int start, int length) => new IntRange(start, start + length);

  public bool Contains(int value) => value >= Start && value < End;

  public override string ToString() => string.Format(ResourceStrings.DecodeString(604507529), Start, End);
}
