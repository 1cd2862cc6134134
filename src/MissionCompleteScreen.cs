/*
 * Shows the end-of-mission panel and turns the player's click into the next screen. Each Update
 * first picks the label and action of the main button from the cheat flag, the outcome and whether
 * the mission's story was already marked seen. For a failed mission it also picks an extra retry
 * action. It then advances ElapsedTime, fades in the frame, result icon and bars, and types the
 * button labels out one character at a time. DoButton draws one button with its outlined label and
 * reports a left click, which runs the chosen action. The actions unwind the ScreenStack to the
 * campaign, skirmish or title screen, or push a story or mission screen, and stop the looping and
 * ambient music.
 */
using System;
using System.Linq;

public sealed class MissionCompleteScreen : IScreen
{
	MissionID id;
	MissionOutcome result;
	bool didCheat;
	bool wasFirstTimeCompletion;
	bool wasFirstFullyCaptured;

	/// <summary>
	/// Each dt passed to Update adds to this, and it drives every fade and the typewriter count; it
	/// starts at zero, so the reveal begins on the first Update.
	/// </summary>
	public float ElapsedTime;

	public MissionCompleteScreen(MissionID id, MissionOutcome result, bool didCheat, bool wasFirstFullyCaptured)
	{
		this.id = id;
		this.result = result;
		this.didCheat = didCheat;
		this.wasFirstFullyCaptured = wasFirstFullyCaptured;
		// This is read once here from IniSettings.IsMissionStorySeen, so marking the story seen
		// inside a button action does not change which branch this screen takes on later frames.
		this.wasFirstTimeCompletion = GameLogic.Instance.IniSettings.IsMissionStorySeen(this.id, false);
	}

	public void OnActivate(bool wasPopped)
	{
	}

	public void OnReload()
	{
	}

	bool IScreen.IsFullscreen
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// The button choice is rebuilt on every frame rather than stored, so each lambda captures this
	/// screen's id and flags afresh.
	/// </summary>
	public void Update(float dt)
	{
		string button1Text;
		Action button1Action;
		// This stays None except after a failure, and its presence also switches the layout: the
		// frame moves up, a third bar appears, and the main button is moved and mirrored next to
		// the retry button.
		Maybe<Action> altButton1Action = MaybeHelper.None;

		// A cheated run skips the outcome switch entirely, so neither the story screen nor the
		// retry button is offered.
		if (this.didCheat)
		{
			button1Text = ResourceStrings.DecodeString(604535023);
			button1Action = () =>
			{
				// If GetTopmost finds a SkirmishScreen, the player returns there with the confirm
				// sound; otherwise the stack unwinds to the TitleScreen with the back sound.
				if (ScreenStack.GetTopmost<SkirmishScreen>().HasValue())
				{
					ScreenStack.PopToInstanceAndClearCache<SkirmishScreen>(Transitions.SlideUpTransition, Transitions.FadeInTransition);
					GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().sound.UIMenuConfirmSound);
				}
				else
				{
					ScreenStack.PopToInstanceAndClearCache<TitleScreen>(Transitions.SlideUpTransition, Transitions.FadeInTransition);
					GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().sound.UIMenuBackSound);
				}

				GameLogic.Instance.Music.StopLoop();
				GameLogic.Instance.Music.StopAmbient();
				Audio.PlayOnce(GameAccessors.GetSoundBank().effects.menu.select);
			};
		}
		else
		{
			switch (this.result)
			{
				case MissionOutcome.Success:
					// When the story is already marked seen, the button just returns to the
					// campaign; otherwise it shows the story first.
					if (this.wasFirstTimeCompletion)
					{
						button1Text = ResourceStrings.DecodeString(604534998);
						button1Action = () =>
						{
							ScreenStack.PopToInstanceAndClearCache<CampaignScreen>(Transitions.SlideUpTransition, Transitions.FadeInTransition);
							GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().sound.UIMenuConfirmSound);
							GameLogic.Instance.Music.StopLoop();
							GameLogic.Instance.Music.StopAmbient();
							Audio.PlayOnce(GameAccessors.GetSoundBank().effects.menu.select);
						};
					}
					else
					{
						button1Text = ResourceStrings.DecodeString(604534843);
						button1Action = () =>
						{
							// This looks up the same mission id that was just completed; its Title
							// feeds the story screen and its IntelImage decides whether backAction
							// pushes the fade screen.
							var nextMission = Missions.GetMission(this.id);
							// Runs when the story screen is left. It returns to the campaign and,
							// only when the mission has an IntelImage value, pushes the fade screen.
							Action backAction = () =>
							{
								ScreenStack.PopToInstanceAndClearCache<CampaignScreen>();

								if (nextMission.IntelImage.HasValue())
								{
									ScreenStack.PushScreen(new MissionFadeScreen(this.id, false));
								}
							};

							ScreenStack.PushScreen(new StoryScreen(nextMission.Title, MaybeHelper.None, false, false), Transitions.SlideUpTransition, Transitions.FadeOutTransition, backAction);

							// The story is marked seen right after the push, so the next
							// MissionCompleteScreen built for this mission takes the plain return
							// branch.
							GameLogic.Instance.IniSettings.MarkMissionStorySeen(this.id, false);

							// Unlike the other actions, this one fades the music out instead of
							// playing a menu sound.
							GameLogic.Instance.Music.FadeOut();
							GameLogic.Instance.Music.StopLoop();
							GameLogic.Instance.Music.StopAmbient();
							Audio.PlayOnce(GameAccessors.GetSoundBank().effects.menu.select);
						};
					}
					break;
				case MissionOutcome.Failure:
					button1Text = ResourceStrings.DecodeString(604534998);
					button1Action = () =>
					{
						ScreenStack.PopToInstanceAndClearCache<CampaignScreen>(Transitions.SlideUpTransition, Transitions.FadeInTransition);
						GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().sound.UIMenuConfirmSound);
						GameLogic.Instance.Music.StopLoop();
						GameLogic.Instance.Music.StopAmbient();
						Audio.PlayOnce(GameAccessors.GetSoundBank().effects.menu.select);
					};

					// The retry action builds a context for the same mission with no prerequisite
					// step and passes wasFirstFullyCaptured as CarryOverUnits. As a result,
					// ResolveMission returns this.id and ResolveMusic returns the mission's own
					// music.
					altButton1Action = MaybeHelper.Some(new Action(() =>
					{
						var ctx = MissionContext.ForMission(id, this.wasFirstFullyCaptured);
						Action backAction = () =>
						{
							ScreenStack.PopToInstanceAndClearCache<CampaignScreen>();
						};

						ScreenStack.PushScreen(new MissionScreen(ctx, Team.Blue, 0), Transitions.SlideUpTransition, Transitions.FadeInTransition, backAction);

						GameLogic.Instance.Analytics.LogMissionStart(ctx.ResolveMission(), 0, ctx.CarryOverUnits);
						GameLogic.Instance.Music.PlayMusic(ctx.ResolveMusic());

						GameLogic.Instance.Music.StopLoop();
						GameLogic.Instance.Music.StopAmbient();
						Audio.PlayOnce(GameAccessors.GetSoundBank().effects.menu.select);
					}));
					break;
				default:
					// Any other outcome throws here on every frame; the throw also keeps
					// button1Text and button1Action definitely assigned for the code below.
					throw new UnsupportedShapeException();
			}
		}

		this.ElapsedTime += dt;

		// Each element fades in over its own window of ElapsedTime as passed to Utility.OutputIn:
		// the frame over 0 to 0.5, the result icon over 5/6 to 1.5, and the bars over 4/3 to 2.0.
		// With DebugFlags.ignoreRealTime everything is fully opaque at once.
		float alpha1 = DebugFlags.ignoreRealTime ? 1f : Utility.OutputIn(this.ElapsedTime, 0.0f, 0.5f, 0f, 1f);
		float alpha2 = DebugFlags.ignoreRealTime ? 1f : Utility.OutputIn(this.ElapsedTime, 5f / 6, 1.5f, 0f, 1f);
		float alpha3 = DebugFlags.ignoreRealTime ? 1f : Utility.OutputIn(this.ElapsedTime, 4f / 3, 2.0f, 0f, 1f);
		// One character appears per 0.04 of elapsed time after 7/3. For example, ElapsedTime 2.5
		// gives (2.5 - 2.333) / 0.04 ≈ 4.2, truncated to 4. Any time below 7/3 + 0.04 gives zero
		// or less, which disables both buttons.
		int typewriterCharCount = DebugFlags.ignoreRealTime ? int.MaxValue : (int)((this.ElapsedTime - (7f / 3)) / 0.040000003f);

		SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().textures.redButtonComplete.buttonFrame, Color.White.WithAlpha(alpha1), new Vector2(774, altButton1Action.HasValue() ? 774 : 813), new Vector2(3170, GameAccessors.GetSpriteSheets().textures.redButtonComplete.buttonFrame.GetHeight()));

		if (this.result == MissionOutcome.Success)
		{
			SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().textures.redButtonComplete.iconSuccess, Color.White.WithAlpha(alpha2), new Vector2(1350, 1214));
		}
		else
		{
			SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().textures.redButtonComplete.iconFail, Color.White.WithAlpha(alpha2), new Vector2(1339, 1192));
		}

		SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().textures.redButtonComplete.uiVbar, Color.White.WithAlpha(alpha3), new Vector2(1332, 1146));
		SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().textures.redButtonComplete.uiVbar, Color.White.WithAlpha(alpha3), new Vector2(1332, 1056));

		if (altButton1Action.HasValue())
		{
			SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().textures.redButtonComplete.uiVbar, Color.White.WithAlpha(alpha3), new Vector2(1332, 966));
		}

		if (altButton1Action.HasValue())
		{
			string altButtonText = ResourceStrings.DecodeString(604534819);
			if (DoButton(altButtonText, true, new Vector2(1320, 1076), typewriterCharCount))
			{
				altButton1Action.GetValue()();
			}

			// The retry label uses up its own length plus three characters of the budget before
			// the main label starts. With a 10-character label and a count of 20, the main button
			// gets 7. Starting from int.MaxValue, the subtraction cannot overflow.
			typewriterCharCount -= altButtonText.Length + 3;
		}

		// When a retry button exists, the main button is mirrored and moved to (1320, 986);
		// otherwise it sits alone at (1344, 1076).
		if (DoButton(button1Text, altButton1Action.HasValue(), altButton1Action.HasValue() ? new Vector2(1320, 986) : new Vector2(1344, 1076), typewriterCharCount))
		{
			button1Action();
		}
	}

	/// <summary>
	/// This draws one button and returns true only on a frame where the left mouse button is
	/// pressed while the cursor is inside the button's bounds and at least one label character is
	/// revealed.
	/// </summary>
	private bool DoButton(string text, bool mirrored, Vector2 position, int enabledCharacters)
	{
		var buttonBounds = Bounds2.WithSize(position, GameAccessors.GetSpriteSheets().textures.redButtonComplete.button.Size);
		// Despite its name, isClicked holds hover-and-enabled rather than the click itself; the
		// highlighted button texture is drawn only in that state.
		bool isClicked = buttonBounds.Contains(InputHelper.GetCursorPosition()) && (enabledCharacters > 0);

		if (isClicked)
		{
			SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().textures.redButtonComplete.button, Color.White, buttonBounds.Min, QuarterRotations.None, mirrored ? Mirror.Horizontal : Mirror.None);
		}

		// The hover sound is only armed once the label has started to type out.
		if (enabledCharacters > 0)
			StyleFactory.PlayHoverSound(buttonBounds);

		// Mirrored buttons align their text left at x offset 25, and the others align right at x
		// offset 1832.
		var options = SpriteBatch.CreateTextOptionsAt(text, Vector2.Zero, GameAccessors.GetFontSet().completeFont, Color.White)
			.WithAlignment(mirrored ? TextAlignment.Left : TextAlignment.Right)
			.WithAdditionalCharacterSpacing(1.3f, true)
			.WithRenderCharCount(enabledCharacters);
		var textPosition = position + new Vector2(mirrored ? 25 : 1832, 19);
		var outlineColor = Color.FromHex(0x0096FF).WithAlpha(0.7f);

		// Four copies shifted one pixel left, right, up and down in translucent blue form an
		// outline, and the main colour is drawn last over them. Each copy renders the same
		// enabledCharacters, so the outline and the text type out together.
		options.WithPosition(textPosition + new Vector2(-1, 0)).WithColor(outlineColor).Draw();
		options.WithPosition(textPosition + new Vector2(+1, 0)).WithColor(outlineColor).Draw();
		options.WithPosition(textPosition + new Vector2(0, -1)).WithColor(outlineColor).Draw();
		options.WithPosition(textPosition + new Vector2(0, +1)).WithColor(outlineColor).Draw();
		options.WithPosition(textPosition).WithColor(Color.FromHex(0xDCFFFA)).Draw();

		return isClicked && InputHelper.IsMouseButtonPressed(MouseButton.Left);
	}
}
