/// <summary>
/// What an ability is aimed at. Attacks are resolved against the target's class (Targeted), as are
/// support abilities aimed at allies (Support); the other modes are not.
/// </summary>
public enum AbilityKind
{
    Unused = 0,

    /// <summary>
    /// No target: the ability acts on its own unit.
    /// </summary>
    Self = 1,
    NoTarget = Self,

    Passive = 2,

    /// <summary>
    /// Fires for as long as its button or key is held.
    /// </summary>
    Channeled = 3,

    /// <summary>
    /// Aimed at an enemy unit.
    /// </summary>
    Targeted = 4,
    Attack = Targeted,
    TargetFiring = Targeted,
    Instant = Targeted,

    /// <summary>
    /// Aimed at a friendly unit.
    /// </summary>
    Support = 5,
    Assist = Support,

    /// <summary>
    /// Aimed at the final mission's bunker.
    /// </summary>
    Bunker = 6,
    Building = Bunker,

    Area = 7,
    AnyUnit = 8,
    Disappearing = 9,
}
