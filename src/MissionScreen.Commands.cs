/*
 * Draws one ability card for a unit and reports how the user interacted with it, and applies
 * session commands and plays their feedback on screen. DrawUnitCard works down an ordered chain of
 * unit, ability and session checks to reach a disabled flag and a reason text. It then picks a
 * texture family, draws icons, text, range pips and the hotkey label, and turns mouse or key input
 * into an AbilityResult. ApplyCommand runs a command against the current session and replaces
 * this.session only when no error comes back. On success it moves the camera and writes a compact
 * binary record. It then passes every feedback item to the per-kind handlers below, which read the
 * already replaced session, and saves at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class MissionScreen : IScreen {
	/// <summary>
	/// Draws the card for ability index i of the unit type's definition at drawPosition. small
	/// selects the compact variant: single-colour drawer, no hover state, muted palette and no
	/// hotkey label. targeting, when present, is a 0..1 fill fraction drawn over the button.
	/// prevState picks the base texture and only Enabled lets the card return Activated or Held
	/// results.
	/// </summary>
	private AbilityResult DrawUnitCard(Unit drawFor, int i, AbilityState prevState, Vector2 drawPosition, bool small, Maybe<float> targeting) {
		var drawer = new MissionScreen.TextPanelDrawer();
		drawer.IsSingleColor = small;
		var definition = UnitTypes.GetDefinition(drawFor.Type);
		var ability = definition.Abilities[i];
		// Targeted abilities (TargetFiring or Area) get the target button layout, the three
		// target-class icons and the category and ammo text lines.
		bool isTargeted = ability.TargetMode == AbilityKind.TargetFiring || ability.TargetMode == AbilityKind.Area;

		Maybe<string> titleOverride = MaybeHelper.None;
		// The title is replaced only for blocked abilities whose unit the session reports as
		// attached; otherwise the ability's display name is used.
		if (ability.IsBlocked && this.session.IsAttached(drawFor.Id)) {
			titleOverride = ResourceStrings.DecodeString(604532371);
		}

		// Only the first matching branch of this chain applies, so order sets priority: a detected
		// unit gets the detection reason even if later conditions also hold. Some branches only
		// set an informational reason and leave the card enabled, for example charging, linked or
		// non-default-range abilities.
		Maybe<string> disabledReason = MaybeHelper.None;
		var disabled = false;
		if (drawFor.IsDetected) {
			disabledReason = ResourceStrings.DecodeString(604532355);
			disabled = true;
		} else if (drawFor.GetAbilityCost(ability) == 0) {
			disabledReason = ResourceStrings.DecodeString(604532454);
			disabled = true;
		} else if (ability.IsRanged && !drawFor.HasCommandAura) {
			disabledReason = ResourceStrings.DecodeString(604532425);
			disabled = true;
		} else if (ability.IsMelee && !definition.IsArmored && drawFor.ChildUnits.Count > 0) {
			disabledReason = ResourceStrings.DecodeString(604532265);
			disabled = true;
		} else if (ability.TargetMode == AbilityKind.TargetFiring && drawFor.IsOnCooldown()) {
			disabledReason = ResourceStrings.DecodeString(604532236);
			disabled = true;
		} else if (ability.TargetMode == AbilityKind.TargetFiring && drawFor.IsDisabled) {
			disabledReason = ResourceStrings.DecodeString(604532334);
			disabled = true;
		} else if (ability.IsCharging) {
			disabledReason = ResourceStrings.DecodeString(604532306);
		} else if (ability.IsExclusive) {
			var theirUnit = this.session.FindUnit(drawFor.Id);
			// && binds tighter than ||, so this reads: not found in the session, or (standing on
			// walkable terrain and not on a marked hex). A unit missing from the session therefore
			// counts as unlocked.
			var unlocked = !theirUnit.HasValue() || TerrainExtensions.IsWalkable(this.session.CurrentMission().GetMap().Get(drawFor.Location)) && !this.session.markedHexes.Contains(drawFor.Location);
			disabledReason = unlocked ? ResourceStrings.DecodeString(604532720) : ResourceStrings.DecodeString(604532626);
			if (!unlocked) {
				disabled = true;
			}
		} else if (ability.IsLinked) {
			disabledReason = ResourceStrings.DecodeString(604532513);
		} else if (!ability.IsDefaultRange) {
			disabledReason = ResourceStrings.DecodeString(604532582);
		} else if (ability.IsEnvironmental) {
			// Environmental abilities need the mission to have a blue airstrike and the airstrike
			// state to be Idle; otherwise the card is disabled with the matching reason.
			if (!this.session.CurrentMission().HasBlueAirstrike) {
				disabledReason = ResourceStrings.DecodeString(604532544);
				disabled = true;
			} else if (this.session.GetBlueAirstrikeState() != AirstrikeState.Idle) {
				disabledReason = ResourceStrings.DecodeString(604508316);
				disabled = true;
			} else {
				disabledReason = ResourceStrings.DecodeString(604508401);
			}
		} else if (ability.IsAura) {
			// Takes the first word of the display name of the first ranged ability on this unit
			// type, for example "Rifle" from "Rifle Squad", or none if there is no ranged ability.
			var rangedWeaponName = Utility.FirstOrNone<string>(definition.Abilities.Where(other => other.IsRanged).Select(other => other.DisplayName.Split(' ')[0]));
			// With a command aura the card is disabled with a fixed reason. Without one it stays
			// enabled and gets the formatted reason only when a ranged ability exists; otherwise
			// the reason stays empty.
			if (drawFor.HasCommandAura) {
				disabledReason = ResourceStrings.DecodeString(604508189);
			} else if (rangedWeaponName.HasValue()) {
				disabledReason = string.Format(ResourceStrings.DecodeString(604508286), rangedWeaponName.GetValue());
			}
			if (drawFor.HasCommandAura) {
				disabled = true;
			}
		} else if (ability.IsDisabledOnMove) {
			var theirUnit = this.session.FindUnit(drawFor.Id);
			// As with exclusive abilities, a unit not found in the session is treated as standing
			// on walkable ground. Flipped units are disabled even on walkable ground.
			var onWalkableGround = !theirUnit.HasValue() || TerrainExtensions.IsWalkable(this.session.CurrentMission().GetMap().Get(drawFor.Location));
			disabledReason = onWalkableGround ? ResourceStrings.DecodeString(604508225) : ResourceStrings.DecodeString(604508249);
			if (drawFor.IsFlipped || !onWalkableGround) {
				disabled = true;
			}
		} else if (ability.IsReaction) {
			disabledReason = ResourceStrings.DecodeString(604508561);
			// The extra warning text is appended to the base reaction reason, not used in its
			// place.
			if (this.session.CurrentMission().ShowsReactionWarning) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604508653);
			}
		} else if (ability.IsSupport) {
			// Support abilities are enabled only while the blue airstrike is waiting for a target;
			// in every other airstrike state they are disabled.
			if (!ability.IsReaction && this.session.GetBlueAirstrikeState() != AirstrikeState.WaitingForTarget) {
				disabledReason = ResourceStrings.DecodeString(604508617);
				disabled = true;
			} else {
				disabledReason = ResourceStrings.DecodeString(604508456);
			}
		} else if (ability.IsBlocked) {
			// Starts from a reason formatted with the movement label, then the first matching case
			// either replaces it (important people, ambushing, air defense) or appends a suffix.
			// Only the ambushing and air-defense cases disable the card.
			disabledReason = string.Format(ResourceStrings.DecodeString(604508426), definition.GetMovementLabel());
			if (definition.Movement == MovementRules.ImportantPeople) {
				disabledReason = ResourceStrings.DecodeString(604508533);
			} else if (definition.IsAmbushing) {
				disabledReason = ResourceStrings.DecodeString(604508490);
				disabled = true;
			} else if (definition.IsAirDefense) {
				disabledReason = ResourceStrings.DecodeString(604508826);
				disabled = true;
			} else if (drawFor.IsVeteran) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604508923);
			} else if (definition.Movement == MovementRules.MyriadSwarm) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604508733);
			} else if (definition.Movement == MovementRules.MyriadQueen) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604508705);
			} else if (drawFor.IsVisible && !drawFor.IsActive) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604508785);
			} else if (definition.Movement == MovementRules.WheeledVehicle) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604508750);
			} else if (definition.Movement == MovementRules.TrackedVehicleFast) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604509087);
			} else if (definition.Movement == MovementRules.TrackedVehicleSlow) {
				disabledReason = disabledReason.GetValue() + ResourceStrings.DecodeString(604509164);
			}
		} else if (ability.Phase != AbilityPhase.None) {
			// Phases other than these three leave the reason empty.
			switch (ability.Phase) {
			case AbilityPhase.Early:
				disabledReason = ResourceStrings.DecodeString(604508989);
				break;
			case AbilityPhase.Middle:
				disabledReason = ResourceStrings.DecodeString(604509044);
				break;
			case AbilityPhase.Late:
				disabledReason = ResourceStrings.DecodeString(604509008);
				break;
			}
		} else if (ability.IsStackable) {
			disabledReason = string.Format(ResourceStrings.DecodeString(604509359), ability.Tooltip);
		} else if (ability.TargetMode == AbilityKind.Passive) {
			disabledReason = ResourceStrings.DecodeString(604509333);
		} else if (ability.IsSkippable) {
			disabledReason = ResourceStrings.DecodeString(604509395);
		} else if (ability.RequiredUnit.HasValue()) {
			disabledReason = ResourceStrings.DecodeString(604509200);
		} else if (ability.IsHidden && UnitTypes.GetDefinition(drawFor.Type).IsHelicopter() && drawFor.IsFlipped) {
			disabledReason = ResourceStrings.DecodeString(604509252);
		}

		// Where the mission disables abilities, full-size cards are disabled. Small cards keep their
		// computed state.
		if (this.session.CurrentMission().DisablesAbilities && !small) {
			disabled = true;
		}
		// Highlighting applies only to small cards whose ability IsAbilityAvailable reports as
		// usable. Highlighted cards use the wide layout and shift the title and text up.
		var isHighlighted = small && this.IsAbilityAvailable(drawFor, ability);
		var isWide = ability.IsBlocked || ability.IsDisabledOnMove || isHighlighted;

		Texture normalTexture;
		Texture hoverTexture;
		Texture pressedTexture;
		Texture fillTexture;
		int wrapWidth;
		// The wide layout wins over the targeted one. Only the normal texture has small variants;
		// hover, pressed and fill always come from the full card set. wrapWidth is the pixel width
		// the reason text wraps at for each layout.
		if (isWide) {
			normalTexture = small ? isHighlighted ? GameAccessors.GetSpriteSheets().Gui.SmallCard.WideButtonHighlighted : GameAccessors.GetSpriteSheets().Gui.SmallCard.WideButton : GameAccessors.GetSpriteSheets().Gui.Card.WideButton;
			hoverTexture = GameAccessors.GetSpriteSheets().Gui.Card.WideButtonHover;
			pressedTexture = GameAccessors.GetSpriteSheets().Gui.Card.WideButtonPressed;
			fillTexture = GameAccessors.GetSpriteSheets().Gui.Card.WideButtonFill;
			wrapWidth = 540;
		} else if (isTargeted) {
			normalTexture = small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.TargetButton : GameAccessors.GetSpriteSheets().Gui.Card.TargetButton;
			hoverTexture = GameAccessors.GetSpriteSheets().Gui.Card.TargetButtonHover;
			pressedTexture = GameAccessors.GetSpriteSheets().Gui.Card.TargetButtonPressed;
			fillTexture = GameAccessors.GetSpriteSheets().BlankTexture;
			wrapWidth = 320;
		} else {
			normalTexture = small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.Button : GameAccessors.GetSpriteSheets().Gui.Card.Button;
			hoverTexture = GameAccessors.GetSpriteSheets().Gui.Card.ButtonHover;
			pressedTexture = GameAccessors.GetSpriteSheets().Gui.Card.ButtonPressed;
			fillTexture = GameAccessors.GetSpriteSheets().Gui.Card.ButtonFill;
			wrapWidth = 390;
		}

		// Hit bounds always use the full wide button size, whatever layout or size the card is
		// drawn in.
		var bounds = Bounds2.WithSize(drawPosition, GameAccessors.GetSpriteSheets().Gui.Card.WideButton.Size);
		// Small cards never count as hovered, so they never show the hover texture, report Hovered
		// or react to mouse clicks.
		var hovering = bounds.Contains(InputHelper.GetCursorPosition()) && !small;
		var active = prevState == AbilityState.Enabled;
		// Half opacity when the computed state or the caller's prevState is disabled. This value
		// feeds the drawer, icon tint, text colours and the dimmed icon choices below.
		var opacity = disabled || prevState == AbilityState.Disabled ? 0.5f : 1f;
		drawer.Alpha = opacity;
		var background = Color.White.WithAlpha(opacity);
		if (!small && prevState == AbilityState.Enabled) {
			StyleFactory.PlayHoverSound(bounds);
		}

		Texture texture;
		// Priority is Pressed, then an active targeting fill, then Enabled (hover or normal), then
		// Disabled. Any other state value throws.
		if (prevState == AbilityState.Pressed) {
			texture = pressedTexture;
		} else if (targeting.HasValue()) {
			texture = hoverTexture;
		} else if (prevState == AbilityState.Enabled) {
			texture = hovering ? hoverTexture : normalTexture;
		} else if (prevState == AbilityState.Disabled) {
			texture = normalTexture;
		} else {
			throw new UnsupportedShapeException();
		}

		Color tint;
		// A computed disable dims to alpha 0.15 on small cards and 0.3 on full ones. A disabled
		// prevState alone dims only full cards.
		if (disabled) {
			tint = small ? Color.White.WithAlpha(0.15f) : Color.White.WithAlpha(0.3f);
		} else if (prevState == AbilityState.Disabled) {
			tint = small ? Color.White : Color.White.WithAlpha(0.3f);
		} else {
			tint = Color.White;
		}
		SpriteBatch.DrawTexture(texture, tint, drawPosition);
		// The fill clip shrinks the bounds by fill height × (1 − targeting) on one edge. For
		// example, a 200 px fill at targeting 0.25 loses 150 px, so a quarter is shown. SaveState
		// restores the rounding setting when the using block ends.
		if (targeting.HasValue()) {
			using (SpriteBatch.SaveState()) {
				SpriteBatch.DisableEvenCoordinateRounding();
				SpriteBatch.DrawTextureClipped(fillTexture, Color.White, drawPosition, bounds.Expanded(0f, -fillTexture.GetHeight() * (1f - targeting.GetValue()), 0f, 0f));
			}
		}

		if (isTargeted) {
			// Icon arrays are indexed 0 infantry, 1 vehicle, 2 helicopter, stacked at y 118, 64
			// and 10. The active icon is used when ability.Targets contains that class's flag.
			Texture[] primaryUnitTypeIcons = small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.TargetIconsActive : GameAccessors.GetSpriteSheets().Gui.Card.TargetIconsActive;
			Texture[] secondaryUnitTypeIcons = small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.TargetIconsInactive : GameAccessors.GetSpriteSheets().Gui.Card.TargetIconsInactive;
			Texture infantryTargetIcon = (ability.Targets & TargetClass.Infantry) == TargetClass.Infantry ? primaryUnitTypeIcons[0] : secondaryUnitTypeIcons[0];
			SpriteBatch.DrawTexture(infantryTargetIcon, background, drawPosition + new Vector2(10f, 118f));
			Texture vehicleTargetIcon = (ability.Targets & TargetClass.Vehicle) == TargetClass.Vehicle ? primaryUnitTypeIcons[1] : secondaryUnitTypeIcons[1];
			SpriteBatch.DrawTexture(vehicleTargetIcon, background, drawPosition + new Vector2(10f, 64f));
			Texture airUnitTargetIcon = (ability.Targets & TargetClass.Helicopter) == TargetClass.Helicopter ? primaryUnitTypeIcons[2] : secondaryUnitTypeIcons[2];
			SpriteBatch.DrawTexture(airUnitTargetIcon, background, drawPosition + new Vector2(10f, 10f));
		}

		// Text lines are gathered in a fixed order: category text, ammo count, cost and range,
		// then the reason. rangeText is also kept for measuring the bonus panel position below.
		var rangeText = string.Empty;
		var shouldDrawRange = ability.IsPlainNormal() && !(definition.Movement == MovementRules.Immobile);
		var hasRange = ability.TargetMode == AbilityKind.TargetFiring && !ability.IsDefaultRange;
		var lines = new List<string>();
		if (isTargeted && ability.Subcategory > 0) {
			// One format is used when Category equals Subcategory and another otherwise; both
			// receive Category and Subcategory as arguments.
			rangeText = string.Format(ability.Category == ability.Subcategory ? ResourceStrings.DecodeString(604509586) : ResourceStrings.DecodeString(604509604), ability.Category, ability.Subcategory);
			if (ability.IsLinked) {
				rangeText += ResourceStrings.DecodeString(604509692);
			}
			lines.Add(rangeText);
		}
		if (isTargeted && ability.TargetMode != AbilityKind.Area) {
			// The session's range value for this ability picks between two formats depending on
			// whether it equals the ability's TargetCount. Area abilities show no ammo line.
			var maxAmmoCount = this.session.GetAbilityRange(ability);
			lines.Add(string.Format(maxAmmoCount == ability.TargetCount ? ResourceStrings.DecodeString(604509661) : ResourceStrings.DecodeString(604509680), maxAmmoCount));
		}
		if (ability.RangeValue.HasValue()) {
			lines.Add(string.Format(ResourceStrings.DecodeString(604509644), drawFor.GetAbilityCost(ability), ability.RangeValue.GetValue()));
		}
		if (disabledReason.HasValue()) {
			// When earlier lines exist, the reason is preceded by the join separator twice: once
			// from this prefix and once from the Join below.
			var separator = lines.Count > 0 ? ResourceStrings.DecodeString(604509496) : string.Empty;
			lines.Add(separator + disabledReason.GetValue());
		}

		// The title is uppercased and placed 28 px right of the card. Its y is 133 when
		// highlighted and 184 otherwise, after an even-rounded 1 px upward nudge.
		var title = SpriteBatch.CreateTextOptions(titleOverride.GetValueOrDefault(ability.DisplayName).ToUpper())
			.WithPosition((drawPosition + new Vector2(0f, -1f)).RoundedToEven() + new Vector2(28f, isHighlighted ? 133 : 184))
			.WithFont(GameAccessors.GetFontSet().FontMediumLarge)
			.WithLineSpacing(1.1f);
		// Targeted cards start the text at x 98 to clear the target-class icons drawn at x 10.
		var tooltipPointText = SpriteBatch.CreateTextOptions(string.Join(ResourceStrings.DecodeString(604509496), lines))
			.WithPosition(drawPosition + new Vector2(isTargeted ? 98 : 28, isHighlighted ? 60 : 86))
			.WithFont(GameAccessors.GetFontSet().FontMedium)
			.WithLineSpacing(1.1f)
			.WithDoubleNewlineSpacing(0.1f)
			.WithWrapWidth(wrapWidth)
			.AlignedCenterVertically();

		// Small cards use the muted palette with plain text; full cards draw outlined text using
		// the palette's first and second colours.
		var colorInfo = small ? StyleFactory.MutedStyle : StyleFactory.ActiveStyle;
		var tooltipPointColor = small ? StyleFactory.MutedStyle : StyleFactory.HighlightStyle;
		drawer.Palette = tooltipPointColor;
		if (small) {
			title.WithText(Utility.Abbreviate(title.Text)).WithColor(colorInfo.FirstColor.WithAlpha(opacity)).Draw();
			tooltipPointText.WithColor(tooltipPointColor.FirstColor.WithAlpha(opacity)).Draw();
		} else {
			StyleFactory.DrawOutlinedText(title, colorInfo.FirstColor.WithAlpha(opacity), colorInfo.SecondColor.WithAlpha(opacity), 1);
			StyleFactory.DrawOutlinedText(tooltipPointText, tooltipPointColor.FirstColor.WithAlpha(opacity), tooltipPointColor.SecondColor.WithAlpha(opacity), 1);
		}

		// The range icon is drawn only for plain-normal abilities of mobile units. The attack icon
		// is considered only when that does not apply, so at most one of the two is drawn.
		if (shouldDrawRange) {
			SpriteBatch.DrawTexture(small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.RangeIcon : opacity < 1f ? GameAccessors.GetSpriteSheets().Gui.Card.RangeIconDimmed : GameAccessors.GetSpriteSheets().Gui.Card.RangeIcon, background, drawPosition + new Vector2(542f, 178f));
			// The bonus panel begins at the top-left of the measured tooltip text, moved right by
			// the width of rangeText. It draws a leading text, the arrow, the damage text and a
			// trailing text, each shifted right by the width of the text before it.
			if (ability.Subcategory > 0) {
				Action<TextDrawingOptions> drawPanelText = drawer.DrawTextPanel;
				var bonusWidth = SpriteBatch.CreateTextOptions(rangeText).WithFont(GameAccessors.GetFontSet().FontMedium).Measure().Width;
				var drawHere = tooltipPointText.Measure().TopLeft + new Vector2(bonusWidth, 0f);

				var text = SpriteBatch.CreateTextOptions(ResourceStrings.DecodeString(604509491));
				text = text.WithPosition(drawHere + new Vector2(3f, -19f));
				drawPanelText(text.WithFont(GameAccessors.GetFontSet().FontMedium));
				SpriteBatch.DrawTexture(small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.BonusArrow : opacity < 1f ? GameAccessors.GetSpriteSheets().Gui.Card.BonusArrowDimmed : GameAccessors.GetSpriteSheets().Gui.Card.BonusArrow, background, drawHere + new Vector2(12f, -24f));
				// Amount and Modifier come from a damage outcome built from Category and
				// Subcategory and normalised. Equal values choose a different format string than
				// unequal ones.
				var range = HexShapeExtensions.Normalize(Outcome2.CreateDamage(ability.Category, ability.Subcategory)).GetDamage();
				var rangeInfo = string.Format(range.Amount == range.Modifier ? ResourceStrings.DecodeString(604509483) : ResourceStrings.DecodeString(604557624), range.Amount, range.Modifier);

				text = SpriteBatch.CreateTextOptions(rangeInfo);
				text = text.WithPosition(drawHere + new Vector2(34f, -20f));
				drawPanelText(text.WithFont(GameAccessors.GetFontSet().FontMedium));
				text = SpriteBatch.CreateTextOptions(rangeInfo);
				text = text.WithFont(GameAccessors.GetFontSet().FontMedium);
				var addedWidth = text.Measure().Width;
				drawHere.X += addedWidth;
				text = SpriteBatch.CreateTextOptions(ResourceStrings.DecodeString(604509469));
				text = text.WithPosition(drawHere + new Vector2(32f, -19f));
				drawPanelText(text.WithFont(GameAccessors.GetFontSet().FontMedium));
			}
		} else if (hasRange) {
			SpriteBatch.DrawTexture(small ? GameAccessors.GetSpriteSheets().Gui.SmallCard.AttackIcon : opacity < 1f ? GameAccessors.GetSpriteSheets().Gui.Card.AttackIconDimmed : GameAccessors.GetSpriteSheets().Gui.Card.AttackIcon, background, drawPosition + new Vector2(540f, 178f));
		}

		// Only non-wide cards draw range pips and the ability icon. The pips are spaced 18 px
		// apart, 14 px wide in effect, and centred on x 520. For example, Subcategory 3 gives a
		// width of 3×18−4 = 50, so pips sit at 495, 513 and 531. The width is always even, so
		// halving it loses nothing.
		if (!isWide) {
			var micDrawPosition = drawPosition + new Vector2(525f, 106f);
			if (isTargeted && ability.Subcategory > 0) {
				var pip = small ? GameAccessors.GetSpriteSheets().Gui.Ability.Pips.RangePipSmall : GameAccessors.GetSpriteSheets().Gui.Ability.Pips.RangePip;
				var totalWidthAfter = ability.Subcategory * 18 - 4;
				var rangePosFirst = (drawPosition + new Vector2(520f, 128f) + new Vector2(-totalWidthAfter / 2, 0f)).RoundedToEven();
				for (int z = 0; z < ability.Subcategory; z++) {
					var baseOpacity = opacity < 1f ? 0.65f : 0.7f;
					// Pips up to Category are fully opaque. Later ones pass z+1, the
					// Category..Subcategory range and baseOpacity..0.4 to Utility.Transform. Every
					// pip is then multiplied by the card opacity.
					var pipOpacity = z + 1 > ability.Category ? Utility.Transform(z + 1, ability.Category, ability.Subcategory, baseOpacity, 0.4f) : 1f;
					SpriteBatch.DrawTexture(pip, Color.White.WithAlpha(pipOpacity * opacity), rangePosFirst);
					rangePosFirst.X += 18f;
				}
				// The icon moves up 15 px to make room for the pip row.
				micDrawPosition.Y -= 15f;
			}
			if (small) {
				// Small cards draw the icon through the mask shader in the highlight colour;
				// SaveState restores the shader afterwards.
				using (SpriteBatch.SaveState()) {
					SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskShader);
					SpriteBatch.DrawTexture(ability.Icon, GameConstants.HighlightColor.WithAlpha(opacity), micDrawPosition + new Vector2(-512f, -512f) + ability.Icon.DrawingOrigin);
				}
			} else {
				SpriteBatch.DrawTexture(ability.Icon, background, micDrawPosition + new Vector2(-512f, -512f) + ability.Icon.DrawingOrigin);
			}
		}

		// The hotkey label appears only on full cards of the player's own team. The configured
		// key's SDL name is uppercased and drawn only when it is a single character, so longer
		// names such as function keys show no label.
		if (ability.Hotkey.HasValue() && drawFor.Owner == this.PlayerTeam && !small) {
			float offset = 70f;
			var keyString = SDL2.SDL.SDL_GetKeyName((SDL2.SDL.SDL_Keycode)MissionScreen.GetHotkeyKey(ability.Hotkey.GetValue())).ToUpper();
			if (keyString.Length == 1) {
				var keyDrawOptions = SpriteBatch.CreateTextOptionsAt(keyString, drawPosition + new Vector2(687f, 30f) + new Vector2(0f, offset), GameAccessors.GetFontSet().FontTinyBold, Color.FromHex(0xA8A69C));
				keyDrawOptions = keyDrawOptions.AlignedCenter();
				keyDrawOptions.Draw();
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Gui.Card.KeyFrame, drawPosition + new Vector2(628f, offset));
			}
		}

		// Input is read only when prevState is Enabled. Channeled abilities report Held results
		// for as long as the mouse or key is down, with the mouse checked first. Other abilities
		// report Activated on the press edge. Mouse paths need hovering and so only work on full
		// cards, but hotkey paths also work on small ones.
		if (active) {
			if (ability.TargetMode == AbilityKind.Channeled) {
				if (hovering && InputHelper.IsMouseButtonDown(MouseButton.Left)) {
					return AbilityResult.HeldByMouse;
				}
				if (ability.Hotkey.HasValue() && InputHelper.IsKeyDown(MissionScreen.GetHotkeyKey(ability.Hotkey.GetValue()))) {
					return AbilityResult.HeldByKey;
				}
			} else if (hovering && InputHelper.IsMouseButtonPressed(MouseButton.Left) || ability.Hotkey.HasValue() && InputHelper.IsKeyPressed(MissionScreen.GetHotkeyKey(ability.Hotkey.GetValue()))) {
				return AbilityResult.Activated;
			}
		}
		return hovering ? AbilityResult.Hovered : AbilityResult.None;
	}
	/// <summary>
	/// Reads the bound key from the settings on each call, so a rebinding takes effect at once.
	/// Logical hotkeys share the movement, interaction and slot key settings, and any value not
	/// listed throws.
	/// </summary>
	private static Key GetHotkeyKey(LogicalHotkey hotkey) {
		switch (hotkey) {
		case LogicalHotkey.Move:
			return GameLogic.Instance.Settings.MoveLeftKey.Value();
		case LogicalHotkey.Setup:
			return GameLogic.Instance.Settings.MoveDownKey.Value();
		case LogicalHotkey.Ruler:
			return GameLogic.Instance.Settings.MoveRightKey.Value();
		case LogicalHotkey.EndTurn:
			return GameLogic.Instance.Settings.JumpKey.Value();
		case LogicalHotkey.Ability1:
			return GameLogic.Instance.Settings.MoveUpKey.Value();
		case LogicalHotkey.Ability2:
			return GameLogic.Instance.Settings.InteractKey.Value();
		case LogicalHotkey.Ability3:
			return GameLogic.Instance.Settings.ReloadKey.Value();
		case LogicalHotkey.Passenger1:
			return GameLogic.Instance.Settings.Slot1Key.Value();
		case LogicalHotkey.Passenger2:
			return GameLogic.Instance.Settings.Slot2Key.Value();
		case LogicalHotkey.Passenger3:
			return GameLogic.Instance.Settings.Slot3Key.Value();
		case LogicalHotkey.Passenger4:
			return GameLogic.Instance.Settings.Slot4Key.Value();
		case LogicalHotkey.Passenger5:
			return GameLogic.Instance.Settings.Slot5Key.Value();
		case LogicalHotkey.Passenger6:
			return GameLogic.Instance.Settings.Slot6Key.Value();
		default:
			throw new UnsupportedShapeException();
		}
	}

	/// <summary>
	/// Both conversions use the default layout and the same default offset, so they agree with each
	/// other.
	/// </summary>
	public static Vector2 HexToScreen(Hex hex) {
		return HexLayout.Default.HexToScreen(hex, MissionScreen.GetDefaultOffset());
	}
	public static Hex ScreenToHex(Vector2 position) {
		return HexLayout.Default.PixelToHex(position, MissionScreen.GetDefaultOffset());
	}

	public void ApplyCommand(SessionCommand command, bool writeToStack) {
		// The command is logged before it runs. It is forwarded to the topmost skirmish screen
		// only against a human opponent and only when writeToStack is set, so replayed commands
		// are not sent again.
		Log.Write(ResourceStrings.DecodeString(604509461), new object[] { command.Describe() });
		if(this.Context.IsHumanOpponent() && writeToStack) {
			var allSkirmish = ScreenStack.GetTopmost<SkirmishScreen>();
			allSkirmish.IfPresent(o => o.SendCommand(command));
		}

		// The carrier has to be looked up in the old session: once this.session is replaced below,
		// the pre-command state is no longer reachable.
		Maybe<Unit> carrierBefore = MaybeHelper.None;
		Unit commandedUnit;
		if(command.Kind == CommandKind.UseAbility && this.session.FindUnit(command.SourceUnit).TryGetValue(out commandedUnit)) {
			carrierBefore = this.session.FindCarrier(commandedUnit.Id);
		}

		var updateFeedback = new List<SessionFeedback>();

		// Execution returns a new session and fills updateFeedback. If an error entry is present,
		// the session, camera and state record are left untouched, but feedback is still
		// dispatched and the game is still saved.
		var newSession = this.session.ExecuteCommandWithFeedback(command, updateFeedback);
		var maybeError = Utility.GetIf<SessionFeedback>(updateFeedback, q => q.IsError()).Map<SessionFeedback.ErrorFields>(MissionScreen.DelegateCache.Instance.GetErrorFields);
		if(!maybeError.HasValue()) {
			// The previous session is kept on SessionStack only when debug flags are on.
			if(DebugFlags.Enabled) {
				this.SessionStack.Push(this.session);
			}
			this.session = newSession;

			Maybe<Unit> carrierAfter = MaybeHelper.None;
			Unit movedUnit;
			if(command.Kind == CommandKind.UseAbility && this.session.FindUnit(command.SourceUnit).TryGetValue(out movedUnit)) {
				carrierAfter = this.session.FindCarrier(movedUnit.Id);
			}

			Unit sourceUnit;
			// The camera is refocused only after the player's own ability, issued in targeting
			// mode by the unit being viewed, leaves that unit unavailable. Focus goes to the
			// carrier after the command, else the carrier before it, else it resets when no child
			// unit is enabled or an unflipped helicopter remains.
			if(command.Owner == this.PlayerTeam
				&& command.Kind == CommandKind.UseAbility
				&& this.GetView().GetScreen() == MissionScreen.InputMode.AbilityTargeting
				&& command.SourceUnit == this.GetView().GetUnitId()
				&& this.session.FindUnit(command.SourceUnit).TryGetValue(out sourceUnit)
				&& !sourceUnit.IsAvailable()) {
				if(carrierAfter.HasValue()) {
					this.ApplyCameraFocus(MissionScreen.CameraFocus.CreateForUnitId(carrierAfter.GetValue().Id, MaybeHelper.None));
				} else if(carrierBefore.HasValue()) {
					this.ApplyCameraFocus(MissionScreen.CameraFocus.CreateForUnitId(carrierBefore.GetValue().Id, MaybeHelper.None));
				} else if(!sourceUnit.ChildUnits.Any(MissionScreen.DelegateCache.Instance.IsUnitEnabled) || UnitTypes.GetDefinition(sourceUnit.Type).IsHelicopter() && !sourceUnit.IsFlipped) {
					this.ResetCameraFocus();
				}
			}

			// Each record is a kind tag (0 deploy, 1 ability, 2 end turn) and the owner byte,
			// followed by the kind's own fields. It is written after this.session has already been
			// replaced, so an unknown kind throws with the new session in place.
			switch(command.Kind) {
			case CommandKind.Deploy:
				this.StateWriter.WriteByte(0);
				this.StateWriter.WriteByte((byte)command.Owner);
				this.StateWriter.WriteUShort((ushort)command.UnitKind);
				this.StateWriter.WriteHexChecked(command.Location);
				break;
			case CommandKind.UseAbility:
				this.StateWriter.WriteByte(1);
				this.StateWriter.WriteByte((byte)command.Owner);
				this.StateWriter.WriteInt(command.SourceUnit.Number);
				this.StateWriter.WriteByte((byte)command.Value);
				this.StateWriter.WriteHexChecked(command.Location);
				break;
			case CommandKind.EndTurn:
				this.StateWriter.WriteByte(2);
				this.StateWriter.WriteByte((byte)command.Owner);
				break;
			default:
				throw new UnsupportedShapeException();
			}
		} else {
			Log.Write(ResourceStrings.DecodeString(604509560), new object[] { maybeError.GetValue().Text });
		}

		// Every feedback item goes to Dispatch with one handler per feedback kind, passed by
		// position. The argument order must match Dispatch's parameter order.
		foreach (var item in updateFeedback) {
			item.Dispatch(
				this.OnUnitDeployed,
				deliver => {
					// The exit direction is the owner's deployment side, flipped for units that
					// were not delivered. The path is extended 8 hexes in that direction: a path
					// ending at hex H gains H+d through H+8d. The unit then animates along it and
					// is retired.
					var side = Session.GetDeploymentSide(this.session.CurrentMission(), deliver.Subject.Owner);
					if(!deliver.Delivered) {
						side = DirectionExtensions.Flip(side);
					}
					var exitPath = new List<Hex>(deliver.Path);
					for (var node = 0; node < 8; node++) {
						exitPath.Add(exitPath.Last() + DirectionExtensions.ToOffset(side));
					}
					this.AnimateMovement(deliver.Subject, exitPath, MaybeHelper.None);
					this.RetireUnitAnimation(deliver.Subject);

					// Each delivery advances TurnIndex; when it reaches the number of units the
					// deliver objective asks for, Blue is selected.
					if(deliver.Delivered) {
						this.TurnIndex++;
						if(this.TurnIndex == this.session.CurrentMission().Objective.AsDeliverUnits().Count) {
							this.SelectedTeam = Team.Blue;
						}
					}
				},
				this.OnUnitMoved,
				this.OnUnitDied,
				this.OnUnitHit,
				this.OnUnitRevealed,
				this.PlayCombatEvent,
				this.PlayShellImpact,
				landing => {
					// Landing and take-off are animated only on hexes in the player's team hex
					// set. Landing plays the repair frames with the normal pose; take-off plays
					// the capture frames with the pose reversed, holding the last frame. Unit
					// types priced above 3 use the heavy sounds.
					if(!this.CollectTeamHexes(this.PlayerTeam).Contains(landing.Subject.Location)) {
						return;
					}
					var animations = this.GetAnimationSet(landing.Subject);
					var state = this.GetOrCreateAnimationState(landing.Subject);
					var frames = landing.Landed ? animations.Repair : animations.Capture;
					var pose = landing.Landed ? animations.Pose : animations.Pose.Reverse().ToArray();
					state.StartTransition(frames, pose, 0f);
					state.Transition.GetValue().HoldLastFrame = true;
					state.Progress = 0f;
					Audio.PlaySound(UnitTypes.GetDefinition(landing.Subject.Type).Price > 3
						? (landing.Landed ? GameAccessors.GetSoundBank().Sounds.Units.HeavyLanding : GameAccessors.GetSoundBank().Sounds.Units.HeavyTakeOff)
						: (landing.Landed ? GameAccessors.GetSoundBank().Sounds.Units.LightLanding : GameAccessors.GetSoundBank().Sounds.Units.LightTakeOff), false, 0f, 0f, false, 1f);
				},
				this.PlayUnitMoved,
				this.PlaySpottedSound,
				strike => {
					this.ScrollSpeed = 0f;
					this.Speed = AirstrikePhase.Impact;
					// Blue strikes use a 4 s delay and others 4.5 s. The incoming sound gets delay
					// − 2.5 (1.5 or 2), while the explosion effect and impact sound get the delay
					// itself. A blue subject is also marked disabled.
					float delay = strike.Subject.Owner == Team.Blue ? 4f : 4.5f;
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Units.AirstrikeIncoming, false, 0f, delay - 2.5f, false, 1f);
					if(strike.Subject.Owner == Team.Blue) {
						strike.Subject.IsDisabled = true;
					}
					this.GetOrCreateAnimationState(strike.Subject).StartFade(delay + 0.05f);
					this.RetireUnitAnimation(strike.Subject);
					var center = MissionScreen.HexToScreen(strike.Subject.Location);
					this.CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Above, center, Mirror.None, GameAccessors.GetSpriteSheets().Effects.Airstrike.Explosion, delay);
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Explosions.AirstrikeImpact, false, 0f, delay, false, 1f);
				},
				this.PlaySwarmEvent,
				this.PlayAbilityAnimation,
				this.ResetUnitAnimation,
				mines => {
					// Starts the mine placement frames on the subject and sets the hex's weight at
					// its location to zero.
					this.GetOrCreateAnimationState(mines.Subject).StartTransition(GameAccessors.GetSpriteSheets().Effects.Mines.Placement.Frames, new Texture[0], 0f);
					this.HexWeights[mines.Subject.Location] = 0f;
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Effects.MinesDropped);
				},
				this.SetUnitTarget,
				this.HandleUnusedEvent,
				this.HandleTeamDefeat,
				this.HandleAirstrikeEvent,
				nuke => {
					// A nuke sets PendingPulse to −2 and plays the siren with a 2 s argument.
					this.PendingPulse = -2f;
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Interface.NuclearSiren, false, 0f, 2f, false, 1f);
				},
				this.HandleErrorReport
			);
		}

		// The game is saved after every command, whether it succeeded or failed.
		this.SaveCompressed();
	}

	private void OnUnitDeployed(SessionFeedback.UnitDeployedFields deploy) {
		this.AnimateMovement(deploy.Subject, deploy.Path, deploy.Session);
		// A paratrooper team deployed with a one-hex path resets its hold and plays the parachute
		// landing sound at that hex.
		if(deploy.Subject.Type == UnitType.USSR_Infantry_ParatrooperTeam && deploy.Path.Count == 1) {
			this.GetOrCreateAnimationState(deploy.Subject).ResetHold();
			this.PlaySoundAtHex(GameAccessors.GetSoundBank().Sounds.Units.ParachuteLanding, deploy.Path[0], 0f, false);
		}
		this.UpdateDominantTeam(deploy.Subject.Owner);
	}

	private void OnUnitMoved(SessionFeedback.UnitMovedFields moved) {
		this.AnimateMovement(moved.Subject, moved.Path, moved.Session);
		this.UpdateDominantTeam(moved.Subject.Owner);
	}

	private void OnUnitDied(SessionFeedback.UnitDiedFields death) {
		// Each team, Orange only against a human opponent, is checked for elimination. A team is
		// out when it has no units left and its credits plus every reinforcement wave not yet
		// reached add up to zero; the opposite team is then selected. Later objective checks can
		// override this choice.
		this.session.CurrentMission().Objective.WhenDeliverUnits(this.UpdateReinforcements);
		var teamsHere = GameConstants.Teams;
		foreach (var item in teamsHere) {
			var singleTeam = new MissionScreen.TeamFilter();
			singleTeam.Team = item;
			if(singleTeam.Team == Team.Orange && !this.Context.IsHumanOpponent()) {
				continue;
			}
			var noMilitaryRemaining = this.session.GetUnits().Where(singleTeam.IsOnTeam).Count() == 0;
			if(!noMilitaryRemaining) {
				continue;
			}

			var remainingAssets = this.session.teamStates.Get(singleTeam.Team).Credits;
			var reinforcementCredits = this.session.CurrentMission().UnitsByTeam.Get(singleTeam.Team).Quantities;
			// Wave i is still pending while ReinforcementDelay × i exceeds the team's slot. For
			// example, with a delay of 5 and slot 7, only wave 2 (10 > 7) adds its quantity.
			for (int i = 0; i < 3; i++) {
				if((GameConstants.ReinforcementDelay * i) > this.GetTeamSlot(singleTeam.Team)) {
					remainingAssets += reinforcementCredits[i];
				}
			}
			if(remainingAssets == 0) {
				this.SelectedTeam = TeamExtensions.GetOpposite(singleTeam.Team);
				break;
			}
		}
		if(this.session.CurrentMission().Objective.IsDestroySpecificEnemies() && this.CountMatchingUnits() == 0) {
			this.SelectedTeam = Team.Blue;
		}
		// When the demolition team dies under the bunker objective, Blue is selected if the
		// objective was declared and Orange otherwise.
		if(this.session.CurrentMission().Objective.IsDestroyEnemyBunker() && death.Subject.Type == UnitType.USA_Infantry_DemolitionTeam) {
			this.SelectedTeam = this.session.hasDeclaredObjective ? Team.Blue : Team.Orange;
		}
		if(UnitTypes.GetDefinition(death.Subject.Type).IsCapturable) {
			this.IsRecorded = true;
		}
	}

	private void OnUnitHit(SessionFeedback.UnitSmokedFields smoked) {
		// Clears the animation weight, plays the smoke sound at the unit's hex and zeroes its wait
		// time.
		var animation = this.GetOrCreateAnimationState(smoked.Subject);
		animation.Weight = MaybeHelper.None;
		this.PlaySoundAtHex(GameAccessors.GetSoundBank().Sounds.Effects.SmokeRelease, smoked.Subject.Location, 0f, false);
		animation.WaitTime = 0f;
	}

	private void OnUnitRevealed(SessionFeedback.PingAttackFields ping) {
		// A ping is ignored when its cell lies in the hexes of the sender's opponent or when it is
		// addressed to the player's opponent. Otherwise it is queued as a capture event for the
		// sender.
		if(this.CollectTeamHexes(TeamExtensions.GetOpposite(ping.Sender)).Contains(ping.Cell)) {
			return;
		}

		if(ping.Recipient == TeamExtensions.GetOpposite(this.PlayerTeam)) {
			return;
		}

		this.CaptureEvents.Add(new TeamPlacement { Owner = ping.Sender, Cell = ping.Cell });
	}
}
