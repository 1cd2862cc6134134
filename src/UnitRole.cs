/// <summary>
/// The planner's role of a unit type, as SmartPlanner.GetUnitRole classifies it.
/// </summary>
public enum UnitRole
{
    AirAttack,
    AirTransport,
    Infantry,
    Artillery,
    Prepared,
    UnarmedTransport,
    Transport,
    Tank,
    AntiAir,
    Recon,
    Static
}
