/*
 * Builds one UnitTypeDefinition per unit type from fixed lists of types and hands the definitions
 * out by type. The static constructor runs CreateDefinition once for every type except Invalid.
 * CreateDefinition looks the type up in the lists to set its deck price, its movement and
 * classification, a capture flag, an optional move ability and at most one attack, which
 * CreateAttack shapes. The movement lists and the weapon lists are each checked in a fixed order,
 * and the first list holding a type decides. GetDefinition and AllUnitTypes only read what the
 * constructor built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One definition object per unit type, made once and shared, so a change to a definition is seen
/// by every later caller. Invalid has no definition.
/// </summary>
public static class UnitTypes
{
    /// <summary>
    /// Enum.GetValues yields every declared member. Dropping Invalid here is what keeps it out of
    /// both AllUnitTypes and the definition table.
    /// </summary>
    private static readonly UnitType[] allUnitTypes = ((UnitType[])Enum.GetValues(typeof(UnitType)))
        .Where(type => type != UnitType.Invalid)
        .ToArray();

    // The deck prices that the deck check of Missions.RegisterAllMissions fixes. Every other type
    // costs 1, the smallest price, which fits every skirmish wave.
    private static readonly UnitType[] strengthTwo = new[]
    {
        UnitType.Enemy_Helicopter_OH31_Kichai_ATGM, UnitType.Enemy_Helicopter_OH31_Kichai_Gun,
        UnitType.Enemy_Truck_M291, UnitType.Enemy_APC_M54_MICV, UnitType.Enemy_APC_M113_HMG,
        UnitType.Enemy_APC_M113_Laser, UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Laser,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault, UnitType.Enemy_Artillery_M109,
        UnitType.Enemy_Truck_M294, UnitType.Enemy_APC_M113_HMG_RatioFlip
    };

    /// <summary>
    /// CreateDefinition checks this after strengthTwo, so a type listed in both would end with
    /// price 3.
    /// </summary>
    private static readonly UnitType[] strengthThree = new[]
    {
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack, UnitType.Enemy_Tank_M60_Patton,
        UnitType.Enemy_Tank_M60_Patton_Assault
    };

    // Movement and classification go by the category word of the name; the BM21 rocket launcher is
    // wheeled.
    private static readonly UnitType[] helicopters = new[]
    {
        UnitType.USA_Helicopter_AH1G_Cobra, UnitType.USA_Helicopter_CH47_Chinook_Infantry,
        UnitType.USA_Helicopter_CH47_Chinook_M151, UnitType.USA_Helicopter_UH1_Iroquois_Standard,
        UnitType.USA_Helicopter_UH1_Iroquois_AirDefense, UnitType.USA_Helicopter_UH1_Iroquois_Mines,
        UnitType.USA_Helicopter_UH1_Iroquois_Recon, UnitType.USA_Helicopter_OH6_Cayuse,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack, UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
        UnitType.Enemy_Helicopter_OH31_Kichai_Gun, UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Standard,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Laser,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
        UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Skirmish, UnitType.USSR_Helicopter_Mi24_Attack,
        UnitType.USSR_Helicopter_Mi24_Transport
    };

    /// <summary>
    /// Reached only for types that are not helicopters. In each else-if chain below, the first list
    /// that matches wins, so a type in two movement lists takes the earlier one's rules.
    /// </summary>
    private static readonly UnitType[] wheeledVehicles = new[]
    {
        UnitType.USA_Truck_M813_Standard, UnitType.USA_Truck_M813_Mortar, UnitType.USA_Truck_M813_Demolition,
        UnitType.USA_Truck_M151_M60_AntiArmor, UnitType.USA_Truck_M151_M60_AirDefense,
        UnitType.USA_Truck_M151_M60_Mortar, UnitType.USA_Truck_M151_TOW, UnitType.USA_Truck_M151_HMG,
        UnitType.USA_Truck_M151_M60_Empty, UnitType.Enemy_Truck_M822_VIP, UnitType.Enemy_Truck_M291,
        UnitType.Enemy_Truck_M294_GroupWithTanks, UnitType.Enemy_Truck_M822_Modified_Standard,
        UnitType.Enemy_Truck_M822_Modified_Missile, UnitType.Enemy_Truck_M822_Standard,
        UnitType.Enemy_Truck_M822_Missile, UnitType.Enemy_Truck_M822_Laser, UnitType.Enemy_Truck_M822_Mortar,
        UnitType.Enemy_Truck_M220_HMG_Rifle, UnitType.Enemy_Truck_M220_HMG_Rocket,
        UnitType.Enemy_Truck_M220_HMG_Missile, UnitType.Enemy_Truck_M220_HMG_Laser, UnitType.Enemy_Truck_M294,
        UnitType.Enemy_Truck_M220_Mortar, UnitType.Enemy_Truck_M220_M40, UnitType.Enemy_Truck_M220_Laser,
        UnitType.Enemy_Truck_M220_HMG_Empty, UnitType.USSR_Truck_GAZ66_AntiArmor, UnitType.USSR_Truck_GAZ66_AntiAir,
        UnitType.USSR_Truck_GAZ66_RifleTeam, UnitType.USSR_Artillery_BM21, UnitType.USSR_Truck_BRDM2_ATGM,
        UnitType.USSR_Truck_BRDM2_SAM, UnitType.USSR_Truck_BRDM2_HMG, UnitType.Enemy_Truck_M220_Signals
    };

    /// <summary>
    /// This list is used twice: once for tracked movement with the HeavyTank class, and again in
    /// the attack chain. There every listed tank gets the cannon attack unless guns or
    /// heavyMachineGuns hold it first.
    /// </summary>
    private static readonly UnitType[] tanks = new[]
    {
        UnitType.USA_Tank_M1_Abrams, UnitType.USA_Tank_M60_Patton, UnitType.USA_Tank_M60_Patton_Tutorial,
        UnitType.USA_Tank_M48_Patton, UnitType.USA_Tank_M551_Sheridan, UnitType.Enemy_Tank_M60_Patton,
        UnitType.Enemy_Tank_M60_Patton_Assault, UnitType.USSR_Tank_T80, UnitType.USSR_Tank_T72A,
        UnitType.USSR_Tank_T72A_Recon, UnitType.USSR_Tank_T72Ural
    };

    /// <summary>
    /// Carriers share tracked movement with tanks but get the ArmoredPersonnelCarrier class. A
    /// carrier's attack comes only from the weapon lists.
    /// </summary>
    private static readonly UnitType[] carriers = new[]
    {
        UnitType.USA_APC_M2_Bradley, UnitType.USA_APC_M3_Bradley, UnitType.USA_APC_M113_Dragon,
        UnitType.USA_APC_M113_ACAV, UnitType.USA_APC_M113_HMG_Standard, UnitType.USA_APC_M113_HMG_Tutorial,
        UnitType.USA_APC_M106, UnitType.USA_APC_M901_ITV, UnitType.USA_APC_M113_TOW, UnitType.Enemy_APC_M54_MICV,
        UnitType.Enemy_APC_M113_HMG, UnitType.Enemy_APC_M113_Laser, UnitType.Enemy_APC_M113_M40, UnitType.USSR_APC_BMP2,
        UnitType.USSR_APC_BMP1, UnitType.USSR_APC_BMD1, UnitType.USSR_APC_BTR70_Recon, UnitType.USSR_APC_BTR70,
        UnitType.USSR_APC_BTR60, UnitType.Enemy_APC_M113_HMG_RatioFlip
    };

    /// <summary>
    /// Tracked like tanks and carriers but classed LightTracked. It is reached only for types in
    /// none of the earlier movement lists.
    /// </summary>
    private static readonly UnitType[] lightTracked = new[]
    {
        UnitType.USA_Artillery_M109, UnitType.USA_AirDefense_M163, UnitType.USA_AirDefense_M48_Chaparral,
        UnitType.Enemy_Artillery_M109, UnitType.Enemy_AirDefense_M42_Duster, UnitType.USSR_Artillery_2S3_Akatsiya,
        UnitType.USSR_Artillery_2S9_Nona, UnitType.Enemy_AirDefense_Radar, UnitType.Enemy_AirDefense_M192
    };

    // One attack for each type whose name holds a weapon word; the first such word decides.
    private static readonly UnitType[] guns = new[]
    {
        UnitType.Enemy_Helicopter_OH31_Kichai_Gun, UnitType.USSR_Truck_GAZ66_RifleTeam, UnitType.USA_Infantry_RifleTeam,
        UnitType.USSR_Infantry_RifleTeam
    };

    /// <summary>
    /// Checked after guns, so a type in both would get the rifle attack. This attack also reaches
    /// helicopters.
    /// </summary>
    private static readonly UnitType[] heavyMachineGuns = new[]
    {
        UnitType.USA_APC_M113_HMG_Standard, UnitType.USA_APC_M113_HMG_Tutorial, UnitType.USA_Truck_M151_HMG,
        UnitType.Enemy_APC_M113_HMG, UnitType.Enemy_Truck_M220_HMG_Rifle, UnitType.Enemy_Truck_M220_HMG_Rocket,
        UnitType.Enemy_Truck_M220_HMG_Missile, UnitType.Enemy_Truck_M220_HMG_Laser, UnitType.Enemy_Truck_M220_HMG_Empty,
        UnitType.USSR_Truck_BRDM2_HMG, UnitType.Enemy_APC_M113_HMG_RatioFlip
    };

    /// <summary>
    /// Missiles hit vehicles only, with 2 to 4 damage, the same numbers as the tank cannon.
    /// </summary>
    private static readonly UnitType[] missiles = new[]
    {
        UnitType.USA_Truck_M151_M60_AntiArmor, UnitType.USA_APC_M113_TOW, UnitType.USA_Truck_M151_TOW,
        UnitType.Enemy_Helicopter_OH31_Kichai_ATGM, UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile,
        UnitType.Enemy_Truck_M822_Modified_Missile, UnitType.Enemy_Truck_M822_Missile,
        UnitType.USSR_Truck_GAZ66_AntiArmor, UnitType.USSR_Truck_BRDM2_ATGM, UnitType.Enemy_Infantry_AntiTankMissileTeam
    };

    /// <summary>
    /// Indirect fire is the only attack that turns IsDefaultRange off.
    /// </summary>
    private static readonly UnitType[] indirectFire = new[]
    {
        UnitType.USA_Truck_M813_Mortar, UnitType.USA_Truck_M151_M60_Mortar, UnitType.USA_Artillery_M109,
        UnitType.Enemy_Truck_M822_Mortar, UnitType.Enemy_Artillery_M109, UnitType.Enemy_Truck_M220_Mortar,
        UnitType.USSR_Artillery_2S3_Akatsiya, UnitType.USSR_Artillery_BM21, UnitType.USSR_Artillery_2S9_Nona
    };

    /// <summary>
    /// Air defence aims at helicopters only. In this list only USSR_Truck_BRDM2_SAM fires a
    /// missile; the rest fire a burst.
    /// </summary>
    private static readonly UnitType[] airDefense = new[]
    {
        UnitType.USA_Helicopter_UH1_Iroquois_AirDefense, UnitType.USA_Truck_M151_M60_AirDefense,
        UnitType.USA_AirDefense_M163, UnitType.USA_AirDefense_M48_Chaparral, UnitType.Enemy_AirDefense_M42_Duster,
        UnitType.USSR_Truck_GAZ66_AntiAir, UnitType.USSR_Truck_BRDM2_SAM, UnitType.Enemy_AirDefense_Radar,
        UnitType.Enemy_AirDefense_M192
    };

    /// <summary>
    /// Checked last of the weapon lists, so a laser type that also sat in an earlier list would get
    /// that list's attack instead.
    /// </summary>
    private static readonly UnitType[] lasers = new[]
    {
        UnitType.Enemy_APC_M113_Laser, UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Laser,
        UnitType.Enemy_Truck_M822_Laser, UnitType.Enemy_Truck_M220_Laser
    };

    /// <summary>
    /// Filled once by the static constructor; this class only reads it afterwards. The keys are
    /// exactly the values of allUnitTypes.
    /// </summary>
    private static readonly Dictionary<UnitType, UnitTypeDefinition> definitions;

    /// <summary>
    /// The table is built at the first use of UnitTypes: each UnitAbility decodes its labels and
    /// reads the sprite sheets, which LoadTextures fills first.
    /// </summary>
    static UnitTypes()
    {
        // Static field initializers run in text order before this body, so every type list is
        // already set when CreateDefinition reads it. An exception thrown here surfaces as
        // TypeInitializationException, and every later use of UnitTypes fails the same way.
        definitions = allUnitTypes.ToDictionary(type => type, CreateDefinition);
    }

    /// <summary>
    /// Every unit type except Invalid, in enum order.
    /// </summary>
    public static IEnumerable<UnitType> AllUnitTypes()
    {
        return allUnitTypes;
    }

    public static UnitTypeDefinition GetDefinition(UnitType type)
    {
        // Throws KeyNotFoundException for Invalid or any value outside the enum's declared
        // members, since only those have entries.
        return definitions[type];
    }

    /// <summary>
    /// Names, transports, variants, upgrades, portraits and special abilities keep the defaults.
    /// The only art is the blank texture, the stand-in for missing art.
    /// </summary>
    private static UnitTypeDefinition CreateDefinition(UnitType type)
    {
        // Price 1 is the starting value, and the two checks below can only raise it. Example:
        // Enemy_Tank_M60_Patton is not in strengthTwo but is in strengthThree, so it ends at 3.
        var definition = new UnitTypeDefinition { Type = type, Strength = 1 };
        if (strengthTwo.Contains(type)) definition.Strength = 2;
        if (strengthThree.Contains(type)) definition.Strength = 3;

        // Infantry and the others keep the default movement and classification.
        if (helicopters.Contains(type))
        {
            // A helicopter never reaches the wheeled or tracked branches, even if a later list
            // also named it.
            definition.Movement = MovementRules.Helicopter;
            definition.Classification = SpecialUnitKind.Helicopter;
        }
        else if (wheeledVehicles.Contains(type))
        {
            definition.Movement = MovementRules.WheeledVehicle;
            // Every wheeled vehicle, the BM21 included, is classed WheeledInfantry.
            definition.Classification = SpecialUnitKind.WheeledInfantry;
        }
        else if (tanks.Contains(type))
        {
            definition.Movement = MovementRules.TrackedVehicle;
            definition.Classification = SpecialUnitKind.HeavyTank;
        }
        else if (carriers.Contains(type))
        {
            definition.Movement = MovementRules.TrackedVehicle;
            definition.Classification = SpecialUnitKind.ArmoredPersonnelCarrier;
        }
        else if (lightTracked.Contains(type))
        {
            definition.Movement = MovementRules.TrackedVehicle;
            definition.Classification = SpecialUnitKind.LightTracked;
        }
        else if (type == UnitType.Myriad_Swarm)
        {
            // The swarm gets its own movement rules but keeps the default classification.
            definition.Movement = MovementRules.MyriadSwarm;
            definition.IsRecon = true;
        }
        else if (type == UnitType.Myriad_Hive || type == UnitType.Myriad_Hive_Destroyed)
        {
            // The destroyed hive shares the live hive's immobile rules and recon flag.
            definition.Movement = MovementRules.Immobile;
            definition.IsRecon = true;
        }
        // Set for every type, so every type other than these two gets false.
        definition.IsCapturable = type == UnitType.Enemy_Infantry_SignalsTeam || type == UnitType.Enemy_Truck_M220_Signals;

        var abilities = new List<UnitAbility>();
        // The move ability is added before any attack, so when present it takes index 0 and the
        // attack index 1.
        if (definition.GetMoveCost() > 0)
        {
            abilities.Add(new UnitAbility { IsBlocked = true, TargetMode = AbilityKind.Passive, Hotkey = LogicalHotkey.Move });
        }
        // Category and Subcategory are the least and most damage of an attack.
        if (guns.Contains(type))
        {
            // Only the first weapon list holding the type adds an attack, so a definition ends
            // with at most two abilities. A type in no weapon list, such as
            // Enemy_Helicopter_UH4_Cheyenne_Attack, gets no attack.
            abilities.Add(CreateAttack(TargetClass.Infantry, AbilityCategory.Shot, 1, 2));
        }
        else if (heavyMachineGuns.Contains(type))
        {
            abilities.Add(CreateAttack(TargetClass.Infantry | TargetClass.Helicopter, AbilityCategory.Burst, 1, 2));
        }
        else if (tanks.Contains(type))
        {
            abilities.Add(CreateAttack(TargetClass.Vehicle, AbilityCategory.Cannon, 2, 4));
        }
        else if (missiles.Contains(type))
        {
            abilities.Add(CreateAttack(TargetClass.Vehicle, AbilityCategory.Missile, 2, 4));
        }
        else if (indirectFire.Contains(type))
        {
            UnitAbility attack = CreateAttack(TargetClass.Infantry | TargetClass.Vehicle, AbilityCategory.Artillery, 2, 4);
            // CreateAttack does not set this flag, so it is changed on the returned object before
            // the object is stored.
            attack.IsDefaultRange = false;
            abilities.Add(attack);
        }
        else if (airDefense.Contains(type))
        {
            // Example: USSR_Truck_BRDM2_SAM gets Missile, while USA_AirDefense_M163 gets Burst;
            // both do 2 to 4 damage.
            abilities.Add(CreateAttack(TargetClass.Helicopter, type == UnitType.USSR_Truck_BRDM2_SAM ? AbilityCategory.Missile : AbilityCategory.Burst, 2, 4));
        }
        else if (lasers.Contains(type))
        {
            // A laser disables its target; turning it off reads the second hover icon set.
            UnitAbility attack = CreateAttack(TargetClass.Infantry | TargetClass.Vehicle | TargetClass.Helicopter, AbilityCategory.Laser, 0, 0);
            // Marked as a reaction; its damage range is 0 to 0.
            attack.IsReaction = true;
            // The object that WithHoverIcons returns is what gets stored, with empty arrays for
            // both icon sets.
            abilities.Add(attack.WithHoverIcons(new Texture[0], new Texture[0]));
        }
        // Commands name an ability by its index.
        for (int i = 0; i < abilities.Count; i++)
        {
            // Indices follow list order. For example, a tank that has the move ability gets 0 for
            // move and 1 for its cannon.
            abilities[i].SessionIndex = i;
        }
        // The array holds the same UnitAbility objects whose indices were just set.
        definition.Abilities = abilities.ToArray();

        // GetSpriteSheets must already hold the loaded sheets, because the blank texture is read
        // here as the only idle frame.
        var blank = new UnitAnimationSet(Idle: new[] { GameAccessors.GetSpriteSheets().BlankTexture });
        // One set object serves as both the normal and the alternate animation.
        definition.Animations = new[] { blank };
        definition.AltAnimations = new[] { blank };
        return definition;
    }

    /// <summary>
    /// The range is the mission's unit cap: a target count of 1 or above 27 would change how the
    /// attack is classed.
    /// </summary>
    private static UnitAbility CreateAttack(TargetClass targets, AbilityCategory effect, int minimum, int maximum)
    {
        // Every attack gets the Ability1 hotkey and the map-size constant as its target count. The
        // least and most damage go into Category and Subcategory.
        return new UnitAbility
        {
            TargetMode = AbilityKind.Attack,
            Targets = targets,
            Category = minimum,
            Subcategory = maximum,
            ActivationEffect = effect,
            TargetCount = GameConstants.DefaultMapSize,
            Hotkey = LogicalHotkey.Ability1,
        };
    }
}
