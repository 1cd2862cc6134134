/*
 * Pairs a UnitType with a count. The implicit conversion lets a KeyValuePair<UnitType, int>, such
 * as a dictionary entry, be used wherever a UnitCount is expected.
 */
#nullable disable
public sealed class UnitCount
{
  public UnitType Unit;
  public int Count;

  public UnitCount()
  {
  }

  public UnitCount(UnitType a, int b)
  {
    this.Unit = a;
    this.Count = b;
  }

  public static implicit operator UnitCount(System.Collections.Generic.KeyValuePair<UnitType, int> a)
  {
    return new UnitCount(a.Key, a.Value);
  }

  private string Describe()
  {
    return string.Format(ResourceStrings.DecodeString(605416488), this.Unit, this.Count);
  }

  public override string ToString() => this.Describe();
}
