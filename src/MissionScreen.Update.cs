/*
 * Draws one frame of the mission board and handles the player's input, the computer opponent's
 * planning and the playback of queued commands. A MissionCommandHandlers object built each frame
 * carries the player's hex set, a session copy that hides units from the player's team, and the
 * hex overlay values, and its methods are passed around as delegates. Previews (highlighted hexes,
 * a projected session, arrows, labels) are worked out first. A mask is then painted into
 * MinimapGrid, which the composite and masked-shader passes after it sample, so that mask must be
 * drawn first. Fields such as PendingAlpha, PendingHex and StartDelay keep timers and hover state
 * between frames.
 */
#pragma warning disable 219

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
///   A screen focused on handling mission logic.
/// </summary>
public sealed partial class MissionScreen : IScreen
{
    /// <summary>
    ///   Updates and draws the mission screen.
    /// </summary>
    public void Update(float timeDelta)
    {
        // One handlers object is built per frame. Its fields (Screen, HexSet, Session, HexValues)
        // are filled below and read by the handler methods that are passed around as delegates,
        // such as RecordHexValue, IsUnitUnlocked and the info panel drawers, so the fields must be
        // set before any of those delegates runs.
        MissionCommandHandlers handlers = new MissionCommandHandlers();
        handlers.Screen = this;

        // Rotate the music theme while the other team is playing
        if (PlayerTeam != session.GetActiveTeam() && ScreenStack.GetTopScreen() == MaybeHelper.Some<IScreen>(this))
        {
            // Scales the looping counter of a 10-second cycle by the number of themes, so the
            // theme steps through the list once per cycle. With four themes, a counter of 0.6
            // gives (int)2.4 = 2. The clamp keeps the index within 0 to Length − 1 should the
            // product reach Length. This only runs while the other team is active and this screen
            // is on top of the stack.
            int index = Utility.Clamp((int)(Time.GetLoopingCounter(SimTime.FromSeconds(10.0)) * GameAccessors.GetNodeGroups().Themes.Length), 0, GameAccessors.GetNodeGroups().Themes.Length - 1);
            GameLogic.Instance.CurrentTheme = GameAccessors.GetNodeGroups().Themes[index];
        }

        // The player's hex set is the visibility test for everything below: hexes outside it are
        // painted as fog, ghost units on them go to the hidden sprite list, and capture and radar
        // warnings are drawn only for hexes outside it.
        handlers.HexSet = CollectTeamHexes(PlayerTeam);
        // Previews, projections and most validity tests run against this copy that hides units
        // from the player's team. Unit drawing, the adjacent-hex test of RequiredUnit abilities
        // and AI planning use the session field itself.
        handlers.Session = session.CloneHidingUnitsFrom(PlayerTeam);

        // Determine the unit whose ability we are using, if any
        Maybe<Unit> unitWithRadialAbility = MaybeHelper.None;
        Maybe<UnitAbility> radialAbilityChosen = MaybeHelper.None;
        // The view names a unit only in UsingAbility mode. If that id is not found in the copied
        // session, both the unit and its ability stay None and none of the ability previews below
        // runs.
        if (GetView().GetScreen() == InputMode.UsingAbility)
        {
            unitWithRadialAbility = handlers.Session.FindUnit(GetView().GetUnitId());
            // Map yields a Maybe of a Maybe, and GetValueOrDefault with None flattens it.
            // radialAbilityChosen is therefore None both when the unit is missing and when
            // GetUnitAbility gives no ability.
            radialAbilityChosen = unitWithRadialAbility.Map<Maybe<UnitAbility>>(handlers.GetUnitAbility).GetValueOrDefault((Maybe<UnitAbility>)MaybeHelper.None);
        }

        Maybe<Hex> highlightedHex = MaybeHelper.None;
        // While the cursor is over the bottom bounds no hex counts as hovered, so the panel area
        // never triggers board previews, hover sounds, map clicks or the ruler.
        if (!GetBottomBounds().Contains(InputHelper.GetCursorPosition()))
        {
            // PixelToHex can return a hex that lies off the map; the ruler checks map membership
            // before anchoring on it.
            highlightedHex = HexLayout.Default.PixelToHex(InputHelper.GetCursorPosition(), GetDefaultOffset());
        }

        // displayOrbs maps hexes to feedback kinds for DrawHexLabels. When several previews touch
        // the same hex, the indexer assignment keeps the last one written.
        Dictionary<Hex, HexFeedbackKind> displayOrbs = new Dictionary<Hex, HexFeedbackKind>();
        // attackPreviews collects every arrow drawn in the arrow pass. movementUnitAnimations
        // holds ghost units at projected positions and is also passed to GetUnitDrawPosition when
        // masks, icons and arrows are placed.
        List<AttackPreview> attackPreviews = new List<AttackPreview>();
        List<Tuple<Unit, UnitAnimationState>> movementUnitAnimations = new List<Tuple<Unit, UnitAnimationState>>();
        handlers.HexValues = new Dictionary<Hex, HexOverlayKind>();
        // orderClocks holds the ability label of the unit being previewed. currentlyInTurnVisual
        // lists units that the chosen ability cannot target; the unit pass draws those at
        // HighlightAlpha instead of full shade.
        List<UnitPlacement> orderClocks = new List<UnitPlacement>();
        HashSet<UnitID> currentlyInTurnVisual = new HashSet<UnitID>();

        // visibleHexes is the highlighted area of the current mode. It drives the mask grid, the
        // reach and fog borders, the hover sound and the choice of selection marker.
        HexSet visibleHexes = new HexSet();
        Maybe<Hex[]> movementPath = MaybeHelper.None;
        // projectedSession pairs a hypothetical session with the unit whose attacks should be
        // previewed in it. When set, it feeds the attack preview block.
        Maybe<Tuple<Session, Unit>> projectedSession = MaybeHelper.None;

        // The ability previews raise fastTransition when the cursor is off the acting unit's hex,
        // and ranged abilities always raise it. While it is raised, the fallback preview of the
        // unchanged session is skipped.
        bool fastTransition = false;
        Action<Hex, HexOverlayKind> addOrb = handlers.RecordHexValue;

        // Holding the ruler key suppresses the deploy preview, ghost moves, ranged targeting, the
        // drawn movement path and map clicks, so measuring never changes the preview or issues
        // commands.
        bool showRulerTarget = InputHelper.IsKeyDown(GetHotkeyKey(LogicalHotkey.Ruler));

        // Calculate deploy information
        if (GetView().GetScreen() == InputMode.IdleDeploying)
        {
            Maybe<UnitType> unitTypeToDeploy = GetView().GetUnitType();
            if (unitTypeToDeploy.HasValue())
            {
                UnitType unitType = GetView().GetUnitType().GetValue();
                // The deploy area comes from the reach for this unit type. Hovering inside it is
                // what triggers the deploy preview further down.
                BoundsShape deployArea = handlers.Session.GetReachFor(PlayerTeam, unitType).Area;
                visibleHexes.UnionWith(deployArea);
                // Besides the reach area, each deployment hex is highlighted only if the unit
                // type's movement can enter that hex's terrain.
                foreach (Hex deployHex in handlers.Session.GetDeploymentHexes(PlayerTeam))
                {
                    if (UnitPathing.CanEnter(UnitTypes.GetDefinition(unitType).Movement, handlers.Session.CurrentMission().GetMap().GetTerrainAt(deployHex)))
                    {
                        visibleHexes.Add(deployHex);
                    }
                }

                // Is the player attempting to deploy the unit?
                if (highlightedHex.HasValue() && deployArea.Contains(highlightedHex.GetValue()) && !showRulerTarget)
                {
                    List<SessionFeedback> feedback = new List<SessionFeedback>();
                    // The deploy command runs with feedback on the copied session. The returned
                    // session is the hypothetical board after deployment, and the list receives
                    // the events it produced.
                    Session projected = handlers.Session.ExecuteCommandWithFeedback(SessionCommand.CreateDeploy(PlayerTeam, unitType, highlightedHex.GetValue()), feedback);

                    // Takes the first UnitDeployed entry from the feedback and extracts its
                    // fields. Without such an entry, nothing below is previewed for the deploy.
                    Maybe<SessionFeedback.UnitDeployedFields> deployFeedback = Utility.FirstMaybe(feedback, new Predicate<SessionFeedback>(DelegateCache.Instance.IsUnitDeployedFeedback)).Map<SessionFeedback.UnitDeployedFields>(DelegateCache.Instance.GetUnitDeployedFields);
                    if (deployFeedback.HasValue())
                    {
                        bool blueTeam = PlayerTeam == Team.Blue;
                        bool fieldOnRight = session.CurrentMission().Environment != MissionType.Flipped;
                        List<Hex> movementPathWithFix = new List<Hex>();
                        // Puts one extra hex in front of the deploy path, one step along Q, with
                        // the direction set by team and map flip. Blue on an unflipped map has
                        // blueTeam and fieldOnRight both true, so the step is −1 and a path
                        // starting at (5,2) is prefixed with (4,2). Orange on the same map gets
                        // (6,2), and flipping the map swaps the two.
                        movementPathWithFix.Add(deployFeedback.GetValue().Path[0] + new Hex((blueTeam != fieldOnRight) ? 1 : -1, 0));
                        movementPathWithFix.AddRange(deployFeedback.GetValue().Path);
                        movementPath = movementPathWithFix.ToArray();
                        Unit deployed = deployFeedback.GetValue().Subject;
                        Mirror deployMirror = GetMirrorForTeam(deployed.Owner);
                        // The deployed unit is drawn as a ghost mirrored for its owner. Its fresh
                        // animation state is advanced in the projected animations pass.
                        movementUnitAnimations.Add(Tuple.Create(deployed, new UnitAnimationState(deployMirror)));
                        // Previewing attacks in the hypothetical session shows what the unit could
                        // hit from the hex it would deploy to.
                        projectedSession = Tuple.Create(projected, deployed);

                        // Mark the control point the unit would capture
                        Maybe<Hex> capturedHex = handlers.Session.TryCaptureControlPoint(deployed, deployFeedback.GetValue().Path.Last(), true);
                        // TryCaptureControlPoint is asked about the last path hex. Iterating the
                        // Maybe runs zero or one time and marks a captured point with
                        // ProjectedAttack.
                        foreach (Hex captured in capturedHex)
                        {
                            displayOrbs[captured] = HexFeedbackKind.ProjectedAttack;
                        }
                    }
                }
            }
        }

        // A chosen ability is previewed in one of three ways. IsBlocked abilities use the unit's
        // reach map and pathing, abilities with a RequiredUnit test the adjacent hexes, and all
        // others are aimed within a range.
        if (unitWithRadialAbility.HasValue() && radialAbilityChosen.HasValue())
        {
            Unit unit = unitWithRadialAbility.GetValue();
            UnitAbility ability = radialAbilityChosen.GetValue();
            if (ability.IsBlocked)
            {
                // The reach map area plus the unit's own hex make up the highlighted area.
                BoundsShape reachArea = handlers.Session.GetReachMap(unit.Id).Area;
                visibleHexes.Add(unit.Location);
                visibleHexes.UnionWith(reachArea);

                // Only a reachable hex other than the unit's own triggers a projection.
                if (highlightedHex.HasValue() && highlightedHex.GetValue() != unit.Location && reachArea.Contains(highlightedHex.GetValue()))
                {
                    Hex target = highlightedHex.GetValue();
                    List<SessionFeedback> feedback = new List<SessionFeedback>();
                    Session projected = handlers.Session.ExecuteCommandWithFeedback(SessionCommand.CreateUseAbility(PlayerTeam, unit.Id, ability.SessionIndex, target), feedback);
                    // The acting unit is looked up by id in the projected session, so the ghost
                    // shows it as it would be after the ability.
                    Maybe<Unit> projectedUnit = projected.FindUnit(unit.Id);

                    // When the unit is gone from the projected session, it is recovered from the
                    // feedback so a ghost can still be drawn. A UnitDied entry is read first, then
                    // a UnitDelivered entry, which wins if both exist. If neither exists,
                    // projectedUnit stays None.
                    if (!projectedUnit.HasValue())
                    {
                        Maybe<SessionFeedback.UnitDiedFields> diedFeedback = Utility.FirstMaybe(feedback, new Predicate<SessionFeedback>(DelegateCache.Instance.IsUnitDiedFeedback)).Map<SessionFeedback.UnitDiedFields>(DelegateCache.Instance.GetUnitDiedFields);
                        if (diedFeedback.HasValue())
                        {
                            projectedUnit = diedFeedback.GetValue().Subject;
                        }

                        Maybe<SessionFeedback.UnitDeliveredFields> deliveredFeedback = Utility.FirstMaybe(feedback, new Predicate<SessionFeedback>(DelegateCache.Instance.IsUnitDeliveredFeedback)).Map<SessionFeedback.UnitDeliveredFields>(DelegateCache.Instance.GetDeliveredFields);
                        if (deliveredFeedback.HasValue())
                        {
                            projectedUnit = deliveredFeedback.GetValue().Subject;
                        }
                    }

                    // Movement planning
                    Maybe<HexPath> plannedPath = handlers.Session.GetPathTo(unit.Id, target);
                    // The path is planned separately on the copied session. A path of a single hex
                    // means no movement, and nothing further is previewed.
                    if (plannedPath.TryGetValue(out HexPath foundPath))
                    {
                        Hex[] pathHexes = foundPath.Hexes;
                        if (pathHexes.Length > 1)
                        {
                            movementPath = pathHexes;
                            Maybe<Unit> unitInWay = handlers.Session.FindUnitAt(target);
                            // When another unit occupies the target, an orb shows the outcome:
                            // HoveredJoin if the two can merge, HoveredAttack if the mover can
                            // transform into it, otherwise HoveredCapture. No ghost is drawn in
                            // this case.
                            if (target != unit.Location && unitInWay.HasValue())
                            {
                                if (handlers.Session.CanMerge(unit.Id, unitInWay.GetValue().Id))
                                {
                                    displayOrbs[target] = HexFeedbackKind.HoveredJoin;
                                }
                                else if (handlers.Session.CanTransformInto(unit, unitInWay.GetValue()))
                                {
                                    displayOrbs[target] = HexFeedbackKind.HoveredAttack;
                                }
                                else
                                {
                                    displayOrbs[target] = HexFeedbackKind.HoveredCapture;
                                }
                            }
                            else if (!showRulerTarget)
                            {
                                // The ghost faces along the final step of the path. For the path
                                // (0,0),(1,0),(2,−1) the last step is (2,−1) − (1,0) = (1,−1),
                                // which GetMirrorForDirection turns into a mirroring for the
                                // owner.
                                UnitAnimationState moveAnimation = new UnitAnimationState(GetMirrorForDirection(pathHexes[pathHexes.Length - 1] - pathHexes[pathHexes.Length - 2], unit.Owner));
                                movementUnitAnimations.Add(Tuple.Create(projectedUnit.GetValue(), moveAnimation));
                                projectedSession = Tuple.Create(projected, projectedUnit.GetValue());
                            }

                            // The capture check uses the acting unit as it stands now with the
                            // target hex, whether or not a ghost was drawn.
                            Maybe<Hex> capturedHex = handlers.Session.TryCaptureControlPoint(unit, target, true);
                            foreach (Hex captured in capturedHex)
                            {
                                displayOrbs[captured] = HexFeedbackKind.ProjectedAttack;
                            }
                        }
                    }
                }

                // The Maybe comparison is also true when no hex is hovered, since None differs
                // from Some(location). Only resting the cursor on the unit's own hex leaves
                // fastTransition unset.
                if (highlightedHex != (Maybe<Hex>)unit.Location)
                {
                    fastTransition = true;
                }
            }
            else if (ability.RequiredUnit.HasValue())
            {
                // Candidate hexes are found by trying the ability on each adjacent hex against the
                // session field and keeping those whose result is valid.
                List<Hex> displayHexes = new List<Hex>();

                foreach (Hex adjacentOffset in Hex.AdjacentOffsets)
                {
                    SessionCommand useAbility = SessionCommand.CreateUseAbility(PlayerTeam, unit.Id, ability.SessionIndex, unit.Location + adjacentOffset);
                    if (session.ExecuteCommand(useAbility, CommandFlags.None).IsValid)
                    {
                        displayHexes.Add(unit.Location + adjacentOffset);
                    }
                }

                visibleHexes.Add(unit.Location);
                visibleHexes.UnionWith(displayHexes);
                if (highlightedHex.HasValue() && highlightedHex.GetValue() != unit.Location && displayHexes.Contains(highlightedHex.GetValue()))
                {
                    Hex selected = highlightedHex.GetValue();
                    List<SessionFeedback> feedback = new List<SessionFeedback>();
                    Session projected = handlers.Session.ExecuteCommandWithFeedback(SessionCommand.CreateUseAbility(PlayerTeam, unit.Id, ability.SessionIndex, selected), feedback);
                    // After the projection, whichever unit stands on the chosen hex becomes the
                    // ghost. If that hex is empty, no ghost, projection or capture orb is
                    // produced.
                    Maybe<Unit> projectedUnit = projected.FindUnitAt(selected);

                    if (projectedUnit.HasValue())
                    {
                        // The ghost's facing follows the single step from the acting unit to the
                        // chosen neighbour.
                        UnitAnimationState moveAnimation = new UnitAnimationState(GetMirrorForDirection(selected - unit.Location, unit.Owner));
                        movementUnitAnimations.Add(Tuple.Create(projectedUnit.GetValue(), moveAnimation));
                        projectedSession = Tuple.Create(projected, projectedUnit.GetValue());

                        Maybe<Hex> capturedHex = handlers.Session.TryCaptureControlPoint(projectedUnit.GetValue(), selected, true);
                        foreach (Hex captured in capturedHex)
                        {
                            displayOrbs[captured] = HexFeedbackKind.ProjectedAttack;
                        }
                    }
                }

                if (highlightedHex != (Maybe<Hex>)unit.Location)
                {
                    fastTransition = true;
                }
            }
            else
            {
                // Ranged abilities always set fastTransition, so the fallback attack preview of
                // the unchanged session never runs for them.
                fastTransition = true;
                HexSet orbContainingHexes;
                // Ranges up to 10 highlight a spiral of that radius around the unit; a range of 3
                // covers every hex within distance 3. Larger ranges highlight the whole
                // StandardBounds instead.
                if (!(session.GetAbilityRange(ability) > 10))
                {
                    orbContainingHexes = HexEnumerableExtensions.ToHexSet(Hex.EnumerateSpiral(unit.Location, session.GetAbilityRange(ability)));
                }
                else
                {
                    orbContainingHexes = GameConstants.StandardBounds;
                }

                visibleHexes.UnionWith(orbContainingHexes);

                if (highlightedHex.TryGetValue(out Hex abilityTarget) && orbContainingHexes.Contains(abilityTarget) && !showRulerTarget)
                {
                    // Distance 0 (the unit's own hex) and hexes beyond the ability's range are
                    // ignored here. StandardBounds hexes beyond the range stay highlighted but get
                    // no arrow.
                    int distance = Hex.Distance(unit.Location, abilityTarget);
                    if (distance > 0 && distance <= session.GetAbilityRange(ability))
                    {
                        int actualDistanceTo;
                        // Only default-range abilities are tested against the map's clear
                        // distance. Other abilities set it to int.MaxValue, which never compares
                        // below the distance, so they always take the valid/invalid branch. A
                        // missing clear distance also becomes int.MaxValue.
                        if (!ability.IsDefaultRange)
                        {
                            actualDistanceTo = int.MaxValue;
                        }
                        else
                        {
                            actualDistanceTo = handlers.Session.CurrentMission().GetMap().GetClearDistance(unit.Location, abilityTarget).GetValueOrDefault(int.MaxValue);
                        }

                        // When the clear distance falls short, the target gets the
                        // OutOfRangeTarget overlay. The arrow is given AbilityArrow and
                        // BlockedArrow with the clear ratio: a target 5 hexes away with 2 clear
                        // hexes gives Clamp01(2 / 5) = 0.4.
                        if (actualDistanceTo < distance)
                        {
                            attackPreviews.Add(new AttackPreview(unit.Location, abilityTarget, GameAccessors.GetSpriteSheets().Interface.Board.AbilityArrow, GameAccessors.GetSpriteSheets().Interface.Board.BlockedArrow, Utility.Clamp01((float)actualDistanceTo / distance), false, false));
                            addOrb(unit.Location, HexOverlayKind.AbilitySource);
                            addOrb(abilityTarget, HexOverlayKind.OutOfRangeTarget);
                        }
                        else
                        {
                            // Validity comes from running the use-ability command against the
                            // copied session. Support abilities get the friendly arrow and the
                            // support overlay kinds, others the ability arrow. The last
                            // constructor argument is set for non-default-range abilities.
                            bool isValidAbilityTarget = handlers.Session.ExecuteCommand(SessionCommand.CreateUseAbility(PlayerTeam, unit.Id, ability.SessionIndex, abilityTarget), CommandFlags.None).IsValid;
                            bool isSupport = ability.TargetMode == AbilityKind.Support;
                            Texture arrowTile = isSupport ? GameAccessors.GetSpriteSheets().Interface.Board.FriendlyArrow : GameAccessors.GetSpriteSheets().Interface.Board.AbilityArrow;
                            attackPreviews.Add(new AttackPreview(unit.Location, abilityTarget, arrowTile, arrowTile, 1f, false, !ability.IsDefaultRange));
                            addOrb(unit.Location, isSupport ? HexOverlayKind.SupportSource : HexOverlayKind.AbilitySource);
                            addOrb(abilityTarget, isValidAbilityTarget ? (isSupport ? HexOverlayKind.ValidSupportTarget : HexOverlayKind.ValidTarget) : (isSupport ? HexOverlayKind.InvalidSupportTarget : HexOverlayKind.InvalidTarget));
                        }
                    }
                }

                // Show which units the ability affects above the unit
                if (ability.TargetMode == AbilityKind.Attack || ability.TargetMode == AbilityKind.Support)
                {
                    // The label carries the ability's resolved targets twice; for an inactive unit
                    // the second copy goes through HexShapeExtensions.Normalize. Both are stored
                    // on the label.
                    Outcome2 targets = ability.ResolveTarget((Maybe<TargetClass>)MaybeHelper.None);
                    Outcome2 targetsMinusCarrier = !unit.IsActive ? HexShapeExtensions.Normalize(targets) : targets;
                    UnitTypeDefinition carrierType = UnitTypes.GetDefinition(unit.Type);
                    // A unit counts as aloft while animating, or when its type is a helicopter and
                    // it is flipped. Aloft units offset the label by the definition's Range (or
                    // Mass if Range is absent) instead of Mass.
                    bool aloft = IsUnitAnimating(unit) || (carrierType.IsHelicopter() && unit.IsFlipped);
                    float carrierAdjustY = !aloft ? carrierType.Mass : carrierType.Range.GetValueOrDefault(carrierType.Mass);
                    Vector2 orbTarget = HexToScreen(unit.Location) + new Vector2(-82f, 52f) + new Vector2(0f, carrierAdjustY);
                    // The label anchor sits at (−82, 52) from the hex centre plus that vertical
                    // offset, rounded to even coordinates before it is stored.
                    Vector2 orbPosition = orbTarget.RoundedToEven();
                    orderClocks.Add(new UnitPlacement(unit.Location, orbPosition, targets, targetsMinusCarrier, ability));
                }
                else if (ability.IsSilent)
                {
                    // Silent abilities that are neither attack nor support still get a label, with
                    // both outcomes set to never.
                    UnitTypeDefinition carrierType = UnitTypes.GetDefinition(unit.Type);
                    bool aloft = IsUnitAnimating(unit) || (carrierType.IsHelicopter() && unit.IsFlipped);
                    float carrierAdjustY = !aloft ? carrierType.Mass : carrierType.Range.GetValueOrDefault(carrierType.Mass);
                    Vector2 orbTarget = HexToScreen(unit.Location) + new Vector2(-82f, 52f) + new Vector2(0f, carrierAdjustY);
                    Vector2 orbPosition = orbTarget.RoundedToEven();
                    orderClocks.Add(new UnitPlacement(unit.Location, orbPosition, Outcome2.CreateNever(), Outcome2.CreateNever(), ability));
                }
            }

            // Shade units that the ability cannot target
            if (ability.TargetMode == AbilityKind.Attack || ability.TargetMode == AbilityKind.Support)
            {
                // For attack and support abilities, every other unit that the ability cannot
                // validly target is added to currentlyInTurnVisual, dimming it in the unit pass.
                // This applies whichever of the three previews ran.
                foreach (Unit other in handlers.Session.GetUnits())
                {
                    if (other != unit)
                    {
                        SessionCommand useAbility = SessionCommand.CreateUseAbility(PlayerTeam, unit.Id, ability.SessionIndex, other.Location);
                        if (!handlers.Session.ExecuteCommand(useAbility, CommandFlags.None).IsValid)
                        {
                            currentlyInTurnVisual.Add(other.Id);
                        }
                    }
                }
            }
        }

        // With nothing projected, no fastTransition and a unit selected, the copied session itself
        // is previewed. Resting on the selected unit therefore shows its current attack relations.
        if (!projectedSession.HasValue() && !fastTransition && unitWithRadialAbility.HasValue())
        {
            projectedSession = Tuple.Create(handlers.Session, unitWithRadialAbility.GetValue());
        }

        // Preview the attacks between the focused unit and the units around it
        if (projectedSession.HasValue())
        {
            // The next session is the projected one after the active team ends its turn, with null
            // passed for feedback. For the player's own unit, its attacks are checked now and
            // counterattacks in the next session. For another team's unit the two sessions are
            // swapped, so its attacks are checked after the turn passes.
            AttackPreviewFilter previewFilter = new AttackPreviewFilter();
            Session currentSession = projectedSession.GetValue().Item1;
            Session nextSession = currentSession.ExecuteCommandWithFeedback(SessionCommand.CreateEndTurn(currentSession.GetActiveTeam()), null);
            previewFilter.Unit = projectedSession.GetValue().Item2;
            if (previewFilter.Unit.Owner != PlayerTeam)
            {
                currentSession = nextSession;
                nextSession = projectedSession.GetValue().Item1;
            }

            // An attached focused unit gets no previews. Candidates must belong to another owner,
            // must not be attached, and must stand on a hex inside the player's hex set.
            if (!currentSession.IsAttached(previewFilter.Unit.Id))
            {
                List<AttackPreview> previews = new List<AttackPreview>();
                foreach (Unit other in currentSession.GetUnits())
                {
                    if (other.Owner != previewFilter.Unit.Owner && !currentSession.IsAttached(other.Id) && handlers.HexSet.Contains(other.Location))
                    {
                        // Each pair is checked both ways: the focused unit's best attack now, and
                        // the other unit's best counterattack in the next session with the
                        // Counterattack flag. isMutual is true when both exist and is passed to
                        // both arrows.
                        Maybe<AbilityKey> attack = currentSession.GetBestAttack(previewFilter.Unit.Id, other.Id, CommandFlags.None);
                        Maybe<AbilityKey> counterAttack = nextSession.GetBestAttack(other.Id, previewFilter.Unit.Id, CommandFlags.Counterattack);
                        bool isMutual = attack.HasValue() && counterAttack.HasValue();

                        if (attack.HasValue())
                        {
                            // Arrow sprite and overlay kinds follow whether the attacker belongs
                            // to a team other than the player's. Both checks record kinds for both
                            // hexes, the attack first and then the counterattack.
                            bool enemyAttacker = previewFilter.Unit.Owner != PlayerTeam;
                            Texture arrow = enemyAttacker ? GameAccessors.GetSpriteSheets().Interface.Board.EnemyArrow : GameAccessors.GetSpriteSheets().Interface.Board.FriendlyArrow;
                            previews.Add(new AttackPreview(previewFilter.Unit.Location, other.Location, arrow, arrow, 1f, isMutual, false));
                            addOrb(previewFilter.Unit.Location, enemyAttacker ? HexOverlayKind.EnemyAttacker : HexOverlayKind.FriendlyAttacker);
                            addOrb(other.Location, enemyAttacker ? HexOverlayKind.EnemyTarget : HexOverlayKind.FriendlyTarget);
                        }

                        if (counterAttack.HasValue())
                        {
                            bool enemyAttacker = other.Owner != PlayerTeam;
                            Texture arrow = enemyAttacker ? GameAccessors.GetSpriteSheets().Interface.Board.EnemyArrow : GameAccessors.GetSpriteSheets().Interface.Board.FriendlyArrow;
                            previews.Add(new AttackPreview(other.Location, previewFilter.Unit.Location, arrow, arrow, 1f, isMutual, false));
                            addOrb(other.Location, enemyAttacker ? HexOverlayKind.EnemyAttacker : HexOverlayKind.FriendlyAttacker);
                            addOrb(previewFilter.Unit.Location, enemyAttacker ? HexOverlayKind.EnemyTarget : HexOverlayKind.FriendlyTarget);
                        }
                    }
                }

                // Group the previews by direction
                Dictionary<Hex, List<AttackPreview>> previewGroupings = new Dictionary<Hex, List<AttackPreview>>();
                // Arrows are grouped by their direction away from the focused unit. Previews
                // flagged IsFlanked or IsSurprise are left out of the grouping but stay in the
                // previews list.
                foreach (AttackPreview preview in previews)
                {
                    if (!preview.IsFlanked && !preview.IsSurprise)
                    {
                        // The difference always points from the focused unit outwards, so an
                        // attack and a counterattack with the same enemy fall into the same group.
                        Hex diff = preview.Attacker == previewFilter.Unit.Location ? preview.Target - preview.Attacker : preview.Attacker - preview.Target;
                        Hex final = diff;

                        // The loop divides the difference by every i that divides both nonzero
                        // components; later matches replace earlier ones, so the largest divisor
                        // wins. For (4,0), i=2 gives (2,0) and i=4 gives (1,0). For (6,−3), only
                        // i=3 divides both, giving (2,−1). Differences (2,−1) and (4,−2) thus
                        // share the key (2,−1).
                        for (int i = 2; i <= Math.Max(Math.Abs(diff.Q), Math.Abs(diff.R)); i++)
                        {
                            if ((diff.Q == 0 || (diff.Q % i) == 0) && (diff.R == 0 || (diff.R % i) == 0))
                            {
                                final = new Hex(diff.Q / i, diff.R / i);
                            }
                        }

                        // The first arrow in a direction creates that direction's group list.
                        if (!previewGroupings.TryGetValue(final, out List<AttackPreview> group))
                        {
                            group = new List<AttackPreview>();
                            previewGroupings[final] = group;
                        }
                        group.Add(preview);
                    }
                }

                foreach (List<AttackPreview> group in previewGroupings.Values)
                {
                    bool culled = true;
                    // Removing an arrow shifts the indices, so the scan restarts after each
                    // removal. It ends once a full pass finds no pair to cull.
                    while (culled)
                    {
                        culled = false;
                        for (int i = 0; i < group.Count && !culled; i++)
                        {
                            for (int j = i + 1; j < group.Count && !culled; j++)
                            {
                                // Two arrows from the same unit, or to the same unit, should be culled
                                if (group[i].Attacker == group[j].Attacker || group[i].Target == group[j].Target)
                                {
                                    // We always cull the shorter one
                                    bool firstIsLonger = Hex.Distance(group[i].Attacker, group[i].Target) > Hex.Distance(group[j].Attacker, group[j].Target);
                                    // The shorter arrow of the pair, by hex distance, is removed
                                    // from both the previews list and the group; with equal
                                    // lengths the earlier one, group[i], goes. Distances of 3 and
                                    // 1 remove the 1-hex arrow.
                                    previews.Remove(firstIsLonger ? group[j] : group[i]);
                                    group.RemoveAt(firstIsLonger ? j : i);
                                    culled = true;
                                }
                            }
                        }
                    }

                    // A group that holds both an arrow from the focused unit and an arrow to it
                    // has EnablePreview applied to each of its arrows. IsAttackerUnit and
                    // IsTargetUnit test against the focused unit.
                    if (group.Any(previewFilter.IsAttackerUnit) && group.Any(previewFilter.IsTargetUnit))
                    {
                        group.ForEach(DelegateCache.Instance.EnablePreview);
                    }
                }

                // Surviving previews join the ability arrows collected earlier.
                attackPreviews.AddRange(previews);
            }
        }

        // Play a sound when hovering over a new highlighted hex
        if (highlightedHex.HasValue() && visibleHexes.Contains(highlightedHex.GetValue()))
        {
            // The hover sound plays once per hex entered within the highlighted area. Leaving the
            // area clears PendingHex, so coming back to the same hex plays it again.
            if (highlightedHex != PendingHex)
            {
                Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.HoverHex);
                PendingHex = highlightedHex.GetValue();
            }
        }
        else
        {
            PendingHex = MaybeHelper.None;
        }

        List<SortableSprite> sortableSprites = new List<SortableSprite>();
        // renderingGroup is a delegate that appends to sortableSprites. Sprites added through it
        // are later drawn in layer subsets chosen by the DelegateCache filters. Hidden sprites,
        // damage markers and APC markers are kept apart because they go to other passes.
        SpriteSource renderingGroup = new SpriteSource(sortableSprites.Add);
        List<SortableSprite> hiddenSprites = new List<SortableSprite>();
        List<SortableSprite> damageMarkers = new List<SortableSprite>();
        List<SortableSprite> apcMarkers = new List<SortableSprite>();

        // Units are drawn from the session field, filtered by IsUnitUnlocked, not from the copy
        // that hides units.
        foreach (Unit unit in session.GetUnits().Where(handlers.IsUnitUnlocked))
        {
            UnitAbilityCommandFilter commandFilter = new UnitAbilityCommandFilter();
            commandFilter.Unit = unit;
            HexFromSequence facing = new HexFromSequence();
            facing.Hex = commandFilter.Unit.Location;

            // Unit animations
            UnitAnimationState state = GetOrCreateAnimationState(commandFilter.Unit);
            // The current frame is read from the unit's animation state, which is created on first
            // use.
            Maybe<UnitSequenceFrame> frame = state.GetCurrentFrame();
            frame.IfPresent(facing.SetHexFromFrame);

            bool hasAPCMarker = false;

            // Determine whether the unit can still attack someone
            if (!commandFilter.Unit.IsActive && commandFilter.Unit.IsVisible && commandFilter.Unit.Owner == handlers.Session.GetActiveTeam())
            {
                // An inactive, visible unit of the active team gets a marker when it has a best
                // attack on any non-attached unit of another owner. The search stops at the first
                // such unit.
                foreach (Unit other in handlers.Session.GetUnits())
                {
                    if (other.Owner != commandFilter.Unit.Owner && !handlers.Session.IsAttached(other.Id))
                    {
                        if (handlers.Session.GetBestAttack(commandFilter.Unit.Id, other.Id, CommandFlags.None).HasValue())
                        {
                            hasAPCMarker = true;
                            break;
                        }
                    }
                }
            }

            // Units that the chosen ability cannot target are drawn at HighlightAlpha.
            float shade = !currentlyInTurnVisual.Contains(commandFilter.Unit.Id) ? 1f : HighlightAlpha;
            // A unit is highlighted when it has the marker, or when it is the selected unit or
            // carries an active child unit while the selected unit belongs to the current team. A
            // queued command accepted by this unit's use-ability filter also highlights it.
            bool isSelectedOrCarrier = GetView().GetUnitId() == commandFilter.Unit.Id || commandFilter.Unit.ChildUnits.Any(handlers.IsActiveUnit);
            bool selectedIsCurrentTeam = session.FindUnit(GetView().GetUnitId()).Map<bool>(handlers.IsUnitOfCurrentTeam).GetValueOrDefault(false);
            bool hasQueuedAbility = CommandQueue.Any(commandFilter.IsUseAbilityCommand);
            bool highlighted = hasAPCMarker || (isSelectedOrCarrier && selectedIsCurrentTeam);

            DrawUnit(timeDelta, renderingGroup, damageMarkers, apcMarkers, commandFilter.Unit, state, shade, true, MaybeHelper.Some<ChainedSet<Hex>>(handlers.HexSet), highlighted || hasQueuedAbility);
        }

        // Draw animations associated with dead units as well
        List<UnitAnimationEntry> finishedEntries = new List<UnitAnimationEntry>();
        // Animations of entries in DirtyUnits are drawn at full shade without highlight. Entries
        // whose animation has gone idle are collected and removed after the loop, since removing
        // them inside it would change the collection being enumerated.
        foreach (UnitAnimationEntry finishedUnit in DirtyUnits)
        {
            SequenceContext facing = new SequenceContext();
            facing.Hex = finishedUnit.Target.Location;
            Maybe<UnitSequenceFrame> frame = finishedUnit.Animation.GetCurrentFrame();
            frame.IfPresent(facing.SetHexFromSequence);
            DrawUnit(timeDelta, renderingGroup, damageMarkers, apcMarkers, finishedUnit.Target, finishedUnit.Animation, 1f, false, MaybeHelper.Some<ChainedSet<Hex>>(handlers.HexSet), false);
            if (finishedUnit.Animation.IsIdle())
            {
                finishedEntries.Add(finishedUnit);
            }
        }
        DirtyUnits.ExceptWith(finishedEntries);

        // Projected unit animations
        foreach (Tuple<Unit, UnitAnimationState> animationsAndUnit in movementUnitAnimations)
        {
            // Ghost animations loop over their whole animation set regardless of frame time. A set
            // of 24 frames at 12 frames per second loops every 2 seconds, and Progress becomes the
            // looping counter of that period times 2.
            float fullLoopDuration = GetAnimationSet(animationsAndUnit.Item1).Frames.Length / GameConstants.AnimationFrameRate;
            animationsAndUnit.Item2.Progress = Time.GetLoopingCounter(SimTime.FromSeconds(fullLoopDuration)) * fullLoopDuration;

            // Units that are not available get Elapsed set to 1.
            if (!animationsAndUnit.Item1.IsAvailable())
            {
                animationsAndUnit.Item2.Elapsed = 1f;
            }

            // Ghosts on hexes outside the player's hex set go to the hidden sprite list, which is
            // drawn after the fog composite. Every ghost is drawn with no hex set passed.
            SpriteSource container = !handlers.HexSet.Contains(animationsAndUnit.Item1.Location) ? new SpriteSource(hiddenSprites.Add) : renderingGroup;
            DrawUnit(timeDelta, container, damageMarkers, apcMarkers, animationsAndUnit.Item1, animationsAndUnit.Item2, 1f, true, (Maybe<ChainedSet<Hex>>)MaybeHelper.None, false);
        }

        // Other sortable sprites (from effects, etc)
        List<RenderSnapshot> finishedSnapshots = new List<RenderSnapshot>();
        // Snapshot Scale acts as a clock advanced by timeDelta × UnitScale. A negative value means
        // the snapshot has not started, and it is then neither drawn nor finished.
        foreach (RenderSnapshot snapshot in DirtyPoints)
        {
            snapshot.Scale = snapshot.Scale + timeDelta * UnitScale;
            if (!(snapshot.Scale < 0f))
            {
                // Playback lasts Textures.Length / AnimationFrameRate seconds, after which the
                // snapshot is removed. With 6 textures at 12 frames per second it runs 0.5 s, and
                // at Scale 0.3 the frame index is (int)(0.3 × 12) = 3.
                float duration = snapshot.Textures.Length / GameConstants.AnimationFrameRate;
                if (snapshot.Scale >= duration)
                {
                    finishedSnapshots.Add(snapshot);
                }
                else
                {
                    // A snapshot is drawn if it is flagged visible, if any of its cells is in the
                    // player's hex set, or whenever the ShowNames setting is off.
                    bool snapshotVisible = snapshot.IsVisible || snapshot.Cells.Any(handlers.IsHexInHexSet) || !SessionAccess.GetActiveSession().ShowNames.Value();
                    if (snapshotVisible)
                    {
                        int index = Utility.Clamp((int)(snapshot.Scale * GameConstants.AnimationFrameRate), 0, snapshot.Textures.Length - 1);
                        renderingGroup(SortableSprite.Create(snapshot.Layer, snapshot.Position, snapshot.SubLayer, snapshot.Textures[index], snapshot.Offset, snapshot.Flip, 1f, true, 0f));
                    }
                }
            }
        }
        DirtyPoints.ExceptWith(finishedSnapshots);

        // Fog is drawn only when the active session's ShowNames setting is on and the debug
        // overlay is off.
        bool showFog = SessionAccess.GetActiveSession().ShowNames.Value() && !IsDebugOverlay;

        // Render the mask grid
        using (SpriteBatch.SaveState())
        {
            // The mask grid is a render target cleared to red. The board is painted into it with a
            // red value per layer: 0.8 highlighted hexes, 0.4 fog, 0.27 control points, 0.2 low
            // sprites, 0.15 overlay masks, up to 0.1 damage markers. Blue marks the highlighted
            // hexes and green the fogged ones. Later passes bind this texture to slot 1 of the
            // masked shader or draw it through the composite shader.
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetTarget(MinimapGrid.RenderWithClear(Color.Red));

            Color reachableColor = new Color(0.8f, 0f, 0f, 1f);
            foreach (Hex hex in visibleHexes)
            {
                // The offset (75, 83) places the hex mask sprite relative to the hex centre; every
                // hex mask draw below uses the same offset.
                SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Terrain.HexMask, reachableColor, HexToScreen(hex) - new Vector2(75f, 83f));
            }

            Color fogColor = new Color(0.4f, 0f, 0f, 1f);
            if (showFog)
            {
                // Every hex of FallbackBounds outside the player's hex set is fogged.
                foreach (Hex hex in GameConstants.FallbackBounds)
                {
                    if (!handlers.HexSet.Contains(hex))
                    {
                        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Terrain.HexMask, fogColor, HexToScreen(hex) - new Vector2(75f, 83f));
                    }
                }
            }

            using (SpriteBatch.SaveState())
            {
                SpriteBatch.EnableEvenCoordinateRounding();
                Color controlPointColor = new Color(0.27f, 0f, 0f, 1f);
                // While a capture animation is pending, control points come from its session,
                // otherwise from the current one.
                Maybe<Session> captureSession = PendingCapture.Map<Session>(DelegateCache.Instance.GetCaptureSession);
                ControlPoint[] points = captureSession.GetValueOrDefault(session).controlPoints;
                foreach (ControlPoint point in points)
                {
                    ControlPointContext pointContext = new ControlPointContext();
                    pointContext.ControlPoint = point;
                    // Only points whose fade factor, taken for the hex at offset (0, −1), exceeds
                    // 0.9 are drawn into the mask.
                    if (GetHexFadeFactor(pointContext.ControlPoint.Position + new Hex(0, -1), 0) > 0.9f)
                    {
                        // Don't mask a control point the selected unit stands on
                        if (GetView().GetScreen() == InputMode.UsingAbility)
                        {
                            // In UsingAbility mode a point under the selected unit is skipped and
                            // left unmasked.
                            if (session.FindUnit(GetView().GetUnitId()).Map<bool>(pointContext.IsOnControlPoint).GetValueOrDefault(false))
                            {
                                continue;
                            }
                        }

                        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.Points.Shadow, controlPointColor, HexToScreen(pointContext.ControlPoint.Position) + new Vector2(-84f, -92f));
                    }
                }
            }

            Color spriteColor = new Color(0.2f, 0f, 0f, 1f);
            // Sprites that pass IsLowLayerVisible are drawn flat in the sprite shade using the
            // one-pixel texture.
            DrawSortedSprites(sortableSprites.Where(DelegateCache.Instance.IsLowLayerVisible), (Maybe<Color>)spriteColor, GameAccessors.GetSpriteSheets().Pixel);

            using (SpriteBatch.SaveState())
            {
                SpriteBatch.EnableEvenCoordinateRounding();
                Color overlayColor = new Color(0.15f, 0f, 0f, 1f);
                foreach (KeyValuePair<Hex, HexOverlayKind> entry in handlers.HexValues)
                {
                    Maybe<Texture> mask = MaybeHelper.None;
                    switch (entry.Value)
                    {
                        case HexOverlayKind.FriendlyAttacker:
                        case HexOverlayKind.EnemyAttacker:
                        case HexOverlayKind.AbilitySource:
                        case HexOverlayKind.SupportSource:
                            // Attacker and source kinds share SourceMask, target kinds share
                            // TargetMask, and invalid, valid and out-of-range targets each have
                            // their own mask. Any kind not listed draws nothing.
                            mask = GameAccessors.GetSpriteSheets().Interface.Board.SourceMask;
                            break;
                        case HexOverlayKind.FriendlyTarget:
                        case HexOverlayKind.EnemyTarget:
                            mask = GameAccessors.GetSpriteSheets().Interface.Board.TargetMask;
                            break;
                        case HexOverlayKind.OutOfRangeTarget:
                            mask = GameAccessors.GetSpriteSheets().Interface.Board.OutOfRangeMask;
                            break;
                        case HexOverlayKind.InvalidTarget:
                        case HexOverlayKind.InvalidSupportTarget:
                            mask = GameAccessors.GetSpriteSheets().Interface.Board.InvalidMask;
                            break;
                        case HexOverlayKind.ValidTarget:
                        case HexOverlayKind.ValidSupportTarget:
                            mask = GameAccessors.GetSpriteSheets().Interface.Board.ValidMask;
                            break;
                    }

                    if (mask.HasValue())
                    {
                        // Masks are centred on GetUnitDrawPosition, which also receives the ghost
                        // list.
                        Vector2 maskCenter = GetUnitDrawPosition(entry.Key, movementUnitAnimations);
                        SpriteBatch.DrawTexture(mask.GetValue(), overlayColor, maskCenter - mask.GetValue().Size / 2);
                    }
                }
            }

            using (SpriteBatch.SaveState())
            {
                SpriteBatch.EnableEvenCoordinateRounding();
                foreach (SortableSprite marker in damageMarkers)
                {
                    // The marker's alpha 1..0 is mapped onto 0..0.1 red: a fully opaque marker
                    // gives 0, a marker at alpha 0.5 gives 0.05.
                    Color markerColor = new Color(Utility.Remap(marker.Tint.A, 1f, 0f, 0f, 0.1f), 0f, 0f, 1f);
                    if (marker.Bounds.HasValue())
                    {
                        SpriteBatch.DrawTextureInBounds(marker.Image, markerColor, marker.Bounds.GetValue());
                    }
                    else
                    {
                        SpriteBatch.DrawTexture(marker.Image, markerColor, marker.BasePosition);
                    }
                }
            }

            // Ability label shadows
            foreach (UnitPlacement orderClock in orderClocks)
            {
                // The label text is drawn nine times in black at offsets of −2, 0 and 2 on both
                // axes, which thickens it in the mask.
                SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.Label.Shadow, Color.Black, orderClock.Position);
                Vector2 headerOrbOffset = orderClock.Position + new Vector2(82f, 58f);
                TextDrawingOptions headerOrbTarget = SpriteBatch.CreateTextOptionsAt(orderClock.Ability.Description, Vector2.Zero, GameAccessors.GetFontSet().Small, Color.Black).AlignedCenter();
                for (int x = -2; x <= 2; x += 2)
                {
                    for (int y = -2; y <= 2; y += 2)
                    {
                        headerOrbTarget.WithPosition(headerOrbOffset + new Vector2(x, y)).Draw();
                    }
                }
            }

            // The hex labels are drawn here with true, as a mask pass, and again after the arrows
            // with false.
            DrawHexLabels(displayOrbs, showRulerTarget, true);
            DrawSortedSprites(sortableSprites.Where(DelegateCache.Instance.IsSpentPinnedLayer), (Maybe<Color>)Color.Black, GameAccessors.GetSpriteSheets().Pixel);

            // The highlighted hexes are stamped again in blue and the fog hexes in green;
            // LightForest hexes use the forest-shaped mask.
            foreach (Hex hex in visibleHexes)
            {
                DrawTextureAt(GameAccessors.GetSpriteSheets().Terrain.HexMask, Color.Blue, HexToScreen(hex) - new Vector2(75f, 83f));
            }

            if (showFog)
            {
                foreach (Hex hex in GameConstants.FallbackBounds)
                {
                    if (!handlers.HexSet.Contains(hex))
                    {
                        Texture fogMask = session.CurrentMission().GetMap().GetTerrainAt(hex) != Terrain.LightForest ? GameAccessors.GetSpriteSheets().Terrain.HexMask : GameAccessors.GetSpriteSheets().Terrain.ForestHexMask;
                        DrawTextureAt(fogMask, Color.Green, HexToScreen(hex) - new Vector2(75f, 83f));
                    }
                }
            }
        }

        // Render the glow markers into the thumbnail grid
        using (SpriteBatch.SaveState())
        {
            // The thumbnail grid is cleared to white and gets the APC markers, centred at half
            // their base positions. It then serves as the texture for the low-layer sprite pass.
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetTarget(ThumbnailGrid.RenderWithClear(Color.White));
            foreach (SortableSprite apcMarker in apcMarkers)
            {
                SpriteBatch.DrawTexture(apcMarker.Image, apcMarker.Tint, apcMarker.BasePosition / 2 - apcMarker.Image.Size / 2);
            }
        }

        // Occasional spawn effects on the spawn hexes
        Maybe<Tuple<Texture, Vector2>> spawnEffect = MaybeHelper.None;
        // The spawn effect runs only when the mission has spawn hexes. PendingTime counts the
        // seconds of a running effect and is None while waiting for the next one.
        if (SpawnHexes.Count > 0)
        {
            if (PendingTime.HasValue())
            {
                Texture[] frames;
                switch (PickVariantIndex(FocusHex, 3))
                {
                    case 0:
                        frames = GameAccessors.GetSpriteSheets().Terrain.Spawn.VariantA;
                        break;
                    case 1:
                        frames = GameAccessors.GetSpriteSheets().Terrain.Spawn.VariantB;
                        break;
                    default:
                        frames = GameAccessors.GetSpriteSheets().Terrain.Spawn.VariantC;
                        break;
                }

                // The frame index is frames.Length × PendingTime, so each variant spans one second
                // of PendingTime. With 30 frames, 0.5 s shows frame 15. Once PendingTime reaches 1
                // the index passes the end and the effect stops.
                int frameIndex = (int)(frames.Length * PendingTime.GetValue());
                if (frameIndex >= frames.Length)
                {
                    PendingTime = MaybeHelper.None;
                }
                else
                {
                    spawnEffect = Tuple.Create(frames[frameIndex], HexToScreen(FocusHex) + new Vector2(92f, 47f) - frames[frameIndex].Size / 2);
                    PendingTime = PendingTime.GetValue() + timeDelta;
                }
            }
            else
            {
                // Between effects, AnimationTime grows by timeDelta / 20 (0.05 per second) and is
                // passed to RollChance every frame. A successful roll picks a random spawn hex,
                // starts the effect and resets the timer.
                AnimationTime = AnimationTime + timeDelta / 20f;
                if (GameEnvironment.CurrentSession.RollChance(AnimationTime))
                {
                    FocusHex = GameEnvironment.CurrentSession.PickOne<Hex>(SpawnHexes);
                    PendingTime = 0f;
                    AnimationTime = 0f;
                }
            }
        }

        // The map layers are drawn with the sprites collected above, the trees, MapGrid, the
        // mission's start position and the optional spawn frame and its position.
        DrawMissionLayers(renderingGroup, session.CurrentMission().GetMap(), Trees, (Maybe<CachedCanvas>)MapGrid, session.CurrentMission().StartPosition, spawnEffect);

        if (session.CurrentMission().MissionId == MissionID.C351)
        {
            // A title image is drawn only for one specific mission id.
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Intro.Title, GameAccessors.GetSpriteSheets().Intro.Title.DrawingOrigin);
        }

        // Advance the marked hex animations
        Dictionary<Hex, float> hexWeights = new Dictionary<Hex, float>();
        // HexWeights is rebuilt each frame: hexes no longer marked are dropped, and the rest age
        // by timeDelta. Newly marked hexes are not added here.
        foreach (KeyValuePair<Hex, float> weight in HexWeights)
        {
            if (session.markedHexes.Contains(weight.Key))
            {
                hexWeights[weight.Key] = weight.Value + timeDelta;
            }
        }
        HexWeights = hexWeights;

        List<Hex> markedHexes = new List<Hex>();
        // Units whose animation state has an Occupant get a marker on their hex as well as the
        // session's marked hexes.
        foreach (Hex marked in session.markedHexes)
        {
            markedHexes.Add(marked);
        }
        foreach (Unit occupied in session.GetUnits())
        {
            if (GetOrCreateAnimationState(occupied).Occupant.HasValue())
            {
                markedHexes.Add(occupied.Location);
            }
        }

        using (SpriteBatch.SaveState())
        {
            // Markers are drawn with the marker shader and the rules' MarkTexture in texture slot
            // 3.
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MarkerShader);
            SpriteBatch.SetTextureSlot(3, GetRules().MarkTexture);
            foreach (Hex marked in markedHexes)
            {
                Texture[] animationFrames = GameAccessors.GetSpriteSheets().Effects.Markers.Pulse.Frames;
                Maybe<float> markWeight = MaybeExtensions.GetMaybe(HexWeights, marked);
                // Hexes without a weight use 100 seconds, which clamps to the last frame of the
                // pulse. A weight of 0.25 at 12 frames per second shows frame 3.
                int animationFrame = Utility.Clamp((int)(markWeight.GetValueOrDefault(100f) * GameConstants.AnimationFrameRate), 0, animationFrames.Length - 1);
                SpriteBatch.DrawTextureAt(animationFrames[animationFrame], HexToScreen(marked) + new Vector2(-512f, -512f) + animationFrames[animationFrame].DrawingOrigin);
            }
        }

        // The low-layer sprites are drawn with the thumbnail grid's texture inside a named debug
        // group.
        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604531219));
        DrawSortedSprites(sortableSprites.Where(DelegateCache.Instance.IsLowLayer), (Maybe<Color>)MaybeHelper.None, ThumbnailGrid.TakeTarget(true).Texture);
        RenderBridge.PopDebugGroup();

        // Ambient flyovers
        if (GetRules().AmbientEffect == default && !GetRules().WeatherOverride.HasValue())
        {
            // Ambient flyovers run only when the rules have no ambient effect and no weather
            // override. PendingDelay counts the seconds of a running flyover and is None while
            // waiting.
            if (PendingDelay.HasValue())
            {
                Texture[] frames = null;
                switch (Phase)
                {
                    case 0:
                        frames = GameAccessors.GetSpriteSheets().Terrain.Flyovers.A;
                        break;
                    case 1:
                        frames = GameAccessors.GetSpriteSheets().Terrain.Flyovers.B;
                        break;
                    case 2:
                        frames = GameAccessors.GetSpriteSheets().Terrain.Flyovers.C;
                        break;
                }

                // Frames advance at 30 per second through a loop of frames.Length / 30 seconds,
                // capped at the last frame.
                int frameIndex = Math.Min((int)(frames.Length * Time.GetLoopingCounter(SimTime.FromSeconds(frames.Length / 30f))), frames.Length - 1);
                // Phases 0 and 1 start at (700, 250 + Round) and move 609 px along X and 115 px
                // along Y per second; after 2 s that is (1918, 480 + Round). Phase 2 starts at
                // (667 + Round, −308) and moves 333 and 308 px per second. Round shifts the route.
                Vector2 flyoverPosition = Phase != 2
                    ? new Vector2(700f + 609f * PendingDelay.GetValue(), 250 + Round + 115f * PendingDelay.GetValue())
                    : new Vector2(1000 + Round + 333f * PendingDelay.GetValue() - 333f, 308f * PendingDelay.GetValue() - 308f);
                SpriteBatch.DrawTextureAt(frames[frameIndex], flyoverPosition);
                // A flyover ends after 10 seconds.
                PendingDelay = PendingDelay.GetValue() + timeDelta;
                if (PendingDelay.GetValue() > 10f)
                {
                    PendingDelay = MaybeHelper.None;
                }
            }
            else
            {
                // The cooldown lives on GameLogic.Instance and so carries across screens. When it
                // runs out, a random phase and offset are picked and the next cooldown is drawn
                // between 1800 and 3600 seconds.
                GameLogic.Instance.AmbientCooldown -= timeDelta;
                if (GameLogic.Instance.AmbientCooldown < 0f)
                {
                    Phase = GameEnvironment.CurrentSession.NextInt(0, 3);
                    Round = GameEnvironment.CurrentSession.NextInt(0, 1000);
                    PendingDelay = 0f;
                    GameLogic.Instance.AmbientCooldown = GameEnvironment.CurrentSession.NextFloat(1800f, 3600f);
                }
            }
        }

        DrawSelectionEffects();

        // Flash the map on the music's beats
        if (GetRules().BeatFlash)
        {
            // Beat flashes follow the music's loop position. A position lower than the last
            // frame's means the loop restarted, so Step returns to the first time in ZoomSteps.
            float playback = GameLogic.Instance.Music.GetLoopPosition();
            if (playback < ZoomLevel)
            {
                Step = 0;
            }
            ZoomLevel = playback;
            // Passing the next time in ZoomSteps starts a flash (PendingScale = 0) and advances
            // Step by one, so at most one step is consumed per frame.
            if (Step < ZoomSteps.Length && playback > ZoomSteps[Step])
            {
                PendingScale = 0f;
                Step = Step + 1;
            }

            if (PendingScale.HasValue())
            {
                // The flash alpha falls from 0.8 at the start to 0 after 0.2 s, for example 0.4 at
                // 0.1 s. The MapGrid texture is drawn over the screen with that alpha, and the
                // flash ends once the remapped alpha equals 0.
                float flashAlpha = Utility.Remap(PendingScale.GetValue(), 0f, 0.2f, 0.8f, 0f);
                SpriteBatch.DrawTextureRect(MapGrid.TakeTarget(true).Texture, Color.White.WithAlpha(flashAlpha), Vector2.Zero, InputHelper.ScreenSize.ToVector2());
                if (flashAlpha == 0f)
                {
                    PendingScale = MaybeHelper.None;
                }
                else
                {
                    PendingScale = PendingScale.GetValue() + timeDelta;
                }
            }
        }

        using (SpriteBatch.SaveState())
        {
            // The mask grid is drawn to the screen through the composite shader, with the rules'
            // light texture, noise and clouds in slots 1–3.
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().CompositeShader);
            SpriteBatch.SetTextureSlot(1, GetRules().LightTexture);
            SpriteBatch.SetTextureSlot(2, GameAccessors.GetSpriteSheets().Terrain.Noise);
            SpriteBatch.SetTextureSlot(3, GameAccessors.GetSpriteSheets().Terrain.Clouds);
            SpriteBatch.DrawTextureAt(MinimapGrid.TakeTarget(true).Texture, Vector2.Zero);
        }

        // Fog border
        if (showFog)
        {
            // The fog border is drawn through the masked shader reading the mask grid in slot 1.
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
                SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
                SpriteBatch.SetTexCoord(new Vector2(0.3f, 0f));
                SpriteBatch.DisableEvenCoordinateRounding();
                Color borderColor = Color.White;
                foreach (Hex hex in GameConstants.FallbackBounds)
                {
                    // Only hexes in the player's hex set that are not highlighted get edges, and
                    // only toward neighbours that are neither in the hex set nor highlighted.
                    if (handlers.HexSet.Contains(hex) && !visibleHexes.Contains(hex))
                    {
                        Vector2 center = HexToScreen(hex);
                        foreach (Hex offset in Hex.AdjacentOffsets)
                        {
                            if (!handlers.HexSet.Contains(hex + offset) && !visibleHexes.Contains(hex + offset))
                            {
                                // Q × 3 + R gives each axial neighbour offset its own key: (−1,0)
                                // → −3, (−1,1) → −2, (0,−1) → −1, (0,1) → 1, (1,−1) → 2, (1,0) →
                                // 3. The ±3 keys take the side piece; the other four take the
                                // corner piece, mirrored on X for −1 and 1.
                                switch (offset.Q * 3 + offset.R)
                                {
                                    case -3:
                                        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.FogEdgeSide, borderColor, center + new Vector2(-82f, -50f));
                                        break;
                                    case -2:
                                        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.FogEdgeCorner, borderColor, center + new Vector2(-80f, 27f));
                                        break;
                                    case -1:
                                        SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().Interface.Board.FogEdgeCorner, borderColor, center + new Vector2(-80f, -88f), QuarterRotations.None, Mirror.X);
                                        break;
                                    case 1:
                                        SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().Interface.Board.FogEdgeCorner, borderColor, center + new Vector2(-12f, 27f), QuarterRotations.None, Mirror.X);
                                        break;
                                    case 2:
                                        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.FogEdgeCorner, borderColor, center + new Vector2(-12f, -88f));
                                        break;
                                    case 3:
                                        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.FogEdgeSide, borderColor, center + new Vector2(54f, -50f));
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Border around the highlighted area
        if (visibleHexes.Count() > 0)
        {
            // The reach border draws an edge on each side of a highlighted hex whose neighbour is
            // not highlighted, using the same key scheme as the fog border.
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
                SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
                SpriteBatch.SetTexCoord(new Vector2(0.3f, 0f));
                SpriteBatch.DisableEvenCoordinateRounding();
                Color edgeColor = Color.White.WithAlpha(0.85f);
                foreach (Hex hex in visibleHexes)
                {
                    Vector2 center = HexToScreen(hex);
                    foreach (Hex offset in Hex.AdjacentOffsets)
                    {
                        if (!visibleHexes.Contains(hex + offset))
                        {
                            switch (offset.Q * 3 + offset.R)
                            {
                                case -3:
                                    SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.ReachEdgeSide, edgeColor, center + new Vector2(-82f, -50f));
                                    break;
                                case -2:
                                    SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.ReachEdgeCorner, edgeColor, center + new Vector2(-80f, 27f));
                                    break;
                                case -1:
                                    SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().Interface.Board.ReachEdgeCorner, edgeColor, center + new Vector2(-80f, -88f), QuarterRotations.None, Mirror.X);
                                    break;
                                case 1:
                                    SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().Interface.Board.ReachEdgeCorner, edgeColor, center + new Vector2(-12f, 27f), QuarterRotations.None, Mirror.X);
                                    break;
                                case 2:
                                    SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.ReachEdgeCorner, edgeColor, center + new Vector2(-12f, -88f));
                                    break;
                                case 3:
                                    SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.ReachEdgeSide, edgeColor, center + new Vector2(54f, -50f));
                                    break;
                            }
                        }
                    }
                }
            }
        }

        // Control points
        using (SpriteBatch.SaveState())
        {
            // Control point icons use the masked shader with their own texture coordinate.
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
            SpriteBatch.SetTexCoord(new Vector2(0.23f, 0f));

            if (PendingCapture.HasValue())
            {
                PointCaptureAnimationState capture = PendingCapture.GetValue();
                // The capture animation's elapsed time advances. When it reaches the duration, the
                // gained or lost sound plays, depending on whether the capturing team is the
                // player's, and the animation is cleared.
                capture.Elapsed = capture.Elapsed + timeDelta;
                if (PendingCapture.GetValue().Elapsed >= PendingCapture.GetValue().Duration)
                {
                    Sound currentTeamSound = PendingCapture.GetValue().CapturingTeam != PlayerTeam ? GameAccessors.GetSoundBank().Effects.Interface.CaptureLost : GameAccessors.GetSoundBank().Effects.Interface.CaptureGained;
                    Audio.PlayOnce(currentTeamSound);
                    PendingCapture = MaybeHelper.None;
                }
            }

            Session capAnimationParticipant = PendingCapture.Map<Session>(DelegateCache.Instance.GetActiveSession).GetValueOrDefault(session);
            // Capturable points come from the capture session while it animates, otherwise from
            // the current session.
            ControlPoint[] capturablePoints = capAnimationParticipant.GetCapturableControlPoints(PlayerTeam);
            foreach (ControlPoint controlPoint in capAnimationParticipant.controlPoints)
            {
                CapturePointContext pointContext = new CapturePointContext();
                pointContext.controlPoint = controlPoint;

                Texture icon, selectedIcon, capturableIcon;
                // The icon set follows ownership: the player's team, another team, or no owner.
                if (pointContext.controlPoint.Owner.HasValue())
                {
                    if (pointContext.controlPoint.Owner.GetValue() == PlayerTeam)
                    {
                        icon = GameAccessors.GetSpriteSheets().Interface.Board.Points.Friendly;
                        selectedIcon = GameAccessors.GetSpriteSheets().Interface.Board.Points.FriendlySelected;
                        capturableIcon = GameAccessors.GetSpriteSheets().Interface.Board.Points.FriendlyCapturable;
                    }
                    else
                    {
                        icon = GameAccessors.GetSpriteSheets().Interface.Board.Points.Enemy;
                        selectedIcon = GameAccessors.GetSpriteSheets().Interface.Board.Points.EnemySelected;
                        capturableIcon = GameAccessors.GetSpriteSheets().Interface.Board.Points.EnemyCapturable;
                    }
                }
                else
                {
                    icon = GameAccessors.GetSpriteSheets().Interface.Board.Points.Neutral;
                    selectedIcon = GameAccessors.GetSpriteSheets().Interface.Board.Points.NeutralSelected;
                    capturableIcon = GameAccessors.GetSpriteSheets().Interface.Board.Points.NeutralCapturable;
                }

                // Icons fade with the hex at offset (0, −1). The selected variant is used when the
                // selected unit stands on the point in UsingAbility mode.
                float fade = GetHexFadeFactor(pointContext.controlPoint.Position + new Hex(0, -1), 0);
                bool selectedUnitOnPoint = GetView().GetScreen() == InputMode.UsingAbility && session.FindUnit(GetView().GetUnitId()).Map<bool>(pointContext.MatchesControlUnit).GetValueOrDefault(false);
                SpriteBatch.DrawTexture(!selectedUnitOnPoint ? icon : selectedIcon, Color.White.WithAlpha(fade), HexToScreen(pointContext.controlPoint.Position) + new Vector2(-84f, -92f));
                // Points the player can capture get an extra centred icon.
                if (capturablePoints.Any(pointContext.MatchesControlPoint))
                {
                    SpriteBatch.DrawTexture(capturableIcon, Color.White.WithAlpha(fade), HexToScreen(pointContext.controlPoint.Position) - capturableIcon.Size / 2);
                }
            }
        }

        // Movement path
        if (movementPath.HasValue() && movementPath.GetValue().Length > 2 && !showRulerTarget)
        {
            // Paths of two hexes or fewer are not drawn. Longer ones are drawn only while the
            // ruler key is released.
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
                SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
                SpriteBatch.SetTexCoord(new Vector2(0.3f, 0f));
                SpriteBatch.DisableEvenCoordinateRounding();
                Hex[] path = movementPath.GetValue();
                for (int index = 0; index < path.Length - 1; index++)
                {
                    Vector2 from = HexToScreen(path[index]);
                    Vector2 to = HexToScreen(path[index + 1]);
                    if (index == 0)
                    {
                        // The first segment starts halfway between the first two hexes, and the
                        // last segment ends halfway into the last hex. For hexes A, B, C the line
                        // runs from mid(A,B) to B and from B to mid(B,C).
                        from = (from + to) / 2;
                    }
                    else if (index == path.Length - 2)
                    {
                        to = (from + to) / 2;
                    }
                    SpriteBatch.DrawStretchedLine(from, to, GameAccessors.GetSpriteSheets().Interface.Board.PathLine, Color.White);
                }
            }
        }

        // Selected unit marker
        if (GetView().GetScreen() == InputMode.UsingAbility)
        {
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
                SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
                SpriteBatch.SetTexCoord(new Vector2(0.3f, 0f));
                if (handlers.Session.FindUnit(GetView().GetUnitId()).TryGetValue(out Unit selectedUnit))
                {
                    // The marker is the moving variant whenever any hex is highlighted, the
                    // hovered variant when SelectedUnit names this unit, and the plain one
                    // otherwise.
                    bool isHovered = SelectedUnit.HasValue() && SelectedUnit.GetValue() == selectedUnit.Id;
                    Texture selectionMarker;
                    if (visibleHexes.Count() > 0)
                    {
                        selectionMarker = GameAccessors.GetSpriteSheets().Interface.Board.SelectionMoving;
                    }
                    else if (isHovered)
                    {
                        selectionMarker = GameAccessors.GetSpriteSheets().Interface.Board.SelectionHovered;
                    }
                    else
                    {
                        selectionMarker = GameAccessors.GetSpriteSheets().Interface.Board.Selection;
                    }
                    SpriteBatch.DrawTextureAt(selectionMarker, HexToScreen(selectedUnit.Location) + new Vector2(-84f, -92f));
                }
            }
        }

        // Ghosts outside the player's hex set are drawn now, after the fog composite, with no
        // tint.
        DrawSortedSprites(hiddenSprites, (Maybe<Color>)MaybeHelper.None, GameAccessors.GetSpriteSheets().Pixel);

        // Hex overlay icons
        using (SpriteBatch.SaveState())
        {
            // Icons are centred on GetUnitDrawPosition. SupportSource shares the SourceIcon used
            // for friendly attackers.
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
            SpriteBatch.SetTexCoord(new Vector2(0.125f, 0f));
            foreach (KeyValuePair<Hex, HexOverlayKind> entry in handlers.HexValues)
            {
                Maybe<Texture> overlayIcon = MaybeHelper.None;
                switch (entry.Value)
                {
                    case HexOverlayKind.FriendlyAttacker:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.SourceIcon;
                        break;
                    case HexOverlayKind.EnemyAttacker:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.EnemySourceIcon;
                        break;
                    case HexOverlayKind.FriendlyTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.TargetIcon;
                        break;
                    case HexOverlayKind.EnemyTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.EnemyTargetIcon;
                        break;
                    case HexOverlayKind.AbilitySource:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.AbilitySourceIcon;
                        break;
                    case HexOverlayKind.OutOfRangeTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.OutOfRangeIcon;
                        break;
                    case HexOverlayKind.InvalidTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.InvalidIcon;
                        break;
                    case HexOverlayKind.ValidTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.ValidIcon;
                        break;
                    case HexOverlayKind.SupportSource:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.SourceIcon;
                        break;
                    case HexOverlayKind.InvalidSupportTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.InvalidSupportIcon;
                        break;
                    case HexOverlayKind.ValidSupportTarget:
                        overlayIcon = GameAccessors.GetSpriteSheets().Interface.Board.ValidSupportIcon;
                        break;
                }

                if (overlayIcon.HasValue())
                {
                    Vector2 iconCenter = GetUnitDrawPosition(entry.Key, movementUnitAnimations);
                    SpriteBatch.DrawTextureAt(overlayIcon.GetValue(), iconCenter - overlayIcon.GetValue().Size / 2);
                }
            }
        }

        // Ability labels above units
        foreach (UnitPlacement orderClock in orderClocks)
        {
            // Each label gets a background, a fill 147 px wide at 15% alpha, and the description
            // centred at (82, 58) over a fill sized from its measured bounds.
            Color textColor = Color.FromHex(8716020);
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.Board.Label.Background, orderClock.Position);
            SpriteBatch.DrawNinePatch(GameAccessors.GetSpriteSheets().Interface.Board.Label.Fill, Color.White.WithAlpha(0.15f), orderClock.Position + new Vector2(9f, 10f), new Vector2(147f, GameAccessors.GetSpriteSheets().Interface.Board.Label.Fill.GetHeight()));
            TextDrawingOptions title = SpriteBatch.CreateTextOptionsAt(orderClock.Ability.Description, orderClock.Position + new Vector2(82f, 58f), GameAccessors.GetFontSet().Small, textColor).AlignedCenter();
            SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.Board.Label.Fill, Color.White.WithAlpha(0.25f), title.Measure().Expanded(14f, 10f, 12f, 8f));
            title.Draw();

            Maybe<string> summary = MaybeHelper.None;
            // Reaction, support and skippable abilities show one fixed string and silent ones
            // another. If the label's two outcomes have the same shape, one description stands for
            // both.
            if (orderClock.Ability.IsReaction || orderClock.Ability.IsSupport || orderClock.Ability.IsSkippable)
            {
                summary = ResourceStrings.DecodeString(604546686);
            }
            else if (orderClock.Ability.IsSilent)
            {
                summary = ResourceStrings.DecodeString(604531317);
            }
            else if (HexShapeExtensions.SameShape(orderClock.From, orderClock.To))
            {
                summary = HexShapeExtensions.Describe(orderClock.From);
            }

            if (summary.HasValue())
            {
                SpriteBatch.CreateTextOptionsAt(summary.GetValue(), orderClock.Position + new Vector2(82f, 21f), GameAccessors.GetFontSet().Small, textColor).AlignedCenter().Draw();
            }
            else
            {
                // Otherwise the row reads source, arrow, target: the source at half alpha, a 25 px
                // arrow slot, and 3 px of padding after each text when either text is a single
                // character.
                string fromDescription = HexShapeExtensions.Describe(orderClock.From);
                string toDescription = HexShapeExtensions.Describe(orderClock.To);
                TextDrawingOptions fromText = SpriteBatch.CreateTextOptionsAt(fromDescription, Vector2.Zero, GameAccessors.GetFontSet().Small, textColor.WithAlpha(0.5f));
                TextDrawingOptions toText = SpriteBatch.CreateTextOptionsAt(toDescription, Vector2.Zero, GameAccessors.GetFontSet().Small, textColor);
                float renderingSize = 25f;
                int width = fromDescription.Length != 1 && toDescription.Length != 1 ? 0 : 3;
                // The total width centres the row on x + 84. Texts 30 and 40 px wide with no
                // padding give 95 px, so drawing starts at x + 36.5 and the arrow sits at x +
                // 68.5.
                float totalWidth = fromText.Measure().Width + toText.Measure().Width + renderingSize + width * 2;

                using (SpriteBatch.SaveState())
                {
                    SpriteBatch.DisableEvenCoordinateRounding();
                    Vector2 cursor = orderClock.Position + new Vector2(84f - totalWidth / 2f, 21f);
                    cursor.X += fromText.WithPosition(cursor).DrawAndMeasure().Width + width;
                    SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.Label.Arrow, textColor, cursor + new Vector2(2f, 0f));
                    cursor.X += renderingSize + width;
                    toText.WithPosition(cursor).Draw();
                }
            }
        }

        // Draw attack arrows
        using (SpriteBatch.SaveState())
        {
            // Attack arrows use the masked shader, and their endpoints come from
            // GetUnitDrawPosition with the ghost list.
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(1, MinimapGrid.TakeTarget(true).Texture);
            SpriteBatch.SetTexCoord(new Vector2(0.175f, 0f));
            SpriteBatch.DisableEvenCoordinateRounding();

            foreach (AttackPreview attackPreview in attackPreviews)
            {
                Vector2 fromPixel = GetUnitDrawPosition(attackPreview.Attacker, movementUnitAnimations);
                Vector2 toPixel = GetUnitDrawPosition(attackPreview.Target, movementUnitAnimations);

                // Surprise previews are drawn as an arc of textured quads between sampled points.
                if (attackPreview.IsSurprise)
                {
                    Texture middleGraphics = attackPreview.AttackerIcon;
                    // The arc height grows with pixel distance, from 150 at 100 px to 500 at 2000
                    // px. The point count grows from 20 at 100 px to 40 at 1000 px.
                    float arrowDistance = Utility.Remap(Vector2.Distance(fromPixel, toPixel), 100f, 2000f, 150f, 500f);
                    Vector2[] hillPoints = new Vector2[(int)Utility.Remap(Vector2.Distance(fromPixel, toPixel), 100f, 1000f, 20f, 40f)];
                    for (int i = 0; i < hillPoints.Length; i++)
                    {
                        float percent = (float)i / (hillPoints.Length - 1);
                        hillPoints[i] = Utility.Lerp(fromPixel, toPixel, percent);
                        // Each point is lifted by arrowDistance × (1 − (2p − 1)²), which is zero
                        // at both ends and full height in the middle; at p = 0.25 the factor is
                        // 0.75.
                        hillPoints[i].Y += arrowDistance * (float)(1 - Math.Pow(percent * 2 - 1, 2));
                    }

                    for (int index = 0; index < hillPoints.Length - 1; index++)
                    {
                        Vector2 from = hillPoints[index];
                        Vector2 to = hillPoints[index + 1];

                        // The last section stops short of an ability target marker
                        if (index == hillPoints.Length - 2 && handlers.HexValues.TryGetValue(attackPreview.Target, out HexOverlayKind targetKind)
                            && (targetKind == HexOverlayKind.ValidTarget || targetKind == HexOverlayKind.InvalidTarget || targetKind == HexOverlayKind.ValidSupportTarget || targetKind == HexOverlayKind.InvalidSupportTarget))
                        {
                            // Stopping short applies only when the last section runs within about
                            // 16° of an axis (a dot product above 0.96). A section shorter than 46
                            // px is skipped; otherwise it is shortened by 46 px.
                            Vector2 normForward = (to - from).Normalized();
                            if (Math.Max(Math.Max(Vector2.Dot(normForward, new Vector2(1f, 0f)), Vector2.Dot(normForward, new Vector2(-1f, 0f))), Math.Max(Vector2.Dot(normForward, new Vector2(0f, 1f)), Vector2.Dot(normForward, new Vector2(0f, -1f)))) > 0.96)
                            {
                                float lengthForward = (to - from).Length();
                                if (lengthForward < 46f)
                                {
                                    continue;
                                }

                                to = from + normForward * (lengthForward - 46f);
                            }
                        }

                        Vector3 back = new Vector3(0f, 0f, 1f);
                        Vector2 dirBetween = to - from;
                        float dirBetweenLength = dirBetween.Length();
                        // The cross product with (0,0,1) gives a perpendicular as long as the
                        // section. Scaling it by half the texture height over that length makes
                        // "up" exactly half the texture height, so each quad is as thick as the
                        // texture.
                        float halfTileThickness = 0.5f * (middleGraphics.GetHeight() / dirBetweenLength);
                        Vector3 dirCross = Vector3.Cross(dirBetween.ToVector3(0f), back);
                        Vector2 up = halfTileThickness * dirCross.XY;
                        Vector2 texCoordScalar = GameLogic.Instance.RenderBatch.Config.TexCoord1;
                        PixelColor blend2 = Color.White.WithPremultipliedAlpha().Packed();
                        Vector2 leftTop = from - up;
                        Vector2 leftBottom = from + up;
                        Vector2 rightTop = to - up;
                        Vector2 rightBottom = to + up;
                        // Each section is pushed as a quad with texture V running across the
                        // thickness and U from the start of the section to its end.
                        SpriteBatch.PushQuad(middleGraphics,
                            new MeshVertex(leftBottom.ToVector3(0f), Vector3.Zero, new Vector2(0f, 0f), texCoordScalar, blend2),
                            new MeshVertex(leftTop.ToVector3(0f), Vector3.Zero, new Vector2(0f, 1f), texCoordScalar, blend2),
                            new MeshVertex(rightTop.ToVector3(0f), Vector3.Zero, new Vector2(1f, 1f), texCoordScalar, blend2),
                            new MeshVertex(rightBottom.ToVector3(0f), Vector3.Zero, new Vector2(1f, 0f), texCoordScalar, blend2));
                    }
                }
                else
                {
                    Vector2 dirNormal = (toPixel - fromPixel).Normalized();

                    // Stop short of an ability target marker
                    if (handlers.HexValues.TryGetValue(attackPreview.Target, out HexOverlayKind targetKind)
                        && (targetKind == HexOverlayKind.ValidTarget || targetKind == HexOverlayKind.InvalidTarget || targetKind == HexOverlayKind.ValidSupportTarget || targetKind == HexOverlayKind.InvalidSupportTarget))
                    {
                        // Straight arrows toward a valid or invalid target marker are shortened by
                        // 46 px when they run close to an axis.
                        if (Math.Max(Math.Max(Vector2.Dot(dirNormal, new Vector2(1f, 0f)), Vector2.Dot(dirNormal, new Vector2(-1f, 0f))), Math.Max(Vector2.Dot(dirNormal, new Vector2(0f, 1f)), Vector2.Dot(dirNormal, new Vector2(0f, -1f)))) > 0.96)
                        {
                            toPixel -= dirNormal * 46;
                        }
                    }

                    // The arrow splits at Chance: AttackerIcon runs from the attacker to the split
                    // and TargetIcon from there on. A Chance of 1 leaves the second part empty.
                    Vector2 unitCenter = Utility.Lerp(fromPixel, toPixel, attackPreview.Chance);
                    if (attackPreview.IsFlanked)
                    {
                        // IsFlanked previews are shifted sideways by a quarter turn of their
                        // direction, 4 px or 3 px depending on IsBelowTimeLimit.
                        Vector2 dirNormalRotated = dirNormal.Rotated(-(float)Math.PI / 2);
                        Vector2 aloft = dirNormalRotated * (IsBelowTimeLimit() ? 4 : 3);
                        fromPixel += aloft;
                        unitCenter += aloft;
                        toPixel += aloft;
                    }

                    SpriteBatch.DrawStretchedLine(fromPixel, unitCenter, attackPreview.AttackerIcon, Color.White);
                    SpriteBatch.DrawStretchedLine(unitCenter, toPixel, attackPreview.TargetIcon, Color.White);
                }
            }
        }

        // This is the visible pass of the hex labels.
        DrawHexLabels(displayOrbs, showRulerTarget, false);

        // Ability tooltip on the hovered unit
        if (GetView().GetScreen() != InputMode.UsingAbility)
        {
            // The hover tooltip state survives only while in UsingAbility mode.
            SelectedUnit = MaybeHelper.None;
        }

        if (SelectedUnit.HasValue())
        {
            foreach (Unit hoveredUnit in handlers.Session.FindUnit(SelectedUnit.GetValue()))
            {
                Vector2 center = HexToScreen(hoveredUnit.Location);
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.Board.AbilityTooltip, center + new Vector2(-84f, -92f));
                // The fill bar is 138 px × HoverTime wide, clipped from the fill texture. The text
                // is the upper-cased description of ability HoverCount.
                Bounds2 fillBounds = Bounds2.WithSize(center + new Vector2(-69f, -18f), new Vector2(138f * HoverTime, 38f));
                SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.Board.AbilityTooltipFill, Color.White, center + new Vector2(-84f, -92f), fillBounds);
                SpriteBatch.CreateTextOptionsAt(UnitTypes.GetDefinition(hoveredUnit.Type).Abilities[HoverCount].Description.ToUpper(), center + new Vector2(0f, -10f), GameAccessors.GetFontSet().Small, Color.FromHex(8716020)).AlignedCenter().Draw();
            }
        }

        // Health bar sprites are drawn after the board layers, arrows and labels.
        DrawSortedSprites(sortableSprites.Where(DelegateCache.Instance.IsHealthbarLayer), (Maybe<Color>)MaybeHelper.None, GameAccessors.GetSpriteSheets().Pixel);

        // Warnings on hidden enemy captures
        foreach (TeamPlacement captureEvent in CaptureEvents)
        {
            // Captures made by other teams on hexes outside the player's hex set get a warning,
            // faded by the hex at offset (0, −1).
            if (captureEvent.Owner != PlayerTeam && !handlers.HexSet.Contains(captureEvent.Cell))
            {
                float fade = GetHexFadeFactor(captureEvent.Cell + new Hex(0, -1), 1);
                SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.CaptureWarning, Color.White.WithAlpha(fade), HexToScreen(captureEvent.Cell) + new Vector2(-74f, -84f));
            }
        }

        // Warnings on hidden enemy radars
        foreach (Unit radar in session.GetUnits())
        {
            // Radar units of other teams outside the player's hex set get a warning in the same
            // way.
            if (radar.Type == UnitType.Enemy_AirDefense_Radar && radar.Owner != PlayerTeam && !handlers.HexSet.Contains(radar.Location))
            {
                float fade = GetHexFadeFactor(radar.Location + new Hex(0, -1), 1);
                SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.Board.RadarWarning, Color.White.WithAlpha(fade), HexToScreen(radar.Location) + new Vector2(-80f, -90f));
            }
        }

        // Ruler
        Key rulerKey = GetHotkeyKey(LogicalHotkey.Ruler);
        // The ruler anchors on the hovered hex on the frame its key goes down over a map hex with
        // no anchor yet. It is released as soon as the key is up.
        bool hoverOnMap = highlightedHex.HasValue() && session.CurrentMission().GetMap().GetAllHexes().Contains(highlightedHex.GetValue());
        bool rulerStarted = InputHelper.IsKeyPressed(rulerKey) && !HoverHex.HasValue();
        if (rulerStarted && hoverOnMap)
        {
            HoverHex = highlightedHex.GetValue();
        }
        else if (HoverHex.HasValue() && !InputHelper.IsKeyDown(rulerKey))
        {
            HoverHex = MaybeHelper.None;
        }

        if (HoverHex.HasValue())
        {
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.DisableEvenCoordinateRounding();
                Hex rulerStart = HoverHex.GetValue();
                // The end follows the cursor while it is over the map and otherwise collapses onto
                // the start.
                Hex rulerEnd = !hoverOnMap ? HoverHex.GetValue() : highlightedHex.GetValue();
                int distance = Hex.Distance(rulerStart, rulerEnd);
                // The clear fraction is the map's clear distance over the hex distance, clamped to
                // 0..1. A missing clear distance becomes int.MaxValue, which gives 1.
                float clearFraction = Utility.Clamp01((float)handlers.Session.CurrentMission().GetMap().GetClearDistance(rulerStart, rulerEnd).GetValueOrDefault(int.MaxValue) / distance);
                Vector2 startPixel = HexToScreen(rulerStart);
                Vector2 endPixel = HexToScreen(rulerEnd);
                // The label box around the end is 36 px wide on each side, or 44 px for distances
                // of 10 and above, which print two or more digits.
                Bounds2 labelBounds = Bounds2.WithSize(endPixel, Vector2.Zero).Expanded(distance < 10 ? 36f : 44f, 36f);

                if (rulerStart != rulerEnd)
                {
                    // Find where the line meets the label
                    Bounds2 innerBounds = labelBounds.Expanded(-14f, -14f);
                    // A ten-step bisection finds where the line from the start enters the label
                    // box shrunk by 14 px. Each step halves the interval, so the error is at most
                    // 1/1024 of the line length. The end is the box centre, so high always stays
                    // inside.
                    Vector2 low = startPixel;
                    Vector2 high = endPixel;
                    Vector2 edge = Vector2.Zero;
                    for (int step = 0; step < 10; step++)
                    {
                        edge = (low + high) / 2;
                        if (innerBounds.Contains(edge))
                        {
                            high = edge;
                        }
                        else
                        {
                            low = edge;
                        }
                    }

                    // The clear part is drawn as a path line and the rest as a blocked arrow. With
                    // distance 5 and clear distance 3, the split sits at 60% of the drawn line.
                    Vector2 split = Utility.Lerp(startPixel, edge, clearFraction);
                    SpriteBatch.DrawStretchedLine(startPixel, split, GameAccessors.GetSpriteSheets().Interface.Board.PathLine, Color.White);
                    SpriteBatch.DrawStretchedLine(split, edge, GameAccessors.GetSpriteSheets().Interface.Board.BlockedArrow, Color.White);
                    SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.Board.RulerStart, startPixel - GameAccessors.GetSpriteSheets().Interface.Board.RulerStart.Size / 2);
                }

                SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.Board.RulerLabel, Color.White, labelBounds);
                SpriteBatch.CreateTextOptionsAt(distance.ToString(), labelBounds.Center + new Vector2(0f, -11f), GameAccessors.GetFontSet().Small, Color.FromHex(8584692).WithAlpha(1f)).AlignedCenter().Draw();

                Maybe<Unit> startUnit = session.FindUnitAt(rulerStart);
                Maybe<Unit> endUnit = session.FindUnitAt(rulerEnd);
                // In the ruler tutorial mission, measuring between units of different owners picks
                // the start unit if it is Orange, otherwise the end unit. ActiveUnits makes each
                // unit trigger the alert sound only once.
                if (session.CurrentMission().MissionId == MissionID.T_RulerTool && startUnit.HasValue() && endUnit.HasValue() && startUnit.GetValue().Owner != endUnit.GetValue().Owner)
                {
                    Unit measured = startUnit.GetValue().Owner != Team.Orange ? endUnit.GetValue() : startUnit.GetValue();
                    if (!ActiveUnits.Contains(measured.Id))
                    {
                        ActiveUnits.Add(measured.Id);
                        Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.RulerAlert);
                    }
                }
            }
        }

        // Tutorial notes
        if (session.CurrentMission().IsTutorial)
        {
            // The tutorial objective is checked each frame until a winner is set.
            if (!SelectedTeam.HasValue() && session.CurrentMission().Objective.IsCompleteTutorial())
            {
                MissionObjective.CompleteTutorialFields tutorial = session.CurrentMission().Objective.AsCompleteTutorial();
                SelectedTeam = tutorial.Check(this, session);
            }

            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.Tutorial.Header, new Vector2(InputHelper.ScreenWidth - GameAccessors.GetSpriteSheets().Interface.Tutorial.Header.GetWidth(), 0f));
            bool highContrast = GameLogic.Instance.Settings.ShowSubtitles.Value();
            // The text and outline colours switch with the ShowSubtitles setting.
            Color textColor = Color.FromHex(!highContrast ? 4711060 : 4694498);
            Color outlineColor = Color.FromHex(!highContrast ? 58225 : 34019).WithAlpha(0.2f);
            // The notes are a format string that receives the ruler key's name from
            // SDL_GetKeyName.
            string notes = string.Format(session.CurrentMission().Notes, SDL2.SDL.SDL_GetKeyName((SDL2.SDL.SDL_Keycode)GetHotkeyKey(LogicalHotkey.Ruler)));
            string[] lines = notes.Split('\n');

            // First pass draws the backdrops, second pass the text
            for (int pass = 0; pass < 2; pass++)
            {
                // Two passes draw every backdrop before any text, so a later line's backdrop never
                // covers earlier text. Each line moves the cursor by −44 in Y, and each blank line
                // by −10.
                Vector2 cursor = new Vector2(1648f, 756f);
                foreach (string rawLine in lines)
                {
                    string line = rawLine.Trim();
                    if (line.Length == 0)
                    {
                        cursor.Y -= 10f;
                    }
                    else
                    {
                        TextDrawingOptions text = SpriteBatch.CreateTextOptionsAt(line, cursor, GameAccessors.GetFontSet().Body, Color.White);
                        if (pass == 0)
                        {
                            SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.Tutorial.Backdrop, Color.White.WithAlpha(0.75f), text.Measure().Expanded(90f, 90f, 48f, 42f));
                        }
                        else
                        {
                            // Each line is outlined by four copies offset 1 px before the text
                            // itself is drawn.
                            text.WithPosition(cursor + new Vector2(-1f, 0f)).WithColor(outlineColor).Draw();
                            text.WithPosition(cursor + new Vector2(1f, 0f)).WithColor(outlineColor).Draw();
                            text.WithPosition(cursor + new Vector2(0f, -1f)).WithColor(outlineColor).Draw();
                            text.WithPosition(cursor + new Vector2(0f, 1f)).WithColor(outlineColor).Draw();
                            text.WithPosition(cursor).WithColor(textColor).Draw();
                        }

                        // When a line contains the key marker string, a key icon is drawn 8 px
                        // after the text up to and including the marker's first character.
                        int keyIndex = line.IndexOf(ResourceStrings.DecodeString(604531310));
                        if (keyIndex >= 0)
                        {
                            Vector2 keyIconPosition = SpriteBatch.CreateTextOptionsAt(line.Substring(0, keyIndex + 1), cursor, GameAccessors.GetFontSet().Body, Color.White).Measure().BottomRight + new Vector2(8f, 0f);
                            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.Tutorial.KeyIcon, keyIconPosition);
                        }

                        cursor.Y -= 44f;
                    }
                }
            }

            // The footer is localized and drawn with the same backdrop and outline scheme at a
            // fixed position.
            string footer = Utility.Localize(ResourceStrings.DecodeString(604530725));
            Vector2 footerPosition = new Vector2(1648f, 1738f);
            TextDrawingOptions footerText = SpriteBatch.CreateTextOptionsAt(footer, footerPosition, GameAccessors.GetFontSet().Body, Color.White).WithAdditionalCharacterSpacing(2f, false);
            SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.Tutorial.Backdrop, Color.White.WithAlpha(0.75f), footerText.Measure().Expanded(90f, 90f, 48f, 42f));
            footerText.WithPosition(footerPosition + new Vector2(-1f, 0f)).WithColor(outlineColor).Draw();
            footerText.WithPosition(footerPosition + new Vector2(1f, 0f)).WithColor(outlineColor).Draw();
            footerText.WithPosition(footerPosition + new Vector2(0f, -1f)).WithColor(outlineColor).Draw();
            footerText.WithPosition(footerPosition + new Vector2(0f, 1f)).WithColor(outlineColor).Draw();
            footerText.WithPosition(footerPosition).WithColor(textColor).Draw();
        }

        // Turn banner
        if (PendingAlpha.HasValue())
        {
            // PendingAlpha holds the banner's elapsed seconds. The background fades in over 0–0.33
            // s and out over 1.93–2.33 s, so at 2.133 s it is 0.5. The icon fades in over
            // 0.33–0.73 s.
            float time = PendingAlpha.GetValue();
            float backgroundAlpha = time < 1.3333334f ? Utility.Remap(time, 0f, 0.33333334f, 0f, 1f) : Utility.Remap(time, 1.9333333f, 2.3333333f, 1f, 0f);
            float iconAlpha = time < 1.3333334f ? Utility.Remap(time, 0.33333334f, 0.73333335f, 0f, 1f) : Utility.Remap(time, 1.9333333f, 2.3333333f, 1f, 0f);
            // The icon flash rises over 0.5–0.57 s, falls over 0.63–0.73 s, and flashes again as
            // the banner fades from 1.93 s.
            float iconFlash;
            if (time >= 1.3333334f)
            {
                iconFlash = time >= 1.8666667f ? Utility.Remap(time, 1.9333333f, 2.2666667f, 1f, 0f) : 0f;
            }
            else if (time >= 0.6f)
            {
                iconFlash = Utility.Remap(time, 0.6333333f, 0.73333335f, 1f, 0f);
            }
            else
            {
                iconFlash = Utility.Remap(time, 0.5f, 0.56666666f, 0f, 1f);
            }
            float textAlpha = Utility.Remap(time, 1.9333333f, 2.1666667f, 1f, 0f);
            // The text types on at 25 characters per second from 1 s: at 1.41 s, (int)(0.41 /
            // 0.04) = 10 characters.
            int visibleCharacters = (int)((time - 1f) / 0.040000003f);

            float highlightAlpha = 0f;
            float badgeAlpha = 0f;
            float badgeFlash = 0f;
            // Highlighted banners add a strip and badge timeline and keep the banner until 4.33 s
            // instead of 2.33 s.
            if (IsHighlighted)
            {
                highlightAlpha = time < 3.2666667f ? Utility.Remap(time, 1.8333334f, 2.2333333f, 0f, 1f) : Utility.Remap(time, 3.9333334f, 4.3333335f, 1f, 0f);
                badgeAlpha = time < 3.2666667f ? Utility.Remap(time, 2.5f, 2.9f, 0f, 1f) : Utility.Remap(time, 3.9333334f, 4.3333335f, 1f, 0f);
                if (time >= 3.2666667f)
                {
                    badgeFlash = time >= 3.8666666f ? Utility.Remap(time, 3.9333334f, 4.3333335f, 1f, 0f) : 0f;
                }
                else if (time >= 2.7666667f)
                {
                    badgeFlash = Utility.Remap(time, 2.8f, 2.9f, 1f, 0f);
                }
                else
                {
                    badgeFlash = Utility.Remap(time, 2.6666667f, 2.7333333f, 0f, 1f);
                }
            }

            Texture turnIcon;
            // On the player's turn, the icon is chosen by comparing the mission description with
            // four stored strings, with a default icon otherwise. Other teams' turns get the enemy
            // icon.
            if (session.GetActiveTeam() == PlayerTeam)
            {
                string description = session.CurrentMission().Description;
                if (description == ResourceStrings.DecodeString(604555392))
                {
                    turnIcon = GameAccessors.GetSpriteSheets().Interface.TurnBanner.VariantAIcon;
                }
                else if (description == ResourceStrings.DecodeString(604554751))
                {
                    turnIcon = GameAccessors.GetSpriteSheets().Interface.TurnBanner.VariantBIcon;
                }
                else if (description == ResourceStrings.DecodeString(604555858))
                {
                    turnIcon = GameAccessors.GetSpriteSheets().Interface.TurnBanner.VariantCIcon;
                }
                else if (description == ResourceStrings.DecodeString(604557211))
                {
                    turnIcon = GameAccessors.GetSpriteSheets().Interface.TurnBanner.VariantDIcon;
                }
                else
                {
                    turnIcon = GameAccessors.GetSpriteSheets().Interface.TurnBanner.DefaultIcon;
                }
            }
            else
            {
                turnIcon = GameAccessors.GetSpriteSheets().Interface.TurnBanner.EnemyIcon;
            }

            // Dividing by 2 and adding 1 maps turn numbers 0 and 1 to 1, and 5 to 3.
            TextDrawingOptions turnText = SpriteBatch.CreateTextOptionsAt(string.Format(ResourceStrings.DecodeString(604531293), session.GetTurnNumber() / 2 + 1), Vector2.Zero, GameAccessors.GetFontSet().Large, Color.White)
                .WithAdditionalCharacterSpacing(1.3f, true)
                .WithRenderCharCount(visibleCharacters)
                .AlignedRight();

            Vector2 iconPosition;
            Vector2 textPosition;
            if (session.CurrentMission().IsTutorial)
            {
                SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Interface.TurnBanner.Strip, Color.White.WithAlpha(backgroundAlpha), new Vector2(1618f, 1040f), new Vector2(1402f, GameAccessors.GetSpriteSheets().Interface.TurnBanner.StripCap.GetHeight()));
                iconPosition = new Vector2(2320f, 1283f) - turnIcon.Size / 2;
                textPosition = new Vector2(2873f, 1113f);
            }
            else
            {
                // The banner centres the icon, the text and 180 px of gaps on x = 2304. An icon
                // 200 px wide and text 400 px wide give 780 px, placing the icon at x = 1914. The
                // strip runs up to the cap, then the cap, then from the cap to x = 3840.
                float bannerWidth = turnIcon.GetWidth() + turnText.Measure().Width + 180f;
                iconPosition = new Vector2(2304f - bannerWidth / 2f, 1164f - turnIcon.GetHeight() / 2f);
                textPosition = new Vector2(2304f + bannerWidth / 2f, 1145f);
                Vector2 capSize = GameAccessors.GetSpriteSheets().Interface.TurnBanner.StripCap.Size;
                float capX = iconPosition.X + turnIcon.GetWidth() + 54f;
                SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Interface.TurnBanner.Strip, Color.White.WithAlpha(backgroundAlpha), new Vector2(790f, 922f), new Vector2(capX - 790f, capSize.Y));
                SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.TurnBanner.StripCap, Color.White.WithAlpha(backgroundAlpha), new Vector2(capX, 922f));
                SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Interface.TurnBanner.Strip, Color.White.WithAlpha(backgroundAlpha), new Vector2(capX + capSize.X, 922f), new Vector2(3840f - capX - capSize.X, capSize.Y));
                SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Interface.TurnBanner.Strip, Color.White.WithAlpha(highlightAlpha), new Vector2(790f, 922f), new Vector2(3050f, GameAccessors.GetSpriteSheets().Interface.TurnBanner.Strip.GetHeight()));
            }

            Texture badge = GameAccessors.GetSpriteSheets().Interface.TurnBanner.Badge;
            Vector2 badgePosition = new Vector2(1450f, 1110f);
            // Icon and badge are drawn normally, then again through the additive shader at their
            // flash alphas.
            SpriteBatch.DrawTexture(turnIcon, Color.White.WithAlpha(iconAlpha), iconPosition);
            SpriteBatch.DrawTexture(badge, Color.White.WithAlpha(badgeAlpha), badgePosition);
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetShader(GameAccessors.GetSlotTable().AdditiveShader);
                SpriteBatch.DrawTexture(turnIcon, Color.White.WithAlpha(iconFlash), iconPosition);
                SpriteBatch.DrawTexture(badge, Color.White.WithAlpha(badgeFlash), badgePosition);
            }

            // The turn text gets a 2 px outline in four directions at 70% of its alpha.
            turnText.WithPosition(textPosition + new Vector2(-2f, 0f)).WithColor(Color.FromHex(38655).WithAlpha(0.7f * textAlpha)).Draw();
            turnText.WithPosition(textPosition + new Vector2(2f, 0f)).WithColor(Color.FromHex(38655).WithAlpha(0.7f * textAlpha)).Draw();
            turnText.WithPosition(textPosition + new Vector2(0f, -2f)).WithColor(Color.FromHex(38655).WithAlpha(0.7f * textAlpha)).Draw();
            turnText.WithPosition(textPosition + new Vector2(0f, 2f)).WithColor(Color.FromHex(38655).WithAlpha(0.7f * textAlpha)).Draw();
            turnText.WithPosition(textPosition).WithColor(Color.FromHex(14483450).WithAlpha(textAlpha)).Draw();

            // Skip ahead when the player does something
            bool anyHotkeyPressed = false;
            // Any hotkey press, or a map click during the player's turn, jumps the banner to 1.867
            // s, just before the fade-outs, unless it is already past that point.
            foreach (LogicalHotkey hotkey in Enum.GetValues(typeof(LogicalHotkey)))
            {
                if (InputHelper.IsKeyPressed(GetHotkeyKey(hotkey)))
                {
                    anyHotkeyPressed = true;
                    break;
                }
            }

            bool clickedMap = InputHelper.IsMouseButtonPressed(MouseButton.Left) && !GetBottomBounds().Contains(InputHelper.GetCursorPosition());
            if ((clickedMap || anyHotkeyPressed) && PlayerTeam == session.GetActiveTeam() && PendingAlpha.GetValue() < 1.8666667f)
            {
                PendingAlpha = 1.8666667f;
            }

            // The banner ends past 2.33 s, or past 4.33 s for highlighted banners.
            PendingAlpha = PendingAlpha.GetValue() + timeDelta;
            if (PendingAlpha.GetValue() > (!IsHighlighted ? 2.3333333f : 4.3333335f))
            {
                PendingAlpha = MaybeHelper.None;
            }
        }

        // Menu button
        if (!DebugFlags.ScreenshotMode)
        {
            // Escape opens the menu only in Idle. The button is hidden while a result or mission
            // complete screen is topmost.
            bool escapePressed = GetView().GetScreen() == InputMode.Idle && InputHelper.IsKeyPressed(Key.ESCAPE);
            bool menuClicked = false;
            if (!ScreenStack.GetTopmost<SkirmishResultScreen>().HasValue())
            {
                if (!ScreenStack.GetTopmost<MissionCompleteScreen>().HasValue())
                {
                    Vector2 buttonPosition = InputHelper.GetBottomBounds().TopRight + new Vector2(-66f, -112f);
                    Button menuButton = StyleFactory.MakeButton(GameAccessors.GetSpriteSheets().Interface.Menu.MenuButton, GameAccessors.GetSpriteSheets().Interface.Menu.MenuButtonHover, null, buttonPosition);
                    menuClicked = menuButton.UpdateAndCheckClick(true, true, null, true);
                }
            }

            // The menu does not open once a winner is set. Opening it while deploying clears the
            // camera focus.
            if (!SelectedTeam.HasValue() && (menuClicked || escapePressed))
            {
                ScreenStack.PushScreen(new SkirmishResultScreen(this));
                Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.MenuOpen);
                if (GetView().GetScreen() == InputMode.IdleDeploying)
                {
                    ApplyCameraFocus(CameraFocus.CreateNone());
                }
            }

            if (DebugFlags.Enabled && InputHelper.IsKeyPressedWith(InputSource.Control, Key.d))
            {
                ScreenStack.PushScreen(new MissionOptionsScreen(session.CurrentMission().MissionId));
            }
        }

        // Intro cinematic
        if (PendingPulse.HasValue())
        {
            // PendingPulse counts seconds of the intro cinematic; negative values advance the
            // clock without drawing. The music fade is started once, guarded by IsDragging.
            if (PendingPulse.GetValue() > 0f)
            {
                if (!IsDragging)
                {
                    GameLogic.Instance.Music.StopWithFade(1f);
                    IsDragging = true;
                }

                // Seconds become clip frames at GameConstants.AnimationFrameRate per second. The
                // dark fade runs from frame 83 to frame 103.
                int frame = (int)(PendingPulse.GetValue() * GameConstants.AnimationFrameRate);
                // The dark overlay over the bottom bounds starts at frame 83 and reaches full
                // alpha at 103.
                float fadeAlpha = Utility.Remap(frame, 83f, 103f, 0f, 1f);
                if (fadeAlpha > 0f)
                {
                    SpriteBatch.DrawRectangleBounds(Color.FromHex(1555).WithAlpha(fadeAlpha), InputHelper.GetBottomBounds());
                }

                GameAccessors.GetSpriteSheets().Intro.Background.DrawFrame(frame, Vector2.Zero, 8);
                GameAccessors.GetSpriteSheets().Intro.Smoke.DrawFrame(frame, Vector2.Zero, 1);
                PixelColor additive = Color.White.WithPremultipliedAlpha().Packed();
                // Premultiplied white with its alpha zeroed adds the glow's colour without
                // darkening what lies below it.
                additive.A = 0;
                GameAccessors.GetSpriteSheets().Intro.Glow.DrawFrameTinted(frame, Vector2.Zero, additive, 8);
                GameAccessors.GetSpriteSheets().Intro.Aircraft.DrawFrame(frame, Vector2.Zero, 1);

                // Muzzle flashes
                if (frame == 103 || frame == 104 || frame == 110 || frame == 111 || (frame >= 116 && frame <= 119) || (frame >= 121 && frame <= 123))
                {
                    // On the listed frames a tinted quad covering the bottom bounds is drawn
                    // before the foreground.
                    DrawTexturedQuad(GameAccessors.GetSpriteSheets().Pixel, Color.FromHex(37233).WithAlpha(0.64f), InputHelper.GetBottomBounds().Min, InputHelper.GetBottomBounds().Size);
                }

                GameAccessors.GetSpriteSheets().Intro.Foreground.DrawFrame(frame, Vector2.Zero, 4);
            }

            PendingPulse = PendingPulse.GetValue() + timeDelta;
        }

        // Planner records the hovered hex, or an empty selection, for the info panel dispatch
        // below.
        Planner = !highlightedHex.HasValue() ? PlayerSelection.Empty() : PlayerSelection.ForHex(highlightedHex.GetValue());

        // Side panels
        if (DebugFlags.ScreenshotMode)
        {
            // Screenshot mode always shows the deck panel; otherwise the mode decides. A
            // UsingAbility view whose unit is gone falls back to the HUD and resets the camera
            // focus.
            DrawDeckPanel(timeDelta);
        }
        else if (GetView().GetScreen() == InputMode.Idle)
        {
            DrawHud(timeDelta);
        }
        else if (GetView().GetScreen() == InputMode.IdleDeploying)
        {
            DrawDeckPanel(timeDelta);
        }
        else if (GetView().GetScreen() == InputMode.UsingAbility)
        {
            if (handlers.Session.FindUnit(GetView().GetUnitId()).TryGetValue(out Unit focusedUnit))
            {
                DrawUnitPanel(handlers.Session, timeDelta, focusedUnit, highlightedHex);
            }
            else
            {
                DrawHud(timeDelta);
                ResetCameraFocus();
            }
        }

        // Airstrike radio clip
        if (session.CurrentMission().HasBlueAirstrike || session.CurrentMission().HasOrangeAirstrike)
        {
            // ScrollSpeed accumulates seconds and gives the clip frame count; the command playback
            // gate also compares it with 6.
            ScrollSpeed = ScrollSpeed + timeDelta;
            int frame = (int)(ScrollSpeed * GameConstants.AnimationFrameRate);
            // ScrollLimit wraps every 901 / GameConstants.AnimationFrameRate seconds, so loopOffset
            // cycles through 0 to 901 frames on top of the background's base frame.
            float loopOffset = GameConstants.AnimationFrameRate * Utility.Repeat(ScrollLimit, 901f / GameConstants.AnimationFrameRate);
            bool fastScroll = false;
            float backgroundFrame = 0f;
            Maybe<int> overlayFrame = MaybeHelper.None;
            bool bobbing = false;

            // Blue airstrikes step the overlay through clip frames by phase. The background stays
            // on frame 0 until the arriving sequence ends, then loops from 734. In Strike, frame
            // 100 shows overlay 1685 + 40 = 1725.
            if (session.CurrentMission().HasBlueAirstrike)
            {
                if (Speed == AirstrikePhase.Inbound || Speed == AirstrikePhase.Outbound)
                {
                    bool inbound = Speed == AirstrikePhase.Inbound;
                    if (frame < 274)
                    {
                        overlayFrame = !inbound ? 277 + frame : 2 + frame;
                        backgroundFrame = 0f;
                    }
                    else
                    {
                        overlayFrame = 275;
                        backgroundFrame = 0f;
                    }
                }
                else if (Speed == AirstrikePhase.Turning)
                {
                    overlayFrame = frame < 17 ? 553 + frame : 569;
                    backgroundFrame = 0f;
                }
                else if (Speed == AirstrikePhase.Arriving)
                {
                    if (frame < 162)
                    {
                        overlayFrame = 571 + frame;
                        backgroundFrame = 0f;
                    }
                    else if (frame < 192)
                    {
                        overlayFrame = 732;
                        backgroundFrame = 0f;
                    }
                    else
                    {
                        backgroundFrame = 734f + loopOffset;
                    }
                }
                else if (Speed == AirstrikePhase.Hovering)
                {
                    // Hovering plays frames 1638–1680 once, then alternates 1682 and 1683 by frame
                    // parity.
                    overlayFrame = frame < 43 ? 1638 + frame : 1682 + frame % 2;
                    backgroundFrame = 734f + loopOffset;
                    fastScroll = true;
                    bobbing = true;
                }
                else if (Speed == AirstrikePhase.Strike)
                {
                    if (frame < 60)
                    {
                        overlayFrame = 1682 + frame % 2;
                        backgroundFrame = 734f + loopOffset;
                        fastScroll = true;
                        bobbing = true;
                    }
                    else if (frame < 138)
                    {
                        overlayFrame = 1685 + frame - 60;
                        backgroundFrame = 734f + loopOffset;
                        fastScroll = true;
                        bobbing = true;
                    }
                    else if (frame < 213)
                    {
                        backgroundFrame = 734f + loopOffset;
                        fastScroll = true;
                    }
                    else
                    {
                        backgroundFrame = 0f;
                    }
                }
                else if (Speed == AirstrikePhase.Departing)
                {
                    if (frame < 60)
                    {
                        overlayFrame = 1682 + frame % 2;
                        backgroundFrame = 734f + loopOffset;
                        fastScroll = true;
                        bobbing = true;
                    }
                    else if (frame < 93)
                    {
                        overlayFrame = 1764 + frame - 60;
                        backgroundFrame = 734f + loopOffset;
                        fastScroll = true;
                        bobbing = true;
                    }
                    else if (frame < 168)
                    {
                        backgroundFrame = 734f + loopOffset;
                        fastScroll = true;
                    }
                    else
                    {
                        backgroundFrame = 0f;
                    }
                }
            }
            else if (Speed == AirstrikePhase.Hovering)
            {
                // Without a blue airstrike, the clip range from 2701 and a background looping from
                // 1798 are used. Phases other than Hovering, Strike and Departing leave the
                // background on frame 0 with no overlay.
                overlayFrame = frame < 44 ? 2701 + frame : 2746 + frame % 2;
                backgroundFrame = 1798f + loopOffset;
                fastScroll = true;
                bobbing = true;
            }
            else if (Speed == AirstrikePhase.Strike)
            {
                if (frame < 45)
                {
                    overlayFrame = 2746 + frame % 2;
                    fastScroll = true;
                    bobbing = true;
                }
                else if (frame < 123)
                {
                    overlayFrame = 2749 + frame - 45;
                    fastScroll = true;
                    bobbing = true;
                }
                else if (frame < 183)
                {
                    fastScroll = true;
                }
                backgroundFrame = 1798f + loopOffset;
            }
            else if (Speed == AirstrikePhase.Departing)
            {
                if (frame < 35)
                {
                    overlayFrame = 2828 + frame;
                    fastScroll = true;
                    bobbing = true;
                }
                else if (frame < 95)
                {
                    fastScroll = true;
                }
                backgroundFrame = 1798f + loopOffset;
            }

            // The background loop runs at a third of real time unless the phase asked for fast
            // scrolling.
            ScrollLimit = ScrollLimit + (!fastScroll ? timeDelta / 3f : timeDelta);

            FlashExportFile clip = session.CurrentMission().ArtSet != default ? GameAccessors.GetSpriteSheets().Radio.VictoryClip : GameAccessors.GetSpriteSheets().Radio.DefaultClip;
            Vector2 panelPosition = InputHelper.GetBottomBounds().TopLeft + new Vector2(818f, -329f);
            float clipScale = 0.89928055f;
            Vector2 clipPosition = panelPosition + new Vector2(-13f, 11f);
            // The clip is drawn scaled and clipped to a 388 × 254 box inside the radio frame.
            clip.DrawInterpolated(backgroundFrame, Color.White, clipPosition, clipScale, Bounds2.WithSize(panelPosition + new Vector2(8f, 8f), new Vector2(388f, 254f)));
            if (overlayFrame.HasValue())
            {
                // Bobbing moves the overlay up to 6 px along a cosine of 2π times the looping
                // counter of a 5-second cycle.
                Vector2 bobOffset = !bobbing ? Vector2.Zero : new Vector2(0f, 6f * (float)Math.Cos(6.2831855f * Time.GetLoopingCounter(SimTime.FromSeconds(5.0))));
                clip.DrawFrame(overlayFrame.GetValue(), Color.White, clipPosition + bobOffset, clipScale, Bounds2.WithSize(panelPosition + new Vector2(8f, 8f), new Vector2(388f, 254f)));
            }

            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Radio.Frame, panelPosition);
            // The caption depends on whether the mission has a blue airstrike.
            string caption = !session.CurrentMission().HasBlueAirstrike ? ResourceStrings.DecodeString(604531282) : ResourceStrings.DecodeString(604533851);
            SpriteBatch.CreateTextOptionsAt(caption, panelPosition + new Vector2(202f, 269f), GameAccessors.GetFontSet().Small, Color.Black.WithAlpha(0.7f)).AlignedCenter().Draw();
        }

        // While the debug key is held, tree positions are marked with dots.
        if (IsDebugKeyDown())
        {
            foreach (Tree tree in Trees)
            {
                SpriteBatch.DrawDot(Color.Green, tree.Position, 4f);
            }
        }

        // The debug overlay shows with the m key or IsDebugOverlay. Otherwise the ShowMinimap
        // setting runs the handlers' debug drawing through RunIfEnabled.
        if (DebugFlags.Enabled && (IsDebugOverlay || InputHelper.IsKeyDown(Key.m)))
        {
            ShowDebugOverlay();
        }
        else if (SessionAccess.GetActiveSession().ShowMinimap.Value())
        {
            DebugVisualInfo.RunIfEnabled(new Action<DebugVisualInfo>(handlers.DrawDebugInfo));
        }

        // Info panels for hovered hexes and units
        DrawCallbacks callbacks = new DrawCallbacks();
        // callbacks starts with PendingMove and PendingCapture empty and shares the handlers.
        // MatchVoid then runs one of four actions according to the kind of Planner's selection,
        // and the code after it reads the two pending values.
        callbacks.Handlers = handlers;
        Func<Hex, bool, float> drawTerrainPanel = callbacks.Handlers.DrawTerrainInfoPanel;
        Action<Unit, Vector2, bool, Maybe<float>, bool> drawUnitPanel = callbacks.Handlers.DrawUnitInfoPanel;
        callbacks.PendingMove = MaybeHelper.None;
        callbacks.PendingCapture = MaybeHelper.None;
        Planner.MatchVoid(
            new Action<PlayerSelection.EmptySelection>(callbacks.Handlers.OnTimeReset),
            new Action<PlayerSelection.HexSelection>(callbacks.OnPointCaptured),
            new Action<PlayerSelection.DeploySelection>(callbacks.Handlers.OnUnitSpawned),
            new Action<PlayerSelection.CarriedSelection>(callbacks.Handlers.OnUnitDelivered));

        // With the cursor over the map and a pending capture on a map hex, Flat terrain counts as
        // a bridge unless it is a water hex. The formation hover is dropped on bridge hexes when a
        // move is pending, and the selection hover is dropped on other hexes when none is. Off the
        // map, or without a pending capture, all hover state resets.
        if (!GetBottomBounds().Contains(InputHelper.GetCursorPosition()) && callbacks.PendingCapture.HasValue())
        {
            if (callbacks.Handlers.Session.CurrentMission().GetMap().GetAllHexes().Contains(callbacks.PendingCapture.GetValue().Cell))
            {
                bool isBridge = callbacks.Handlers.Session.CurrentMission().GetMap().GetTerrainAt(callbacks.PendingCapture.GetValue().Cell) == Terrain.Flat;
                bool justLeavingBridge = callbacks.Handlers.Session.CurrentMission().GetMap().GetWaterHexes().Contains(callbacks.PendingCapture.GetValue().Cell);
                if (PendingFormation.HasValue() && callbacks.PendingMove.HasValue() && isBridge && !justLeavingBridge)
                {
                    PendingFormation = MaybeHelper.None;
                }
                if (PendingSelection.HasValue() && !callbacks.PendingMove.HasValue() && (!isBridge || justLeavingBridge))
                {
                    PendingSelection = MaybeHelper.None;
                }
            }
        }
        else
        {
            PendingFormation = MaybeHelper.None;
            PendingSelection = MaybeHelper.None;
            IsLoaded = false;
            IsPaused = false;
        }

        // Reset hover state if we no longer have the mission screen open
        if (ScreenStack.GetTopScreen() != MaybeHelper.Some<IScreen>(this))
        {
            // While another screen covers this one, both hovers are dropped every frame.
            PendingFormation = MaybeHelper.None;
            PendingSelection = MaybeHelper.None;
        }

        // Compute mouseover time
        float sinceUpdate = (Time.Now() - LastUpdate).ToSeconds();
        // LastUpdate and LastRender time the hovers. A hover shows its panel once sinceRender
        // exceeds its delay (PulseScale, ZeroDelay or ZeroOffset). It is cleared once sinceUpdate
        // exceeds its limit (SmallStep, FadeRate or HoverScale).
        float sinceRender = (Time.Now() - LastRender).ToSeconds();
        if (PendingFormation.HasValue())
        {
            if (sinceRender > PulseScale)
            {
                IsLoaded = true;
            }
            if (sinceUpdate > SmallStep)
            {
                PendingFormation = MaybeHelper.None;
                PendingSelection = MaybeHelper.None;
                IsLoaded = false;
                IsPaused = false;
            }
        }
        if (PendingSelection.HasValue())
        {
            if (sinceRender > PulseScale)
            {
                IsPaused = true;
            }
            if (sinceUpdate > SmallStep)
            {
                PendingFormation = MaybeHelper.None;
                PendingSelection = MaybeHelper.None;
                IsLoaded = false;
                IsPaused = false;
            }
        }
        if (PendingObjective.HasValue())
        {
            if (sinceRender > ZeroDelay)
            {
                IsClosing = true;
            }
            if (GetView().GetScreen() != InputMode.IdleDeploying)
            {
                PendingObjective = MaybeHelper.None;
                IsClosing = false;
            }
            // The objective hover also ends when the cursor leaves the area set PanelWidth in from
            // each side and bounded by Bottom and Top − PanelHeight.
            Bounds2 panelBounds = Bounds2.WithCorners(GetBottomBounds().Left + PanelWidth, GetBottomBounds().Bottom, GetBottomBounds().Right - PanelWidth, GetBottomBounds().Top - PanelHeight);
            if (!panelBounds.Contains(InputHelper.GetCursorPosition()))
            {
                PendingObjective = MaybeHelper.None;
                IsClosing = false;
            }
            if (sinceUpdate > FadeRate)
            {
                PendingObjective = MaybeHelper.None;
                IsClosing = false;
            }
        }
        if (PendingPathPlan.HasValue())
        {
            if (sinceRender > ZeroOffset)
            {
                IsClosing = true;
            }
            if (GetView().GetScreen() != InputMode.UsingAbility)
            {
                PendingPathPlan = MaybeHelper.None;
                IsClosing = false;
            }
            // The path plan hover also ends on leaving UsingAbility or ViewBounds. It shares
            // IsClosing with the objective hover.
            if (!ViewBounds.Contains(InputHelper.GetCursorPosition()))
            {
                PendingPathPlan = MaybeHelper.None;
                IsClosing = false;
            }
            if (sinceUpdate > HoverScale)
            {
                PendingPathPlan = MaybeHelper.None;
                IsClosing = false;
            }
        }

        if (!PendingAlpha.HasValue())
        {
            // Info panels are hidden while the turn banner runs. The terrain panel's returned
            // height is passed to the unit panel so the two can stack.
            Maybe<float> terrainPanelHeight = MaybeHelper.None;
            if (PendingFormation.HasValue() && IsLoaded)
            {
                HexSelection formation = PendingFormation.GetValue();
                terrainPanelHeight = drawTerrainPanel(formation.Cell, formation.IsSelected);
            }
            if (PendingSelection.HasValue() && IsPaused)
            {
                UnitSpawn spawn = PendingSelection.GetValue();
                Maybe<Unit> spawnedUnit = callbacks.Handlers.Session.FindUnit(spawn.UnitId);
                if (spawnedUnit.HasValue())
                {
                    drawUnitPanel(spawnedUnit.GetValue(), spawn.Position, false, terrainPanelHeight, true);
                }
            }
            if (PendingObjective.HasValue() && IsClosing)
            {
                PendingOrder order = PendingObjective.GetValue();
                drawUnitPanel(order.Target, order.Position, true, (Maybe<float>)MaybeHelper.None, order.IsDragging);
            }
            if (PendingPathPlan.HasValue() && IsClosing)
            {
                Placement placement = PendingPathPlan.GetValue();
                Maybe<Unit> placedUnit = callbacks.Handlers.Session.FindUnit(placement.UnitId);
                if (placedUnit.HasValue())
                {
                    drawUnitPanel(placedUnit.GetValue(), placement.Offset, false, (Maybe<float>)MaybeHelper.None, true);
                }
            }
        }

        // Handle clicks on the map
        if (!showRulerTarget)
        {
            // Map clicks are ignored while the ruler key is held.
            if (GetView().GetScreen() == InputMode.Idle)
            {
                HandleTapOnHex(handlers.Session, highlightedHex);
            }
            else if (GetView().GetScreen() == InputMode.IdleDeploying)
            {
                // A left click while deploying applies the deploy command when it is valid on the
                // copied session; otherwise the click is treated as a plain tap.
                if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && highlightedHex.HasValue())
                {
                    bool deployed = false;
                    Maybe<UnitType> deployType = GetView().GetUnitType();
                    if (deployType.HasValue())
                    {
                        SessionCommand deploy = SessionCommand.CreateDeploy(PlayerTeam, GetView().GetUnitType().GetValue(), highlightedHex.GetValue());
                        if (handlers.Session.ExecuteCommand(deploy, CommandFlags.None).IsValid)
                        {
                            ApplyCommand(deploy, true);
                            deployed = true;
                        }
                    }
                    if (!deployed)
                    {
                        HandleTapOnHex(handlers.Session, highlightedHex);
                    }
                }
            }
            else if (GetView().GetScreen() == InputMode.UsingAbility)
            {
                if (handlers.Session.FindUnit(GetView().GetUnitId()).TryGetValue(out Unit actingUnit))
                {
                    if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && highlightedHex.HasValue())
                    {
                        Hex clickedHex = highlightedHex.GetValue();
                        if (radialAbilityChosen.TryGetValue(out UnitAbility chosenAbility))
                        {
                            // An ability click is applied only when the acting unit has no
                            // animation sequence playing.
                            if (!GetOrCreateAnimationState(actingUnit).Sequence.HasValue())
                            {
                                ApplyCommand(SessionCommand.CreateUseAbility(PlayerTeam, actingUnit.Id, chosenAbility.SessionIndex, clickedHex), true);
                            }
                        }
                        else
                        {
                            HandleTapOnHex(handlers.Session, highlightedHex);
                        }
                    }

                    // Right click or escape steps back: to the unit itself when the view has a
                    // count, to its carrier when it is carried, and otherwise to no focus.
                    if (InputHelper.IsMouseButtonPressed(MouseButton.Right) || InputHelper.IsKeyPressed(Key.ESCAPE))
                    {
                        if (GetView().GetCount().HasValue())
                        {
                            ApplyCameraFocus(CameraFocus.CreateForUnitId(GetView().GetUnitId(), (Maybe<int>)MaybeHelper.None));
                        }
                        else if (session.FindCarrier(GetView().GetUnitId()).TryGetValue(out Unit carrier))
                        {
                            ApplyCameraFocus(CameraFocus.CreateForUnitId(carrier.Id, (Maybe<int>)MaybeHelper.None));
                        }
                        else
                        {
                            ResetCameraFocus();
                        }
                    }
                }
            }
        }

        if (InputHelper.IsKeyPressed(GetHotkeyKey(LogicalHotkey.EndTurn)) && GetView().GetScreen() != InputMode.Idle)
        {
            ResetCameraFocus();
            // The end-turn key outside Idle resets the focus and sets SlideAmount to the smallest
            // positive float, which is non-zero.
            SlideAmount = float.Epsilon;
        }

        // Computer opponent planning
        Maybe<UnitID> focusUnit = MaybeHelper.None;
        // With debug flags on, the planner is told which unit is focused.
        if (DebugFlags.Enabled)
        {
            focusUnit = GetView().GetUnitId();
        }

        // The computer plans only for Orange, only offline, and only with ShowDamage off or on
        // each press of g. A new plan starts only when the command queue is empty and no plan is
        // running, and its start time is recorded.
        bool requestPlan = session.GetActiveTeam() == Team.Orange && !Context.IsOnline() && (!SessionAccess.GetActiveSession().ShowDamage.Value() || InputHelper.IsKeyTyped(Key.g));
        AntagonistState antagonist = TeamStates[session.GetActiveTeam()];
        if (requestPlan && CommandQueue.Count == 0 && !antagonist.PendingCommands.HasValue())
        {
            antagonist.LastUpdate = Time.Now();
            antagonist.PendingCommands = antagonist.Antagonist.PlanAsync(session, focusUnit);
        }

        // Queue the planned commands once the calculation has completed
        if (antagonist.PendingCommands.TryGetValue(out Task<SessionCommand[]> planTask) && planTask.IsCompleted)
        {
            // Once the plan task completes, its duration is logged, the pending task is cleared
            // and its commands are queued in order. Result does not block on a completed task; if
            // the task faulted, Result rethrows here.
            Time calculationStart = antagonist.LastUpdate;
            Time calculationEnd = Time.Now();
            Log.WriteValue(ResourceStrings.DecodeString(604531639), (calculationEnd - calculationStart).ToMilliseconds());
            antagonist.PendingCommands = MaybeHelper.None;
            SessionCommand[] results = planTask.Result;

            foreach (SessionCommand result in results)
            {
                CommandQueue.Enqueue(result);
            }
        }

        // The p key runs a synchronous plan for logging only; its commands are not queued.
        if (DebugFlags.Enabled && InputHelper.IsKeyTyped(Key.p))
        {
            Time start = Time.Now();
            SessionCommand[] results = new SmartPlanner(session, focusUnit).PlanCommands();
            Time end = Time.Now();

            Log.WriteList(ResourceStrings.DecodeString(604531614), results.Select<SessionCommand, string>(session.DescribeCommand));
            Log.WriteValue(ResourceStrings.DecodeString(604531639), (end - start).ToMilliseconds());
        }

        Log.WriteValue(ResourceStrings.DecodeString(604531603), CommandQueue.Count);

        // Play the next queued command when appropriate
        bool bannerShowing = PendingAlpha.HasValue() && !session.CurrentMission().IsTutorialMission();
        // Queued commands are held back while a winner is set, the banner shows outside tutorials,
        // any unit passes IsDeployableUnit, a strike is in its first 6 s, or another screen is on
        // top.
        bool anyDeploying = session.GetUnits().Any(handlers.IsDeployableUnit);
        bool strikeInProgress = Speed == AirstrikePhase.Strike && ScrollSpeed < 6f;
        bool screenCovered = ScreenStack.GetTopScreen() != MaybeHelper.Some<IScreen>(this);
        if (!SelectedTeam.HasValue() && !bannerShowing && !anyDeploying && !strikeInProgress && !screenCovered)
        {
            // StartDelay counts down only while playback is allowed. With an empty queue it keeps
            // falling, so the next queued command plays at once.
            StartDelay = StartDelay - timeDelta;
            if (StartDelay <= 0f && CommandQueue.Count > 0)
            {
                SessionCommand suggested = CommandQueue.Dequeue();
                ApplyCommand(suggested, true);

                bool anythingMoving = session.GetUnits().Any(handlers.IsNotDefeatedUnit);
                bool visibleAura = suggested.Kind == CommandKind.UseAbility
                    && session.FindUnit(suggested.SourceUnit).TryGetValue(out Unit auraUnit)
                    && UnitTypes.GetDefinition(auraUnit.Type).Abilities[suggested.Value].IsAura
                    && handlers.HexSet.Contains(auraUnit.Location);

                if (anythingMoving || visibleAura)
                {
                    bool isRecon = suggested.Kind == CommandKind.UseAbility
                        && session.FindUnit(suggested.SourceUnit).TryGetValue(out Unit reconUnit)
                        && UnitTypes.GetDefinition(reconUnit.Type).IsRecon;
                    // After a command, the delay becomes at least CooldownFloor (LowAlpha for
                    // recon units) when any unit passes IsNotDefeatedUnit or a visible aura
                    // ability was used; otherwise it becomes at least TinyStep. Math.Max keeps a
                    // longer delay that is already pending.
                    StartDelay = Math.Max(StartDelay, !isRecon ? CooldownFloor : LowAlpha);
                }
                else
                {
                    StartDelay = Math.Max(StartDelay, TinyStep);
                }
            }
        }

        if (PendingView.HasValue())
        {
            // A pending view replaces the current view on every frame it is set.
            CurrentView = PendingView.GetValue();
        }

        bool cheatsAllowed = DebugFlags.Enabled || !Context.IsOnline();
        // Ctrl+Shift+F11 declares the player the winner, but only with debug flags on or offline.
        if (cheatsAllowed && !SelectedTeam.HasValue() && InputHelper.IsKeyPressedWith(InputSource.ControlShift, Key.F11))
        {
            SelectedTeam = PlayerTeam;
        }

        if (SelectedTeam.HasValue())
        {
            // Once a winner is set, the camera focus is reset every frame.
            ResetCameraFocus();
        }

        // End the mission once everything has settled
        bool animationsSettled = UnitAnimations.Values.All(DelegateCache.Instance.IsAnimating) && !DirtyUnits.Any() && !DirtyPoints.Any();
        // The mission ends once a winner is set, all unit animations pass IsAnimating, DirtyUnits
        // and DirtyPoints are empty, and IsShaking is not yet set. Setting IsShaking makes the
        // ending run only once.
        bool gameOver = !IsShaking && SelectedTeam.HasValue();
        if (gameOver && animationsSettled)
        {
            // The end timer advances only when no intro is running (the default of 1000 s) or the
            // intro is past frame 155. The ending fires once the timer exceeds HalfScale.
            if (PendingPulse.GetValueOrDefault(1000f) > 155f / GameConstants.AnimationFrameRate)
            {
                ShakeAmount = ShakeAmount + timeDelta;
            }

            if (ShakeAmount > HalfScale)
            {
                // The submitted string depends on whether the player won.
                SubmitCommand(SelectedTeam.GetValue() != PlayerTeam ? ResourceStrings.DecodeString(604531705) : ResourceStrings.DecodeString(604531698));
                ClearSavedState();
                PendingAlpha = MaybeHelper.None;

                if (Context.StepIndex.HasValue())
                {
                    // Prerequisite chains advance only when the winner equals default(Team). The
                    // last step marks the prerequisites done and then continues to the mission or
                    // returns to the menu; earlier steps push a new screen for the next step.
                    if (SelectedTeam.GetValue() == default(Team))
                    {
                        Mission mission = Missions.GetMission(Context.MissionId);
                        if (Context.StepIndex.GetValue() == mission.Prerequisites.Length - 1)
                        {
                            GameLogic.Instance.IniSettings.MarkPrerequisitesCompleted(Context.MissionId);
                            if (Context.ContinuesToMission)
                            {
                                Context.StepIndex = MaybeHelper.None;
                                ScreenStack.PushScreen(new MissionScreen(Context, Team.Blue, 0ul), (Maybe<AnimatedEffect>)Transitions.SlideUpTransition, (Maybe<AnimatedEffect>)Transitions.FadeInTransition, (Maybe<Action>)new Action(DelegateCache.Instance.CloseScreen));
                                GameLogic.Instance.Music.PlayMusic(Context.GetMusic());
                                GameLogic.Instance.Analytics.LogMissionStart(Context.GetMissionKey(), 0, Context.IsEasy);
                            }
                            else
                            {
                                ScreenStack.PopScreen((Maybe<AnimatedEffect>)Transitions.SlideUpTransition, (Maybe<AnimatedEffect>)Transitions.FadeInTransition);
                                GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().Music.MenuTheme);
                            }
                        }
                        else
                        {
                            Context.StepIndex = Context.StepIndex.GetValue() + 1;
                            ScreenStack.PushScreen(new MissionScreen(Context, Team.Blue, 0ul), (Maybe<AnimatedEffect>)Transitions.SlideUpTransition, (Maybe<AnimatedEffect>)Transitions.FadeInTransition, (Maybe<Action>)new Action(DelegateCache.Instance.CloseOverlay));
                            GameLogic.Instance.Analytics.LogMissionStart(Context.GetMissionKey(), 0, Context.IsEasy);
                        }
                    }
                }
                else
                {
                    CaptureEvents.Clear();
                    // Outside prerequisite chains, capture events are cleared, and the complete
                    // screen and jingle follow the outcome.
                    MissionOutcome outcome = SelectedTeam.GetValue() != PlayerTeam ? MissionOutcome.Defeat : MissionOutcome.Victory;
                    ScreenStack.PushScreen(new MissionCompleteScreen(session.CurrentMission().MissionId, outcome, Context.CustomSetup.HasValue(), Context.IsEasy));
                    Sound jingle = outcome != MissionOutcome.Victory ? GameAccessors.GetSoundBank().Music.DefeatJingle : GameAccessors.GetSoundBank().Music.VictoryJingle;
                    GameLogic.Instance.Music.PlaySting(jingle);

                    if (outcome == MissionOutcome.Victory && !Context.CustomSetup.HasValue())
                    {
                        MissionStatus previousStatus = GameLogic.Instance.IniSettings.GetMissionStatus(session.CurrentMission().MissionId);
                        MissionStatus earnedStatus = !Context.IsEasy ? MissionStatus.Perfect : MissionStatus.Completed;
                        // A victory status is stored only when it compares greater than the stored
                        // one, so a stored status is never replaced by a lower one. Custom setups
                        // store nothing.
                        if (earnedStatus > previousStatus)
                        {
                            GameLogic.Instance.IniSettings.SetMissionStatus(session.CurrentMission().MissionId, earnedStatus);
                        }
                        if (session.CurrentMission().UnlockType == SpecialUnlockType.Puzzle && IsRecorded)
                        {
                            GameLogic.Instance.IniSettings.MarkMissionDone(session.CurrentMission().MissionId);
                        }
                    }
                }

                // IsShaking is set for every outcome, so the ending never repeats.
                IsShaking = true;
            }
        }

        // Debug keys
        if (DebugFlags.Enabled && InputHelper.IsKeyTyped(Key.F6))
        {
            // F6 regenerates the tree placements from the map.
            Trees = CreateTreePlacements(session.CurrentMission().GetMap());
        }

        if (DebugFlags.Enabled && InputHelper.IsKeyPressed(Key.BACKQUOTE))
        {
            // Backquote opens a unit picker whose choice goes to the handlers' SelectUnitType.
            ScreenStack.PushScreen(new UnitPickerScreen(new Action<UnitType>(handlers.SelectUnitType)));
        }

        if (DebugFlags.Enabled && InputHelper.IsKeyTypedWith(InputSource.Control, Key.z) && SessionStack.Count > 0)
        {
            // Ctrl+Z restores the previous session from SessionStack, clears the queue and saves.
            session = SessionStack.Pop();
            CommandQueue.Clear();
            SaveCompressed();
        }

        // With cheats enabled, hovering a hex while a unit is selected schedules ApplyEdgeChange
        // from the unit's hex to the hovered hex through JustCallback every frame. DebugContext
        // records whether b is held.
        if (GameConstants.CheatsEnabled)
        {
            DebugContext debugContext = new DebugContext();
            debugContext.Handlers = handlers;
            debugContext.IsActive = InputHelper.IsKeyDown(Key.b);
            if (unitWithRadialAbility.HasValue() && highlightedHex.HasValue())
            {
                DebugClickContext click = new DebugClickContext();
                click.owner = debugContext;
                click.fromHex = unitWithRadialAbility.GetValue().Location;
                click.toHex = highlightedHex.GetValue();
                GameLogic.JustCallback(new Action(click.ApplyEdgeChange));
            }
        }

        // The hovered hex is logged as text, or a fixed fallback string when no hex is hovered.
        Log.WriteValue(ResourceStrings.DecodeString(604531684), highlightedHex.Map<string>(DelegateCache.Instance.HexToText).GetValueOrDefault(ResourceStrings.DecodeString(604531674)));
    }
}
