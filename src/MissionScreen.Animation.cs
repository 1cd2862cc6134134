/*
 * Turns a unit's move along a hex path into a list of per-frame sequence frames, and provides the
 * screen helpers that rendering, input and command menus use. AnimateMovement handles the steps in
 * order. It first resolves the unit definition and drops moves that need no animation or that an
 * enemy makes out of sight. It then reduces the path to corner hexes and steps a speed model frame
 * by frame along each straight segment. It adds dust, step sprites, tread tints and fades to those
 * frames, and hands them to the unit's animation state. After that it places pending track and
 * slide effects at the start hex and plays a movement sound if the player can see any hex of the
 * course. The remaining methods pick which team has won, work out sprite offsets and mirroring,
 * draw hex outlines and build command icon lists, all from the shared session and screen state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class MissionScreen : IScreen
{
    #region animation

    /// <summary>
    /// finalPath[0] is the start hex and its last element is the destination.
    /// unitMotionNewGameState is the session after the move. Its control points are compared index
    /// by index with those of this.session to detect captures. Side effects include the unit's
    /// animation state, screen effects, sounds, PendingCapture, StartDelay and, when boarding,
    /// retiring the unit's animation.
    /// </summary>
    void AnimateMovement(Unit unit, List<Hex> finalPath, Maybe<Session> unitMotionNewGameState)
    {
        var ar = GetOrCreateAnimationState(unit);

        // When the animation state holds an occupant, the occupant's type picks the definition,
        // the speeds and the sound. Otherwise the unit's own type is used.
        var unitType = ar.Occupant.Map(
            occupant =>
                occupant.Type)
                    .GetValueOrDefault(unit.Type);
        var utd = UnitTypes.GetDefinition(unitType);

        // don't apply movement anim if not needed
        if (utd.Movement == MovementRules.Immobile || finalPath.Count < 2)
        {
            // A path with fewer than two hexes has no segment to animate, so the animation state
            // is left exactly as it was.
            return;
        }

        // enemy movement that never enters sight is not animated
        if (unit.Owner == TeamExtensions.GetOpposite(PlayerTeam))
        {
            // The enemy move is hidden only when no hex of the path, start and end included, is in
            // the set the player team can see.
            var seenHexes = CollectTeamHexes(PlayerTeam);
            if (!finalPath.Any(hex => seenHexes.Contains(hex)))
            {
                // The facing still follows the last step even for a hidden move. The Count of at
                // least 2 checked above makes finalPath.Count - 2 a valid index.
                var lastDiff = finalPath[finalPath.Count - 1] - finalPath[finalPath.Count - 2];
                GetOrCreateAnimationState(unit).Facing = GetMirrorForDirection(lastDiff, unit.Owner);
                if (unitMotionNewGameState.HasValue())
                {
                    // Both control point arrays are walked with the same index. The break limits
                    // the capture alert to one sound per move, however many points change team.
                    for (int i = 0; i < this.session.controlPoints.Length; i++)
                    {
                        if (this.session.controlPoints[i].currentTeam != unitMotionNewGameState.GetValue().controlPoints[i].currentTeam)
                        {
                            Audio.PlayOnce(unit.Owner == PlayerTeam ? GameAccessors.GetSoundBank().Sounds.Alerts.CaptureFriendly : GameAccessors.GetSoundBank().Sounds.Alerts.CaptureEnemy);
                            break;
                        }
                    }
                }
                // A hidden move out of an occupant clears the occupant and plays an effect at the
                // unit's location. Math.Max raises StartDelay to at least CooldownFloor without
                // ever shortening a longer delay already set.
                if (ar.Occupant.HasValue())
                {
                    ar.Occupant = MaybeHelper.None;
                    PlayHexEffect(unit.Location);
                    this.StartDelay = Math.Max(this.StartDelay, CooldownFloor);
                }
                return;
            }
        }

        // Keeps only the first hex, the last hex and hexes where the step direction changes. For
        // example, the path (0,0),(1,0),(2,0),(2,1) has steps (1,0),(1,0),(0,1). Index 2 changes
        // direction, so the corners are (0,0),(2,0),(2,1): two straight segments.
        var corners = new List<Hex>();

        for (int i = 0; i < finalPath.Count; i++)
        {
            var isFirst = i == 0;
            var isLast = i == finalPath.Count - 1;
            var isCorner = !isFirst
                && !isLast
                && ((finalPath[i] - finalPath[i - 1]) != (finalPath[i + 1] - finalPath[i]));

            if (isFirst || isLast || isCorner)
            {
                corners.Add(finalPath[i]);
            }
        }

        var animSet = GetAnimationSet(unit);

        var isCopter = utd.Movement == MovementRules.Helicopter;
        var isInf = utd.Movement == MovementRules.Infantry;
        var isMyriadBlob = utd.Movement == MovementRules.MyriadSwarm;
        // Every movement type that is not helicopter, infantry or swarm counts as a vehicle here,
        // MyriadQueen included. Immobile units have already returned.
        var isVehicle = !isCopter && !isInf && !isMyriadBlob;
        var destinationUnit = this.session.FindUnitAt(System.Linq.Enumerable.Last(finalPath));
        // The move ends inside another unit only if the destination holds a unit with a different
        // Id. A unit found there with the mover's own Id does not count.
        var endsInUnit = destinationUnit.HasValue() && destinationUnit.GetValue().Id != unit.Id;

        // Leaving a carrier is assumed whenever any unit is found at the starting hex.
        var startsInUnit = this.session.FindUnitAt(System.Linq.Enumerable.First(finalPath)).HasValue();
        if (this.session.CurrentMission().GetMap().TerrainAt(Enumerable.Last(finalPath)) == Terrain.FinalMissionBunker)
        {
            // A bunker destination is handled like boarding. Arrival dust and destination treads
            // are skipped, the last segment fades out, the animation is retired and the embark
            // sound is used for infantry.
            endsInUnit = true;
        }

        // tileDuration is the time step of one frame, 1/SequenceFrameRate seconds.
        // tileTravelDuration is the target time for the whole course. accel and decel are the
        // fractions of the course spent speeding up and braking, and cornerAccelPercent sets the
        // speed kept through corners.
        var tileDuration = 1.0f / GameConstants.SequenceFrameRate;
        var tileTravelDuration = utd.IsTransportable ? 1.1f : 0.8f;
        var accel = isCopter ? 0.2f : 0.1f;
        var decel = isCopter ? 0.3f : 0.1f;
        var cornerAccelPercent = isCopter ? 0.8f : 0.5f;

        // The course length is in screen units: effective tiles (from path steps and base and road
        // speed) times the hex width. The acceleration comes from v^2 = 2·a·s with s =
        // courseLength·accel. For example, courseLength 300 with duration 0.8 gives a speed of
        // 375, and accel 0.1 gives 375^2/(2·300·0.1) = 2343.75.
        var courseLength = Utility.EffectiveTiles(finalPath.Count - 1, utd.GetBaseSpeed(), utd.GetRoadSpeed()) * HexLayout.Default.HexWidth();
        var tileTravelSpeed = courseLength / tileTravelDuration;
        var acceleration = tileTravelSpeed * tileTravelSpeed / (2f * courseLength * accel);
        // The braking rate uses the same formula with decel and is negative, so it lowers the
        // velocity when added.
        var deceleration = -(tileTravelSpeed * tileTravelSpeed) / (2f * courseLength * decel);

        // Both values carry over from one segment to the next. The speed at a corner therefore
        // flows into the following segment, and all effect start times are measured from the start
        // of the course.
        var courseElapsedTime = 0f;
        var residualVelocity = 0f;

        var animFrames = new List<UnitSequenceFrame>();
        Maybe<float> bunkerDestroyedTime = MaybeHelper.None;

        // Each pair of consecutive corners is one straight segment. With N corners there are N-1
        // segments, and the last one has cornerI == N-2.
        for (int cornerI = 0; cornerI < corners.Count - 1; cornerI++)
        {
            var srcHex = corners[cornerI];
            var dstHex = corners[cornerI + 1];

            // dir is the sign of the change in R. It picks the up, down or level variants of the
            // dust, step and tread sprites.
            var dir = dstHex.R > srcHex.R ? 1 : dstHex.R < srcHex.R ? -1 : 0;
            var isFirstCorner = cornerI == 0;
            var isLastCorner = cornerI == (corners.Count - 2);

            var srcPos = HexToScreen(srcHex);
            var dstPos = HexToScreen(dstHex);
            var unitDirection = (dstPos - srcPos).Normalized();

            var dist = (dstPos - srcPos).Length();

            var travelled = 0f;

            // reverse smooth into stopping for targets
            var maxSpeed = isLastCorner ? 0 : (tileTravelSpeed * cornerAccelPercent);

            // While this is None the unit accelerates or cruises. Once set, it holds one constant
            // braking rate until the segment ends.
            Maybe<float> currentAccel = MaybeHelper.None;

            // Index of this segment's first frame. The step sprite and alpha passes below
            // overwrite frames from here onward.
            var startCorner = animFrames.Count;

            var shifted = false;
            var reached = false;
            var halt = false;

            // Departure dust at the segment start, timed to the moment the segment begins. It is
            // skipped on the first segment when the unit leaves a carrier.
            if ((isVehicle || isInf) && !(isFirstCorner && startsInUnit))
            {
                Texture[] skidTexture;

                if (dir > 0)
                {
                    skidTexture = GameAccessors.GetSpriteSheets().Assets.Effects.Dust.DepartUp;
                }
                else if (dir < 0)
                {
                    skidTexture = GameAccessors.GetSpriteSheets().Assets.Effects.Dust.DepartDown;
                }
                else
                {
                    skidTexture = GameAccessors.GetSpriteSheets().Assets.Effects.Dust.DepartLevel;
                }

                CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Below, srcPos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), skidTexture, courseElapsedTime);
            }

            // From the second segment on, vehicles hold still at the corner for two frames, facing
            // the new direction, before driving off. Each held frame adds tileDuration to the
            // course time.
            if (isVehicle && cornerI != 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    animFrames.Add(new UnitSequenceFrame(
                        srcPos, GetMirrorForDirection(dstHex - srcHex, unit.Owner),
                        MaybeHelper.None, MaybeHelper.None, 1f, MaybeHelper.None, MaybeHelper.None, Vector2.Zero, 0f, 0f));
                    courseElapsedTime += tileDuration;
                }
            }

            while (!halt) // iterative integration
            {
                // When not yet braking and faster than the exit speed, this works out the distance
                // braking at the full rate would cover. If that reaches the remaining distance, it
                // switches to the constant rate a = (max^2 - v^2)/(2·remaining). That rate lands
                // at exactly maxSpeed on the segment end.
                if ((!currentAccel.HasValue() && residualVelocity > maxSpeed))
                {
                    var tRemain = (maxSpeed - residualVelocity) / deceleration;

                    if ((residualVelocity * tRemain + .5f * deceleration * tRemain * tRemain) >= dist - travelled)
                    {
                        currentAccel = (maxSpeed - residualVelocity) * (maxSpeed + residualVelocity) / 2f / (dist - travelled);
                    }
                }

                if (currentAccel.HasValue())
                {
                    // The distance covered in one frame under constant braking is clamped at zero,
                    // so the unit never steps backwards.
                    travelled += Math.Max(0f, residualVelocity * tileDuration + .5f * currentAccel.GetValue() * tileDuration * tileDuration);
                    residualVelocity += currentAccel.GetValue() * tileDuration;
                }
                else
                {
                    // The unit accelerates only for the part of the frame needed to reach
                    // tileTravelSpeed and cruises at that speed for the rest. At top speed
                    // maxAccelTime is 0 and the whole frame is cruise.
                    var maxAccelTime = Math.Min(tileDuration, (tileTravelSpeed - residualVelocity) / acceleration);
                    var remainingAccelTime = tileDuration - maxAccelTime;

                    travelled += residualVelocity * maxAccelTime + .5f * acceleration * maxAccelTime * maxAccelTime;
                    residualVelocity += acceleration * maxAccelTime;

                    travelled += residualVelocity * remainingAccelTime;
                }

                // The segment ends once its length is covered or braking has brought the speed
                // down to the exit speed. Snapping the distance and speed means the last frame
                // sits on the corner and the next segment starts at exactly maxSpeed.
                if (travelled >= dist || (currentAccel.HasValue() && residualVelocity <= maxSpeed))
                {
                    travelled = dist;
                    residualVelocity = maxSpeed;
                    halt = true;
                }

                float dir16 = 0f, dir64 = 0f;

                // heli
                if (utd.IsHelicopter())
                {
                    // The helicopter tilt grows with the eased ratio of current speed to top
                    // speed. The base angle is 20 degrees on a same-R segment and 40 otherwise,
                    // halved for transportable types, and turned into radians. dir64 scales -15 by
                    // the same ratio. Other units keep both at 0.
                    var cur16 = Utility.EaseInOut(residualVelocity / tileTravelSpeed);
                    dir16 = (srcHex.R == dstHex.R ? 20 : 40) * (utd.IsTransportable ? 0.5f : 1f) * (float)(Math.PI / 180.0) * cur16;
                    dir64 = -15f * cur16;
                }

                Vector2 pos = srcPos + unitDirection * travelled;

                animFrames.Add(new UnitSequenceFrame(pos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), MaybeHelper.None, MaybeHelper.None, 1f, MaybeHelper.None, MaybeHelper.None, Vector2.Zero, dir16, dir64));

                courseElapsedTime += tileDuration;

                // The rest effect is placed once per segment, backdated by 3/AnimationFrameRate.
                // courseElapsedTime runs over the whole course, so later segments pass this test
                // on their first frame.
                if (!shifted && courseElapsedTime >= 11f / GameConstants.AnimationFrameRate)
                {
                    var restStart = courseElapsedTime - 3f / GameConstants.AnimationFrameRate;
                    CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Below, pos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), animSet.Rest, restStart);
                    shifted = true;
                }

                // Triggers on the first frame whose position maps into the destination hex. On the
                // last segment, any control point that changes team sets PendingCapture, with a
                // delay equal to the number of frames so far divided by SequenceFrameRate.
                if (!reached && ScreenToHex(pos) == dstHex)
                {
                    reached = true;
                    if (isLastCorner && unitMotionNewGameState.HasValue())
                    {
                        for (int i = 0; i < this.session.controlPoints.Length; i++)
                        {
                            if (this.session.controlPoints[i].currentTeam != unitMotionNewGameState.GetValue().controlPoints[i].currentTeam)
                            {
                                this.PendingCapture = new PointCaptureAnimationState(0f, animFrames.Count / GameConstants.SequenceFrameRate, unit.Owner, unitMotionNewGameState.GetValue());
                                break;
                            }
                        }
                    }
                }

                // For the queen this records the course time at which the unit comes within 130
                // screen units of the final hex. It is recorded once, and that time is later
                // written into the frame cycle.
                if (utd.Movement == MovementRules.MyriadQueen && !bunkerDestroyedTime.HasValue() && isLastCorner && travelled > dist - 130f)
                {
                    bunkerDestroyedTime = courseElapsedTime;
                }
            }

            // Arrival dust is drawn above the unit at the segment end. It is left out only when
            // the last segment enters a unit or bunker.
            if ((isVehicle || isInf) && !(isLastCorner && endsInUnit))
            {
                Texture[] skidTexture;

                if (dir > 0)
                {
                    skidTexture = GameAccessors.GetSpriteSheets().Assets.Effects.Dust.ArriveUp;
                }
                else if (dir < 0)
                {
                    skidTexture = GameAccessors.GetSpriteSheets().Assets.Effects.Dust.ArriveDown;
                }
                else
                {
                    skidTexture = GameAccessors.GetSpriteSheets().Assets.Effects.Dust.ArriveUp;
                }
                CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Above, dstPos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), skidTexture, courseElapsedTime);
            }

            // Each infantry step texture covers two frames, starting at the segment's first frame.
            // If the segment is shorter than twice the texture count, frames standing at dstPos
            // are appended. For example, 6 textures over 10 frames fill indices 0–11 and add two
            // frames. Overlays come from Spawn only where that array has an entry.
            if (isInf)
            {
                // infantry
                Texture[] stepTextures = animSet.Shoot;
                Texture[] stepTopTexture = animSet.Spawn;
                for (int i = 0; i < stepTextures.Length; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int index = startCorner + i * 2 + j;

                        if (index >= animFrames.Count)
                        {
                            animFrames.Add(new UnitSequenceFrame(dstPos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), MaybeHelper.None, MaybeHelper.None, 1f, MaybeHelper.None, MaybeHelper.None, Vector2.Zero, 0f, 0f));
                        }

                        animFrames[index].Sprite = stepTextures[i];

                        if (i < stepTopTexture.Length)
                        {
                            animFrames[index].Overlay = stepTopTexture[i];
                        }
                    }
                }
            }
            else if (isVehicle)
            {
                Texture[] stepTextures;
                // The first segment picks a drive sprite from its own direction. Later segments
                // pick a turning sprite from the R change of the previous segment.
                if (isFirstCorner)
                {
                    if (dir > 0)
                    {
                        stepTextures = animSet.Hit;
                    }
                    else if (dir < 0)
                    {
                        stepTextures = animSet.Build;
                    }
                    else
                    {
                        stepTextures = animSet.Shoot;
                    }
                }
                else
                {
                    var lastDir = isFirstCorner ? 0 : corners[cornerI].R - corners[cornerI - 1].R;

                    if (lastDir > 0)
                    {
                        stepTextures = animSet.Build;
                    }
                    else if (lastDir < 0)
                    {
                        stepTextures = animSet.Hit;
                    }
                    else
                    {
                        stepTextures = animSet.Salute;
                    }
                }

                // Unlike infantry, vehicle step sprites only overwrite frames that already exist.
                // Textures beyond twice the segment's frame count are dropped.
                for (int i = 0; i < stepTextures.Length; i++)
                {
                    int index = startCorner + i * 2;
                    if (index < animFrames.Count)
                    {
                        animFrames[index].Sprite = stepTextures[i];
                    }
                    if (index + 1 < animFrames.Count)
                    {
                        animFrames[index + 1].Sprite = stepTextures[i];
                    }
                }

                // treads at destination
                if (isLastCorner && !endsInUnit)
                {
                    // The final stop appends two frames per tread texture, standing at dstPos. The
                    // tint loops below find them by counting back 2×Length frames from the end, so
                    // nothing may be appended between these steps.
                    if (dir > 0)
                    {
                        stepTextures = animSet.Build;
                    }
                    else if (dir < 0)
                    {
                        stepTextures = animSet.Hit;
                    }
                    else
                    {
                        stepTextures = animSet.Salute;
                    }

                    for (int i = 0; i < stepTextures.Length; i++)
                    {
                        animFrames.Add(new UnitSequenceFrame(dstPos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), stepTextures[i], MaybeHelper.None, 1f, MaybeHelper.None, MaybeHelper.None, Vector2.Zero, 0f, 0f));
                        animFrames.Add(new UnitSequenceFrame(dstPos, GetMirrorForDirection(dstHex - srcHex, unit.Owner), stepTextures[i], MaybeHelper.None, 1f, MaybeHelper.None, MaybeHelper.None, Vector2.Zero, 0f, 0f));
                    }
                    // The tint reads its textures by the step index, so it relies on the icon's
                    // Build, Hit and Salute arrays being at least as long as the chosen step
                    // array.
                    var trackColorSw = GetUnitIcon(unit, MaybeHelper.None);
                    if (trackColorSw.HasValue())
                    {
                        var trackColor = trackColorSw.GetValue();

                        Texture[] trackColorTextures;
                        if (dir > 0)
                        {
                            trackColorTextures = trackColor.Animations.Build;
                        }
                        else if (dir < 0)
                        {
                            trackColorTextures = trackColor.Animations.Hit;
                        }
                        else
                        {
                            trackColorTextures = trackColor.Animations.Salute;
                        }

                        for (int i = 0; i < stepTextures.Length; i++)
                        {
                            // With 4 step textures the appended block is the last 8 frames. Frames
                            // 2i and 2i+1 of that block get texture i as their Shadow, plus the
                            // icon's Offset.
                            animFrames[(animFrames.Count - (stepTextures.Length * 2)) + i * 2].Shadow = trackColorTextures[i];
                            animFrames[(animFrames.Count - (stepTextures.Length * 2)) + i * 2 + 1].Shadow = trackColorTextures[i];

                            animFrames[(animFrames.Count - (stepTextures.Length * 2)) + i * 2].Offset = trackColor.Offset;
                            animFrames[(animFrames.Count - (stepTextures.Length * 2)) + i * 2 + 1].Offset = trackColor.Offset;
                        }

                        // An override adds a Highlight layer to the same appended frames, chosen
                        // by the same dir rule.
                        if (trackColor.Override.HasValue())
                        {
                            if (dir > 0)
                            {
                                trackColorTextures = trackColor.Override.GetValue().Build;
                            }
                            else if (dir < 0)
                            {
                                trackColorTextures = trackColor.Override.GetValue().Hit;
                            }
                            else
                            {
                                trackColorTextures = trackColor.Override.GetValue().Salute;
                            }

                            for (int i = 0; i < stepTextures.Length; i++)
                            {
                                animFrames[(animFrames.Count - (stepTextures.Length * 2)) + i * 2].Highlight = trackColorTextures[i];
                                animFrames[(animFrames.Count - (stepTextures.Length * 2)) + i * 2 + 1].Highlight = trackColorTextures[i];
                            }
                        }
                    }
                }
            }

            // Alphas are eased over the first third of the segment's frames when leaving a carrier,
            // or the last third (reversed) when boarding. For example, 30 frames give dur = 10 with
            // weights EaseInOut(i/10). If a single segment both starts and ends in a unit, only the
            // start is eased.
            if (isFirstCorner && startsInUnit)
            {
                // Integer division: a segment with fewer than 3 frames gets dur 0 and no easing.
                int dur = (animFrames.Count - startCorner) / 3;

                for (int i = 0; i < dur; i++)
                {
                    animFrames[startCorner + i].Alpha = Utility.EaseInOut(i / (float)dur);
                }
            }
            else if (endsInUnit && isLastCorner)
            {
                int dur = (animFrames.Count - startCorner) / 3;

                for (int i = 0; i < dur; i++)
                {
                    // Boarding counts back from the last frame. The final frame gets EaseInOut(0),
                    // so the fade finishes as the unit arrives.
                    animFrames[(animFrames.Count - 1) - i].Alpha = Utility.EaseInOut(i / (float)dur);
                }
            }
        }

        // The frames are handed over in order. The resting facing is set to the last frame's
        // mirror so the unit stays turned toward its final direction.
        ar.StartSequence(animFrames.ToArray());
        ar.Facing = animFrames.Last().Flip;

        if (bunkerDestroyedTime.HasValue() && ar.FrameCycle.HasValue())
        {
            // This stores the negated arrival time from the queen pass as the frame cycle's
            // elapsed value. It applies only when both that time and a frame cycle exist.
            ar.FrameCycle.GetValue().Elapsed = -bunkerDestroyedTime.GetValue();
        }

        if (endsInUnit)
        {
            // A unit that boarded or entered a bunker has its own animation retired after its
            // sequence is started.
            RetireUnitAnimation(unit);
        }

        if (ar.Angle.HasValue() || ar.Weight.HasValue())
        {
            var tracksBg = new List<Texture>();
            var tracksFg = new List<Texture>();

            if (ar.Angle.HasValue())
            {
                // A stored time becomes a frame index by multiplying by AnimationFrameRate and
                // clamping to the sprite range. Skip then drops frames that have already played.
                // At 24 frames per second, 0.25 gives index 6.
                var pointIndex = Utility.Clamp((int)(ar.Angle.GetValue() * GameConstants.AnimationFrameRate), 0, GameAccessors.GetSpriteSheets().Assets.Effects.TrackStartFront.Length - 1);
                tracksBg.AddRange(Enumerable.Skip(GameAccessors.GetSpriteSheets().Assets.Effects.TrackStartBack, pointIndex));
                tracksFg.AddRange(Enumerable.Skip(GameAccessors.GetSpriteSheets().Assets.Effects.TrackStartFront, pointIndex));
            }

            if (ar.Angle.HasValue() || ar.Weight.HasValue())
            {
                // This runs whenever either value is set. With only Angle set, Weight falls back
                // to 0, so the end track plays from its first frame.
                var pointIndex = Utility.Clamp((int)(ar.Weight.GetValueOrDefault(0f) * GameConstants.AnimationFrameRate), 0, GameAccessors.GetSpriteSheets().Assets.Effects.TrackEndFront.Length - 1);
                tracksBg.AddRange(Enumerable.Skip(GameAccessors.GetSpriteSheets().Assets.Effects.TrackEndBack, pointIndex));
                tracksFg.AddRange(Enumerable.Skip(GameAccessors.GetSpriteSheets().Assets.Effects.TrackEndFront, pointIndex));
            }

            SortingLayer destinationUnitTextureLayer;

            // Helicopters with IsFlipped false draw on the flying layer. All other units use the
            // ground vertical layer.
            if (utd.IsHelicopter() && !unit.IsFlipped)
            {
                destinationUnitTextureLayer = SortingLayer.FlyingVerticalElement;
            }
            else
            {
                destinationUnitTextureLayer = SortingLayer.VerticalElement;
            }

            // Track effects are placed at the start hex, finalPath[0], starting at time 0 and
            // unmirrored. The stored values are cleared afterwards so the effects are not created
            // again on the next move.
            var destination = HexToScreen(finalPath[0]);
            CreateSingleHexEffect(destinationUnitTextureLayer, SortingSubLayer.Below, destination, Mirror.None, tracksBg.ToArray(), 0f);
            CreateSingleHexEffect(destinationUnitTextureLayer, SortingSubLayer.Above, destination, Mirror.None, tracksFg.ToArray(), 0f);

            ar.Angle = MaybeHelper.None;
            ar.Weight = MaybeHelper.None;
        }

        if (ar.Slide.HasValue())
        {
            var frames = new List<Texture>();
            // The slide effect plays the rest of its start frames from the stored time, then its
            // full loop frames.
            var pointIndex = Utility.Clamp((int)(ar.Slide.GetValue().Time * GameConstants.AnimationFrameRate), 0, GameAccessors.GetSpriteSheets().Assets.Effects.SlideStart.Length - 1);
            frames.AddRange(Enumerable.Skip(GameAccessors.GetSpriteSheets().Assets.Effects.SlideStart, pointIndex));
            frames.AddRange(GameAccessors.GetSpriteSheets().Assets.Effects.SlideLoop);

            SortingLayer destinationUnitTextureLayer;

            if (utd.IsHelicopter() && !unit.IsFlipped)
            {
                destinationUnitTextureLayer = SortingLayer.FlyingVerticalElement;
            }
            else
            {
                destinationUnitTextureLayer = SortingLayer.VerticalElement;
            }

            var destination = HexToScreen(finalPath[0]);
            CreateSingleHexEffect(destinationUnitTextureLayer, SortingSubLayer.Above, destination, Mirror.None, frames.ToArray(), 0f);

            ar.Slide = MaybeHelper.None;
        }

        Maybe<Sound> sound = MaybeHelper.None;

        // Infantry sound depends on boarding, then leaving, then plain marching. Wheeled sound is
        // light by classification, heavy by price above 1 or the one listed type, else normal.
        // Tracked sound is heavy for the three heavy classifications. Helicopter hitboxes not
        // listed leave no sound.
        switch (utd.Movement)
        {
        case MovementRules.Infantry:
            if (endsInUnit)
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.InfantryEmbark;
            }
            else if (startsInUnit)
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.InfantryDisembark;
            }
            else
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.InfantryMarch;
            }
            break;
        case MovementRules.WheeledVehicle:
            if (utd.Classification == SpecialUnitKind.LightWheeled)
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.WheeledLight;
            }
            else if (utd.Price > 1 || unitType == UnitType.USSR_Artillery_BM21)
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.WheeledHeavy;
            }
            else
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.Wheeled;
            }
            break;
        case MovementRules.TrackedVehicleSlow:
            if (utd.Classification == SpecialUnitKind.HeavyTank || utd.Classification == SpecialUnitKind.SuperHeavyTank || utd.Classification == SpecialUnitKind.AssaultGun)
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.TrackedSlowHeavy;
            }
            else
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.TrackedSlow;
            }
            break;
        case MovementRules.TrackedVehicleFast:
            if (utd.Classification == SpecialUnitKind.HeavyTank || utd.Classification == SpecialUnitKind.SuperHeavyTank || utd.Classification == SpecialUnitKind.AssaultGun)
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.TrackedFastHeavy;
            }
            else
            {
                sound = GameAccessors.GetSoundBank().Sounds.Movement.TrackedFast;
            }
            break;
        case MovementRules.Helicopter:
            switch (utd.Hitbox)
            {
            case AircraftClass.Wheel:
                sound = GameAccessors.GetSoundBank().Sounds.Movement.HelicopterWheel;
                break;
            case AircraftClass.Jet:
                sound = GameAccessors.GetSoundBank().Sounds.Movement.HelicopterJet;
                break;
            case AircraftClass.Transport:
                sound = GameAccessors.GetSoundBank().Sounds.Movement.HelicopterTransport;
                break;
            case AircraftClass.Light:
                sound = GameAccessors.GetSoundBank().Sounds.Movement.HelicopterLight;
                break;
            }
            break;
        case MovementRules.MyriadSwarm:
            sound = GameAccessors.GetSoundBank().Sounds.Movement.Swarm;
            break;
        case MovementRules.MyriadQueen:
            sound = GameAccessors.GetSoundBank().Sounds.Movement.Queen;
            break;
        }

        if (sound.HasValue())
        {
            var facingLeft = ar.Facing == Mirror.X;
            // The sound plays only if some course hex is visible to the player team. It pans left
            // when the final facing is Mirror.X.
            PlaySoundIfVisible(sound.GetValue(), finalPath, 0f, facingLeft);
        }
    }

    /// <summary>
    /// Plays only if the given hex is in the player team's visible set. There is no positional
    /// check beyond that.
    /// </summary>
    void PlaySoundAtHex(Sound id, Hex location, float delay, bool facingLeft)
    {
        if (CollectTeamHexes(PlayerTeam).Contains(location))
        {
            Audio.PlaySound(id, false, 0f, delay, facingLeft, 1f);
        }
    }

    /// <summary>
    /// Plays the sound once if any hex of the course, start or end included, is visible to the
    /// player team.
    /// </summary>
    void PlaySoundIfVisible(Sound id, IEnumerable<Hex> courseHexes, float delay, bool facingLeft)
    {
        var seenMap = CollectTeamHexes(PlayerTeam);
        if (courseHexes.Any(hex => seenMap.Contains(hex)))
        {
            Audio.PlaySound(id, false, 0f, delay, facingLeft, 1f);
        }
    }

    #endregion

    #region state changes

    /// <summary>
    /// Once SelectedTeam is set it never changes, and the check applies only to control-point
    /// objectives. Orange cannot be chosen until the objective's Captured flag is set. A team is
    /// chosen only if it holds every control point. With an empty control point array, All returns
    /// true and the prospective team is chosen.
    /// </summary>
    void UpdateDominantTeam(Team prospectiveTeam)
    {
        var team = prospectiveTeam;

        if (this.SelectedTeam.HasValue())
        {
            return;
        }

        if (this.session.CurrentMission().Objective.IsControlPoints())
        {

            if (team == Team.Orange && !this.session.CurrentMission().Objective.AsControlPoints().Captured)
            {
                return;
            }

            if (System.Linq.Enumerable.All(this.session.controlPoints, c => c.currentTeam.HasValue() && c.currentTeam.GetValue() == team))
            {
                this.SelectedTeam = team;
            }
        }
    }
    #endregion

    #region animation utility

    #region drawing

    /// <summary>
    /// Works out the sprite's top-left offset on a frame centred at (512, 512). For an origin of
    /// (100, 200) and width 300, the result is (-412, -312) unmirrored. With Mirror.X the x becomes
    /// 512 - 100 - 300 = 112, which flips the sprite horizontally around the centre.
    /// </summary>
    public static Vector2 GetFrameOffset(Texture txt, Mirror mirror)
    {
        Vector2 alignPoint = new Vector2(-512, -512) + txt.DrawingOrigin;

        if (mirror == Mirror.X)
        {
            alignPoint = new Vector2(512 - txt.DrawingOrigin.X - txt.ImageSizeInPixels.X, -512 + txt.DrawingOrigin.Y);
        }

        return alignPoint;
    }

    #endregion

    #region input

    /// <summary>
    /// Counts the session units that the filter accepts for a destroy-specific-enemies objective,
    /// and 0 for any other objective.
    /// </summary>
    public int CountMatchingUnits()
    {
        if (this.session.CurrentMission().Objective.IsDestroySpecificEnemies())
        {
            var filter = new AbilityUnitFilter();
            filter.Objective = this.session.CurrentMission().Objective.AsDestroySpecificEnemies();
            return System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(this.session.GetUnits(), filter.IsOrangeObjectiveUnit));
        }

        return 0;
    }

    /// <summary>
    /// Only a right click with a hex does anything. If the hex holds a unit of a visible type in
    /// the new state, the camera follows that unit's Id. Otherwise the camera focus is reset.
    /// </summary>
    void HandleTapOnHex(Session commandViewNewGameState, Maybe<Hex> hex)
    {
        Hex specifiedCursorHex;
        if (InputHelper.IsMouseButtonPressed(MouseButton.Right) && hex.TryGetValue(out specifiedCursorHex))
        {
            Unit entity;
            if (commandViewNewGameState.FindUnitAt(specifiedCursorHex).TryGetValue(out entity) && UnitTypes.GetDefinition(entity.Type).IsVisible)
            {
                ApplyCameraFocus(CameraFocus.CreateForUnitId(entity.Id, MaybeHelper.None));
                return;
            }
            ResetCameraFocus();
        }
    }
    #endregion

    #region level

    public static void HighlightHex(Hex hex, Color color)
    {
        var ax = new HexSet();
        ax.Add(hex);
        MissionScreen.DrawHexBorders(ax, color);
    }

    /// <summary>
    /// For each hex, an edge is drawn only where the neighbour across it is outside the set, so a
    /// group of hexes gets one outer outline. Each edge quad lies between radii 70 and 78 along
    /// directions 30 degrees either side of the neighbour, and its inner edge is lengthened by 8
    /// units at each end.
    /// </summary>
    public static void DrawHexBorders(BoundsShape hexes, Color color)
    {
        foreach (Hex hex in hexes)
        {
            var p = HexToScreen(hex);

            for (int i = 0; i < 6; i++)
            {
                var rot = new HexRotation(i);
                var neighbor = hex + new Hex(1, 0).Rotated(rot);

                if (!hexes.Contains(neighbor))
                {
                    var d0 = 70f;
                    var d1 = 78f;

                    var d0norm = new Vector2(1, 0).Rotated(rot.ToRadians() - (float)(Math.PI / 6));
                    var d1norm = new Vector2(1, 0).Rotated(rot.ToRadians() + (float)(Math.PI / 6));

                    var a = p + d0norm * d0 + (d0norm - d1norm) * 8;
                    var b = p + d0norm * d1;
                    var c = p + d1norm * d1;
                    var d = p + d1norm * d0 - (d0norm - d1norm) * 8;

                    SpriteBatch.DrawColoredQuad(color, a, b, c, d);
                }
            }
        }
    }

    /// <summary>
    /// The ability index comes from the view's count. It yields None when there is no count or the
    /// index is outside the unit type's Abilities array.
    /// </summary>
    Maybe<UnitAbility> GetUnitAbility(Unit unit)
    {
        var utd = UnitTypes.GetDefinition(unit.Type);
        int index;
        if (GetView().GetCount().TryGetValue(out index) && index >= 0 && index < utd.Abilities.Length)
        {
            return utd.Abilities[index];
        }

        return MaybeHelper.None;
    }

    /// <summary>
    /// Builds one icon pair per status that applies, in a fixed order, so several can appear
    /// together. Each pair holds normal and hover textures and two strings from the resource table.
    /// </summary>
    List<TexturePair> BuildUnitCommands(Unit unit)
    {
        var context = new UnitCommandContext();
        context.Unit = unit;
        var ud = UnitTypes.GetDefinition(unit.Type);
        var options = new List<TexturePair>();

        if (Enumerable.Any(ud.Abilities, DelegateCache.Instance.IsAbilityAvailable) && !unit.HasCommandAura)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Ability.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Ability.Hover, ResourceStrings.DecodeString(604509532), ResourceStrings.DecodeString(604509519)));
        }

        if (unit.IsCommander && unit.CooldownTurns < 2)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Ability.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Ability.Hover, ResourceStrings.DecodeString(604509851), ResourceStrings.DecodeString(604509828)));
        }

        if (this.session.IsConcealedAt(unit.Location, unit.Type))
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Concealed.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Concealed.Hover, ResourceStrings.DecodeString(604509907), ResourceStrings.DecodeString(604509757)));
        }

        if (ud.IsHelicopter() && unit.IsFlipped)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Land.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Land.Hover, ResourceStrings.DecodeString(604509819), ResourceStrings.DecodeString(604509806)));
        }

        if (ud.IsHelicopter() && !unit.IsFlipped)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.TakeOff.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.TakeOff.Hover, ResourceStrings.DecodeString(604510107), ResourceStrings.DecodeString(604510094)));
        }

        if (ud.Movement == MovementRules.MyriadSwarm)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Swarm.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Swarm.Hover, ResourceStrings.DecodeString(604510164), ResourceStrings.DecodeString(604510146)));
        }

        if (unit.IsOnCooldown())
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Cooldown.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Cooldown.Hover, ResourceStrings.DecodeString(604509982), ResourceStrings.DecodeString(604509962)));
        }

        if (System.Linq.Enumerable.Any(ud.Abilities, context.IsFreeAbility))
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.FreeAbility.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.FreeAbility.Hover, ResourceStrings.DecodeString(604510026), ResourceStrings.DecodeString(604510388)));
        }

        if (unit.IsDisabled)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Disabled.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Disabled.Hover, ResourceStrings.DecodeString(604510337), ResourceStrings.DecodeString(604510455)));
        }

        if (unit.Type == UnitType.Enemy_Infantry_AntiSwarmTeam)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.AntiSwarm.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.AntiSwarm.Hover, ResourceStrings.DecodeString(604510420), ResourceStrings.DecodeString(604510402)));
        }

        if (!unit.IsActive && unit.IsVisible)
        {
            options.Add(new TexturePair(GameAccessors.GetSpriteSheets().Interface.CommandIcons.Inactive.Normal, GameAccessors.GetSpriteSheets().Interface.CommandIcons.Inactive.Hover, ResourceStrings.DecodeString(604510226), ResourceStrings.DecodeString(604510328)));
        }

        return options;
    }

    /// <summary>
    /// Campaign and Skirmish missions mirror every team except Red. Mirrored missions do the
    /// opposite. Any other environment throws.
    /// </summary>
    Mirror GetMirrorForTeam(Team playerTeam)
    {
        switch (this.session.CurrentMission().Environment)
        {
        case MissionType.Campaign:
        case MissionType.Skirmish:
            if (playerTeam != Team.Red)
            {
                return Mirror.X;
            }
            else
            {
                return Mirror.None;
            }
        case MissionType.Mirrored:
            if (playerTeam != Team.Red)
            {
                return Mirror.None;
            }
            else
            {
                return Mirror.X;
            }
        default:
            throw new UnsupportedShapeException();
        }
    }

    /// <summary>
    /// 2Q + R is the sign of the step's horizontal screen component. For example, (1,0) gives 2 and
    /// no mirror, and (0,-1) gives -1 and Mirror.X. (1,-2) gives 0, a purely vertical step, which
    /// falls back to the team's default mirror.
    /// </summary>
    Mirror GetMirrorForDirection(Hex vector, Team team)
    {
        var xvect = vector.Q * 2 + vector.R;

        if (xvect < 0)
        {
            return Mirror.X;
        }
        else if (xvect > 0)
        {
            return Mirror.None;
        }
        else
        {
            return GetMirrorForTeam(team);
        }
    }
    #endregion
    #endregion
}
