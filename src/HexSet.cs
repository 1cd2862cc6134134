/*
 * Wraps a HashSet<Hex> so a mutable set of hexes can stand wherever a BoundsShape is expected.
 * Membership, counting, enumeration and set operations are all forwarded to the inner set.
 * Difference copies its first argument before removing items, so its inputs stay unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public sealed class HexSet : BoundsShape, IEnumerable<Hex>, IEnumerable, Cloneable<HexSet>, ChainedSet<Hex>
{
  /// <summary>
  /// A single shared instance. MovementResult.Empty and UnitPathing use it as the area with no
  /// hexes.
  /// </summary>
  public static readonly BoundsShape Empty = new HexSet();
  private readonly HashSet<Hex> items;

  public HexSet() => this.items = new HashSet<Hex>();

  public HexSet(IEnumerable<Hex> hexes) => this.items = new HashSet<Hex>(hexes);

  /// <summary>
  /// Keeps the given set without copying it, so later changes through either reference are seen by
  /// both.
  /// </summary>
  public HexSet(HashSet<Hex> hexes)
  {
    this.items = hexes;
  }

  /// <summary>
  /// Goes through the IEnumerable constructor, so the clone owns a separate HashSet.
  /// </summary>
  public HexSet Clone() => new HexSet(this);

  IEnumerator IEnumerable.GetEnumerator() => this.items.GetEnumerator();

  IEnumerator<Hex> IEnumerable<Hex>.GetEnumerator() => this.items.GetEnumerator();

  public int Count() => this.items.Count;

  public bool Contains(Hex item) => this.items.Contains(item);

  bool ChainedSet<Hex>.Matches(Hex item) => this.items.Contains(item);

  /// <summary>
  /// Stops at the first item of others that is a member; an empty others gives false.
  /// </summary>
  public bool ContainsAny(IEnumerable<Hex> others) => Enumerable.Any<Hex>(others, new Func<Hex, bool>(this.IsMember));

  public void Clear() => this.items.Clear();

  public void Add(Hex item) => this.items.Add(item);

  public void UnionWith(IEnumerable<Hex> items) => this.items.UnionWith(items);

  public bool Remove(Hex item) => this.items.Remove(item);

  public void ExceptWith(IEnumerable<Hex> items) => this.items.ExceptWith(items);

  public void RemoveWhere(Predicate<Hex> rule) => this.items.RemoveWhere(rule);

  public void IntersectWith(IEnumerable<Hex> others) => this.items.IntersectWith(others);

  public static HexSet Intersection(BoundsShape a, IEnumerable<Hex> b)
  {
    HexSet result = new HexSet(a);
    result.IntersectWith(b);
    return result;
  }

  public void Exclude(IEnumerable<Hex> others) => this.items.ExceptWith(others);

  public static HexSet Difference(HexSet a, IEnumerable<Hex> b)
  {
    HexSet result = new HexSet(a);
    result.Exclude(b);
    return result;
  }

  /// <summary>
  /// Compares contents regardless of order. A null other throws when its items are read.
  /// </summary>
  public bool SetEquals(HexSet other) => this.items.SetEquals(other.items);

  private bool IsMember(Hex hex) => this.items.Contains(hex);
}
