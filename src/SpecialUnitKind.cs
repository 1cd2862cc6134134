/// <summary>
/// A unit type's classification. The first seventeen have target classes, defense values and
/// terrain bonuses in UnitTypeDefinition; the rest are only compared against.
/// </summary>
public enum SpecialUnitKind
{
    HeavyInfantry,
    AntiTankInfantry,
    BasicInfantry,
    ArmoredPersonnelCarrier,
    Halftrack,
    LightTracked,
    LightArmor,
    MediumArmor,
    WheeledInfantry,
    HeavyTank,
    Helicopter,
    ImportantPeople,
    ArmoredCar,
    Jeep,
    Sherman,
    Cromwell,
    Structure,
    SuperHeavyTank,
    AssaultGun,
    Walker,
    Tank,
    LightWheeled
}
