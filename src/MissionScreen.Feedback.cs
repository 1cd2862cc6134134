/*
 * Turns session feedback events into mission-screen animation, effect and sound cues, mostly
 * through each unit's UnitAnimationState from GetOrCreateAnimationState. PlayCombatEvent points
 * the attacker and picks its firing frames. It then branches on the weapon's ActivationEffect,
 * using one delay per branch for the hit effect, target lock, shake, sounds and removal, and
 * reuses that delay for any transport slide. The other handlers cover artillery fired at a cell,
 * preparation, reload, consumption, laser shutdown, turn start and airstrike state, and some of
 * them write screen fields such as Speed, ScrollSpeed, PendingAlpha, IsHighlighted and StartDelay.
 * When a target is animated out, RetireUnitAnimation is called before its blink or fade starts.
 */
using System;
using System.Linq;

public sealed partial class MissionScreen : IScreen
{
	/// <summary>
	/// When Flagged is set, the target is animated out (retired, then blinked, faded or given a
	/// death transition); otherwise it only plays a hit reaction.
	/// </summary>
	private void PlayCombatEvent(SessionFeedback.UnitAttackedFields fields)
	{
		UnitTypeDefinition attackerType = UnitTypes.GetDefinition(fields.Attacker.Type);
		UnitAnimationState attackerState = this.GetOrCreateAnimationState(fields.Attacker);
		Mirror mirror = this.GetMirrorForDirection(fields.Target.Location - fields.Attacker.Location, fields.Attacker.Owner);
		// Immobile attackers keep their facing; the flipped triple-texture case below also clears
		// this flag.
		bool turnToTarget = attackerType.Movement != MovementRules.Immobile;
		int variant;
		// variant indexes Weapon.Icons. Paired textures give 1 while the attacker is animating,
		// else 0. Triple textures give 2 for an unflipped attacker. A flipped attacker gets 0 or
		// 1, depending on whether its current facing differs from the direction to the target.
		// Everything else defers to PickAnimationVariant.
		if (fields.Weapon.HasPairedTextures)
		{
			variant = (this.IsUnitAnimating(fields.Attacker) ? 1 : 0);
		}
		else if (fields.Weapon.HasTripleTextures)
		{
			if (fields.Attacker.IsFlipped)
			{
				variant = ((attackerState.Facing != mirror) ? 1 : 0);
				turnToTarget = false;
			}
			else
			{
				variant = 2;
			}
		}
		else
		{
			variant = this.PickAnimationVariant(fields.Attacker);
		}
		// Facing changes only after variant is chosen, so the triple-texture comparison above sees
		// the old facing.
		if (turnToTarget)
		{
			attackerState.Facing = mirror;
		}
		// IsLooping is true only when the final facing differs from the aim direction. It is
		// always false for a turned attacker, because its facing was just set to mirror. Example:
		// a flipped triple-texture attacker facing away keeps that facing, so IsLooping becomes
		// true, and with alternate paired textures variant becomes 1.
		if (attackerType.IsAmbushing || attackerType.IsAirDefense || attackerType.Type == UnitType.Enemy_Other_M664)
		{
			attackerState.IsLooping = (mirror != attackerState.Facing);
			if (fields.Weapon.HasAltPairedTextures)
			{
				variant = ((!attackerState.IsLooping) ? 0 : 1);
			}
		}
		// The firing frames start with no overlay, and Progress is cleared after the transition
		// starts.
		attackerState.StartTransition(fields.Weapon.Icons[variant], new Texture[0], 0f);
		attackerState.Progress = 0f;
		// The activation sound plays only when the weapon has one.
		fields.Weapon.ActivationSound.IfPresent(MissionScreen.DelegateCache.Instance.PlayClip);
		UnitTypeDefinition targetType = UnitTypes.GetDefinition(fields.Target.Type);
		UnitAnimationSet targetAnimations = this.GetAnimationSet(fields.Target);
		UnitAnimationState targetState = this.GetOrCreateAnimationState(fields.Target);
		// This uses the attacker's facing after any turn above, and it selects between the paired
		// reaction animations used in the Shot/Burst and Crush cases.
		bool sameFacing = attackerState.Facing == targetState.Facing;
		Vector2 position = HexToScreen(fields.Target.Location);
		// A flipped target with helicopter movement skips the unlock hit textures and the death
		// animations in the Shot/Burst case.
		bool flippedHelicopter = targetType.Movement == MovementRules.Helicopter && fields.Target.IsFlipped;
		SortingLayer sortingLayer;
		// Only unflipped helicopter targets draw on the flying layer; flipped helicopters and all
		// other targets share VerticalElement.
		if (targetType.IsHelicopter() && !fields.Target.IsFlipped)
		{
			sortingLayer = SortingLayer.FlyingVerticalElement;
		}
		else
		{
			sortingLayer = SortingLayer.VerticalElement;
		}
		// Starts a fade on the target state, with the delay clamped so it is never below zero.
		Action<float> drawShadow = delegate(float delay)
		{
			targetState.StartFade(MathExtensions.Max(0f, delay));
		};
		AbilityCategory category;
		switch (category = fields.Weapon.ActivationEffect)
		{
		case AbilityCategory.Shot:
		case AbilityCategory.Burst:
		{
			// Shot and Burst shake the target at once, with no delay.
			targetState.StartShake(0f, 1f, fields.Remaining, fields.Flagged);
			// Burst selects the heavy variant of every impact and death texture below.
			bool heavy = fields.Weapon.ActivationEffect == AbilityCategory.Burst;
			Texture[] impact;
			// Impact textures are tried in this order: the unlock's hits (unless
			// flippedHelicopter), then blood for default-movement or repairable targets, then
			// armor or cover hits for targets with a positive terrain bonus, then armor hits. The
			// light variant of the last two is the same ArmorHit.
			if (targetType.Unlock.HasValue() && !flippedHelicopter)
			{
				impact = ((!heavy) ? targetType.Unlock.GetValue().Hit : targetType.Unlock.GetValue().HeavyHit);
			}
			else if (targetType.Movement == default(MovementRules) || targetType.IsRepairable)
			{
				impact = ((!heavy) ? GameAccessors.GetSpriteSheets().Assets.Effects.Blood : GameAccessors.GetSpriteSheets().Assets.Effects.HeavyBlood);
			}
			else if (targetType.GetTerrainBonus() > 0)
			{
				impact = ((!heavy) ? GameAccessors.GetSpriteSheets().Assets.Effects.ArmorHit : GameAccessors.GetSpriteSheets().Assets.Effects.HeavyCoverHit);
			}
			else
			{
				impact = ((!heavy) ? GameAccessors.GetSpriteSheets().Assets.Effects.ArmorHit : GameAccessors.GetSpriteSheets().Assets.Effects.HeavyArmorHit);
			}
			// The impact is mirrored against the attacker's facing and flipped back when the
			// attacker is looping, so a looping attacker's impact takes the attacker's own facing.
			Mirror impactMirror = SpriteBatch.FlipHorizontal(attackerState.Facing);
			if (attackerState.IsLooping)
			{
				impactMirror = SpriteBatch.FlipHorizontal(impactMirror);
			}
			// Death frames come from twelve animations chosen by three things: whether the target
			// is animating, whether it is looping, and heavy/sameFacing. Default-movement,
			// repairable and flipped-helicopter targets get none.
			if (fields.Flagged)
			{
				Texture[] deathAnimation = new Texture[0];
				if (!(targetType.Movement == default(MovementRules) || targetType.IsRepairable || flippedHelicopter))
				{
					if (this.IsUnitAnimating(fields.Target))
					{
						// Example: an animating target hit by a Burst from an attacker with a
						// different facing gets Hide.
						deathAnimation = ((!heavy) ? ((!sameFacing) ? targetAnimations.Jump : targetAnimations.Dance) : ((!sameFacing) ? targetAnimations.Hide : targetAnimations.Throw));
					}
					else if (targetState.IsLooping)
					{
						deathAnimation = ((!heavy) ? ((!sameFacing) ? targetAnimations.Wave : targetAnimations.Cheer) : ((!sameFacing) ? targetAnimations.Drop : targetAnimations.Sit));
					}
					else
					{
						deathAnimation = ((!heavy) ? ((!sameFacing) ? targetAnimations.Climb : targetAnimations.Crawl) : ((!sameFacing) ? targetAnimations.Sleep : targetAnimations.Cover));
					}
				}
				// With no death animation, the hit effect is drawn and the target blinks. The
				// target also plays Aim, Guard or Deploy, checked after RetireUnitAnimation.
				if (deathAnimation.Length == 0)
				{
					this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, impactMirror, impact, 0f);
					this.RetireUnitAnimation(fields.Target);
					targetState.StartBlink(0f);
					if (this.IsUnitAnimating(fields.Target))
					{
						deathAnimation = targetAnimations.Aim;
					}
					else if (targetState.IsLooping)
					{
						deathAnimation = targetAnimations.Guard;
					}
					else
					{
						deathAnimation = targetAnimations.Deploy;
					}
					targetState.StartTransition(deathAnimation, new Texture[0], 0f);
				}
				else
				{
					Texture[] overlay = new Texture[0];
					// Helicopter overlay frame = max(0, i − 30 + Stunned.Length), and indices at
					// or past Stunned.Length show the empty texture. Example: with 10 Stunned
					// frames and a 40-frame death, i 0–20 hold frame 0, i 21–29 step through
					// frames 1–9, and i 30–39 are empty.
					if (targetType.Movement == MovementRules.Helicopter)
					{
						overlay = new Texture[deathAnimation.Length];
						for (int i = 0; i < overlay.Length; i++)
						{
							int frame = Math.Max(0, i - 30 + targetAnimations.Stunned.Length);
							overlay[i] = ((frame >= targetAnimations.Stunned.Length) ? GameAccessors.GetSpriteSheets().EmptyTexture : targetAnimations.Stunned[frame]);
						}
						this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, Mirror.None, GameAccessors.GetSpriteSheets().Assets.Effects.Explosion, 1f);
						Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.Explosion, false, 0f, 0.9f, false, 1f);
					}
					this.RetireUnitAnimation(fields.Target);
					targetState.StartTransition(deathAnimation, overlay, 0f);
					targetState.StartBlink(0f);
					// In every branch of this file, Blink is read only after StartBlink on the
					// same state.
					targetState.Blink.GetValue().ShowsBody = false;
					targetState.Blink.GetValue().LeavesCorpse = false;
				}
			}
			else
			{
				// A hit without Flagged shows the impact, and the target switches to Aim while
				// animating or Deploy otherwise.
				this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, impactMirror, impact, 0f);
				Texture[] reaction = (!this.IsUnitAnimating(fields.Target)) ? targetAnimations.Deploy : targetAnimations.Aim;
				targetState.StartTransition(reaction, new Texture[0], 0f);
			}
			// Every Shot/Burst hit locks the target to the spotter with no delay.
			targetState.StartTargetLock(fields.Spotter, 0f);
			break;
		}
		case AbilityCategory.Flame:
			// Flame shows nothing for targets with non-default movement, although the transport
			// slide below still runs. The blink offset is −BombardDelay + 0.6.
			if (targetType.Movement == default(MovementRules))
			{
				this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, SpriteBatch.FlipHorizontal(attackerState.Facing), GameAccessors.GetSpriteSheets().Assets.Effects.Burn, MissionScreen.BombardDelay);
				targetState.StartTargetLock(fields.Spotter, MissionScreen.BombardDelay);
				if (fields.Flagged)
				{
					this.RetireUnitAnimation(fields.Target);
					targetState.StartBlink(-MissionScreen.BombardDelay + 0.6f);
				}
			}
			break;
		case AbilityCategory.Laser:
			// Hive targets have their effect position raised by 60 in Y. Laser adds no lock, shake
			// or removal.
			if (fields.Target.Type == UnitType.Myriad_Hive)
			{
				position.Y += 60f;
			}
			this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, SpriteBatch.FlipHorizontal(attackerState.Facing), GameAccessors.GetSpriteSheets().Assets.Effects.LaserHit, MissionScreen.StrikeDelay);
			break;
		case AbilityCategory.Artillery:
		{
			// The landing delay is OvershootScale + Range, so a longer range lands later. This one
			// value times the effect, lock, shake and sound, and the fade starts 0.8 after it.
			Terrain terrain = this.session.CurrentMission().GetMap().GetTerrain(fields.Target.Location);
			Texture[] texture;
			switch (terrain)
			{
			case Terrain.Forest:
			case Terrain.LightForest:
				texture = GameAccessors.GetSpriteSheets().Assets.Effects.ForestImpact;
				break;
			default:
				texture = GameAccessors.GetSpriteSheets().Assets.Effects.GroundImpact;
				break;
			}
			// The impact effect is drawn on VerticalElement regardless of the target, and it is
			// marked visible directly.
			this.CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Above, position, Mirror.None, texture, MissionScreen.OvershootScale + fields.Range).IsVisible = true;
			targetState.StartTargetLock(fields.Spotter, MissionScreen.OvershootScale + fields.Range);
			targetState.StartShake(MissionScreen.OvershootScale + fields.Range, 0f, fields.Remaining, fields.Flagged);
			Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Units.ArtilleryLaunch);
			// A TargetCount above 16 switches to the heavy artillery sound.
			Audio.PlaySound((fields.Weapon.TargetCount > 16) ? GameAccessors.GetSoundBank().Sounds.Combat.HeavyArtillery : GameAccessors.GetSoundBank().Sounds.Combat.Artillery, false, 0f, MissionScreen.OvershootScale + fields.Range, false, 1f);
			if (fields.Flagged)
			{
				this.RetireUnitAnimation(fields.Target);
				targetState.StartFade(MissionScreen.OvershootScale + fields.Range + 0.8f);
			}
			break;
		}
		case AbilityCategory.Cannon:
		case AbilityCategory.HeavyCannon:
		{
			if (fields.Target.Type == UnitType.Myriad_Hive)
			{
				position.Y += 60f;
			}
			// The delay is CannonDelayShort for Cannon and CannonDelayLong for HeavyCannon; every
			// cannon cue below uses it.
			float delay = 0f;
			category = fields.Weapon.ActivationEffect;
			switch (category)
			{
			case AbilityCategory.Cannon:
				delay = MissionScreen.CannonDelayShort;
				break;
			case AbilityCategory.HeavyCannon:
				delay = MissionScreen.CannonDelayLong;
				break;
			}
			targetState.StartTargetLock(fields.Spotter, delay);
			targetState.StartShake(delay, 0f, fields.Remaining, fields.Flagged);
			RenderSnapshot effect;
			if (fields.Flagged)
			{
				// There are four removal styles. Default-movement or repairable targets blink at
				// −delay + 0.8 with no corpse. Stealthy targets fade at delay + 0.7. Recon targets
				// blink at −delay + 1.1 with neither wreck nor corpse. All others explode and fade
				// at delay + 0.05. Blink offsets are written as −delay + k, fade delays as delay +
				// k.
				if (targetType.Movement == default(MovementRules) || targetType.IsRepairable)
				{
					effect = this.CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Above, position, Mirror.None, GameAccessors.GetSpriteSheets().Assets.Effects.ShellHit, delay);
					this.RetireUnitAnimation(fields.Target);
					targetState.StartBlink(-delay + 0.8f);
					targetState.Blink.GetValue().LeavesCorpse = false;
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.ShellHit, false, 0f, delay, false, 1f);
				}
				else if (targetType.IsStealthy)
				{
					effect = this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, attackerState.Facing, GameAccessors.GetSpriteSheets().Assets.Effects.CloakBreak, delay);
					this.RetireUnitAnimation(fields.Target);
					targetState.StartFade(delay + 0.7f);
					drawShadow(delay + 0.7f);
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.CloakBreak, false, 0f, delay, false, 1f);
				}
				else if (targetType.IsRecon)
				{
					effect = this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, attackerState.Facing, GameAccessors.GetSpriteSheets().Assets.Effects.ReconExplosion, delay);
					this.RetireUnitAnimation(fields.Target);
					targetState.StartBlink(-delay + 1.1f);
					targetState.Blink.GetValue().ShowsWreck = false;
					targetState.Blink.GetValue().LeavesCorpse = false;
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.Explosion, false, 0f, delay, false, 1f);
				}
				else
				{
					effect = this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, attackerState.Facing, GameAccessors.GetSpriteSheets().Assets.Effects.Explosion, delay);
					this.RetireUnitAnimation(fields.Target);
					targetState.StartFade(delay + 0.05f);
					drawShadow(delay + 0.05f);
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.Explosion, false, 0f, delay, false, 1f);
				}
			}
			else
			{
				// The damage threshold is 1, or 3 when the target is on cooldown. Damage at or
				// below it ricochets. Example: a cooling-down target taking 2 damage shows the
				// ricochet, offset 20 or −20 in X by facing and 60 in Y.
				if (fields.Damage <= ((!fields.Target.IsOnCooldown()) ? 1 : 3))
				{
					Vector2 offset = new Vector2(attackerState.Facing == default(Mirror) ? 20 : -20, 60f);
					effect = this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position + offset, attackerState.Facing, GameAccessors.GetSpriteSheets().Assets.Effects.Ricochet, delay);
				}
				else
				{
					effect = this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, attackerState.Facing, GameAccessors.GetSpriteSheets().Assets.Effects.ShellHit, delay);
					// A heavier hit moves the shell effect's Offset 20 further in Y.
					effect.Offset.Y += 20f;
				}
				Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.ShellHit, false, 0f, delay, false, 1f);
				// When the spotter's type upgrades into the target's type, the target shows the
				// spotter's first Idle frame for (int)(delay × AnimationFrameRate) frames, with
				// the first Victory frame as overlay. The cast truncates, so 30.7 becomes 30
				// frames.
				Maybe<UnitType> upgrade = UnitTypes.GetDefinition(fields.Spotter.Type).Upgrade;
				if (upgrade.HasValue() && upgrade.GetValue() == fields.Target.Type)
				{
					UnitAnimationSet spotterAnimations = this.GetAnimationSet(fields.Spotter);
					int frameCount = (int)(delay * GameConstants.AnimationFrameRate);
					Texture[] idleFrames = Enumerable.ToArray<Texture>(Enumerable.Repeat<Texture>(spotterAnimations.Idle[0], frameCount));
					Texture[] victoryFrames = Enumerable.ToArray<Texture>(Enumerable.Repeat<Texture>(spotterAnimations.Victory[0], frameCount));
					targetState.StartTransition(idleFrames, victoryFrames, 0f);
				}
			}
			// effect is set in each cannon branch, so this hive correction always has an effect to
			// adjust.
			if (fields.Target.Type == UnitType.Myriad_Hive)
			{
				effect.Position.Y -= 60f;
			}
			break;
		}
		case AbilityCategory.Missile:
			// Missile uses DampScale as its single delay for the lock, shake, effects and sounds.
			targetState.StartTargetLock(fields.Spotter, MissionScreen.DampScale);
			targetState.StartShake(MissionScreen.DampScale, 0f, fields.Remaining, fields.Flagged);
			if (fields.Flagged)
			{
				// Stealthy targets get CloakBreak and a fade. Others get a missile hit, the recon
				// variant for recon targets. A hive then blinks with no wreck at −DampScale + 1.1,
				// and others fade at DampScale + 0.7.
				if (targetType.IsStealthy)
				{
					this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, attackerState.Facing, GameAccessors.GetSpriteSheets().Assets.Effects.CloakBreak, MissionScreen.DampScale);
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.CloakBreak, false, 0f, MissionScreen.DampScale, false, 1f);
					this.RetireUnitAnimation(fields.Target);
					targetState.StartFade(MissionScreen.DampScale + 0.7f);
					drawShadow(MissionScreen.DampScale + 0.7f);
				}
				else
				{
					Texture[] texture2 = (!targetType.IsRecon) ? GameAccessors.GetSpriteSheets().Assets.Effects.MissileHit : GameAccessors.GetSpriteSheets().Assets.Effects.ReconMissileHit;
					this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, Mirror.None, texture2, MissionScreen.DampScale);
					Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.MissileHit, false, 0f, MissionScreen.DampScale, false, 1f);
					this.RetireUnitAnimation(fields.Target);
					if (fields.Target.Type == UnitType.Myriad_Hive)
					{
						targetState.StartBlink(-MissionScreen.DampScale + 1.1f);
						targetState.Blink.GetValue().ShowsWreck = false;
					}
					else
					{
						targetState.StartFade(MissionScreen.DampScale + 0.7f);
						drawShadow(MissionScreen.DampScale + 0.7f);
					}
				}
			}
			else
			{
				// A missile hit without Flagged always uses the plain MissileHit texture, even on
				// recon targets.
				this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, Mirror.None, GameAccessors.GetSpriteSheets().Assets.Effects.MissileHit, MissionScreen.DampScale);
				Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.MissileHit, false, 0f, MissionScreen.DampScale, false, 1f);
			}
			break;
		case AbilityCategory.Crush:
		{
			// The Crush animation depends on Flagged and sameFacing: Flagged gives Kneel/Panic,
			// otherwise Fall/Land.
			Texture[] fallAnimation = (!fields.Flagged) ? ((!sameFacing) ? targetAnimations.Fall : targetAnimations.Land) : ((!sameFacing) ? targetAnimations.Kneel : targetAnimations.Panic);
			Texture[] stunOverlay = new Texture[0];
			if (fields.Flagged)
			{
				// The stun overlay index is max(0, j − length + Stunned.Length), which aligns
				// Stunned with the end. Example: a 12-frame fall with 4 Stunned frames holds frame
				// 0 through j = 8, then plays frames 1–3.
				stunOverlay = new Texture[fallAnimation.Length];
				for (int j = 0; j < stunOverlay.Length; j++)
				{
					stunOverlay[j] = targetAnimations.Stunned[Math.Max(0, j - stunOverlay.Length + targetAnimations.Stunned.Length)];
				}
			}
			if (fields.Flagged)
			{
				this.RetireUnitAnimation(fields.Target);
			}
			// The transition starts at −NearFullAlpha, while the lock, shake and hit sound use
			// +NearFullAlpha.
			targetState.StartTransition(fallAnimation, stunOverlay, -MissionScreen.NearFullAlpha);
			targetState.StartTargetLock(fields.Spotter, MissionScreen.NearFullAlpha);
			targetState.StartShake(MissionScreen.NearFullAlpha, 0f, fields.Remaining, fields.Flagged);
			Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.ShellHit, false, 0f, MissionScreen.NearFullAlpha, false, 1f);
			if (fields.Flagged)
			{
				this.CreateSingleHexEffect(sortingLayer, SortingSubLayer.Above, position, Mirror.None, GameAccessors.GetSpriteSheets().Assets.Effects.Explosion, MissionScreen.NearFullAlpha + 0.6f);
				Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Combat.Explosion, false, 0f, MissionScreen.NearFullAlpha + 0.5f, false, 1f);
			}
			break;
		}
		}
		// A carrying transport slides at each category's impact delay. Shot/Burst use 0.5 and
		// Flame uses BombardDelay + 0.5. Laser is not listed, so it slides at 0.
		if (fields.Flagged && fields.Target.Transport.HasValue())
		{
			float slideDelay = 0f;
			category = fields.Weapon.ActivationEffect;
			switch (category)
			{
			case AbilityCategory.Shot:
			case AbilityCategory.Burst:
				slideDelay = 0.5f;
				break;
			case AbilityCategory.Flame:
				slideDelay = MissionScreen.BombardDelay + 0.5f;
				break;
			case AbilityCategory.Artillery:
				slideDelay = MissionScreen.OvershootScale + fields.Range;
				break;
			case AbilityCategory.Cannon:
				slideDelay = MissionScreen.CannonDelayShort;
				break;
			case AbilityCategory.HeavyCannon:
				slideDelay = MissionScreen.CannonDelayLong;
				break;
			case AbilityCategory.Missile:
				slideDelay = MissionScreen.DampScale;
				break;
			case AbilityCategory.Crush:
				slideDelay = MissionScreen.NearFullAlpha;
				break;
			}
			Unit transport = fields.Target.Transport.GetValue();
			this.GetOrCreateAnimationState(transport).StartSlide(slideDelay);
		}
	}

	/// <summary>
	/// Mirrors the Artillery combat case for a shot at a cell with no target. The delay is
	/// OvershootScale + Distance, and facing turns only for units that are not immobile.
	/// </summary>
	private void PlayShellImpact(SessionFeedback.UnitFiredArtilleryFields fields)
	{
		UnitTypeDefinition shooterType = UnitTypes.GetDefinition(fields.Shooter.Type);
		UnitAnimationState shooterState = this.GetOrCreateAnimationState(fields.Shooter);
		if (shooterType.Movement != MovementRules.Immobile)
		{
			Mirror mirror = this.GetMirrorForDirection(fields.Cell - fields.Shooter.Location, fields.Shooter.Owner);
			shooterState.Facing = mirror;
		}
		int variant = this.PickAnimationVariant(fields.Shooter);
		shooterState.StartTransition(fields.Ability.Icons[variant], new Texture[0], 0f);
		// This passes the delegate cache's PlayClipAgain, whereas the combat path passes PlayClip.
		fields.Ability.ActivationSound.IfPresent(MissionScreen.DelegateCache.Instance.PlayClipAgain);
		Terrain terrain = this.session.CurrentMission().GetMap().GetTerrain(fields.Cell);
		Texture[] texture;
		switch (terrain)
		{
		case Terrain.Forest:
		case Terrain.LightForest:
			texture = GameAccessors.GetSpriteSheets().Assets.Effects.ForestImpact;
			break;
		default:
			texture = GameAccessors.GetSpriteSheets().Assets.Effects.GroundImpact;
			break;
		}
		this.CreateSingleHexEffect(SortingLayer.VerticalElement, SortingSubLayer.Above, HexToScreen(fields.Cell), Mirror.None, texture, MissionScreen.OvershootScale + fields.Distance).IsVisible = true;
		Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Units.ArtilleryLaunch);
		Audio.PlaySound((fields.Ability.TargetCount > 16) ? GameAccessors.GetSoundBank().Sounds.Combat.HeavyArtillery : GameAccessors.GetSoundBank().Sounds.Combat.Artillery, false, 0f, MissionScreen.OvershootScale + fields.Distance, false, 1f);
	}

	/// <summary>
	/// Infantry movement gets the infantry preparation sound and everything else the vehicle one.
	/// Facing then resets to the owner team's mirror, whatever its previous value.
	/// </summary>
	private void PlayUnitMoved(SessionFeedback.UnitPreparedFields fields)
	{
		Sound sound = (UnitTypes.GetDefinition(fields.Subject.Type).Movement == MovementRules.Infantry) ? GameAccessors.GetSoundBank().Sounds.Events.InfantryPrepare : GameAccessors.GetSoundBank().Sounds.Units.VehiclePrepare;
		this.PlaySoundAtHex(sound, fields.Subject.Location, 0f, false);
		this.GetOrCreateAnimationState(fields.Subject).Facing = this.GetMirrorForTeam(fields.Subject.Owner);
	}

	/// <summary>
	/// Plays the reload sound at the subject's hex with no delay.
	/// </summary>
	private void PlaySpottedSound(SessionFeedback.UnitReloadedFields fields)
	{
		this.PlaySoundAtHex(GameAccessors.GetSoundBank().Sounds.Units.Reload, fields.Subject.Location, 0f, false);
	}

	/// <summary>
	/// Only swarm and queen consumers react; for any other movement this does nothing.
	/// </summary>
	private void PlaySwarmEvent(SessionFeedback.UnitConsumedFields fields)
	{
		UnitTypeDefinition consumerType = UnitTypes.GetDefinition(fields.Consumer.Type);
		UnitAnimationState consumerState = this.GetOrCreateAnimationState(fields.Consumer);
		UnitTypeDefinition consumedType = UnitTypes.GetDefinition(fields.Consumed.Type);
		UnitAnimationState consumedState = this.GetOrCreateAnimationState(fields.Consumed);
		// The consumed unit is retired and blinks after 0.9, marked eaten with no corpse.
		if (consumerType.Movement == MovementRules.MyriadSwarm)
		{
			this.RetireUnitAnimation(fields.Consumed);
			consumedState.StartBlink(0.9f);
			consumedState.Blink.GetValue().LeavesCorpse = false;
			consumedState.Blink.GetValue().IsEaten = true;
			this.PlaySoundAtHex(GameAccessors.GetSoundBank().Sounds.Events.SwarmConsume, fields.Consumed.Location, 0f, false);
		}
		else if (consumerType.Movement == MovementRules.MyriadQueen)
		{
			// Default-movement prey uses the infantry eating frames, but the sound is chosen by
			// TargetClass, so the two checks can disagree.
			Texture[] texture = (consumedType.Movement == default(MovementRules)) ? GameAccessors.GetSpriteSheets().Assets.Myriad.Queen.EatInfantry : GameAccessors.GetSpriteSheets().Assets.Myriad.Queen.EatVehicle;
			consumerState.StartFrameCycle(texture);
			this.RetireUnitAnimation(fields.Consumed);
			// Amount swaps the two delays. An Amount of 1 blinks at 0.8 with sound at 0.2, and any
			// other Amount blinks at 0.2 with sound at 0.8.
			float blinkDelay = (fields.Amount == 1) ? 0.8f : 0.2f;
			consumedState.StartBlink(blinkDelay);
			consumedState.Blink.GetValue().LeavesCorpse = false;
			consumedState.Blink.GetValue().IsEaten = true;
			Sound sound = (consumedType.GetTargetClass() == TargetClass.Infantry) ? GameAccessors.GetSoundBank().Sounds.Events.QueenEatInfantry : GameAccessors.GetSoundBank().Sounds.Events.QueenEatVehicle;
			float soundDelay = (fields.Amount == 1) ? 0.2f : 0.8f;
			this.PlaySoundAtHex(sound, fields.Consumed.Location, soundDelay, false);
		}
	}

	/// <summary>
	/// Uses the first ability passing IsAbilityReady; Enumerable.First throws
	/// InvalidOperationException when none passes. HoverIcons index 1 is used while the unit is
	/// animating.
	/// </summary>
	private void PlayAbilityAnimation(SessionFeedback.UnitLaserTurnedOffFields fields)
	{
		Texture[] icons = Enumerable.First<UnitAbility>(UnitTypes.GetDefinition(fields.TurnedOffSubject.Type).Abilities, MissionScreen.DelegateCache.Instance.IsAbilityReady).HoverIcons[this.IsUnitAnimating(fields.TurnedOffSubject) ? 1 : 0];
		this.GetOrCreateAnimationState(fields.TurnedOffSubject).StartTransition(icons, new Texture[0], 0f);
	}

	private void ResetUnitAnimation(SessionFeedback.UnitReattachedFields fields)
	{
		// Resets the cooldown on the subject's animation state.
		this.GetOrCreateAnimationState(fields.Subject).ResetCooldown();
	}

	private void SetUnitTarget(SessionFeedback.UnitHitByMinesFields fields)
	{
		// Stores Source as the subject state's Occupant.
		this.GetOrCreateAnimationState(fields.Subject).Occupant = fields.Source;
	}

	private void HandleUnusedEvent(SessionFeedback.TurnEndedFields fields)
	{
	}

	/// <summary>
	/// Shows the turn banner without delay, then drops the team's CaptureEvents entries and updates
	/// the dominant team. An Orange turn also sets StartDelay to CooldownFloor.
	/// </summary>
	private void HandleTeamDefeat(SessionFeedback.TurnStartedFields fields)
	{
		this.PlayTurnBanner(0f);
		this.CaptureEvents.RemoveAll((TeamPlacement placement) => placement.BelongsTo(fields.Team));
		this.UpdateDominantTeam(fields.Team);
		if (fields.Team == Team.Orange)
		{
			this.StartDelay = MissionScreen.CooldownFloor;
		}
	}

	private void HandleAirstrikeEvent(SessionFeedback.AirstrikeStateChangedFields fields)
	{
		// Blue takes precedence, so in a mission with a blue airstrike the orange state is never
		// read.
		if (this.session.CurrentMission().HasBlueAirstrike)
		{
			switch (this.session.GetBlueAirstrikeState())
			{
			case AirstrikeState.Ready:
				this.ScrollSpeed = 0f;
				this.Speed = AirstrikePhase.Ready;
				return;
			case AirstrikeState.Enroute:
				this.ScrollSpeed = 0f;
				this.Speed = AirstrikePhase.Enroute;
				Audio.PlayOnce(this.session.CurrentMission().AirstrikeVoices[0]);
				return;
			case AirstrikeState.WaitingForTarget:
				this.ScrollSpeed = 0f;
				this.Speed = AirstrikePhase.Targeting;
				Audio.PlayOnce(this.session.CurrentMission().AirstrikeVoices[1]);
				Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Events.AirstrikeTargeting);
				return;
			case AirstrikeState.Returning:
				this.ScrollSpeed = 0f;
				// Active chooses between striking, with voice 2 delayed 0.5, and recalled, with
				// voice 3 plus the recall sound.
				if (fields.Active)
				{
					this.Speed = AirstrikePhase.Striking;
					Audio.PlaySound(this.session.CurrentMission().AirstrikeVoices[2], false, 0f, 0.5f, false, 1f);
				}
				else
				{
					this.Speed = AirstrikePhase.Recalled;
					Audio.PlayOnce(this.session.CurrentMission().AirstrikeVoices[3]);
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Events.AirstrikeRecalled);
				}
				return;
			case AirstrikeState.Rearming:
				this.ScrollSpeed = 0f;
				// Rearming straight after a recall settles to Idle rather than Rearming.
				this.Speed = (this.Speed == AirstrikePhase.Recalled) ? AirstrikePhase.Idle : AirstrikePhase.Rearming;
				return;
			default:
				return;
			}
		}
		else if (this.session.CurrentMission().HasOrangeAirstrike)
		{
			// Orange only reacts to targeting, and to rearming while Speed is still Targeting,
			// which it treats as a recall.
			if (this.session.GetOrangeAirstrikeState() == AirstrikeState.WaitingForTarget)
			{
				this.ScrollSpeed = 0f;
				this.Speed = AirstrikePhase.Targeting;
				Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Events.AirstrikeTargeting, false, 0f, 0f, true, 1f);
				return;
			}
			if (this.session.GetOrangeAirstrikeState() == AirstrikeState.Rearming && this.Speed == AirstrikePhase.Targeting)
			{
				this.ScrollSpeed = 0f;
				this.Speed = AirstrikePhase.Recalled;
				Audio.PlaySound(GameAccessors.GetSoundBank().Sounds.Events.AirstrikeRecalled, false, 0f, 0f, true, 1f);
				return;
			}
		}
	}

	private void HandleErrorReport(SessionFeedback.ErrorFields fields)
	{
	}

	public void OnTurnUpdate()
	{
		// Tutorial missions skip the turn banner here.
		if (!this.session.CurrentMission().IsTutorial)
		{
			this.PlayTurnBanner(0.75f);
		}
		// The hint is set after PlayTurnBanner, because the banner clears PendingMessage; in the
		// reverse order the hint would be lost whenever the banner runs.
		if (GetRules().StartHint.HasValue())
		{
			GameLogic.Instance.PendingMessage = GetRules().StartHint.GetValue();
		}
	}

	private void PlayTurnBanner(float delay)
	{
		// With enemy turns hidden, an Orange turn gets no banner, sound or message reset.
		if (this.session.CurrentMission().HidesEnemyTurns() && this.session.GetActiveTeam() == Team.Orange)
		{
			return;
		}
		// PendingAlpha starts at the negative delay.
		this.PendingAlpha = -delay;
		// The banner is highlighted only on the player's turn when the team has supply above 0 and
		// its team slot is above 0.
		this.IsHighlighted = (this.session.GetActiveTeam() == this.PlayerTeam && this.session.teamStates.Get(this.session.GetActiveTeam()).Supply > 0 && this.GetTeamSlot(this.session.GetActiveTeam()) > 0);
		GameLogic.Instance.PendingMessage = MaybeHelper.None;
		// Tutorial missions use the scripted turn sound; otherwise the player or enemy turn sound
		// plays after the same delay.
		Audio.PlaySound(this.session.CurrentMission().IsTutorial ? GameAccessors.GetSoundBank().Sounds.Turns.ScriptedTurn : ((this.session.GetActiveTeam() == this.PlayerTeam) ? GameAccessors.GetSoundBank().Sounds.Turns.PlayerTurn : GameAccessors.GetSoundBank().Sounds.Turns.EnemyTurn), false, 0f, delay, false, 1f);
	}
}
