/*
 * Draws the mission screen's heads-up panels and map overlays, and handles the end-turn, reserve
 * and deck-panel controls. DrawHud lays out the objective panel, each team's reinforcement rows,
 * the turn indicator or hint, and the end-turn button, using GetTeamSlot to pick the current
 * reinforcement row. DrawDeckPanel lists the player's deck and spaces the entries with
 * ComputeDeckBalance. The two methods share CreditCount and CreditRate, which the reserve button
 * resets and the deck panel animates, and PendingSlide, which closing the deck panel sets and
 * DrawHud counts down to block end-turn input. CollectTeamHexes gathers the hexes of a team's
 * units, which QueueUnitAnimations uses to skip units, and FinishMission logs the mission before
 * leaving to the campaign or a completion screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class MissionScreen : IScreen {
	/// <summary>
	/// Draws every unattached unit whose current hex is outside the player's team hex set. Each
	/// unit gets fresh sprite lists and the map's bounds filter.
	/// </summary>
	public void QueueUnitAnimations() {
		ChainedSet<Hex> team_hexes = CollectTeamHexes(PlayerTeam);
		
		// Units for which session.IsAttached is true are skipped before any position is worked
		// out.
		foreach (var unit in session.GetUnits().Where(u => !session.IsAttached(u.Id))) {
			var iter_position = unit.Location;
			
			var animation_state = GetOrCreateAnimationState(unit);
			
			// A unit that is mid-animation is judged by the hex under its current frame rather
			// than its logical Location, so the test below follows what is on screen.
			animation_state.GetCurrentFrame().IfPresent(frame => {
				iter_position = ScreenToHex(frame.Position);
			});
			
			// Units whose effective hex is in the set from CollectTeamHexes are not drawn here.
			if (!team_hexes.Contains(iter_position)) {
				var sprites = new List<SortableSprite>();
				var overlay_sprites = new List<SortableSprite>();
				
				DrawUnit(0f, new SpriteSource(SortableSprite.Display), sprites, overlay_sprites, unit, animation_state, 1f, true, MaybeHelper.Some<ChainedSet<Hex>>(session.CurrentMission().GetMap().GetBoundsFilter()), false);
			}
		}
	}

	/// <summary>
	/// Draws a plate and a label centred on each feedback hex. It is called once with shadow_pass
	/// true, which gives black plates from the alternate texture and no text, and once with it
	/// false, which gives white plates with text. With hide_labels set, nothing is drawn at all.
	/// </summary>
	private void DrawHexLabels(Dictionary<Hex, HexFeedbackKind> feedback, bool hide_labels, bool shadow_pass) {
		// SaveState is disposed at the end of the using block, so the even-coordinate rounding
		// switched on here does not leak into later drawing.
		using (SpriteBatch.SaveState()) {
			SpriteBatch.EnableEvenCoordinateRounding();
			
			if (!hide_labels) {
				foreach (var entry in feedback) {
					var label = string.Empty;
					// Feedback kinds with no case keep the empty label, but they still get a plate
					// of the background texture's width.
					switch (entry.Value) {
						case HexFeedbackKind.move: label = ResourceStrings.DecodeString(604531660); break;
						case HexFeedbackKind.attack: label = ResourceStrings.DecodeString(604531651); break;
						case HexFeedbackKind.beacon: label = ResourceStrings.DecodeString(604531508); break;
						case HexFeedbackKind.scout: label = ResourceStrings.DecodeString(604531498); break;
					}
					
					Texture background = shadow_pass ? GameAccessors.GetSpriteSheets().Interface.ccw.cip.cis : GameAccessors.GetSpriteSheets().Interface.ccw.cip.cir;
					Color color = shadow_pass ? Color.Black : Color.White;
					
					var position = HexToScreen(entry.Key);
					
					// The text sits 12 units above the hex centre in y, while its plate is centred
					// on the hex.
					var text = SpriteBatch.CreateTextOptionsAt(label, position + new Vector2(0f, -12f), GameAccessors.GetFontSet().gdz, Color.FromHex(8716020)).AlignedCenter();
					
					// The plate widens to fit long labels. With a 120-wide background, text
					// measuring 60 gives max(120, 100) = 120, and text measuring 100 gives 140.
					var size = new Vector2(Math.Max(background.GetWidth(), text.Measure().Width + 40f), background.GetHeight());
					// The plate is centred on the hex by subtracting half its size, then nudged 1
					// unit along x.
					SpriteBatch.DrawTextureInBounds(background, color, Bounds2.WithSize(position - size / 2 + new Vector2(1f, 0f), size));
					
					if (!shadow_pass) {
						text.Draw();
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the hex set for a team from two lists. Hexes of deployable unit types and of the
	/// team's DirtyUnits entries go to deploy_hexes. Hexes of all other units go to collect_hexes.
	/// Both are passed to session.CreateHexSet.
	/// </summary>
	private ChainedSet<Hex> CollectTeamHexes(Team team) {
		var filter = new TeamFilterContext();
		filter.Team = team;
		filter.Screen = this;
		
		var deploy_hexes = new List<Hex>();
		var collect_hexes = new HexSet();
		
		// Only units that pass filter.IsUnitOfTeamNotLocked for this team and screen are
		// considered.
		foreach (var unit in session.GetUnits().Where(filter.IsUnitOfTeamNotLocked)) {
			var animation_state = GetOrCreateAnimationState(unit);
			
			// A unit's frame position wins over its Location whenever an animation frame is
			// present, matching the rule in QueueUnitAnimations.
			var frame_position = animation_state.GetCurrentFrame().Map<Hex>(o => ScreenToHex(o.Position)).GetValueOrDefault(unit.Location);
			
			if (Session.IsDeployable(unit.Type)) {
				deploy_hexes.Add(frame_position);
			} else {
				collect_hexes.Add(frame_position);
			}
		}
		
		// DirtyUnits entries always go to the deploy list whatever their unit type, using
		// GetFrameHex on the current frame when one exists.
		foreach (var entry in DirtyUnits) {
			if (entry.Target.Owner == team) {
				var entry_position = entry.Animation.GetCurrentFrame().Map<Hex>(DelegateCache.Instance.GetFrameHex).GetValueOrDefault(entry.Target.Location);
				
				deploy_hexes.Add(entry_position);
			}
		}
		
		return session.CreateHexSet(deploy_hexes, collect_hexes);
	}

	/// <summary>
	/// Draws the texture at its natural size with its lower corner at from_position.
	/// </summary>
	private static void DrawTextureAt(Texture texture, Color color, Vector2 from_position) {
		DrawTexturedQuad(texture, color, from_position, texture.Size);
	}
	
	/// <summary>
	/// Pushes one quad spanning from_position to from_position + size. The vertices run (min x, max
	/// y), (max x, max y), (max x, min y), (min x, min y), and the UV v coordinate is 1 at max y
	/// and 0 at min y.
	/// </summary>
	private static void DrawTexturedQuad(Texture texture, Color color, Vector2 from_position, Vector2 size) {
		float min_x = from_position.X, scaled_x = from_position.X + size.X;
		float min_y = from_position.Y, scaled_y = from_position.Y + size.Y;
		
		var normal = new Vector3(0f, 0f, -1f);
		
		// Every vertex carries the render batch's configured TexCoord1 as its second coordinate
		// set.
		var uv = GameLogic.Instance.RenderBatch.Config.TexCoord1;
		
		// Premultiply the alpha
		color.R *= color.A;
		// The order matters: A must still hold its value while R, G and B are scaled, and is
		// zeroed only afterwards. For example, (1, 0.5, 0, 0.5) becomes (0.5, 0.25, 0, 0).
		color.G *= color.A;
		color.B *= color.A;
		color.A = 0f;
		
		// A single packed colour is shared by all four vertices, so the quad is uniformly tinted.
		PixelColor packed = color.Packed();
		
		SpriteBatch.PushQuad(texture,
		new MeshVertex(new Vector3(min_x, scaled_y, 0f), normal, new Vector2(0f, 1f), uv, packed),
		new MeshVertex(new Vector3(scaled_x, scaled_y, 0f), normal, new Vector2(1f, 1f), uv, packed),
		new MeshVertex(new Vector3(scaled_x, min_y, 0f), normal, new Vector2(1f, 0f), uv, packed),
		new MeshVertex(new Vector3(min_x, min_y, 0f), normal, new Vector2(0f, 0f), uv, packed));
	}

	/// <summary>
	/// Logs the mission and clears saved state. With a VariantIndex it then returns to the
	/// CampaignScreen with map music; otherwise it pushes a MissionCompleteScreen with a sting. In
	/// either case any SkirmishScreen on the stack is told it is ready.
	/// </summary>
	public void FinishMission() {
		// This runs before ClearSavedState, so the StateWriter snapshot that SubmitCommand logs is
		// taken first.
		SubmitCommand(ResourceStrings.DecodeString(604531481));
		
		ClearSavedState();
		
		if (Context.VariantIndex.HasValue()) {
			ScreenStack.PopToInstanceAndClearCache<CampaignScreen>((Maybe<AnimatedEffect>)Transitions.SlideUpTransition, (Maybe<AnimatedEffect>)Transitions.FadeInTransition);
			GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().MusicTracks.MapTrack);
			Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.ConfirmSound);
		} else {
			// The completion screen gets the mission id, a SkirmishFinished outcome, whether a
			// skirmish is present and the carried-over units.
			ScreenStack.PushScreen(new MissionCompleteScreen(Context.MissionId, MissionOutcome.SkirmishFinished, Context.Skirmish.HasValue(), Context.CarryOverUnits));
			GameLogic.Instance.Music.PlaySting(GameAccessors.GetSoundBank().MusicTracks.MissionCompleteSting);
		}
		
		// This lookup runs after the push or pop above, on whatever stack results.
		var skirmishScreen = ScreenStack.GetTopmost<SkirmishScreen>();
		skirmishScreen.IfPresent(skirmish => skirmish.BroadcastReady());
	}

	/// <summary>
	/// Falls back to PlayerTeam only when no team is selected, so an existing selection is never
	/// overwritten.
	/// </summary>
	public void EnsureTeamSelected() {
		if (!SelectedTeam.HasValue()) {
			SelectedTeam = (Maybe<Team>)PlayerTeam;
		}
	}

	/// <summary>
	/// Sends one analytics record with the mission id, the given name, the turn number, a
	/// StateWriter.ToArray() snapshot and the carried-over units.
	/// </summary>
	private void SubmitCommand(string command_name) {
		GameLogic.Instance.Analytics.LogMissionData(session.CurrentMission().MissionId, command_name, session.GetTurnNumber(), StateWriter.ToArray(), Context.CarryOverUnits);
	}

	/// <summary>
	/// Draws the whole HUD each frame and processes the reserve and end-turn controls. delta
	/// advances the PendingSlide and PendingFade timers and the end-turn hold slide.
	/// </summary>
	private void DrawHud(float delta) {
		SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.cjh, Vector2.Zero);
		
		bool alt_style, show_hint, objective_pending, input_blocked;
		
		var hud = new ObjectiveHudContext();
		hud.screen = this;
		
		// Each section heading is drawn as fitted text first, and its returned bounds are passed
		// as the clip bounds of the heading decoration.
		Bounds2 title_bounds = StyleFactory.DrawFittedText(ResourceStrings.DecodeString(604531474), new Vector2(404f, 2168f), TextAlignment.Center, false, int.MaxValue);
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.ckh[0], Color.White, GameAccessors.GetSpriteSheets().Interface.ccx.ckh[0].DrawingOrigin, title_bounds);
		
		// The alternate layout applies only to Puzzle-unlock missions, and then only if some unit
		// passes IsUnitTypeFlagged or the screen IsRecorded.
		hud.useAlternateLayout = session.CurrentMission().UnlockType == SpecialUnlockType.Puzzle && (session.GetUnits().Any(DelegateCache.Instance.IsUnitTypeFlagged) || IsRecorded);
		// Every field is reset to empty or 0 first, so an objective kind whose handler sets
		// nothing shows blank text and zeros.
		hud.headerText = string.Empty;
		hud.detailText = string.Empty;
		hud.currentValue = 0;
		hud.targetValue = 0;
		
		if (session.CurrentMission().IsTutorial) {
			hud.headerText = ResourceStrings.DecodeString(604531579);
			hud.detailText = ResourceStrings.DecodeString(604531550);
			// Shows InitialCredits + 1 out of the length of Prerequisites.
			hud.currentValue = InitialCredits + 1;
			hud.targetValue = Missions.GetMission(Context.MissionId).Prerequisites.Length;
		} else {
			// Exactly one handler runs, chosen by the objective's kind. A CompleteTutorialFields
			// objective leaves the defaults above untouched.
			session.CurrentMission().Objective.Dispatch(
				new Action<MissionObjective.ControlPointsData>(hud.DrawObjectiveHeader),
				new Action<MissionObjective.DestroySpecificEnemiesData>(hud.ShowKillObjective),
				new Action<MissionObjective.DeliverUnitsData>(hud.ShowUnitCountObjective),
				new Action<MissionObjective.CompleteTutorialFields>(o => { }),
				new Action<MissionObjective.TurnObjective>(hud.ShowTurnObjective));
		}
		
		var header_offset_y = 0;
		var icon_offset_y = 0;
		
		// The progress panel (detail text plus current and target numbers) is skipped only for
		// non-tutorial control-point objectives.
		if (session.CurrentMission().IsTutorial || !session.CurrentMission().Objective.IsControlPoints()) {
			// The alternate layout swaps the panel texture, moves the header up 2, the icon down 6
			// and the progress line by 39.
			if (hud.useAlternateLayout) {
				header_offset_y = -2;
				icon_offset_y = 6;
				
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.cju, new Vector2(108f, 1978f));
			} else {
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.cjt, new Vector2(108f, 1934f));
			}
			
			float progress_offset_y = hud.useAlternateLayout ? 39 : 0;
			
			StyleFactory.DrawText(hud.detailText + ResourceStrings.DecodeString(604531530), new Vector2(128f, 1976f + progress_offset_y), TextAlignment.Left, StyleFactory.ActiveStyle, TextAlign.Center, true, true, false);
			StyleFactory.DrawNumber(hud.currentValue, new Vector2(487f, 1969f + progress_offset_y), 2);
			StyleFactory.DrawNumber(hud.targetValue, new Vector2(606f, 1969f + progress_offset_y), 2);
		}
		
		// The header is drawn in every case, including control-point objectives where the progress
		// panel is skipped.
		StyleFactory.DrawText(hud.headerText, new Vector2(116f, 2082 + header_offset_y), TextAlignment.Left, StyleFactory.ActiveStyle, TextAlign.Center, false, true, false);
		
		if (hud.useAlternateLayout) {
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.ckc, new Vector2(114f, 1924 + icon_offset_y));
			
			StyleFactory.DrawText(IsRecorded ? ResourceStrings.DecodeString(604531522) : ResourceStrings.DecodeString(604557121), new Vector2(158f, 1931 + icon_offset_y), TextAlignment.Left, StyleFactory.ActiveStyle, TextAlign.Ascender, false, true, false);
		}
		
		Bounds2 units_bounds = StyleFactory.DrawFittedText(ResourceStrings.DecodeString(604531858), new Vector2(403f, 1732f), TextAlignment.Center, false, int.MaxValue);
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.ckh[1], Color.White, GameAccessors.GetSpriteSheets().Interface.ccx.ckh[1].DrawingOrigin, units_bounds);
		
		// The same strip is drawn twice around the units heading: once from the left edge of the
		// bottom bounds to 18 units before the heading, and once from 14 units after it to the
		// right edge, leaving a gap for the text.
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.cjs, Color.White, new Vector2(90f, 1728f),
			Bounds2.WithCorners(InputHelper.GetBottomBounds().Left, InputHelper.GetBottomBounds().Bottom, units_bounds.Left - 18f, InputHelper.GetBottomBounds().Top));
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.cjs, Color.White, new Vector2(90f, 1728f),
			Bounds2.WithCorners(units_bounds.Right + 14f, InputHelper.GetBottomBounds().Bottom, InputHelper.GetBottomBounds().Right, InputHelper.GetBottomBounds().Top));
		
		Bounds2 reserve_bounds = StyleFactory.DrawFittedText(ResourceStrings.DecodeString(604531956), new Vector2(404f, 1182f), TextAlignment.Center, false, int.MaxValue);
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.ckh[2], Color.White, GameAccessors.GetSpriteSheets().Interface.ccx.ckh[2].DrawingOrigin, reserve_bounds);
		
		Button reserve_button = StyleFactory.MakeButtonInBounds(GameAccessors.GetSpriteSheets().Interface.ccx.cjk, GameAccessors.GetSpriteSheets().Interface.ccx.cjj, null, new Vector2(178f, 1274f), Bounds2.WithSize(40f, 46f, 370f, 102f));
		
		// The button is only clickable while no team is selected.
		if (reserve_button.UpdateAndCheckClick(true, !SelectedTeam.HasValue(), default(Key?), true)) {
			ApplyCameraFocus(CameraFocus.CreateForUnitType((Maybe<UnitType>)MaybeHelper.None));
			// CreditCount is snapped to the current credits so the deck panel's counter does not
			// animate from a stale value. CreditRate is set to CountInterval, and DrawDeckPanel's
			// else branch clears it once the count matches.
			CreditCount = session.teamStates.Get(PlayerTeam).Amount;
			CreditRate = CountInterval;
		}
		
		// The subtitle setting only switches the player side's styles; the opponent side always
		// uses the warning and danger styles.
		alt_style = GameLogic.Instance.Settings.ShowSubtitles.Value();
		
		// Side 0 is the player's team at y 1494, and side 1 is the opposite team at y 944.
		for (var side = 0; side < 2; ++side) {
			var resource_pos = new Vector2(112f, side == 0 ? 1494 : 944);
			var team = side == 0 ? PlayerTeam : TeamExtensions.GetOpposite(PlayerTeam);
			UnitCounts team_state = session.GetTeamState(team);
			var team_slot = GetTeamSlot(team);
			// It is indexed at rows 0 to 2 below, so the array must have at least three entries.
			int[] required_per_row = session.CurrentMission().GetUnitCounts(team, session.GetIsSecondPlayer());
			
			ColorPair active_style = side == 0 ? (alt_style ? StyleFactory.HeaderStyle : StyleFactory.BorderStyle) : StyleFactory.WarningStyle;
			ColorPair inactive_style = side == 0 ? (alt_style ? StyleFactory.FooterStyle : StyleFactory.SelectedStyle) : StyleFactory.DangerStyle;
			
			SpriteBatch.DrawTextureAt(side == 0 ? GameAccessors.GetSpriteSheets().Interface.ccx.ckg.ckk : GameAccessors.GetSpriteSheets().Interface.ccx.ckg.ckl, resource_pos + new Vector2(-16f, 44f));
			
			var row_is_deploying = false;
			
			// For row r, the current row starts when the team slot equals ReinforcementDelay * r.
			// With ReinforcementDelay 2 and slot 2: row 0 is past (amount 0), row 1 is current,
			// and row 2 is still pending with its full requirement.
			for (var row = 0; row < 3; ++row) {
				int row_amount;
				bool player_can_deploy;
				
				if (session.CurrentMission().IsTutorial) {
					player_can_deploy = false;
					row_amount = 0;
				} else if (team_slot < GameConstants.ReinforcementDelay * row) {
					player_can_deploy = false;
					row_amount = required_per_row[row];
				} else if (team_slot == GameConstants.ReinforcementDelay * row && team == session.GetActiveTeam()) {
					player_can_deploy = true;
					row_amount = Math.Min(team_state.Amount, required_per_row[row]);
					
					if (row_amount > 0) {
						row_is_deploying = true;
					}
				} else {
					player_can_deploy = true;
					row_amount = 0;
				}
				
				var style = player_can_deploy ? active_style : inactive_style;
				// Amounts below 10 use one digit shifted 9 units right, from 62 to 71, so the
				// digit stays centred in the same slot.
				var use_smaller_part_display = row_amount < 10;
				
				StyleFactory.DrawText(string.Format(ResourceStrings.DecodeString(604531933), row + 1), resource_pos + new Vector2(86 + 204 * row, 140f), TextAlignment.Center, style, TextAlign.Center, true, true, false);
				StyleFactory.DrawCounterDigits(row_amount, resource_pos + new Vector2((use_smaller_part_display ? 71 : 62) + 204 * row, 78f), use_smaller_part_display ? 1 : 2, GameAccessors.GetSpriteSheets().Interface.ccq, !player_can_deploy, true);
				
				if (row > 0) {
					// Spacers go only between rows, to the left of rows 1 and 2. Each has two
					// layers tinted with the row style's second and first colours.
					var spacer_pos = resource_pos + new Vector2(204 * row - 19, 136f);
					
					SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.ccx.ckg.ckj, style.SecondColor, spacer_pos);
					SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.ccx.ckg.cki, style.FirstColor, spacer_pos);
				}
			}
			
			var has_pending_rows = false;
			
			// The loop starts at the row after the current one: (slot + D) / D is slot / D + 1 for
			// slots from 0. With D = 2, slot 3 gives (3 + 2) / 2 = 2. When the start is 3 or more
			// the loop does not run and no rows are pending.
			for (var row = (team_slot + GameConstants.ReinforcementDelay) / GameConstants.ReinforcementDelay; row < 3; ++row) {
				if (required_per_row[row] > 0) {
					has_pending_rows = true;
				}
			}
			
			var row_status_pos = resource_pos + new Vector2(292f, 5f);
			
			if (session.CurrentMission().IsTutorial) {
				StyleFactory.DrawText(ResourceStrings.DecodeString(604531917), row_status_pos, TextAlignment.Center, inactive_style, TextAlign.Center, true, true, false);
			} else if (row_is_deploying) {
				StyleFactory.DrawText(ResourceStrings.DecodeString(604531761), row_status_pos, TextAlignment.Center, active_style, TextAlign.Center, true, true, false);
			} else if (!has_pending_rows) {
				StyleFactory.DrawText(ResourceStrings.DecodeString(604531734), row_status_pos, TextAlignment.Center, inactive_style, TextAlign.Center, true, true, false);
			} else {
				// This counts turns until the next row. With D = 2 and slot 3, Modulo gives 1, so
				// turns_left is 1 and the singular format is used.
				var turns_left = GameConstants.ReinforcementDelay - Utility.Modulo(team_slot, GameConstants.ReinforcementDelay);
				
				var prefix_text = ResourceStrings.DecodeString(604531832);
				var countdown_text = string.Format(turns_left == 1 ? ResourceStrings.DecodeString(604531796) : ResourceStrings.DecodeString(604531812), turns_left);
				
				// These two calls pass false in the seventh argument where the drawing calls below
				// pass true, and only their widths are used to centre the pair.
				var prefix_width = StyleFactory.DrawText(prefix_text, Vector2.Zero, TextAlignment.Center, inactive_style, TextAlign.Center, true, false, false).Width;
				var countdown_width = StyleFactory.DrawText(countdown_text, Vector2.Zero, TextAlignment.Center, active_style, TextAlign.Center, true, false, false).Width;
				
				var spacing = 10f;
				
				// With prefix 80, spacing 10 and countdown 50, the width is 140. The prefix then
				// starts at -70 and the countdown at -70 + 80 + 10 = 20 from the status position.
				var width = prefix_width + spacing + countdown_width;
				
				StyleFactory.DrawText(prefix_text, row_status_pos + new Vector2(-width / 2f, 0f), TextAlignment.Left, inactive_style, TextAlign.Center, true, true, false);
				StyleFactory.DrawText(countdown_text, row_status_pos + new Vector2(-width / 2f + prefix_width + spacing, 0f), TextAlignment.Left, active_style, TextAlign.Center, true, true, false);
			}
		}
		
		Bounds2 turn_bounds = StyleFactory.DrawFittedText(ResourceStrings.DecodeString(604531787), new Vector2(404f, 710f), TextAlignment.Center, false, int.MaxValue);
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.ckh[3], Color.White, GameAccessors.GetSpriteSheets().Interface.ccx.ckh[3].DrawingOrigin, turn_bounds);
		
		// Like the units strip, this one is split around the turn heading, with gaps of 14 on the
		// left and 12 on the right.
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.cjr, Color.White, new Vector2(90f, 706f),
			Bounds2.WithCorners(InputHelper.GetBottomBounds().Left, InputHelper.GetBottomBounds().Bottom, turn_bounds.Left - 14f, InputHelper.GetBottomBounds().Top));
		SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Interface.ccx.cjr, Color.White, new Vector2(90f, 706f),
			Bounds2.WithCorners(turn_bounds.Right + 12f, InputHelper.GetBottomBounds().Bottom, InputHelper.GetBottomBounds().Right, InputHelper.GetBottomBounds().Top));
		
		// By default the hint shows only on the player's turn with credits left and the grid
		// setting off.
		show_hint = session.GetActiveTeam() == PlayerTeam && session.teamStates.Get(PlayerTeam).Amount > 0 && !GameLogic.Instance.Settings.ShowGrid.Value();
		objective_pending = false;
		
		// This is a deliver-units override, checked only on Blue's turn when Blue's slot equals
		// ReinforcementDelay.
		if (session.CurrentMission().Objective.IsDeliverUnits() && session.GetActiveTeam() == Team.Blue && GetTeamSlot(Team.Blue) == GameConstants.ReinforcementDelay) {
			var deck_filter = new DeckUnitTypeFilter();
			deck_filter.UnitType = session.CurrentMission().Objective.AsDeliverUnits().Type;
			
			var delivered_count = MaybeExtensions.GetMaybe<UnitType, int>(session.teamStates.Get(Team.Blue).Counts, deck_filter.UnitType).GetValueOrDefault(0);
			// First requires Blue's deck to hold an item of the objective's unit type. A missing
			// Quantity counts as 0.
			var required_count = session.CurrentMission().UnitsByTeam.Get(Team.Blue).Items.Where(deck_filter.IsDeckItemOfUnitType).Select(item => item.Quantity.GetValueOrDefault(0)).First();
			
			// While fewer units have been delivered than required, the hint is forced on with the
			// pending text, whatever the checks above gave.
			if (delivered_count < required_count) {
				objective_pending = true;
				show_hint = true;
			}
		}
		
		if (show_hint) {
			var hint_text = objective_pending ? ResourceStrings.DecodeString(604532199) : ResourceStrings.DecodeString(604532149);
			
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.ckf, new Vector2(168f, 516f));
			
			StyleFactory.DrawText(hint_text, new Vector2(318f, 605f), TextAlignment.Left, StyleFactory.ActiveStyle, TextAlign.Top, false, true, false);
		} else {
			// BlueOpens makes Blue the first team. In HidesEnemyTurns missions the arrow stays on the
			// first team only if that team is Blue, whoever is active.
			var first_team = session.CurrentMission().BlueOpens() ? Team.Blue : Team.Red;
			var second_team = TeamExtensions.GetOpposite(first_team);
			var first_team_active = session.CurrentMission().HidesEnemyTurns() ? first_team == Team.Blue : first_team == session.GetActiveTeam();
			
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.ckd, new Vector2(207f, 514f));
			// The arrow sits at y 600 beside the first team's name (606) when that team counts as
			// active, and otherwise at 532 beside the second (538).
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.cke, new Vector2(641f, first_team_active ? 600 : 532));
			
			// One number covers both teams' turns: turns 0 and 1 show 1, turns 2 and 3 show 2.
			StyleFactory.DrawText((session.GetTurnNumber() / 2 + 1).ToString(), new Vector2(165f, 569f), TextAlignment.Center, StyleFactory.ActiveStyle, TextAlign.Baseline, true, true, false);
			StyleFactory.DrawText(GetSideName(first_team, true).ToUpper(), new Vector2(423f, 606f), TextAlignment.Center, first_team_active ? StyleFactory.ActiveStyle : StyleFactory.PlainStyle, TextAlign.Center, true, true, false);
			StyleFactory.DrawText(GetSideName(second_team, true).ToUpper(), new Vector2(423f, 538f), TextAlignment.Center, !first_team_active ? StyleFactory.ActiveStyle : StyleFactory.PlainStyle, TextAlign.Center, true, true, false);
		}
		
		input_blocked = false;
		
		// PendingSlide blocks end-turn input while it counts down by delta. It is cleared once it
		// drops below zero, so a 0.25 set by the deck panel blocks for about a quarter of the time
		// unit of delta.
		if (PendingSlide.HasValue()) {
			input_blocked = true;
			PendingSlide = (Maybe<float>)(PendingSlide.GetValue() - delta);
			if (PendingSlide.GetValue() < 0f) {
				PendingSlide = (Maybe<float>)MaybeHelper.None;
			}
		}
		
		// PendingAlpha blocks input only while DebugFlags.gsm is unset, and it is not counted down
		// here.
		if (PendingAlpha.HasValue() && !DebugFlags.gsm) {
			input_blocked = true;
		}
		
		// While a fade runs, the end-turn button is neither drawn nor processed. A fade starts
		// only after ending a turn in a HidesEnemyTurns mission.
		if (PendingFade.HasValue()) {
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.ccx.cjn, new Vector2(218f, 122f));
			
			// The 0.1 set after ending a turn runs down by delta here; while it lasts, this
			// texture stands in for the button.
			PendingFade = (Maybe<float>)(PendingFade.GetValue() - delta);
			if (PendingFade.GetValue() < 0f) {
				PendingFade = (Maybe<float>)MaybeHelper.None;
			}
		} else {
			var end_turn_command = SessionCommand.CreateEndTurn(PlayerTeam);
			
			// can_end_turn depends on Enabled from executing the end-turn command with
			// CommandFlags.None, and is forced false while the hint shows.
			var can_end_turn = session.ExecuteCommand(end_turn_command, CommandFlags.None).Enabled && !show_hint;
			
			// Hover and both input paths require that no team is selected.
			var clickable = !SelectedTeam.HasValue();
			
			var end_turn_bounds = Bounds2.WithSize(248f, 170f, 316f, 131f);
			
			var cursor_is_on_end_turn_button = clickable && end_turn_bounds.Contains(InputHelper.GetCursorPosition());
			
			Texture nextTurnButtonTexture;
			
			// Greyed out when the turn cannot end (except in HidesEnemyTurns missions) or whenever the hint
			// is shown.
			if ((!can_end_turn && !session.CurrentMission().HidesEnemyTurns()) | show_hint) {
				nextTurnButtonTexture = GameAccessors.GetSpriteSheets().Interface.ccx.cjm;
			} else if (cursor_is_on_end_turn_button) {
				nextTurnButtonTexture = GameAccessors.GetSpriteSheets().Interface.ccx.cjo;
			} else {
				nextTurnButtonTexture = GameAccessors.GetSpriteSheets().Interface.ccx.cjp;
			}
			
			using (SpriteBatch.SaveState()) {
				// The shader receives SlideAmount clamped to 0 to 1 as a texture coordinate, plus
				// a second texture in slot 1. SaveState restores the batch afterwards.
				SpriteBatch.SetShader(GameAccessors.GetSlotTable().EndTurnShader);
				SpriteBatch.SetTexCoord(new Vector2(Utility.Clamp01(SlideAmount), 0f));
				SpriteBatch.SetTextureSlot(1, GameAccessors.GetSpriteSheets().Interface.ccx.cjl);
				SpriteBatch.DrawTextureAt(nextTurnButtonTexture, new Vector2(218f, 122f));
			}
			
			var button_press = false;
			var hotkey = GetHotkeyKey(LogicalHotkey.EndTurn);
			
			// Holding the hotkey grows the slide until it passes 1.1; once it has started, keeping
			// the key down continues it. From 0 this takes 1.1 * 0.6 = 0.66 time units. The shader
			// value reaches 1 at 0.6, so the bar shows full for the last 0.06 before the command
			// fires.
			if ((InputHelper.IsKeyPressed(hotkey) || SlideAmount > 0f && InputHelper.IsKeyDown(hotkey)) & clickable & can_end_turn && !input_blocked) {
				SlideAmount += delta / 0.6f;
				
				if (SlideAmount >= 1.1f) {
					button_press = true;
					SlideAmount = 0f;
				}
			} else {
				// When the key is released, the slide drains at twice the fill speed, emptying
				// from 1 in 0.3.
				SlideAmount = Math.Max(0f, SlideAmount - delta / 0.3f);
			}
			
			// A left click over the button ends the turn at once, with no slide, under the same
			// enabled and unblocked conditions.
			var button_clicked = (can_end_turn && !input_blocked) & cursor_is_on_end_turn_button && InputHelper.IsMouseButtonPressed(MouseButton.Left);
			
			if (button_press | button_clicked) {
				// The same command object that was test-executed above for Enabled is applied
				// here.
				ApplyCommand(end_turn_command, true);
				
				if (session.CurrentMission().HidesEnemyTurns()) {
					PendingFade = (Maybe<float>)0.1f;
				}
				
				Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.EndTurnSound);
			}
		}
		
		// The final overlay is drawn last at ShadeAlpha, on top of all HUD elements.
		SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.ccx.cjq, Color.White.WithAlpha(GameConstants.ShadeAlpha), GameAccessors.GetSpriteSheets().Interface.ccx.cjq.DrawingOrigin);
	}

	private int GetTeamSlot(Team team) {
		// Blue is 0 and Red 1. The offset is added without BlueOpens and subtracted with it, which
		// decides whose slot rises first. Integer division truncates, so Blue on turn 0 without
		// BlueOpens gets (0 + 0 + 1) / 2 - 1 = -1.
		int team_offset = team == Team.Blue ? 0 : 1;
		
		if (!session.CurrentMission().BlueOpens()) {
			// Zero-based index of this team's own turn, or -1 before its first. Without BlueOpens, Blue
			// gives -1, 0, 0, 1 for turns 0 to 3 and Red gives 0, 0, 1, 1. With BlueOpens, Blue gives 0,
			// 0, 1, 1 and Red gives -1, 0, 0, 1.
			return (session.GetTurnNumber() + team_offset + 1) / 2 - 1;
		}
		
		return (session.GetTurnNumber() - team_offset + 2) / 2 - 1;
	}
	
	/// <summary>
	/// Returns a spacing adjustment for the deck list. Items of Enemy_Truck_M822_VIP type, or with
	/// no variants, count only toward item_count. Every other item adds one to hard_units_count and
	/// its distinct variant count to buy_count.
	/// </summary>
	public static float ComputeDeckBalance(DeckItem[] deck_items) {
		int item_count = 0, buy_count = 0, hard_units_count = 0;
		
		foreach (var deck_item in deck_items) {
			++item_count;
			if (deck_item.Unit != UnitType.Enemy_Truck_M822_VIP) {
				var unit_type_def = UnitTypes.GetDefinition(deck_item.Unit);
				if (unit_type_def.Variants.Length > 0) {
					++hard_units_count;
					buy_count += unit_type_def.Variants.Distinct().Count();
				}
			}
		}
		
		var extra_height = 0f;
		
		// The adjustment applies only when items plus buys total exactly 10. For example, 6 items
		// of which 2 have 2 distinct variants each give buy 4 and hard 2, which yields 3. Totals
		// other than 10, or pairs not listed, give 0.
		if (item_count + buy_count == 10) {
			if (hard_units_count == 1 && buy_count == 2) {
				extra_height = -0.9f;
			} else if (hard_units_count == 1 && buy_count == 3) {
				extra_height = 1.7f;
			} else if (hard_units_count == 2 && buy_count == 2) {
				extra_height = -2f;
			} else if (hard_units_count == 2 && buy_count == 3) {
				extra_height = 0.5f;
			} else if (hard_units_count == 2 && buy_count == 4) {
				extra_height = 3f;
			} else if (hard_units_count == 2 && buy_count == 5) {
				extra_height = 5.4f;
			} else if (hard_units_count == 3 && buy_count == 3) {
				extra_height = -0.6f;
			} else if (hard_units_count == 3 && buy_count == 4) {
				extra_height = 1.6f;
			} else if (hard_units_count == 3 && buy_count == 5) {
				extra_height = 4f;
			} else if (hard_units_count == 3 && buy_count == 6) {
				extra_height = 6.2f;
			} else if (hard_units_count == 4 && buy_count == 4) {
				extra_height = 0.7f;
			} else if (hard_units_count == 4 && buy_count == 5) {
				extra_height = 2.8f;
			}
		}
		
		return extra_height;
	}

	/// <summary>
	/// Draws the player's deck panel: an animated credit counter, one unit panel per deck item, and
	/// a close control. The close control sets PendingSlide, which DrawHud then counts down.
	/// </summary>
	private void DrawDeckPanel(float delta) {
		UnitCounts team_state = session.GetTeamState(PlayerTeam);
		Layout deck = session.CurrentMission().UnitsByTeam.Get(PlayerTeam);
		
		// A selected unit type is cleared if deploying it (tested with IgnoreTarget at hex 0,0) is
		// no longer enabled.
		if (GetView().GetUnitType().HasValue()) {
			var selected_command = SessionCommand.CreateDeploy(PlayerTeam, GetView().GetUnitType().GetValue(), new Hex(0, 0));
			
			if (!session.ExecuteCommand(selected_command, CommandFlags.IgnoreTarget).Enabled) {
				ApplyCameraFocus(CameraFocus.CreateForUnitType((Maybe<UnitType>)MaybeHelper.None));
			}
		}
		
		var target_credits = session.teamStates.Get(PlayerTeam).Amount;
		
		// The displayed credits step by one toward the real amount for each CountInterval of
		// accumulated time. The while loop lets a long frame take several steps. With an interval
		// of 0.05 and delta 0.12, two steps run and 0.02 carries over.
		if (CreditCount != target_credits) {
			CreditRate += delta;
			while (CreditRate > CountInterval) {
				CreditRate -= CountInterval;
				CreditCount += Math.Sign(target_credits - CreditCount);
			}
		} else {
			CreditRate = 0f;
		}
		
		SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.cct.cdn, Vector2.Zero);
		StyleFactory.DrawFittedText(ResourceStrings.DecodeString(604531984), new Vector2(108f, 2149f), TextAlignment.Left, false, int.MaxValue);
		StyleFactory.DrawCounterDigits(CreditCount, new Vector2(550f, 2138f), 4, GameAccessors.GetSpriteSheets().Interface.cco, false, true);
		
		var deck_balance = ComputeDeckBalance(deck.Items);
		
		// A positive balance lowers the start y by 2 per unit and widens each gap below; a
		// negative balance does the opposite.
		var item_pos = new Vector2(98f, 1839f - 2f * deck_balance);
		
		foreach (var inventory_item in deck.Items) {
			var command = SessionCommand.CreateDeploy(PlayerTeam, inventory_item.Unit, new Hex(0, 0));
			
			AbilityState availability;
			
			// The debug flag shows every item as visible, which also hides the disabled and
			// selected states.
			if (DebugFlags.ShowAllDeploysAvailable) {
				availability = AbilityState.Visible;
			} else if (!session.ExecuteCommand(command, CommandFlags.IgnoreTarget).Enabled) {
				availability = AbilityState.Disabled;
			} else if ((Maybe<UnitType>)inventory_item.Unit == GetView().GetUnitType()) {
				availability = AbilityState.Selected;
			} else {
				availability = AbilityState.Visible;
			}
			
			// Pins are shown only while the player's slot is below ReinforcementDelay, that is
			// before the second reinforcement row becomes current.
			var is_pinned = inventory_item.IsPinned && GetTeamSlot(PlayerTeam) < GameConstants.ReinforcementDelay;
			
			Bounds2 item_bounds;
			Maybe<UnitAmount> hovered_amount;
			
			if (StyleFactory.DrawUnitPanel(inventory_item.Unit, PlayerTeam, PlayerTeam, GetMirrorForTeam(PlayerTeam), item_pos, availability, MaybeExtensions.GetMaybe<UnitType, int>(team_state.Counts, inventory_item.Unit).GetValueOrDefault(0), inventory_item.Quantity, is_pinned, deck_balance, false, out item_bounds, out hovered_amount)) {
				ApplyCameraFocus(CameraFocus.CreateForUnitType((Maybe<UnitType>)inventory_item.Unit));
			}
			
			// Hovering an amount on a panel replaces Planner with a deploy-button selection for
			// that kind and amount.
			if (hovered_amount.HasValue()) {
				Planner = PlayerSelection.ForDeployButton(hovered_amount.GetValue().Kind, hovered_amount.GetValue().Amount, true);
			}
			
			// Each entry's step is its drawn height plus 14 plus the balance. With a balance of 3
			// and a height of 100, the next item is 117 further on.
			item_pos.Y -= item_bounds.Height + 14f + deck_balance;
		}
		
		var cancel_pressed = false;
		
		// Right click or Escape backs out in two steps: the first clears a selected unit type, and
		// only when none is selected does it close the panel.
		if (InputHelper.IsMouseButtonPressed(MouseButton.Right) || InputHelper.IsKeyPressed(Key.ESCAPE)) {
			if (GetView().GetUnitType().HasValue()) {
				ApplyCameraFocus(CameraFocus.CreateForUnitType((Maybe<UnitType>)MaybeHelper.None));
			} else {
				cancel_pressed = true;
			}
		}
		
		var close_button = StyleFactory.MakeButton(GameAccessors.GetSpriteSheets().Interface.cct.cdp, GameAccessors.GetSpriteSheets().Interface.cct.cdo, null, new Vector2(206f, 124f));
		
		if (close_button.UpdateAndCheckClick(true, true, default(Key?), true) | cancel_pressed) {
			ResetCameraFocus();
			
			// Closing also blocks end-turn input in DrawHud for 0.25 of delta time.
			PendingSlide = (Maybe<float>)0.25f;
		}
		
		SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Interface.cct.cds, GameAccessors.GetSpriteSheets().Interface.cct.cds.DrawingOrigin);
		SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Interface.cct.cdr, Color.White.WithAlpha(GameConstants.ShadeAlpha), GameAccessors.GetSpriteSheets().Interface.cct.cdr.DrawingOrigin);
	}
}
