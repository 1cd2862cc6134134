/// <summary>
/// Sorts Terrain values into forest (Forest, LightForest), walkable (Plains, Road) and water
/// (Water, WaterSteam); other values give false.
/// </summary>
public static class TerrainExtensions
{
    public static bool IsForest(this Terrain terrain)
    {
        return terrain == Terrain.Forest || terrain == Terrain.LightForest;
    }

    public static bool IsWalkable(this Terrain terrain)
    {
        return terrain == Terrain.Plains || terrain == Terrain.Road;
    }

    public static bool IsWater(this Terrain terrain)
    {
        return terrain == Terrain.Water || terrain == Terrain.WaterSteam;
    }
}
