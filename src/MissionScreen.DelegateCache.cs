public sealed partial class MissionScreen : IScreen
{
	private sealed partial class DelegateCache
	{
		/// <summary>
		/// Returns the feedback viewed as its unit-delivered fields.
		/// </summary>
		internal SessionFeedback.UnitDeliveredFields GetDeliveredFields(SessionFeedback feedback)
		{
			return feedback.AsUnitDelivered();
		}

		internal void EnablePreview(AttackPreview preview)
		{
			// Sets IsFlanked on the preview passed in, changing that object in place.
			preview.IsFlanked = true;
		}

		internal Session GetCaptureSession(PointCaptureAnimationState state)
		{
			return state.CaptureSession;
		}

		internal bool IsLowLayerVisible(SortableSprite sprite)
		{
			// True only when all three checks pass: the layer's numeric value is below 5,
			// KeepOnScreen is set, and the tint alpha is above 0.9. An alpha of exactly 0.9 fails.
			return (int)sprite.Layer < 5 && sprite.KeepOnScreen && sprite.Tint.A > 0.9f;
		}

		internal bool IsSpentPinnedLayer(SortableSprite sprite)
		{
			return sprite.Layer == SortingLayer.SpentAndPinnedIconMasks;
		}

		internal bool IsLowLayer(SortableSprite sprite)
		{
			// The same layer test as IsLowLayerVisible, without the on-screen and alpha checks.
			return (int)sprite.Layer < 5;
		}

		internal Session GetActiveSession(PointCaptureAnimationState state)
		{
			return state.CaptureSession;
		}

		internal bool IsHealthbarLayer(SortableSprite sprite)
		{
			return sprite.Layer == SortingLayer.HealthbarsAndStatusIcons;
		}

		internal float MeasureHeight(TextDrawingOptions options)
		{
			return options.Measure().Height;
		}

		internal bool IsAnimating(UnitAnimationState state)
		{
			// Returns the result of IsIdle, so it is true when the state reports idle.
			return state.IsIdle();
		}

		internal void CloseScreen()
		{
			// Pops whatever screen is on top of ScreenStack, which need not be the mission screen.
			// CloseOverlay does the same.
			ScreenStack.PopScreen();
		}

		internal void CloseOverlay()
		{
			ScreenStack.PopScreen();
		}

		internal string HexToText(Hex hex)
		{
			return hex.ToString();
		}

		internal Hex GetFrameHex(UnitSequenceFrame frame)
		{
			// Converts the frame's screen position to the hex under it.
			return MissionScreen.ScreenToHex(frame.Position);
		}

		internal bool IsUnitTypeFlagged(Unit unit)
		{
			return UnitTypes.GetDefinition(unit.Type).IsCapturable;
		}

		internal void DrawWithHighlight(Texture texture, Color color, Vector2 position, QuarterRotations rotation, Mirror mirror)
		{
			// Draws the texture once normally. When the rules give a positive HighlightAlpha, it
			// draws the texture again at the same spot, using the tint shader and a fixed dark
			// color at that alpha.
			SpriteBatch.DrawRotatedTexture(texture, color, position, rotation, mirror);
			if (MissionScreen.GetRules().HighlightAlpha > 0f)
			{
				// The saved state is restored when the block ends, so the shader change does not
				// carry into later draws.
				using (SpriteBatch.SaveState())
				{
					SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
					var highlight = Color.FromHex(0x131E1B).WithAlpha(MissionScreen.GetRules().HighlightAlpha);
					SpriteBatch.DrawRotatedTexture(texture, highlight, position, rotation, mirror);
				}
			}
		}

		internal SessionFeedback.ErrorFields GetErrorFields(SessionFeedback feedback)
		{
			return feedback.AsError();
		}

		internal bool IsUnitEnabled(Unit unit)
		{
			return unit.IsActive;
		}

		internal void PlayClip(Sound sound)
		{
			Audio.PlayOnce(sound);
		}

		internal void PlayClipAgain(Sound sound)
		{
			Audio.PlayOnce(sound);
		}

		internal bool IsAbilityReady(UnitAbility ability)
		{
			return ability.IsReaction;
		}

		internal bool IsAbilityAvailable(UnitAbility ability)
		{
			return ability.IsRanged;
		}

		internal Vector2 IndexToVector(Index2 index)
		{
			return index.ToVector2();
		}

		internal Texture GetFirstTexture(UnitAnimationSet set)
		{
			// Needs at least one idle texture; an empty Idle collection throws here.
			return set.Idle[0];
		}

		/// <summary>
		/// Keeps Q and negates R, so (2, 3) becomes (2, -3).
		/// </summary>
		internal Hex FlipHex(Hex hex)
		{
			return new Hex(hex.Q, -hex.R);
		}

		internal float GetSpriteY(SortableSprite sprite)
		{
			return sprite.Position.Y;
		}

		internal Color GetDebugColor(MapGraphRegion region)
		{
			// Ignores the region and gives every region the same default tint.
			return DebugVisualInfo.DefaultTint;
		}

		internal string IntToText(int value)
		{
			return value.ToString();
		}
	}

	/// <summary>
	/// Holds one unit and a boolean. The three classes below each hold a single value in the same
	/// way.
	/// </summary>
	private sealed class UnitCapture
	{
		public Unit CapturedUnit;
		public bool IsCaptured;
	}

	private sealed class TeamCapture
	{
		public Team CapturedTeam;
	}

	private sealed class TreeCapture
	{
		public Tree CapturedTree;
	}

	private sealed class CommandCapture
	{
		public SessionCommand CapturedCommand;
	}
}
