/*
 * Pairs a UnitType with a float amount. A KeyValuePair<UnitType, float> converts to it implicitly,
 * so dictionary entries can be used directly. ToString formats both values.
 */
using System.Collections.Generic;

public sealed class UnitAmount
{
  public UnitType Kind;
  public float Amount;

  public UnitAmount()
  {
  }

  public UnitAmount(UnitType key, float value)
  {
    this.Kind = key;
    this.Amount = value;
  }

  public static implicit operator UnitAmount(KeyValuePair<UnitType, float> pair) => new UnitAmount(pair.Key, pair.Value);

  private string Describe() => string.Format(ResourceStrings.DecodeString(605416672), this.Kind, this.Amount);

  public override string ToString() => this.Describe();
}
