/// <summary>
/// The colour scheme of a health bar. Each value has a positional name, a role name and a colour
/// name: the viewing side's units are green, the other side's red, and neutral bars (the unit
/// info panel, bars showing previous health) white.
/// </summary>
public enum TeamSide
{
    First = 0,
    Second = 1,
    Third = 2,

    Friendly = First,
    Enemy = Second,
    Neutral = Third,

    Green = First,
    Red = Second,
    White = Third,
}
