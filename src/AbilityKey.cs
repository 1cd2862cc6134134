/*
 * Value key made of a UnitAbility and two flags, IsQueued and IsForced. Equals, both operators and
 * GetHashCode all use the same three fields, so equal keys hash alike in dictionaries and sets.
 */
using System;

#nullable disable
public sealed class AbilityKey : IEquatable<AbilityKey>
{
  public UnitAbility Ability;
  public bool IsQueued;
  public bool IsForced;

  public AbilityKey()
  {
  }

  public AbilityKey(UnitAbility a, bool b, bool c)
  {
    this.Ability = a;
    this.IsQueued = b;
    this.IsForced = c;
  }

  private string Describe()
  {
    return string.Format(ResourceStrings.DecodeString(604558501), this.Ability, this.IsQueued, this.IsForced);
  }

  public override string ToString() => this.Describe();

  public override int GetHashCode()
  {
    // Starts from 391 and multiplies by 23 between fields, so true/false and false/true for the
    // two flags give different hashes.
    return ((391 + this.Ability.GetHashCode()) * 23 + this.IsQueued.GetHashCode()) * 23 + this.IsForced.GetHashCode();
  }

  public override bool Equals(object a) => a is AbilityKey a1 && this.Equals(a1);

  public bool Equals(AbilityKey a)
  {
    if ((object) a == null)
      return false;
    if (this.Ability != a.Ability || this.IsQueued != a.IsQueued || this.IsForced != a.IsForced)
      return false;
    return true;
  }

  /// <summary>
  /// The object casts avoid calling this operator again. Two nulls are equal, and exactly one null
  /// is unequal.
  /// </summary>
  public static bool operator ==(AbilityKey a, AbilityKey b) => (object) a == null ? (object) b == null : a.Equals(b);

  public static bool operator !=(AbilityKey a, AbilityKey b) => !(a == b);
}
