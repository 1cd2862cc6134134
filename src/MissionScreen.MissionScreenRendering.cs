/*
 * Draws one mission unit per frame and advances its animation state as it goes. DrawUnit first
 * steps every timed substate held in the UnitAnimationState by deltaTime and drops each one whose
 * clip or duration has run out. It then picks the body and shadow textures, works out alpha,
 * position, mirror and sorting layer, and sends sprites to the draw callback from back to front.
 * After the body it adds enemy markers and health-bar overlays. Every call moves the timers
 * forward, so drawing a unit twice in one frame plays its animations twice as fast.
 * GetHexFadeFactor dims one band of hex rows during end or pending fades, and the static
 * QueueUnitOverlays places the health bar and its icons.
 */
using System.Collections.Generic;
using System.Linq;

public sealed partial class MissionScreen
{
	/// <summary>
	/// Sprites for the world go through draw, shading copies of health-bar parts go into
	/// overlaySprites, and marker sprites go to the collector. The method returns early, after the
	/// timers have already advanced, when no body texture is chosen or when the blended position
	/// lies outside visibleHexes.
	/// </summary>
	private void DrawUnit(float deltaTime, SpriteSource draw, List<SortableSprite> overlaySprites, List<SortableSprite> markerSprites, Unit unit, UnitAnimationState state, float opacity, bool forceAnimate, Maybe<ChainedSet<Hex>> visibleHexes, bool requireDetection)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition(unit.Type);
		// For helicopters IsFlipped takes the grounded path: frames from Run, Reload and Flee, the
		// normal rather than flying layer, and the high bar height in QueueUnitOverlays.
		bool isLandedHelicopter = definition.IsHelicopter() && unit.IsFlipped;

		if (state.Transition.HasValue())
		{
			state.Transition.GetValue().Elapsed = state.Transition.GetValue().Elapsed + deltaTime;
			// Length / AnimationFrameRate is the clip length in seconds, matching the frame index Elapsed *
			// AnimationFrameRate used when drawing. The same conversion is used for the other clips
			// here, with FrameCycleRate for FrameCycle.
			if (state.Transition.GetValue().Elapsed >= state.Transition.GetValue().Frames.Length / GameConstants.AnimationFrameRate)
			{
				// Clearing Transition here lets Sequence, which is held while a Transition exists,
				// resume in this same call.
				state.Transition = MaybeHelper.None;
			}
		}

		if (state.Fade.HasValue())
		{
			state.Fade.GetValue().Elapsed = state.Fade.GetValue().Elapsed + deltaTime;
			if (state.Fade.GetValue().Elapsed >= state.Fade.GetValue().Duration)
			{
				state.Fade = MaybeHelper.None;
			}
		}

		if (state.Blink.HasValue())
		{
			state.Blink.GetValue().Elapsed = state.Blink.GetValue().Elapsed + deltaTime;
			// A blink always lasts a fixed 2 s. The alpha and highlight rules below use the 1.1–2
			// s part of that window.
			if (state.Blink.GetValue().Elapsed >= 2f)
			{
				state.Blink = MaybeHelper.None;
			}
		}

		// Sequence time is paused during a Transition and scaled by UnitScale, so the movement
		// sequence runs at UnitScale times real time.
		if (state.Sequence.HasValue() && !state.Transition.HasValue())
		{
			state.Sequence.GetValue().Elapsed = state.Sequence.GetValue().Elapsed + deltaTime * UnitScale;
			if (state.Sequence.GetValue().Elapsed >= state.Sequence.GetValue().Frames.Length / GameConstants.SequenceFrameRate)
			{
				state.Sequence = MaybeHelper.None;

				// During a sequence the animation set is taken from Occupant (see GetAnimationSet
				// below). When the sequence ends, the occupant is dropped and PlayHexEffect marks
				// the unit's hex.
				if (state.Occupant.HasValue())
				{
					state.Occupant = MaybeHelper.None;
					PlayHexEffect(unit.Location);
				}
			}
		}

		if (state.Target.HasValue())
		{
			state.Target.GetValue().Elapsed = state.Target.GetValue().Elapsed + deltaTime;
			if (state.Target.GetValue().Elapsed >= state.Target.GetValue().Duration)
			{
				state.Target = MaybeHelper.None;
			}
		}

		if (state.FrameCycle.HasValue())
		{
			state.FrameCycle.GetValue().Elapsed = state.FrameCycle.GetValue().Elapsed + deltaTime;
			if (state.FrameCycle.GetValue().Elapsed >= state.FrameCycle.GetValue().Frames.Length / GameConstants.FrameCycleRate)
			{
				state.FrameCycle = MaybeHelper.None;
			}
		}

		// Cooldown only lives 0.72 s. While it exists, the health bar is drawn with PreventStrike,
		// which raises it to the high height.
		if (state.Cooldown.HasValue())
		{
			state.Cooldown = state.Cooldown.GetValue() + deltaTime;
			if (state.Cooldown.GetValue() >= 0.72f)
			{
				state.Cooldown = MaybeHelper.None;
			}
		}

		if (state.Hold.HasValue())
		{
			// Hold fades both body and effects in from 0 to 1 over its 0.75 s (see the alpha block
			// below).
			state.Hold = state.Hold.GetValue() + deltaTime;
			if (state.Hold.GetValue() >= 0.75f)
			{
				state.Hold = MaybeHelper.None;
			}
		}

		// While ohp is set the shake is frozen. A negative ohm is a delay that counts up to 0.
		// After that, Elapsed runs until SelectAlpha + (oho - 1) * SmallAlpha. For example, oho =
		// 3 ends at SelectAlpha + 2 * SmallAlpha, the moment the health-bar countdown below would
		// reach 0.
		if (state.Shake.HasValue())
		{
			if (!state.Shake.GetValue().ohp)
			{
				if (state.Shake.GetValue().ohm < 0)
				{
					state.Shake.GetValue().ohm = state.Shake.GetValue().ohm + deltaTime;
				}
				else
				{
					state.Shake.GetValue().Elapsed = state.Shake.GetValue().Elapsed + deltaTime;

					if (state.Shake.GetValue().Elapsed >= (SelectAlpha + (state.Shake.GetValue().oho - 1) * SmallAlpha))
					{
						state.Shake = MaybeHelper.None;
					}
				}
			}
		}

		// A disabled unit gets a slide that starts at -ShadowAlpha, which acts as a delay because
		// the slide is drawn only once oif reaches 0. On the frame it is created, oif does not
		// advance.
		if (unit.IsDisabled && !state.Slide.HasValue())
		{
			state.Slide = new UnitAnimationState.SlideState()
			{
				oif = -ShadowAlpha,
				IsIntro = true,
				IsEnding = false
			};
		}
		else if (state.Slide.HasValue())
		{
			state.Slide.GetValue().oif = state.Slide.GetValue().oif + deltaTime;

			if (state.Slide.GetValue().IsIntro)
			{
				// The intro lasts 16 frames. After that, oif restarts at 0 and drives the looping
				// clip.
				if (state.Slide.GetValue().oif >= 16f / GameConstants.AnimationFrameRate)
				{
					state.Slide.GetValue().oif = 0;
					state.Slide.GetValue().IsIntro = false;
				}
			}
			else
			{
				// The looping clip wraps with Repeat instead of ending, so it plays for as long as
				// the unit stays disabled.
				float loopLength = GameAccessors.GetSpriteSheets().Assets.drv.ebt.Length / GameConstants.AnimationFrameRate;

				if (state.Slide.GetValue().oif >= loopLength)
				{
					state.Slide.GetValue().oif = Utility.Repeat(state.Slide.GetValue().oif, loopLength);
				}
			}

			// When a slide outlives the disabled flag and is not yet ending, control passes to
			// StartSlide. When it is ending, only EndElapsed decides when the slide is removed.
			if (!state.Slide.GetValue().IsEnding && !unit.IsDisabled)
			{
				state.StartSlide(0f);
			}
			else if (state.Slide.GetValue().IsEnding)
			{
				state.Slide.GetValue().EndElapsed = state.Slide.GetValue().EndElapsed + deltaTime;
				// Once IsEnding is set, the 9-frame hit clip runs on EndElapsed and then the whole slide state
				// is dropped. The loop clip below stops drawing after its first 2 frames.
				if (state.Slide.GetValue().EndElapsed >= 9f / GameConstants.AnimationFrameRate)
				{
					state.Slide = MaybeHelper.None;
				}
			}
		}

		// This starts a chain for units on cooldown. Rate counts up from a negative delay, then
		// WaitTime plays the ech clip, then Angle plays ecd. Angle repeats while the cooldown
		// lasts, and after that Weight plays ecj once. The blocks must stay in this order.
		if (unit.IsOnCooldown() && !state.Angle.HasValue() && !state.WaitTime.HasValue() && !state.Rate.HasValue())
		{
			state.Angle = 0f;
		}

		if (state.Rate.HasValue())
		{
			state.Rate = state.Rate.GetValue() + deltaTime;
			if (state.Rate.GetValue() >= 0)
			{
				state.Rate = MaybeHelper.None;
				// Starting at -deltaTime means the WaitTime block just below adds deltaTime in
				// this same call and lands on exactly 0, so the first explosion frame is not
				// skipped.
				state.WaitTime = -deltaTime;
			}
		}

		if (state.WaitTime.HasValue())
		{
			state.WaitTime = state.WaitTime.GetValue() + deltaTime;
			if (state.WaitTime.GetValue() >= GameAccessors.GetSpriteSheets().Assets.drv.ech.Length / GameConstants.AnimationFrameRate)
			{
				state.WaitTime = MaybeHelper.None;
				// This is the same -deltaTime hand-off, so the Angle block below begins at 0 in
				// this call.
				state.Angle = -deltaTime;
			}
		}

		if (state.Weight.HasValue())
		{
			state.Weight = state.Weight.GetValue() + deltaTime;
			if (state.Weight.GetValue() >= GameAccessors.GetSpriteSheets().Assets.drv.ecj.Length / GameConstants.AnimationFrameRate)
			{
				state.Weight = MaybeHelper.None;
			}
		}

		if (state.Angle.HasValue())
		{
			float angleLength = GameAccessors.GetSpriteSheets().Assets.drv.ecd.Length / GameConstants.AnimationFrameRate;
			state.Angle = state.Angle.GetValue() + deltaTime;

			if (state.Angle.GetValue() >= angleLength)
			{
				// On cooldown the ecd clip wraps. Otherwise Weight is set to 0, and because its
				// block runs earlier, it first advances on the next call.
				if (unit.IsOnCooldown())
				{
					state.Angle = Utility.Repeat(state.Angle.GetValue(), angleLength);
				}
				else
				{
					state.Angle = MaybeHelper.None;
					state.Weight = 0f;
				}
			}
		}

		// While an occupant is present, its animation set replaces the unit's own set for every
		// frame choice below.
		UnitAnimationSet animationSet = GetAnimationSet(state.Occupant.GetValueOrDefault(unit));

		Maybe<Texture> sprite = MaybeHelper.None;
		Maybe<Texture> shadow = MaybeHelper.None;
		bool highlighted = false;

		// A negative transition Elapsed is a delay, and nothing from the transition is drawn until
		// it reaches 0. Frame indices are clamped, so the last frame holds if time overshoots.
		if (state.Transition.HasValue() && state.Transition.GetValue().Elapsed >= 0)
		{
			int frame = Utility.Clamp((int)(state.Transition.GetValue().Elapsed * GameConstants.AnimationFrameRate), 0, state.Transition.GetValue().Frames.Length - 1);
			sprite = state.Transition.GetValue().Frames[frame];

			// For the Mi24 transport, when a held transition plays unflipped, the shadow lags the
			// body by 16 frames. For example, body frame 20 uses shadow frame 4, and frames 0–16
			// all use shadow 0.
			if (unit.Type == UnitType.USSR_Helicopter_Mi24_Transport && state.Transition.GetValue().HoldLastFrame && !unit.IsFlipped)
			{
				frame = System.Math.Max(0, frame - 16);
			}

			// A shadow clip shorter than the body holds its last frame. An empty shadow clip
			// leaves shadow unset for the fallback below.
			if (frame < state.Transition.GetValue().ShadowFrames.Length)
			{
				shadow = state.Transition.GetValue().ShadowFrames[frame];
			}
			else if (state.Transition.GetValue().ShadowFrames.Length != 0)
			{
				shadow = state.Transition.GetValue().ShadowFrames.Last();
			}
		}
		else if (forceAnimate || state.Blink.HasValue() && state.Blink.GetValue().ShowsWreck || state.Sequence.HasValue() || state.Fade.HasValue() || state.Transition.HasValue())
		{
			// Highlight frames are used only from 1.1 s of the 2 s blink onward, and only when LeavesCorpse
			// is set.
			highlighted = state.Blink.HasValue() && state.Blink.GetValue().Elapsed >= 1.1f && state.Blink.GetValue().LeavesCorpse;

			Texture[] frames;
			Texture[] shadowFrames;

			// Frame sets are chosen in priority order: landed helicopter, then animating unit,
			// then looping state, then idle. While highlighted, each case swaps to its alternate
			// body clip and keeps the same shadow clip.
			if (isLandedHelicopter)
			{
				frames = (highlighted ? animationSet.Reload : animationSet.Run);
				shadowFrames = animationSet.Flee;
			}
			else if (IsUnitAnimating(unit))
			{
				frames = highlighted ? (animationSet.Fire) : animationSet.Walk;
				shadowFrames = animationSet.Retreat;
			}
			else if (state.IsLooping)
			{
				frames = highlighted ? (animationSet.Recover) : animationSet.Death;
				shadowFrames = animationSet.Victory;
			}
			else
			{
				frames = highlighted ? (animationSet.Crouch) : animationSet.Idle;
				shadowFrames = animationSet.Victory;
			}

			// Progress wraps at the clip length. With 12 frames, the index floor(Progress *
			// AnimationFrameRate) runs from 0 to 11 and then starts again.
			state.Progress = Utility.Repeat(state.Progress + deltaTime, frames.Length / GameConstants.AnimationFrameRate);

			int index = Utility.Clamp((int)(state.Progress * GameConstants.AnimationFrameRate), 0, frames.Length - 1);
			sprite = frames[index];

			if (shadowFrames.Length != 0)
			{
				// The modulo loops a shorter shadow clip inside the body clip. For example, with
				// 12 body frames and 4 shadow frames, body index 9 uses shadow frame 1.
				shadow = shadowFrames[index % shadowFrames.Length];
			}
		}

		// Without a transition, forceAnimate, wreck blink, sequence or fade, no sprite is chosen.
		// In that case the unit draws nothing this frame.
		if (!sprite.HasValue())
		{
			return;
		}

		// The fallback shadow is the first frame of the same shadow clip the branch above would
		// pick, or none if that clip is empty.
		if (!shadow.HasValue())
		{
			if (isLandedHelicopter)
			{
				shadow = Utility.FirstOrNone(animationSet.Flee);
			}
			else if (IsUnitAnimating(unit))
			{
				shadow = Utility.FirstOrNone(animationSet.Retreat);
			}
			else
			{
				shadow = Utility.FirstOrNone(animationSet.Victory);
			}
		}

		Maybe<Texture> iconTexture = MaybeHelper.None;
		Maybe<Texture> iconOverlay = MaybeHelper.None;
		Vector2 iconOffset = Vector2.Zero;

		// If GetUnitIcon yields several bindings, the last one wins. Its first Idle frame becomes
		// the icon.
		foreach (AnimationBinding binding in GetUnitIcon(unit, MaybeHelper.None))
		{
			iconTexture = binding.Animations.Idle[0];
			iconOverlay = Utility.FirstOrNone(binding.Override.Map<Texture>(DelegateCache.Instance.GetFirstTexture));
			iconOffset = binding.Offset;
		}

		// deathEffect holds two textures. Index 0 is drawn behind the unit body and index 1 in
		// front of everything else. WaitTime takes priority only once it is at least 0, then
		// Weight, then Angle.
		Maybe<Texture[]> deathEffect = MaybeHelper.None;
		if (state.WaitTime.HasValue() && state.WaitTime.GetValue() >= 0)
		{
			Texture[] explosion = GameAccessors.GetSpriteSheets().Assets.drv.ech;
			Texture[] backdrop = GameAccessors.GetSpriteSheets().Assets.drv.ecg;

			int explosionFrame = Utility.Clamp((int)(state.WaitTime.GetValue() * GameConstants.AnimationFrameRate), 0, explosion.Length - 1);
			// Lines up the backdrop so it ends on the explosion's last frame. Example: explosion
			// 20 frames, backdrop 8: the backdrop starts at explosion frame 12, and frames 0–11
			// use EmptyTexture instead.
			int backdropFrame = explosionFrame - explosion.Length + backdrop.Length;
			deathEffect = new Texture[] { backdropFrame >= 0 ? backdrop[backdropFrame] : GameAccessors.GetSpriteSheets().EmptyTexture, explosion[explosionFrame] };
		}
		else if (state.Weight.HasValue())
		{
			int flashFrame = Utility.Clamp((int)(state.Weight.GetValue() * GameConstants.AnimationFrameRate), 0, GameAccessors.GetSpriteSheets().Assets.drv.ecj.Length - 1);
			deathEffect = new Texture[]
			{
				GameAccessors.GetSpriteSheets().Assets.drv.eci[flashFrame],
				GameAccessors.GetSpriteSheets().Assets.drv.ecj[flashFrame]
			};
		}
		else if (state.Angle.HasValue())
		{
			int dirtFrame = Utility.Clamp((int)(state.Angle.GetValue() * GameConstants.AnimationFrameRate), 0, GameAccessors.GetSpriteSheets().Assets.drv.ecd.Length - 1);
			deathEffect = new Texture[]
			{
				GameAccessors.GetSpriteSheets().Assets.drv.ecc[dirtFrame],
				GameAccessors.GetSpriteSheets().Assets.drv.ecd[dirtFrame]
			};
		}

		// spriteAlpha applies to the body, transport and swarm. effectAlpha applies to shadows,
		// icons, effects and, through barAlpha, the bars.
		float spriteAlpha = 1;
		float effectAlpha = 1;

		if (state.Blink.HasValue())
		{
			// Blink effects fade from 1 at 1.1 s to 0 at 2 s. The body follows that fade only when
			// ShowsWreck is set.
			effectAlpha = Utility.Remap(state.Blink.GetValue().Elapsed, 1.1f, 2, 1, 0);

			if (state.Blink.GetValue().ShowsWreck)
			{
				spriteAlpha = effectAlpha;
			}
		}
		else if (state.Hold.HasValue())
		{
			effectAlpha = Utility.Remap(state.Hold.GetValue(), 0, 0.75f, 0, 1);
			spriteAlpha = effectAlpha;
		}

		Vector2 position = HexToScreen(unit.Location);

		Mirror mirror = state.Facing;
		float rotation = 0;
		float verticalOffset = 0;

		UnitSequenceFrame fromFrame;
		UnitSequenceFrame toFrame;
		float blend;

		// A frame blend moves the unit along the sequence and replaces flip, rotation, vertical
		// offset and alpha. It also replaces the sprite only when fromFrame has one. When
		// fromFrame.Shadow is set, it supplies the icon, the icon overlay and their offset.
		if (state.TryGetFrameBlend(out fromFrame, out toFrame, out blend))
		{
			position = Utility.Lerp(fromFrame.Position, toFrame.Position, blend);
			mirror = toFrame.Flip;
			sprite = fromFrame.Sprite.GetValueOrDefault(sprite.GetValue());
			shadow = fromFrame.Overlay.OrElse(shadow);

			rotation = Utility.Lerp(fromFrame.Rotation, toFrame.Rotation, blend);
			verticalOffset = Utility.Lerp(fromFrame.VerticalOffset, toFrame.VerticalOffset, blend);

			float frameAlpha = Utility.Lerp(fromFrame.Alpha, toFrame.Alpha, blend);
			spriteAlpha = spriteAlpha * frameAlpha;
			effectAlpha = effectAlpha * frameAlpha;

			if (fromFrame.Shadow.HasValue())
			{
				iconTexture = fromFrame.Shadow;
				iconOverlay = fromFrame.Highlight;
				iconOffset = fromFrame.Offset;
			}
		}

		// Culling uses the hex under the blended position, so a moving unit vanishes once that hex
		// leaves visibleHexes. It is skipped when ShowChat is on or no visible set is given.
		if (!SessionAccess.GetActiveSession().ShowChat.Value() && visibleHexes.HasValue() && !visibleHexes.GetValue().Contains(ScreenToHex(position)))
		{
			return;
		}

		// A transition's facing overrides both the state facing and any blended flip. The Myriad
		// check after it overrides all three.
		if (state.Transition.HasValue())
		{
			mirror = state.Transition.GetValue().Facing;
		}

		if (unit.Type == UnitType.Myriad_Swarm || unit.Type == UnitType.Myriad_Hive || unit.Type == UnitType.Myriad_Hive_Destroyed)
		{
			mirror = Mirror.None;
		}

		// Animating units use Offset when present, otherwise Anchor. Mirroring on X negates this
		// anchor, and likewise the origin, overlay and icon offsets below.
		Vector2 anchor = IsUnitAnimating(unit) ? definition.Offset.GetValueOrDefault(definition.Anchor) : definition.Anchor;

		if (mirror == Mirror.X)
		{
			anchor.X = anchor.X * -1;
		}

		// Elapsed ramps toward 1 while the detected-state test holds and toward 0 otherwise,
		// taking 0.3 s for a full swing. At deltaTime 0.015 it moves 0.05 per frame.
		bool showDetected = unit.Owner == session.GetActiveTeam() && state.IsIdle() && (!unit.IsAvailable() || !unit.IsActive && unit.IsVisible && !requireDetection || unit.IsDetected);
		state.Elapsed = Utility.Clamp01(state.Elapsed + (showDetected ? 1 : -1) * deltaTime / 0.3f);

		// The destroyed hive ignores opacity.
		if (unit.Type != UnitType.Myriad_Hive_Destroyed)
		{
			spriteAlpha = spriteAlpha * opacity;
			effectAlpha = effectAlpha * opacity;
		}

		if (shadow.HasValue())
		{
			SortableSprite shadowSprite = SortableSprite.Create(SortingLayer.Shadow, position, SortingSubLayer.Normal, shadow.GetValue(), position + anchor, mirror, effectAlpha, false, 0);
			// Speed is used as the scale for both the shadow and the unit body.
			shadowSprite.Scale = definition.Speed;

			if (GetRules().IsBlast)
			{
				shadowSprite.Target = (Maybe<SaveFileInfo>)GameAccessors.GetSlotTable().ActiveSlot;
			}

			draw(shadowSprite);
		}

		if (definition.IsHelicopter())
		{
			// Duration rises at 1 per second while grounded and falls at 2 per second otherwise,
			// clamped to 0–1. It scales the alpha of the air indicator. For example, it drops from
			// 1 to 0 within 0.5 s after take-off.
			state.Duration = Utility.Clamp01(state.Duration + (unit.IsFlipped ? deltaTime : -2f * deltaTime));

			Vector2 origin = definition.Origin;

			if (mirror == Mirror.X)
			{
				origin.X = origin.X * -1;
			}

			// Air shadow effect

			Maybe<Texture[]> airIndicator = MaybeHelper.None;
			// Only Sea and Road terrain have an indicator clip. On any other terrain, no indicator
			// is drawn.
			Terrain terrain = session.CurrentMission().GetMap().GetTerrain(unit.Location);

			if (terrain == Terrain.Sea)
			{
				airIndicator = GameAccessors.GetSpriteSheets().Assets.drv.ebm;
			}
			else if (terrain == Terrain.Road)
			{
				airIndicator = GameAccessors.GetSpriteSheets().Assets.drv.ebn;
			}

			if (airIndicator.HasValue())
			{
				// This clip always plays at 30 frames per second, not at AnimationFrameRate. Example:
				// 60 frames loop every 2 s.
				var indicatorFrame = Utility.Clamp((int)(Time.GetLoopingCounter(SimTime.FromSeconds(airIndicator.GetValue().Length / 30f)) * airIndicator.GetValue().Length), 0, airIndicator.GetValue().Length - 1);
				draw(SortableSprite.Create(SortingLayer.Shadow, position, SortingSubLayer.Normal, airIndicator.GetValue()[indicatorFrame],
					position + anchor + origin, mirror, effectAlpha * state.Duration, true, 0));
			}
		}

		SortingLayer layer;

		// The forest check comes first, so a flying helicopter over forest still sorts as
		// camouflaged.
		if (session.IsInForest(unit.Location))
		{
			layer = SortingLayer.CamouflagedVerticalElement;
		}
		else if (definition.IsHelicopter() && !unit.IsFlipped)
		{
			layer = SortingLayer.FlyingVerticalElement;
		}
		else
		{
			layer = SortingLayer.VerticalElement;
		}

		if (deathEffect.HasValue())
		{
			// Effect textures sit 10 px below the unit position, ignore the anchor and are never
			// mirrored.
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, deathEffect.GetValue()[0], position + new Vector2(0, 10), Mirror.None, effectAlpha, true, 0));
		}

		if (iconOverlay.HasValue())
		{
			var overlayOffset = iconOffset;

			if (mirror == Mirror.X)
			{
				overlayOffset.X = overlayOffset.X * -1;
			}

			SortableSprite overlaySprite = SortableSprite.Create(layer, position, SortingSubLayer.Normal, iconOverlay.GetValue(), position + anchor + overlayOffset, mirror, effectAlpha, true, state.GetNormalizedProgress());

			if (highlighted)
			{
				overlaySprite.Tint = Color.White.WithAlpha(effectAlpha * effectAlpha);
				overlaySprite.Target = (Maybe<SaveFileInfo>)GameAccessors.GetSlotTable().TintShader;
			}

			draw(overlaySprite);
		}

		if (unit.Type == UnitType.Myriad_Hive || unit.Type == UnitType.Myriad_Hive_Destroyed)
		{
			// The hive base always uses alpha 1. Only a living hive gets the second, faded layer.
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, GameAccessors.GetSpriteSheets().Assets.dtj.ehm.eht, position, Mirror.None, 1, true, 0));

			if (unit.Type == UnitType.Myriad_Hive)
			{
				draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, GameAccessors.GetSpriteSheets().Assets.dtj.ehm.ehu, position, Mirror.None, effectAlpha, true, 0));
			}
		}

		if (unit.Type == UnitType.Myriad_Swarm)
		{
			SortableSprite swarmSprite = SortableSprite.Create(layer, position, SortingSubLayer.Normal, sprite.GetValue(), position + anchor, Mirror.None, spriteAlpha, true, state.GetNormalizedProgress());
			// The swarm is lifted 75 px, unmirrored and unrotated. All other units go through the
			// rotated path around definition.Pivot with the blended vertical offset.
			swarmSprite.Position = swarmSprite.Position + new Vector2(0, -75);

			draw(swarmSprite);
		}
		else
		{
			SortableSprite unitSprite = SortableSprite.CreateRotated(layer, position, SortingSubLayer.Normal, sprite.GetValue(), position + anchor + new Vector2(0, verticalOffset), mirror, spriteAlpha, true, state.GetNormalizedProgress(), rotation, definition.Pivot);
			unitSprite.Scale = definition.Speed;
			draw(unitSprite);
		}

		if (unit.Transport.HasValue() && !state.Transition.HasValue())
		{
			// Transport frames run on the global looping clock rather than on per-unit state, and
			// they are hidden during any transition.
			Texture[] transportFrames = IsUnitAnimating(unit) ? (animationSet.Burning) : animationSet.Alert;
			int transportFrame = Utility.Clamp((int)(transportFrames.Length * Time.GetLoopingCounter(SimTime.FromSeconds(transportFrames.Length / GameConstants.AnimationFrameRate))), 0, transportFrames.Length - 1);
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, transportFrames[transportFrame], position + anchor, mirror, spriteAlpha, true, 0));
		}

		if (unit.Type == UnitType.Myriad_Hive)
		{
			Texture[] lowerFrames = GameAccessors.GetSpriteSheets().Assets.dtj.ehk.ehw;
			int lowerFrame = Utility.Clamp((int)(lowerFrames.Length * Time.GetLoopingCounter(SimTime.FromSeconds(lowerFrames.Length / GameConstants.AnimationFrameRate))), 0, lowerFrames.Length - 1);
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, lowerFrames[lowerFrame], position + anchor, Mirror.None, effectAlpha * 0.6f, true, 0));

			// Clock wraps every ScrollMargin seconds. Shaft frames past the clip's end clamp to
			// the last frame, so if ScrollMargin outlasts the clip, the last frame holds until the
			// wrap.
			state.Clock = Utility.Repeat(state.Clock + deltaTime, GameConstants.ScrollMargin);

			Texture[] shaftFrames = GameAccessors.GetSpriteSheets().Assets.dtj.ehk.ehx;
			int shaftFrame = Utility.Clamp((int)(state.Clock * GameConstants.AnimationFrameRate), 0, shaftFrames.Length - 1);
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, shaftFrames[shaftFrame], position + anchor, Mirror.None, effectAlpha, true, 0));
		}

		if (iconTexture.HasValue())
		{
			Vector2 textureOffset = iconOffset;

			if (mirror == Mirror.X)
			{
				textureOffset.X = textureOffset.X * -1;
			}

			SortableSprite iconSprite = SortableSprite.Create(layer, position, SortingSubLayer.Normal, iconTexture.GetValue(), position + anchor + textureOffset, mirror, effectAlpha, true, state.GetNormalizedProgress());

			if (highlighted)
			{
				iconSprite.Tint = Color.White.WithAlpha(effectAlpha * effectAlpha);
				iconSprite.Target = (Maybe<SaveFileInfo>)GameAccessors.GetSlotTable().TintShader;
			}

			draw(iconSprite);
		}

		// A FrameCycle is drawn on the Above sublayer, after any negative delay has run out.
		if (state.FrameCycle.HasValue() && state.FrameCycle.GetValue().Elapsed >= 0)
		{
			Texture[] cycleFrames = state.FrameCycle.GetValue().Frames;
			int cycleFrame = Utility.Clamp((int)(state.FrameCycle.GetValue().Elapsed * GameConstants.FrameCycleRate), 0, cycleFrames.Length - 1);
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Above, cycleFrames[cycleFrame], position + anchor, mirror, effectAlpha, true, 0));
		}

		// The intro and loop clips both key on oif. When the slide is ending, the hit clip is
		// drawn over them once EndElapsed reaches 0.
		if (state.Slide.HasValue() && state.Slide.GetValue().oif >= 0)
		{
			if (state.Slide.GetValue().IsIntro)
			{
				Texture[] introFrames = GameAccessors.GetSpriteSheets().Assets.drv.ebu;
				int introFrame = Utility.Clamp((int)(state.Slide.GetValue().oif * GameConstants.AnimationFrameRate), 0, introFrames.Length - 1);
				draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, introFrames[introFrame], position + anchor, Mirror.None, effectAlpha, true, 0));
			}
			else if (state.Slide.GetValue().EndElapsed < 2f / GameConstants.AnimationFrameRate)
			{
				Texture[] loopFrames = GameAccessors.GetSpriteSheets().Assets.drv.ebt;
				int loopFrame = Utility.Clamp((int)(state.Slide.GetValue().oif * GameConstants.AnimationFrameRate), 0, loopFrames.Length - 1);
				draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, loopFrames[loopFrame], position + anchor, Mirror.None, effectAlpha, true, 0));
			}

			if (state.Slide.GetValue().IsEnding && state.Slide.GetValue().EndElapsed >= 0)
			{
				Texture[] hitFrames = GameAccessors.GetSpriteSheets().Assets.drv.ebs;
				int hitFrame = Utility.Clamp((int)(state.Slide.GetValue().EndElapsed * GameConstants.AnimationFrameRate), 0, hitFrames.Length - 1);
				draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, hitFrames[hitFrame], position + anchor, Mirror.None, effectAlpha, true, 0));
			}
		}

		if (deathEffect.HasValue())
		{
			draw(SortableSprite.Create(layer, position, SortingSubLayer.Normal, deathEffect.GetValue()[1], position + new Vector2(0, 10), Mirror.None, effectAlpha, true, 0));
		}

		// The collector receives spriteAlpha and opacity as its ratio and adds markers to
		// markerSprites.
		EnemyMarkerCollector collector = new EnemyMarkerCollector();
		collector.Screen = this;
		collector.Unit = unit;
		collector.Sprites = markerSprites;
		collector.Numerator = spriteAlpha;
		collector.Denominator = opacity;

		System.Action<Vector2, float> addMarker = collector.AddEnemyMarker;

		// During a sequence, the marker weight is split by the fraction of straight-line distance
		// travelled. On a 100 px move, at 25 px the start marker gets 0.75 and the end marker
		// 0.25.
		if (state.Sequence.HasValue())
		{
			Vector2 start = state.Sequence.GetValue().Frames.First().Position;
			Vector2 end = state.Sequence.GetValue().Frames.Last().Position;
			float travelled = Vector2.Distance(start, position) / Vector2.Distance(start, end);

			addMarker(start, 1 - travelled);
			addMarker(end, travelled);
		}
		else
		{
			addMarker(HexToScreen(unit.Location), 1);
		}

		// Hives get no health bar or status icons.
		if (unit.Type != UnitType.Myriad_Hive && unit.Type != UnitType.Myriad_Hive_Destroyed)
		{
			float barAlpha = effectAlpha;

			if (state.Blink.HasValue())
			{
				// A blink hides the bar after 1.1 s unless ShowsBody is set. An eaten unit's bar
				// fades from 1 at 1.1 s to 0 at 1.55 s.
				if (!state.Blink.GetValue().ShowsBody && state.Blink.GetValue().Elapsed > 1.1f)
				{
					barAlpha = 0;
				}
				else if (state.Blink.GetValue().IsEaten)
				{
					barAlpha = Utility.Remap(state.Blink.GetValue().Elapsed, 1.1f, 1.55f, 1, 0);
				}
			}

			barAlpha = barAlpha * GetHexFadeFactor(unit.Location, 0);

			// While a Target state exists, the bar shows that target unit, but it stays placed at
			// this unit's position.
			Unit barUnit = state.Target.HasValue() ? state.Target.GetValue().TargetUnit : unit;
			int previousHealth = 0;

			// previousHealth is subtracted from GetTotalCost in QueueUnitOverlays. With MaxHealth
			// of 0 or less it makes that value 0. During a shake it counts down from oho, by 1 at
			// SelectAlpha and then by 1 every SmallAlpha. For example, with oho = 3 it reads 3,
			// then 2, then 1.
			if (barUnit.MaxHealth <= 0)
			{
				previousHealth = barUnit.GetTotalCost();
			}
			else if (state.Shake.HasValue() && state.Shake.GetValue().ohm >= 0)
			{
				previousHealth = state.Shake.GetValue().oho;
				if (state.Shake.GetValue().Elapsed >= SelectAlpha)
				{
					previousHealth = previousHealth - ((int)((state.Shake.GetValue().Elapsed - SelectAlpha) / SmallAlpha) + 1);
				}
			}

			bool hideOverlays = false;

			// Overlays are hidden while this unit is open in Node mode with a chosen ability that
			// targets any unit or a building, or that is silent.
			if (GetView().GetScreen() == InputMode.Node && GetView().GetUnitId() == unit.Id)
			{
				if (GetView().GetCount().HasValue())
				{
					UnitAbility ability = UnitTypes.GetDefinition(unit.Type).Abilities[GetView().GetCount().GetValue()];

					if (ability.TargetMode == AbilityKind.AnyUnit || ability.TargetMode == AbilityKind.Building || ability.IsSilent)
					{
						hideOverlays = true;
					}
				}
			}

			if (!hideOverlays)
			{
				float overlayAlpha = barAlpha;

				// Only at exactly full opacity, the bar fades from 1 toward HighlightAlpha as
				// GetNormalizedProgress goes from 0 to 1.
				if (opacity == 1)
				{
					overlayAlpha = overlayAlpha * Utility.Remap(state.GetNormalizedProgress(), 0, 1, 1, HighlightAlpha);
				}

				// Overlays are collected first so each one can be drawn and, when it has an
				// Overlay, copied into overlaySprites.
				List<SortableSprite> barSprites = new List<SortableSprite>();

				// A held transition animates the bar height with Width50. Progress is the fraction
				// of frames played, so frame 5 of 10 gives 0.5.
				if (state.Transition.HasValue() && state.Transition.GetValue().HoldLastFrame)
				{
					float transitionProgress = Utility.Clamp01(state.Transition.GetValue().Elapsed * GameConstants.AnimationFrameRate / state.Transition.GetValue().Frames.Length);
					QueueUnitOverlays(new SpriteSource(barSprites.Add), position, barUnit, PlayerTeam, 0, TextAlignment.Center, overlayAlpha, unit.ChildUnits.Count, previousHealth, ColorMode.Width50, transitionProgress);
				}
				else
				{
					ColorMode overlayMode = 0;

					if (state.Cooldown.HasValue())
					{
						overlayMode = overlayMode | ColorMode.PreventStrike;
					}

					QueueUnitOverlays(new SpriteSource(barSprites.Add), position, barUnit, PlayerTeam, 0, TextAlignment.Center, overlayAlpha, unit.ChildUnits.Count, previousHealth, overlayMode, 0);
				}

				foreach (SortableSprite barSprite in barSprites)
				{
					draw(barSprite);

					if (barSprite.Overlay.HasValue())
					{
						// Dividing by opacity removes the opacity factor that effectAlpha carried,
						// so the shading keeps only the blink and row fades.
						float shadingAlpha = barAlpha / opacity;

						overlaySprites.Add(barSprite.Bounds.HasValue()
							? SortableSprite.CreateHealthbar(barSprite.Overlay.GetValue(), barSprite.Bounds.GetValue(), Color.White.WithAlpha(shadingAlpha), null)
							: SortableSprite.CreateOverlay(barSprite.Overlay.GetValue(), barSprite.BasePosition, Color.White.WithAlpha(shadingAlpha), SortingLayer.HealthbarsAndStatusIcons, Mirror.None, null));
					}
				}
			}
		}
	}

	/// <summary>
	/// Places a one-hex effect, made visible straight away, at the hex's screen position and plays
	/// one sound. DrawUnit calls it when a sequence with an occupant ends.
	/// </summary>
	private void PlayHexEffect(Hex hex)
	{
		var effect = CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Above, HexToScreen(hex), Mirror.None, GameAccessors.GetSpriteSheets().Assets.drv.ecb, 0);
		effect.IsVisible = true;

		Audio.PlaySound(GameAccessors.GetSoundBank().Groups.fvh.fvl, false, 0f, 0f, false, 1f);
	}

	/// <summary>
	/// Returns alpha for hexes whose row R lies in [minRow - margin, maxRow + margin] and 1 for
	/// every other hex. With no complete screen and no PendingAlpha, the band starts at
	/// int.MaxValue and ends at int.MinValue, so the result is 1.
	/// </summary>
	private float GetHexFadeFactor(Hex hex, int margin)
	{
		float alpha = 1;
		int minRow = int.MaxValue;
		int maxRow = int.MinValue;

		Maybe<MissionCompleteScreen> completeScreen = ScreenStack.GetTopmost<MissionCompleteScreen>();

		if (completeScreen.HasValue())
		{
			// On the mission-complete screen, rows 9–13 fade from 1 to 0 over its first 0.5 s.
			alpha = Utility.Remap(completeScreen.GetValue().ElapsedTime, 0, 0.5f, 1, 0);
			minRow = 9;
			maxRow = 13;
		}
		else if (PendingAlpha.HasValue())
		{
			bool extended = session.CurrentMission().IsTutorial;
			float time = PendingAlpha.GetValue();

			// Under PendingAlpha, alpha goes from 1 at 0 s to 0 at 1/3 s. After 1.333 s, fade runs
			// from 1 at 1.933 s to 0 at 2.333 s, which brings alpha back from 0 to 1. With
			// IsHighlighted that window moves to 3.933–4.333 s.
			float fade = time < 1.3333334f
				? Utility.Remap(time, 0, 0.33333334f, 0, 1)
				: IsHighlighted ? Utility.Remap(time, 3.9333334f, 4.3333335f, 1, 0) : Utility.Remap(time, 1.9333333f, 2.3333333f, 1, 0);

			alpha = 1 - fade;

			// Tutorial missions shift the band down one row, from 9–12 to 10–13.
			minRow = extended ? 10 : 9;
			maxRow = extended ? 13 : 12;
		}

		minRow = minRow - margin;
		maxRow = maxRow + margin;

		if (hex.R >= minRow && hex.R <= maxRow)
		{
			return alpha;
		}
		else
		{
			return 1;
		}
	}

	/// <summary>
	/// Static, so other screens can draw the same bar with their own team, layer and mode flags.
	/// Units whose defense value is 0 get nothing.
	/// </summary>
	public static void QueueUnitOverlays(SpriteSource draw, Vector2 position, Unit unit, Team team, RenderLayer layer, TextAlignment alignment, float alpha, int childCount, int previousHealth, ColorMode mode, float progress)
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition(unit.Type);

		if (definition.GetDefenseValue() == 0)
		{
			return;
		}

		bool isVehicle = !(definition.GetTargetClass() == TargetClass.Infantry);
		// PreventStrike counts as grounded for both height and the aura test, the same as
		// HasCommandAura.
		bool grounded = unit.HasCommandAura || (mode & ColorMode.PreventStrike) == ColorMode.PreventStrike;

		float offsetY = 0;

		// Unless JustText is set, the bar sits 58 px plus a height below the position. The low
		// height is Mass and the high height is Range, or Mass when Range is missing. Infantry
		// movement adds 2 px and other non-infantry units add 4 px.
		if (!((mode & ColorMode.JustText) == ColorMode.JustText))
		{
			offsetY = offsetY + 58;
			float lowHeight = definition.Mass;
			float highHeight = definition.Range.GetValueOrDefault(definition.Mass);

			bool useHighHeight = grounded || (definition.IsHelicopter() && unit.IsFlipped);

			if ((mode & ColorMode.Width50) == ColorMode.Width50)
			{
				// For the Mi24 moving to the low height, progress 0.35–1 is remapped to 0–1, so
				// the move starts later in the transition.
				if (unit.Type == UnitType.USSR_Helicopter_Mi24_Transport && !useHighHeight)
				{
					progress = Utility.Remap(progress, 0.35f, 1.0f, 0.0f, 1.0f);
				}

				// Going up, Clamp01(progress * 1.4) finishes the climb by progress 0.71. For
				// example, progress 0.5 gives 0.7 before easing.
				offsetY = offsetY + (useHighHeight ? Utility.Lerp(lowHeight, highHeight, Utility.EaseInOut(Utility.Clamp01(progress * 1.4f))) : Utility.Lerp(highHeight, lowHeight, Utility.EaseInOut(progress)));
			}
			else
			{
				offsetY = offsetY + (useHighHeight ? highHeight : lowHeight);
			}

			if (definition.Movement == MovementRules.Infantry)
			{
				offsetY = offsetY + 2;
			}
			else if (isVehicle)
			{
				offsetY = offsetY + 4;
			}
		}

		// The spot icon shows when any ability costs this unit 0. The squad icon shows only
		// without it, for an aura while not grounded or for a stackable ability on a commander
		// with CooldownTurns below 2. JustSpotter suppresses both icons.
		bool showSpotIcon = (mode & ColorMode.JustSpotter) != ColorMode.JustSpotter
				&& UnitTypes.GetDefinition(unit.Type).Abilities.Any(ability => unit.GetAbilityCost(ability) == 0);

		bool showSquadIcon = (mode & ColorMode.JustSpotter) != ColorMode.JustSpotter
				&& !showSpotIcon
				&& (UnitTypes.GetDefinition(unit.Type).Abilities.Any(ability => ability.IsAura && !grounded || ability.IsStackable && unit.IsCommander && unit.CooldownTurns < 2));

		Vector2 barPosition = (position + new Vector2(0, offsetY)).RoundedToEven();

		if (showSpotIcon || showSquadIcon)
		{
			// Shifts the bar left by half the icon width, 10 px for vehicles and 7 px for
			// infantry, so bar and icon stay centred together.
			barPosition.X = barPosition.X - (isVehicle ? 20 : 14) / 2;
		}

		if (childCount > 0)
		{
			// Shifts the bar right by half the separator width. With 2 children that is (14 + 12)
			// / 2 = 13 px.
			barPosition.X = barPosition.X + (14 + childCount * 6) / 2;
		}

		// ShowPreviousHp forces the white style. Otherwise own units are green and others red.
		TeamSide side = (mode & ColorMode.ShowPreviousHp) == ColorMode.ShowPreviousHp ? TeamSide.White : unit.Owner == team ? TeamSide.Green : TeamSide.Red;
		// The returned bounds anchor the separator and icons drawn after it.
		Bounds2 bounds = StyleFactory.DrawHealthBar(draw, barPosition, layer, side, isVehicle, unit.MaxHealth, definition.GetDefenseValue(), unit.GetTotalCost() - previousHealth, unit.GetTotalCost(), alpha, alignment);

		Color tint = Color.White.WithAlpha(alpha);

		if (childCount > 0)
		{
			// The separator is indexed by childCount - 1 and placed so it reaches 8 px into the
			// bar from its bottom-left corner.
			Texture separator = (unit.Owner == team ?
				GameAccessors.GetSpriteSheets().Interface.ccz.cld
				: GameAccessors.GetSpriteSheets().Interface.ccz.clf)[childCount - 1];

			draw(SortableSprite.CreateOverlay(separator, bounds.BottomLeft + new Vector2(8 - separator.GetWidth(), 0),
				tint, SortingLayer.HealthbarsAndStatusIcons, Mirror.None,
				GameAccessors.GetSpriteSheets().Interface.ccz.cle[childCount - 1]));
		}

		if (showSpotIcon)
		{
			Texture spotIcon;

			if ((mode & ColorMode.ShowPreviousHp) == ColorMode.ShowPreviousHp)
			{
				spotIcon = GameAccessors.GetSpriteSheets().Interface.ccy.cdh;
			}
			else
			{
				spotIcon = unit.Owner == team ?
					GameAccessors.GetSpriteSheets().Interface.ccy.cdf
					: GameAccessors.GetSpriteSheets().Interface.ccy.cdi;
			}

			// The icon sits 8 px (vehicles) or 14 px (infantry) left of the bar's bottom-right
			// corner, and the second texture passed goes with it.
			draw(SortableSprite.CreateOverlay(spotIcon, bounds.BottomRight + new Vector2(isVehicle ? -8 : -14, 0), tint, SortingLayer.HealthbarsAndStatusIcons, Mirror.None,
				GameAccessors.GetSpriteSheets().Interface.ccy.cdg));
		}
		else if (showSquadIcon)
		{
			Texture squadIcon;

			if ((mode & ColorMode.ShowPreviousHp) == ColorMode.ShowPreviousHp)
			{
				squadIcon = GameAccessors.GetSpriteSheets().Interface.ccy.cdl;
			}
			else
			{
				squadIcon = unit.Owner == team ?
					GameAccessors.GetSpriteSheets().Interface.ccy.cdj
					: GameAccessors.GetSpriteSheets().Interface.ccy.cdm;
			}

			draw(SortableSprite.CreateOverlay(squadIcon, bounds.BottomRight + new Vector2(isVehicle ? -8 : -14, 0), tint, SortingLayer.HealthbarsAndStatusIcons, Mirror.None,
				GameAccessors.GetSpriteSheets().Interface.ccy.cdk));
		}
	}
}
