/*
 * Describes one unit ability as a mutable bag of flags, targeting data, icons and text, with
 * predicates that classify it from those fields. The With* builders and AsPassive change this
 * instance and return it, so chained calls configure one object; Clone gives a separate copy with
 * fresh icon arrays. ResolveTarget turns the targeting fields into an Outcome2, and the vehicle
 * predicates drive the title screen's planner reports.
 */
using System.Linq;


public sealed class UnitAbility : Cloneable<UnitAbility>
{
    public bool HasPairedTextures;

    public bool HasTripleTextures;

    public bool HasAltPairedTextures;

    public Maybe<LogicalHotkey> Hotkey;

    public int Category;

    public int Subcategory;

    public TargetClass Targets;

    public int TargetCount;

    /// <summary>
    /// None means no range at all, which Unit.GetAbilityCost charges as 99.
    /// </summary>
    public Maybe<int> RangeValue = MaybeHelper.None;

    public bool UsesBonusDefense;

    public bool RequiresConfirm;

    public bool IsRanged;

    public bool IsMelee;

    /// <summary>
    /// Starts true, so IsTargetedAtRange stays false until this is cleared.
    /// </summary>
    public bool IsDefaultRange = true;

    public AbilityPhase Phase;

    public bool IsFree;

    public bool IsInstant;

    public bool IsHidden;

    public bool IsCharging;

    public bool IsAura;

    public bool IsCounter;

    public bool IsBlocked;

    public bool IsSupport;

    public bool IsReaction;

    public bool IsDisabledOnMove;
    
    public bool IsEnvironmental;

    public bool IsStackable;

    public bool IsSilent;

    public AbilityCategory ActivationEffect;

    public bool IsAutoTrigger;
    
    public bool IsUnique;

    public bool IsSkippable;

    public Maybe<UnitType> RequiredUnit = MaybeHelper.None;

    public bool IsExclusive;

    public bool IsLinked;

    public string Tooltip = string.Empty;
    
    /// <summary>
    /// True when any of IsBlocked, IsDisabledOnMove, IsAura, RequiresConfirm or IsEnvironmental is
    /// set; the nesting only checks them in that order.
    /// </summary>
    public bool HasSpecialFlag()
    {
        if (!IsBlocked)
        {
            if (!IsDisabledOnMove)
            {
                if (!IsAura)
                {
                    if (!RequiresConfirm)
                    {
                        return IsEnvironmental;
                    }
                    
                    return true;
                }
                
                return true;
            }
            
            return true;
        }
        
        return true;
    }

    /// <summary>
    /// Normal means not blocked, not disabled on move, and Phase equal to None.
    /// </summary>
    public bool IsNormal()
    {
        if (!IsBlocked)
        {
            if (!IsDisabledOnMove)
            {
                return Phase == AbilityPhase.None;
            }
            
            return false;
        }
        
        return false;
    }
    
    /// <summary>
    /// Normal and without any HasSpecialFlag flag; IsBlocked and IsDisabledOnMove are tested by
    /// both calls.
    /// </summary>
    public bool IsPlainNormal()
    {
        if (IsNormal())
        {
            return !HasSpecialFlag();
        }
        
        return false;
    }
    
    public override string ToString()
    {
        return DisplayName;
    }

    /// <summary>
    /// DisplayName and Description start as the same decoded resource string; ToString returns
    /// DisplayName.
    /// </summary>
    public string DisplayName = ResourceStrings.DecodeString(604511719);

    /// <summary>
    /// Stays -1 until assigned; UnitAction.ToCommand sends it unchanged.
    /// </summary>
    public int SessionIndex = -1;

    /// <summary>
    /// Starts as one empty row, so Icons[0] exists before any With* call.
    /// </summary>
    public Texture[][] Icons = new Texture[][] 
        { new Texture[0] };

    public Maybe<Sound> ActivationSound = MaybeHelper.None;

    /// <summary>
    /// This initializer reads the sprite sheets, so they must exist before any UnitAbility is
    /// constructed, Clone included.
    /// </summary>
    public Texture Icon = 
        GameAccessors.GetSpriteSheets().EmptyTexture;

    public Texture[][] HoverIcons = new Texture[][] 
        { new Texture[0] };

    public string Description = ResourceStrings.DecodeString(604511719);

    public AbilityKind TargetMode = AbilityKind.Instant;
    
    /// <summary>
    /// Icons and HoverIcons are rebuilt row by row, so the copy's arrays can change without
    /// touching the original's while the Texture objects stay shared; Maybe values and strings are
    /// assigned directly.
    /// </summary>
    public UnitAbility Clone()
    {
        return new UnitAbility
        {
            DisplayName = this.DisplayName,
            SessionIndex = this.SessionIndex,
            Icons = this.Icons
                .Select(a => a.ToArray())
                .ToArray(),

            HasPairedTextures = this.HasPairedTextures,
            HasTripleTextures = this.HasTripleTextures,
            HasAltPairedTextures = this.HasAltPairedTextures,
            Hotkey = this.Hotkey,
            ActivationSound = this.ActivationSound,
            Icon = this.Icon,
            HoverIcons = 
                this.HoverIcons
                    .Select(a => a.Select(b => b).ToArray())
                    .ToArray(),
            Description = this.Description,
            TargetMode = this.TargetMode,
            Category = this.Category,
            Subcategory = this.Subcategory,
            Targets = this.Targets,
            TargetCount = this.TargetCount,
            RangeValue = this.RangeValue,
            UsesBonusDefense = this.UsesBonusDefense,
            RequiresConfirm = this.RequiresConfirm,
            IsRanged = this.IsRanged,
            IsMelee = this.IsMelee,
            IsDefaultRange = this.IsDefaultRange,
            Phase = this.Phase,
            IsFree = this.IsFree,
            IsInstant = this.IsInstant,
            IsHidden = this.IsHidden,
            IsCharging = this.IsCharging,
            IsAura = this.IsAura,
            IsCounter = this.IsCounter,
            IsBlocked = this.IsBlocked,
            IsSupport = this.IsSupport,
            IsReaction = this.IsReaction,
            IsDisabledOnMove = this.IsDisabledOnMove,
            IsEnvironmental = this.IsEnvironmental,
            IsStackable = this.IsStackable,
            IsSilent = this.IsSilent,
            ActivationEffect = this.ActivationEffect,
            IsAutoTrigger = this.IsAutoTrigger,
            IsUnique = this.IsUnique,
            IsSkippable = this.IsSkippable,
            RequiredUnit = this.RequiredUnit,
            IsExclusive = this.IsExclusive,
            IsLinked = this.IsLinked,
            Tooltip = this.Tooltip
        };
    }

    public bool HasTargetMode()
    {
        return TargetMode != AbilityKind.Unused;
    }
    
    /// <summary>
    /// Only AbilityKind.Instant counts; Support does not, although ResolveTarget accepts both.
    /// </summary>
    public bool IsTargeted()
    {
        return TargetMode == AbilityKind.Instant;
    }
    
    public bool IsTargetedAtRange()
    {
        if (IsTargeted())
        {
            return !IsDefaultRange;
        }
        
        return false;
    }
    
    /// <summary>
    /// TargetCount must exceed 27, and only abilities targeted at range qualify.
    /// </summary>
    public bool IsLongRange()
    {
        if (IsTargetedAtRange())
        {
            return TargetCount > 27;
        }
        
        return false;
    }
    
    /// <summary>
    /// For targeted abilities only, compares Subcategory with GameConstants.MaxCaptureZones.
    /// </summary>
    public bool IsCreateType()
    {
        if (IsTargeted())
        {
            return Subcategory == GameConstants.MaxCaptureZones;
        }
        
        return false;
    }
    
    /// <summary>
    /// All must hold: targeted, Targets holds every Vehicle bit, exactly one target, and Category
    /// equal to GameConstants.StartingTickets.
    /// </summary>
    public bool IsVehicleSingle()
    {
        if (IsTargeted() && (Targets & TargetClass.Vehicle) == TargetClass.Vehicle && TargetCount == 1)
        {
            return Category == GameConstants.StartingTickets;
        }
        
        return false;
    }
    
    /// <summary>
    /// Like IsVehicleSingle but also needs RequiresConfirm (set by AsPassive) and more than one
    /// target, and compares Subcategory with GameConstants.MaxSelectionCount.
    /// </summary>
    public bool IsVehicleGroup()
    {
        if (IsTargeted() && RequiresConfirm && (Targets & TargetClass.Vehicle) == TargetClass.Vehicle && TargetCount > 1)
        {
            return Subcategory == GameConstants.MaxSelectionCount;
        }
        
        return false;
    }
    
    /// <summary>
    /// A blocked ability returns the special outcome before the mode check, so it never throws.
    /// Otherwise a TargetMode other than Instant or Support throws GameException, a target class
    /// not wholly contained in Targets gives Never, and anything else, no target included, gives
    /// damage from Category and Subcategory.
    /// </summary>
    public Outcome2 ResolveTarget(Maybe<TargetClass> target)
    {
        if (IsBlocked)
        {
            return Outcome2.CreateSpecial();
        }

        if (TargetMode != AbilityKind.Instant && TargetMode != AbilityKind.Support)
        {
            throw new GameException(ResourceStrings.DecodeString(605416366));
        }
        
        if (target.HasValue() && !Targets.HasFlag(target.GetValue()))
        {
            return Outcome2.CreateNever();
        }
        
        return Outcome2.CreateDamage(Category, Subcategory);
    }
    
    /// <summary>
    /// True for every outcome except Never; the mode check in ResolveTarget can still throw here.
    /// </summary>
    public bool CanTarget(TargetClass tc)
    {
        return !ResolveTarget(tc).IsNever();
    }
    
    /// <summary>
    /// True when IsReaction or IsSupport is set.
    /// </summary>
    public bool HasReaction()
    {
        if (!IsReaction)
        {
            return IsSupport;
        }
        
        return true;
    }
    
    /// <summary>
    /// Replaces Icons with a single row; the texture-layout flags are left as they were.
    /// </summary>
    public UnitAbility WithIcon(
        Texture[] art)
    {
        Icons = new Texture[][] { art };
        return this;
    }
    
    public UnitAbility WithIcons(Texture[][] art)
    {
        Icons = art;
        return this;
    }
    
    /// <summary>
    /// Stores two rows and sets HasPairedTextures; layout flags set by earlier calls stay set.
    /// </summary>
    public UnitAbility WithPairedIcons(
        Texture[] art,
        Texture[] icon)

    {
        Icons = new Texture[][] { art, icon };
        HasPairedTextures = true;
        return this;
    }
    
    public UnitAbility WithTripleIcons(
        Texture[] art,
        Texture[] iconMiss,
        Texture[] iconHit)

    {
        Icons = new Texture[][] { art, iconMiss, iconHit };
        HasTripleTextures = true;
        return this;
    }

    public UnitAbility WithAltPairedIcons(
        Texture[] art,
        Texture[] scentArt)

    {
        Icons = new Texture[][] { art, scentArt };
        HasAltPairedTextures = true;
        return this;
    }

    public UnitAbility WithSound(Sound cast)
    {
        ActivationSound = cast;
        return this;
    }
    
    public UnitAbility WithIconTexture(
        Texture icon)
    {
        Icon = icon;
        return this;
    }
    
    /// <summary>
    /// Sets RequiresConfirm, which also makes HasSpecialFlag true and meets one of the
    /// IsVehicleGroup conditions.
    /// </summary>
    public UnitAbility AsPassive()
    {
        RequiresConfirm = true;
        return this;
    }

    public UnitAbility WithHoverIcons(
        Texture[] boot,
        Texture[] bind)
    {
        HoverIcons = 
            new Texture[][] 
            { boot, bind };
        
        return this;
    }
}
