/*
 * Models one unit on the hex board as public mutable fields whose identity is its Id alone:
 * Equals, both operators and the hash all use Id, so two units with the same Id but different
 * state are equal and count as one element in sets and dictionaries. The typed constructor fills
 * health values from UnitTypes definitions, Clone copies state without links to other units, and
 * the query methods derive readiness and costs from the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;


public sealed class Unit 
    : 
    IEquatable<Unit>, 
    Cloneable<Unit>
{
    public UnitID Id;

    public UnitType Type;

    public Hex Location;

    public Team Owner;

    public bool IsActive;

    public bool IsVisible;

    public List<Unit> ChildUnits = new List<Unit>();

    public bool HasCommandAura;

    public bool IsDisabled;

    public int CooldownTurns;

    public bool IsCommander;

    public bool IsFlipped;

    public Hex Origin;

    public Maybe<Unit> Transport;

    public int MaxHealth;

    public int Defense;

    public int BonusDefense;

    public bool IsVeteran;

    public int Health;

    public bool IsDetected;

    /// <summary>
    /// Defense value of a unit type that one of this type's abilities requires; 0 when none does.
    /// </summary>
    public int UpgradeHealth;
    
    public Unit()
    {
    }
    
    /// <summary>
    /// Starts active and visible with MaxHealth from the type's defense value; Id, Health and
    /// Defense stay at their defaults. Every ability with a RequiredUnit overwrites UpgradeHealth,
    /// so with several such abilities the last one wins.
    /// </summary>
    public Unit(UnitType ut, Team team)
    {
        UnitTypeDefinition typeDefinition = UnitTypes.GetDefinition(ut);

        Type = ut;
        Owner = team;

        IsActive = true;
        IsVisible = true;

        MaxHealth = typeDefinition.GetDefenseValue();
        
        foreach (UnitAbility item in typeDefinition.Abilities)
        {
            if (item.RequiredUnit.HasValue())
            {
                UnitType unitType = item.RequiredUnit.GetValue();

                UnitTypeDefinition definition = UnitTypes.GetDefinition(unitType);

                UpgradeHealth = definition.GetDefenseValue();
            }
        }
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
    
    public override bool Equals(object o)
    {
        // Null and non-Unit objects compare unequal; any Unit goes on to the Id comparison.
        Unit unit = o as Unit;
        
        if (ReferenceEquals(unit, null))
        {
            return false;
        }
        
        return this.Equals(unit);
    }

    public bool Equals(Unit other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }

        return Id == other.Id;
    }
    
    public static bool operator==(Unit a, Unit b)
    {
        // Two nulls are equal and a null never equals a unit; otherwise Equals decides by Id.
        if (ReferenceEquals(a, null))
        {
            return ReferenceEquals(b, null);
        }

        return a.Equals(b);
    }
    
    public static bool operator!=(Unit a, Unit b)
    {
        return !(a == b);
    }
    
    public override string ToString()
    {
        return string.Format(
            ResourceStrings.DecodeString(605416014),
            Owner,
            Type,
            Location,
            Health);
    }

    /// <summary>
    /// ChildUnits restarts empty and Transport as None, so the copy holds no links to other units;
    /// every other field is copied as is.
    /// </summary>
    public Unit Clone()
    {
        return new Unit 
        { 
            Id = Id, 
            Type = Type, 
            Location = Location, 
            Owner = Owner,
            IsActive = IsActive, 
            IsVisible = IsVisible, 
            ChildUnits = new List<Unit>(), 
            HasCommandAura = HasCommandAura, 
            IsDisabled = IsDisabled,
            CooldownTurns = CooldownTurns,
            IsCommander = IsCommander,
            IsFlipped = IsFlipped,
            Origin = Origin,
            Transport = MaybeHelper.None,
            MaxHealth = MaxHealth,
            Defense = Defense,
            BonusDefense = BonusDefense,
            IsVeteran = IsVeteran,
            Health = Health,
            IsDetected = IsDetected,
            UpgradeHealth = UpgradeHealth
        };
    }

    /// <summary>
    /// False only when the unit is both inactive and invisible.
    /// </summary>
    public bool IsAvailable()
    {
        if (!IsActive)
        {
            return IsVisible;
        }
        
        return true;
    }

    /// <summary>
    /// Needs both flags: active and visible.
    /// </summary>
    public bool IsFullyReady()
    {
        if (!IsActive)
        {
            return false;
        }
        
        return IsVisible;
    }

    public bool IsOnCooldown()
    {
        return CooldownTurns > 0;
    }

    /// <summary>
    /// Any remaining cooldown adds a flat 2, however many turns are left.
    /// </summary>
    public int GetCooldownCost()
    {
        if (!IsOnCooldown())
        {
            return 0;
        }
        
        return 2;
    }

    /// <summary>
    /// A type whose GetTerrainBonus is 3 costs 5 while on cooldown and 3 otherwise.
    /// </summary>
    public int GetTotalCost()
    {
        return UnitTypes.GetDefinition(Type).GetTerrainBonus() + GetCooldownCost();
    }

    public TargetClass GetTargetClass()
    {
        return Session.GetTargetClass(Type, IsFlipped);
    }

    /// <summary>
    /// An ability with no RangeValue costs 99; otherwise the cost is the range minus Defense, or
    /// minus BonusDefense when UsesBonusDefense is set, floored at 0: range 5 against 3 gives 2,
    /// and against 7 gives 0.
    /// </summary>
    public int GetAbilityCost(UnitAbility ua)
    {
        if (!ua.RangeValue.HasValue())
        {
            return 99;
        }

        int b = ua.UsesBonusDefense ?
            BonusDefense : Defense;
        
        return Math.Max(
            0,
            ua.RangeValue.GetValueOrDefault(0) - b);
    }

    /// <summary>
    /// Needs the unit's HasCommandAura flag and at least one IsAura ability on its type.
    /// </summary>
    public bool HasAuraAbility()
    {
        if (!HasCommandAura)
        {
            return false;
        }

        IEnumerable<UnitAbility> auraAbilities;

        auraAbilities = from a in (
            UnitTypes.GetDefinition(Type).Abilities)
            where a.IsAura
            select a;

        return auraAbilities.Any();
    }
}
