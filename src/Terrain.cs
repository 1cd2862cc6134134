/// <summary>
/// Terrain of one hex, stored as one byte in map files. The distinct values are the eight the map
/// editor offers, in its order; Plains, Ground and None are other names for Flat, and Sea for Water.
/// </summary>
public enum Terrain
{
    Flat,
    Forest,
    LightForest,
    Road,
    Water,
    WaterSteam,
    SpireField,
    FinalMissionBunker,
    Plains = Flat,
    Ground = Flat,
    None = Flat,
    Sea = Water
}
