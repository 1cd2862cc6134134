/// <summary>
/// How a unit type moves. Infantry is the default. TrackedVehicle is another name for
/// TrackedVehicleFast.
/// </summary>
public enum MovementRules
{
    Infantry,
    WheeledVehicle,
    TrackedVehicleSlow,
    TrackedVehicleFast,
    Helicopter,
    MyriadSwarm,
    MyriadQueen,
    ImportantPeople,
    Immobile,
    TrackedVehicle = TrackedVehicleFast
}
