/*
 * Name paired with a string array; a KeyValuePair converts implicitly, sharing its array, and
 * ToString formats both through a decoded pattern.
 */
using System.Collections.Generic;

public sealed class NamedList
{
  public string Name;
  public string[] Values;

  public NamedList()
  {
  }

  public NamedList(string name, string[] values)
  {
    Name = name;
    Values = values;
  }

  public static implicit operator NamedList(KeyValuePair<string, string[]> pair) => new NamedList(pair.Key, pair.Value);

  private string Describe() => string.Format(ResourceStrings.DecodeString(604549390), Name, Values);

  public override string ToString() => Describe();
}
