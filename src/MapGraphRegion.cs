using System.Collections.Generic;

/// <summary>
/// A patch of neighbouring map hexes, one node of a MapGraph. Ordinal and Level are free counters
/// that planners fill in (own and enemy strength).
/// </summary>
public sealed class MapGraphRegion
{
    public readonly Hex Center;
    public readonly HexSet Hexes;
    public readonly List<MapGraphRegion> Neighbours = new List<MapGraphRegion>();
    public int Ordinal;
    public int Level;

    public MapGraphRegion(Hex center, HexSet hexes)
    {
        this.Center = center;
        this.Hexes = hexes;
    }
}
