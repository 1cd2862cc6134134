/// <summary>
/// The planner's category of a unit type.
/// </summary>
public enum ProductionKey
{
    None = 0,
    Infantry = 1,
    Tank = 2,
    Carrier = 3,
    PreparedVehicle = 4,
    Support = 5,
    AttackHelicopter = 6,
    HelicopterWithRocketInfantry = 7,
    HelicopterWithMissileInfantry = 8,
}
