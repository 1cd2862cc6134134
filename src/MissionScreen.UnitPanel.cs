/*
 * Draws the mission screen's unit panel for one unit and handles its input in the same pass. The
 * pass covers the frame, name and health bar, a grid of transport slots for the carrier's
 * passengers, an offscreen portrait scene, and a column of ability cards. Clicks and hotkeys on
 * passenger slots refocus the camera or set Planner while the slots are drawn. Holding or clicking
 * ability cards updates HoverTime, HoverCount and SelectedUnit, which carry across frames. The
 * portrait scene is rendered into OverlayGrid's target, then taken back with TakeTarget and
 * composited at a fixed origin through a multi-texture shader.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public sealed partial class MissionScreen : IScreen
{
    /// <summary>
    /// Called once per frame. deltaTime advances the ability hold timer, and targetHex is stored
    /// into PendingHex when a targeted ability is picked. All drawing and all input reactions for
    /// the panel happen inside this single call.
    /// </summary>
    private void DrawUnitPanel(Session currentSession, float deltaTime, Unit unit, Maybe<Hex> targetHex)
    {
        // The filter is bound to the unit here so that its IsAdjacentToUnit method can later serve
        // as the predicate that decides whether the unit stands next to a hive hex.
        AdjacentHexFilter filter = new AdjacentHexFilter();
        filter.Unit = unit;
        UnitTypeDefinition definition = UnitTypes.GetDefinition(unit.Type);
        // Units whose Price is above 3 count as large. This flag picks the background and frame
        // textures and sets the starting Y of the ability cards (752 against 932).
        bool isLarge = definition.Price > 3;
        SpriteBatch.DrawTextureAt(unit.Owner == PlayerTeam
            ? (isLarge ? GameAccessors.GetSpriteSheets().Interface.cde.coh : GameAccessors.GetSpriteSheets().Interface.cde.cof)
            : (isLarge ? GameAccessors.GetSpriteSheets().Interface.cde.coi : GameAccessors.GetSpriteSheets().Interface.cde.cog), Vector2.Zero);

        bool isMoving = definition.Movement != default(MovementRules);
        // Width of the health bar, which also bounds the name text. Example: a moving unit with
        // defense 2 and total cost 1 gives 28 * 3 + 54 = 138; the same values for a non-moving
        // unit give 32 * 3 + 46 = 142.
        int barWidth = (isMoving ? 28 : 32) * (definition.GetDefenseValue() + unit.GetTotalCost()) + (isMoving ? 54 : 46);
        // With a short name there are two lines: the short name, then the fallback name, which is
        // limited to 586 - barWidth so it stops before the health bar. Without a short name, a
        // single fallback line sits between the two positions.
        if (definition.ShortName.HasValue())
        {
            StyleFactory.DrawFittedText(definition.ShortName.GetValue().ToUpper(), new Vector2(100f, 2182f), TextAlignment.Left, false, int.MaxValue);
            StyleFactory.DrawFittedText(definition.FallbackName.ToUpper(), new Vector2(100f, 2138f), TextAlignment.Left, true, 586 - barWidth);
        }
        else
        {
            StyleFactory.DrawFittedText(definition.FallbackName.ToUpper(), new Vector2(100f, 2161f), TextAlignment.Left, false, int.MaxValue);
        }
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.cde.cop, GameAccessors.GetSpriteSheets().Interface.cde.cop.DrawingOrigin);

        // Untargetable units get no health bar. For all others the bar is right-aligned so that
        // its right edge always lands at x = 710, whatever barWidth is.
        if (definition.GetTargetClass() != TargetClass.Untargetable)
        {
            Bounds2 healthBounds = Bounds2.WithSize(710 - barWidth, 2134f, barWidth, GameAccessors.GetSpriteSheets().Interface.cde.coq.GetHeight());
            SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.cde.coq, Color.White, healthBounds);
            StyleFactory.DrawHealthBar(new SpriteSource(SortableSprite.Display), healthBounds.Center + new Vector2(0f, -22f), RenderLayer.Overlay,
                unit.Owner == PlayerTeam ? TeamSide.Friendly : TeamSide.Enemy, isMoving, unit.MaxHealth, definition.GetDefenseValue(),
                unit.GetTotalCost(), unit.GetTotalCost(), 1f, TextAlignment.Center);
        }

        // The carrier is the unit transporting this one, or the unit itself when there is none.
        // The grid therefore shows either this unit's own passengers or the units riding alongside
        // it.
        Unit carrier = session.FindCarrier(unit.Id).GetValueOrDefault(unit);
        UnitTypeDefinition carrierDefinition = UnitTypes.GetDefinition(carrier.Type);
        // ViewBounds is reset each frame and grows as the union of every passenger slot drawn. It
        // is used below to tell a click on a slot from a click on the rest of the panel.
        ViewBounds = Bounds2.Undefined;
        Vector2 slotOrigin = new Vector2(720f, 1310f);
        // The carrier's Price serves as the number of transport slots. Carriers with Price 0 skip
        // the whole slot grid, header and panel click.
        if (carrierDefinition.Price > 0)
        {
            int firstSlot = 0;
            int lastSlot = carrierDefinition.Price;
            // A carrier with more than three slots shows only one row of three when a passenger is
            // selected. The row is chosen from the capacity taken by the passengers ahead of this
            // unit. Example: Price 6, passengers with capacities 2, 2 and 1, and this unit is the
            // third, so slotsBefore = 4 and slots 3 to 6 are shown.
            if (carrier != unit && carrierDefinition.Price > 3)
            {
                int slotsBefore = 0;
                foreach (Unit passenger in carrier.ChildUnits)
                {
                    if (passenger == unit)
                    {
                        break;
                    }
                    slotsBefore += UnitTypes.GetDefinition(passenger.Type).GetTransportCapacity();
                }
                if (slotsBefore >= 3)
                {
                    firstSlot = 3;
                }
                else
                {
                    lastSlot = 3;
                }
            }

            // Hotkeys are assigned in child order, and the enum value is stepped by one per
            // passenger. Passenger1 therefore always maps to the first child, even when that
            // child's slot is not visible.
            LogicalHotkey hotkey = LogicalHotkey.Passenger1;
            int slot = 0;
            foreach (Unit passenger in carrier.ChildUnits)
            {
                UnitTypeDefinition passengerDefinition = UnitTypes.GetDefinition(passenger.Type);
                int span = passengerDefinition.GetTransportCapacity();
                bool isCurrent = passenger == unit;
                bool select = false;
                // Only passengers whose first slot falls inside the visible range are drawn,
                // hovered or clicked. slot - firstSlot turns the slot into a column and row within
                // that range.
                if (slot >= firstSlot && slot < lastSlot)
                {
                    Bounds2 slotBounds = GetSlotBounds(slotOrigin, slot - firstSlot, span, carrierDefinition.Price);
                    ViewBounds = ViewBounds.UnionedWith(slotBounds);
                    if (!isCurrent)
                    {
                        // The current unit's own slot plays no hover sound.
                        StyleFactory.PlayHoverSound(slotBounds);
                    }
                    bool hovered = slotBounds.Contains(InputHelper.GetCursorPosition());
                    // Texture priority is current unit first, then hovered, then plain.
                    Texture slotTexture;
                    if (isCurrent)
                    {
                        slotTexture = GameAccessors.GetSpriteSheets().Interface.cde.com;
                    }
                    else if (hovered)
                    {
                        slotTexture = GameAccessors.GetSpriteSheets().Interface.cde.coj;
                    }
                    else
                    {
                        slotTexture = GameAccessors.GetSpriteSheets().Interface.cde.col;
                    }
                    SpriteBatch.DrawTextureInBounds(slotTexture, Color.White, slotBounds.Expanded(5f, 5f));

                    Vector2 center = slotBounds.Center;
                    Mirror mirror = GetMirrorForTeam(passenger.Owner);
                    // If the passenger has no Portrait, the first Idle frame of its first
                    // animation set is used instead.
                    Texture portrait = passengerDefinition.Portrait.GetValueOrDefault(passengerDefinition.Animations[0].Idle.First());
                    Vector2 portraitPosition = center + GetFrameOffset(portrait, mirror) + new Vector2(0f, passengerDefinition.Radius) + new Vector2(2f, -9f);
                    Vector2 anchor = passengerDefinition.Anchor;
                    // The anchor's X is negated for mirrored passengers so the anchor moves with
                    // the flipped portrait.
                    if (mirror == Mirror.X)
                    {
                        anchor.X *= -1f;
                    }
                    SpriteBatch.DrawRotatedTexture(portrait, Color.White, portraitPosition + anchor, QuarterRotations.None, mirror);
                    // An unavailable passenger of the active team whose type is marked available
                    // gets a second draw of its portrait, tinted with OverlayColor through
                    // TintShader.
                    if (!passenger.IsAvailable() && passenger.Owner == session.GetActiveTeam() && UnitTypes.GetDefinition(passenger.Type).IsAvailable)
                    {
                        using (SpriteBatch.SaveState())
                        {
                            SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
                            SpriteBatch.DrawRotatedTexture(portrait, OverlayColor, portraitPosition + anchor, QuarterRotations.None, mirror);
                        }
                    }
                    // Overlays are dimmed to HighlightAlpha only for active-team passengers that
                    // are unavailable. All other passengers draw at full alpha.
                    float alpha = passenger.IsAvailable() || passenger.Owner != session.GetActiveTeam() ? 1f : HighlightAlpha;
                    QueueUnitOverlays(new SpriteSource(SortableSprite.Display), center + new Vector2(0f, 65f), passenger, PlayerTeam, RenderLayer.Default, TextAlignment.Center, alpha, 0, 0, ColorMode.Team, 0f);
                    if (hovered)
                    {
                        // Planner is set while drawing, so a hovered slot updates it every frame
                        // the cursor stays on that slot.
                        Planner = PlayerSelection.ForCarriedUnit(passenger);
                    }
                    if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left) && !isCurrent)
                    {
                        select = true;
                    }
                }
                // The hotkey is checked even for passengers outside the visible row, so hidden
                // passengers can still be selected by key. The current unit is excluded.
                if (InputHelper.IsKeyPressed(GetHotkeyKey(hotkey)) && !isCurrent)
                {
                    select = true;
                }
                if (select)
                {
                    Maybe<int> abilityIndex = (Maybe<int>)MaybeHelper.None;
                    // Picks the first ability flagged IsBlocked whose use command returns a result
                    // with Enabled set. The camera then focuses with that ability index, or with
                    // none if no ability qualifies.
                    for (int index = 0; index < passengerDefinition.Abilities.Length; index++)
                    {
                        if (passengerDefinition.Abilities[index].IsBlocked && session.ExecuteCommand(SessionCommand.CreateUseAbility(passenger.Owner, passenger.Id, index, Hex.Zero), CommandFlags.IssueFromUi).Enabled)
                        {
                            abilityIndex = (Maybe<int>)index;
                            break;
                        }
                    }
                    ApplyCameraFocus(CameraFocus.CreateForUnitId(passenger.Id, abilityIndex));
                }
                // Both the hotkey and the slot counter advance for every passenger, visible or
                // not, so hotkey numbers and slot positions follow the full child list.
                hotkey = (LogicalHotkey)((int)hotkey + 1);
                slot += span;
            }
            // Slots left after the last passenger are drawn as empty single slots, clipped to the
            // visible range. Example: Price 3 with one passenger of span 2 leaves slot 2 empty.
            for (; slot < carrierDefinition.Price; slot++)
            {
                if (slot >= firstSlot && slot < lastSlot)
                {
                    Bounds2 emptyBounds = GetSlotBounds(slotOrigin, slot - firstSlot, 1, carrierDefinition.Price);
                    SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.cde.col, Color.White, emptyBounds.Expanded(5f, 5f));
                }
            }

            // The header shrinks as capacity grows. Price 1 gives 468, Price 2 gives 328, and
            // Price 3 or more gives 468 - 280 = 188.
            float headerWidth = 468 - 140 * Math.Min(2, carrierDefinition.Price - 1);
            Bounds2 headerBounds = Bounds2.WithSize(new Vector2(98f, 1430f), new Vector2(headerWidth, GameAccessors.GetSpriteSheets().Interface.cde.cok.GetHeight()));
            SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Interface.cde.cok, Color.White, headerBounds);
            StyleFactory.DrawText(ResourceStrings.DecodeString(604532089), new Vector2(142f, 1446f), TextAlignment.Left, StyleFactory.ActiveStyle, TextAlign.Right, true, true, false);
            // Only non-armored carriers get the icon and the SaveHeaderKey label.
            if (!carrierDefinition.IsArmored)
            {
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.cde.cpe, new Vector2(104f, 1381f));
                StyleFactory.DrawText(SaveHeaderKey, new Vector2(158f, 1390f), TextAlignment.Left, StyleFactory.ActiveStyle, TextAlign.Left, false, true, false);
            }
            Bounds2 panelBounds = Bounds2.WithSize(68f, 1278f, 668f, 220f);
            // A left click inside the panel but outside the union of slot rectangles focuses the
            // camera on the carrier. Because ViewBounds is one bounding rectangle, the gaps
            // between visible slots count as slot area.
            if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && panelBounds.Contains(InputHelper.GetCursorPosition()) && !ViewBounds.Contains(InputHelper.GetCursorPosition()))
            {
                ApplyCameraFocus(CameraFocus.CreateForUnitId(carrier.Id, (Maybe<int>)MaybeHelper.None));
            }
        }

        // viewOrigin is where the offscreen scene is later drawn on screen. Translating the pushed
        // input context by -viewOrigin makes cursor tests inside this block, such as the command
        // buttons, use scene coordinates.
        Vector2 viewOrigin = new Vector2(86f, 1538f);
        using (SpriteBatch.SaveState())
        {
            using (RenderState renderState = InputHelper.PushContext())
            {
                // From here to the end of the block, drawing goes into OverlayGrid's target,
                // cleared to transparent, rather than to the screen.
                SpriteBatch.SetTarget(OverlayGrid.RenderWithClear(Color.Transparent));
                renderState.Transform = Matrix4.Translation(-viewOrigin);
                Terrain terrain = session.CurrentMission().GetMap().GetTerrain(unit.Location);
                bool highDetail = session.CurrentMission().ArtSet == DetailLevel.High;
                // Airborne here means a helicopter whose IsFlipped is false. That flag selects the
                // airborne ground texture and suppresses the forest canopy.
                bool isAirborne = definition.IsHelicopter() && !unit.IsFlipped;
                UnitAnimationState animationState = GetOrCreateAnimationState(unit);
                Mirror facing = animationState.Facing;
                // Myriad_Swarm is always drawn unmirrored, whatever the stored facing.
                if (unit.Type == UnitType.Myriad_Swarm)
                {
                    facing = Mirror.None;
                }
                // onHive is true when any hive hex on the map passes the unit-bound adjacency
                // filter.
                bool onHive = Enumerable.Any<Hex>(CollectHiveHexes(session.CurrentMission().GetMap()), new Func<Hex, bool>(filter.IsAdjacentToUnit));

                Texture groundTexture;
                // Ground is chosen in this priority: hive first, then airborne, then terrain.
                // highDetail picks between each pair, and Road also depends on whether the rules
                // carry a TintColor.
                if (onHive)
                {
                    groundTexture = unit.Type == UnitType.Myriad_Hive ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.csy : GameAccessors.GetSpriteSheets().Interface.cde.cpg.csx;
                }
                else if (isAirborne)
                {
                    groundTexture = highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.csv : GameAccessors.GetSpriteSheets().Interface.cde.cpg.csw;
                }
                else
                {
                    switch (terrain)
                    {
                        case Terrain.Forest:
                            groundTexture = highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.csq : GameAccessors.GetSpriteSheets().Interface.cde.cpg.csr;
                            break;
                        case Terrain.LightForest:
                            groundTexture = highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctc : GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctd;
                            break;
                        case Terrain.Road:
                            groundTexture = GetRules().TintColor.HasValue()
                                ? (highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.cth : GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctj)
                                : (highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctg : GameAccessors.GetSpriteSheets().Interface.cde.cpg.cti);
                            break;
                        default:
                            groundTexture = highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.csk : GameAccessors.GetSpriteSheets().Interface.cde.cpg.csl;
                            break;
                    }
                }
                SpriteBatch.DrawTextureAt(groundTexture, Vector2.Zero);

                Maybe<Texture> highlight = (Maybe<Texture>)MaybeHelper.None;
                // Ambushing units are treated as TrackedVehicleSlow when choosing the highlight.
                MovementRules movement = definition.IsAmbushing ? MovementRules.TrackedVehicleSlow : definition.Movement;
                bool isTracked = movement == MovementRules.TrackedVehicleSlow || movement == MovementRules.TrackedVehicle;
                // A highlight exists only on a hive or on default terrain, and only for wheeled or
                // tracked movement. Every other combination leaves it empty.
                if (onHive)
                {
                    if (movement == MovementRules.WheeledVehicle)
                    {
                        highlight = (Maybe<Texture>)GameAccessors.GetSpriteSheets().Interface.cde.cpg.cta;
                    }
                    else if (isTracked)
                    {
                        highlight = (Maybe<Texture>)GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctb;
                    }
                }
                else if (terrain == default(Terrain))
                {
                    if (movement == MovementRules.WheeledVehicle)
                    {
                        highlight = (Maybe<Texture>)(highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.csm : GameAccessors.GetSpriteSheets().Interface.cde.cpg.csn);
                    }
                    else if (isTracked)
                    {
                        highlight = (Maybe<Texture>)(highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.cso : GameAccessors.GetSpriteSheets().Interface.cde.cpg.csp);
                    }
                }
                if (highlight.HasValue())
                {
                    // Animating units and flipped helicopters use Waypoint when it is set, falling
                    // back to Center.
                    Vector2 highlightOffset = IsUnitAnimating(unit) || definition.IsHelicopter() && unit.IsFlipped ? definition.Waypoint.GetValueOrDefault(definition.Center) : definition.Center;
                    SpriteBatch.DrawRotatedTexture(highlight.GetValue(), Color.White, highlightOffset, QuarterRotations.None, facing);
                }
                // The hive decoration is skipped for the hive itself and for mirrored units that
                // already have a highlight.
                if (onHive && (facing == Mirror.None || !highlight.HasValue()) && unit.Type != UnitType.Myriad_Hive)
                {
                    SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.cde.cpg.csz, GameAccessors.GetSpriteSheets().Interface.cde.cpg.csz.DrawingOrigin);
                }
                // The tint rectangle covers the whole grid but affects only what has been drawn so
                // far. Layers drawn later stay untinted unless they apply TintColor themselves, as
                // the canopy does.
                if (GetRules().TintColor.HasValue())
                {
                    SpriteBatch.DrawRectangleVec(GetRules().TintColor.GetValue(), Vector2.Zero, OverlayGrid.GetSize().ToVector2());
                }

                // Draws the texture plainly and, when FadeRate is positive, draws it again through
                // TintShader in a fixed color whose alpha equals FadeRate.
                Action<Texture, Vector2> drawWithFlash = (texture, position) =>
                {
                    SpriteBatch.DrawTextureAt(texture, position);
                    if (GetRules().FadeRate > 0f)
                    {
                        using (SpriteBatch.SaveState())
                        {
                            SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
                            Color flash = Color.FromHex(1252891).WithAlpha(GetRules().FadeRate);
                            SpriteBatch.DrawTexture(texture, flash, position);
                        }
                    }
                };
                Action<Texture, Color, Vector2, QuarterRotations, Mirror> drawMirrored = new Action<Texture, Color, Vector2, QuarterRotations, Mirror>(DelegateCache.Instance.DrawWithHighlight);
                // Maps the looping counter to a frame index. The counter is scaled by count and
                // passed through Utility.Clamp with bounds 0 and count - 1. The loop period is
                // count / AnimationFrameRate seconds.
                Func<int, int> loopingFrame = count => Utility.Clamp((int)(Time.GetLoopingCounter(SimTime.FromSeconds(count / GameConstants.AnimationFrameRate)) * count), 0, count - 1);

                // A flipped helicopter on default terrain or road gets a looping dust animation.
                // Its X is 189 when mirrored and 351 otherwise, except that both Chinook types
                // always use 269.
                if (definition.IsHelicopter() && unit.IsFlipped)
                {
                    if (terrain == default(Terrain) || terrain == Terrain.Road)
                    {
                        Texture[] dustFrames = terrain == default(Terrain) ? GameAccessors.GetSpriteSheets().Interface.cde.cph.cto.cvi : GameAccessors.GetSpriteSheets().Interface.cde.cph.cto.cvj;
                        // Example: with 8 frames and a counter of 0.5, the index is 4; a counter
                        // of 1.0 is clamped to 7.
                        Texture dustFrame = dustFrames[loopingFrame(dustFrames.Length)];
                        Vector2 dustPosition = new Vector2(facing == Mirror.X ? 189 : 351, 258f);
                        if (unit.Type == UnitType.USA_Helicopter_CH47_Chinook_Infantry || unit.Type == UnitType.USA_Helicopter_CH47_Chinook_M151)
                        {
                            dustPosition.X = 269f;
                        }
                        // Adding (-512, -512) plus DrawingOrigin converts a position in the
                        // 512-centred sprite frame to a draw position, matching the unmirrored
                        // branch of getSpriteOffset.
                        drawWithFlash(dustFrame, dustPosition + new Vector2(-512f, -512f) + dustFrame.DrawingOrigin);
                    }
                }
                // This cooldown layer (cwd) is drawn before the body, so it sits behind it. A
                // second layer (cwe) is drawn after the body further down.
                if (unit.IsOnCooldown())
                {
                    Texture[] cooldownFrames = GameAccessors.GetSpriteSheets().Interface.cde.cph.ctm.cwd;
                    Texture cooldownFrame = cooldownFrames[loopingFrame(cooldownFrames.Length)];
                    drawWithFlash(cooldownFrame, new Vector2(352f, 256f) + new Vector2(-512f, -512f) + cooldownFrame.DrawingOrigin);
                }

                // Animating units and flipped helicopters use Target when it is set, and Spacing
                // otherwise.
                Vector2 spacing = IsUnitAnimating(unit) || definition.IsHelicopter() && unit.IsFlipped ? definition.Target.GetValueOrDefault(definition.Spacing) : definition.Spacing;
                // Spacing is flipped with the sprite. Example of the placement below: a sprite 100
                // wide with an origin X of 20 starts at x offset -492 unmirrored and 392 mirrored,
                // before spacing is added.
                if (facing == Mirror.X)
                {
                    spacing.X *= -1f;
                }
                // Mirrored sprites are placed from +512, subtracting DrawingOrigin.X and
                // GetWidth(). This keeps a flipped sprite in the same place as its unflipped form.
                Func<Texture, Vector2> getSpriteOffset = sprite => facing == Mirror.X
                    ? new Vector2(512f, -512f) + new Vector2(-sprite.DrawingOrigin.X - sprite.GetWidth(), sprite.DrawingOrigin.Y) + spacing
                    : new Vector2(-512f, -512f) + sprite.DrawingOrigin + spacing;

                Maybe<Texture> topOverlay = (Maybe<Texture>)MaybeHelper.None;
                // The first passenger picks the overlay pair. Assault and paratrooper teams use
                // index 3; other passengers use entrench level minus 2, passed through
                // Utility.Clamp with bounds 0 and 2. Item2 is drawn under the body and Item1 over
                // it.
                if (definition.Price > 0 && !definition.IsArmored && unit.ChildUnits.Count > 0)
                {
                    // Only the first passenger's type decides which overlay pair is used.
                    UnitTypeDefinition firstPassenger = UnitTypes.GetDefinition(unit.ChildUnits[0].Type);
                    int overlayIndex;
                    if (firstPassenger.Type == UnitType.Enemy_Infantry_AssaultTeam || firstPassenger.Type == UnitType.USSR_Infantry_ParatrooperTeam)
                    {
                        overlayIndex = 3;
                    }
                    else
                    {
                        overlayIndex = Utility.Clamp(firstPassenger.GetEntrenchLevel() - 2, 0, 2);
                    }
                    // Indices past the end of Overlays draw no overlays. Examples: entrench level
                    // 1 clamps to index 0, level 3 gives 1, and level 6 clamps to 2.
                    if (overlayIndex < definition.Overlays.Length)
                    {
                        Maybe<Texture> underlay = definition.Overlays[overlayIndex].Item2;
                        if (underlay.HasValue())
                        {
                            Texture underlayTexture = underlay.GetValue();
                            drawMirrored(underlayTexture, Color.White, new Vector2(320f, 264f) + getSpriteOffset(underlayTexture), QuarterRotations.None, facing);
                        }
                        // The top overlay is only recorded here and is drawn after the body so
                        // that it covers it.
                        topOverlay = (Maybe<Texture>)definition.Overlays[overlayIndex].Item1;
                    }
                }

                int variant = PickAnimationVariant(unit);
                UnitAnimationSet animations = definition.AltAnimations[variant];
                Texture[] bodyFrames;
                Texture[] shadowFrames;
                // Frame sets are picked in this order: a flipped helicopter uses Run and Flee. An
                // animating unit uses Burning when it has a Transport, otherwise Walk, with
                // Retreat. A looping state uses Death and Victory. Otherwise Alert when it has a
                // Transport, else Idle, with Victory.
                if (definition.IsHelicopter() && unit.IsFlipped)
                {
                    bodyFrames = animations.Run;
                    shadowFrames = animations.Flee;
                }
                else if (IsUnitAnimating(unit))
                {
                    bodyFrames = unit.Transport.HasValue() ? animations.Burning : animations.Walk;
                    shadowFrames = animations.Retreat;
                }
                else if (animationState.IsLooping)
                {
                    bodyFrames = animations.Death;
                    shadowFrames = animations.Victory;
                }
                else
                {
                    bodyFrames = unit.Transport.HasValue() ? animations.Alert : animations.Idle;
                    shadowFrames = animations.Victory;
                }
                // The hive's extra sprite is drawn before the shadow and body, so it appears
                // behind them.
                if (unit.Type == UnitType.Myriad_Hive)
                {
                    drawWithFlash(GameAccessors.GetSpriteSheets().Interface.cde.cph.ctt.cwg.cwm, new Vector2(30f, -196f));
                }
                // The shadow reuses the body's frame index, clamped to its own last frame.
                // Example: body index 7 with a 4-frame shadow gives shadow frame 3. An empty
                // shadow array is skipped.
                int frameIndex = loopingFrame(bodyFrames.Length);
                if (shadowFrames.Length != 0)
                {
                    Texture shadowFrame = shadowFrames[Math.Min(frameIndex, shadowFrames.Length - 1)];
                    drawMirrored(shadowFrame, Color.White, new Vector2(320f, 264f) + getSpriteOffset(shadowFrame), QuarterRotations.None, facing);
                }
                Texture bodyFrame = bodyFrames[frameIndex];
                drawMirrored(bodyFrame, Color.White, new Vector2(320f, 264f) + getSpriteOffset(bodyFrame), QuarterRotations.None, facing);
                if (topOverlay.HasValue())
                {
                    Texture overlayTexture = topOverlay.GetValue();
                    drawMirrored(overlayTexture, Color.White, new Vector2(320f, 264f) + getSpriteOffset(overlayTexture), QuarterRotations.None, facing);
                }
                if (unit.IsDisabled)
                {
                    Texture[] disabledFrames = GameAccessors.GetSpriteSheets().Interface.cde.cph.ctm.cwc;
                    Texture disabledFrame = disabledFrames[loopingFrame(disabledFrames.Length)];
                    drawWithFlash(disabledFrame, new Vector2(324f, 288f) + new Vector2(-512f, -512f) + disabledFrame.DrawingOrigin);
                }
                if (unit.IsOnCooldown())
                {
                    Texture[] cooldownFrames = GameAccessors.GetSpriteSheets().Interface.cde.cph.ctm.cwe;
                    Texture cooldownFrame = cooldownFrames[loopingFrame(cooldownFrames.Length)];
                    drawWithFlash(cooldownFrame, new Vector2(352f, 256f) + new Vector2(-512f, -512f) + cooldownFrame.DrawingOrigin);
                }
                // The end effect loops at a fixed 30 frames per second. Example: 60 frames repeat
                // every 2 seconds. It is clipped to the grid's full size.
                if (GetRules().EndEffect.HasValue())
                {
                    int frameCount = GetRules().EndEffect.GetValue().Frames.Length;
                    int flashFrame = (int)(frameCount * Time.GetLoopingCounter(SimTime.FromSeconds(frameCount / 30f)));
                    FlashExportFile flashFile = GetRules().EndEffect.GetValue();
                    flashFile.DrawFrame(flashFrame, Color.White, new Vector2(-800f, -300f), 1f, Bounds2.WithSize(Vector2.Zero, OverlayGrid.GetSize().ToVector2()));
                }
                // The forest canopy is drawn over the unit only when it is not airborne. Because
                // the canopy comes after the tint rectangle, it is tinted again separately.
                if (!isAirborne)
                {
                    if (terrain == Terrain.Forest || terrain == Terrain.LightForest)
                    {
                        Texture canopy = terrain == Terrain.Forest
                            ? (highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.css : GameAccessors.GetSpriteSheets().Interface.cde.cpg.cst)
                            : (highDetail ? GameAccessors.GetSpriteSheets().Interface.cde.cpg.cte : GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctf);
                        SpriteBatch.DrawTextureAt(canopy, canopy.DrawingOrigin);
                        if (GetRules().TintColor.HasValue())
                        {
                            using (SpriteBatch.SaveState())
                            {
                                SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
                                SpriteBatch.DrawTexture(canopy, GetRules().TintColor.GetValue(), canopy.DrawingOrigin);
                            }
                        }
                    }
                }
                // This border texture is drawn over the whole scene and is also bound as texture
                // slot 3 when the scene is composited.
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.cde.cpg.csj, Vector2.Zero);

                // Recon units show a fixed label in place of their side name.
                string sideName = definition.IsRecon ? ResourceStrings.DecodeString(604532077) : GetSideName(unit.Owner, false);
                SpriteBatch.DrawTextureAt(unit.Owner == PlayerTeam ? GameAccessors.GetSpriteSheets().Interface.cde.coy : GameAccessors.GetSpriteSheets().Interface.cde.coz, new Vector2(30f, 426f));
                TextDrawingOptions textOptions = SpriteBatch.CreateTextOptionsAt(sideName.ToUpper(), new Vector2(318f, 438f), GameAccessors.GetFontSet().gdz, Color.Black.WithAlpha(0.7f));
                textOptions = textOptions.AlignedCenter();
                textOptions.Draw();

                List<TexturePair> commands = BuildUnitCommands(unit);
                for (int index = 0; index < commands.Count; index++)
                {
                    TexturePair command = commands[index];
                    // Buttons stack by index: with 3 commands, the Y offsets are 168, 98 and 28
                    // for indices 0, 1 and 2.
                    Bounds2 buttonBounds = Bounds2.WithSize(new Vector2(566f, -42f) + new Vector2(0f, 70 * (commands.Count - index)), new Vector2(46f, 46f));
                    StyleFactory.PlayHoverSound(buttonBounds);
                    bool hovered = false;
                    if (buttonBounds.Contains(InputHelper.GetCursorPosition()))
                    {
                        // Every button except the last shows its tooltip mirrored on Y and shifted
                        // by -80 rather than -12. A single command uses its own background
                        // variant.
                        bool above = index < commands.Count - 1;
                        Vector2 tooltipPosition = buttonBounds.Min + new Vector2(-550f, above ? -80 : -12);
                        Texture tooltipBackground = commands.Count == 1
                            ? (unit.Owner == PlayerTeam ? GameAccessors.GetSpriteSheets().Interface.cde.cpb : GameAccessors.GetSpriteSheets().Interface.cde.cpd)
                            : (unit.Owner == PlayerTeam ? GameAccessors.GetSpriteSheets().Interface.cde.cpa : GameAccessors.GetSpriteSheets().Interface.cde.cpc);
                        SpriteBatch.DrawRotatedTexture(tooltipBackground, Color.White, tooltipPosition, QuarterRotations.None, above ? Mirror.Y : Mirror.None);
                        textOptions = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(command.PrimaryName.ToUpper()), tooltipPosition + new Vector2(28f, 90f), GameAccessors.GetFontSet().gdp, Color.Black.WithAlpha(0.7f));
                        textOptions = textOptions.WithAdditionalCharacterSpacing(1f, true);
                        textOptions.Draw();
                        textOptions = SpriteBatch.CreateTextOptionsAt(command.SecondaryName, tooltipPosition + new Vector2(28f, 56f), GameAccessors.GetFontSet().Font14, Color.Black.WithAlpha(0.7f));
                        textOptions = textOptions.WithWrapWidth(480f);
                        textOptions = textOptions.WithLineSpacing(1.1f);
                        textOptions.Draw();
                        hovered = true;
                    }
                    using (SpriteBatch.SaveState())
                    {
                        // The shade is passed as texture coordinate Y to the brb shader. It starts
                        // at 0.125, adds 0.5 when hovered and 0.25 for non-player units. Example:
                        // a hovered enemy button gives 0.875.
                        float shade = 0.125f;
                        if (hovered)
                        {
                            shade += 0.5f;
                        }
                        if (unit.Owner != PlayerTeam)
                        {
                            shade += 0.25f;
                        }
                        SpriteBatch.SetShader(GameAccessors.GetSlotTable().brb);
                        // The ShowSubtitles setting chooses which lookup texture fills slot 1 for
                        // that shader.
                        SpriteBatch.SetTextureSlot(1, GameLogic.Instance.Settings.ShowSubtitles.Value() ? GameAccessors.GetSpriteSheets().Interface.cdb.cmm : GameAccessors.GetSpriteSheets().Interface.cdb.cml);
                        SpriteBatch.SetTexCoord(new Vector2(0f, shade));
                        SpriteBatch.DrawTextureAt(command.Primary, buttonBounds.Min + new Vector2(-5f, index == commands.Count - 1 ? -5 : -3));
                    }
                }
            }
        }

        // Composites the scene into the panel. TakeTarget returns the grid's texture, which brh
        // draws with three extra textures; texture coordinate X is 0 below the time limit and 0.03
        // otherwise.
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().brh);
            SpriteBatch.SetTextureSlot(1, GameAccessors.GetSpriteSheets().Interface.cde.cpg.ctk);
            SpriteBatch.SetTextureSlot(2, GameAccessors.GetSpriteSheets().Interface.cde.cpg.csi);
            SpriteBatch.SetTextureSlot(3, GameAccessors.GetSpriteSheets().Interface.cde.cpg.csj);
            SpriteBatch.SetTexCoord(new Vector2(IsBelowTimeLimit() ? 0f : 0.03f, 0f));
            SpriteBatch.DrawTextureAt(OverlayGrid.TakeTarget(true).Texture, viewOrigin);
        }
        // A frame is drawn over the composite at 60% alpha, offset by (-3, -4).
        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.cde.cpg.csu, Color.White.WithAlpha(0.6f), viewOrigin + new Vector2(-3f, -4f));

        // The unit is looked up again by Id. When it no longer exists, its cards are still drawn
        // but no hold or click takes effect.
        Maybe<Unit> liveUnit = session.FindUnit(unit.Id);
        // clearHover stays true unless some card is held this frame. The reset after the loop then
        // makes hold progress require unbroken holding from frame to frame.
        bool clearHover = true;
        Vector2 buttonPosition = new Vector2(74f, isLarge ? 752 : 932);
        foreach (UnitAbility ability in GetUnitAbilities(unit))
        {
            SessionCommand useCommand = SessionCommand.CreateUseAbility(PlayerTeam, unit.Id, ability.SessionIndex, Hex.Zero);
            // Usable only when the unit still exists in the session, its owner is both the active
            // team and PlayerTeam, no SelectedTeam is set, and the command result has Enabled set.
            bool canUse = liveUnit.HasValue() && session.GetActiveTeam() == unit.Owner && !SelectedTeam.HasValue() && PlayerTeam == unit.Owner && session.ExecuteCommand(useCommand, CommandFlags.IssueFromUi).Enabled;
            // When the view's current count equals this ability but the ability cannot be used,
            // the camera is refocused on the view's unit with no ability index.
            if ((Maybe<int>)ability.SessionIndex == GetView().GetCount() && !canUse)
            {
                ApplyCameraFocus(CameraFocus.CreateForUnitId(GetView().GetUnitId(), (Maybe<int>)MaybeHelper.None));
            }
            AbilityState state;
            // The Selected state takes precedence over Available.
            if (GetView().GetCount() == (Maybe<int>)ability.SessionIndex)
            {
                state = AbilityState.Selected;
            }
            else if (canUse)
            {
                state = AbilityState.Available;
            }
            else
            {
                state = AbilityState.Unavailable;
            }
            Maybe<float> holdProgress = (Maybe<float>)MaybeHelper.None;
            // Hold progress is shown only on the card whose index matches HoverCount, and only for
            // the live unit recorded in SelectedUnit.
            if (SelectedUnit.HasValue() && liveUnit.HasValue() && SelectedUnit.GetValue() == liveUnit.GetValue().Id && HoverCount == ability.SessionIndex)
            {
                holdProgress = (Maybe<float>)HoverTime;
            }
            AbilityResult result = DrawUnitCard(unit, ability.SessionIndex, state, buttonPosition, false, holdProgress);
            if (liveUnit.HasValue())
            {
                // While held, HoverTime rises by deltaTime / duration and is clamped to 1.
                // Example: an 0.8 s Held at 60 fps takes 48 frames, while HeldFast takes 0.45 s.
                // The select sound plays only when the hold starts from 0.
                bool isHeld = result == AbilityResult.Held || result == AbilityResult.HeldFast;
                if (isHeld)
                {
                    ApplyCameraFocus(CameraFocus.CreateForUnitId(GetView().GetUnitId(), (Maybe<int>)MaybeHelper.None));
                    if (HoverTime == 0f)
                    {
                        Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.AbilitySelectSound);
                    }
                    float holdDuration = result == AbilityResult.HeldFast ? 0.45f : 0.8f;
                    SelectedUnit = (Maybe<UnitID>)liveUnit.GetValue().Id;
                    HoverTime = Utility.Clamp01(HoverTime + deltaTime / holdDuration);
                    HoverCount = ability.SessionIndex;
                    clearHover = false;
                }
                // Fires on a click, or once a hold reaches exactly 1, which Clamp01 makes
                // reachable. Targeted abilities focus the camera with the ability index and store
                // targetHex in PendingHex. Others issue the command at once and reset HoverTime.
                if (result == AbilityResult.Clicked || isHeld && HoverTime == 1f)
                {
                    if (ability.HasTargetMode())
                    {
                        ApplyCameraFocus(CameraFocus.CreateForUnitId(GetView().GetUnitId(), (Maybe<int>)ability.SessionIndex));
                        Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.AbilitySelectSound);
                        PendingHex = targetHex;
                    }
                    else
                    {
                        ApplyCommand(SessionCommand.CreateUseAbility(PlayerTeam, liveUnit.GetValue().Id, ability.SessionIndex, Hex.Zero), true);
                        HoverTime = 0f;
                    }
                }
            }
            // Each following card is placed 240 lower in Y.
            buttonPosition.Y -= 240f;
        }
        if (clearHover)
        {
            SelectedUnit = (Maybe<UnitID>)MaybeHelper.None;
            HoverTime = 0f;
        }
        // The final frame is drawn over the whole panel at GameConstants.ShadeAlpha.
        Texture frameTexture = isLarge ? GameAccessors.GetSpriteSheets().Interface.cde.coo : GameAccessors.GetSpriteSheets().Interface.cde.con;
        SpriteBatch.DrawTexture(frameTexture, Color.White.WithAlpha(GameConstants.ShadeAlpha), frameTexture.DrawingOrigin);
    }

    /// <summary>
    /// Returns an AbilityEnumerator bound to the unit. DrawUnitPanel's foreach over it yields the
    /// abilities that get cards.
    /// </summary>
    private IEnumerable<UnitAbility> GetUnitAbilities(Unit unit)
    {
        AbilityEnumerator result = new AbilityEnumerator(-2);
        result.Unit = unit;
        return result;
    }

    /// <summary>
    /// Returns a fixed string for any team other than PlayerTeam, and otherwise the mission
    /// Description. When useAlias is true, three specific descriptions are swapped for replacement
    /// strings.
    /// </summary>
    public string GetSideName(Team team, bool useAlias)
    {
        if (team == PlayerTeam)
        {
            if (useAlias)
            {
                string name = session.CurrentMission().Description;
                if (name == ResourceStrings.DecodeString(604554751))
                {
                    return ResourceStrings.DecodeString(604532067);
                }
                if (name == ResourceStrings.DecodeString(604555858))
                {
                    return ResourceStrings.DecodeString(604532047);
                }
                if (name == ResourceStrings.DecodeString(604557211))
                {
                    return ResourceStrings.DecodeString(604532411);
                }
                // A description that matches none of the three is returned unchanged.
                return session.CurrentMission().Description;
            }
            return session.CurrentMission().Description;
        }
        return ResourceStrings.DecodeString(604532390);
    }

    /// <summary>
    /// Lays slots in rows of three, each 126 square with gaps of 14 horizontally and 52 vertically,
    /// to the left of origin.X. Example: capacity 3 and index 1 gives x = 720 - 280 = 440, and span
    /// 2 gives a width of 266. Index 4 falls in row 1, at y = 1310 - 178.
    /// </summary>
    private static Bounds2 GetSlotBounds(Vector2 origin, int index, int span, int capacity)
    {
        int columns = 3;
        float size = 126f;
        Vector2 gap = new Vector2(14f, 52f);
        int visibleColumns = Math.Min(3, capacity);
        int row = index / columns;
        int column = index % columns;
        return Bounds2.WithSize(origin.X + (column - visibleColumns) * (size + gap.X), origin.Y + row * -(size + gap.Y), size * span + gap.X * (span - 1), size);
    }

    /// <summary>
    /// Returns true when the ability has any of IsBlocked, IsAura or IsDisabledOnMove. The unit is
    /// used only to look up its type definition.
    /// </summary>
    private bool IsAbilityAvailable(Unit unit, UnitAbility ability)
    {
        UnitTypes.GetDefinition(unit.Type);
        return ability.IsBlocked || ability.IsAura || ability.IsDisabledOnMove;
    }
}
