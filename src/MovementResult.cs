/*
 * Holds the output of a movement search: the best cost and predecessor for each hex, plus the area
 * of valid end hexes. GetPath walks the predecessors back from the target to a start and then
 * reverses the list.
 */
using System.Collections.Generic;

public sealed class MovementResult
{
  private readonly Dictionary<Hex, HexCell> cells;
  public readonly BoundsShape Area;

  public BoundsShape Hexes => Area;

  public MovementResult(Dictionary<Hex, HexCell> tilesToReachableData, BoundsShape validEndHexes)
  {
    cells = tilesToReachableData;
    Area = validEndHexes;
  }

  public static readonly MovementResult Empty = new MovementResult(new Dictionary<Hex, HexCell>(), HexSet.Empty);

  public bool IsReachable(Hex hex) => Area.Contains(hex);

  /// <summary>
  /// A hex the search never reached gives Unreachable (9999). Otherwise the result is the Major
  /// part of the stored cost.
  /// </summary>
  public int GetCost(Hex hex) => cells.TryGetValue(hex, out HexCell _) ? cells[hex].Cost.Major : UnitPathing.Unreachable;

  public Maybe<HexPath> GetPath(Hex hex)
  {
    // A hex that was reached but is not a valid end still yields None.
    if (!Area.Contains(hex))
      return (Maybe<HexPath>) MaybeHelper.None;
    List<Hex> hexList = new List<Hex>();
    Hex current = hex;
    while (true)
    {
      hexList.Add(current);
      Hex previous = cells[current].Previous;
      // The loop stops at a start hex, which records itself as its own Previous.
      if (current == previous)
        break;
      current = previous;
    }
    hexList.Reverse();
    return (Maybe<HexPath>) new HexPath(hexList.ToArray());
  }
}
