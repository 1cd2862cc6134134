/*
 * Works out where units can move on the hex map. ComputeMovementRange runs a queue search from the
 * start hexes and enqueues a hex again whenever a cheaper total reaches it. Each step is priced by
 * GetStepCost, which rules out some hexes and otherwise uses GetMovementCost for the hex's terrain
 * class. A cost is a Version: Major is the terrain cost checked against range, Minor is 1 when an
 * allowed unit stands in the hex, and the third part is the absolute R of the step direction. Each
 * visited hex is then tested as an end point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class UnitPathing
{
  /// <summary>
  /// Cost of a hex that cannot be entered. The search keeps only totals with Major &lt;= range, so
  /// such a step is dropped whenever range is below 9999.
  /// </summary>
  public static readonly int Unreachable = 9999;

  /// <summary>
  /// Both tables hold the same six neighbour offsets in different orders. Only a strictly cheaper
  /// total replaces an entry, so the order decides which predecessor wins a tie.
  /// </summary>
  private static readonly Hex[] DefaultDirections = new Hex[]
  {
    new Hex(0, -1),
    new Hex(-1, 1),
    new Hex(-1, 0),
    new Hex(1, -1),
    new Hex(0, 1),
    new Hex(1, 0)
  };

  private static readonly Hex[] GreenSideDirections = new Hex[]
  {
    new Hex(1, -1),
    new Hex(0, 1),
    new Hex(1, 0),
    new Hex(0, -1),
    new Hex(-1, 1),
    new Hex(-1, 0)
  };

  public static MovementResult GetUnitMovementRange(Session session, UnitID unitId, int range)
  {
    // GetValue is called without a check, so the unit ID must refer to an existing unit.
    Unit unit = session.FindUnit(unitId).GetValue();
    UnitTypeDefinition unitTypeDefinition = UnitTypes.GetDefinition(unit.Type);
    Hex location = unit.Location;
    // A negative range means the type's move cost for an active unit and 0 otherwise. For example,
    // -1 on an inactive unit gives 0, and every terrain cost is at least 1, so only the start hex
    // remains.
    if (range < 0)
      range = unit.IsActive ? unitTypeDefinition.GetMoveCost() : 0;
    return UnitPathing.ComputeMovementRange(session, (Maybe<UnitID>) unit.Id, unit.Type, unit.Owner, new Hex[1]
    {
      location
    }, HexSet.Empty, range);
  }

  public static MovementResult ComputeMovementRange(Session session, Maybe<UnitID> moved, UnitType type, Team team, IEnumerable<Hex> positions, BoundsShape blockedHexes, int range)
  {
    UnitTypeDefinition unitTypeDefinition = UnitTypes.GetDefinition(type);
    // The Left deployment side uses the second direction order.
    Hex[] hexArray = Session.GetDeploymentSide(session.CurrentMission(), team) == DeploymentSide.Left ? UnitPathing.GreenSideDirections : UnitPathing.DefaultDirections;
    Queue<Hex> frontier = new Queue<Hex>();
    // Holds the best cost so far (Cost) and the hex it was reached from (Previous). Each start
    // points to itself, and that is where path walking stops.
    Dictionary<Hex, HexCell> visited = new Dictionary<Hex, HexCell>();
    // Dictionary.Add throws if positions contains the same hex twice.
    foreach (Hex start in positions)
    {
      frontier.Enqueue(start);
      visited.Add(start, new HexCell()
      {
        Cost = new Version(0, 0, 0),
        Previous = start
      });
    }
    while (frontier.Count > 0)
    {
      Hex hex = frontier.Dequeue();
      foreach (Hex direction in hexArray)
      {
        Hex position = hex + direction;
        if (!blockedHexes.Contains(position))
        {
          Version stepCost = UnitPathing.GetStepCost(session, type, team, position);
          // Example: a wheeled unit moving onto road along a direction with R = -1 gets a step of
          // (2, 0, 1).
          Version step = new Version(stepCost.Major, stepCost.Minor, Math.Abs(direction.R));
          Version total = visited[hex].Cost + step;
          // Only Major is checked against range; the Minor and third parts never exclude a hex.
          if (total.Major <= range)
          {
            HexCell existing;
            // An equal-cost route found later does not replace the stored one. An improved hex is
            // enqueued again so its neighbours are priced anew.
            if (!visited.TryGetValue(position, out existing) || total.ToInt() < existing.Cost.ToInt())
            {
              visited[position] = new HexCell()
              {
                Cost = total,
                Previous = hex
              };
              frontier.Enqueue(position);
            }
          }
        }
      }
    }
    HexSet validEnds = new HexSet();
    foreach (Hex candidate in visited.Keys)
    {
      bool valid;
      // With no moved unit, any occupied hex is invalid as an end point.
      bool noMovedUnit = !moved.HasValue();
      Maybe<Unit> occupant = session.FindUnitAt(candidate);
      if (!session.CurrentMission().GetMap().IsWithinBounds(candidate))
        valid = false;
      else if (noMovedUnit && occupant.HasValue())
        valid = false;
      else if (!noMovedUnit && positions.Contains<Hex>(candidate))
        valid = true;
      else if (unitTypeDefinition.Movement == MovementRules.Helicopter)
        valid = !TerrainExtensions.IsForest(session.CurrentMission().GetMap().GetTerrain(candidate)) && !session.HasUnitAt(candidate);
      else if (occupant.HasValue())
      {
        Unit other = occupant.GetValue();
        UnitID movedId = moved.GetValue();
        Unit unit = session.FindUnit(movedId).GetValue();
        // Any other occupied hex is valid only if the mover can swarm the occupant, merge with it,
        // load into it, or transform into it.
        if (Session.CanSwarmTarget(unit, other))
        {
          valid = true;
        }
        else
        {
          bool canMerge = session.CanMerge(movedId, other.Id);
          LabeledFlag canLoad = session.CanLoad(team, type, other);
          bool canTransform = session.CanTransformInto(unit, other);
          valid = canMerge || canLoad.Enabled || canTransform;
        }
      }
      else
        valid = true;
      if (valid)
        validEnds.Add(candidate);
    }
    return new MovementResult(visited, validEnds);
  }

  private static Version GetStepCost(Session session, UnitType type, Team team, Hex hex)
  {
    BattleState battle = session.CurrentMission().GetMap();
    UnitTypeDefinition unitTypeDefinition = UnitTypes.GetDefinition(type);
    // A hex outside the map cannot be entered.
    if (!battle.IsWithinBounds(hex))
      return new Version(UnitPathing.Unreachable, 0, 0);
    // A tracked Green unit is blocked by any marked hex. A tracked Orange unit is blocked only by
    // a marked hex that is also occupied.
    if (team == Team.Green && unitTypeDefinition.IsTracked() && session.markedHexes.Contains(hex))
      return new Version(UnitPathing.Unreachable, 0, 0);
    if (team == Team.Orange && unitTypeDefinition.IsTracked() && session.markedHexes.Contains(hex) && session.FindUnitAt(hex).HasValue())
      return new Version(UnitPathing.Unreachable, 0, 0);
    int num = 0;
    // Helicopter, MyriadSwarm and MyriadQueen movers ignore units in the hex, so their Minor part
    // stays 0.
    if (unitTypeDefinition.Movement != MovementRules.Helicopter && unitTypeDefinition.Movement != MovementRules.MyriadSwarm && unitTypeDefinition.Movement != MovementRules.MyriadQueen)
    {
      foreach (Unit unit in session.FindUnitAt(hex))
      {
        UnitTypeDefinition definition = UnitTypes.GetDefinition(unit.Type);
        MovementRules movement = definition.Movement;
        // The unit blocks the hex if it belongs to another team or is recon, unless it is an
        // unflipped helicopter or a swarm. A unit that does not block sets Minor to 1.
        bool flag1 = unit.Owner != team || definition.IsRecon;
        bool flag2 = movement == MovementRules.Helicopter && !unit.IsFlipped;
        bool flag3 = movement == MovementRules.MyriadSwarm;
        if (flag1 && !flag2 && !flag3)
          return new Version(UnitPathing.Unreachable, 0, 0);
        num = 1;
      }
    }
    Terrain terrain = battle.GetTerrain(hex);
    return new Version(UnitPathing.GetMovementCost(unitTypeDefinition.Movement, terrain), num, 0);
  }

  public static bool CanEnter(MovementRules movement, Terrain terrain)
  {
    // An Immobile unit can enter any terrain whose class is not Water, even though its movement
    // cost is always Unreachable.
    Terrain apVar = UnitPathing.GetTerrainClass(terrain);
    if (movement == MovementRules.Immobile)
      return apVar != Terrain.Water;
    return UnitPathing.GetMovementCost(movement, terrain) < UnitPathing.Unreachable;
  }

  /// <summary>
  /// Cost by terrain class. Example: a wheeled vehicle pays 2 on Road, 3 on Flat, and Unreachable
  /// on Forest or Water; MyriadQueen pays 1 on Road or Flat.
  /// </summary>
  public static int GetMovementCost(MovementRules movement, Terrain terrain)
  {
    Terrain apVar = UnitPathing.GetTerrainClass(terrain);
    switch (movement)
    {
      case MovementRules.Infantry:
        return apVar == Terrain.Water ? UnitPathing.Unreachable : 1;
      case MovementRules.WheeledVehicle:
        return apVar == Terrain.Road ? 2 : (apVar == Terrain.Flat ? 3 : UnitPathing.Unreachable);
      case MovementRules.TrackedVehicleSlow:
        return apVar == Terrain.Road ? 3 : (apVar == Terrain.Flat ? 4 : UnitPathing.Unreachable);
      case MovementRules.TrackedVehicleFast:
        return apVar == Terrain.Road ? 4 : (apVar == Terrain.Flat ? 5 : UnitPathing.Unreachable);
      case MovementRules.Helicopter:
      case MovementRules.MyriadSwarm:
        return 1;
      case MovementRules.MyriadQueen:
        return apVar == Terrain.Road ? 1 : (apVar == Terrain.Flat ? 1 : UnitPathing.Unreachable);
      case MovementRules.ImportantPeople:
      case MovementRules.Immobile:
        return UnitPathing.Unreachable;
      default:
        // Any movement rule not listed here throws.
        throw new UnsupportedShapeException();
    }
  }

  /// <summary>
  /// LightForest counts as Flat. WaterSteam, SpireField and FinalMissionBunker count as Water, so
  /// every rule that checks the class treats them like water.
  /// </summary>
  public static Terrain GetTerrainClass(Terrain terrain)
  {
    switch (terrain)
    {
      case Terrain.Flat:
        return Terrain.Flat;
      case Terrain.Forest:
        return Terrain.Forest;
      case Terrain.Road:
        return Terrain.Road;
      case Terrain.WaterSteam:
      case Terrain.Water:
        return Terrain.Water;
      case Terrain.LightForest:
        return Terrain.Flat;
      case Terrain.SpireField:
        return Terrain.Water;
      case Terrain.FinalMissionBunker:
        return Terrain.Water;
      default:
        throw new UnsupportedShapeException();
    }
  }

  private static int HexDistance(Hex a, Hex b) => Hex.Distance(a, b);
}
