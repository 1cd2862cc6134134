/*
 * Holds the whole state of one match and every rule that changes it: units on a hex map, per-team
 * funds and purchase counts, control points, airstrike cycles, two random generators and the dice
 * rotations drawn from them. A session is built either from a mission, which places the starting
 * units and runs the first StartTurn, or from bytes that Serialize wrote. Commands go through
 * RunCommand. ExecuteCommand only checks them against this session. ExecuteCommandWithFeedback
 * applies them to a clone, reports each effect through feedbackSink and returns that clone, so the
 * receiver is left unchanged. Clone, Serialize and the byte constructor must stay in step with
 * each new field.
 */
using System;
using System.Collections.Generic;
using System.Linq;


public sealed class Session
{
	/// <summary>
	/// Format version that Serialize writes first. The byte constructor accepts versions from 19 up
	/// to this value and reads some fields only when the stored version is at least the version
	/// that added them.
	/// </summary>
	private static readonly int Version = 25;
	/// <summary>
	/// Number of dice rotations in teamRotations. Entry i is built with argument i + 2, so the
	/// arguments run from 2 to 6. ResolveAttack and the scatter rolls pick entries by index.
	/// </summary>
	private static readonly int RotationCount = 5;

	/// <summary>
	/// Shared result returned by RunCommand and CanLoad whenever every check passes. Callers read
	/// only Enabled and Label, so one instance is enough.
	/// </summary>
	private static readonly LabeledFlag Success = new LabeledFlag (true, ResourceStrings.DecodeString (604534356));

	/// <summary>
	/// Validate runs every check and returns at the first failure without changing anything. Apply
	/// also performs the command's effects. Only ExecuteCommandWithFeedback uses Apply, and it does
	/// so on a clone.
	/// </summary>
	private enum CommandMode
	{
		Validate,
		Apply
	}

	private MissionID missionId;
	private bool isSecondPlayer;
	private bool allowsReinforcement;
	private bool hasOmniscientView;
	/// <summary>
	/// Receives every feedback event while a command is applied. It is assigned only for the length
	/// of ExecuteCommandWithFeedback and cleared afterwards. Code reached only in Apply mode can
	/// call it directly.
	/// </summary>
	private Action<SessionFeedback> feedbackSink;
	private int turnNumber;
	private Team activeTeam;
	public ControlPoint[] controlPoints;
	public Xorshift128Plus primaryRandom;
	public Xorshift128Plus secondaryRandom;
	private TeamRotation[] teamRotations;
	private TeamRotation directionRotation;
	private AirstrikeState blueAirstrikeState;
	/// <summary>
	/// Set when a unit of the active team captures a point. It is reset at the start of every turn.
	/// While it is set, GetCapturableControlPoints gives the active team nothing more unless the
	/// objective is contested.
	/// </summary>
	public bool controlPointsChanged;
	public bool hasDeclaredObjective;
	/// <summary>
	/// Lazy map from hex to the unit standing there, with attached units left out. It is built on
	/// first use and never updated afterwards, so it is only consulted while useCaches is true.
	/// </summary>
	private Dictionary<Hex, Unit> unitsByHex;
	public TeamValues<UnitCounts> teamStates = new TeamValues<UnitCounts> ();
	private List<Unit> units = new List<Unit> ();
	/// <summary>
	/// Counter behind NextUnitId. New sessions start it at 100. It is serialized so that ids stay
	/// unique after a reload.
	/// </summary>
	private int nextUnitId = 100;
	/// <summary>
	/// Orange starts in Returning, so the Orange cycle in StartTurn moves it to Rearming and then
	/// to Enroute on the Blue turns that follow.
	/// </summary>
	private AirstrikeState orangeAirstrikeState = AirstrikeState.Returning;
	public List<UnitTypeAndGroupNumber> unitGroups = new List<UnitTypeAndGroupNumber> ();
	public List<Hex> markedHexes = new List<Hex> ();
	/// <summary>
	/// When false, FindUnitAt and GetReachMap compute fresh results on every call.
	/// ExecuteCommandWithFeedback turns caching off while units move, because nothing here clears
	/// unitsByHex or reachCache after a change.
	/// </summary>
	private bool useCaches = true;
	/// <summary>
	/// Per-unit movement ranges filled by GetReachMap. A new dictionary is created for each
	/// session, including each clone, so a clone never sees another session's entries.
	/// </summary>
	private Dictionary<UnitID, MovementResult> reachCache = new Dictionary<UnitID, MovementResult> ();
	
	/// <summary>
	/// Builds a fresh match. It places each team's starting setup, gives every Myriad hive three
	/// swarms, creates the control points, records the antagonist plan's unit groups and opens turn
	/// 0 for whichever team the mission says moves first.
	/// </summary>
	public Session (MissionID missionId, bool isSecondPlayer, bool excludeSignalUnits, ulong seed, bool allowsReinforcement, bool hasOmniscientView)
	{
		// General init.
		SetMissionId (missionId);
		SetIsSecondPlayer (isSecondPlayer);
		SetAllowsReinforcement (allowsReinforcement);
		SetHasOmniscientView (hasOmniscientView);
		
		// Init RNG
		primaryRandom = new Xorshift128Plus (seed);
		// Both generators start from the same seed. They diverge only through how many values each
		// one is asked for.
		secondaryRandom = new Xorshift128Plus (seed);
		
		// Dice rotations get arguments 2 through 6 and the direction rotation gets 6; the byte
		// constructor builds the same arguments when reading.
		teamRotations = new TeamRotation[RotationCount];
		for (int i = 0; i < RotationCount; ++ i)
		{
			teamRotations[i] = new TeamRotation (i + 2, true);
		}
		directionRotation = new TeamRotation (6, false);
		
		foreach (var team in GameConstants.Teams)
		{
			foreach (var kvp in CurrentMission ().GetMap ().GetStartingSetup (team).Placements)
			{
				var type = kvp.Value;
				// Signals-team infantry and signals trucks are dropped from the starting setup
				// when excludeSignalUnits is set. Every other placement becomes an active, visible
				// unit.
				if ((type == UnitType.Enemy_Infantry_SignalsTeam || type == UnitType.Enemy_Truck_M220_Signals) && excludeSignalUnits) continue;
				var unit = CreateUnit (type, team);
				unit.IsActive = true;
				unit.IsVisible = true;
				SetPosition (unit, kvp.Key);
				// Starting units with any ranged ability begin with the command aura already set,
				// so the preparation check in RunCommand does not block them on the first turn.
				if (UnitTypes.GetDefinition (type).Abilities.Any (a => a.IsRanged))
				{
					unit.HasCommandAura = true;
				}
			}
		}
		
		// Find hive nearby coords and create swarms
		foreach (var hive in units.ToArray ()) // copy so we can create more units without getting exception for modifying while iterating
		{
			if (hive.Type != UnitType.Myriad_Hive) continue;
			
			// Each swarm records its hive's hex as Origin and is placed on one of three fixed
			// neighbouring offsets: (0,1), (-1,0) and (1,-1).
			Action<Hex> spawnSwarm = pos => {
				var swarm = CreateUnit (UnitType.Myriad_Swarm, Team.Orange);
				swarm.Origin = hive.Location;
				SetPosition (swarm, pos);
			};
			
			spawnSwarm (hive.Location + new Hex (0, 1));
			spawnSwarm (hive.Location + new Hex (-1, 0));
			spawnSwarm (hive.Location + new Hex (1, -1));
		}
		
		// Control points
		controlPoints = CurrentMission ().GetMap ().GetControlPointHexes ()
			.Select (h => new ControlPoint (h, MaybeHelper.None))
			.ToArray ();
		
		// Registers OnControlPointsObjective with the mission objective. When that callback runs
		// with a non-captured objective, every control point starts owned by Orange.
		CurrentMission ().Objective.WhenControlPoints (OnControlPointsObjective);
		
		// Each planned group gets the next group number, counting from 0. Every unit type in group
		// n adds one entry (type, n), so a group with two tanks adds two identical entries. A
		// Deploy apply later removes one of them.
		var plan = SmartAntagonist.CreatePlan (CurrentMission (), Team.Orange, GetIsSecondPlayer ());
		int groupNumber = 0;
		foreach (var group in plan.PlannedGroups)
		{
			foreach (var groupType in group.UnitTypes)
			{
				unitGroups.Add (new UnitTypeAndGroupNumber (groupType, groupNumber));
			}
			++ groupNumber;
		}
		
		// Initialize turns
		SetActiveTeam (CurrentMission ().BlueOpens () ? Team.Blue : Team.Orange);
		// Turn 0 gives round 0 in StartTurn, so the opening team receives its first reinforcement
		// grant and has its units activated here.
		SetTurnNumber (0);
		StartTurn ();
	}
	
	/// <summary>
	/// Rebuilds a session from Serialize output. Reads must follow exactly the order of the writes.
	/// Fields added after version 19 are read only when the stored version includes them; otherwise
	/// they keep their defaults.
	/// </summary>
	public Session (byte[] bytes)
	{
		var b = new ByteReader (bytes);
		
		var version = b.ReadInt32 ();
		// Versions below 19 and above Version are rejected with a GameException; anything between
		// is read with the version gates below.
		if (version < 19) throw new GameException (ResourceStrings.DecodeString (604531433));
		if (version > Version) throw new GameException (ResourceStrings.DecodeString (604531255) + version);
		
		SetMissionId ((MissionID)b.ReadInt32 ());
		SetTurnNumber (b.ReadInt32 ());
		SetActiveTeam ((Team)b.ReadInt32 ());
		
		// Team states are read in GameConstants.Teams order: the amount, a pair count, then that
		// many (type, number) pairs. A repeated type in the stream would make Dictionary.Add
		// throw.
		foreach (var team in GameConstants.Teams)
		{
			var state = teamStates.Get (team);
			
			state.Amount = b.ReadInt32 ();
			int count = b.ReadInt32 ();
			for (int i = 0; i < count; ++ i)
			{
				var type = (UnitType)b.ReadInt32 ();
				int num = b.ReadInt32 ();
				state.Counts.Add (type, num);
			}
		}
		
		// Units
		var parentages = new List<Tuple<Unit, List<UnitID>>> ();
		// Children and transports are stored as ids and linked only after every unit is read,
		// because a child or a transport target can come later in the list than the unit that
		// refers to it.
		var transports = new List<Tuple<Unit, UnitID>> ();
		int numUnits = b.ReadInt32 ();
		for (int i = 0; i < numUnits; ++ i)
		{
			var u = new Unit ();
			u.Id = new UnitID (b.ReadInt32 ());
			u.Type = (UnitType)b.ReadInt32 ();
			u.Owner = (Team)b.ReadInt32 ();
			u.Location = b.ReadHex ();
			u.IsActive = b.ReadBool ();
			u.IsVisible = b.ReadBool ();
			u.IsVeteran = b.ReadBool ();
			int numChildren = b.ReadInt32 ();
			var childIds = new List<UnitID> ();
			for (int j = 0; j < numChildren; ++ j)
			{
				childIds.Add (new UnitID (b.ReadInt32 ()));
			}
			parentages.Add (Tuple.Create (u, childIds));
			u.HasCommandAura = b.ReadBool ();
			u.IsDisabled = b.ReadBool ();
			u.CooldownTurns = b.ReadInt32 ();
			u.IsCommander = b.ReadBool ();
			u.IsFlipped = b.ReadBool ();
			u.Origin = b.ReadHex ();
			// Transport starts empty and is linked in the second pass, but only when the stored
			// flag says an id follows.
			u.Transport = MaybeHelper.None;
			if (b.ReadBool ())
			{
				transports.Add (Tuple.Create (u, new UnitID (b.ReadInt32 ())));
			}
			u.MaxHealth = b.ReadInt32 ();
			u.Defense = b.ReadInt32 ();
			u.BonusDefense = b.ReadInt32 ();
			u.Health = b.ReadInt32 ();
			// Streams below version 20 carry no detection flag or upgrade health, so those fields
			// keep the values new Unit() gives them.
			if (version >= 20)
			{
				u.IsDetected = b.ReadBool ();
				u.UpgradeHealth = b.ReadInt32 ();
			}
			
			units.Add (u);
		}
		
		// Unit parentages
		foreach (var entry in parentages)
		{
			// A child id that matches no loaded unit is skipped without error, because IfPresent
			// does nothing on None. Transport ids below are treated the same way.
			var parent = entry.Item1;
			foreach (var childId in entry.Item2)
			{
				FindUnit (childId).IfPresent (child => parent.ChildUnits.Add (child));
			}
		}
		
		foreach (var entry in transports)
		{
			var unit = entry.Item1;
			FindUnit (entry.Item2).IfPresent (target => unit.Transport = target);
		}
		
		// Control points
		nextUnitId = b.ReadInt32 ();
		// nextUnitId is written just before the control points, so it is read here rather than
		// with the units.
		int numControlPoints = b.ReadInt32 ();
		var points = new List<ControlPoint> ();
		for (int i = 0; i < numControlPoints; ++ i)
		{
			var hex = b.ReadHex ();
			Maybe<Team> owner = MaybeHelper.None;
			if (b.ReadBool ()) owner = (Team)b.ReadInt32 ();
			points.Add (new ControlPoint (hex, owner));
		}
		controlPoints = points.ToArray ();
		
		// RNG
		var seed1 = b.ReadUInt64 ();
		var seed2 = b.ReadUInt64 ();
		// The primary generator resumes from its two stored state words, so rolls continue exactly
		// where the saved session left off.
		primaryRandom = new Xorshift128Plus (seed1, seed2);
		
		if (version >= 22)
		{
			var seed3 = b.ReadUInt64 ();
			var seed4 = b.ReadUInt64 ();
			secondaryRandom = new Xorshift128Plus (seed3, seed4);
		}
		else
		{
			// Streams below version 22 store no secondary state. One raw value is drawn from the
			// primary to seed the secondary, which also moves the primary one step.
			secondaryRandom = new Xorshift128Plus (primaryRandom.NextRaw ());
		}
		
		teamRotations = new TeamRotation[RotationCount];
		for (int i = 0; i < RotationCount; ++ i)
		{
			teamRotations[i] = TeamRotation.ReadFrom (b, i + 2, true);
		}
		
		// The direction rotation is stored from version 24 on; older streams get a fresh one with
		// the same arguments the mission constructor uses.
		if (version >= 24)
		{
			directionRotation = TeamRotation.ReadFrom (b, 6, false);
		}
		else
		{
			directionRotation = new TeamRotation (6, false);
		}
		
		// Airstrike states are stored as the enum's integer values, so reordering AirstrikeState
		// members would change what old saves mean.
		SetBlueAirstrikeState ((AirstrikeState)b.ReadInt32 ());
		SetOrangeAirstrikeState ((AirstrikeState)b.ReadInt32 ());
		controlPointsChanged = b.ReadBool ();
		hasDeclaredObjective = b.ReadBool ();
		int groupCount = b.ReadInt32 ();
		for (int i = 0; i < groupCount; ++ i)
		{
			var type = (UnitType) b.ReadInt32 ();
			var num = b.ReadInt32 ();
			unitGroups.Add (new UnitTypeAndGroupNumber (type, num));
		}
		// The trailing fields are read in the order isSecondPlayer, the two version-25 flags, then
		// the marked hexes, which is the order Serialize writes them.
		if (version >= 21)
		{
			SetIsSecondPlayer (b.ReadBool ());
		}
		if (version >= 25)
		{
			SetAllowsReinforcement (b.ReadBool ());
			SetHasOmniscientView (b.ReadBool ());
		}
		if (version >= 23)
		{
			int markedCount = b.ReadInt32 ();
			for (int i = 0; i < markedCount; ++ i)
			{
				markedHexes.Add (b.ReadHex ());
			}
		}
	}
	
	/// <summary>
	/// Bare constructor for Clone, which fills every field itself. Unlike the other constructors it
	/// creates no units and does not start a turn.
	/// </summary>
	private Session () { }

	public MissionID GetMissionId ()
	{
		return missionId;
	}

	private void SetMissionId (MissionID value)
	{
		missionId = value;
	}

	/// <summary>
	/// Looks the mission up by id on every call rather than storing it, so clones and deserialized
	/// sessions need only the id.
	/// </summary>
	public Mission CurrentMission ()
	{
		return Missions.GetMission (GetMissionId ());
	}

	public bool GetIsSecondPlayer ()
	{
		return isSecondPlayer;
	}

	private void SetIsSecondPlayer (bool value)
	{
		isSecondPlayer = value;
	}

	public bool GetAllowsReinforcement ()
	{
		return allowsReinforcement;
	}

	private void SetAllowsReinforcement (bool value)
	{
		allowsReinforcement = value;
	}

	public bool GetHasOmniscientView ()
	{
		return hasOmniscientView;
	}

	private void SetHasOmniscientView (bool value)
	{
		hasOmniscientView = value;
	}

	public int GetTurnNumber ()
	{
		return turnNumber;
	}

	private void SetTurnNumber (int value)
	{
		turnNumber = value;
	}

	public Team GetActiveTeam ()
	{
		return activeTeam;
	}

	private void SetActiveTeam (Team value)
	{
		activeTeam = value;
	}

	public AirstrikeState GetBlueAirstrikeState ()
	{
		return blueAirstrikeState;
	}

	private void SetBlueAirstrikeState (AirstrikeState value)
	{
		blueAirstrikeState = value;
	}

	public AirstrikeState GetOrangeAirstrikeState ()
	{
		return orangeAirstrikeState;
	}

	private void SetOrangeAirstrikeState (AirstrikeState value)
	{
		orangeAirstrikeState = value;
	}
	
	/// <summary>
	/// Always writes the current Version layout, so every gated field is present. The byte
	/// constructor reads the result back field for field.
	/// </summary>
	public byte[] Serialize ()
	{
		var b = new ByteWriter ();
		
		b.WriteInt (Version);
		b.WriteInt ((int)GetMissionId ());
		b.WriteInt (GetTurnNumber ());
		b.WriteInt ((int)GetActiveTeam ());
		
		foreach (var team in GameConstants.Teams)
		{
			var state = teamStates.Get (team);
			
			b.WriteInt (state.Amount);
			b.WriteInt (state.Counts.Count);
			foreach (var kvp in state.Counts)
			{
				b.WriteInt ((int)kvp.Key);
				b.WriteInt (kvp.Value);
			}
		}
		
		// Units
		b.WriteInt (units.Count);
		// The field order per unit must match the byte constructor. Children are written only as
		// id numbers and the transport as a presence flag followed by an id.
		foreach (var u in units)
		{
			b.WriteInt (u.Id.Number);
			b.WriteInt ((int)u.Type);
			b.WriteInt ((int)u.Owner);
			b.WriteHex (u.Location);
			b.WriteBool (u.IsActive);
			b.WriteBool (u.IsVisible);
			b.WriteBool (u.IsVeteran);
			b.WriteInt (u.ChildUnits.Count);
			foreach (var m in u.ChildUnits)
			{
				b.WriteInt (m.Id.Number);
			}
			b.WriteBool (u.HasCommandAura);
			b.WriteBool (u.IsDisabled);
			b.WriteInt (u.CooldownTurns);
			b.WriteBool (u.IsCommander);
			b.WriteBool (u.IsFlipped);
			b.WriteHex (u.Origin);
			// Transport is written as a presence flag followed by the target's id, which the
			// reader resolves in its second pass.
			b.WriteBool (u.Transport.HasValue ());
			if (u.Transport.HasValue ())
			{
				b.WriteInt (u.Transport.GetValue ().Id.Number);
			}
			b.WriteInt (u.MaxHealth);
			b.WriteInt (u.Defense);
			b.WriteInt (u.BonusDefense);
			b.WriteInt (u.Health);
			b.WriteBool (u.IsDetected);
			b.WriteInt (u.UpgradeHealth);
		}
		
		// Control points
		b.WriteInt (nextUnitId);
		b.WriteInt (controlPoints.Length);
		foreach (var cp in controlPoints)
		{
			b.WriteHex (cp.Hex);
			b.WriteBool (cp.Owner.HasValue ());
			if (cp.Owner.HasValue ()) b.WriteInt ((int)cp.Owner.GetValue ());
		}
		
		// RNG
		ulong[] seeds = new ulong[2];
		
		// Each generator's full 128-bit state is written as two ulongs, primary first, so both
		// resume exactly on load.
		primaryRandom.GetState (out seeds[0], out seeds[1]);
		b.WriteULong (seeds[0]);
		b.WriteULong (seeds[1]);
		
		secondaryRandom.GetState (out seeds[0], out seeds[1]);
		b.WriteULong (seeds[0]);
		b.WriteULong (seeds[1]);
		
		// Rotations write their own state. Their constructor arguments are not stored, which is
		// why the reader passes i + 2 and 6 again.
		for (int i = 0; i < RotationCount; ++ i)
		{
			teamRotations[i].WriteTo (b);
		}
		directionRotation.WriteTo (b);
		
		b.WriteInt ((int)GetBlueAirstrikeState ());
		b.WriteInt ((int)GetOrangeAirstrikeState ());
		b.WriteBool (controlPointsChanged);
		b.WriteBool (hasDeclaredObjective);
		b.WriteInt (unitGroups.Count);
		foreach (var group in unitGroups)
		{
			b.WriteInt ((int)group.Kind);
			b.WriteInt (group.GroupNumber);
		}
		// These trailing fields are written unconditionally, even though older readers gate them
		// by version.
		b.WriteBool (GetIsSecondPlayer ());
		b.WriteBool (GetAllowsReinforcement ());
		b.WriteBool (GetHasOmniscientView ());
		b.WriteInt (markedHexes.Count);
		foreach (var hex in markedHexes)
		{
			b.WriteHex (hex);
		}
		
		return b.ToArray ();
	}
	
	/// <summary>
	/// Copies every piece of match state into a new session. The copy gets empty caches and no
	/// feedbackSink. Generators and rotations are cloned, so rolls made on the copy do not move
	/// this session's sequences.
	/// </summary>
	public Session Clone ()
	{
		var s = new Session ();
		s.SetMissionId (GetMissionId ());
		s.SetIsSecondPlayer (GetIsSecondPlayer ());
		s.SetAllowsReinforcement (GetAllowsReinforcement ());
		s.SetHasOmniscientView (GetHasOmniscientView ());
		s.SetTurnNumber (GetTurnNumber ());
		s.SetActiveTeam (GetActiveTeam ());
		// The team state and the unit, control point and rotation collections are copied through
		// DeepCopyExtensions. Unit groups and marked hexes are value entries, so a new list is
		// enough.
		s.teamStates = DeepCopyExtensions.CopyTeamPair (teamStates);
		s.units = DeepCopyExtensions.CopyList (units);
		s.nextUnitId = nextUnitId;
		s.controlPoints = DeepCopyExtensions.CopyArray (controlPoints);
		s.primaryRandom = primaryRandom.Clone ();
		s.secondaryRandom = secondaryRandom.Clone ();
		s.teamRotations = DeepCopyExtensions.CopyArray (teamRotations);
		s.directionRotation = directionRotation.Clone ();
		s.SetBlueAirstrikeState (GetBlueAirstrikeState ());
		s.SetOrangeAirstrikeState (GetOrangeAirstrikeState ());
		s.controlPointsChanged = controlPointsChanged;
		s.hasDeclaredObjective = hasDeclaredObjective;
		s.unitGroups = unitGroups.ToList ();
		s.markedHexes = markedHexes.ToList ();
		
		// Connect children to parents
		foreach (var u in units)
		{
			// Child and transport links are looked up again by id in the copy's own unit list, so
			// each link in s points at a unit that s owns.
			foreach (var child in u.ChildUnits)
			{
				s.FindUnit (u.Id).GetValue ().ChildUnits.Add (s.FindUnit (child.Id).GetValue ());
			}
			if (u.Transport.HasValue ())
			{
				s.FindUnit (u.Id).GetValue ().Transport = s.FindUnit (u.Transport.GetValue ().Id).GetValue ();
			}
		}
		
		return s;
	}

	/// <summary>
	/// Returns the live list itself. Callers that add or remove units while iterating over it would
	/// break the enumeration.
	/// </summary>
	public IReadOnlyList<Unit> GetUnits ()
	{
		return units;
	}

	public UnitCounts GetTeamState (Team team)
	{
		return teamStates.Get (team);
	}

	public Maybe<Unit> FindUnit (UnitID id)
	{
		return Utility.FindFirst (units, u => u.Id == id);
	}

	/// <summary>
	/// With caching on, the first call maps every unattached unit by location. Later calls read
	/// that map even if units have moved since, so callers that move units must turn useCaches off.
	/// </summary>
	public Maybe<Unit> FindUnitAt (Hex hex)
	{
		if (useCaches)
		{
			if (unitsByHex == null)
			{
				unitsByHex = new Dictionary<Hex, Unit> ();
				foreach (var u in units)
				{
					if (!IsAttached (u.Id))
					{
						// If two unattached units share a hex, the later one in the list
						// overwrites the earlier in the map.
						unitsByHex[u.Location] = u;
					}
				}
			}
			return MaybeExtensions.GetMaybe (unitsByHex, hex);
		}
		// Without caching, the first unattached unit on the hex in list order is returned, which
		// can differ from the cached answer when two units share a hex.
		foreach (var u in units)
		{
			if (u.Location == hex && !IsAttached (u.Id))
			{
				return u;
			}
		}
		return MaybeHelper.None;
	}

	public bool HasUnitAt (Hex hex)
	{
		return FindUnitAt (hex).HasValue ();
	}

	/// <summary>
	/// Returns a clone that keeps only the units whose location lies in GetBlockedHexes(team).
	/// RunCommand computes reach and paths on this view.
	/// </summary>
	public Session CloneHidingUnitsFrom (Team team)
	{
		var clone = Clone ();
		var blocked = GetBlockedHexes (team);
		clone.units.RemoveAll (u => !blocked.Contains (u.Location));
		return clone;
	}
	
	/// <summary>
	/// Runs only the Validate mode, so nothing changes here. The returned flag tells whether the
	/// command would succeed, and its label carries the failure reason.
	/// </summary>
	public LabeledFlag ExecuteCommand (SessionCommand command, CommandFlags options)
	{
		return RunCommand (CommandMode.Validate, command, options);
	}
	
	/// <summary>
	/// Applies the command to a clone and returns that clone; the receiver is never changed.
	/// Feedback goes into the given list. With a null list, any error feedback becomes a
	/// GameException through ThrowOnError instead.
	/// </summary>
	public Session ExecuteCommandWithFeedback (SessionCommand command, List<SessionFeedback> feedback)
	{
		var s = Clone ();
		// Caches stay off while units move and are switched back on afterwards, when the clone's
		// caches are still empty and will be rebuilt from the final positions.
		s.useCaches = false;
		if (feedback != null)
		{
			s.feedbackSink = feedback.Add;
		}
		else
		{
			s.feedbackSink = ThrowOnError;
		}
		var result = s.RunCommand (CommandMode.Apply, command, CommandFlags.Default);
		// A failed check is reported as one error feedback. No effects were applied, because every
		// failure returns before the reallyApply blocks.
		if (!result.Enabled)
		{
			s.feedbackSink (SessionFeedback.CreateError (result.Label));
		}
		// The sink is cleared before the clone is returned, so later calls on the returned session
		// do not write into the caller's list.
		s.feedbackSink = null;
		s.useCaches = true;
		return s;
	}
	
	/// <summary>
	/// Non-error feedback passes through unchanged, because IfError runs its action only for
	/// errors.
	/// </summary>
	private static void ThrowOnError (SessionFeedback feedback)
	{
		feedback.IfError (f => { throw new GameException (ResourceStrings.DecodeString (604519006) + f.Text); });
	}
	
	/// <summary>
	/// Checks a command in order and returns at the first failure. In Apply mode the effects follow
	/// the checks. Every accepted command kind ends by returning Success.
	/// </summary>
	private LabeledFlag RunCommand (CommandMode mode, SessionCommand command, CommandFlags options)
	{
		// Apply mode accepts only default flags, so skipped checks can never apply an otherwise
		// invalid command.
		if (mode == CommandMode.Apply && options != CommandFlags.Default)
		{
			return Fail (ResourceStrings.DecodeString (604519358));
		}
		
		// Without IgnoreTurnOwner, only the active team may issue commands.
		if ((options & CommandFlags.IgnoreTurnOwner) != CommandFlags.IgnoreTurnOwner
			&& command.Owner != GetActiveTeam ())
		{
			return Fail (ResourceStrings.DecodeString (604519299));
		}
		
		// SkipTargetChecks drops the checks that depend on the target hex. ConsumeActions uses it
		// to ask whether any ability is still usable at all.
		var checkTargets = (options & CommandFlags.SkipTargetChecks) != CommandFlags.SkipTargetChecks;
		var reallyApply = mode == CommandMode.Apply;
		// -- Shared by all commands.
		var team = command.Owner;
		var pos = command.Location;
		var deck = CurrentMission ().UnitsByTeam.Get (team);
		var teamState = teamStates.Get (team);
		
		if (command.Kind == CommandKind.Deploy)
		{
			var unitType = command.UnitKind;
			var unitInfo = UnitTypes.GetDefinition (unitType);
			int groupNumber = command.Value;

			// While the active session's grid display is on, deck membership, purchase limits and
			// funds are not checked. The bounds and reach checks further down are skipped the same
			// way.
			if (!SessionAccess.GetActiveSession ().ShowGrid.Value ())
			{
				if (!deck.Items.Any (d => d.Unit == unitType))
				{
					return Fail (ResourceStrings.DecodeString (604519376));
				}
				// Units bought so far count from 0. The first deck entry for the type gives its
				// quantity limit. A quantity with no value means no limit, so only funds can stop
				// the purchase.
				int bought = MaybeExtensions.GetMaybe (teamState.Counts, unitType).GetValueOrDefault (0);
				var maxBought = deck.Items.Where (d => d.Unit == unitType).Select (d => d.Quantity).First ();
				if (maxBought.HasValue () && bought >= maxBought.GetValue ())
				{
					return Fail (ResourceStrings.DecodeString (604519208));
				}
				if (teamState.Amount < unitInfo.Strength)
				{
					return Fail (ResourceStrings.DecodeString (604519289));
				}
			}
			// Reach is computed on a view limited to the active team's blocked hexes, so
			// deployment is judged against those units only.
			var reach = CloneHidingUnitsFrom (GetActiveTeam ()).GetReachFor (GetActiveTeam (), unitType);
			if (checkTargets && !SessionAccess.GetActiveSession ().ShowGrid.Value ())
			{
				if (!CurrentMission ().GetMap ().IsInBounds (pos))
				{
					return Fail (ResourceStrings.DecodeString (604519253));
				}
				// The reachability check applies only to a fully informed team, which is Blue or
				// any team with the omniscient view. An uninformed team may request any in-bounds
				// hex.
				if (IsFullyInformed (GetActiveTeam ()) && !reach.IsReachable (pos))
				{
					return Fail (ResourceStrings.DecodeString (604519589));
				}
			}
			if (reallyApply)
			{
				// Snapshot taken before any change, sent with the deploy feedback so its receiver
				// can compare the old and new states.
				var before = Clone ();
				Maybe<HexPath> path = MaybeHelper.None;
				bool wasReachable = true;
				HexPath requestedPath;
				// When the requested hex is reachable in the limited view, the real landing hex is
				// the first candidate reachable with every unit present. If no candidate works,
				// the deploy fails.
				if (reach.GetPath (pos).TryGetValue (out requestedPath))
				{
					var ownReach = GetReachFor (GetActiveTeam (), unitType);
					// A one-hex path searches a spiral of radius 6 around that hex. A longer path
					// is walked backwards from its end, so the furthest reachable hex along it
					// wins.
					var candidates = requestedPath.Hexes.Length == 1
						? Hex.EnumerateSpiral (requestedPath.Hexes[0], 6).ToArray ()
						: requestedPath.Hexes.Reverse ().ToArray ();
					foreach (var hex in candidates)
					{
						path = ownReach.GetPath (hex);
						if (path.HasValue ())
						{
							break;
						}
					}
					if (!path.HasValue ())
					{
						return Fail (ResourceStrings.DecodeString (604519635));
					}
				}
				else
				{
					// An unreachable request enters from the adjacent hex one step along Q: -1 for
					// Blue and +1 for Orange. For a request at (5,5), Blue's path is (4,5) then
					// (5,5).
					wasReachable = false;
					int offset = team == Team.Blue ? -1 : 1;
					path = new HexPath (new[] { pos + new Hex (offset, 0), pos });
				}
				
				// Spawn unit into world
				var newUnit = CreateUnit (command.UnitKind, GetActiveTeam ());
				// The new unit starts spent, and each Variants type becomes a child placed on the
				// same hex.
				SetPosition (newUnit, path.GetValue ().Hexes.Last ());
				newUnit.IsActive = false;
				newUnit.IsVisible = false;
				foreach (var subUnitType in UnitTypes.GetDefinition (command.UnitKind).Variants)
				{
					var sub = CreateUnit (subUnitType, newUnit.Owner);
					SetPosition (sub, path.GetValue ().Hexes.Last ());
					newUnit.ChildUnits.Add (sub);
				}
				// FinishMove marks the children spent and veteran, clears the stance and may
				// capture a control point at the landing hex.
				FinishMove (newUnit, path.GetValue (), options);
				if (!wasReachable)
				{
					if (unitInfo.Abilities.Any (a => a.IsAura))
					{
						newUnit.HasCommandAura = true;
					}
				}
				feedbackSink (SessionFeedback.CreateUnitDeployed (newUnit, path.GetValue ().Hexes.ToList (), before));
				// The purchase is charged after the move: funds drop by the type's Strength and
				// the type's bought count rises by one, starting from 0 when absent.
				teamState.Amount -= UnitTypes.GetDefinition (command.UnitKind).Strength;
				teamState.Counts[command.UnitKind] = MaybeExtensions.GetMaybe (teamState.Counts, command.UnitKind).GetValueOrDefault (0) + 1;
				newUnit.Health = groupNumber;
				foreach (var sub in newUnit.ChildUnits)
				{
					sub.Health = groupNumber;
				}
				// Removes one matching (type, group) entry, so a group listing the same type twice
				// keeps the other entry.
				unitGroups.Remove (new UnitTypeAndGroupNumber (unitType, groupNumber));
			}
		}
		else if (command.Kind == CommandKind.UseAbility)
		{
			// The ability index is command.Value; an index outside the unit's ability list fails
			// here rather than throwing.
			var driveHex = command.Location;
			Unit driven;
			if (!FindUnit (command.SourceUnit).TryGetValue (out driven))
			{
				return Fail (ResourceStrings.DecodeString (604519456));
			}
			
			var drivenType = UnitTypes.GetDefinition (driven.Type);
			UnitAbility ability;
			if (!MaybeExtensions.ElementAtMaybe (drivenType.Abilities, command.Value).TryGetValue (out ability))
			{
				return Fail (String.Format (ResourceStrings.DecodeString (604519433), command.Value));
			}
			
			if (driven.Owner != command.Owner)
			{
				return Fail (ResourceStrings.DecodeString (604519530));
			}
			
			// IgnoreTurnOwner also skips the spent-unit checks. A landed helicopter with a
			// targeted ability may still use special-flag abilities after being spent, because
			// CanUseStrandedAbility holds for it.
			if ((options & CommandFlags.IgnoreTurnOwner) != CommandFlags.IgnoreTurnOwner)
			{
				bool stranded = CanUseStrandedAbility (driven, ability);
				if (ability.HasSpecialFlag () && !driven.IsActive && !stranded)
				{
					return Fail (ResourceStrings.DecodeString (604519868));
				}
				if (ability.IsNormal () && !driven.IsVisible)
				{
					return Fail (ResourceStrings.DecodeString (604519828));
				}
			}
			
			// Instant abilities, and every ability on missions that disable abilities, are refused
			// outright.
			if (ability.IsInstant || CurrentMission ().DisablesAbilities)
			{
				return Fail (ResourceStrings.DecodeString (604519913));
			}
			
			if (driven.IsDetected)
			{
				return Fail (ResourceStrings.DecodeString (604519878));
			}
			
			// A melee ability used by an unarmored unit that still has children requires
			// AllowSquadSplit. Without IgnoreTurnOwner, every child must also still be active.
			if (ability.IsMelee && !drivenType.IsArmored && driven.ChildUnits.Count > 0)
			{
				if ((options & CommandFlags.AllowSquadSplit) != CommandFlags.AllowSquadSplit)
				{
					return Fail (ResourceStrings.DecodeString (604519710));
				}
				if (driven.ChildUnits.Any (member => !member.IsActive) && (options & CommandFlags.IgnoreTurnOwner) != CommandFlags.IgnoreTurnOwner)
				{
					return Fail (ResourceStrings.DecodeString (604519767));
				}
			}
			if (ability.TargetMode == AbilityKind.Attack && driven.IsOnCooldown ())
			{
				return Fail (ResourceStrings.DecodeString (604520155));
			}
			if (ability.TargetMode == AbilityKind.Attack && driven.IsDisabled)
			{
				return Fail (ResourceStrings.DecodeString (604519998));
			}
			Unit carrier;
			// A carried unit can only use blocked abilities, and a carrier that is a helicopter
			// must have IsFlipped set.
			if (FindCarrier (driven.Id).TryGetValue (out carrier))
			{
				var carrierType = UnitTypes.GetDefinition (carrier.Type);
				if (!ability.IsBlocked)
				{
					return Fail (ResourceStrings.DecodeString (604519975));
				}
				if (ability.IsBlocked && carrierType.IsHelicopter () && !carrier.IsFlipped)
				{
					return Fail (ResourceStrings.DecodeString (604520045));
				}
			}
			// These four checks pair abilities with unit flags. Aura abilities need the aura
			// unset. Ranged abilities need it set unless IgnorePreparation. Free abilities need
			// IsCommander unset unless IgnorePreparation. Stackable abilities need IsCommander
			// set.
			if (ability.IsAura && driven.HasCommandAura)
			{
				return Fail (ResourceStrings.DecodeString (604520368));
			}
			if (ability.IsRanged && !driven.HasCommandAura && (options & CommandFlags.IgnorePreparation) != CommandFlags.IgnorePreparation)
			{
				return Fail (ResourceStrings.DecodeString (604520336));
			}
			if (ability.IsFree && driven.IsCommander && (options & CommandFlags.IgnorePreparation) != CommandFlags.IgnorePreparation)
			{
				return Fail (ResourceStrings.DecodeString (604520420));
			}
			if (!driven.IsCommander && ability.IsStackable)
			{
				return Fail (ResourceStrings.DecodeString (604520387));
			}
			// A unit whose cost for this ability is 0 cannot use it.
			if (driven.GetAbilityCost (ability) == 0)
			{
				return Fail (ResourceStrings.DecodeString (604520219));
			}
			if (ability.IsDisabledOnMove && driven.IsFlipped)
			{
				return Fail (ResourceStrings.DecodeString (604520307));
			}
			var map = CurrentMission ().GetMap ();
			// Abilities marked IsDisabledOnMove need the unit not already flipped and walkable
			// terrain underneath it. Exclusive abilities also refuse a hex that is already in
			// markedHexes.
			if (ability.IsDisabledOnMove && !TerrainExtensions.IsWalkable (map.GetTerrain (driven.Location)))
			{
				return Fail (ResourceStrings.DecodeString (604520276));
			}
			if (ability.IsExclusive)
			{
				if (!TerrainExtensions.IsWalkable (map.GetTerrain (driven.Location)) || markedHexes.Contains (driven.Location))
				{
					return Fail (ResourceStrings.DecodeString (604512443));
				}
			}
			if (ability.IsEnvironmental)
			{
				if (!CurrentMission ().HasBlueAirstrike)
				{
					return Fail (ResourceStrings.DecodeString (604512404));
				}
				if (GetBlueAirstrikeState () != AirstrikeState.Ready)
				{
					return Fail (ResourceStrings.DecodeString (604512486));
				}
			}
			if (ability.IsHidden && UnitTypes.GetDefinition (driven.Type).IsHelicopter () && driven.IsFlipped)
			{
				return Fail (ResourceStrings.DecodeString (604512311));
			}
			// Support abilities other than reactions need Blue's airstrike waiting for a target.
			// IgnoreTurnOwner lifts that need, so the Orange airstrike branch in ApplyAbility can
			// be reached through it.
			var airstrikeReady = GetBlueAirstrikeState () == AirstrikeState.WaitingForTarget
				|| (options & CommandFlags.IgnoreTurnOwner) == CommandFlags.IgnoreTurnOwner;
			if (ability.IsSupport && !ability.IsReaction && !airstrikeReady)
			{
				return Fail (ResourceStrings.DecodeString (604512263));
			}
			// Self-targeted abilities skip every target check, and so does SkipTargetChecks.
			if (checkTargets && ability.TargetMode != AbilityKind.Self)
			{
				int distFromSelf = Hex.Distance (driven.Location, driveHex);
				// For blocked abilities the requested hex is a movement goal, and driveHex becomes
				// the hex actually reached. The apply block below uses that replaced hex.
				if (ability.IsBlocked)
				{
					if (distFromSelf == 0)
					{
						return Fail (ResourceStrings.DecodeString (604512363));
					}
					Hex requested = driveHex;
					HexPath path;
					// The path must exist in the view limited to the mover's team. Then the full
					// reach map decides how far the unit really gets.
					if (!CloneHidingUnitsFrom (driven.Owner).GetPathTo (driven.Id, driveHex).TryGetValue (out path))
					{
						return Fail (ResourceStrings.DecodeString (604512699));
					}
					driveHex = driven.Location;
					var reach = GetReachMap (driven.Id);
					if (drivenType.Movement == MovementRules.Helicopter)
					{
						bool found = false;
						// Helicopters search rings of radius 0 to 9 around the request, each ring
						// in an order shuffled by primaryRandom. Validating such a move therefore
						// advances primaryRandom, even in Validate mode.
						for (int radius = 0; radius < 10 && !found; radius++)
						{
							foreach (var hex in Utility.Shuffle (Hex.EnumerateRing (requested, radius), primaryRandom))
							{
								if (reach.IsReachable (hex))
								{
									driveHex = hex;
									found = true;
									break;
								}
							}
						}
					}
					else
					{
						// Other units walk back from the path's end and stop at the first hex that
						// is reachable with every unit present.
						foreach (var hex in path.Hexes.Reverse ().ToArray ())
						{
							if (reach.IsReachable (hex))
							{
								driveHex = hex;
								break;
							}
						}
					}
					// If no hex other than the unit's own was found, the move fails. A result
					// equal to the start counts as not moving.
					if (driveHex == driven.Location)
					{
						return Fail (ResourceStrings.DecodeString (604519635));
					}
				}
				else
				{
					// Non-movement targets must be in bounds and within GetAbilityRange, measured
					// as hex distance from the user.
					if (!map.IsInBounds (driveHex))
					{
						return Fail (ResourceStrings.DecodeString (604512758));
					}
					if (distFromSelf > GetAbilityRange (ability))
					{
						return Fail (ResourceStrings.DecodeString (604512721));
					}
					if (ability.TargetMode == AbilityKind.Bunker && map.GetTerrain (driveHex) != Terrain.FinalMissionBunker)
					{
						return Fail (ResourceStrings.DecodeString (604512555));
					}
					// Abilities that spawn a RequiredUnit need an empty target hex whose terrain
					// that unit's movement rules can enter.
					if (ability.RequiredUnit.HasValue ())
					{
						if (FindUnitAt (driveHex).HasValue ())
						{
							return Fail (ResourceStrings.DecodeString (604512516));
						}
						if (!UnitPathing.CanEnter (UnitTypes.GetDefinition (ability.RequiredUnit.GetValue ()).Movement, map.GetTerrain (driveHex)))
						{
							return Fail (ResourceStrings.DecodeString (604512613));
						}
					}
					if (ability.TargetMode == AbilityKind.Attack)
					{
						Unit targetUnit;
						if (!FindUnitAt (driveHex).TryGetValue (out targetUnit))
						{
							return Fail (ResourceStrings.DecodeString (604512583));
						}
						var targetType = UnitTypes.GetDefinition (targetUnit.Type);
						if (!ability.CanTarget (targetUnit.GetTargetClass ()))
						{
							return Fail (ResourceStrings.DecodeString (604512931));
						}
						// Attacking a friendly unit is refused only when both units have the same
						// IsRecon value.
						if (drivenType.IsRecon == targetType.IsRecon && targetUnit.Owner == driven.Owner)
						{
							return Fail (ResourceStrings.DecodeString (604513015));
						}
						// Default-range attacks need clear line of sight within range, and a
						// target concealed by terrain can only be hit from an adjacent hex. Other
						// attacks require the target hex to be in the attacker's blocked-hex set.
						if (ability.IsDefaultRange)
						{
							if (!CanReachWithin (driven.Location, driveHex, GetAbilityRange (ability)))
							{
								return Fail (ResourceStrings.DecodeString (604512977));
							}
							if (IsConcealedAt (driveHex, targetUnit.Type) && Hex.Distance (driven.Location, driveHex) > 1)
							{
								return Fail (ResourceStrings.DecodeString (604512806));
							}
						}
						else if (!IsInDeploymentZone (driven.Owner, driveHex))
						{
							return Fail (ResourceStrings.DecodeString (604512880));
						}
						if (targetUnit.Type == UnitType.Myriad_Hive && ability.IsReaction)
						{
							return Fail (ResourceStrings.DecodeString (604513213));
						}
					}
					if (ability.TargetMode == AbilityKind.Assist)
					{
						Unit ally;
						if (!FindUnitAt (driveHex).TryGetValue (out ally))
						{
							return Fail (ResourceStrings.DecodeString (604512583));
						}
						var allyType = UnitTypes.GetDefinition (ally.Type);
						if (!ability.CanTarget (ally.GetTargetClass ()))
						{
							return Fail (ResourceStrings.DecodeString (604512931));
						}
						if (ally.Owner != driven.Owner)
						{
							return Fail (ResourceStrings.DecodeString (604513190));
						}
						if (allyType.IsRecon)
						{
							return Fail (ResourceStrings.DecodeString (604513153));
						}
						// A skippable assist needs the ally to have spent at least one
						// range-valued ability. Spent means the Defense or BonusDefense counter
						// that ability uses is above 0; ApplyAbility clears both counters.
						if (ability.IsSkippable)
						{
							bool hasSpentAbility = false;
							foreach (var allyAbility in allyType.Abilities)
							{
								if (allyAbility.RangeValue.HasValue ())
								{
									if ((allyAbility.UsesBonusDefense ? ally.BonusDefense : ally.Defense) > 0)
									{
										hasSpentAbility = true;
									}
								}
							}
							if (!hasSpentAbility)
							{
								return Fail (ResourceStrings.DecodeString (604513251));
							}
						}
					}
				}
			}
			// For movement, driveHex is already the replaced landing hex here. Attack and assist
			// targets are read with GetValue, which relies on the target checks having found a
			// unit.
			if (reallyApply)
			{
				Unit targetUnit = null;
				if (ability.TargetMode == AbilityKind.Attack || ability.TargetMode == AbilityKind.Assist)
				{
					targetUnit = FindUnitAt (driveHex).GetValue ();
				}
				ApplyAbility (driven, ability, driveHex, targetUnit, options);
				// Special-flag abilities count as the unit's move and normal abilities as its
				// action; ConsumeActions decides what remains usable.
				ConsumeActions (driven, ability.HasSpecialFlag (), ability.IsNormal ());
			}
		}
		else if (command.Kind == CommandKind.EndTurn)
		{
			// EndTurn hands play to the other team and StartTurn then runs for that team, so a
			// single command covers both halves of the switch.
			if (reallyApply)
			{
				EndTurn ();
				StartTurn ();
			}
		}
		else
		{
			return Fail (ResourceStrings.DecodeString (604513070) + command.Kind);
		}
		return Success;
	}

	/// <summary>
	/// After a move the unit stays visible only if some ability still passes validation with target
	/// checks skipped. That check runs on this same session, so it sees the move just applied.
	/// Using an action spends the unit completely.
	/// </summary>
	private void ConsumeActions (Unit unit, bool usedMove, bool usedAction)
	{
		if (usedMove)
		{
			unit.IsActive = false;
			bool canStillAct = false;
			foreach (var ability in UnitTypes.GetDefinition (unit.Type).Abilities)
			{
				if (ExecuteCommand (SessionCommand.CreateUseAbility (unit.Owner, unit.Id, ability.SessionIndex, Hex.Zero), CommandFlags.SkipTargetChecks).Enabled)
				{
					canStillAct = true;
					break;
				}
			}
			unit.IsVisible = canStillAct;
		}
		if (usedAction)
		{
			unit.IsActive = false;
			unit.IsVisible = false;
		}
	}

	/// <summary>
	/// A unit that is no longer active counts as having moved, which makes CreateAttackOutcome
	/// normalize the outcome.
	/// </summary>
	public Outcome2 GetAttackOutcome (Unit attacker, UnitAbility ability, Unit target)
	{
		return CreateAttackOutcome (attacker, ability, !attacker.IsActive, target.Type, target.Location, target.IsFlipped);
	}

	public static Outcome2 CreateAttackOutcome (Unit attacker, UnitAbility ability, bool hasMoved, UnitType targetType, Hex targetLocation, bool targetFlipped)
	{
		var outcome = ability.ResolveTarget (GetTargetClass (targetType, targetFlipped));
		if (hasMoved)
		{
			outcome = HexShapeExtensions.Normalize (outcome);
		}
		return outcome;
	}

	/// <summary>
	/// A helicopter with IsFlipped set is targeted as a vehicle. Every other type keeps its
	/// definition's class.
	/// </summary>
	public static TargetClass GetTargetClass (UnitType type, bool isFlipped)
	{
		var targetClass = UnitTypes.GetDefinition (type).GetTargetClass ();
		if (targetClass == TargetClass.Helicopter && isFlipped)
		{
			targetClass = TargetClass.Vehicle;
		}
		return targetClass;
	}

	/// <summary>
	/// Applies each effect the ability's flags call for, in a fixed order: stance flags, the move,
	/// the attack, then the remaining effects. Abilities with several flags get all of them. Before
	/// is cloned first, so the feedback can show the pre-move state.
	/// </summary>
	private void ApplyAbility (Unit driven, UnitAbility ability, Hex driveHex, Unit targetUnit, CommandFlags options)
	{
		var drivenType = UnitTypes.GetDefinition (driven.Type);
		var drivenBefore = driven.Clone ();
		var before = Clone ();
		// Aura and auto-trigger set the command aura and counter clears it. An ability with both
		// counter and aura ends with the aura cleared, because counter is applied later.
		if (ability.IsAura || ability.IsAutoTrigger)
		{
			driven.HasCommandAura = true;
			feedbackSink (SessionFeedback.CreateUnitPrepared (driven));
		}
		if (ability.IsCounter)
		{
			driven.HasCommandAura = false;
		}
		// Charging puts the unit on a three-turn cooldown and releases any units that were
		// targeting it. StartTurn lowers the cooldown by one each turn.
		if (ability.IsCharging)
		{
			driven.CooldownTurns = 3;
			ReleaseTargeting (driven);
			feedbackSink (SessionFeedback.CreateUnitSmoked (driven));
		}
		if (ability.IsExclusive)
		{
			markedHexes.Add (driven.Location);
			feedbackSink (SessionFeedback.CreateUnitDroppedMines (driven));
		}
		if (ability.IsFree)
		{
			driven.IsCommander = true;
		}
		if (ability.IsStackable)
		{
			driven.IsCommander = false;
			feedbackSink (SessionFeedback.CreateUnitReloaded (driven));
		}
		// Range-valued abilities count their uses in Defense or in BonusDefense; a skippable
		// assist from an ally resets both counters to 0.
		if (ability.RangeValue.HasValue ())
		{
			if (ability.UsesBonusDefense)
			{
				driven.BonusDefense++;
			}
			else
			{
				driven.Defense++;
			}
		}
		// The path is read again from the full reach map. RunCommand already checked that the
		// destination is reachable, which GetValue relies on.
		if (ability.IsBlocked && Hex.Distance (driven.Location, driveHex) > 0)
		{
			var path = GetPathTo (driven.Id, driveHex).GetValue ();
			// A tracked unit with an upgrade stops on the first marked hex of its path. The mark
			// is removed, the path is cut to that hex and the unit becomes its upgrade type.
			if (drivenType.IsTracked () && drivenType.Upgrade.HasValue ())
			{
				foreach (var hex in path.Hexes)
				{
					if (markedHexes.Contains (hex))
					{
						markedHexes.Remove (hex);
						path = GetPathTo (driven.Id, hex).GetValue ();
						driven.Type = drivenType.Upgrade.GetValue ();
						feedbackSink (SessionFeedback.CreateUnitHitByMines (driven, drivenBefore));
						break;
					}
				}
			}
			var carrier = FindCarrier (driven.Id);
			if (carrier.HasValue ())
			{
				Unload (driven, carrier.GetValue ());
			}
			// The occupant is looked up before the mover is repositioned, so the mover itself is
			// not found there.
			var occupant = FindUnitAt (path.LastHex ());
			bool absorbedIntoOther = false;
			if (occupant.HasValue ())
			{
				var other = occupant.GetValue ();
				// Swarms and queens consume and kill the occupant. Otherwise the unit loads into a
				// friendly carrier with room, swaps hexes with an active infantry unit it can
				// merge with, or is absorbed into a detected successor unit.
				if (drivenType.Movement == MovementRules.MyriadSwarm || drivenType.Movement == MovementRules.MyriadQueen)
				{
					feedbackSink (SessionFeedback.CreateUnitConsumed (driven, other, Hex.Distance (driven.Location, other.Location)));
					KillUnit (other);
				}
				else if (CanLoad (driven.Owner, driven.Type, other).Enabled)
				{
					LoadInto (driven, other);
				}
				else if (CanMerge (driven.Id, other.Id))
				{
					// In a merge the occupant moves to the mover's starting hex and is charged a
					// move, so the two infantry units exchange places.
					ResetStance (other);
					feedbackSink (SessionFeedback.CreateUnitMoved (other, new List<Hex> { other.Location, driven.Location }, MaybeHelper.None));
					SetPosition (other, driven.Location);
					ConsumeActions (other, true, false);
				}
				else if (CanTransformInto (driven, other))
				{
					// The absorbing unit takes the mover's MaxHealth as UpgradeHealth and is
					// spent. The mover still finishes its move and is only killed afterwards.
					feedbackSink (SessionFeedback.CreateUnitReattached (other));
					other.IsDetected = false;
					other.HasCommandAura = false;
					other.UpgradeHealth = driven.MaxHealth;
					other.IsActive = false;
					other.IsVisible = false;
					absorbedIntoOther = true;
				}
			}
			if (drivenType.IsHelicopter () && driven.IsFlipped)
			{
				feedbackSink (SessionFeedback.CreateUnitLandedOrTookOff (driven, false));
			}
			SetPosition (driven, path.LastHex ());
			FinishMove (driven, path, options);
			// Reaching a delivery target removes the unit with delivery feedback instead of the
			// usual move feedback.
			var check = GetTargetCheck (driven, driven.Location);
			if (check.Reached)
			{
				RemoveUnit (driven, SessionFeedback.CreateUnitDelivered (driven, new List<Hex> (path.Hexes), check.IsObjective));
			}
			else
			{
				feedbackSink (SessionFeedback.CreateUnitMoved (driven, new List<Hex> (path.Hexes), before));
			}
			if (absorbedIntoOther)
			{
				KillUnit (driven);
			}
		}
		// Each strike resolves damage against whatever unit stands on the struck hex, or reports
		// fire at nothing. Delay values let feedback consumers stagger multiple hits.
		if (ability.TargetMode == AbilityKind.Attack)
		{
			Action<Hex, float> strike = (hex, delay) => {
				var victim = FindUnitAt (hex);
				if (victim.HasValue ())
				{
					var victimBefore = victim.GetValue ().Clone ();
					int rolled;
					int absorbed;
					bool killed;
					ResolveAttack (driven, ability, victim.GetValue (), out rolled, out absorbed, out killed);
					feedbackSink (SessionFeedback.CreateUnitAttacked (driven, victim.GetValue (), ability, victimBefore, rolled, absorbed, killed, delay));
					return;
				}
				feedbackSink (SessionFeedback.CreateUnitFiredArtilleryAtNothing (driven, hex, ability, delay));
			};
			bool scattered = false;
			// Unique and linked attacks may scatter. A fully informed owner scatters when rotation
			// 1, built with argument 3, yields 0. Other owners scatter when rotation 2, built with
			// argument 4, yields 1.
			if (ability.IsUnique || ability.IsLinked)
			{
				scattered = IsFullyInformed (driven.Owner)
					? teamRotations[1].NextIndex (primaryRandom, driven.Owner) == 0
					: teamRotations[2].NextIndex (primaryRandom, driven.Owner) == 1;
			}
			if (ability.IsLinked)
			{
				// Linked attacks hit four hexes. When scattered, these are four shuffled
				// neighbours of the target. Otherwise they are three shuffled neighbours plus the
				// target itself, reversed so the target is struck first.
				var offsets = scattered
					? Utility.Shuffle (Hex.AdjacentOffsets, primaryRandom).Take (4).ToArray ()
					: Utility.Append (Utility.Shuffle (Hex.AdjacentOffsets, primaryRandom).Take (3), Hex.Zero).Reverse ().ToArray ();
				for (int i = 0; i < offsets.Length; i++)
				{
					// With integer multiplication before the float division, the delays are 0,
					// 5/30, 10/30 and 15/30 for the four strikes.
					strike (driveHex + offsets[i], i * 5 / 30f);
				}
			}
			else if (scattered)
			{
				// A scattered single attack lands on one neighbour of the target, chosen by the
				// direction rotation, and the target hex itself is not struck.
				var scatterHex = driveHex + Hex.AdjacentOffsets[directionRotation.NextIndex (primaryRandom, driven.Owner)];
				strike (scatterHex, 0f);
			}
			else
			{
				strike (driveHex, 0f);
			}
			feedbackSink (SessionFeedback.CreatePingAttack (driven.Owner, driven.Location, targetUnit.Owner));
		}
		// A reaction links the user to its target through Transport and disables the target;
		// ReleaseTargeting undoes both.
		if (ability.IsReaction)
		{
			driven.Transport = targetUnit;
			targetUnit.IsDisabled = true;
		}
		if (ability.IsEnvironmental)
		{
			SetBlueAirstrikeState (AirstrikeState.Enroute);
			feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (false));
		}
		// Only a waiting airstrike of the target's opposing side takes effect; Orange's strike
		// cannot hit helicopters. On a hit the target dies and that side's airstrike moves to
		// Returning.
		if (ability.IsSupport)
		{
			if (targetUnit.Owner == Team.Orange && GetBlueAirstrikeState () == AirstrikeState.WaitingForTarget)
			{
				KillUnit (targetUnit);
				feedbackSink (SessionFeedback.CreateUnitHitByAirstrike (targetUnit));
				SetBlueAirstrikeState (AirstrikeState.Returning);
				feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (true));
			}
			else if (targetUnit.Owner == Team.Blue && targetUnit.GetTargetClass () != TargetClass.Helicopter && GetOrangeAirstrikeState () == AirstrikeState.WaitingForTarget)
			{
				KillUnit (targetUnit);
				feedbackSink (SessionFeedback.CreateUnitHitByAirstrike (targetUnit));
				SetOrangeAirstrikeState (AirstrikeState.Returning);
				feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (true));
			}
		}
		// This ability sets hasDeclaredObjective, reports a one-step move and a detonation, then
		// removes the user.
		if (ability.IsSilent)
		{
			hasDeclaredObjective = true;
			feedbackSink (SessionFeedback.CreateUnitMoved (driven, new List<Hex> { driven.Location, driveHex }, MaybeHelper.None));
			feedbackSink (SessionFeedback.CreateNuclearWeaponDetonated ());
			KillUnit (driven);
		}
		if (ability.IsDisabledOnMove)
		{
			driven.IsFlipped = true;
			feedbackSink (SessionFeedback.CreateUnitLandedOrTookOff (driven, true));
		}
		if (ability.IsSkippable)
		{
			targetUnit.Defense = 0;
			targetUnit.BonusDefense = 0;
			feedbackSink (SessionFeedback.CreateUnitReloaded (targetUnit));
		}
		// Spawning uses the user's UpgradeHealth as the new unit's MaxHealth and marks the user
		// detected with its aura set. The spawned unit enters along a two-hex path from the user
		// to the target.
		if (ability.RequiredUnit.HasValue ())
		{
			driven.IsDetected = true;
			driven.HasCommandAura = true;
			var spawned = CreateUnit (ability.RequiredUnit.GetValue (), driven.Owner);
			SetPosition (spawned, driveHex);
			spawned.MaxHealth = driven.UpgradeHealth;
			spawned.IsActive = false;
			spawned.IsVisible = false;
			var path = new HexPath (new[] { driven.Location, driveHex });
			FinishMove (spawned, path, options);
			feedbackSink (SessionFeedback.CreateUnitMoved (spawned, path.Hexes.ToList (), MaybeHelper.None));
		}
	}

	/// <summary>
	/// Runs after every placement or move. Carried units are marked spent and veteran, the mover's
	/// stance is cleared and a capture is attempted at its new location.
	/// </summary>
	private void FinishMove (Unit unit, HexPath path, CommandFlags options)
	{
		foreach (var member in unit.ChildUnits)
		{
			member.IsActive = false;
			member.IsVisible = false;
			member.IsVeteran = true;
		}
		ResetStance (unit);
		TryCaptureControlPoint (unit, unit.Location, false);
	}

	/// <summary>
	/// Only ground-moving, uncarried units on control-point missions can capture. A point is taken
	/// when it is currently capturable for the unit's team and the hex holds no enemy. With dryRun
	/// true the hex is reported without changing ownership.
	/// </summary>
	public Maybe<Hex> TryCaptureControlPoint (Unit unit, Hex hex, bool dryRun)
	{
		if (!CurrentMission ().Objective.IsControlPoints () || !IsGroundMovement (unit.Type) || FindCarrier (unit.Id).HasValue ())
		{
			return MaybeHelper.None;
		}
		foreach (var point in GetCapturableControlPoints (unit.Owner))
		{
			if (point.Hex == hex)
			{
				var occupant = FindUnitAt (hex);
				if (!occupant.HasValue () || occupant.GetValue ().Owner == unit.Owner)
				{
					if (!dryRun)
					{
						point.Owner = unit.Owner;
						controlPointsChanged = true;
					}
					return hex;
				}
			}
		}
		return MaybeHelper.None;
	}

	/// <summary>
	/// Returns the points the team may take right now, following the objective's rules. Without a
	/// contested objective the team may take only the next point in its order, and only one per
	/// turn.
	/// </summary>
	public ControlPoint[] GetCapturableControlPoints (Team team)
	{
		var objective = CurrentMission ().Objective;
		bool captured = objective.IsControlPoints () && objective.AsControlPoints ().Captured;
		bool contested = objective.IsControlPoints () && objective.AsControlPoints ().Contested;
		// Once the active team has captured this turn, it gets no more points unless the objective
		// is contested.
		if (team == GetActiveTeam () && controlPointsChanged && !contested)
		{
			return new ControlPoint[0];
		}
		// Orange may capture only when the objective has its Captured flag set, which also holds
		// Orange back on missions without control points.
		if (team == Team.Orange && !captured)
		{
			return new ControlPoint[0];
		}
		// No captures remain once Blue owns every point, or once Orange owns every point on a
		// captured objective.
		if (controlPoints.All (p => p.Owner == (Maybe<Team>)Team.Blue)
			|| (controlPoints.All (p => p.Owner == (Maybe<Team>)Team.Orange) && captured))
		{
			return new ControlPoint[0];
		}
		// Points are taken in map order for Blue and in reverse order for Orange. For points A, B
		// and C with only A owned by Blue, Blue may next take B, while Orange's next point is C.
		var open = GetControlPointsInOrder (team).Where (p => p.Owner != (Maybe<Team>)team).ToArray ();
		if (contested)
		{
			return open;
		}
		if (open.Length != 0)
		{
			return new[] { open[0] };
		}
		return new ControlPoint[0];
	}

	public ControlPoint[] GetControlPointsInOrder (Team team)
	{
		IEnumerable<ControlPoint> points = controlPoints;
		if (team == Team.Orange)
		{
			points = points.Reverse ();
		}
		return points.ToArray ();
	}

	/// <summary>
	/// Static twin of GetControlPointsInOrder for callers that hold only a map; it returns the
	/// hexes in the same order.
	/// </summary>
	public static Hex[] GetHexesInOrder (BattleState map, Team team)
	{
		IEnumerable<Hex> hexes = map.GetControlPointHexes ();
		if (team == Team.Orange)
		{
			hexes = hexes.Reverse ();
		}
		return hexes.ToArray ();
	}

	/// <summary>
	/// Delivery objectives are met when a unit of the required type stands on any control-point
	/// hex. An empty transport counts as delivered when it reaches one of its side's attackable
	/// hexes, but that is not the objective.
	/// </summary>
	public TargetCheck GetTargetCheck (Unit unit, Hex hex)
	{
		var objective = CurrentMission ().Objective;
		if (objective.IsDeliverUnits () && unit.Type == objective.AsDeliverUnits ().Type
			&& CurrentMission ().GetMap ().GetControlPointHexes ().Contains (hex))
		{
			return new TargetCheck { Reached = true, IsObjective = true };
		}
		var definition = UnitTypes.GetDefinition (unit.Type);
		if (IsEmptyTransport (unit) && GetAttackableHexes (CurrentMission (), unit.Owner, definition.Movement).Contains (hex))
		{
			return new TargetCheck { Reached = true, IsObjective = false };
		}
		return new TargetCheck { Reached = false, IsObjective = false };
	}

	/// <summary>
	/// Survival missions and fully informed teams never have empty transports. For the rest, an
	/// engineer counts as empty when it has no children.
	/// </summary>
	public bool IsEmptyTransport (Unit unit)
	{
		if (CurrentMission ().Environment == MissionType.Survival)
		{
			return false;
		}
		if (IsFullyInformed (unit.Owner))
		{
			return false;
		}
		return UnitTypes.GetDefinition (unit.Type).IsEngineer && unit.ChildUnits.Count == 0;
	}

	/// <summary>
	/// Clears the unit's disabled flag and detaches every unit whose Transport points at it,
	/// reporting each detachment.
	/// </summary>
	private void ReleaseTargeting (Unit unit)
	{
		unit.IsDisabled = false;
		foreach (var other in GetUnits ())
		{
			if (other.Transport.HasValue () && other.Transport.GetValue () == unit)
			{
				other.Transport = MaybeHelper.None;
				feedbackSink (SessionFeedback.CreateUnitLaserTurnedOff (other));
			}
		}
	}

	private void ResetStance (Unit unit)
	{
		unit.CooldownTurns = 0;
		unit.HasCommandAura = false;
		unit.IsFlipped = false;
		ReleaseTargeting (unit);
	}

	/// <summary>
	/// Only two distinct, unattached infantry units that are both still active can merge; a missing
	/// id returns false.
	/// </summary>
	public bool CanMerge (UnitID first, UnitID second)
	{
		Unit firstUnit;
		Unit secondUnit;
		if (FindUnit (first).TryGetValue (out firstUnit))
		{
			if (FindUnit (second).TryGetValue (out secondUnit) && !IsAttached (first) && !IsAttached (second))
			{
				var firstType = UnitTypes.GetDefinition (firstUnit.Type);
				var secondType = UnitTypes.GetDefinition (secondUnit.Type);
				if (firstType.Movement == MovementRules.Infantry && secondType.Movement == MovementRules.Infantry
					&& firstUnit.IsActive && secondUnit.IsActive)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs for the team whose turn just began. It grants reinforcements on scheduled rounds,
	/// activates that team's units, retries their captures, releases the other team's targeting and
	/// steps cooldowns. On Blue turns it also advances the airstrike cycles.
	/// </summary>
	private void StartTurn ()
	{
		controlPointsChanged = false;
		// Two turns make a round, so turns 0 and 1 are both round 0 and each team collects
		// reinforcements[0] on its first turn. Grants 1 and 2 follow at rounds ReinforcementDelay
		// and twice ReinforcementDelay.
		int round = GetTurnNumber () / 2;
		for (int i = 0; i < 3; i++)
		{
			if (round == GameConstants.ReinforcementDelay * i)
			{
				int[] reinforcements = CurrentMission ().GetUnitCounts (GetActiveTeam (), GetIsSecondPlayer ());
				teamStates.Get (GetActiveTeam ()).Amount += reinforcements[i];
			}
		}
		// Cooldowns drop for every unit on every turn and never go below 0, so a cooldown of 3
		// clears after three turn starts.
		foreach (var unit in units)
		{
			if (unit.Owner == GetActiveTeam ())
			{
				unit.IsActive = true;
				unit.IsVisible = true;
				TryCaptureControlPoint (unit, unit.Location, false);
			}
			else
			{
				ReleaseTargeting (unit);
				unit.IsVeteran = false;
			}
			unit.CooldownTurns = Math.Max (0, unit.CooldownTurns - 1);
		}
		// Blue's cycle runs Enroute, WaitingForTarget, then Returning via EndTurn or a hit,
		// Rearming, and Ready, where it waits for an environmental ability. Orange's cycle skips
		// Ready and goes from Rearming straight to Enroute, so it repeats without any command.
		if (GetActiveTeam () == Team.Blue)
		{
			if (CurrentMission ().HasBlueAirstrike)
			{
				var previous = GetBlueAirstrikeState ();
				switch (GetBlueAirstrikeState ())
				{
				case AirstrikeState.Enroute:
					SetBlueAirstrikeState (AirstrikeState.WaitingForTarget);
					break;
				case AirstrikeState.Returning:
					SetBlueAirstrikeState (AirstrikeState.Rearming);
					break;
				case AirstrikeState.Rearming:
					SetBlueAirstrikeState (AirstrikeState.Ready);
					break;
				}
				if (GetBlueAirstrikeState () != previous)
				{
					feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (false));
				}
			}
			if (CurrentMission ().HasOrangeAirstrike)
			{
				var previous = GetOrangeAirstrikeState ();
				switch (GetOrangeAirstrikeState ())
				{
				case AirstrikeState.Enroute:
					SetOrangeAirstrikeState (AirstrikeState.WaitingForTarget);
					break;
				case AirstrikeState.Returning:
					SetOrangeAirstrikeState (AirstrikeState.Rearming);
					break;
				case AirstrikeState.Rearming:
					SetOrangeAirstrikeState (AirstrikeState.Enroute);
					break;
				}
				if (GetOrangeAirstrikeState () != previous)
				{
					feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (false));
				}
			}
		}
	}

	/// <summary>
	/// An unused waiting airstrike returns when its owner's turn ends. The ending team's units are
	/// spent. Recon units of both teams are then made active again. The turn counter advances and
	/// the other team becomes active.
	/// </summary>
	private void EndTurn ()
	{
		if (GetActiveTeam () == Team.Blue && GetBlueAirstrikeState () == AirstrikeState.WaitingForTarget)
		{
			SetBlueAirstrikeState (AirstrikeState.Returning);
			feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (false));
		}
		if (GetActiveTeam () == Team.Orange && GetOrangeAirstrikeState () == AirstrikeState.WaitingForTarget)
		{
			SetOrangeAirstrikeState (AirstrikeState.Returning);
			feedbackSink (SessionFeedback.CreateAirstrikeStateChanged (false));
		}
		foreach (var unit in units)
		{
			if (unit.Owner == GetActiveTeam ())
			{
				unit.IsActive = false;
				unit.IsVisible = false;
			}
			if (UnitTypes.GetDefinition (unit.Type).IsRecon)
			{
				unit.IsActive = true;
				unit.IsVisible = true;
			}
		}
		feedbackSink (SessionFeedback.CreateTurnEnded (GetActiveTeam ()));
		SetTurnNumber (GetTurnNumber () + 1);
		SetActiveTeam (TeamExtensions.GetOpposite (GetActiveTeam ()));
		feedbackSink (SessionFeedback.CreateTurnStarted (GetActiveTeam ()));
	}

	/// <summary>
	/// Picks an ability for attacking the target. A recon unit whose blocked ability can reach the
	/// target's hex returns that move at once. Otherwise only attacks that pass validation and beat
	/// the target's total cost are considered, or any attack while an airstrike waits. Choices
	/// needing no preparation win over those that do.
	/// </summary>
	public Maybe<AbilityKey> GetBestAttack (UnitID attackerId, UnitID targetId, CommandFlags options)
	{
		Unit attacker;
		Unit target;
		if (!FindUnit (attackerId).TryGetValue (out attacker) || !FindUnit (targetId).TryGetValue (out target))
		{
			return MaybeHelper.None;
		}
		var attackerType = UnitTypes.GetDefinition (attacker.Type);
		Maybe<AbilityKey> best = MaybeHelper.None;
		foreach (var ability in attackerType.Abilities)
		{
			if (attackerType.IsRecon && ability.IsBlocked
				&& UnitPathing.GetUnitMovementRange (this, attacker.Id, attackerType.GetMoveCost ()).IsReachable (target.Location))
			{
				return new AbilityKey (ability, false, false);
			}
			if (ability.TargetMode == AbilityKind.Attack)
			{
				bool hasSubcategory = ability.Subcategory > 0;
				bool airstrike = ability.IsSupport
					&& (GetBlueAirstrikeState () == AirstrikeState.WaitingForTarget || GetOrangeAirstrikeState () == AirstrikeState.WaitingForTarget);
				if (hasSubcategory || airstrike)
				{
					var command = SessionCommand.CreateUseAbility (attacker.Owner, attackerId, ability.SessionIndex, target.Location);
					if (ExecuteCommand (command, options).Enabled)
					{
						var damage = GetAttackOutcome (attacker, ability, target).GetDamage ();
						// Only outcomes whose upper bound exceeds the target's total cost qualify.
						// A waiting airstrike qualifies regardless of the bound.
						if (damage.Modifier > target.GetTotalCost () || airstrike)
						{
							if (ability.IsDefaultRange || ability.TargetCount <= 4)
							{
								if (attacker.GetAbilityCost (ability) != 0)
								{
									bool needsPreparation = (ability.IsRanged && !attacker.HasCommandAura) || (ability.IsFree && attacker.IsCommander);
									// A candidate needing preparation replaces the best only if
									// there is no best yet or the best also needs preparation. A
									// candidate needing none can replace any best.
									if (!needsPreparation || !best.HasValue () || best.GetValue ().IsQueued)
									{
										// Between two candidates with the same preparation need,
										// the later one wins only if its Amount plus Modifier is
										// strictly larger; ties keep the earlier ability.
										if (best.HasValue () && best.GetValue ().IsQueued == needsPreparation)
										{
											var bestDamage = GetAttackOutcome (attacker, best.GetValue ().Ability, target).GetDamage ();
											if (damage.Amount + damage.Modifier <= bestDamage.Amount + bestDamage.Modifier)
											{
												continue;
											}
										}
										bool splitsSquad = ability.IsMelee && !attackerType.IsArmored && attacker.ChildUnits.Count > 0;
										best = new AbilityKey (ability, needsPreparation, splitsSquad);
									}
								}
							}
						}
					}
				}
			}
		}
		return best;
	}
	
	/// <summary>
	/// Builds a failed result carrying the given resource-string label as its reason.
	/// </summary>
	private static LabeledFlag Fail (string code)
	{
		return new LabeledFlag (false, code);
	}

	/// <summary>
	/// Offensive missions put Blue on the right and Orange on the left, Defensive missions do the
	/// reverse, Survival puts both on the right, and any other environment throws. Callers flip
	/// this side before building hexes.
	/// </summary>
	public static DeploymentSide GetDeploymentSide (Mission mission, Team team)
	{
		switch (mission.Environment)
		{
		case MissionType.Offensive:
			if (team != Team.Blue)
			{
				return DeploymentSide.Left;
			}
			return DeploymentSide.Right;
		case MissionType.Survival:
			return DeploymentSide.Right;
		case MissionType.Defensive:
			if (team != Team.Orange)
			{
				return DeploymentSide.Left;
			}
			return DeploymentSide.Right;
		default:
			throw new UnsupportedShapeException ();
		}
	}

	public BoundsShape GetDeploymentHexes (Team team)
	{
		return DeploymentHexesFor (CurrentMission (), team);
	}

	public static BoundsShape DeploymentHexesFor (Mission mission, Team team)
	{
		var side = DirectionExtensions.Flip (GetDeploymentSide (mission, team));
		return BuildDeploymentHexes (mission, side);
	}

	/// <summary>
	/// Builds a two-column staggered strip from row 3 to row 20, moving one Q step per pair of
	/// rows. The left strip starts at (1,3),(1,4),(0,5),(0,6) and the right strip at
	/// (24,3),(23,4),(23,5),(22,6).
	/// </summary>
	public static BoundsShape BuildDeploymentHexes (Mission mission, DeploymentSide side)
	{
		var hexes = new HexSet ();
		if (side == DeploymentSide.Left)
		{
			int q = 1;
			for (int r = 3; r <= 20; r++)
			{
				hexes.Add (new Hex (q, r));
				r++;
				// On missions with any airstrike, the left strip stops before row 18, so its last
				// hex is (-6,17) instead of (-7,20).
				if ((mission.HasBlueAirstrike || mission.HasOrangeAirstrike) && r == 18)
				{
					break;
				}
				hexes.Add (new Hex (q, r));
				q--;
			}
		}
		else
		{
			int q = 23;
			for (int r = 3; r <= 20; r++)
			{
				hexes.Add (new Hex (q + 1, r));
				r++;
				hexes.Add (new Hex (q, r));
				q--;
			}
		}
		return hexes;
	}

	/// <summary>
	/// Supply carriers may appear on any empty Plains or Road hex on their side of the 2Q+R = 28
	/// line. Other units get the movement range reachable from the enterable deployment hexes, with
	/// a move budget of at least 1.
	/// </summary>
	public MovementResult GetReachFor (Team team, UnitType unitType)
	{
		var definition = UnitTypes.GetDefinition (unitType);
		if (definition.IsSupplyCarrier)
		{
			var side = DirectionExtensions.Flip (GetDeploymentSide (CurrentMission (), team));
			var cells = new Dictionary<Hex, HexCell> ();
			var reachable = new HexSet ();
			foreach (var hex in CurrentMission ().GetMap ().AllHexes ())
			{
				if (FindUnitAt (hex).HasValue ())
				{
					continue;
				}
				// Column 2Q+R splits the map; (10,8) gives 28, which lies on the line and is kept
				// for both sides.
				int column = hex.Q * 2 + hex.R;
				if (side == DeploymentSide.Left && column > 28)
				{
					continue;
				}
				if (side == DeploymentSide.Right && column < 28)
				{
					continue;
				}
				var terrain = CurrentMission ().GetMap ().GetTerrain (hex);
				if (terrain == Terrain.Plains || terrain == Terrain.Road)
				{
					cells[hex] = new HexCell { Location = hex };
					reachable.Add (hex);
				}
			}
			return new MovementResult (cells, reachable);
		}
		var start = new HexSet ();
		foreach (var hex in GetDeploymentHexes (team))
		{
			if (UnitPathing.CanEnter (definition.Movement, CurrentMission ().GetMap ().GetTerrain (hex)))
			{
				start.Add (hex);
			}
		}
		int range = Math.Max (1, definition.GetMoveCost ());
		return UnitPathing.ComputeMovementRange (this, MaybeHelper.None, unitType, team, start, HexSet.Empty, range);
	}

	/// <summary>
	/// Neighbours of the team's deployment hexes that are in bounds and enterable under the rule.
	/// The hex one offset further in the flipped side's direction must be enterable too.
	/// </summary>
	public HexSet GetAttackableHexes (Mission mission, Team team, MovementRules rule)
	{
		var side = DirectionExtensions.Flip (GetDeploymentSide (mission, team));
		var offset = DirectionExtensions.ToOffset (side);
		var map = CurrentMission ().GetMap ();
		return HexEnumerableExtensions.ToHexSet (GetDeploymentHexes (team)
			.SelectMany (h => h.Neighbors)
			.Where (h => map.IsInBounds (h))
			.Where (h => UnitPathing.CanEnter (rule, mission.GetMap ().GetTerrain (h)))
			.Where (h => UnitPathing.CanEnter (rule, mission.GetMap ().GetTerrain (h + offset))));
	}

	public bool HasLineOfSight (Hex from, Hex to)
	{
		return !CurrentMission ().GetMap ().FindLineOfSightBlocker (from, to).HasValue ();
	}

	/// <summary>
	/// Range is checked first, so line of sight is only traced for targets within range hexes.
	/// </summary>
	public bool CanReachWithin (Hex from, Hex to, int range)
	{
		if (Hex.Distance (from, to) > range)
		{
			return false;
		}
		return !CurrentMission ().GetMap ().FindLineOfSightBlocker (from, to).HasValue ();
	}

	/// <summary>
	/// Uses the mission's vision range and vision blockers, unlike CanReachWithin, which uses the
	/// line-of-sight blocker.
	/// </summary>
	public bool HasLineOfSightWithinRange (Hex from, Hex to)
	{
		if (Hex.Distance (from, to) > GetMaxRange ())
		{
			return false;
		}
		return !CurrentMission ().GetMap ().FindVisionBlocker (from, to).HasValue ();
	}

	public bool IsInDeploymentZone (Team team, Hex hex)
	{
		return GetBlockedHexes (team).Contains (hex);
	}

	/// <summary>
	/// Deployable unit positions go in as a list and the rest as fixed hexes. Units standing on the
	/// same hex are listed once per unit.
	/// </summary>
	public ChainedSet<Hex> GetBlockedHexes (Team team)
	{
		var deployable = new List<Hex> ();
		var fixedHexes = new HexSet ();
		foreach (var u in units)
		{
			if (u.Owner == team)
			{
				if (IsDeployable (u.Type))
				{
					deployable.Add (u.Location);
				}
				else
				{
					fixedHexes.Add (u.Location);
				}
			}
		}
		return CreateHexSet (deployable, fixedHexes);
	}

	/// <summary>
	/// Recon types and the M664 type are the ones not treated as deployable.
	/// </summary>
	public static bool IsDeployable (UnitType type)
	{
		return !UnitTypeExtensions.IsRecon (type) && type != UnitType.Enemy_Other_M664;
	}

	/// <summary>
	/// Tutorials always use GameConstants.FallbackBounds, whatever the unit positions are.
	/// </summary>
	public ChainedSet<Hex> CreateHexSet (List<Hex> hexes, HexSet fixedHexes)
	{
		if (CurrentMission ().IsTutorial)
		{
			return GameConstants.FallbackBounds;
		}
		return new ReachabilityFilter (this, hexes, fixedHexes);
	}

	public bool IsAttached (UnitID id)
	{
		return FindCarrier (id).HasValue ();
	}

	/// <summary>
	/// Linear search over every unit's children, so attachment checks cost a scan of all units each
	/// time.
	/// </summary>
	public Maybe<Unit> FindCarrier (UnitID id)
	{
		return Utility.FindFirst (units, u => u.ChildUnits.Any (child => child.Id == id));
	}

	/// <summary>
	/// Every new unit gets the next id and goes to the end of the unit list. Callers must place it
	/// with SetPosition themselves.
	/// </summary>
	public Unit CreateUnit (UnitType type, Team team)
	{
		var unit = new Unit (type, team);
		unit.Id = NextUnitId ();
		units.Add (unit);
		return unit;
	}

	private UnitID NextUnitId ()
	{
		int id = nextUnitId;
		nextUnitId++;
		return new UnitID (id);
	}

	/// <summary>
	/// Resolves damage and applies it to the target. A fixed range deals its single value. A wider
	/// range Amount..Modifier adds a rotation roll to Amount, drawn from the rotation whose
	/// argument equals the number of values in the range.
	/// </summary>
	private void ResolveAttack (Unit attacker, UnitAbility ability, Unit target, out int rolled, out int absorbed, out bool killed)
	{
		var targetType = UnitTypes.GetDefinition (target.Type);
		int damage = 0;
		GetAttackOutcome (attacker, ability, target).IfDamage (range => {
			if (range.Amount == range.Modifier)
			{
				damage = range.Amount;
			}
			else
			{
				// For 2..6 the index is 6-2-1 = 3, the rotation built with argument 5, matching
				// the five values 2 to 6.
				int rotation = range.Modifier - range.Amount - 1;
				int roll = teamRotations[rotation].NextIndex (primaryRandom, attacker.Owner);
				damage = roll + range.Amount;
			}
			// A fully informed attacker rolling the minimum 2 on a 2..6 range gets 3 against
			// targets whose total cost is at least 2.
			if (IsFullyInformed (attacker.Owner) && range.Amount == 2 && range.Modifier == 6 && target.GetTotalCost () >= 2 && damage == 2)
			{
				damage = 3;
			}
		});
		rolled = damage;
		// Total cost absorbs damage first and the rest comes off MaxHealth, floored at 0. Damage 4
		// against cost 1 absorbs 1 and removes 3, so a target with MaxHealth 2 dies.
		absorbed = Math.Min (damage, target.GetTotalCost ());
		damage -= absorbed;
		target.MaxHealth = Math.Max (0, target.MaxHealth - damage);
		if (target.MaxHealth == 0)
		{
			KillUnit (target);
			killed = true;
			return;
		}
		// Walkers and tanks left at exactly 1 MaxHealth turn into their upgrade type instead of
		// staying as they were.
		if (target.MaxHealth == 1 && targetType.Upgrade.HasValue ())
		{
			if (targetType.Classification == SpecialUnitKind.Walker || targetType.Classification == SpecialUnitKind.Tank)
			{
				target.Type = targetType.Upgrade.GetValue ();
				killed = false;
				return;
			}
		}
		killed = false;
	}

	private void KillUnit (Unit unit)
	{
		RemoveUnit (unit, SessionFeedback.CreateUnitDied (unit));
	}

	/// <summary>
	/// Only death or delivery feedback may be passed in; any other feedback throws after the unit
	/// has already left the list.
	/// </summary>
	private void RemoveUnit (Unit unit, Maybe<SessionFeedback> feedback)
	{
		units.Remove (unit);
		if (feedback.HasValue ())
		{
			if (feedback.GetValue ().IsUnitDied () || feedback.GetValue ().IsUnitDelivered ())
			{
				feedbackSink (feedback.GetValue ());
			}
			else
			{
				throw new GameException (ResourceStrings.DecodeString (604513039));
			}
		}
		// Children are removed recursively. They get death feedback only when the parent died, so
		// delivered children leave silently.
		foreach (var member in unit.ChildUnits)
		{
			Maybe<SessionFeedback> memberFeedback = MaybeHelper.None;
			if (feedback.HasValue () && feedback.GetValue ().IsUnitDied ())
			{
				memberFeedback = SessionFeedback.CreateUnitDied (member);
			}
			RemoveUnit (member, memberFeedback);
		}
		Unit carrier;
		if (FindCarrier (unit.Id).TryGetValue (out carrier))
		{
			Unload (unit, carrier);
		}
		// A removed hive leaves an inactive destroyed-hive unit on its hex.
		if (unit.Type == UnitType.Myriad_Hive)
		{
			var ruins = CreateUnit (UnitType.Myriad_Hive_Destroyed, Team.Orange);
			ruins.IsActive = false;
			ruins.IsVisible = false;
			SetPosition (ruins, unit.Location);
		}
		// If no other unit shares this unit's Transport target, that target is released, which
		// clears its disabled flag.
		if (unit.Transport.HasValue () && GetUnits ().Count (u => u != unit && u.Transport == unit.Transport) == 0)
		{
			ReleaseTargeting (unit.Transport.GetValue ());
		}
		ReleaseTargeting (unit);
	}

	/// <summary>
	/// The carrier must belong to the team, have a nonzero Price (its capacity), be landed if it is
	/// a helicopter and have room.
	/// </summary>
	public LabeledFlag CanLoad (Team team, UnitType passengerType, Unit carrier)
	{
		var carrierType = UnitTypes.GetDefinition (carrier.Type);
		var passengerDefinition = UnitTypes.GetDefinition (passengerType);
		if (carrier.Owner != team)
		{
			return Fail (ResourceStrings.DecodeString (604513106));
		}
		if (carrierType.Price == 0)
		{
			return Fail (ResourceStrings.DecodeString (604513444));
		}
		if (carrierType.IsHelicopter () && !carrier.IsFlipped)
		{
			return Fail (ResourceStrings.DecodeString (604513521));
		}
		if (!HasRoomFor (passengerDefinition, carrier))
		{
			return Fail (ResourceStrings.DecodeString (604513473));
		}
		return Success;
	}

	/// <summary>
	/// True when the other unit is of this unit's Successor type and is detected.
	/// </summary>
	public bool CanTransformInto (Unit unit, Unit other)
	{
		var successor = UnitTypes.GetDefinition (unit.Type).Successor;
		return successor.HasValue () && other.Type == successor.GetValue () && other.IsDetected;
	}

	/// <summary>
	/// Rechecks room and throws if the carrier is full. Unarmored carriers lose the command aura
	/// when loaded.
	/// </summary>
	private void LoadInto (Unit passenger, Unit carrier)
	{
		if (!HasRoomFor (UnitTypes.GetDefinition (passenger.Type), carrier))
		{
			throw new GameException (ResourceStrings.DecodeString (604513473));
		}
		carrier.ChildUnits.Add (passenger);
		SortPassengers (carrier);
		if (!UnitTypes.GetDefinition (carrier.Type).IsArmored)
		{
			carrier.HasCommandAura = false;
		}
	}

	private void Unload (Unit passenger, Unit carrier)
	{
		carrier.ChildUnits.Remove (passenger);
		SortPassengers (carrier);
	}

	/// <summary>
	/// Keeps the largest passengers first, which also sets the order in which children are
	/// serialized.
	/// </summary>
	private void SortPassengers (Unit carrier)
	{
		carrier.ChildUnits = carrier.ChildUnits
			.OrderByDescending (u => UnitTypes.GetDefinition (u.Type).GetTransportCapacity ())
			.ToList ();
	}

	/// <summary>
	/// The carrier's DefaultTransport flags must include the passenger's transport kind. The
	/// current load plus the passenger's capacity may not exceed the carrier's Price; with Price 4
	/// and load 3, a passenger of capacity 2 is refused.
	/// </summary>
	private bool HasRoomFor (UnitTypeDefinition passenger, Unit carrier)
	{
		var carrierType = UnitTypes.GetDefinition (carrier.Type);
		if (!carrierType.DefaultTransport.HasFlag (passenger.Transport))
		{
			return false;
		}
		int load = 0;
		foreach (var u in carrier.ChildUnits)
		{
			load += UnitTypes.GetDefinition (u.Type).GetTransportCapacity ();
		}
		if (load + passenger.GetTransportCapacity () > carrierType.Price)
		{
			return false;
		}
		return true;
	}

	public static bool CanSwarmTarget (Unit attacker, Unit target)
	{
		return CanSwarmUnitTarget (attacker, target.Type, target.IsFlipped);
	}

	/// <summary>
	/// Swarms may target only non-recon, non-amphibious infantry. Queens may target any non-recon
	/// unit except a helicopter that is not flipped. Every other attacker gets false.
	/// </summary>
	public static bool CanSwarmUnitTarget (Unit attacker, UnitType targetType, bool targetFlipped)
	{
		var attackerDefinition = UnitTypes.GetDefinition (attacker.Type);
		var targetDefinition = UnitTypes.GetDefinition (targetType);
		if (attackerDefinition.Movement == MovementRules.MyriadSwarm)
		{
			return !targetDefinition.IsRecon && targetDefinition.GetTargetClass () == TargetClass.Infantry && !targetDefinition.IsAmphibious;
		}
		if (attackerDefinition.Movement == MovementRules.MyriadQueen)
		{
			bool reachable = targetDefinition.Movement != MovementRules.Helicopter || targetFlipped;
			return !targetDefinition.IsRecon && reachable;
		}
		return false;
	}

	/// <summary>
	/// True when the type has any attack ability.
	/// </summary>
	public static bool HasAirstrikeAbility (UnitType type)
	{
		return UnitTypes.GetDefinition (type).Abilities.Any (a => a.TargetMode == AbilityKind.Attack);
	}

	public bool IsInForest (Hex hex)
	{
		return CurrentMission ().GetMap ().GetTerrain (hex) == Terrain.Forest;
	}

	public bool IsConcealedAt (Hex hex, UnitType type)
	{
		var definition = UnitTypes.GetDefinition (type);
		return IsConcealingTerrain (hex, definition.GetTargetClass ());
	}

	/// <summary>
	/// Forest conceals every target class; light forest conceals infantry only.
	/// </summary>
	public bool IsConcealingTerrain (Hex hex, TargetClass targetClass)
	{
		var terrain = CurrentMission ().GetMap ().GetTerrain (hex);
		if (terrain == Terrain.Forest)
		{
			return true;
		}
		if (terrain == Terrain.LightForest && targetClass == TargetClass.Infantry)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Moves the unit and, recursively, all its children, so carried units always share their
	/// carrier's hex.
	/// </summary>
	private void SetPosition (Unit unit, Hex hex)
	{
		unit.Location = hex;
		foreach (var member in unit.ChildUnits)
		{
			SetPosition (member, hex);
		}
	}

	/// <summary>
	/// Immobile units count as ground movement, so they can also capture control points.
	/// </summary>
	public static bool IsGroundMovement (UnitType type)
	{
		var movement = UnitTypes.GetDefinition (type).Movement;
		return movement == MovementRules.Infantry
			|| movement == MovementRules.WheeledVehicle
			|| movement == MovementRules.TrackedVehicleSlow
			|| movement == MovementRules.TrackedVehicleFast
			|| movement == MovementRules.Immobile;
	}

	/// <summary>
	/// Cached per unit id while useCaches is on. An entry is never refreshed, so it stays valid
	/// only until the unit or its surroundings change.
	/// </summary>
	public MovementResult GetReachMap (UnitID id)
	{
		if (useCaches)
		{
			MovementResult reach;
			if (reachCache.TryGetValue (id, out reach))
			{
				return reach;
			}
			reach = UnitPathing.GetUnitMovementRange (this, id, -1);
			reachCache.Add (id, reach);
			return reach;
		}
		return UnitPathing.GetUnitMovementRange (this, id, -1);
	}

	public Maybe<HexPath> GetPathTo (UnitID id, Hex hex)
	{
		return GetReachMap (id).GetPath (hex);
	}

	public int GetMaxRange ()
	{
		return CurrentMission ().VisionRange;
	}

	public int GetAbilityRange (UnitAbility ability)
	{
		// Default-range abilities are capped by the mission's VisionRange.
		if (ability.IsDefaultRange)
		{
			return Math.Min (CurrentMission ().VisionRange, ability.TargetCount);
		}
		return ability.TargetCount;
	}

	/// <summary>
	/// Builds display text for a command. A UseAbility whose unit no longer exists falls back to a
	/// default ability text and is treated as having a target.
	/// </summary>
	public string DescribeCommand (SessionCommand command)
	{
		if (command.Kind == CommandKind.Deploy)
		{
			return string.Format (ResourceStrings.DecodeString (604513298), UnitTypes.GetDefinition (command.UnitKind).GetDisplayName (), DescribeHex (command.Location));
		}
		if (command.Kind == CommandKind.UseAbility)
		{
			string unitText = DescribeUnit (command.SourceUnit);
			string abilityText = ResourceStrings.DecodeString (604513402);
			bool hasTarget = true;
			Unit unit;
			if (FindUnit (command.SourceUnit).TryGetValue (out unit))
			{
				var ability = UnitTypes.GetDefinition (unit.Type).Abilities[command.Value];
				abilityText = ability.DisplayName;
				hasTarget = ability.TargetMode != AbilityKind.Self;
			}
			if (hasTarget)
			{
				return string.Format (ResourceStrings.DecodeString (604513391), unitText, abilityText, DescribeHex (command.Location));
			}
			return string.Format (ResourceStrings.DecodeString (604513364), unitText, abilityText);
		}
		if (command.Kind == CommandKind.EndTurn)
		{
			return ResourceStrings.DecodeString (604513348);
		}
		return ResourceStrings.DecodeString (604513717);
	}

	public string DescribeUnit (UnitID id)
	{
		Unit unit;
		if (FindUnit (id).TryGetValue (out unit))
		{
			var definition = UnitTypes.GetDefinition (unit.Type);
			return string.Format (ResourceStrings.DecodeString (604513688), definition.GetDisplayName (), DescribeHex (unit.Location));
		}
		return ResourceStrings.DecodeString (604513675);
	}

	/// <summary>
	/// A single hex uses Hex.ToString while longer paths use DescribeHex for each hex, so the two
	/// formats can differ.
	/// </summary>
	public static string DescribePath (IList<Hex> path)
	{
		if (path.Count == 1)
		{
			return path[0].ToString ();
		}
		return ResourceStrings.DecodeString (604513779)
			+ string.Join (ResourceStrings.DecodeString (604546567), path.Select (h => DescribeHex (h)))
			+ ResourceStrings.DecodeString (604513771);
	}

	public static string DescribeHex (Hex hex)
	{
		return string.Format (ResourceStrings.DecodeString (604524251), hex.Q, hex.R);
	}

	/// <summary>
	/// Holds only for a helicopter with IsFlipped set and a targeted ability; RunCommand uses it to
	/// allow special-flag abilities after the unit is spent.
	/// </summary>
	public static bool CanUseStrandedAbility (Unit unit, UnitAbility ability)
	{
		return UnitTypes.GetDefinition (unit.Type).IsHelicopter () && unit.IsFlipped && ability.IsTargeted ();
	}

	public AirstrikeState GetAirstrikeStateFor (Team team)
	{
		if (team != Team.Blue)
		{
			return GetOrangeAirstrikeState ();
		}
		return GetBlueAirstrikeState ();
	}

	/// <summary>
	/// Blue is always fully informed and Orange only with the omniscient view; many rules and rolls
	/// branch on this.
	/// </summary>
	public bool IsFullyInformed (Team team)
	{
		return team == Team.Blue || GetHasOmniscientView ();
	}

	/// <summary>
	/// For objectives without the Captured flag, every control point is reset to Orange ownership.
	/// </summary>
	private void OnControlPointsObjective (MissionObjective.ControlPointsData data)
	{
		if (!data.Captured)
		{
			for (int i = 0; i < controlPoints.Length; i++)
			{
				controlPoints[i].Owner = Team.Orange;
			}
		}
	}
}
