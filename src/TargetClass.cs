using System;

/// <summary>
/// What kind of target a unit is. Bit flags, so an ability's Targets can hold several classes.
/// </summary>
[Flags]
public enum TargetClass
{
    Infantry = 1,
    Vehicle = 2,
    Helicopter = 4,
    Untargetable = 8
}
