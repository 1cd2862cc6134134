using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The rules' view of a map: terrain, the play area, the marked points and each team's starting
/// units. MapData is the implementation; the other names callers use lead to the same members.
/// </summary>
public interface BattleState
{
    Terrain GetTerrain(Hex hex);

    bool IsWithinBounds(Hex hex);

    BoundsShape GetAllHexes();

    /// <summary>
    /// The play area as a hex filter.
    /// </summary>
    ChainedSet<Hex> GetBoundsFilter();

    /// <summary>
    /// The map's marked points (control points, exits and targets, as the objective reads them).
    /// </summary>
    IEnumerable<Hex> GetCapturablePoints();

    HexUnitTypeMap GetUnitsForTeam(Team team);

    /// <summary>
    /// Distance from a to the first forest that blocks a narrow line of fire to b, or None when
    /// the line is clear.
    /// </summary>
    Maybe<int> FindLineOfSightBlocker(Hex a, Hex b);

    /// <summary>
    /// As FindLineOfSightBlocker, for a wide line of vision.
    /// </summary>
    Maybe<int> FindVisionBlocker(Hex a, Hex b);

    /// <summary>
    /// Marks the line between a and b, either way, as blocked at its start, until UnblockEdge.
    /// </summary>
    void BlockEdge(Hex a, Hex b);

    void UnblockEdge(Hex a, Hex b);

    Terrain this[Hex hex] => GetTerrain(hex);

    HexUnitTypeMap this[Team team] => GetUnitsForTeam(team);

    Terrain GetTerrainAt(Hex hex) => GetTerrain(hex);

    Terrain TerrainAt(Hex hex) => GetTerrain(hex);

    Terrain Get(Hex hex) => GetTerrain(hex);

    bool IsOnMap(Hex hex) => IsWithinBounds(hex);

    bool IsInBounds(Hex hex) => IsWithinBounds(hex);

    BoundsShape AllHexes() => GetAllHexes();

    BoundsShape GetHexes() => GetAllHexes();

    IEnumerable<Hex> GetControlPointHexes() => GetCapturablePoints();

    IEnumerable<Hex> GetExitHexes() => GetCapturablePoints();

    IEnumerable<Hex> GetTargetHexes() => GetCapturablePoints();

    HexUnitTypeMap GetDeployment(Team team) => GetUnitsForTeam(team);

    HexUnitTypeMap GetStartingSetup(Team team) => GetUnitsForTeam(team);

    Maybe<int> GetClearDistance(Hex a, Hex b) => FindLineOfSightBlocker(a, b);

    /// <summary>
    /// The play area's hexes whose terrain is water.
    /// </summary>
    HexSet GetWaterHexes() => GetAllHexes().Where(hex => GetTerrain(hex).IsWater()).ToHexSet();
}
