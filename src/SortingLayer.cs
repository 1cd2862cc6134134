/// <summary>
/// Map sprites draw in ascending layer order, so a higher layer covers a lower one. Values
/// below 5 are the layers of the map itself; MissionScreen draws those in separate passes from
/// the marker and status layers above them.
/// </summary>
public enum SortingLayer
{
    GroundDetails = 0,
    Shadow = 1,
    CamouflagedVerticalElement = 2,
    VerticalElement = 3,
    FlyingVerticalElement = 4,
    SpentAndPinnedIconMasks = 5,
    HealthbarsAndStatusIcons = 6
}
