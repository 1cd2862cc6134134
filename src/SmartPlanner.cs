/*
 * Chooses the next session command or commands for the active team's AI on each PlanCommands call.
 * The constructor fills a per-unit-type threat table. PlanCommands then rebuilds most per-call
 * state: a move table per unit (movables), per-target-class damage maps split by side, the Cost
 * and Risk of every move, unit groups taken from the antagonist plan, and an ordering of own
 * units. It then tries deployments, captures, per-unit plans from PlanUnit checked by IsPlanValid,
 * more deployment and capture fallbacks, and swarm moves, in that order, before ending the turn.
 * ComputeDistanceMap and FloodFill supply the distance maps behind movement choices, and the
 * static helpers classify unit types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class SmartPlanner
{
	/// <summary>
	/// Resolves the optional temporary unit once, so PlanCommands and PlanUnit can compare units
	/// against it. It also builds movesLeftMap from GetThreatScore for every type in
	/// UnitTypes.AllUnitTypes.
	/// </summary>
	public SmartPlanner (Session session, Maybe<UnitID> temporaryUnitID)
	{
		this.session = session;
		if (temporaryUnitID.HasValue ()) {
			this.temporaryUnit = session.FindUnit (temporaryUnitID.GetValue ());
		}
		// Despite its name, movesLeftMap maps each unit type to its static threat score. Because
		// every type from AllUnitTypes is a key, GetTypeThreat is a plain dictionary lookup.
		this.movesLeftMap = Enumerable.ToDictionary (UnitTypes.AllUnitTypes (), a => a, a => GetThreatScore (a));
	}

	/// <summary>
	/// Being true, this makes PlanCommands always add the per-class damage text maps to
	/// DebugVisualInfo, whether or not DebugFlags is enabled.
	/// </summary>
	static readonly bool ProcessEnemyUnits_AllDebug = true;
	/// <summary>
	/// While false, the debug loop in PlanCommands starts at preference index 2, so only the
	/// AttackScoreByAttackerObjective view is drawn.
	/// </summary>
	static readonly bool PossibleAttack_Preference_AllDebug = false;
	/// <summary>
	/// Step costs in ComputeDistanceMap: 100 for terrain the movement cannot enter, 9 outside the
	/// bounds, 2 for slow hexes, and 1 otherwise. The large values push paths around such hexes
	/// without removing them from the map.
	/// </summary>
	static readonly int HighDamageBound = 100;
	static readonly int HighMobilityCost = 2;
	static readonly int HighCost = 9;
	/// <summary>
	/// Offsets added to idle own infantry hexes to build unitsNearControlPointOrAttack2.
	/// GetFlankOffsets picks this set or the east set from the team's deployment side.
	/// </summary>
	static Hex[] Vehicle_WestForestLocationPriority = new Hex[] { new Hex (0, -1), new Hex (-1, 0), new Hex (-1, 1) };
	static Hex[] Vehicle_EastForestLocationPriority = new Hex[] { new Hex (1, -1), new Hex (1, 0), new Hex (0, 1) };

	Session session;

	Maybe<Unit> temporaryUnit;
	bool hasDefensivePriorities;
	/// <summary>
	/// Nothing in this class assigns this field, so it stays true. The relaxed filter in PlanUnit
	/// therefore never drops a move because of its Cost.
	/// </summary>
	bool ignoreIncomingDamage = true;
	Dictionary<UnitType, int> movesLeftMap;
	MapGraph mapGraph;
	Team plannedTeam;
	PlanningState plan;
	/// <summary>
	/// Filled from session.GetBlockedHexes for the planned team. It marks blocked zones for the
	/// loop at 89, limits helicopter moves, and limits attacks by deployable units.
	/// </summary>
	ChainedSet<Hex> hostileGroundForces;
	/// <summary>
	/// Always taken from Team.Blue's blocked hexes, whatever team is planning. It gates recon
	/// targets in FilterAttacks and swarm targets.
	/// </summary>
	ChainedSet<Hex> friendlyControlledAreas;
	/// <summary>
	/// Holds every unit that passes IsOwnUnit: the planned team's units that are not recon.
	/// </summary>
	Unit[] unitsLeftWithAnyMoves;
	/// <summary>
	/// Holds every unit that fails IsOwnUnit. That includes all other teams and the planned team's
	/// own recon units.
	/// </summary>
	Unit[] unitsLeftWithFullMoves;
	/// <summary>
	/// Holds the recon units of every team. Swarm movement and GetSwarmThreatHexes iterate over
	/// them.
	/// </summary>
	Unit[] airTransports;
	/// <summary>
	/// Locations of non-own units with a vehicle-single ability whose remaining cost is positive.
	/// PlanUnit treats their neighbours as dangerous for lightly protected vehicles.
	/// </summary>
	HexSet unitsNearControlPointOrAttack;
	/// <summary>
	/// Non-own units standing in a blocked zone that can strike. They include helicopters and
	/// holders of ranged or group abilities with cost left. Air-attack units choose their
	/// destinations from this set.
	/// </summary>
	HashSet<Unit> unitsThatCanAttack;
	/// <summary>
	/// Hexes at the flank offsets of own infantry that have no attack and no aura. PlanUnit treats
	/// them as unsafe destinations for non-infantry.
	/// </summary>
	HexSet unitsNearControlPointOrAttack2;

	/// <summary>
	/// For each unit id, maps every reachable hex to its MoveInfo. Most helpers index this with
	/// unit.Id directly, so it must be filled, as PlanCommands does first, before they run.
	/// </summary>
	Dictionary<UnitID, Dictionary<Hex, MoveInfo>> movables = new Dictionary<UnitID, Dictionary<Hex, MoveInfo>> ();

	/// <summary>
	/// Keyed by target class, then hex. Each list holds one DamageInfo per own unit that can hit
	/// the hex. Non-own units read it for their Cost and Risk at 284.
	/// </summary>
	Dictionary<TargetClass, Dictionary<Hex, List<DamageInfo>>> attackDamageScoresIfIHadToMove = new Dictionary<TargetClass, Dictionary<Hex, List<DamageInfo>>> ();
	/// <summary>
	/// Holds the same layout as the other map, but filled by non-own units. Own units read it to
	/// price their moves, and orange deployment uses it to score placement hexes.
	/// </summary>
	Dictionary<TargetClass, Dictionary<Hex, List<DamageInfo>>> attackDamageScoresIfIDidNotHaveToMove = new Dictionary<TargetClass, Dictionary<Hex, List<DamageInfo>>> ();

	/// <summary>
	/// Maps a planned-group index to the group built from it. Groups with no members are removed at
	/// 417.
	/// </summary>
	Dictionary<int, UnitGroup> unitGroupsByPriority = new Dictionary<int, UnitGroup>();
	/// <summary>
	/// Stops PlanUnit from planning a unit twice within one pass. PlanCommands clears it after each
	/// pass.
	/// </summary>
	HashSet<Unit> processedUnits = new HashSet<Unit> ();
	/// <summary>
	/// Units whose first-pass (non-relaxed) plan was visible and valid. It later decides relaxation
	/// and whether a carried unit is planned.
	/// </summary>
	List<Unit> whiteLeft = new List<Unit> ();
	List<Unit> orangeLeft = new List<Unit> ();

	/// <summary>
	/// Every map query in this class goes through this current-mission accessor.
	/// </summary>
	BattleState Battle ()
	{
		return session.CurrentMission ().GetMap ();
	}

	Team OpposingTeam ()
	{
		return TeamExtensions.GetOpposite (plannedTeam);
	}

	/// <summary>
	/// Builds all derived state in a fixed order, because each stage reads the one before. Movement
	/// tables feed the damage maps, the damage maps feed Cost and Risk, and those feed grouping and
	/// unit planning. It then returns the first command set that succeeds. It always returns a
	/// non-empty array, with end turn as the last resort.
	/// </summary>
	public SessionCommand[] PlanCommands()
	{
		DebugVisualInfo.ClearAll ();
		string friendlyDescription = ResourceStrings.DecodeString (604546686);
		// The local copy shadows the field; only its HasValue and GetValue are used.
		Maybe<Unit> temporaryUnit = this.temporaryUnit;
		if (temporaryUnit.HasValue ()) {
			temporaryUnit = this.temporaryUnit;
			friendlyDescription = UnitTypes.GetDefinition (temporaryUnit.GetValue ().Type).GetDisplayName ();
		}
		Log.WriteValue (ResourceStrings.DecodeString (604623538), friendlyDescription);
		mapGraph = MapGraph.Build (Battle ());
		plannedTeam = session.GetActiveTeam ();
		hostileGroundForces = session.GetBlockedHexes (plannedTeam);
		friendlyControlledAreas = session.GetBlockedHexes (Team.Blue);
		unitsLeftWithAnyMoves = session.GetUnits ().Where (a => IsOwnUnit (a)).ToArray ();
		unitsLeftWithFullMoves = session.GetUnits ().Where (a => !IsOwnUnit (a)).ToArray ();
		airTransports = session.GetUnits ().Where (a => UnitTypeExtensions.IsRecon (a.Type)).ToArray ();
		// The plan supplies PlannedGroups, used to build unit groups and deployments, and
		// Overflow, the hexes PlanUnit measures turns to.
		plan = SmartAntagonist.CreatePlan (session.CurrentMission (), plannedTeam, session.GetIsSecondPlayer ());
		unitsNearControlPointOrAttack = new HexSet ();
		unitsThatCanAttack = new HashSet<Unit> ();

		// Tags non-own units for later danger and air-attack checks. Attached units are skipped,
		// so only units standing on the map contribute.
		foreach (Unit unit in unitsLeftWithFullMoves) {
			if (session.IsAttached (unit.Id)) {
				continue;
			}
			UnitTypeDefinition unitDefinition = UnitTypes.GetDefinition (unit.Type);
			bool inBlockedZone = hostileGroundForces.Contains (unit.Location);
			// From turn 14 onward, any unit type with the flagged ability counts as inside a
			// blocked zone, wherever it stands.
			if (session.GetTurnNumber () >= 14 && UnitTypeExtensions.HasFlaggedAbility (unit.Type)) {
				inBlockedZone = true;
			}
			if (inBlockedZone && UnitTypeExtensions.IsHelicopterType (unit.Type)) {
				unitsThatCanAttack.Add (unit);
			}
			foreach (UnitAbility ability in unitDefinition.Abilities) {
				// Only abilities with a positive remaining cost on this unit are considered. Spent
				// abilities contribute nothing to either set.
				if (unit.GetAbilityCost (ability) > 0) {
					if (ability.IsVehicleSingle () && unit.GetAbilityCost (ability) > 0) {
						unitsNearControlPointOrAttack.Add (unit.Location);
					}
					if (inBlockedZone) {
						if (ability.IsTargetedAtRange () || ability.IsVehicleGroup ()) {
							unitsThatCanAttack.Add (unit);
						}
					}
				}
			}
		}
		if (DebugFlags.Enabled) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623515), unitsNearControlPointOrAttack, ResourceStrings.DecodeString (604623600));
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623592), unitsThatCanAttack.Select (a => a.Location), ResourceStrings.DecodeString (604623421));
		}

		var missionObjective = session.CurrentMission ().Objective;
		// Makes PlanUnit treat non-infantry units without passengers as objective holders in
		// missions with these objectives or with reinforcements.
		this.hasDefensivePriorities = missionObjective.IsDestroySpecificEnemies () || missionObjective.IsDeliverUnits ()
		                              || session.GetAllowsReinforcement ();

		var weightedDesiredCells = new HexSet ();
		if (missionObjective.IsControlPoints ()) {
			// Holds at most one hex: the first control point in the planned team's order that the
			// planned team does not own. Unowned points compare unequal to the team, so they
			// count.
			weightedDesiredCells.UnionWith (session.GetControlPointsInOrder (plannedTeam).Where (a => a.Owner != (Maybe<Team>)plannedTeam).Take (1).Select (a => a.Location));
		}

		List<Hex> objectiveHexes;
		if (missionObjective.IsControlPoints ()) {
			// For control-point missions, the objective is the first point in order not held by
			// the opposing team. It may be empty, so objectiveHexes can end up as an empty list.
			Maybe<ControlPoint> nextControlPoint = Utility.FirstOrNoneOf (session.GetControlPointsInOrder (plannedTeam).Where (a => a.Owner != (Maybe<Team>)OpposingTeam ()));
			objectiveHexes = nextControlPoint.Map (a => a.Location).ToList ();
		} else if (missionObjective.IsDestroySpecificEnemies () && plannedTeam == Team.Orange) {
			objectiveHexes = GetFlagLocations (missionObjective);
		} else if (missionObjective.IsDeliverUnits () && plannedTeam == Team.Orange) {
			objectiveHexes = Battle ().GetExitHexes ().ToList ();
		} else {
			objectiveHexes = new List<Hex> ();
		}

		if (DebugFlags.Enabled) 
		{
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623413), weightedDesiredCells, ResourceStrings.DecodeString (604623383));
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623375), objectiveHexes, ResourceStrings.DecodeString (604623470));
		}

		// Seeds a MoveInfo for every hex each unit, own or not, could reach, starting from its
		// current location with no extra blocked hexes. All later stages fill in these same
		// objects.
		foreach (var unit in session.GetUnits ()) {
			var unitDefinition = UnitTypes.GetDefinition (unit.Type);
			var movesLeftTable = new Dictionary<Hex,MoveInfo>();
			movables [unit.Id] = movesLeftTable;
			foreach (var loc in UnitPathing.ComputeMovementRange (session, unit.Id, unit.Type, unit.Owner, new Hex[] { unit.Location }, HexSet.Empty, unitDefinition.GetMoveCost ()).Hexes) {
				MoveInfo resultForTile = new MoveInfo ();
				resultForTile.Destination = loc;
				movesLeftTable.Add (loc, resultForTile);
			}
		}

		// Both damage maps get exactly these four class keys from newEmptyTarget. Later lookups by
		// class index into these inner dictionaries.
		TargetClass[] targetClasses = new TargetClass[] { TargetClass.Infantry, TargetClass.Vehicle, TargetClass.Helicopter, TargetClass.Untargetable }; 
		Func<Dictionary<TargetClass, Dictionary<Hex, List<DamageInfo>>>> newEmptyTarget = () => {
			var scores = new Dictionary<TargetClass, Dictionary<Hex, List<DamageInfo>>> ();
			foreach (var targetClass in targetClasses) {
				scores [targetClass] = new Dictionary<Hex, List<DamageInfo>> ();
			}
			return scores;
		};
	
		attackDamageScoresIfIHadToMove = newEmptyTarget();
		attackDamageScoresIfIDidNotHaveToMove = newEmptyTarget ();
		// For every unit, reachable hex and usable ability, this loop records two things. It keeps
		// the best damage the unit could place on each hex per target class, in summations. It
		// also adds a PossibleAttack to the MoveInfo for each opposing unit the ability can hit.
		foreach (var unit in session.GetUnits ()) {
			var unitDefinition = UnitTypes.GetDefinition (unit.Type);
			var isOwn = IsOwnUnit (unit);
			// Support abilities get a fixed, high score while the owner's airstrike is en route or
			// waiting for a target.
			var aircraftStatus = session.GetAirstrikeStateFor (unit.Owner);
			var isAircraftActive = aircraftStatus == AirstrikeState.Enroute || aircraftStatus == AirstrikeState.WaitingForTarget;
			Dictionary<TargetClass, Dictionary<Hex, DamageInfo>> summations = new Dictionary<TargetClass, Dictionary<Hex, DamageInfo>>();
			foreach (var iterated in targetClasses)
			{
				summations[iterated] = new Dictionary<Hex, DamageInfo>();
			}
			foreach (var location in movables[unit.Id].Values) {
				var spot = location.Destination;
				// A hex counts as post-move when it differs from the unit's location. An
				// active-team unit whose IsActive is false also counts as post-move at its own
				// hex.
				var postMove = false;
				if (session.GetActiveTeam () == unit.Owner && !unit.IsActive) {
					postMove = true;
				}
				if (spot != unit.Location) {
					postMove = true;
				}
				Maybe<Unit> occupant = session.FindUnitAt (spot);
				// Hexes held by another unit are skipped. No threat or attack is recorded from a
				// hex this unit cannot end on.
				if (occupant.HasValue () && occupant.GetValue () != unit) {
					continue;
				}
				foreach (UnitAbility ability in unitDefinition.Abilities) {
					var directFire = !ability.IsDefaultRange;
					// Only helicopters evaluated after moving have their threat-map contribution
					// suppressed at 198.
					var unmobilizedModifiers = unitDefinition.IsHelicopter () & postMove;
					// After a move, a special-flag ability is kept only when
					// Session.CanUseStrandedAbility allows it for this unit.
					var useableAbility = !postMove || !ability.HasSpecialFlag () || Session.CanUseStrandedAbility (unit, ability);
					// The non-short-circuit & evaluates both operands, so CanAttackWith runs its
					// simulated command even when useableAbility is already false.
					if (!(CanAttackWith (unit, ability) & useableAbility)) {
						continue;
					}
					var extendedRange = session.GetAbilityRange (ability);
					foreach (var possibleLoc in Hex.EnumerateSpiral (spot, extendedRange)) {
						// CheckAttackFlightLine rejects off-map hexes, default-range targets out
						// of reach, and other targets outside the owner's deployment zone.
						if (!CheckAttackFlightLine (unit, spot, ability, possibleLoc))
							continue;
						var distanceSituation = Hex.Distance (spot, possibleLoc);
						// Only default-range abilities feed the threat map, and post-move
						// helicopters never do.
						if (!directFire && !unmobilizedModifiers) {
							foreach (var damagelevelClass in targetClasses) {
								// Hexes at distance 0 or 1 always count. Farther hexes count only
								// when the terrain there does not conceal that target class.
								if (distanceSituation <= 1 || !session.IsConcealingTerrain (possibleLoc, damagelevelClass)) {
									var damageOfClass = summations[damagelevelClass];
									var attackValue = 0f;
									if (ability.IsSupport & isAircraftActive) {
										attackValue = GameConstants.StartingFunds;
									} else {
										var outcome = ability.ResolveTarget ((Maybe<TargetClass>)damagelevelClass);
										if (postMove) {
											outcome = HexShapeExtensions.Normalize (outcome);
										}
										attackValue = ExpectedDamage (outcome);
									}
									// Each hex keeps the maximum, not a sum, per unit. Staying in
									// place fills the attacker slot and moving fills the defender
									// slot. Example: from its own hex a unit reaches H for 3, and
									// from two moved hexes for 5 and 2, giving H the values (3,
									// 5).
									if (attackValue > 0f) {
										var assumption = MaybeExtensions.GetMaybe (damageOfClass, possibleLoc).GetValueOrDefault (DamageInfo.empty);
										if (!postMove) {
											assumption = new DamageInfo (Math.Max (assumption.expectedAttackerDamage, attackValue), assumption.expectedDefenderDamage);
										} else {
											assumption = new DamageInfo (assumption.expectedAttackerDamage, Math.Max (assumption.expectedDefenderDamage, attackValue));
										}
										damageOfClass [possibleLoc] = assumption;
									}
								}
							}
						}
						Maybe<Unit> optionalThatTarget = session.FindUnitAt (possibleLoc);
						Unit target;
						// Only units on the other side of the IsOwnUnit split become attack
						// targets, whatever team they belong to.
						if (optionalThatTarget.TryGetValue (out target) && isOwn != IsOwnUnit (target)) {
							var definitionTargeted = UnitTypes.GetDefinition (target.Type);
							var shouldInclude = true;
							// Default-range attacks beyond adjacency are dropped when the target's
							// hex conceals its class.
							if (ability.IsDefaultRange && distanceSituation > 1 && session.IsConcealingTerrain (possibleLoc, definitionTargeted.GetTargetClass ())) {
								shouldInclude = false;
							}
							// A support ability of subcategory 0 is only aimed at targets that are
							// not disabled and have the special ability.
							if (ability.Subcategory == 0 && ability.IsSupport) {
								if (target.IsDisabled || !UnitTypeExtensions.HasSpecialAbility (target.Type)) {
									shouldInclude = false;
								}
							}
							if (shouldInclude) {
								var attackStats = Session.CreateAttackOutcome (unit, ability, postMove, target.Type, target.Location, target.IsFlipped);
								// An attack is kept when the outcome can beat the target's total
								// cost, or when the ability has a reaction.
								if (CanDealDamage (attackStats, target.GetTotalCost ()) || ability.HasReaction ()) {
									float ratioData;
									// Linked abilities are scored by zero-cost targetable units in
									// the target hex's spiral of radius 1. Each one in
									// unitsLeftWithFullMoves adds 1 and every other one subtracts
									// 3, and the sum is halved. Example: two such non-own and one
									// own unit give (1 + 1 - 3) / 2 = -0.5.
									if (ability.IsLinked) {
										float damageScore = 0;
										foreach (var plantAt in Hex.EnumerateSpiral (possibleLoc, 1)) {
											foreach (var situation in session.FindUnitAt (plantAt)) {
												var sameTeam = unitsLeftWithFullMoves.Contains (situation);
												if (situation.GetTotalCost () == 0 && ability.Targets.HasFlag (situation.GetTargetClass ())) {
													damageScore += sameTeam ? 1 : -3f;
												}
											}
										}
										ratioData = damageScore / 2f;
									} else {
										// Non-linked attacks score the expected damage above the
										// target's cost, floored at zero. Example: ExpectedDamage
										// 4.5 against cost 2 gives 2.5.
										ratioData = Math.Max (0f, ExpectedDamage (attackStats) - target.GetTotalCost ());
									}

									// Only linked scores can be negative, so only they can be
									// rejected here.
									if (ratioData >= 0f) {
										location.PossibleAttacks.Add (new PossibleAttack (unit, spot, ability, target, possibleLoc, attackStats, ratioData));
									}
								}
							}
						}
					}
				}
			}
			// Each unit appends at most one DamageInfo per hex and class. Later sums over a hex's
			// list therefore count each unit once.
			var attackScores = isOwn ? attackDamageScoresIfIHadToMove : attackDamageScoresIfIDidNotHaveToMove;
			foreach (var unmanifestedCharacteristic in targetClasses) {
				var damageSeat = summations [unmanifestedCharacteristic];
				var completedLayout = attackScores [unmanifestedCharacteristic];
				foreach (var pair in damageSeat) {
					var damageResolve = pair.Key;
					var damageDegrees = pair.Value;
					List<DamageInfo> bothScores;
					if (!completedLayout.TryGetValue (damageResolve, out bothScores)) {
						bothScores = new List<DamageInfo> ();
						completedLayout[damageResolve] = bothScores;
					}
					bothScores.Add (damageDegrees);
				}
			}
		}

		foreach (var unit in session.GetUnits ()) 
		{
			// Each side is priced by the other side's threat map. Own units read the non-own map
			// and the rest read the own map.
			var targetScores = IsOwnUnit (unit) ? attackDamageScoresIfIDidNotHaveToMove : attackDamageScoresIfIHadToMove;
			foreach (MoveInfo move in movables[unit.Id].Values) {
				// MovePoints is the straight hex distance from the unit's location, not the path
				// cost.
				move.MovePoints = Hex.Distance (move.Destination, unit.Location);
				move.IsMarked = true;
				// An occupied destination becomes a merge (Occupant) or a load (Target) when one
				// is allowed; otherwise it is unmarked. Unmarked moves are dropped from PlanUnit's
				// candidates.
				if (move.HasMovesLeft ()) {
					foreach (var otherUnit in session.FindUnitAt (move.Destination)) {
						if (session.CanMerge (unit.Id, otherUnit.Id)) {
							move.Occupant = (Maybe<Unit>)otherUnit;
						} else if (session.CanLoad (unit.Owner, unit.Type, otherUnit).Enabled) {
							move.Target = (Maybe<Unit>)otherUnit;
						} else {
							move.IsMarked = false;
						}
					}
				}
				// The flipped state matters only when the move leaves no moves, which picks the
				// target class used for pricing.
				var unitFlipped = unit.IsFlipped && !move.HasMovesLeft ();
				var toTargetClass = Session.GetTargetClass (unit.Type, unitFlipped);
				// Cost sums the stay-in-place damage every opposing unit could deal here. Risk
				// sums the attacker-objective score. Both subtract the unit's terrain bonus and,
				// when staying, its cooldown cost.
				move.Cost = CalculateDefendingBaseDamage (targetScores [toTargetClass], move.Destination, unit);
				move.Risk = CalculateDefensiveUnitMobilityDamage (targetScores [toTargetClass], move.Destination, unit);
			}
		}

		if (ProcessEnemyUnits_AllDebug) {
			string[] titles = new string[] { ResourceStrings.DecodeString (604623462), ResourceStrings.DecodeString (604623441), ResourceStrings.DecodeString (604623428) };
			Func<DamageInfo, float>[] preferenceScores = new Func<DamageInfo, float>[] { a => a.expectedAttackerDamage, a => a.expectedDefenderDamage, a => a.AttackScoreByAttackerObjective () };
			// Pass 0 shows the own-unit map and pass 1 the non-own map. Each hex shows the sum of
			// the chosen value and how many entries are positive.
			for (var b = 0; b < 2; b++) {
				var isDefenderObjective = b == 0;
				var scores = isDefenderObjective ? attackDamageScoresIfIHadToMove : attackDamageScoresIfIDidNotHaveToMove;
				foreach (var target in targetClasses) {
					for (var preferenceIx = PossibleAttack_Preference_AllDebug ? 0 : 2; preferenceIx < 3; preferenceIx++) {
						var valueFunc = preferenceScores [preferenceIx];
						var valueToDisplay = new Dictionary<Hex, string> ();
						foreach (var pair in scores[target]) {
							var key = pair.Key;
							var rollingTicket = pair.Value;
							if (rollingTicket.Sum(valueFunc) > 0) {
							valueToDisplay [key] = string.Format (ResourceStrings.DecodeString (604623806), rollingTicket.Sum(valueFunc), rollingTicket.Where(a=>valueFunc(a)>0).Count());
							}
						}
						DebugVisualInfo.AddTextMap (string.Format (ResourceStrings.DecodeString (604623788), isDefenderObjective ? ResourceStrings.DecodeString (604623869) : ResourceStrings.DecodeString (604623753), target.ToString().ToLowerInvariant(), titles [preferenceIx]), valueToDisplay, 120f);
					}
				}
			}
		}

		if (DebugFlags.Enabled) {
			var damageDealt = new Dictionary<Hex, int> ();
			var damageTaken = new Dictionary<Hex, int> ();
			foreach (var unit in session.GetUnits ()) {
				if (session.IsAttached (unit.Id)) {
					continue;
				}
				var tileDamage = GetAttackPotential (unit);
				if (tileDamage > 0) {
					damageTaken [unit.Location] = tileDamage;
				}
				damageDealt [unit.Location] = GetUnitThreat (unit);
			}
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604623863), damageDealt);
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604623830), damageTaken);
		}

		// Own infantry with no attack from their current hex and no aura. The direct index assumes
		// each such unit's move table contains its own location.
		var jockeyHexes = HexEnumerableExtensions.ToHexSet (unitsLeftWithAnyMoves.Where (a => UnitTypeExtensions.IsInfantry (a.Type)).Where (a => movables [a.Id] [a.Location].PossibleAttacks.Count == 0 && !a.HasAuraAbility ()).Select (a => a.Location));
		unitsNearControlPointOrAttack2 = new HexSet ();
		Hex[] flankOffsets = GetFlankOffsets ();
		foreach (var location in jockeyHexes) {
			foreach (var loc in flankOffsets) {
				// Each idle infantry hex is shifted by the three flank offsets. The results may
				// lie off the map, since only membership is tested later.
				unitsNearControlPointOrAttack2.Add (location + loc);
			}
		}
		if (DebugFlags.Enabled) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623673), jockeyHexes, ResourceStrings.DecodeString (604623636));
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623628), unitsNearControlPointOrAttack2, ResourceStrings.DecodeString (604623717));
		}

		// Own units add their threat to their region's Ordinal, and non-own non-recon units add
		// theirs to Level. Helicopters add 0. In this class only the debug drawing reads these
		// sums.
		foreach (var unit in session.GetUnits ()) 
		{
			var region = mapGraph.FindRegion (unit.Location);
			var definition = UnitTypes.GetDefinition (unit.Type);
			int strategicPriority;
			if (definition.Movement == MovementRules.Helicopter) {
				strategicPriority = 0;
			} else {
				strategicPriority = GetUnitThreat (unit);
			}
			if (IsOwnUnit (unit)) {
				region.Ordinal += strategicPriority;
			} else if (!definition.IsRecon) {
				region.Level += strategicPriority;
			}
		}
		if (DebugFlags.Enabled) {
			Action renderDebugMethod = delegate {
				SetRegionTileColors (region => {
					if (region.Ordinal > region.Level) {
						return GameConstants.GetTeamColor (plannedTeam);
					}
					if (region.Ordinal < region.Level) {
						return GameConstants.GetTeamColor (OpposingTeam ());
					}
					return DebugVisualInfo.DefaultTint;
				});
				float switchHeight = 22;
				DebugVisualInfo.DrawHexTexts (mapGraph.Regions.Where (a => a.Ordinal > 0).ToDictionary (a => a.Center, a => a.Ordinal.ToString ()), GameConstants.GetTeamColor (plannedTeam), 80f, switchHeight);
				DebugVisualInfo.DrawHexTexts (mapGraph.Regions.Where (a => a.Level > 0).ToDictionary (a => a.Center, a => a.Level.ToString ()), GameConstants.GetTeamColor (OpposingTeam ()), 80f, -switchHeight);
			};
			DebugVisualInfo.AddEntry (ResourceStrings.DecodeString (604623709), renderDebugMethod);
		}

		var closestEnemyHexes = new HexSet ();
		// Turns for each objective-relevant non-own unit to reach the nearest objective hex, keyed
		// by location. AllMinBy keeps every hex that ties for the fewest turns.
		Dictionary<Hex, int> turnsToObjective = unitsLeftWithFullMoves.Where (a => IsObjectiveRelevant (a)).ToDictionary (a => a.Location, a => TurnsToReach (a.Type, a.Location, objectiveHexes));
		closestEnemyHexes.UnionWith (Utility.AllMinBy (turnsToObjective, a => a.Value).Select (a => a.Key));
		if (DebugFlags.Enabled) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623686), closestEnemyHexes, ResourceStrings.DecodeString (604624033));
		}
		Log.WriteList (ResourceStrings.DecodeString (604624025), session.unitGroups);

		// Creates one group per planned group, keyed by its index, and copies role, placement and
		// the repeat flag into Owner, Formation and IsSelected.
		for (var i = 0; i < plan.PlannedGroups.Count; i++) {
			var plannedGroup = plan.PlannedGroups [i];
			var cage = new UnitGroup ();
			unitGroupsByPriority [i] = cage;
			cage.Owner = plannedGroup.Role;
			cage.Formation = plannedGroup.Placement;
			cage.IsSelected = plannedGroup.Repeat;
			cage.Hexes = cage.Members.Select (a => a.Location).ToList ();
		}
		foreach (Unit unit in unitsLeftWithAnyMoves) {
			var groupIndex = GameConstants.DefaultTeamIndex;
			// A unit's Health picks its group when it is a valid plan index. Other units go to
			// GameConstants.DefaultTeamIndex, which must be one of the keys made above or the
			// indexer throws.
			if (unit.Health >= 0 && unit.Health < plan.PlannedGroups.Count) {
				groupIndex = unit.Health;
			}
			unitGroupsByPriority [groupIndex].Members.Add (unit);
		}
		// Empty groups are dropped. Every own unit now sits in exactly one remaining group, which
		// GetGroupOf relies on.
		unitGroupsByPriority = unitGroupsByPriority.Where (a => a.Value.Members.Count > 0).ToDictionary (a => a.Key, a => a.Value);
		foreach (var pair in unitGroupsByPriority)
		{
			var value = pair.Value;
			var activeMembers = value.Members.Where (a => !session.IsAttached (a.Id)).ToList ();
			// Every group heads for the enemies nearest the objective. Groups with a
			// ground-moving, non-attached member also head for the next unowned control point.
			value.Hexes.AddRange (closestEnemyHexes);
			if (activeMembers.Any (a => Session.IsGroundMovement (a.Type)))
			{
				value.Hexes.AddRange (weightedDesiredCells);
			}
		}
		if (DebugFlags.Enabled) {
			foreach (var x in unitGroupsByPriority) {
				var alignment = MissionScreen.GetRegionLetter (x.Key);
				var unitGroup = x.Value;
				var draftedFilters = string.Empty;
				if (unitGroup.IsSelected) {
					draftedFilters += ResourceStrings.DecodeString (604624007);
				}
				Log.WriteValue (ResourceStrings.DecodeString (604624112) + alignment, string.Format (ResourceStrings.DecodeString (604624103), unitGroup.Owner, draftedFilters));
			}
			DebugVisualInfo.AddEntry (ResourceStrings.DecodeString (604624080), delegate {
				SetRegionTileColors (region => DebugVisualInfo.DefaultTint);
				foreach (UnitGroup group in unitGroupsByPriority.Values) {
					foreach (Unit member in group.Members) {
						UnitTypeDefinition memberDefinition = UnitTypes.GetDefinition (member.Type);
						Dictionary<Hex, int> memberDistances = ComputeDistanceMap (member.Location, memberDefinition.Movement, group.Formation, group.Hexes);
						DrawPath (member.Location, memberDistances);
					}
				}
				foreach (var pair in unitGroupsByPriority) {
					string letter = MissionScreen.GetRegionLetter (pair.Key);
					foreach (Unit member in pair.Value.Members) {
						DebugVisualInfo.DrawHexText (member.Location, letter, Color.White, 120f, -30f);
					}
				}
			});
		}

		// Orange first deploys queued prepared vehicles whose planned group repeats, at the
		// group's first placement hex. These commands are returned together without being executed
		// here.
		if (plannedTeam == Team.Orange) {
			var deployCommands = new List<SessionCommand> ();
			foreach (UnitTypeAndGroupNumber entry in session.unitGroups.Where (a => GetUnitCategory (a.Kind) == ProductionKey.PreparedVehicle)) {
				var plannedGroup = plan.PlannedGroups [entry.GroupNumber];
				if (plannedGroup.Repeat) {
					deployCommands.Add (SessionCommand.CreateDeployWithValue (plannedTeam, entry.Kind, Enumerable.First<Hex> (plannedGroup.Placement), entry.GroupNumber));
				}
			}
			if (deployCommands.Count > 0) {
				return deployCommands.ToArray ();
			}
		}

		// Capture candidates are active ground units that are not Prepared and not capturable.
		// Units that need not stay put come first, then lower threat first.
		var captureCandidates = unitsLeftWithAnyMoves.Where (a => a.IsActive && Session.IsGroundMovement (a.Type) && GetUnitRole (a.Type) != UnitRole.Prepared && !UnitTypes.GetDefinition (a.Type).IsCapturable).OrderBy (a => ShouldStayPut (a) ? 1 : 0).ThenBy (a => GetUnitThreat (a)).ToList ();
		foreach (Unit unit in captureCandidates) {
			var definition = UnitTypes.GetDefinition (unit.Type);
			Maybe<Hex> nextCapture = Utility.FirstOrNone (session.GetCapturableControlPoints (plannedTeam)).Map (a => a.Location);
			Maybe<Hex> finalCapture = Utility.LastOrNone (session.GetControlPointsInOrder (plannedTeam)).Map (a => a.Location);
			bool isFinalCapture = nextCapture == finalCapture;
			UnitAbility chargeAbility;
			bool canCharge = Utility.FindOrNone (definition.Abilities, a => a.IsCharging).TryGetValue (out chargeAbility) && CanUseAbility (unit, chargeAbility);
			int damageTolerance;
			// The capture is accepted when the move's Cost is below damageTolerance × MaxHealth.
			// Example: with MaxHealth 4 and tolerance 1, Cost must be under 4. The final capture
			// uses 10000 and so is nearly always accepted.
			if (isFinalCapture) {
				damageTolerance = 10000;
			} else if (canCharge) {
				damageTolerance = GameConstants.AmmoRefillRate;
			} else {
				damageTolerance = 1;
			}
			UnitAbility captureAbility;
			MoveInfo captureMove;
			if (Utility.FindOrNone (definition.Abilities, a => a.IsBlocked).TryGetValue (out captureAbility) && nextCapture.HasValue () && movables [unit.Id].TryGetValue (nextCapture.GetValue (), out captureMove)) {
				// A unit carrying others only captures when the destination's Risk is zero.
				if (unit.ChildUnits.Count == 0 || captureMove.Risk == 0f) {
					if (captureMove.Cost < damageTolerance * unit.MaxHealth) {
						var command = SessionCommand.CreateUseAbility (plannedTeam, unit.Id, captureAbility.SessionIndex, captureMove.Destination);
						// A capture is returned only when the session reports the command enabled;
						// otherwise the next candidate is tried.
						if (session.ExecuteCommand (command, CommandFlags.None).Enabled) {
							return new SessionCommand[] { command };
						}
					}
				}
			}
		}

		// Two warm-up passes run PlanUnit on every own unit, first non-relaxed into whiteLeft,
		// then relaxed into orangeLeft. Only membership in these lists is kept. processedUnits is
		// cleared after each pass so every unit is planned once per pass.
		for (var moveStep = 0; moveStep < 2; moveStep++) {
			bool orderRegarded;
			string resolvedData;
			List<Unit> passUnits;
			if (moveStep == 0) {
				orderRegarded = false;
				resolvedData = ResourceStrings.DecodeString (604623928);
				passUnits = whiteLeft;
			} else {
				orderRegarded = true;
				resolvedData = ResourceStrings.DecodeString (604623918);
				passUnits = orangeLeft;
			}
			DebugVisualInfo.SetHeader ((Maybe<string>)resolvedData);
			foreach (Unit unit in unitsLeftWithAnyMoves) {
				var actionSet = PlanUnit (unit, orderRegarded);
				if (actionSet.IsVisible && IsPlanValid (session, actionSet)) {
					passUnits.Add (unit);
				}
			}
			DebugVisualInfo.SetHeader ((Maybe<string>)MaybeHelper.None);
			processedUnits.Clear ();
			if (DebugFlags.Enabled) {
				Log.WriteValue (ResourceStrings.DecodeString (604623901) + resolvedData, string.Format (ResourceStrings.DecodeString (604623806), passUnits.Count, unitsLeftWithAnyMoves.Length));
				DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623894) + resolvedData, passUnits.Where (a => !session.IsAttached (a.Id)).Select (a => a.Location), resolvedData.Substring (0, 1).ToUpperInvariant ());
			}
		}

		var relaxedUnits = new List<Unit> ();
		foreach (Unit unit in unitsLeftWithAnyMoves) {
			bool isRelaxed;
			// Attached units are always relaxed and carriers never are. Other units are relaxed
			// when no group member planned visibly in the first pass, or when any member has Risk
			// at its hex.
			if (session.IsAttached (unit.Id)) {
				isRelaxed = true;
			} else if (unit.ChildUnits.Count > 0) {
				isRelaxed = false;
			} else {
				Unit[] groupMembers = GetGroupOf (unit).Members.Where (a => !session.IsAttached (a.Id)).ToArray ();
				bool anyPlannedFirst = groupMembers.Any (a => whiteLeft.Contains (a));
				bool anyInDanger = groupMembers.Any (a => IsInDanger (a));
				isRelaxed = !anyPlannedFirst | anyInDanger;
			}
			if (isRelaxed) {
				relaxedUnits.Add (unit);
			}
		}
		if (DebugFlags.Enabled) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623996), unitsLeftWithAnyMoves.Where (a => IsInDanger (a)).Select (a => a.Location), ResourceStrings.DecodeString (604623470));
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604623969), relaxedUnits.Where (a => !session.IsAttached (a.Id)).Select (a => a.Location), ResourceStrings.DecodeString (604623717));
		}

		// Units are kept when not carried. Carried units are kept when their carrier is unarmored
		// and has any filtered attack somewhere. They are also kept when the carrier has an aura,
		// is flipped, is immobile, or is not in whiteLeft.
		var orderedUnits = unitsLeftWithAnyMoves.Where (a => {
			Unit carrier;
			if (!session.FindCarrier (a.Id).TryGetValue (out carrier)) {
				return true;
			}
			UnitTypeDefinition carrierDefinition = UnitTypes.GetDefinition (carrier.Type);
			Dictionary<Hex, MoveInfo> carrierMoves = movables [carrier.Id];
			if (!carrierDefinition.IsArmored && carrierMoves.Values.Any (b => FilterAttacks (carrier, b.PossibleAttacks).Count > 0)) {
				return true;
			}
			return carrier.HasAuraAbility () || carrier.IsFlipped || GetMovementSpeed (carrier.Type) == 0 || !whiteLeft.Contains (carrier);
		}).OrderBy (a => a.IsActive ? 1 : 0)
			.ThenByDescending (a => UnitTypeExtensions.IsHelicopterType (a.Type) ? 1 : 0)
			.ThenByDescending (a => session.IsEmptyTransport (a) ? 1 : 0)
			.ThenByDescending (a => session.IsAttached (a.Id) ? 1 : 0)
			.ThenBy (a => a.Health)
			.ThenByDescending (a => GetMovementSpeed (a.Type) <= 1 ? 0 : 1)
			.ThenByDescending (a => GetUnitThreat (a))
			.ToList ();
		if (DebugFlags.Enabled) {
			Log.WriteList (ResourceStrings.DecodeString (604623940), orderedUnits.Take (6));
		}

		var actionSets = new List<UnitActionSet> ();
		DebugVisualInfo.SetHeader ((Maybe<string>)ResourceStrings.DecodeString (604624301));
		foreach (Unit unit in orderedUnits) {
			bool relaxed = relaxedUnits.Contains (unit);
			// Sets are kept in planning order. Only those with actions that replay without error
			// on the simulated session survive.
			var actionSet = PlanUnit (unit, relaxed);
			if (actionSet.HasActions () && IsPlanValid (session, actionSet)) {
				actionSets.Add (actionSet);
			}
		}
		DebugVisualInfo.SetHeader ((Maybe<string>)MaybeHelper.None);
		processedUnits.Clear ();
		temporaryUnit = this.temporaryUnit;
		if (temporaryUnit.HasValue ()) {
			// With a temporary unit set, only action sets that involve it can be returned.
			actionSets.RemoveAll (a => !a.Actions.Any (b => b.Actor.Id == this.temporaryUnit.GetValue ().Id));
		}
		if (DebugFlags.Enabled) {
			Log.WriteValue (ResourceStrings.DecodeString (604624288), actionSets.Count);
			Log.WriteList (ResourceStrings.DecodeString (604624269), actionSets.Take (20).Select (a => DescribeActionSet (a)));
		}
		UnitActionSet firstActionSet;
		if (Utility.FirstOrNone (actionSets).TryGetValue (out firstActionSet)) {
			// Every action of the first surviving set is returned, so this branch can yield
			// several commands.
			return firstActionSet.Actions.Select (a => a.ToCommand ()).ToArray ();
		}

		var plannedGroupHexes = HexEnumerableExtensions.ToHexSet (plan.PlannedGroups.SelectMany<PlannedUnitGroup, Hex> (a => a.Placement));
		DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624259), plannedGroupHexes, ResourceStrings.DecodeString (604623600));
		var deploymentSide = Session.GetDeploymentSide (session.CurrentMission (), plannedTeam);
		BattleState battle = Battle ();
		// The deployment edge is the on-map neighbours of the team's deployment hexes. It is the
		// flood-fill source for orange placement distances.
		Hex[] deploymentEdge = Session.BuildDeploymentHexes (session.CurrentMission (), deploymentSide).SelectMany<Hex, Hex> (a => a.Neighbors).Where (a => battle.IsOnMap (a)).ToArray ();
		if (plannedTeam == Team.Orange) {
			// Only the first queued entry is deployed per call.
			foreach (UnitTypeAndGroupNumber entry in session.unitGroups.Take (1)) {
				UnitType unitType = entry.Kind;
				UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
				UnitRole role = GetUnitRole (unitType);
				PlannedUnitGroup plannedGroup = plan.PlannedGroups [entry.GroupNumber];
				Dictionary<Hex, List<DamageInfo>> damageMap = attackDamageScoresIfIDidNotHaveToMove [definition.GetTargetClass ()];
				// Distances flow from the deployment edge, bounded by the group's placement.
				// Hex.Zero only affects which occupied hexes count as slow.
				Dictionary<Hex, int> distances = ComputeDistanceMap (Hex.Zero, definition.Movement, plannedGroup.Placement, deploymentEdge);
				var objectiveHexesForType = new HexSet ();
				if (missionObjective.IsControlPoints () && Session.IsGroundMovement (unitType)) {
					foreach (Hex hex in weightedDesiredCells) {
						// A weighted cell is kept when it lies in this group's placement, or
						// outside every group's placement.
						if (plannedGroup.Placement.Contains (hex) || !plannedGroupHexes.Contains (hex)) {
							objectiveHexesForType.Add (hex);
						}
					}
				}
				var avoidHexes = new HexSet ();
				// Units that do not move on the ground avoid every control-point hex.
				if (!Session.IsGroundMovement (unitType)) {
					avoidHexes.UnionWith (session.controlPoints.Select (a => a.Location));
				}
				avoidHexes.UnionWith (GetSwarmThreatHexes (unitType, false));
				Func<Hex, int> distanceScore;
				if (role == UnitRole.AirTransport) {
					List<Hex> enemyHexes = unitsLeftWithFullMoves.Select (a => a.Location).ToList ();
					// Air transports prefer hexes far from non-own units, with the score capped at
					// VisionRange. Every other role gets a constant, so that stage keeps every
					// hex.
					distanceScore = a => Math.Min (GameConstants.VisionRange, Hex.MinimumDistance (a, enemyHexes));
				} else {
					distanceScore = a => 99;
				}
				// Read from the inside out, each stage keeps all ties for the next. It avoids
				// avoidHexes, prefers objective hexes, minimises threat, maximises distanceScore,
				// and minimises distance from the edge, with 99 where there is none.
				List<Hex> candidates = Utility.AllMinBy (
					Utility.AllMaxBy (
						FloatSelection.AllMinBy (
							Utility.AllMaxBy (
								Utility.AllMinBy (session.GetReachFor (plannedTeam, unitType).Hexes, a => avoidHexes.Contains (a) ? 1 : 0),
								a => objectiveHexesForType.Contains (a) ? 1 : 0),
							a => CalculateTypeMobilityDamage (damageMap, a, unitType)),
						distanceScore),
					a => MaybeExtensions.GetMaybe (distances, a).GetValueOrDefault (99)).ToList ();
				if (DebugFlags.Enabled) {
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624359), avoidHexes, ResourceStrings.DecodeString (604624333));
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624325), objectiveHexesForType, ResourceStrings.DecodeString (604624175));
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624167), deploymentEdge, ResourceStrings.DecodeString (604624146));
					DebugVisualInfo.AddFloatMap (ResourceStrings.DecodeString (604624138), damageMap.ToDictionary (a => a.Key, a => CalculateTypeMobilityDamage (damageMap, a.Key, unitType)));
					DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604624240), distances.Keys.ToDictionary (a => a, distanceScore));
					DebugVisualInfo.AddEntry (ResourceStrings.DecodeString (604624215), () => DebugVisualInfo.DrawFlowArrows (distances));
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624569), candidates, ResourceStrings.DecodeString (604623470));
				}
				if (candidates.Count > 0) {
					SessionCommand command = SessionCommand.CreateDeployWithValue (plannedTeam, unitType, candidates [0], entry.GroupNumber);
					if (session.ExecuteCommand (command, CommandFlags.None).Enabled) {
						return new SessionCommand[] { command };
					}
				}
			}
		}

		// A capture fallback: each empty control point not held by the opponent is offered to
		// capturers in ascending threat. The first enabled capture whose Cost is below the unit's
		// MaxHealth is returned.
		if (missionObjective.IsControlPoints ()) {
			Hex[] controlPointHexes = session.controlPoints.Select (a => a.Location).ToArray ();
			// Excludes units with passengers, units already on a control point, and units that
			// should stay put.
			List<Unit> capturers = unitsLeftWithAnyMoves.Where (a => a.IsActive && Session.IsGroundMovement (a.Type) && a.ChildUnits.Count == 0 && GetUnitRole (a.Type) != UnitRole.Prepared && !controlPointHexes.Contains (a.Location) && !UnitTypes.GetDefinition (a.Type).IsCapturable && !ShouldStayPut (a)).OrderBy (a => GetUnitThreat (a)).ToList ();
			foreach (ControlPoint controlPoint in session.controlPoints) {
				if (controlPoint.Owner != (Maybe<Team>)OpposingTeam () && !session.HasUnitAt (controlPoint.Location)) {
					foreach (Unit unit in capturers) {
						UnitAbility captureAbility;
						MoveInfo captureMove;
						if (Utility.FindOrNone (UnitTypes.GetDefinition (unit.Type).Abilities, a => a.IsBlocked).TryGetValue (out captureAbility) && movables [unit.Id].TryGetValue (controlPoint.Location, out captureMove) && captureMove.Cost < unit.MaxHealth) {
							SessionCommand command = SessionCommand.CreateUseAbility (plannedTeam, unit.Id, captureAbility.SessionIndex, captureMove.Destination);
							if (session.ExecuteCommand (command, CommandFlags.None).Enabled) {
								return new SessionCommand[] { command };
							}
						}
					}
				}
			}
		}

		List<Unit> nonReconUnits = session.GetUnits ().Where (a => !UnitTypeExtensions.IsRecon (a.Type)).ToList ();
		HexSet swarmNeighbourHexes = HexEnumerableExtensions.ToHexSet (nonReconUnits.SelectMany (a => a.Location.Neighbors));
		if (DebugFlags.Enabled) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624549), swarmNeighbourHexes, ResourceStrings.DecodeString (604624523));
		}
		// Myriad_Swarm units are ordered last; the others keep their relative order.
		airTransports = airTransports.OrderBy (a => a.Type != UnitType.Myriad_Swarm ? 0 : 1).ToArray ();
		var swarmCommands = new List<SessionCommand> ();
		foreach (Unit swarmUnit in airTransports) {
			UnitTypeDefinition swarmDefinition = UnitTypes.GetDefinition (swarmUnit.Type);
			if (!swarmUnit.IsActive) {
				continue;
			}
			UnitAbility swarmAbility;
			if (!Utility.FindOrNone (swarmDefinition.Abilities, a => a.IsBlocked).TryGetValue (out swarmAbility)) {
				continue;
			}
			bool ignoreNeighbours = false;
			int reach = 0;
			BoundsShape area = Battle ().GetAllHexes ();
			// Queens search within FlagCaptureTime. Swarms search within MaxPlayerCount but only
			// inside the spirals around immobile recon units, and ignore neighbour avoidance. Any
			// other movement keeps reach 0, so only units on its own hex qualify.
			if (swarmDefinition.Movement == MovementRules.MyriadQueen) {
				reach = GameConstants.FlagCaptureTime;
			} else if (swarmDefinition.Movement == MovementRules.MyriadSwarm) {
				ignoreNeighbours = true;
				reach = GameConstants.MaxPlayerCount;
				area = HexEnumerableExtensions.ToHexSet (airTransports.Where (a => UnitTypes.GetDefinition (a.Type).Movement == MovementRules.Immobile).SelectMany (a => Hex.EnumerateSpiral (a.Location, GameConstants.MinPlayerCount)));
			}
			List<Hex> targetHexes = nonReconUnits
				.Where (a => !session.IsAttached (a.Id))
				.Where (a => Hex.Distance (swarmUnit.Location, a.Location) <= reach)
				.Where (a => area.Contains (a.Location))
				.Where (a => session.HasLineOfSightWithinRange (swarmUnit.Location, a.Location))
				.Where (a => UnitPathing.CanEnter (swarmDefinition.Movement, Battle ().GetTerrain (a.Location)))
				.Where (a => Session.CanSwarmTarget (swarmUnit, a))
				.Where (a => friendlyControlledAreas.Contains (a.Location))
				.Select (a => a.Location).ToList ();
			// With no target, a swarm inside the Blue blocked zone falls back to its own
			// neighbours.
			if (targetHexes.Count == 0 && friendlyControlledAreas.Contains (swarmUnit.Location)) {
				targetHexes.AddRange (swarmUnit.Location.Neighbors);
			}
			if (targetHexes.Count > 0) {
				Dictionary<Hex, int> distances = ComputeDistanceMap (swarmUnit.Location, swarmDefinition.Movement, HexSet.Empty, targetHexes);
				Dictionary<Hex, MoveInfo> swarmMoves = movables [swarmUnit.Id];
				// Keeps moves inside the area with the smallest flood distance to a target, where
				// unreached hexes count as Unreachable. It then prefers hexes not next to
				// non-recon units, unless neighbours are ignored.
				List<MoveInfo> bestMoves = Utility.AllMinBy (
					Utility.AllMinBy (swarmMoves.Values.Where (a => area.Contains (a.Destination)), a => MaybeExtensions.GetMaybe (distances, a.Destination).GetValueOrDefault (UnitPathing.Unreachable)),
					a => ignoreNeighbours || !swarmNeighbourHexes.Contains (a.Destination) ? 0 : 1).ToList ();
				if ((Maybe<Unit>)swarmUnit == this.temporaryUnit) {
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624515), targetHexes, ResourceStrings.DecodeString (604623421));
					DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604624600), distances);
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624443), swarmMoves.Keys, ResourceStrings.DecodeString (604624411));
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624403), bestMoves.Select (a => a.Destination), ResourceStrings.DecodeString (604624411));
				}
				MoveInfo swarmMove;
				// The move is chosen at random among equally good ones, using
				// session.secondaryRandom.
				if (Utility.PickRandom (bestMoves, session.secondaryRandom).TryGetValue (out swarmMove)) {
					swarmCommands.Add (SessionCommand.CreateUseAbility (session.GetActiveTeam (), swarmUnit.Id, swarmAbility.SessionIndex, swarmMove.Destination));
				}
			}
		}
		// Swarm commands are tried in order and the first enabled one is returned. If none is
		// enabled, the turn ends.
		foreach (SessionCommand command in swarmCommands) {
			if (session.ExecuteCommand (command, CommandFlags.None).Enabled) {
				return new SessionCommand[] { command };
			}
		}
		return new SessionCommand[] { SessionCommand.CreateEndTurn (plannedTeam) };
	}

	/// <summary>
	/// Replays the actions in order, passing each returned session to the next action, so later
	/// actions see earlier effects. Any error feedback rejects the whole set. The caller's own
	/// variable is not reassigned.
	/// </summary>
	static bool IsPlanValid (Session session, UnitActionSet actionSet)
	{
		foreach (UnitAction action in actionSet.Actions) {
			var feedback = new List<SessionFeedback> ();
			SessionCommand command = action.ToCommand ();
			session = session.ExecuteCommandWithFeedback (command, feedback);
			foreach (SessionFeedback item in feedback) {
				if (item.IsError ()) {
					if (DebugFlags.Enabled) {
						string message = item.AsError ().Text;
						Log.Write (ResourceStrings.DecodeString (604624498), new object[] { session.DescribeCommand (command) });
						Log.Write (ResourceStrings.DecodeString (604624449), new object[] { message });
					}
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns a labelled action set for one unit. The flag passed to UnitActionSet is read back as
	/// IsVisible. It tries, in order: an immediate attack when not in danger, a move chosen by
	/// role, a ranked attack, charge, aura, and stack. A set with no actions is the last resort.
	/// </summary>
	UnitActionSet PlanUnit (Unit unit, bool relaxed)
	{
		// A unit already planned in this pass gets an empty set flagged false.
		if (processedUnits.Contains (unit)) {
			return new UnitActionSet (ResourceStrings.DecodeString (604624811), false, new UnitAction[0]);
		}
		processedUnits.Add (unit);
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unit.Type);
		int speed = GetMovementSpeed (unit.Type);
		Maybe<Unit> carrier = session.FindCarrier (unit.Id);
		Dictionary<Hex, MoveInfo> moves = movables [unit.Id];
		MoveInfo currentMove = MaybeExtensions.GetMaybe (moves, unit.Location).GetValueOrDefault (MoveInfo.Empty);
		UnitGroup group = GetGroupOf (unit);
		List<Unit> otherUnits = session.GetUnits ().Where (a => a != unit).ToList ();
		Maybe<UnitAbility> moveAbility = Utility.FindOrNone (definition.Abilities, a => a.IsBlocked && CanUseAbility (unit, a));
		Maybe<UnitAbility> unloadAbility = Utility.FindOrNone (definition.Abilities, a => a.IsDisabledOnMove && CanUseAbility (unit, a));
		Maybe<UnitAbility> auraAbility = Utility.FindOrNone (definition.Abilities, a => a.IsAura && CanUseAbility (unit, a));
		Maybe<UnitAbility> chargeAbility = Utility.FindOrNone (definition.Abilities, a => a.IsCharging && a.TargetMode == AbilityKind.NoTarget && CanUseAbility (unit, a));
		Maybe<UnitAbility> stackAbility = Utility.FindOrNone (definition.Abilities, a => a.IsStackable && CanUseAbility (unit, a));
		UnitRole role = GetUnitRole (unit.Type);
		ProductionKey category = GetUnitCategory (unit.Type);
		bool canTargetFromHere = CanTargetFromHere (unit.Type, (Maybe<Unit>)unit);
		// An Mi24 transport without passengers is planned as an air attacker.
		if (UnitTypeExtensions.IsMi24Transport (unit.Type) && unit.ChildUnits.Count == 0) {
			role = UnitRole.AirAttack;
		}
		if ((Maybe<Unit>)unit == temporaryUnit) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624787), group.Formation, ResourceStrings.DecodeString (604623600));
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624890), group.Hexes, ResourceStrings.DecodeString (604624146));
		}
		if (definition.IsHelicopter ()) {
			// This removes exit hexes from the shared move table itself. Later passes and helpers
			// no longer see them for this helicopter.
			foreach (Hex hex in Battle ().GetExitHexes ()) {
				moves.Remove (hex);
			}
		}
		bool isMissileTruck = unit.Type == UnitType.Enemy_Truck_M294;
		// Since && binds tighter than |, this is hasDefensivePriorities, or a missile truck that
		// is not infantry and carries nobody.
		bool holdsObjective = hasDefensivePriorities | isMissileTruck && !UnitTypeExtensions.IsInfantry (unit.Type) && unit.ChildUnits.Count == 0;

		var reachableTargets = new List<Unit> ();
		// Targets are objective-relevant non-own units that reach plan.Overflow in no more turns
		// than this unit.
		int ownTurns = TurnsToReach (unit.Type, unit.Location, plan.Overflow);
		foreach (Unit enemy in unitsLeftWithFullMoves) {
			if (IsObjectiveRelevant (enemy) && TurnsToReach (enemy.Type, enemy.Location, plan.Overflow) <= ownTurns) {
				reachableTargets.Add (enemy);
			}
		}
		if ((Maybe<Unit>)unit == temporaryUnit) {
			var turns = new Dictionary<Hex, int> ();
			foreach (Unit other in session.GetUnits ().Where (a => IsObjectiveRelevant (a))) {
				turns [other.Location] = TurnsToReach (other.Type, other.Location, plan.Overflow);
			}
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604624861), turns);
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624696), reachableTargets.Select (a => a.Location), ResourceStrings.DecodeString (604624333));
		}
		// Danger covers hexes where a recon unit could hit this type. For vehicle-class units with
		// terrain bonus at most 1 it also covers neighbours of vehicle-single holders. It also
		// covers any move whose Cost reaches AmmoRefillRate × MaxHealth.
		HexSet dangerHexes = GetSwarmThreatHexes (unit.Type, unit.IsFlipped);
		if (definition.GetTargetClass () == TargetClass.Vehicle && definition.GetTerrainBonus () <= 1) {
			dangerHexes.UnionWith (unitsNearControlPointOrAttack.SelectMany<Hex, Hex> (a => a.Neighbors));
		}
		dangerHexes.UnionWith (moves.Values.Where (a => a.Cost >= GameConstants.AmmoRefillRate * unit.MaxHealth).Select (a => a.Destination));
		if ((Maybe<Unit>)unit == temporaryUnit) {
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624666), dangerHexes, ResourceStrings.DecodeString (604624764));
		}
		MovementRules movement = definition.Movement;
		var destinations = new List<Hex> ();
		List<Unit> preparedVehicles = group.Members.Where (a => GetUnitCategory (a.Type) == ProductionKey.PreparedVehicle).ToList ();
		var airTargets = new List<Hex> ();
		if (role == UnitRole.AirAttack) {
			foreach (Unit candidate in unitsThatCanAttack) {
				// Air attackers aim at tagged units they can damage with abilities that still have
				// remaining cost.
				if (CanDamageType (unit.Type, candidate.Type, unit.GetAbilityCost)) {
					airTargets.Add (candidate.Location);
				}
			}
		}
		// The first matching rule picks the flood-fill targets. A group's own Hexes are the usual
		// fallback.
		if (session.IsEmptyTransport (unit)) {
			destinations.AddRange (session.GetAttackableHexes (session.CurrentMission (), unit.Owner, movement));
		} else if (UnitTypeExtensions.HasFlaggedAbility (unit.Type)) {
			destinations.Add (unit.Location);
		} else if (definition.IsAmphibious) {
			destinations.AddRange (session.GetUnits ().Where (a => a.Type == UnitType.Myriad_Hive).Select (a => a.Location));
		} else if (airTargets.Count > 0) {
			destinations.AddRange (airTargets);
		} else if (group.Owner == Formation.Passive) {
			if (Session.HasAirstrikeAbility (unit.Type)) {
				destinations.AddRange (unitsLeftWithFullMoves.Where (a => session.HasLineOfSightWithinRange (unit.Location, a.Location) && IsObjectiveRelevant (a)).Select (a => a.Location));
			}
			if (destinations.Count == 0) {
				destinations.Add (unit.Location);
			}
		} else if (role == UnitRole.Transport && unit.ChildUnits.Count == 0) {
			destinations.AddRange (group.Members.Where (a => UnitTypeExtensions.IsInfantry (a.Type)).Select (a => a.Location));
			if (destinations.Count == 0) {
				destinations.AddRange (unitsLeftWithAnyMoves.Where (a => UnitTypeExtensions.IsInfantry (a.Type)).Select (a => a.Location));
			}
			if (destinations.Count == 0) {
				destinations.AddRange (group.Hexes);
			}
		} else if (preparedVehicles.Count > 0 && role != UnitRole.Prepared) {
			Hex[] vehicleHexes = preparedVehicles.Select (a => a.Location).ToArray ();
			// Keeps the non-own unit hexes nearest the group's prepared vehicles, within
			// DeployRange. Without any, it heads for the vehicles themselves.
			destinations.AddRange (Utility.AllMinBy (unitsLeftWithFullMoves.Select (a => a.Location).Where (a => Hex.MinimumDistance (a, vehicleHexes) <= GameConstants.DeployRange), a => Hex.MinimumDistance (a, vehicleHexes)));
			if (destinations.Count == 0) {
				destinations.AddRange (vehicleHexes);
			}
		} else {
			destinations.AddRange (group.Hexes);
		}
		// Distances flow from the destinations within the group's formation. Lower values mean
		// closer to a destination.
		Dictionary<Hex, int> distances = ComputeDistanceMap (unit.Location, movement, group.Formation, destinations);
		// A move's attack potential is the larger of the best defender threat it can hit and that
		// defender's own attack potential.
		Func<MoveInfo, int> attackPotential = a => Math.Max (GetAttackPotentialAt (unit, a.Destination), GetSecondOrderAttackPotentialAt (unit, a.Destination));
		if ((Maybe<Unit>)unit == temporaryUnit) {
			DebugVisualInfo.AddTextMap (ResourceStrings.DecodeString (604624756), moves.ToDictionary (a => a.Key, a => {
				if (a.Value.Occupant.HasValue ()) {
					return ResourceStrings.DecodeString (604623174);
				}
				if (a.Value.Target.HasValue ()) {
					return ResourceStrings.DecodeString (604623544);
				}
				return string.Empty;
			}), 80f);
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624729), airTargets, ResourceStrings.DecodeString (604623421));
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604625087), moves.ToDictionary (a => a.Key, a => a.Value.PossibleAttacks.Count));
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604625053), moves.ToDictionary (a => a.Key, a => FilterAttacks (unit, a.Value.PossibleAttacks).Count));
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604625147), moves.ToDictionary (a => a.Key, a => GetAttackPotentialAt (unit, a.Key)));
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604625118), moves.ToDictionary (a => a.Key, a => GetSecondOrderAttackPotentialAt (unit, a.Key)));
			DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604624954), moves.ToDictionary (a => a.Key, a => attackPotential (a.Value)));
			DebugVisualInfo.AddFloatMap (ResourceStrings.DecodeString (604624919), moves.ToDictionary (a => a.Key, a => a.Value.Cost));
			DebugVisualInfo.AddFloatMap (ResourceStrings.DecodeString (604625015), moves.ToDictionary (a => a.Key, a => a.Value.Risk));
			DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604624985), destinations, ResourceStrings.DecodeString (604624146));
			DebugVisualInfo.AddEntry (ResourceStrings.DecodeString (604625343), delegate {
				DebugVisualInfo.DrawFlowArrows (distances);
				DrawPath (unit.Location, distances);
			});
		}
		Func<MoveInfo, bool> isSafeHex;
		if (UnitTypeExtensions.IsInfantry (unit.Type)) {
			// Infantry treat every hex as safe; other units avoid the infantry flank hexes.
			isSafeHex = a => true;
		} else {
			isSafeHex = a => !unitsNearControlPointOrAttack2.Contains (a.Destination);
		}
		Func<MoveInfo, int> safeScore = a => isSafeHex (a) ? 1 : 0;
		bool inDanger = dangerHexes.Contains (unit.Location);
		if (canTargetFromHere) {
			// For units that can target from where they stand, danger means any Cost at their
			// current hex, not membership in dangerHexes.
			inDanger = currentMove.Cost > 0f;
		}
		bool isLoadedAirTransport = role == UnitRole.AirTransport && unit.ChildUnits.Count > 0 && !unit.IsFlipped;
		bool visible;

		if (!inDanger && !isLoadedAirTransport) {
			int ownThreat = GetUnitThreat (unit);
			// This early attack only targets defenders at least as threatening as the unit, or
			// airstrike holders hit by a vehicle-single ability.
			List<PossibleAttack> attacks = RankAttacks (unit, currentMove.PossibleAttacks.Where (a => GetUnitThreat (a.Defender) >= ownThreat || IsAntiAirstrikeAttack (a)));
			if (temporaryUnit == (Maybe<Unit>)unit) {
				Log.WriteList (ResourceStrings.DecodeString (604625315), attacks);
				DebugVisualInfo.AddFloatMap (ResourceStrings.DecodeString (604625292), currentMove.PossibleAttacks.ToDictionary (a => a.DefenderPosition, a => a.Damage));
			}
			PossibleAttack bestAttack;
			if (Utility.PickRandom (attacks, session.secondaryRandom).TryGetValue (out bestAttack)) {
				return new UnitActionSet (ResourceStrings.DecodeString (604625385), relaxed, new UnitAction[] { new UnitAction (unit, bestAttack.Ability, bestAttack.DefenderPosition) });
			}
		}
		if (relaxed) {
			visible = false;
		} else {
			visible = !unit.IsActive && !IsInDanger (unit);
		}

		if (moveAbility.HasValue ()) {
			// Progress is the drop in flood distance. Example: current distance 7 and destination
			// distance 4 give -4 - (-7) = 3. Hexes the fill never reached score very negative.
			int currentDistance = -MaybeExtensions.GetMaybe (distances, unit.Location).GetValueOrDefault (UnitPathing.Unreachable);
			Func<MoveInfo, int> progress = a => -MaybeExtensions.GetMaybe (distances, a.Destination).GetValueOrDefault (UnitPathing.Unreachable) - currentDistance;
			List<Unit> groundOthers = otherUnits.Where (a => !UnitTypeExtensions.IsHelicopterType (a.Type)).ToList ();
			Func<Hex, int> distanceToOthers = a => Hex.MinimumDistance (a, groundOthers.Select (b => b.Location));
			var truckCover = new HexSet ();
			var truckType = UnitType.Enemy_Truck_M294;
			if (unit.Type == truckType) {
				// Cover for a missile truck is every hex within 2 of another own missile truck.
				truckCover.UnionWith (unitsLeftWithAnyMoves.Where (a => a != unit && a.Type == truckType).SelectMany (a => Hex.EnumerateSpiral (a.Location, 2)));
			}
			Func<MoveInfo, int> closeness = a => -Hex.Distance (unit.Location, a.Destination);
			bool notCarried = !carrier.HasValue ();
			// Since | binds tighter than &&, moves must be marked, carry no load or merge target,
			// and either have moves left or belong to an uncarried unit.
			List<MoveInfo> candidateMoves = moves.Values.Where (a => a.IsMarked && !a.Target.HasValue () && !a.Occupant.HasValue () && a.HasMovesLeft () | notCarried).ToList ();
			if (definition.IsHelicopter ()) {
				// Helicopters stay within SupplyRadius unless the destination is in a blocked
				// zone.
				candidateMoves = candidateMoves.Where (a => a.MovePoints <= GameConstants.SupplyRadius || hostileGroundForces.Contains (a.Destination)).ToList ();
			}
			// Moves outside danger are preferred. If every candidate is in danger, all of them
			// remain.
			List<MoveInfo> sortedMoves = Utility.AllMinBy (candidateMoves, a => dangerHexes.Contains (a.Destination) ? 1 : 0).ToList ();
			List<MoveInfo> chosenMoves;
			if (role == UnitRole.UnarmedTransport && unit.ChildUnits.Count == 0) {
				// Each AllMaxBy or AllMinBy keeps every tie, so the outer stages only break ties
				// left by the inner ones.
				chosenMoves = Utility.AllMaxBy (Utility.AllMaxBy (Utility.AllMaxBy (sortedMoves, progress), safeScore), closeness).ToList ();
				visible = true;
			} else if (role == UnitRole.AirTransport && unit.ChildUnits.Count > 0) {
				int minDistance = UnitTypeExtensions.IsMi24Transport (unit.Type) ? GameConstants.VisionRange : GameConstants.RepairRate;
				// Loaded air transports need at least 3 move points, walkable terrain, spacing
				// from ground units, forward progress and zero Risk. If none qualifies and
				// unloading is possible, they unload in place.
				chosenMoves = Utility.AllMaxBy (
					Utility.AllMaxBy (
						sortedMoves.Where (a => a.MovePoints >= 3)
							.Where (a => TerrainExtensions.IsWalkable (Battle ().GetTerrain (a.Destination)) && !(distanceToOthers (a.Destination) < minDistance))
							.Where (a => progress (a) > 0 && a.Risk == 0f),
						safeScore),
					progress).ToList ();
				visible = true;
				if (unloadAbility.HasValue () && chosenMoves.Count == 0) {
					return new UnitActionSet (ResourceStrings.DecodeString (604625362), relaxed, new UnitAction[] { new UnitAction (unit, unloadAbility.GetValue (), Hex.Zero) });
				}
			} else if (role == UnitRole.AirTransport && unit.ChildUnits.Count == 0) {
				int minSpacing = 3;
				// An empty air transport unloads when it stands at least 3 hexes from ground units
				// and its hex has no Cost. Otherwise it only moves when threatened and unable to
				// attack.
				if (unloadAbility.HasValue () && distanceToOthers (unit.Location) >= minSpacing && currentMove.Cost == 0f) {
					return new UnitActionSet (ResourceStrings.DecodeString (604625209), relaxed, new UnitAction[] { new UnitAction (unit, unloadAbility.GetValue (), Hex.Zero) });
				}
				if (currentMove.PossibleAttacks.Count == 0 && currentMove.Cost > 0f) {
					chosenMoves = Utility.AllMinBy (
						Utility.AllMaxBy (
							Utility.AllMaxBy (
								Utility.AllMaxBy (
									Utility.AllMaxBy (FloatSelection.AllMinBy (sortedMoves, a => a.Risk), safeScore),
									a => hostileGroundForces.Contains (a.Destination) ? 1 : 0),
								a => TerrainExtensions.IsWalkable (Battle ().GetTerrain (a.Destination)) ? 1 : 0),
							a => Math.Min (distanceToOthers (a.Destination), minSpacing + 2)),
						a => a.MovePoints).ToList ();
				} else {
					chosenMoves = new List<MoveInfo> ();
				}
				visible = true;
			} else if (category == ProductionKey.PreparedVehicle && group.IsSelected) {
				// Prepared vehicles in a repeating group do not move. Visibility follows the
				// relaxed flag.
				chosenMoves = new List<MoveInfo> ();
				visible = relaxed;
			} else if (group.Owner == Formation.Passive) {
				chosenMoves = Utility.AllMaxBy (FloatSelection.AllMinBy (Utility.AllMaxBy (Utility.AllMaxBy (FloatSelection.AllMinBy (Utility.AllMaxBy (sortedMoves, safeScore), a => a.Cost), progress), attackPotential), a => a.Risk), closeness).ToList ();
				visible = relaxed;
			} else if (role == UnitRole.Transport && unit.ChildUnits.Count == 0) {
				chosenMoves = Utility.AllMaxBy (FloatSelection.AllMinBy (Utility.AllMaxBy (Utility.AllMaxBy (FloatSelection.AllMinBy (Utility.AllMaxBy (sortedMoves, safeScore), a => a.Cost), progress), attackPotential), a => a.Risk), closeness).ToList ();
				visible = relaxed;
			} else if (holdsObjective) {
				chosenMoves = FloatSelection.AllMinBy (
					Utility.AllMaxBy (
						Utility.AllMaxBy (
							Utility.AllMinBy (
								Utility.AllMaxBy (
									FloatSelection.AllMinBy (
										Utility.AllMaxBy (sortedMoves, a => a.PossibleAttacks.Any (b => reachableTargets.Contains (b.Defender)) ? 1 : 0),
										a => a.Cost),
									safeScore),
								a => truckCover.Contains (a.Destination) ? 1 : 0),
							attackPotential),
						progress),
					a => a.Risk).ToList ();
				// All on an empty list is true, so an objective holder with no chosen move still
				// counts as visible.
				visible = chosenMoves.All (a => progress (a) > 0);
			} else if (relaxed & canTargetFromHere) {
				// Units with speed above 1 must move more than one hex here.
				chosenMoves = Utility.AllMaxBy (FloatSelection.AllMinBy (Utility.AllMaxBy (Utility.AllMaxBy (FloatSelection.AllMinBy (sortedMoves, a => a.Cost), safeScore), progress).Where (a => speed == 1 || a.MovePoints > 1), a => a.Risk), closeness).ToList ();
				visible = true;
			} else if (relaxed) {
				chosenMoves = Utility.AllMaxBy (FloatSelection.AllMinBy (FloatSelection.AllMinBy (Utility.AllMaxBy (Utility.AllMaxBy (Utility.AllMaxBy (sortedMoves, safeScore).Where (a => ignoreIncomingDamage || a.Cost < unit.MaxHealth), attackPotential), progress), a => a.Cost), a => a.Risk), closeness).ToList ();
				// Visible only when every chosen move has attack potential, which is also true
				// when none were chosen.
				visible = chosenMoves.All (a => attackPotential (a) > 0);
			} else {
				int minMoves = Math.Min (speed, 2);
				List<MoveInfo> safeProgressMoves = candidateMoves.Where (a => a.MovePoints >= minMoves && progress (a) > 0 && a.Risk == 0f).ToList ();
				// Visibility records whether any safe, zero-Risk progress move of at least
				// min(speed, 2) hexes exists, even though the chosen moves are drawn from
				// sortedMoves.
				visible = safeProgressMoves.Count > 0;
				chosenMoves = Utility.AllMaxBy (Utility.AllMaxBy (Utility.AllMaxBy (Utility.AllMaxBy (FloatSelection.AllMinBy (sortedMoves, a => a.Risk).Where (a => progress (a) > 0 && isSafeHex (a)), safeScore), progress), attackPotential), closeness).ToList ();
				if ((Maybe<Unit>)unit == temporaryUnit) {
					DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604625194), safeProgressMoves.Select (a => a.Destination), ResourceStrings.DecodeString (604624411));
				}
			}
			if ((Maybe<Unit>)unit == temporaryUnit) {
				DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604625165), sortedMoves.Select (a => a.Destination), ResourceStrings.DecodeString (604624411));
				DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604625270), sortedMoves.Where (a => isSafeHex (a)).Select (a => a.Destination), ResourceStrings.DecodeString (604623717));
				DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604625240), truckCover, ResourceStrings.DecodeString (604623383));
				DebugVisualInfo.AddIntMap (ResourceStrings.DecodeString (604625222), moves.ToDictionary (a => a.Key, a => progress (a.Value)));
				DebugVisualInfo.AddHexLabels (ResourceStrings.DecodeString (604625577), chosenMoves.Select (a => a.Destination), ResourceStrings.DecodeString (604624411));
			}
			MoveInfo move;
			if (Utility.PickRandom (chosenMoves, session.secondaryRandom).TryGetValue (out move)) {
				int minimumMoves = Math.Min (speed, 2);
				if (auraAbility.HasValue ()) {
					// A unit with an aura uses it instead of a risky or short move.
					if (move.Risk > 0f || move.MovePoints < minimumMoves) {
						return new UnitActionSet (ResourceStrings.DecodeString (604625553), relaxed, new UnitAction[] { new UnitAction (unit, auraAbility.GetValue (), Hex.Zero) });
					}
				}
				bool shouldMove = true;
				if (move.Destination == unit.Location) {
					shouldMove = false;
				}
				// Aura holders that are Prepared or in a passive group never move. Other
				// non-artillery ones keep a hex with attacks, and do not step into more Risk.
				// Declining a move falls through to the attack and ability fallbacks.
				if (unit.HasAuraAbility ()) {
					if (role == UnitRole.Prepared || group.Owner == Formation.Passive) {
						shouldMove = false;
					} else if (role != UnitRole.Artillery) {
						if (currentMove.PossibleAttacks.Count > 0 || move.Risk > currentMove.Risk) {
							shouldMove = false;
						}
					}
				}
				if (shouldMove) {
					return new UnitActionSet (carrier.HasValue () ? ResourceStrings.DecodeString (604625632) : ResourceStrings.DecodeString (604625649), visible, new UnitAction[] { new UnitAction (unit, moveAbility.GetValue (), move.Destination) });
				}
			}
		}

		// This second attack attempt uses every ranked attack from the current hex, without the
		// threat filter.
		List<PossibleAttack> rankedAttacks = RankAttacks (unit, currentMove.PossibleAttacks);
		if (temporaryUnit == (Maybe<Unit>)unit) {
			Log.WriteList (ResourceStrings.DecodeString (604625315), rankedAttacks);
		}
		PossibleAttack chosenAttack;
		if (Utility.PickRandom (rankedAttacks, session.secondaryRandom).TryGetValue (out chosenAttack)) {
			return new UnitActionSet (ResourceStrings.DecodeString (604625616), visible | relaxed, new UnitAction[] { new UnitAction (unit, chosenAttack.Ability, chosenAttack.DefenderPosition) });
		}
		// A no-target charge is used when the current hex has Cost, and only if the session
		// reports it enabled.
		if (chargeAbility.HasValue () && currentMove.Cost > 0f) {
			SessionCommand command = SessionCommand.CreateUseAbility (unit.Owner, unit.Id, chargeAbility.GetValue ().SessionIndex, Hex.Zero);
			if (session.ExecuteCommand (command, CommandFlags.None).Enabled) {
				return new UnitActionSet (ResourceStrings.DecodeString (604625466), false, new UnitAction[] { new UnitAction (unit, chargeAbility.GetValue (), Hex.Zero) });
			}
		}
		if (auraAbility.HasValue ()) {
			bool useAura = true;
			// The rifle team uses its aura only when some on-map neighbour is not forest.
			if (unit.Type == UnitType.USSR_Infantry_RifleTeam) {
				useAura = unit.Location.Neighbors.Any (a => Battle ().IsOnMap (a) && !TerrainExtensions.IsForest (Battle ().GetTerrain (a)));
			}
			if (useAura) {
				return new UnitActionSet (ResourceStrings.DecodeString (604625444), false, new UnitAction[] { new UnitAction (unit, auraAbility.GetValue (), Hex.Zero) });
			}
		}
		if (stackAbility.HasValue ()) {
			return new UnitActionSet (ResourceStrings.DecodeString (604625423), false, new UnitAction[] { new UnitAction (unit, stackAbility.GetValue (), Hex.Zero) });
		}
		return new UnitActionSet (ResourceStrings.DecodeString (604625410), visible, new UnitAction[0]);
	}

	string DescribeActionSet (UnitActionSet actionSet)
	{
		return string.Format (ResourceStrings.DecodeString (604625527), actionSet.IsVisible ? ResourceStrings.DecodeString (604625507) : ResourceStrings.DecodeString (604524357), actionSet.Label, string.Join (ResourceStrings.DecodeString (604625499), actionSet.Actions.Select (b => session.DescribeCommand (b.ToCommand ()))));
	}

	/// <summary>
	/// Simulates a no-target use of the ability to ask whether it is usable now. Other teams' units
	/// skip the turn and activation checks. So does any unit whose children are all active, which
	/// includes a unit with no children.
	/// </summary>
	bool CanUseAbility (Unit unit, UnitAbility ability)
	{
		CommandFlags flags = CommandFlags.Simulate;
		if (unit.Owner != session.GetActiveTeam ()) {
			flags |= CommandFlags.IgnoreTurn;
			flags |= CommandFlags.IgnoreActivation;
		}
		if (unit.ChildUnits.All (a => a.IsActive)) {
			flags |= CommandFlags.IgnoreActivation;
		}
		SessionCommand command = SessionCommand.CreateUseAbility (unit.Owner, unit.Id, ability.SessionIndex, Hex.Zero);
		return session.ExecuteCommand (command, flags).Enabled;
	}

	bool IsReadyTargetedAbility (Unit unit, UnitAbility ability)
	{
		if (ability.TargetMode != AbilityKind.Targeted) {
			return false;
		}
		if (unit.GetAbilityCost (ability) == 0) {
			return false;
		}
		return true;
	}

	bool CanAttackWith (Unit unit, UnitAbility ability)
	{
		// Only targeted abilities that have a subcategory, a reaction or the support flag count as
		// attacks.
		if (ability.TargetMode == AbilityKind.Targeted) {
			if (ability.Subcategory > 0 || ability.HasReaction () || ability.IsSupport) {
				return CanUseAbility (unit, ability);
			}
		}
		return false;
	}

	bool CheckAttackFlightLine (Unit unit, Hex from, UnitAbility ability, Hex target)
	{
		// An attached unit cannot attack from the hex it is attached at.
		if (unit.Location == from && session.IsAttached (unit.Id)) {
			return false;
		}
		if (!Battle ().IsOnMap (target)) {
			return false;
		}
		// Default-range abilities need a reach within range. Other abilities may only hit hexes in
		// the owner's deployment zone.
		if (ability.IsDefaultRange && !session.CanReachWithin (from, target, session.GetAbilityRange (ability))) {
			return false;
		}
		if (!ability.IsDefaultRange && !session.IsInDeploymentZone (unit.Owner, target)) {
			return false;
		}
		return true;
	}

	List<PossibleAttack> FilterAttacks (Unit unit, IEnumerable<PossibleAttack> attacks)
	{
		// Only the planned team's units are filtered; any other unit's attacks are returned as
		// given.
		if (unit.Owner == plannedTeam) {
			UnitTypeDefinition definition = UnitTypes.GetDefinition (unit.Type);
			bool inBlueZone = friendlyControlledAreas.Contains (unit.Location);
			bool amphibious = definition.IsAmphibious;
			bool deployable = Session.IsDeployable (unit.Type);
			return attacks
				.Where (a => !UnitTypeExtensions.IsRecon (a.Defender.Type) || inBlueZone && friendlyControlledAreas.Contains (a.Defender.Location))
				.Where (a => !(a.Defender.Type == UnitType.Myriad_Hive) | amphibious)
				.Where (a => IsWorthAttacking (unit, a.Ability, a.Defender))
				.Where (a => !deployable || hostileGroundForces.Contains (a.DefenderPosition))
				.ToList ();
		}
		return attacks.ToList ();
	}

	List<PossibleAttack> RankAttacks (Unit unit, IEnumerable<PossibleAttack> attacks)
	{
		Hex[] capturableHexes = session.GetCapturableControlPoints (plannedTeam).Select (e => e.Location).ToArray ();
		List<PossibleAttack> filtered = FilterAttacks (unit, attacks);
		// When any linked attack survives filtering, only linked attacks with the highest Damage
		// are returned.
		if (filtered.Any (a => a.Ability.IsLinked)) {
			return FloatSelection.AllMaxBy (filtered.Where (f => f.Ability.IsLinked), a => a.Damage).ToList ();
		}
		// Read from the inside out: prefer defenders with high attack potential, then
		// anti-airstrike shots, then threat. Next come kills, higher damage, least health left,
		// abilities without a range value, and the nearest defender. Ties survive every stage.
		return Utility.AllMinBy (
			Utility.AllMinBy (
				FloatSelection.AllMinBy (
					FloatSelection.AllMaxBy (
						Utility.AllMaxBy (
							Utility.AllMaxBy (
								Utility.AllMaxBy (
									Utility.AllMaxBy (filtered, a => GetAttackPotential (a.Defender)),
									a => IsAntiAirstrikeAttack (a) ? 1 : 0),
								a => {
									int value = GetUnitThreat (a.Defender);
									// Non-reaction attacks on a capturable control point raise the
									// defender's threat to at least LastSquadSlot.
									if (!a.Ability.HasReaction () && capturableHexes.Contains (a.DefenderPosition)) {
										value = Math.Max (value, GameConstants.LastSquadSlot);
									}
									return value;
								}),
							a => a.Damage >= a.Defender.MaxHealth ? 1 : 0),
						a => a.Damage),
					a => a.Defender.MaxHealth - a.Damage),
				a => a.Ability.RangeValue.HasValue () ? 1 : 0),
			a => Hex.Distance (unit.Location, a.Defender.Location)).ToList ();
	}

	bool IsAntiAirstrikeAttack (PossibleAttack attack)
	{
		return attack.Ability.IsVehicleSingle () && Session.HasAirstrikeAbility (attack.Defender.Type);
	}

	Dictionary<Hex, int> ComputeDistanceMap (Hex origin, MovementRules movement, BoundsShape bounds, IEnumerable<Hex> targets)
	{
		var occupied = new HexSet ();
		// Units with speed 1 or 0 treat other own units' hexes as slow. The origin is excluded so
		// the unit does not block itself.
		if (GetSpeedOfRules (movement) <= 1) {
			occupied.UnionWith (unitsLeftWithAnyMoves.Select (a => a.Location).Where (a => origin != a));
		}
		bool isInfantry = movement == MovementRules.Infantry;
		var costs = new Dictionary<Hex, int> ();
		foreach (Hex hex in Battle ().GetAllHexes ()) {
			bool impassable = !UnitPathing.CanEnter (movement, Battle ().GetTerrain (hex));
			bool outOfBounds = !isInfantry && !bounds.Contains (hex);
			// Parsed as (infantry off forest) or occupied. Infantry also ignore bounds, so for
			// them only forest and occupancy change the cost.
			bool slow = isInfantry && !TerrainExtensions.IsForest (Battle ().GetTerrain (hex)) || occupied.Contains (hex);
			int cost;
			if (impassable) {
				cost = HighDamageBound;
			} else if (outOfBounds) {
				cost = HighCost;
			} else if (slow) {
				cost = HighMobilityCost;
			} else {
				cost = 1;
			}
			costs [hex] = cost;
		}
		return FloodFill (costs, targets);
	}

	/// <summary>
	/// Multi-source shortest distances where entering a hex pays that hex's cost. A hex is
	/// re-queued whenever its distance improves, so results are exact. Example: from source S, a
	/// cost-1 neighbour gets 1, and a cost-2 hex beyond it gets 3. Sources off the cost map are
	/// ignored, and no usable source gives an empty map.
	/// </summary>
	static Dictionary<Hex, int> FloodFill (Dictionary<Hex, int> costs, IEnumerable<Hex> sources)
	{
		var distances = new Dictionary<Hex, int> ();
		var queue = new Queue<Hex> ();
		foreach (Hex source in sources) {
			if (costs.ContainsKey (source)) {
				queue.Enqueue (source);
				distances [source] = 0;
			}
		}
		while (queue.Count > 0) {
			Hex current = queue.Dequeue ();
			for (int i = 0; i < Hex.AdjacentOffsets.Length; i++) {
				Hex offset = Hex.AdjacentOffsets [i];
				Hex next = current + offset;
				int cost;
				if (costs.TryGetValue (next, out cost)) {
					int candidate = distances [current] + cost;
					int known;
					if (!distances.TryGetValue (next, out known) || candidate < known) {
						distances [next] = candidate;
						queue.Enqueue (next);
					}
				}
			}
		}
		return distances;
	}

	/// <summary>
	/// Walks from start to the neighbour with the strictly lowest distance until none is lower,
	/// normally at a source with distance 0. The strict decrease guarantees the loop ends. A start
	/// missing from the map gives an empty path.
	/// </summary>
	public static List<Hex> TracePath (Hex start, Dictionary<Hex, int> distances)
	{
		var path = new List<Hex> ();
		if (!distances.ContainsKey (start)) {
			return path;
		}
		path.Add (start);
		Hex current = start;
		while (true) {
			Hex best = current;
			int bestDistance = MaybeExtensions.GetMaybe (distances, current).GetValueOrDefault (UnitPathing.Unreachable);
			foreach (Hex neighbour in current.Neighbors) {
				int distance;
				if (distances.TryGetValue (neighbour, out distance) && distance < bestDistance) {
					best = neighbour;
					bestDistance = distance;
				}
			}
			if (best == current) {
				break;
			}
			current = best;
			path.Add (best);
		}
		return path;
	}

	public static void DrawPath (Hex start, Dictionary<Hex, int> distances)
	{
		List<Hex> path = TracePath (start, distances);
		for (int i = 0; i < path.Count - 1; i++) {
			Vector2 from = MissionScreen.HexToScreen (path [i]);
			Vector2 to = MissionScreen.HexToScreen (path [i + 1]);
			SpriteBatch.DrawLine (from, to, 4f, Color.Cyan);
		}
		// With a one-hex path only the end dot is drawn.
		if (path.Count > 0) {
			SpriteBatch.DrawDot (Color.Cyan, MissionScreen.HexToScreen (path.Last ()), 8f);
		}
	}

	static int TurnsToReach (UnitType unitType, Hex from, IEnumerable<Hex> targets)
	{
		return TurnsNeeded (GetMovementSpeed (unitType), Hex.MinimumDistance (from, targets));
	}

	static int TurnsToReachHex (UnitType unitType, Hex from, Hex to)
	{
		return TurnsForDistance (GetMovementSpeed (unitType), from, to);
	}

	static int TurnsForDistance (int speed, Hex from, Hex to)
	{
		return TurnsNeeded (speed, Hex.Distance (from, to));
	}

	/// <summary>
	/// Ceiling division. Example: distance 7 at speed 3 gives (7 + 2) / 3 = 3 turns. Speed 0
	/// returns Unreachable instead of dividing by zero.
	/// </summary>
	static int TurnsNeeded (int speed, int distance)
	{
		if (speed == 0) {
			return UnitPathing.Unreachable;
		}
		return (distance + speed - 1) / speed;
	}

	public static int GetMovementSpeed (UnitType unitType)
	{
		return GetSpeedOfRules (UnitTypes.GetDefinition (unitType).Movement);
	}

	/// <summary>
	/// Turn speeds in hexes per turn. Immobile and unlisted movement give 0, which TurnsNeeded
	/// turns into Unreachable.
	/// </summary>
	public static int GetSpeedOfRules (MovementRules movement)
	{
		switch (movement) {
		case MovementRules.Infantry:
			return 1;
		case MovementRules.WheeledVehicle:
			return 4;
		case MovementRules.TrackedVehicleSlow:
			return 3;
		case MovementRules.TrackedVehicleFast:
			return 4;
		case MovementRules.Helicopter:
			return 10;
		case MovementRules.MyriadSwarm:
		case MovementRules.MyriadQueen:
			return 1;
		case MovementRules.Immobile:
		default:
			return 0;
		}
	}

	/// <summary>
	/// A special outcome counts as 99. Damage counts as the midpoint of Amount and Modifier.
	/// Example: Amount 2 and Modifier 6 give 2 + (6 - 2) / 2 = 4.
	/// </summary>
	static float ExpectedDamage (Outcome2 outcome)
	{
		if (outcome.IsSpecial ()) {
			return 99f;
		}
		if (outcome.IsDamage ()) {
			Outcome2.DamageData damage = outcome.GetDamage ();
			return damage.Amount + (damage.Modifier - damage.Amount) / 2f;
		}
		return 0f;
	}

	/// <summary>
	/// Damage qualifies only when its Modifier strictly exceeds the target's cost.
	/// </summary>
	static bool CanDealDamage (Outcome2 outcome, int cost)
	{
		if (outcome.IsSpecial ()) {
			return true;
		}
		if (outcome.IsDamage () && outcome.GetDamage ().Modifier - cost > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Subtracts the reduction from each entry, floored at zero, and then sums. Totals below 1
	/// become 0. Example: entries 3 and 1.5 with reduction 1 give 2 + 0.5 = 2.5. A hex nobody can
	/// hit gives 0.
	/// </summary>
	static float SumAttackerDamage (Dictionary<Hex, List<DamageInfo>> scores, Hex hex, int reduction)
	{
		float total = 0f;
		List<DamageInfo> damages;
		if (scores.TryGetValue (hex, out damages)) {
			total = damages.Select (a => Math.Max (0f, a.expectedAttackerDamage - reduction)).Sum ();
			if (total < 1f) {
				total = 0f;
			}
		}
		return total;
	}

	static float CalculateDefendingBaseDamage (Dictionary<Hex, List<DamageInfo>> scores, Hex hex, Unit unit)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unit.Type);
		bool moved = hex != unit.Location;
		// The terrain bonus always applies; the cooldown cost applies only to the unit's current
		// hex.
		int reduction = definition.GetTerrainBonus () + (moved ? 0 : unit.GetCooldownCost ());
		return SumAttackerDamage (scores, hex, reduction);
	}

	static float SumScoreDamage (Dictionary<Hex, List<DamageInfo>> scores, Hex hex, int reduction)
	{
		float total = 0f;
		List<DamageInfo> damages;
		if (scores.TryGetValue (hex, out damages)) {
			total = damages.Select (a => Math.Max (0f, a.AttackScoreByAttackerObjective () - reduction)).Sum ();
			if (total < 1f) {
				total = 0f;
			}
		}
		return total;
	}

	/// <summary>
	/// Used for deployment, where no unit exists yet, so only the type's terrain bonus reduces each
	/// entry.
	/// </summary>
	static float CalculateTypeMobilityDamage (Dictionary<Hex, List<DamageInfo>> scores, Hex hex, UnitType unitType)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
		return SumScoreDamage (scores, hex, definition.GetTerrainBonus ());
	}

	static float CalculateDefensiveUnitMobilityDamage (Dictionary<Hex, List<DamageInfo>> scores, Hex hex, Unit unit)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unit.Type);
		bool moved = hex != unit.Location;
		int reduction = definition.GetTerrainBonus () + (moved ? 0 : unit.GetCooldownCost ());
		return SumScoreDamage (scores, hex, reduction);
	}

	List<Hex> GetFlagLocations (MissionObjective objective)
	{
		// Orange units of any listed type serve as the objective hexes.
		UnitType[] targetTypes = objective.AsDestroySpecificEnemies ().Types;
		return session.GetUnits ().Where (a => a.Owner == Team.Orange && targetTypes.Contains (a.Type)).Select (c => c.Location).ToList ();
	}

	/// <summary>
	/// Detected units score 0. Support holders in airstrike missions score MaxUnitsPerSquad. Units
	/// with any spent ability score 1. Otherwise the type threat applies, raised to the highest
	/// threat among carried units, computed recursively.
	/// </summary>
	int GetUnitThreat (Unit unit)
	{
		if (unit.IsDetected) {
			return 0;
		}
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unit.Type);
		if (definition.Abilities.Any (e => e.IsSupport) && session.CurrentMission ().HasAirstrike (unit.Owner)) {
			return GameConstants.MaxUnitsPerSquad;
		}
		if (definition.Abilities.Any (a => unit.GetAbilityCost (a) == 0)) {
			return 1;
		}
		int threat = GetTypeThreat (unit.Type);
		if (unit.ChildUnits.Count > 0) {
			threat = Math.Max (threat, unit.ChildUnits.Max (a => GetUnitThreat (a)));
		}
		return threat;
	}

	int GetTypeThreat (UnitType unitType)
	{
		return movesLeftMap [unitType];
	}

	bool IsInDanger (Unit unit)
	{
		Dictionary<Hex, MoveInfo> unitMoves;
		MoveInfo move;
		// Units with no move table, or none for their current hex, are not in danger.
		if (!movables.TryGetValue (unit.Id, out unitMoves) || !unitMoves.TryGetValue (unit.Location, out move)) {
			return false;
		}
		return move.Risk > 0f;
	}

	int GetAttackPotential (Unit unit)
	{
		return GetAttackPotentialAt (unit, unit.Location);
	}

	int GetAttackPotentialAt (Unit unit, Hex hex)
	{
		Dictionary<Hex, MoveInfo> unitMoves = movables [unit.Id];
		MoveInfo move;
		// The filtered list only decides whether any attack is allowed. The maximum threat is
		// taken over all possible attacks from that hex.
		if (!session.IsAttached (unit.Id) && unitMoves.TryGetValue (hex, out move) && FilterAttacks (unit, move.PossibleAttacks).Count > 0) {
			return move.PossibleAttacks.Max (e => GetUnitThreat (e.Defender));
		}
		return 0;
	}

	int GetSecondOrderAttackPotentialAt (Unit unit, Hex hex)
	{
		Dictionary<Hex, MoveInfo> unitMoves = movables [unit.Id];
		MoveInfo move;
		if (!session.IsAttached (unit.Id) && unitMoves.TryGetValue (hex, out move) && FilterAttacks (unit, move.PossibleAttacks).Count > 0) {
			// Second-order potential is the best attack potential of any defender this hex can
			// hit, each read at the defender's own location.
			return move.PossibleAttacks.Max (e => GetAttackPotential (e.Defender));
		}
		return 0;
	}

	/// <summary>
	/// Checks run in order and the first match wins: medics, multi-target anti-vehicle by armour,
	/// anti-air, single anti-vehicle, indirect fire, and airstrike. Armour is the terrain bonus
	/// clamped to 0..3.
	/// </summary>
	public static int GetThreatScore (UnitType unitType)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
		bool hasAirstrike = Session.HasAirstrikeAbility (unitType);
		bool multiAntiVehicle = definition.Abilities.Any (j => (j.Targets & TargetClass.Vehicle) == TargetClass.Vehicle && j.Subcategory > 3 && j.TargetCount > 1);
		bool singleAntiVehicle = definition.Abilities.Any (k => (k.Targets & TargetClass.Vehicle) == TargetClass.Vehicle && k.Subcategory > 3 && k.TargetCount == 1);
		bool antiAir = definition.Abilities.Any (l => (l.Targets & TargetClass.Helicopter) == TargetClass.Helicopter && !(l.Subcategory < 3));
		bool hasIndirectCategory = definition.Abilities.Any (a => a.Category > 0 && !a.IsDefaultRange);
		int armor = Utility.Clamp (definition.GetTerrainBonus (), 0, 3);
		int score;
		if (definition.IsMedic) {
			score = 90;
		} else if (multiAntiVehicle && armor == 3) {
			score = 40;
		} else if (multiAntiVehicle && armor == 2) {
			score = 20;
		} else if (multiAntiVehicle | antiAir) {
			score = GameConstants.MaxUnitsPerSquad;
		} else if (singleAntiVehicle) {
			score = 5;
		} else if (hasIndirectCategory) {
			score = 2;
		} else if (hasAirstrike) {
			score = 1;
		} else {
			score = 0;
		}
		return score;
	}

	/// <summary>
	/// Checks run in order and the first match wins. Helicopters split on price, infantry come
	/// next, then indirect fire, ranged, and priced armoured units. After them come anti-vehicle,
	/// anti-air, fast units as recon, and static.
	/// </summary>
	public static UnitRole GetUnitRole (UnitType unitType)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
		if (definition.Movement == MovementRules.Helicopter) {
			if (definition.Price <= 0) {
				return UnitRole.AirAttack;
			}
			return UnitRole.AirTransport;
		}
		if (definition.Movement == MovementRules.Infantry) {
			return UnitRole.Infantry;
		}
		if (definition.Abilities.Any (a => a.Subcategory > 0 && !a.IsDefaultRange)) {
			return UnitRole.Artillery;
		}
		if (definition.Abilities.Any (c => c.IsRanged)) {
			return UnitRole.Prepared;
		}
		if (definition.Price > 1 && definition.IsArmored) {
			if (!Session.HasAirstrikeAbility (unitType)) {
				return UnitRole.UnarmedTransport;
			}
			return UnitRole.Transport;
		}
		if (definition.Abilities.Any (a => (a.Targets & TargetClass.Vehicle) == TargetClass.Vehicle && a.Subcategory > 3)) {
			return UnitRole.Tank;
		}
		if (definition.Abilities.Any (d => (d.Targets & TargetClass.Helicopter) == TargetClass.Helicopter && d.Subcategory > 1 && !(d.TargetCount < 4))) {
			return UnitRole.AntiAir;
		}
		if (GetMovementSpeed (unitType) > 1) {
			return UnitRole.Recon;
		}
		return UnitRole.Static;
	}

	/// <summary>
	/// Checks run in order and the first match wins. Capturable types get None. Infantry split on
	/// indirect fire. Helicopters split on price and on variant abilities. Carriers are types with
	/// several variants, one of which is infantry; that check recurses through the variants.
	/// </summary>
	public static ProductionKey GetUnitCategory (UnitType unitType)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
		bool hasIndirect = definition.Abilities.Any (a => a.Subcategory > 0 && !a.IsDefaultRange);
		if (definition.IsCapturable) {
			return ProductionKey.None;
		}
		if (definition.Movement == MovementRules.Infantry) {
			if (!hasIndirect) {
				return ProductionKey.Infantry;
			}
			return ProductionKey.Support;
		}
		if (definition.Abilities.Any (a => a.IsRanged && !a.IsLongRange ())) {
			return ProductionKey.PreparedVehicle;
		}
		if (hasIndirect) {
			return ProductionKey.Support;
		}
		if (definition.Movement == MovementRules.Immobile || definition.Movement == MovementRules.ImportantPeople) {
			return ProductionKey.None;
		}
		if (definition.Movement == MovementRules.Helicopter) {
			if (definition.Price == 0) {
				return ProductionKey.AttackHelicopter;
			}
			if (definition.Variants.Any (v => UnitTypes.GetDefinition (v).Abilities.Any (b => b.TargetCount > GameConstants.MaxSquadSize))) {
				return ProductionKey.HelicopterWithMissileInfantry;
			}
			return ProductionKey.HelicopterWithRocketInfantry;
		}
		if (definition.Abilities.Any (a => (a.Targets & TargetClass.Vehicle) == TargetClass.Vehicle && a.Subcategory > 3 && !a.RequiresConfirm)) {
			return ProductionKey.Tank;
		}
		if (definition.Variants.Length > 1) {
			if (definition.Variants.Any (v => GetUnitCategory (v) == ProductionKey.Infantry)) {
				return ProductionKey.Carrier;
			}
		}
		if (GetMovementSpeed (unitType) > 1) {
			return ProductionKey.Support;
		}
		return ProductionKey.None;
	}

	/// <summary>
	/// Writes one formatted line per unit type with its threat score to a file named by a resource
	/// string.
	/// </summary>
	public static void WriteThreatReport ()
	{
		var lines = new List<string> ();
		foreach (UnitType unitType in UnitTypes.AllUnitTypes ()) {
			int score = GetThreatScore (unitType);
			lines.Add (string.Format (ResourceStrings.DecodeString (604625490), score, unitType));
		}
		System.IO.File.WriteAllLines (ResourceStrings.DecodeString (604625853), lines);
	}

	static bool HasShortRangedAbility (Unit unit)
	{
		return UnitTypes.GetDefinition (unit.Type).Abilities.Any (a => a.TargetCount < 6 && a.IsRanged);
	}

	bool IsOwnUnit (Unit unit)
	{
		// The planned team's recon units never count as own, so every own-versus-other split
		// excludes them.
		return unit.Owner == plannedTeam && !UnitTypes.GetDefinition (unit.Type).IsRecon;
	}

	void SetRegionTileColors (Func<MapGraphRegion, Color> colorFor)
	{
		DebugVisualInfo.DrawRegions (mapGraph.Regions.ToDictionary (a => a, colorFor));
	}

	/// <summary>
	/// With every weight 1 this counts region hops from the nearest source.
	/// </summary>
	public static Dictionary<MapGraphRegion, int> ComputeRegionDistances (MapGraph graph, IEnumerable<MapGraphRegion> sources)
	{
		return ComputeWeightedDistances (graph, sources, graph.Regions.ToDictionary (c => c, d => 1));
	}

	/// <summary>
	/// Adds the weight of the region being left. Example: weights A=2 and B=3 with source A give
	/// B=2.
	/// </summary>
	public static Dictionary<MapGraphRegion, int> ComputeWeightedDistances (MapGraph graph, IEnumerable<MapGraphRegion> sources, Dictionary<MapGraphRegion, int> weights)
	{
		var distances = new Dictionary<MapGraphRegion, int> ();
		var queue = new Queue<MapGraphRegion> ();
		foreach (MapGraphRegion source in sources) {
			distances [source] = 0;
			queue.Enqueue (source);
		}
		while (queue.Count > 0) {
			MapGraphRegion current = queue.Dequeue ();
			foreach (MapGraphRegion neighbour in current.Neighbours) {
				int candidate = distances [current] + MaybeExtensions.GetMaybe (weights, current).GetValueOrDefault (1);
				int known;
				if (!distances.TryGetValue (neighbour, out known) || known > candidate) {
					distances [neighbour] = candidate;
					queue.Enqueue (neighbour);
				}
			}
		}
		return distances;
	}

	/// <summary>
	/// Sources start at their own weight, and each step adds the weight of the region entered.
	/// Example: weights A=2 and B=3 with source A give A=2 and B=5.
	/// </summary>
	public static Dictionary<MapGraphRegion, int> ComputeReverseDistances (MapGraph graph, IEnumerable<MapGraphRegion> sources, Dictionary<MapGraphRegion, int> weights)
	{
		var distances = new Dictionary<MapGraphRegion, int> ();
		var queue = new Queue<MapGraphRegion> ();
		foreach (MapGraphRegion source in sources) {
			distances [source] = MaybeExtensions.GetMaybe (weights, source).GetValueOrDefault (1);
			queue.Enqueue (source);
		}
		while (queue.Count > 0) {
			MapGraphRegion current = queue.Dequeue ();
			foreach (MapGraphRegion neighbour in current.Neighbours) {
				int candidate = distances [current] + MaybeExtensions.GetMaybe (weights, neighbour).GetValueOrDefault (1);
				int known;
				if (!distances.TryGetValue (neighbour, out known) || known > candidate) {
					distances [neighbour] = candidate;
					queue.Enqueue (neighbour);
				}
			}
		}
		return distances;
	}

	bool HasInfantryPair (UnitGroup group)
	{
		return group.Members.Count (b => UnitTypeExtensions.IsInfantry (b.Type)) >= 2;
	}

	bool ShouldStayPut (Unit unit)
	{
		// Aura holders, attached units, category-None types and flagged-ability types are planned
		// as stationary.
		return unit.HasAuraAbility () || session.IsAttached (unit.Id) || GetUnitCategory (unit.Type) == ProductionKey.None || UnitTypeExtensions.HasFlaggedAbility (unit.Type);
	}

	/// <summary>
	/// Checks run in order: abilities without a range value, medic defenders and amphibious
	/// attackers always pass. Vehicle-single abilities only hit airstrike holders. The rest need a
	/// defender that can fire back. They also skip cheap shots at defenders on cooldown, and
	/// create-type shots at infantry.
	/// </summary>
	bool IsWorthAttacking (Unit attacker, UnitAbility ability, Unit defender)
	{
		if (!ability.RangeValue.HasValue ()) {
			return true;
		}
		UnitTypeDefinition attackerDefinition = UnitTypes.GetDefinition (attacker.Type);
		if (UnitTypes.GetDefinition (defender.Type).IsMedic) {
			return true;
		}
		if (attackerDefinition.IsAmphibious) {
			return true;
		}
		if (ability.IsVehicleSingle ()) {
			return Session.HasAirstrikeAbility (defender.Type);
		}
		if (!CanFireBack (defender)) {
			return false;
		}
		bool lowCost = attacker.GetAbilityCost (ability) <= GameConstants.PlayerTeamIndex;
		bool onCooldown = defender.IsOnCooldown ();
		if (lowCost & onCooldown) {
			return false;
		}
		if (ability.IsCreateType () && UnitTypeExtensions.IsInfantry (defender.Type)) {
			return false;
		}
		return true;
	}

	static bool CanFireBack (Unit unit)
	{
		return !unit.IsDetected && HasRangedAttack (unit.Type);
	}

	static bool HasRangedAttack (UnitType unitType)
	{
		// Parsed as subcategory above 1, or subcategory above 0 without the default range.
		return UnitTypes.GetDefinition (unitType).Abilities.Any (b => b.Subcategory > 1 || b.Subcategory > 0 && !b.IsDefaultRange);
	}

	/// <summary>
	/// Labels each type by airstrike ability and ranged attack, writing one line per type to a file
	/// named by a resource string.
	/// </summary>
	public static void WriteCategoryReport ()
	{
		var lines = new List<string> ();
		foreach (UnitType unitType in UnitTypes.AllUnitTypes ()) {
			string label = ResourceStrings.DecodeString (604625826);
			if (!Session.HasAirstrikeAbility (unitType)) {
				label = ResourceStrings.DecodeString (604625410);
			} else if (HasRangedAttack (unitType)) {
				label = ResourceStrings.DecodeString (604625809);
			}
			lines.Add (string.Format (ResourceStrings.DecodeString (604625798), label, unitType));
		}
		System.IO.File.WriteAllLines (ResourceStrings.DecodeString (604625907), lines);
	}

	HexSet GetSwarmThreatHexes (UnitType unitType, bool flipped)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
		var hexes = new HexSet ();
		// A recon unit that can target this type in this flipped state threatens every hex it can
		// reach. A MyriadSwarm also threatens its neighbours for non-amphibious types.
		foreach (Unit swarm in airTransports) {
			UnitTypeDefinition swarmDefinition = UnitTypes.GetDefinition (swarm.Type);
			if (Session.CanSwarmUnitTarget (swarm, unitType, flipped)) {
				hexes.UnionWith (movables [swarm.Id].Keys);
			}
			if (swarmDefinition.Movement == MovementRules.MyriadSwarm && !definition.IsAmphibious) {
				hexes.UnionWith (swarm.Location.Neighbors);
			}
		}
		return hexes;
	}

	UnitGroup GetGroupOf (Unit unit)
	{
		// First throws when the unit is in no group. Only own units are grouped, so only own units
		// may be passed.
		return unitGroupsByPriority.Values.First (a => a.Members.Contains (unit));
	}

	bool IsObjectiveRelevant (Unit unit)
	{
		// Attached, detected and recon units never matter. Control-point missions only count
		// ground movers, and destroy missions only count airstrike holders or carriers.
		if (session.IsAttached (unit.Id) || unit.IsDetected || UnitTypes.GetDefinition (unit.Type).IsRecon) {
			return false;
		}
		if (session.CurrentMission ().Objective.IsControlPoints () && !Session.IsGroundMovement (unit.Type)) {
			return false;
		}
		if (session.CurrentMission ().Objective.IsDestroySpecificEnemies () && !Session.HasAirstrikeAbility (unit.Type) && unit.ChildUnits.Count == 0) {
			return false;
		}
		return true;
	}

	Hex[] GetFlankOffsets ()
	{
		if (Session.GetDeploymentSide (session.CurrentMission (), plannedTeam) != DeploymentSide.West) {
			return Vehicle_EastForestLocationPriority;
		}
		return Vehicle_WestForestLocationPriority;
	}

	/// <summary>
	/// Without a unit, every reaction or targeted-at-range ability counts, whatever its remaining
	/// cost.
	/// </summary>
	public static bool CanTargetFromHere (UnitType unitType, Maybe<Unit> unit)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition (unitType);
		if (definition.IsCapturable) {
			return true;
		}
		if (UnitTypeExtensions.IsInfantry (unitType) && definition.GetDefenseValue () <= 2) {
			return true;
		}
		if (UnitTypeExtensions.IsHelicopterType (unitType)) {
			return true;
		}
		foreach (UnitAbility ability in definition.Abilities) {
			if (!unit.HasValue () || unit.GetValue ().GetAbilityCost (ability) > 0) {
				if (ability.IsReaction || ability.IsTargetedAtRange ()) {
					return true;
				}
			}
		}
		return false;
	}

	public static void WriteMatchupReport (IEnumerable<UnitType> attackers, IEnumerable<UnitType> defenders)
	{
		var lines = new List<string> ();
		foreach (UnitType attacker in attackers) {
			lines.Add (attacker.ToString ());
			foreach (UnitType defender in defenders) {
				// The first check treats every ability as charged; the second charges only
				// abilities without a range value.
				bool canDamage = CanDamageType (attacker, defender, a => 99);
				bool canDamageWithoutRange = CanDamageType (attacker, defender, j => !j.RangeValue.HasValue () ? 99 : 0);
				lines.Add (string.Format (ResourceStrings.DecodeString (604625867), canDamage ? ResourceStrings.DecodeString (604624523) : ResourceStrings.DecodeString (604566864), canDamageWithoutRange ? ResourceStrings.DecodeString (604623717) : ResourceStrings.DecodeString (604566864), defender));
			}
			lines.Add (string.Empty);
		}
		System.IO.File.WriteAllLines (ResourceStrings.DecodeString (604625716), lines);
	}

	public static bool CanDamageType (UnitType attacker, UnitType defender, Func<UnitAbility, int> charges)
	{
		UnitTypeDefinition attackerDefinition = UnitTypes.GetDefinition (attacker);
		UnitTypeDefinition defenderDefinition = UnitTypes.GetDefinition (defender);
		foreach (UnitAbility ability in attackerDefinition.Abilities) {
			// The ability must have a subcategory, charges and the defender's class. It must also
			// face a defender with no terrain bonus, or have a subcategory of at least
			// MaxCaptureZones.
			if (ability.Subcategory > 0 && charges (ability) > 0 && ability.Targets.HasFlag (defenderDefinition.GetTargetClass ())) {
				if (defenderDefinition.GetTerrainBonus () == 0 || ability.Subcategory >= GameConstants.MaxCaptureZones) {
					return true;
				}
			}
		}
		return false;
	}
}
