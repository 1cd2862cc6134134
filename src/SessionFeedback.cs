/*
 * Represents one piece of game-session feedback as a tagged union: a private kind value says which
 * event it is, and a shared pool of private fields holds that event's data. In this code,
 * instances are built through the static Create factories, which set the kind through the private
 * constructor and fill only the fields that event uses, leaving the rest at their defaults.
 * Readers test the kind with the Is methods, copy out a read-only struct view with the As methods
 * (which throw GameException on a kind mismatch), or run a callback only for a matching kind with
 * the If methods. Dispatch and Map handle every kind in one call, and ToString renders the kind
 * and its fields through a format string chosen per kind.
 */
using System;
using System.Collections.Generic;
public sealed partial class SessionFeedback
    {
    /// <summary>
    /// Read-only view of a UnitDelivered event, filled from unit, path and flag. Path holds the
    /// same list reference that the feedback stores, so changes made to the list through this view
    /// are also seen by the stored instance and by later views.
    /// </summary>
    public struct UnitDeliveredFields
      {
      public readonly Unit Subject;
      public readonly List<Hex> Path;
      /// <summary>
      /// Read from the shared flag field, which other kinds use for unrelated bools.
      /// </summary>
      public readonly bool Delivered;
      public UnitDeliveredFields(Unit subject, List<Hex> path, bool delivered)
        {
        Subject = subject;
        Path = path;
        Delivered = delivered;
        }
      }
    /// <summary>
    /// Same shape as UnitMovedFields and filled from the same three fields; only the kind of the
    /// source feedback decides which of the two views a reader gets.
    /// </summary>
    public struct UnitDeployedFields
      {
      public readonly Unit Subject;
      public readonly List<Hex> Path;
      /// <summary>
      /// Read from the session field, which only the deployed and moved kinds set; every other kind
      /// leaves it at its default.
      /// </summary>
      public readonly Maybe<Session> Session;
      public UnitDeployedFields(Unit subject, List<Hex> path, Maybe<Session> session)
        {
        Subject = subject;
        Path = path;
        Session = session;
        }
      }
    /// <summary>
    /// Single-unit view whose only value comes from the unit field; several other kinds have views
    /// of this same form.
    /// </summary>
    public struct UnitDiedFields
      {
      public readonly Unit Subject;
      public UnitDiedFields(Unit subject)
        {
        Subject = subject;
        }
      }
    /// <summary>
    /// Unlike the other single-unit views, this one exposes the unit as TurnedOffSubject, even
    /// though its value is still read from the shared unit field.
    /// </summary>
    public struct UnitLaserTurnedOffFields
      {
      public readonly Unit TurnedOffSubject;
      public UnitLaserTurnedOffFields(Unit subject)
        {
        TurnedOffSubject = subject;
        }
      }
    /// <summary>
    /// One bool separates the two outcomes this event covers, read from the shared flag field.
    /// </summary>
    public struct UnitLandedOrTookOffFields
      {
      public readonly Unit Subject;
      public readonly bool Landed;
      public UnitLandedOrTookOffFields(Unit subject, bool landed)
        {
        Subject = subject;
        Landed = landed;
        }
      }
    /// <summary>
    /// View returned for the UnitFiredArtilleryAtNothing kind. Cell comes from the cell field,
    /// Ability from ability, and Distance from ratio, the same float that UnitAttacked exposes as
    /// Range.
    /// </summary>
    public struct UnitFiredArtilleryFields
      {
      public readonly Unit Shooter;
      public readonly Hex Cell;
      public readonly UnitAbility Ability;
      /// <summary>
      /// Holds whatever float was passed to CreateUnitFiredArtilleryAtNothing, unchanged.
      /// </summary>
      public readonly float Distance;
      public UnitFiredArtilleryFields(Unit shooter, Hex cell, UnitAbility ability, float distance)
        {
        Shooter = shooter;
        Cell = cell;
        Ability = ability;
        Distance = distance;
        }
      }
    /// <summary>
    /// Consumer and Consumed come from unit and otherUnit, and Amount from amount. For UnitAttacked
    /// the same amount field holds Damage.
    /// </summary>
    public struct UnitConsumedFields
      {
      public readonly Unit Consumer;
      public readonly Unit Consumed;
      public readonly int Amount;
      public UnitConsumedFields(Unit consumer, Unit consumed, int amount)
        {
        Consumer = consumer;
        Consumed = consumed;
        Amount = amount;
        }
      }
    /// <summary>
    /// Single-unit view filled from unit alone.
    /// </summary>
    public struct UnitReloadedFields
      {
      public readonly Unit Subject;
      public UnitReloadedFields(Unit subject)
        {
        Subject = subject;
        }
      }
    /// <summary>
    /// Team is read from the shared team field, which also carries TurnEnded's team and
    /// PingAttack's sender.
    /// </summary>
    public struct TurnStartedFields
      {
      public readonly Team Team;
      public TurnStartedFields(Team team)
        {
        Team = team;
        }
      }
    /// <summary>
    /// Subject comes from unit and Source from otherUnit, the field that holds the target for
    /// attacks and the consumed unit for consumption.
    /// </summary>
    public struct UnitHitByMinesFields
      {
      public readonly Unit Subject;
      public readonly Unit Source;
      public UnitHitByMinesFields(Unit subject, Unit source)
        {
        Subject = subject;
        Source = source;
        }
      }
    /// <summary>
    /// Single-unit view filled from unit alone.
    /// </summary>
    public struct UnitReattachedFields
      {
      public readonly Unit Subject;
      public UnitReattachedFields(Unit subject)
        {
        Subject = subject;
        }
      }
    /// <summary>
    /// Single-unit view filled from unit alone.
    /// </summary>
    public struct UnitPreparedFields
      {
      public readonly Unit Subject;
      public UnitPreparedFields(Unit subject)
        {
        Subject = subject;
        }
      }
    /// <summary>
    /// Widest view: eight values mapped from unit, otherUnit, ability, helper, amount, otherAmount,
    /// flag and ratio, in that order. For example, CreateUnitAttacked(a, b, w, s, 12, 30, true,
    /// 2.5f) stores amount 12, otherAmount 30, flag true and ratio 2.5, and AsUnitAttacked returns
    /// them as Damage 12, Remaining 30, Flagged true and Range 2.5.
    /// </summary>
    public struct UnitAttackedFields
      {
      public readonly Unit Attacker;
      public readonly Unit Target;
      public readonly UnitAbility Weapon;
      /// <summary>
      /// Read from helper, which only CreateUnitAttacked sets.
      /// </summary>
      public readonly Unit Spotter;
      public readonly int Damage;
      /// <summary>
      /// Read from otherAmount, which only CreateUnitAttacked sets.
      /// </summary>
      public readonly int Remaining;
      public readonly bool Flagged;
      public readonly float Range;
      public UnitAttackedFields(Unit attacker, Unit target, UnitAbility weapon, Unit spotter, int damage, int remaining, bool flagged, float range)
        {
        Attacker = attacker;
        Target = target;
        Weapon = weapon;
        Spotter = spotter;
        Damage = damage;
        Remaining = remaining;
        Flagged = flagged;
        Range = range;
        }
      }
    /// <summary>
    /// Single-unit view filled from unit alone.
    /// </summary>
    public struct UnitSmokedFields
      {
      public readonly Unit Subject;
      public UnitSmokedFields(Unit subject)
        {
        Subject = subject;
        }
      }
    /// <summary>
    /// Same single field as TurnStartedFields; only the source kind differs.
    /// </summary>
    public struct TurnEndedFields
      {
      public readonly Team Team;
      public TurnEndedFields(Team team)
        {
        Team = team;
        }
      }
    /// <summary>
    /// Active is read from flag. This kind sets no unit, team or cell, so those fields stay at
    /// their defaults.
    /// </summary>
    public struct AirstrikeStateChangedFields
      {
      public readonly bool Active;
      public AirstrikeStateChangedFields(bool active)
        {
        Active = active;
        }
      }

    /// <summary>
    /// This kind carries no data.
    /// </summary>
    public struct NuclearWeaponDetonatedFields
      {
      }

    /// <summary>
    /// Single-unit view filled from unit alone.
    /// </summary>
    public struct UnitDroppedMinesFields
      {
      public readonly Unit Subject;
      public UnitDroppedMinesFields(Unit subject)
        {
        Subject = subject;
        }
      }

    /// <summary>
    /// Single-unit view filled from unit alone; Describe gives this kind its own format id.
    /// </summary>
    public struct UnitHitByAirstrikeFields
      {
      public readonly Unit Subject;
      public UnitHitByAirstrikeFields(Unit subject)
        {
        Subject = subject;
        }
      }
    /// <summary>
    /// Mirrors UnitDeployedFields field for field and is built from the same unit, path and session
    /// fields.
    /// </summary>
    public struct UnitMovedFields
      {
      public readonly Unit Subject;
      public readonly List<Hex> Path;
      public readonly Maybe<Session> Session;
      public UnitMovedFields(Unit subject, List<Hex> path, Maybe<Session> session)
        {
        Subject = subject;
        Path = path;
        Session = session;
        }
      }
    /// <summary>
    /// Sender and Recipient come from team and otherTeam, and Cell from cell, the field that
    /// UnitFiredArtilleryAtNothing also uses for its target.
    /// </summary>
    public struct PingAttackFields
      {
      public readonly Team Sender;
      public readonly Hex Cell;
      public readonly Team Recipient;
      public PingAttackFields(Team sender, Hex cell, Team recipient)
        {
        Sender = sender;
        Cell = cell;
        Recipient = recipient;
        }
      }
    /// <summary>
    /// Text is read from the text field, which only CreateError sets.
    /// </summary>
    public struct ErrorFields
      {
      public readonly string Text;
      public ErrorFields(string text)
        {
        Text = text;
        }
      }
    /// <summary>
    /// Private discriminator. Its members line up one to one with the Create, Is, As and If
    /// methods, the cases of Describe, and the parameters of Dispatch and Map. A new member left
    /// out of those switches makes Dispatch call nothing, makes Map return default(T), and makes
    /// Describe throw.
    /// </summary>
    private enum SessionFeedbackKind
      {
      UnitDeployed,
      UnitDelivered,
      UnitMoved,
      UnitDied,
      UnitSmoked,
      PingAttack,
      UnitAttacked,
      UnitFiredArtilleryAtNothing,
      UnitLandedOrTookOff,
      UnitPrepared,
      UnitReloaded,
      UnitHitByAirstrike,
      UnitConsumed,
      UnitLaserTurnedOff,
      UnitReattached,
      UnitDroppedMines,
      UnitHitByMines,
      TurnEnded,
      TurnStarted,
      AirstrikeStateChanged,
      NuclearWeaponDetonated,
      Error
      }
    /// <summary>
    /// Set once in the constructor and never reassigned, so an instance's kind is fixed. Every Is,
    /// As and If method, and each switch, compares against it.
    /// </summary>
    private readonly SessionFeedback.SessionFeedbackKind type;
    /// <summary>
    /// The fields from here on form a shared payload pool: each kind uses a subset, and any field a
    /// kind does not use keeps its default value. unit holds the main actor for every unit event,
    /// whether subject, attacker, shooter or consumer.
    /// </summary>
    private Unit unit;
    /// <summary>
    /// Set only by the deployed, delivered and moved factories, and stored as the caller's list
    /// reference, not as a copy.
    /// </summary>
    private List<Hex> path;
    private Maybe<Session> session;
    /// <summary>
    /// Reused for four meanings depending on kind: delivered, landed, the attack's flagged value,
    /// and airstrike active.
    /// </summary>
    private bool flag;
    /// <summary>
    /// Turn team for TurnStarted and TurnEnded, and the sender for PingAttack.
    /// </summary>
    private Team team;
    /// <summary>
    /// Target hex for PingAttack and UnitFiredArtilleryAtNothing.
    /// </summary>
    private Hex cell;
    private Team otherTeam;
    /// <summary>
    /// Second unit: the attack target, the consumed unit, or the mine source.
    /// </summary>
    private Unit otherUnit;
    private UnitAbility ability;
    private Unit helper;
    /// <summary>
    /// Damage for UnitAttacked, or the consumed amount for UnitConsumed.
    /// </summary>
    private int amount;
    private int otherAmount;
    /// <summary>
    /// Float shared by UnitAttacked, exposed as Range, and UnitFiredArtilleryAtNothing, exposed as
    /// Distance.
    /// </summary>
    private float ratio;
    private string text;
    /// <summary>
    /// Private, so in this code an instance is obtained through a Create method. Each factory's
    /// object initializer runs after this constructor, filling payload fields once the kind is set.
    /// </summary>
    private SessionFeedback(SessionFeedback.SessionFeedbackKind kind)
      {
      type = kind;
      }
    /// <summary>
    /// Deployed and moved events store the same three values; only the kind passed here decides
    /// which As, If, Dispatch or Map branch sees them.
    /// </summary>
    public static SessionFeedback CreateUnitDeployed(Unit subject, List<Hex> hexes, Maybe<Session> load)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitDeployed){ unit = subject, path = hexes, session = load };
      }
    /// <summary>
    /// delivered lands in the shared flag field.
    /// </summary>
    public static SessionFeedback CreateUnitDelivered(Unit subject, List<Hex> hexes, bool delivered)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitDelivered){ unit = subject, path = hexes, flag = delivered };
      }
    public static SessionFeedback CreateUnitMoved(Unit subject, List<Hex> hexes, Maybe<Session> load)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitMoved){ unit = subject, path = hexes, session = load };
      }
    /// <summary>
    /// Sets only unit; every other payload field stays at its default.
    /// </summary>
    public static SessionFeedback CreateUnitDied(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitDied){ unit = subject };
      }
    public static SessionFeedback CreateUnitSmoked(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitSmoked){ unit = subject };
      }
    /// <summary>
    /// The target hex goes to cell, while sender and recipient are stored in team and otherTeam
    /// respectively.
    /// </summary>
    public static SessionFeedback CreatePingAttack(Team sender, Hex target, Team recipient)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.PingAttack){ team = sender, cell = target, otherTeam = recipient };
      }
    /// <summary>
    /// Arguments map by position onto the pool. Swapping damage and remaining in this initializer
    /// would swap Damage and Remaining in every reader.
    /// </summary>
    public static SessionFeedback CreateUnitAttacked(Unit attacker, Unit target, UnitAbility weapon, Unit spotter, int damage, int remaining, bool flagged, float range)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitAttacked){ unit = attacker, otherUnit = target, ability = weapon, helper = spotter, amount = damage, otherAmount = remaining, flag = flagged, ratio = range };
      }
    /// <summary>
    /// The target goes to cell and the distance to ratio.
    /// </summary>
    public static SessionFeedback CreateUnitFiredArtilleryAtNothing(Unit shooter, Hex target, UnitAbility weapon, float distance)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing){ unit = shooter, cell = target, ability = weapon, ratio = distance };
      }
    /// <summary>
    /// landed is stored in the shared flag field.
    /// </summary>
    public static SessionFeedback CreateUnitLandedOrTookOff(Unit subject, bool landed)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff){ unit = subject, flag = landed };
      }
    public static SessionFeedback CreateUnitPrepared(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitPrepared){ unit = subject };
      }
    public static SessionFeedback CreateUnitReloaded(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitReloaded){ unit = subject };
      }
    public static SessionFeedback CreateUnitHitByAirstrike(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike){ unit = subject };
      }
    /// <summary>
    /// consumedAmount is stored in amount, the same field UnitAttacked uses for damage.
    /// </summary>
    public static SessionFeedback CreateUnitConsumed(Unit consumer, Unit consumed, int consumedAmount)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitConsumed){ unit = consumer, otherUnit = consumed, amount = consumedAmount };
      }
    public static SessionFeedback CreateUnitLaserTurnedOff(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff){ unit = subject };
      }
    public static SessionFeedback CreateUnitReattached(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitReattached){ unit = subject };
      }
    public static SessionFeedback CreateUnitDroppedMines(Unit subject)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitDroppedMines){ unit = subject };
      }
    /// <summary>
    /// source is stored in otherUnit.
    /// </summary>
    public static SessionFeedback CreateUnitHitByMines(Unit subject, Unit source)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.UnitHitByMines){ unit = subject, otherUnit = source };
      }
    /// <summary>
    /// TurnEnded and TurnStarted store the same team field; only the kind tells them apart.
    /// </summary>
    public static SessionFeedback CreateTurnEnded(Team turnTeam)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.TurnEnded){ team = turnTeam };
      }
    public static SessionFeedback CreateTurnStarted(Team turnTeam)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.TurnStarted){ team = turnTeam };
      }
    /// <summary>
    /// Sets only flag; every unit, team and cell field stays at its default.
    /// </summary>
    public static SessionFeedback CreateAirstrikeStateChanged(bool active)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged){ flag = active };
      }
    /// <summary>
    /// No payload at all; only the kind is set.
    /// </summary>
    public static SessionFeedback CreateNuclearWeaponDetonated()
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated);
      }
    /// <summary>
    /// message is stored as given, null included, and is later passed to Describe's format call
    /// unchanged.
    /// </summary>
    public static SessionFeedback CreateError(string message)
      {
      return new SessionFeedback(SessionFeedback.SessionFeedbackKind.Error){ text = message };
      }
    /// <summary>
    /// Each Is method is a plain comparison of type with one kind, so for any instance built by a
    /// Create method exactly one of them returns true.
    /// </summary>
    public bool IsUnitDeployed()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitDeployed;
      }
    public bool IsUnitDelivered()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitDelivered;
      }
    public bool IsUnitMoved()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitMoved;
      }
    public bool IsUnitDied()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitDied;
      }
    public bool IsUnitSmoked()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitSmoked;
      }
    /// <summary>
    /// True for a PingAttack feedback only.
    /// </summary>
    public bool IsPingAttack()
      {
      return type == SessionFeedback.SessionFeedbackKind.PingAttack;
      }
    /// <summary>
    /// True for a UnitAttacked feedback only.
    /// </summary>
    public bool IsUnitAttacked()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitAttacked;
      }
    public bool IsUnitFiredArtilleryAtNothing()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing;
      }
    public bool IsUnitLandedOrTookOff()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff;
      }
    public bool IsUnitPrepared()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitPrepared;
      }
    public bool IsUnitReloaded()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitReloaded;
      }
    public bool IsUnitHitByAirstrike()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike;
      }
    public bool IsUnitConsumed()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitConsumed;
      }
    public bool IsUnitLaserTurnedOff()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff;
      }
    public bool IsUnitReattached()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitReattached;
      }
    public bool IsUnitDroppedMines()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitDroppedMines;
      }
    public bool IsUnitHitByMines()
      {
      return type == SessionFeedback.SessionFeedbackKind.UnitHitByMines;
      }
    public bool IsTurnEnded()
      {
      return type == SessionFeedback.SessionFeedbackKind.TurnEnded;
      }
    public bool IsTurnStarted()
      {
      return type == SessionFeedback.SessionFeedbackKind.TurnStarted;
      }
    public bool IsAirstrikeStateChanged()
      {
      return type == SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged;
      }
    public bool IsNuclearWeaponDetonated()
      {
      return type == SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated;
      }
    /// <summary>
    /// True only for instances from CreateError.
    /// </summary>
    public bool IsError()
      {
      return type == SessionFeedback.SessionFeedbackKind.Error;
      }
    /// <summary>
    /// Each As method checks the kind first and throws GameException if it differs, so calling the
    /// wrong accessor fails instead of returning unrelated or default fields. All accessors pass
    /// the same resource id for the exception message.
    /// </summary>
    public SessionFeedback.UnitDeployedFields AsUnitDeployed()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitDeployed)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      // A new struct is built on each call from the current field values; its values are copies,
      // though the path list reference is shared with the feedback.
      SessionFeedback.UnitDeployedFields fields = new SessionFeedback.UnitDeployedFields(this.unit, this.path, this.session);
      return fields;
      }
    public SessionFeedback.UnitDeliveredFields AsUnitDelivered()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitDelivered)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitDeliveredFields fields = new SessionFeedback.UnitDeliveredFields(this.unit, this.path, this.flag);
      return fields;
      }
    public SessionFeedback.UnitMovedFields AsUnitMoved()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitMoved)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitMovedFields fields = new SessionFeedback.UnitMovedFields(this.unit, this.path, this.session);
      return fields;
      }
    public SessionFeedback.UnitDiedFields AsUnitDied()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitDied)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitDiedFields fields = new SessionFeedback.UnitDiedFields(this.unit);
      return fields;
      }
    public SessionFeedback.UnitSmokedFields AsUnitSmoked()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitSmoked)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitSmokedFields fields = new SessionFeedback.UnitSmokedFields(this.unit);
      return fields;
      }
    /// <summary>
    /// Returns sender, target cell and recipient, in that order.
    /// </summary>
    public SessionFeedback.PingAttackFields AsPingAttack()
      {
      if(type != SessionFeedback.SessionFeedbackKind.PingAttack)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.PingAttackFields fields = new SessionFeedback.PingAttackFields(this.team, this.cell, this.otherTeam);
      return fields;
      }
    /// <summary>
    /// Guarded like the others; on a match it copies all eight attack values out of the pool.
    /// </summary>
    public SessionFeedback.UnitAttackedFields AsUnitAttacked()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitAttacked)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitAttackedFields fields = new SessionFeedback.UnitAttackedFields(this.unit, this.otherUnit, this.ability, this.helper, this.amount, this.otherAmount, this.flag, this.ratio);
      return fields;
      }
    /// <summary>
    /// Returns UnitFiredArtilleryFields. The accessor name and the struct name differ, so find this
    /// kind's view by its struct type.
    /// </summary>
    public SessionFeedback.UnitFiredArtilleryFields AsUnitFiredArtilleryAtNothing()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitFiredArtilleryFields fields = new SessionFeedback.UnitFiredArtilleryFields(this.unit, this.cell, this.ability, this.ratio);
      return fields;
      }
    public SessionFeedback.UnitLandedOrTookOffFields AsUnitLandedOrTookOff()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitLandedOrTookOffFields fields = new SessionFeedback.UnitLandedOrTookOffFields(this.unit, this.flag);
      return fields;
      }
    public SessionFeedback.UnitPreparedFields AsUnitPrepared()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitPrepared)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitPreparedFields fields = new SessionFeedback.UnitPreparedFields(this.unit);
      return fields;
      }
    public SessionFeedback.UnitReloadedFields AsUnitReloaded()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitReloaded)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitReloadedFields fields = new SessionFeedback.UnitReloadedFields(this.unit);
      return fields;
      }
    public SessionFeedback.UnitHitByAirstrikeFields AsUnitHitByAirstrike()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitHitByAirstrikeFields fields = new SessionFeedback.UnitHitByAirstrikeFields(this.unit);
      return fields;
      }
    /// <summary>
    /// On a match, returns unit, otherUnit and amount as Consumer, Consumed and Amount.
    /// </summary>
    public SessionFeedback.UnitConsumedFields AsUnitConsumed()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitConsumed)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitConsumedFields fields = new SessionFeedback.UnitConsumedFields(this.unit, this.otherUnit, this.amount);
      return fields;
      }
    public SessionFeedback.UnitLaserTurnedOffFields AsUnitLaserTurnedOff()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitLaserTurnedOffFields fields = new SessionFeedback.UnitLaserTurnedOffFields(this.unit);
      return fields;
      }
    public SessionFeedback.UnitReattachedFields AsUnitReattached()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitReattached)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitReattachedFields fields = new SessionFeedback.UnitReattachedFields(this.unit);
      return fields;
      }
    public SessionFeedback.UnitDroppedMinesFields AsUnitDroppedMines()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitDroppedMines)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitDroppedMinesFields fields = new SessionFeedback.UnitDroppedMinesFields(this.unit);
      return fields;
      }
    public SessionFeedback.UnitHitByMinesFields AsUnitHitByMines()
      {
      if(type != SessionFeedback.SessionFeedbackKind.UnitHitByMines)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.UnitHitByMinesFields fields = new SessionFeedback.UnitHitByMinesFields(this.unit, this.otherUnit);
      return fields;
      }
    /// <summary>
    /// Guarded like the others; on a match it returns only the team.
    /// </summary>
    public SessionFeedback.TurnEndedFields AsTurnEnded()
      {
      if(type != SessionFeedback.SessionFeedbackKind.TurnEnded)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.TurnEndedFields fields = new SessionFeedback.TurnEndedFields(this.team);
      return fields;
      }
    public SessionFeedback.TurnStartedFields AsTurnStarted()
      {
      if(type != SessionFeedback.SessionFeedbackKind.TurnStarted)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.TurnStartedFields fields = new SessionFeedback.TurnStartedFields(this.team);
      return fields;
      }
    public SessionFeedback.AirstrikeStateChangedFields AsAirstrikeStateChanged()
      {
      if(type != SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.AirstrikeStateChangedFields fields = new SessionFeedback.AirstrikeStateChangedFields(this.flag);
      return fields;
      }
    /// <summary>
    /// Guarded like the others, so a call on any other kind still throws.
    /// </summary>
    public SessionFeedback.NuclearWeaponDetonatedFields AsNuclearWeaponDetonated()
      {
      if(type != SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      // With no fields to copy, the default struct value is returned once the kind check passes.
      return default(SessionFeedback.NuclearWeaponDetonatedFields);
      }
    /// <summary>
    /// On a match, returns the stored text, which may be null if CreateError received null.
    /// </summary>
    public SessionFeedback.ErrorFields AsError()
      {
      if(type != SessionFeedback.SessionFeedbackKind.Error)
        {
        throw new GameException(ResourceStrings.DecodeString(604557396));
        }
      SessionFeedback.ErrorFields fields = new SessionFeedback.ErrorFields(this.text);
      return fields;
      }
    /// <summary>
    /// Unlike As, the If methods never throw on a mismatched kind; they just skip the callback.
    /// When the kind matches, the callback runs before the method returns, and a null callback then
    /// throws NullReferenceException. On a mismatch the callback is never touched.
    /// </summary>
    public void IfUnitDeployed(Action<SessionFeedback.UnitDeployedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitDeployed)
        {
        // The view is built inline, so the If path does not go through the As guard.
        action(new SessionFeedback.UnitDeployedFields(this.unit, this.path, this.session));
        }
      }
    public void IfUnitDelivered(Action<SessionFeedback.UnitDeliveredFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitDelivered)
        {
        action(new SessionFeedback.UnitDeliveredFields(this.unit, this.path, this.flag));
        }
      }
    public void IfUnitMoved(Action<SessionFeedback.UnitMovedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitMoved)
        {
        action(new SessionFeedback.UnitMovedFields(this.unit, this.path, this.session));
        }
      }
    public void IfUnitDied(Action<SessionFeedback.UnitDiedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitDied)
        {
        action(new SessionFeedback.UnitDiedFields(this.unit));
        }
      }
    public void IfUnitSmoked(Action<SessionFeedback.UnitSmokedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitSmoked)
        {
        action(new SessionFeedback.UnitSmokedFields(this.unit));
        }
      }
    public void IfPingAttack(Action<SessionFeedback.PingAttackFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.PingAttack)
        {
        action(new SessionFeedback.PingAttackFields(this.team, this.cell, this.otherTeam));
        }
      }
    /// <summary>
    /// Same pattern; the callback receives all eight attack values only when the kind is
    /// UnitAttacked.
    /// </summary>
    public void IfUnitAttacked(Action<SessionFeedback.UnitAttackedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitAttacked)
        {
        action(new SessionFeedback.UnitAttackedFields(this.unit, this.otherUnit, this.ability, this.helper, this.amount, this.otherAmount, this.flag, this.ratio));
        }
      }
    /// <summary>
    /// Passes UnitFiredArtilleryFields, the same view AsUnitFiredArtilleryAtNothing returns.
    /// </summary>
    public void IfUnitFiredArtilleryAtNothing(Action<SessionFeedback.UnitFiredArtilleryFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing)
        {
        action(new SessionFeedback.UnitFiredArtilleryFields(this.unit, this.cell, this.ability, this.ratio));
        }
      }
    public void IfUnitLandedOrTookOff(Action<SessionFeedback.UnitLandedOrTookOffFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff)
        {
        action(new SessionFeedback.UnitLandedOrTookOffFields(this.unit, this.flag));
        }
      }
    public void IfUnitPrepared(Action<SessionFeedback.UnitPreparedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitPrepared)
        {
        action(new SessionFeedback.UnitPreparedFields(this.unit));
        }
      }
    public void IfUnitReloaded(Action<SessionFeedback.UnitReloadedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitReloaded)
        {
        action(new SessionFeedback.UnitReloadedFields(this.unit));
        }
      }
    public void IfUnitHitByAirstrike(Action<SessionFeedback.UnitHitByAirstrikeFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike)
        {
        action(new SessionFeedback.UnitHitByAirstrikeFields(this.unit));
        }
      }
    public void IfUnitConsumed(Action<SessionFeedback.UnitConsumedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitConsumed)
        {
        action(new SessionFeedback.UnitConsumedFields(this.unit, this.otherUnit, this.amount));
        }
      }
    public void IfUnitLaserTurnedOff(Action<SessionFeedback.UnitLaserTurnedOffFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff)
        {
        action(new SessionFeedback.UnitLaserTurnedOffFields(this.unit));
        }
      }
    public void IfUnitReattached(Action<SessionFeedback.UnitReattachedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitReattached)
        {
        action(new SessionFeedback.UnitReattachedFields(this.unit));
        }
      }
    public void IfUnitDroppedMines(Action<SessionFeedback.UnitDroppedMinesFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitDroppedMines)
        {
        action(new SessionFeedback.UnitDroppedMinesFields(this.unit));
        }
      }
    public void IfUnitHitByMines(Action<SessionFeedback.UnitHitByMinesFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.UnitHitByMines)
        {
        action(new SessionFeedback.UnitHitByMinesFields(this.unit, this.otherUnit));
        }
      }
    public void IfTurnEnded(Action<SessionFeedback.TurnEndedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.TurnEnded)
        {
        action(new SessionFeedback.TurnEndedFields(this.team));
        }
      }
    public void IfTurnStarted(Action<SessionFeedback.TurnStartedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.TurnStarted)
        {
        action(new SessionFeedback.TurnStartedFields(this.team));
        }
      }
    public void IfAirstrikeStateChanged(Action<SessionFeedback.AirstrikeStateChangedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged)
        {
        action(new SessionFeedback.AirstrikeStateChangedFields(this.flag));
        }
      }
    public void IfNuclearWeaponDetonated(Action<SessionFeedback.NuclearWeaponDetonatedFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated)
        {
        // The callback gets the default empty struct, since this kind has no payload.
        action(default(SessionFeedback.NuclearWeaponDetonatedFields));
        }
      }
    /// <summary>
    /// Runs the callback only for instances from CreateError.
    /// </summary>
    public void IfError(Action<SessionFeedback.ErrorFields> action)
      {
      if(type == SessionFeedback.SessionFeedbackKind.Error)
        {
        action(new SessionFeedback.ErrorFields(this.text));
        }
      }
    /// <summary>
    /// Switches on type and calls exactly one callback, the one matching the kind; the others are
    /// never invoked. Null may be passed for kinds that cannot occur, but a null callback for the
    /// actual kind throws NullReferenceException when called. A kind with no case falls through,
    /// and nothing is called.
    /// </summary>
    public void Dispatch(Action<SessionFeedback.UnitDeployedFields> onUnitDeployed, Action<SessionFeedback.UnitDeliveredFields> onUnitDelivered, Action<SessionFeedback.UnitMovedFields> onUnitMoved, Action<SessionFeedback.UnitDiedFields> onUnitDied, Action<SessionFeedback.UnitSmokedFields> onUnitSmoked, Action<SessionFeedback.PingAttackFields> onPingAttack, Action<SessionFeedback.UnitAttackedFields> onUnitAttacked, Action<SessionFeedback.UnitFiredArtilleryFields> onUnitFiredArtilleryAtNothing, Action<SessionFeedback.UnitLandedOrTookOffFields> onUnitLandedOrTookOff, Action<SessionFeedback.UnitPreparedFields> onUnitPrepared, Action<SessionFeedback.UnitReloadedFields> onUnitReloaded, Action<SessionFeedback.UnitHitByAirstrikeFields> onUnitHitByAirstrike, Action<SessionFeedback.UnitConsumedFields> onUnitConsumed, Action<SessionFeedback.UnitLaserTurnedOffFields> onUnitLaserTurnedOff, Action<SessionFeedback.UnitReattachedFields> onUnitReattached, Action<SessionFeedback.UnitDroppedMinesFields> onUnitDroppedMines, Action<SessionFeedback.UnitHitByMinesFields> onUnitHitByMines, Action<SessionFeedback.TurnEndedFields> onTurnEnded, Action<SessionFeedback.TurnStartedFields> onTurnStarted, Action<SessionFeedback.AirstrikeStateChangedFields> onAirstrikeStateChanged, Action<SessionFeedback.NuclearWeaponDetonatedFields> onNuclearWeaponDetonated, Action<SessionFeedback.ErrorFields> onError)
      {
      switch(this.type)
        {
        case SessionFeedback.SessionFeedbackKind.UnitDeployed:
          // The As call inside a matching case cannot reach its mismatch throw, because the switch
          // has already confirmed the kind.
          onUnitDeployed(this.AsUnitDeployed());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitDelivered:
          onUnitDelivered(this.AsUnitDelivered());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitMoved:
          onUnitMoved(this.AsUnitMoved());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitDied:
          onUnitDied(this.AsUnitDied());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitSmoked:
          onUnitSmoked(this.AsUnitSmoked());
          break;
        case SessionFeedback.SessionFeedbackKind.PingAttack:
          onPingAttack(this.AsPingAttack());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitAttacked:
          onUnitAttacked(this.AsUnitAttacked());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing:
          onUnitFiredArtilleryAtNothing(this.AsUnitFiredArtilleryAtNothing());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff:
          onUnitLandedOrTookOff(this.AsUnitLandedOrTookOff());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitPrepared:
          onUnitPrepared(this.AsUnitPrepared());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitReloaded:
          onUnitReloaded(this.AsUnitReloaded());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike:
          onUnitHitByAirstrike(this.AsUnitHitByAirstrike());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitConsumed:
          onUnitConsumed(this.AsUnitConsumed());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff:
          onUnitLaserTurnedOff(this.AsUnitLaserTurnedOff());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitReattached:
          onUnitReattached(this.AsUnitReattached());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitDroppedMines:
          onUnitDroppedMines(this.AsUnitDroppedMines());
          break;
        case SessionFeedback.SessionFeedbackKind.UnitHitByMines:
          onUnitHitByMines(this.AsUnitHitByMines());
          break;
        case SessionFeedback.SessionFeedbackKind.TurnEnded:
          onTurnEnded(this.AsTurnEnded());
          break;
        case SessionFeedback.SessionFeedbackKind.TurnStarted:
          onTurnStarted(this.AsTurnStarted());
          break;
        case SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged:
          onAirstrikeStateChanged(this.AsAirstrikeStateChanged());
          break;
        case SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated:
          // The empty view comes from AsNuclearWeaponDetonated, which returns the default struct.
          onNuclearWeaponDetonated(this.AsNuclearWeaponDetonated());
          break;
        case SessionFeedback.SessionFeedbackKind.Error:
          // Last case; after it the switch has no default, so an unmatched kind returns without
          // any call.
          onError(this.AsError());
          break;
        }
      }
    /// <summary>
    /// Same selection as Dispatch, but it returns the chosen function's result. For example, with
    /// type UnitDied, Map returns onUnitDied(AsUnitDied()) and ignores the other 21 functions.
    /// </summary>
    public T Map<T>(Func<SessionFeedback.UnitDeployedFields, T> onUnitDeployed, Func<SessionFeedback.UnitDeliveredFields, T> onUnitDelivered, Func<SessionFeedback.UnitMovedFields, T> onUnitMoved, Func<SessionFeedback.UnitDiedFields, T> onUnitDied, Func<SessionFeedback.UnitSmokedFields, T> onUnitSmoked, Func<SessionFeedback.PingAttackFields, T> onPingAttack, Func<SessionFeedback.UnitAttackedFields, T> onUnitAttacked, Func<SessionFeedback.UnitFiredArtilleryFields, T> onUnitFiredArtilleryAtNothing, Func<SessionFeedback.UnitLandedOrTookOffFields, T> onUnitLandedOrTookOff, Func<SessionFeedback.UnitPreparedFields, T> onUnitPrepared, Func<SessionFeedback.UnitReloadedFields, T> onUnitReloaded, Func<SessionFeedback.UnitHitByAirstrikeFields, T> onUnitHitByAirstrike, Func<SessionFeedback.UnitConsumedFields, T> onUnitConsumed, Func<SessionFeedback.UnitLaserTurnedOffFields, T> onUnitLaserTurnedOff, Func<SessionFeedback.UnitReattachedFields, T> onUnitReattached, Func<SessionFeedback.UnitDroppedMinesFields, T> onUnitDroppedMines, Func<SessionFeedback.UnitHitByMinesFields, T> onUnitHitByMines, Func<SessionFeedback.TurnEndedFields, T> onTurnEnded, Func<SessionFeedback.TurnStartedFields, T> onTurnStarted, Func<SessionFeedback.AirstrikeStateChangedFields, T> onAirstrikeStateChanged, Func<SessionFeedback.NuclearWeaponDetonatedFields, T> onNuclearWeaponDetonated, Func<SessionFeedback.ErrorFields, T> onError)
      {
      switch(this.type)
        {
        case SessionFeedback.SessionFeedbackKind.UnitDeployed:
          {
          // Each case returns directly, so no later case runs once one matches.
          T result = onUnitDeployed(this.AsUnitDeployed());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitDelivered:
          {
          T result = onUnitDelivered(this.AsUnitDelivered());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitMoved:
          {
          T result = onUnitMoved(this.AsUnitMoved());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitDied:
          {
          T result = onUnitDied(this.AsUnitDied());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitSmoked:
          {
          T result = onUnitSmoked(this.AsUnitSmoked());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.PingAttack:
          {
          T result = onPingAttack(this.AsPingAttack());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitAttacked:
          {
          T result = onUnitAttacked(this.AsUnitAttacked());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing:
          {
          T result = onUnitFiredArtilleryAtNothing(this.AsUnitFiredArtilleryAtNothing());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff:
          {
          T result = onUnitLandedOrTookOff(this.AsUnitLandedOrTookOff());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitPrepared:
          {
          T result = onUnitPrepared(this.AsUnitPrepared());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitReloaded:
          {
          T result = onUnitReloaded(this.AsUnitReloaded());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike:
          {
          T result = onUnitHitByAirstrike(this.AsUnitHitByAirstrike());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitConsumed:
          {
          T result = onUnitConsumed(this.AsUnitConsumed());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff:
          {
          T result = onUnitLaserTurnedOff(this.AsUnitLaserTurnedOff());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitReattached:
          {
          T result = onUnitReattached(this.AsUnitReattached());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitDroppedMines:
          {
          T result = onUnitDroppedMines(this.AsUnitDroppedMines());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.UnitHitByMines:
          {
          T result = onUnitHitByMines(this.AsUnitHitByMines());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.TurnEnded:
          {
          T result = onTurnEnded(this.AsTurnEnded());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.TurnStarted:
          {
          T result = onTurnStarted(this.AsTurnStarted());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged:
          {
          T result = onAirstrikeStateChanged(this.AsAirstrikeStateChanged());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated:
          {
          T result = onNuclearWeaponDetonated(this.AsNuclearWeaponDetonated());
          return result;
          }
        case SessionFeedback.SessionFeedbackKind.Error:
          {
          T result = onError(this.AsError());
          return result;
          }
        // Reached only when type matches no case above. Every Create method in this code passes a
        // named kind, so this path needs a kind missing from the switch.
        default:
          break;
        }
      // Returns default(T), null for reference types and zero or false for value types, instead of
      // throwing as Describe does.
      return default (T);
      }
    /// <summary>
    /// Builds the text for ToString. Each kind picks a format string from ResourceStrings and
    /// passes type first, then that kind's payload fields in the order its factory stores them.
    /// Some kinds share a format id: UnitDeployed with UnitMoved, seven single-unit kinds with each
    /// other, and TurnEnded with TurnStarted.
    /// </summary>
    private string Describe()
      {
      switch(type)
      {
          case SessionFeedback.SessionFeedbackKind.UnitDeployed:
          {
          // string.Format receives an object array; null arguments are formatted as empty text
          // rather than causing a throw.
          return string.Format(ResourceStrings.DecodeString(604513582), new object[]
            {
              type,
              unit,
              path,
              session
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitDelivered:
          {
          // Passes flag in place of session, since delivered events carry a bool instead.
          return string.Format(ResourceStrings.DecodeString(604513635), new object[]
            {
              type,
              unit,
              path,
              flag
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitMoved:
          {
          return string.Format(ResourceStrings.DecodeString(604513582), new object[]
            {
              type,
              unit,
              path,
              session
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitDied:
          {
          // Shared with six other single-unit kinds; type and unit are the only arguments.
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitSmoked:
          {
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.PingAttack:
          {
          // Passes the kind, sender team, cell and recipient team, in factory order.
          return string.Format(ResourceStrings.DecodeString(604514025), new object[]
            {
              type,
              team,
              cell,
              otherTeam
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitAttacked:
          {
          // Nine arguments: type plus the eight attack values, in the same order as
          // UnitAttackedFields.
          return string.Format(ResourceStrings.DecodeString(604513811), new object[]
            {
              type,
              unit,
              otherUnit,
              ability,
              helper,
              amount,
              otherAmount,
              flag,
              ratio
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitFiredArtilleryAtNothing:
          {
          // Five arguments: the kind, shooter, target cell, ability and distance.
          return string.Format(ResourceStrings.DecodeString(604514282), new object[]
            {
              type,
              unit,
              cell,
              ability,
              ratio
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitLandedOrTookOff:
          {
          // Passes the landed bool after the unit.
          return string.Format(ResourceStrings.DecodeString(604514063), type, unit, flag);
}
      case SessionFeedback.SessionFeedbackKind.UnitPrepared:
          {
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitReloaded:
          {
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitHitByAirstrike:
          {
          // Uses its own format id, although it passes the same two arguments as the shared
          // single-unit kinds.
          return string.Format(ResourceStrings.DecodeString(604514133), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitConsumed:
          {
          // Passes the consumer, the consumed unit and the amount after the kind.
          return string.Format(ResourceStrings.DecodeString(604514479), new object[]
            {
              type,
              unit,
              otherUnit,
              amount
            }
          );
}
      case SessionFeedback.SessionFeedbackKind.UnitLaserTurnedOff:
          {
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitReattached:
          {
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitDroppedMines:
          {
          return string.Format(ResourceStrings.DecodeString(604513937), type, unit);
}
      case SessionFeedback.SessionFeedbackKind.UnitHitByMines:
          {
          // Passes the hit unit, then the mine source from otherUnit.
          return string.Format(ResourceStrings.DecodeString(604514529), type, unit, otherUnit);
}
      case SessionFeedback.SessionFeedbackKind.TurnEnded:
          {
          // Shared with TurnStarted; only the type argument differs between the two.
          return string.Format(ResourceStrings.DecodeString(604514341), type, team);
}
      case SessionFeedback.SessionFeedbackKind.TurnStarted:
          {
          return string.Format(ResourceStrings.DecodeString(604514341), type, team);
}
      case SessionFeedback.SessionFeedbackKind.AirstrikeStateChanged:
          {
          // Passes only the kind and the active flag.
          return string.Format(ResourceStrings.DecodeString(604514429), type, flag);
}
      case SessionFeedback.SessionFeedbackKind.NuclearWeaponDetonated:
          {
          // Only the kind is formatted, matching the empty payload.
          return string.Format(ResourceStrings.DecodeString(604514383), type);
}
      case SessionFeedback.SessionFeedbackKind.Error:
          {
          // Passes the stored text after the kind; a null text is formatted as empty.
          return string.Format(ResourceStrings.DecodeString(604514739), type, text);
}
      default:
          {
          // Reached only for a kind with no case. Unlike Map, which returns default, this throws
          // GameException, and so does ToString.
          throw new GameException(ResourceStrings.DecodeString(604557803));
}
      }
      }
    /// <summary>
    /// Delegates to Describe, so its output and its failure cases are exactly Describe's.
    /// </summary>
    public override string ToString()
      {
      return Describe();
      }
    /// <summary>
    /// Always throws InvalidOperationException whatever the argument, so any call to Equals on an
    /// instance fails, including calls made by collection lookups that use it.
    /// </summary>
    public override bool Equals(object other)
      {
      throw new InvalidOperationException();
      }
    }
