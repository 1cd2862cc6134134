using System;

/// <summary>
/// Optional enemy group templates a mission allows. Templates marked None are always allowed.
/// </summary>
[Flags]
public enum MissionRules
{
    None = 0,
    AllowAmbushGuards = 1,
    AllowCombinedArmsGroups = 2,
    ForceSmallCavalryGroups = 4,
}
