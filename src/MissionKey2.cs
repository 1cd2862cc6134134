/*
 * Equality and hash use only Mission, so keys that differ only in IsBonus or IsHidden count as the
 * same key in sets and dictionaries.
 */
#nullable disable
public sealed class MissionKey2 : EntityBase
{
  public readonly MissionID Mission;
  public readonly bool IsBonus;
  public readonly bool IsHidden;

  public MissionKey2(MissionID a, bool b, bool c)
  {
    this.Mission = a;
    this.IsBonus = b;
    this.IsHidden = c;
  }

  public override bool Equals(object a)
  {
    return a is MissionKey2 other && other.Mission == this.Mission;
  }

  public override int GetHashCode() => this.Mission.GetHashCode();
}
