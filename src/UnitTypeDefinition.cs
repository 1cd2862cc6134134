/*
 * Describes one unit type's data (animations, names, price, movement, transport, abilities,
 * geometry and flags) and derives game numbers from its Movement, Transport and Classification
 * values through switch tables. Clone copies a definition field by field, giving the copy new
 * arrays whose elements are still shared. UnitTypeExtensions looks up a definition through
 * UnitTypes.GetDefinition on every call and asks it one question. Enum values a switch does not
 * list make it throw UnsupportedShapeException.
 */
using System;
using System.Linq;

public sealed class UnitTypeDefinition : Cloneable<UnitTypeDefinition>
{
    public UnitType Type;
    public UnitAnimationSet[] Animations = new UnitAnimationSet[0];
    public UnitAnimationSet[] AltAnimations = new UnitAnimationSet[0];
    public Maybe<string> ShortName = MaybeHelper.None;
    /// <summary>
    /// GetDisplayName returns this whenever ShortName is empty.
    /// </summary>
    public string FallbackName = "^LND^";
    public string FullName = string.Empty;
    public int Strength = 10;
    public SpecialUnitKind Classification;
    public MovementRules Movement;
    /// <summary>
    /// This defaults to Never, for which GetTransportCapacity throws GameException, so that call
    /// needs Transport set to Jeep or Infantry.
    /// </summary>
    public TransportClass Transport = TransportClass.Never;
    /// <summary>
    /// GetTransportCapacity reads Transport, not this field.
    /// </summary>
    public TransportClass DefaultTransport = TransportClass.Infantry;
    public int Price;
    public bool IsArmored;
    public UnitAbility[] Abilities = new UnitAbility[0];
    public bool IsAmphibious;
    public bool IsCapturable;
    public UnitType[] Variants = new UnitType[0];
    public bool IsSuppressive;
    public bool IsStealthy;
    public AnimationBinding[] Components = new AnimationBinding[0];
    public Tuple<Texture, Maybe<Texture>>[] Overlays = new Tuple<Texture, Maybe<Texture>>[0];
    public bool IsRepairable;
    public bool IsTransportable;
    public Vector2 Pivot = Vector2.Zero;
    public Vector2 Origin = Vector2.Zero;
    public AircraftClass Hitbox;
    public Vector2 Anchor = Vector2.Zero;
    public Maybe<Vector2> Offset = MaybeHelper.None;
    public float Mass;
    public Maybe<float> Range = MaybeHelper.None;
    public float Sight;
    public float Radius;
    public float Reach;
    public bool IsScouting;
    public bool IsRecon;
    public Vector2 Spacing = Vector2.Zero;
    public Maybe<Vector2> Target = MaybeHelper.None;
    public Vector2 Center = Vector2.Zero;
    public Maybe<Vector2> Waypoint = MaybeHelper.None;
    public float Speed = 1.0f;
    public bool IsVisible = true;
    public float Armor;
    public SkirmishFaction Faction;
    public Maybe<UnitType> Upgrade = MaybeHelper.None;
    public Maybe<Texture> Portrait = MaybeHelper.None;
    public bool IsAmbushing;
    public bool IsAirDefense;
    public Maybe<TextureSet> Unlock = MaybeHelper.None;
    public bool IsMedic;
    public Maybe<UnitType> Successor = MaybeHelper.None;
    public bool IsEngineer;
    public Maybe<Texture> DecoyAppearAnimation = MaybeHelper.None;
    public bool IsSupplyCarrier;
    public bool IsAvailable = true;
    public bool IsFixed;

    /// <summary>
    /// These return the same Animations array and the same Portrait value, not copies.
    /// </summary>
    public UnitAnimationSet[] animations => Animations;
    public Maybe<Texture> old => Portrait;
    // The passengers a unit of this type is deployed with.
    public UnitType[] poses => Variants;

    public UnitTypeDefinition Clone()
    {
        // Arrays are copied with ToArray or CopyArray, so replacing an element of a ToArray copy
        // leaves the source array alone, but the UnitAnimationSet objects and tuples inside are
        // still shared. Each field is listed by hand, so a new field must be added here or the
        // clone keeps its default.
        return new UnitTypeDefinition
        {
            Type = Type,
            Animations = Animations.ToArray(),
            AltAnimations = AltAnimations.ToArray(),
            ShortName = ShortName,
            FallbackName = FallbackName,
            FullName = FullName,
            Strength = Strength,
            Classification = Classification,
            Movement = Movement,
            Transport = Transport,
            DefaultTransport = DefaultTransport,
            Price = Price,
            IsArmored = IsArmored,
            Abilities = Abilities.CopyArray(),
            IsAmphibious = IsAmphibious,
            IsCapturable = IsCapturable,
            Variants = Variants.ToArray(),
            IsSuppressive = IsSuppressive,
            IsStealthy = IsStealthy,
            Components = Components.ToArray(),
            Overlays = Overlays.ToArray(),
            IsRepairable = IsRepairable,
            IsTransportable = IsTransportable,
            Pivot = Pivot,
            Origin = Origin,
            Hitbox = Hitbox,
            Anchor = Anchor,
            Offset = Offset,
            Mass = Mass,
            Range = Range,
            Sight = Sight,
            Radius = Radius,
            Reach = Reach,
            IsScouting = IsScouting,
            IsRecon = IsRecon,
            Spacing = Spacing,
            Target = Target,
            Center = Center,
            Waypoint = Waypoint,
            Speed = Speed,
            IsVisible = IsVisible,
            Armor = Armor,
            Faction = Faction,
            Upgrade = Upgrade,
            Portrait = Portrait,
            IsAmbushing = IsAmbushing,
            IsAirDefense = IsAirDefense,
            Unlock = Unlock,
            IsMedic = IsMedic,
            Successor = Successor,
            IsEngineer = IsEngineer,
            DecoyAppearAnimation = DecoyAppearAnimation,
            IsSupplyCarrier = IsSupplyCarrier,
            IsAvailable = IsAvailable,
            IsFixed = IsFixed,
        };
    }

    public int GetMoveCost()
    {
        // This switch, GetMovementLabel and GetBaseSpeed all handle the same nine Movement values;
        // any other value throws.
        switch (Movement)
        {
            case MovementRules.Infantry:
            case MovementRules.MyriadSwarm:
                return 1;
            case MovementRules.Helicopter:
                return 10;
            case MovementRules.TrackedVehicleFast:
                return 20;
            case MovementRules.TrackedVehicleSlow:
            case MovementRules.WheeledVehicle:
                return 12;
            case MovementRules.MyriadQueen:
                return 2;
            case MovementRules.ImportantPeople:
            case MovementRules.Immobile:
                return 0;
            default:
                throw new UnsupportedShapeException();
        }
    }

    public string GetMovementLabel()
    {
        // MyriadSwarm and ImportantPeople reuse the "Infantry" label, so the label alone does not
        // identify the movement rule.
        switch (Movement)
        {
            case MovementRules.Infantry: return "Infantry";
            case MovementRules.WheeledVehicle: return "Wheeled vehicle";
            case MovementRules.TrackedVehicleSlow: return "Tracked vehicle (slow)";
            case MovementRules.TrackedVehicleFast: return "Wheeled vehicle";
            case MovementRules.Helicopter: return "Helicopter";
            case MovementRules.MyriadSwarm: return "Infantry";
            case MovementRules.MyriadQueen: return "Myriad Queen";
            case MovementRules.ImportantPeople: return "Infantry";
            case MovementRules.Immobile: return "Immobile";
            default: throw new UnsupportedShapeException();
        }
    }

    public float GetBaseSpeed ()
    {
        switch (Movement)
        {
            case MovementRules.Infantry: return 1.6f;
            case MovementRules.WheeledVehicle: return 4f;
            case MovementRules.TrackedVehicleSlow: return 3f;
            case MovementRules.TrackedVehicleFast: return 4f;
            case MovementRules.Helicopter: return 10f;
            case MovementRules.MyriadSwarm: return 1.6f;
            case MovementRules.MyriadQueen: return 1.6f;
            // ImportantPeople and Immobile get speed 0, which matches their move cost of 0.
            case MovementRules.ImportantPeople: return 0f;
            case MovementRules.Immobile: return 0f;
            default: throw new UnsupportedShapeException();
        }
    }

    public float GetRoadSpeed ()
    {
        // Only wheeled vehicles gain on roads (6 against a base of 4). Every other rule returns
        // GetBaseSpeed and throws for the same unlisted values.
        if (Movement == MovementRules.WheeledVehicle) return 6f; else return GetBaseSpeed();
    }

    public bool IsHelicopter()
    {
        // This tests the Movement rule. The IsHelicopterType extension tests Classification
        // through GetTargetClass instead, so a definition can pass one test and fail the other.
        return Movement == MovementRules.Helicopter;
    }

    public int GetTransportCapacity()
    {
        switch (Transport)
        {
            case TransportClass.Jeep: return 3;
            case TransportClass.Infantry: return 1;
            case TransportClass.Never: throw new GameException("Never call this");
            default: throw new UnsupportedShapeException();
        }
    }

    public string GetName() => GetDisplayName();

    public string GetDisplayName()
    {
        if (ShortName.HasValue())
        {
            // Counts every registered definition with an equal ShortName, and exactly one match
            // returns the bare short name. The count includes this definition only if it is
            // registered under UnitTypes, and each call scans every type.
            if (UnitTypes.AllUnitTypes().Select(a => UnitTypes.GetDefinition(a)).Where(a => a.ShortName.HasValue() && a.ShortName.GetValue() == ShortName.GetValue()).Count() == 1)
            {
                return ShortName.GetValue();
            }

            // For a shared short name, the first word of FullName is appended. ShortName "Scout"
            // with FullName "Heavy Scout Car" gives "Scout (Heavy)"; with the default empty
            // FullName the result is "Scout ()".
            string split = FullName.Split(' ')[0];

            return $"{ShortName.GetValue()} ({split})";
        }

        return FallbackName;
    }

    public bool IsPassive()
    {
        // Immobile types are passive whatever their abilities. Other types are passive when no
        // ability's IsNormal returns true, which includes an empty Abilities array.
        if (Movement == MovementRules.Immobile) return true;

        return !this.Abilities.Any(a => a.IsNormal());
    }

    public TargetClass GetTargetClass()
    {
        // Only HeavyInfantry, AntiTankInfantry and BasicInfantry map to Infantry. WheeledInfantry
        // counts as a Vehicle, and ImportantPeople and Structure are Untargetable.
        switch (Classification)
        {
            case SpecialUnitKind.HeavyInfantry: return TargetClass.Infantry;
            case SpecialUnitKind.AntiTankInfantry: return TargetClass.Infantry;
            case SpecialUnitKind.BasicInfantry: return TargetClass.Infantry;
            case SpecialUnitKind.ArmoredPersonnelCarrier: return TargetClass.Vehicle;
            case SpecialUnitKind.Halftrack: return TargetClass.Vehicle;
            case SpecialUnitKind.LightTracked: return TargetClass.Vehicle;
            case SpecialUnitKind.LightArmor: return TargetClass.Vehicle;
            case SpecialUnitKind.MediumArmor: return TargetClass.Vehicle;
            case SpecialUnitKind.WheeledInfantry: return TargetClass.Vehicle;
            case SpecialUnitKind.HeavyTank: return TargetClass.Vehicle;
            case SpecialUnitKind.Helicopter: return TargetClass.Helicopter;
            case SpecialUnitKind.ImportantPeople: return TargetClass.Untargetable;
            case SpecialUnitKind.ArmoredCar: return TargetClass.Vehicle;
            case SpecialUnitKind.Jeep: return TargetClass.Vehicle;
            case SpecialUnitKind.Sherman: return TargetClass.Vehicle;
            case SpecialUnitKind.Cromwell: return TargetClass.Vehicle;
            case SpecialUnitKind.Structure: return TargetClass.Untargetable;
            default: throw new UnsupportedShapeException();
        }
    }

    public int GetEntrenchLevel()
    {
        // Only the three Infantry target classes are listed, so IsInfantry being true is exactly
        // the condition under which this does not throw. Its values equal GetDefenseValue for
        // those kinds.
        switch (Classification)
        {
            case SpecialUnitKind.HeavyInfantry: return 4;
            case SpecialUnitKind.AntiTankInfantry: return 3;
            case SpecialUnitKind.BasicInfantry: return 2;
            default:
                // WheeledInfantry, vehicles, helicopters, ImportantPeople and structures all reach
                // this throw.
                throw new UnsupportedShapeException();
        }
    }

    public int GetDefenseValue()
    {
        // Values run from 0 to 4, with 0 only for ImportantPeople and Structure.
        switch (Classification)
        {
            case SpecialUnitKind.HeavyInfantry: return 4;
            case SpecialUnitKind.AntiTankInfantry: return 3;
            case SpecialUnitKind.BasicInfantry: return 2;
            case SpecialUnitKind.ArmoredPersonnelCarrier: return 3;
            case SpecialUnitKind.Halftrack: return 3;
            case SpecialUnitKind.LightTracked: return 3;
            case SpecialUnitKind.LightArmor: return 4;
            case SpecialUnitKind.MediumArmor: return 4;
            case SpecialUnitKind.WheeledInfantry: return 3;
            case SpecialUnitKind.HeavyTank: return 4;
            case SpecialUnitKind.Helicopter: return 3;
            case SpecialUnitKind.ImportantPeople: return 0;
            case SpecialUnitKind.ArmoredCar: return 2;
            case SpecialUnitKind.Jeep: return 3;
            case SpecialUnitKind.Sherman: return 4;
            case SpecialUnitKind.Cromwell: return 4;
            case SpecialUnitKind.Structure: return 0;
            default: throw new UnsupportedShapeException();
        }
    }

    public int GetTerrainBonus()
    {
        // Values run from 0 to 3. Every infantry kind, ArmoredPersonnelCarrier, Helicopter,
        // ImportantPeople and Structure get 0.
        switch (Classification)
        {
            case SpecialUnitKind.HeavyInfantry: return 0;
            case SpecialUnitKind.AntiTankInfantry: return 0;
            case SpecialUnitKind.BasicInfantry: return 0;
            case SpecialUnitKind.ArmoredPersonnelCarrier: return 0;
            case SpecialUnitKind.Halftrack: return 1;
            case SpecialUnitKind.LightTracked: return 2;
            case SpecialUnitKind.LightArmor: return 2;
            case SpecialUnitKind.MediumArmor: return 3;
            case SpecialUnitKind.WheeledInfantry: return 2;
            case SpecialUnitKind.HeavyTank: return 3;
            case SpecialUnitKind.Helicopter: return 0;
            case SpecialUnitKind.ImportantPeople: return 0;
            case SpecialUnitKind.ArmoredCar: return 1;
            case SpecialUnitKind.Jeep: return 1;
            case SpecialUnitKind.Sherman: return 1;
            case SpecialUnitKind.Cromwell: return 3;
            case SpecialUnitKind.Structure: return 0;
            default: throw new UnsupportedShapeException();
        }
    }

    public bool IsTracked()
    {
        // True for both tracked speeds and for no other rule.
        return Movement == MovementRules.TrackedVehicleSlow || Movement == MovementRules.TrackedVehicleFast;
    }
}

/// <summary>
/// Each extension fetches the definition anew, so its result follows whatever
/// UnitTypes.GetDefinition returns at call time.
/// </summary>
public static class UnitTypeExtensions
{
    public static bool IsInfantry(this UnitType a)
    {
        return UnitTypes.GetDefinition(a).GetTargetClass() == TargetClass.Infantry;
    }

    public static bool IsHelicopterType(this UnitType a)
    {
        return UnitTypes.GetDefinition(a).GetTargetClass() == TargetClass.Helicopter;
    }

    public static bool IsRecon(this UnitType a)
    {
        // Reads the definition's IsRecon field only; IsScouting is separate and is not consulted.
        return UnitTypes.GetDefinition(a).IsRecon;
    }

    public static bool HasSpecialAbility(this UnitType a)
    {
        // False when the definition has no abilities; otherwise true if any ability's TargetMode
        // is Disappearing.
        return UnitTypes.GetDefinition(a).Abilities.Any(b => b.TargetMode == AbilityKind.Disappearing);
    }

    public static bool HasFlaggedAbility(this UnitType a)
    {
        // The same scan as above, keyed on IsLongRange instead.
        return UnitTypes.GetDefinition(a).Abilities.Any(b => b.IsLongRange());
    }

    public static bool IsMi24Transport(this UnitType a)
    {
        // Compares the enum value directly, without looking up a definition.
        return a == UnitType.USSR_Helicopter_Mi24_Transport;
    }
}
