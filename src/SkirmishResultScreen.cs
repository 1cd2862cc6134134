/*
 * Draws a results panel over the mission screen each frame in Update, in immediate-mode style: it
 * computes the panel bounds, draws text, two settings sliders and two buttons, and reacts to input
 * in the same pass. The header shows map and faction details for a skirmish, or faction, format
 * and side name otherwise. Holding the replay button fills its bar through the dimming field. When
 * the bar is full, the screen pops itself and calls FinishMission once, guarded by restarting. The
 * quit button returns to the title screen and is disabled for skirmishes. Escape, the close button
 * or a click outside the panel pops the screen.
 */
using System;

public sealed class SkirmishResultScreen : IScreen
{
    readonly MissionScreen missionScreen;
    /// <summary>
    /// True from the frame the replay button is pressed until the left button is released; while
    /// true, dimming rises.
    /// </summary>
    bool selected;
    /// <summary>
    /// Hold progress for the replay button, and also the fraction of that button's bar drawn
    /// filled.
    /// </summary>
    float dimming;
    /// <summary>
    /// Set once the hold completes, so PopScreen and FinishMission run only on that one frame.
    /// </summary>
    bool restarting;
    /// <summary>
    /// Per-slider drag state, passed by ref into ProgressSlider together with volumeSliderSelected.
    /// </summary>
    bool dimmingSliderSelected;
    bool volumeSliderSelected;
    /// <summary>
    /// Source id of the last click sound started by ProgressSlider, used to avoid restarting it
    /// while it still plays.
    /// </summary>
    Maybe<uint> currentSource = MaybeHelper.None;

    public SkirmishResultScreen(MissionScreen missionScreen)
    {
        this.missionScreen = missionScreen;
    }

    public bool IsFullscreen { get { return false; } }

    public void OnActivate(bool otherScreenIsModal)
    {
    }

    public void OnReload()
    {
    }

    public void Update(float dt)
    {
        var screen = InputHelper.GetBottomBounds();
        // The panel is 602 by 683 with its Min corner at (3210, Top - 712); every later position
        // is an offset from b.Min.
        var b = Bounds2.WithSize(3210, screen.Top - 712, 602, 683);
        SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Textures.MissionUI.Overlay, Color.White, b);
        var info = CampaignData.Campaign.FindMission(missionScreen.Context.MissionId);

        string resultText;
        string scoreboard;

        if (missionScreen.Context.Skirmish.HasValue())
        {
            var skirmishInfo = missionScreen.Context.Skirmish.GetValue();
            var maps = SkirmishScreen.GetMapInfo(skirmishInfo.MapCategory, skirmishInfo.Seed);
            resultText = String.Format("  {0}", maps.Name.ToUpper());
            // Each team's label indexes FactionUnitLabels first by that team's faction and then by
            // its starting resources.
            scoreboard = String.Format("  {0} | {1}     to     {2} | {3}", SkirmishScreen.FactionHeaders[skirmishInfo.Factions.GetValue(Team.Blue)], 
                                       SkirmishScreen.FactionUnitLabels[skirmishInfo.Factions.GetValue(Team.Blue)][skirmishInfo.StartingResources.GetValue(Team.Blue)], 
                                       SkirmishScreen.FactionHeaders[skirmishInfo.Factions.GetValue(Team.Orange)], 
                                       SkirmishScreen.FactionUnitLabels[skirmishInfo.Factions.GetValue(Team.Orange)][skirmishInfo.StartingResources.GetValue(Team.Orange)]);
        } else
        {
            resultText = String.Format("  {0} | {1}", info.Faction, info.Format);
            scoreboard = missionScreen.GetSideName(Team.Blue, false);
        }
        // The ShowSubtitles setting picks between two style pairs for the title and score lines.
        var dimmer = GameLogic.Instance.Settings.ShowSubtitles.Value();
        var titleStyle = dimmer ? StyleFactory.HeaderStyle : StyleFactory.BorderStyle;
        var scoreStyle = dimmer ? StyleFactory.FooterStyle : StyleFactory.SelectedStyle;
        // Display game results
        StyleFactory.DrawText(resultText, b.Min + new Vector2(46, 626), TextAlignment.Left, 
                              titleStyle, TextAlign.Bold, true, true, false);
        StyleFactory.DrawText(scoreboard, b.Min + new Vector2(46, 590), TextAlignment.Left, 
                              scoreStyle, TextAlign.Regular, false, true, false);

        StyleFactory.DrawText("  DISPLAY DIMMING", b.Min + new Vector2(46, 510), TextAlignment.Left, 
                              StyleFactory.HighlightStyle, TextAlign.Regular, true, true, false);
        var barPos = b.Min + new Vector2(42, 428);
        // Each slider saves its setting with SetAndSave while dragged; no click sound is passed.
        ProgressSlider(GameLogic.Instance.Settings.MasterVolume, barPos, ref dimmingSliderSelected, MaybeHelper.None);

        // Audio Settings
        StyleFactory.DrawText("  GAME VOLUME", b.Min + new Vector2(46, 380), TextAlignment.Left, 
                              StyleFactory.HighlightStyle, TextAlign.Regular, true, true, false);
        var soundBarPos = b.Min + new Vector2(42, 298);
        ProgressSlider(GameLogic.Instance.Settings.VoiceVolume, soundBarPos, ref volumeSliderSelected, MaybeHelper.None);

        // Selectable reports only the press frame. selected then stays true until the release
        // branch below clears it, so the bar fills only while the button is held.
        if (Selectable("  SAVE AND PLAY AGAIN", b.Min + new Vector2(42, 150), dimming, true))
        {
            selected = true;
            Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Select);
        }
        else if (selected)
        {
            if (!InputHelper.IsMouseButtonDown(MouseButton.Left))
            {
                selected = false;
                Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Select);
            }
        }

        if (!restarting)
        {
            // Dimming changes by dt/0.8 per frame while selected and by -dt/0.4 otherwise, so a
            // full hold takes 0.8 seconds and a partial fill drains twice as fast; at dt = 0.016
            // that is +0.02 or -0.04 per frame.
            dimming = Utility.Saturate(dimming + ( selected ? 1 / 0.8f : -1 / 0.4f ) * dt );
            // With FastTransitions the threshold drops to 0.1, which is reached after 0.08 seconds
            // of holding.
            if (dimming >= (DebugFlags.FastTransitions ? 0.1f : 1f))
            {
                ScreenStack.PopScreen();
                restarting = true;
                // restarting is already set here and keeps this block from running again on later
                // frames.
                missionScreen.FinishMission();
            }
        }

        var cannotSave = missionScreen.Context.Skirmish.HasValue();

        // When disabled, Selectable draws the button faded and never reports a click.
        if (Selectable("  SAVE AND QUIT", b.Min + new Vector2(42, 44), 0, !cannotSave))
        {
            // Returns to the title screen instance with slide and fade transitions, then switches
            // the music and plays the back sound.
            ScreenStack.PopToInstanceAndClearCache<TitleScreen>(Transitions.SlideUpTransition, Transitions.FadeInTransition);
            GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().Music.Title);
            GameLogic.Instance.Music.StopLoop();
            Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Back);
            GameLogic.Instance.Music.StopAmbient();
        }

        // A left click anywhere outside the panel counts as a close request, as does Escape.
        var quitReq = InputHelper.IsKeyPressed(Key.ESCAPE) ||
            (InputHelper.IsMouseButtonPressed(MouseButton.Left) && !b.Contains(InputHelper.GetCursorPosition()));

        var trigger = StyleFactory.MakeButton(
            GameAccessors.GetSpriteSheets().Textures.MissionUI.Close, GameAccessors.GetSpriteSheets().Textures.MissionUI.ClosePressed, null,
            b.Min + new Vector2(546, 592));
        var clicked = trigger.UpdateAndCheckClick(true, true, null, true);

        if (quitReq || clicked)
        {
            ScreenStack.PopScreen();
            Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Select);
        }
    }

    /// <summary>
    /// Draws one slider and, while it is dragged, maps the cursor's x to a 0 to 1 value saved into
    /// the setting. The ref flag is the caller's per-slider state, not the field of the same name.
    /// It clears whenever the left button is up and is set by a press over the bar. Example: a
    /// 300-wide bar with a 20-wide handle gives 268 of travel, and a cursor 156 right of pos gives
    /// (156 - 10 - 12) / 268 = 0.5, with the handle drawn 134 + 6 = 140 right of pos.
    /// </summary>
    void ProgressSlider(ConfigValue<float> variable, Vector2 pos, ref bool selected, Maybe<Sound> clickSound)
    {
        var wasSelected = selected;
        if (!InputHelper.IsMouseButtonDown(MouseButton.Left))
        {
            selected = false;
        }
        var defaultSize = GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBar.Size;
        var sliderSize = GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBarHandle.Size;
        var progressBarRegion = Bounds2.WithSize(pos, defaultSize);
        var barHandleRegion = Bounds2.WithSize(pos + new Vector2((defaultSize.X - sliderSize.X - 12) * variable.Value(), 0)
            + new Vector2(6, 6), sliderSize);

        // Once dragging, hover stays true even after the cursor leaves the bar, so tracking
        // continues and the handle keeps its hover look.
        var hover = selected || progressBarRegion.Contains(InputHelper.GetCursorPosition());
        if (hover && InputHelper.IsMouseButtonPressed(MouseButton.Left))
        {
            selected = true;
            Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Select);
        }
        StyleFactory.PlayHoverSound(progressBarRegion);
        if (selected)
        {
            var value = Utility.Saturate(
                (InputHelper.GetCursorPosition().X - pos.X - barHandleRegion.Width / 2.0f - 12) /
                (defaultSize.X - sliderSize.X - 12));
            variable.SetAndSave(value);
        }
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBar, progressBarRegion.Min);
        SpriteBatch.DrawTextureAt(hover ? GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBarHandleHover : GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBarHandle, 
                                  barHandleRegion.Min);
        // When a drag ends and a sound is given, it plays unless the previous one, found in the
        // mixer through currentSource, is still active; the using block releases the mixer lock.
        if (wasSelected && !selected && clickSound.HasValue())
        {
            bool isStillPlaying = false;
            if (currentSource.HasValue())
            {
                using (var lck = AudioEngine.LockMixer())
                {
                    SpriteInstance instance;
                    if (lck.FindSound(currentSource.GetValue()).TryGetValue(out instance))
                    {
                        isStillPlaying = lck.IsActive(instance);
                    }
                }
            }
            if (!isStillPlaying)
            {
                currentSource = Audio.PlaySound(clickSound.GetValue(), false, 0, 0, false, 1);
            }
        }
    }

    /// <summary>
    /// Draws a button and returns true only on the frame the left button is pressed over it while
    /// enabled. The dimming argument sets how much of the inset bar is filled: with a background
    /// 600 wide, dimming 0.5 fills (600 - 12) * 0.5 = 294 units, inset 6 from the edges.
    /// </summary>
    bool Selectable(string text, Vector2 topLeft, float dimming, bool enabled)
    {
        var backgroundRegion = Bounds2.WithSize(topLeft, GameAccessors.GetSpriteSheets().Textures.MissionUI.TryAgain.Size);
        // Disabled buttons never hover, so they never return true, always use the unpressed
        // texture and skip the hover sound.
        var hover = enabled && backgroundRegion.Contains(InputHelper.GetCursorPosition());
        var texture = hover ?
            GameAccessors.GetSpriteSheets().Textures.MissionUI.TryAgainPressed :
            GameAccessors.GetSpriteSheets().Textures.MissionUI.TryAgain;
        var color = Color.White;
        SpriteBatch.DrawTexture(texture, color.WithAlpha(enabled ? 1 : 0.5f), backgroundRegion.Min);

        color = Color.FromHex(0x174A73);
        SpriteBatch.DrawRectangleBounds(
            color.WithAlpha(0.6f),
            Bounds2.WithSize(backgroundRegion.Min + new Vector2(6, 6), new Vector2((backgroundRegion.Width - 12) * dimming, backgroundRegion.Height - 12)));

        StyleFactory.DrawText(text, backgroundRegion.Center + new Vector2(0, -10), TextAlignment.Center,
                              enabled ? StyleFactory.ActiveStyle : StyleFactory.GhostStyle, TextAlign.Bold, false, true, false);

        if (enabled)
        {
            StyleFactory.PlayHoverSound(backgroundRegion);
        }

        return hover && InputHelper.IsMouseButtonPressed(MouseButton.Left);
    }
}
