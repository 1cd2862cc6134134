using System;
using System.Linq;
using SDL2;

/// <summary>
/// Per-scope render settings. A child starts with its parent's flags and transform. A root starts
/// with every flag off and the identity transform.
/// </summary>
public sealed class RenderState : IDisposable
{
    public readonly RenderState Parent;
    public GameWindow Owner;
    public bool BlendEnabled;
    public bool DepthTestEnabled;
    public bool ClipEnabled;
    public bool StencilEnabled;
    public Matrix4 Transform = Matrix4.Identity();

    public RenderState(RenderState parent, GameWindow owner)
    {
        Parent = parent;
        Owner = owner;

        if (Parent != null)
        {
            BlendEnabled = Parent.BlendEnabled;
            DepthTestEnabled = Parent.DepthTestEnabled;
            ClipEnabled = Parent.ClipEnabled;
            StencilEnabled = Parent.StencilEnabled;
            Transform = Parent.Transform;
        }
    }

    void IDisposable.Dispose()
    {
        InputHelper.PopContext();
    }

    public void InheritFlags(bool enable)
    {
        // Passing false forces every flag on without reading Parent. Passing true copies the
        // parent's flags, so a root state with a null Parent throws here.
        BlendEnabled = (!enable) || Parent.BlendEnabled;
        DepthTestEnabled = (!enable) || Parent.DepthTestEnabled;
        ClipEnabled = (!enable) || Parent.ClipEnabled;
        StencilEnabled = (!enable) || Parent.StencilEnabled;
    }

    public void InheritPartialFlags(bool enable)
    {
        // Only depth and stencil follow that rule here. Blend and clip keep whatever they already
        // hold.
        DepthTestEnabled = (!enable) || Parent.DepthTestEnabled;
        StencilEnabled = (!enable) || Parent.StencilEnabled;
    }
}

/// <summary>
/// Tracks one crossfading music track, one looping sound, one sting source and a duck timer. Each
/// handle is cleared as soon as its sound is faded, whether or not the mixer still held it.
/// </summary>
public sealed class SoundController
{
    Maybe<SoundCount> activeMusic = MaybeHelper.None;
    Maybe<float> muted = MaybeHelper.None;
    Maybe<uint> currentMusicSource = MaybeHelper.None;
    Maybe<uint> mutedMusicSource = MaybeHelper.None;

    const float MusicFadeTime = 2;
    const float MusicFadeInTime = 1;
    const float CrossfadeTime = 2;
    const float DuckInTime = 0.5f;
    const float DuckHoldTime = 2;
    const float DuckOutTime = 2;
    const float DuckVolume = 0.5f;

    public void PlayMusic(Sound music)
    {
        // Clips are compared by reference. Asking for the playing track again does nothing, but a
        // different Sound object always restarts.
        if (activeMusic.HasValue() && ReferenceEquals(activeMusic.GetValue().Clip, music))
        {
            // Already playing
            return;
        }

        float fadeInDelay = 0;
        // Only a track that is already playing is faded and delays the new one. From silence the
        // new track starts at once.
        if (activeMusic.HasValue())
        {
            FadeOut();
            fadeInDelay = CrossfadeTime - MusicFadeInTime;
        }

        activeMusic = new SoundCount(
            music,
            Audio.PlaySound(music, true, MusicFadeInTime, fadeInDelay, false, 1));
    }

    public void FadeOut()
    {
        StopWithFade(MusicFadeTime);
    }

    public void StopWithFade(float fadeTime)
    {
        if (activeMusic.HasValue())
        {
            // The mixer lock is held just for the lookup and fade, and the using block releases
            // it.
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance musicInstance;
                if (lck.FindSound(activeMusic.GetValue().PlayCount).TryGetValue(out musicInstance))
                {
                    lck.FadeOut(musicInstance, fadeTime);
                }
            }
            // Cleared even when the mixer has already dropped the instance, so a finished track
            // never blocks the next PlayMusic.
            activeMusic = MaybeHelper.None;
        }
    }

    public void PlaySting(Sound music)
    {
        StopWithFade(0.5f);
        // A sting cancels any duck in progress, so the gain returns to 1 immediately.
        muted = MaybeHelper.None;
        mutedMusicSource = Audio.PlaySound(music, false, 0, 0, false, 1);
    }

    public void StopAmbient()
    {
        if (mutedMusicSource.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance musicInstance;
                if (lck.FindSound(mutedMusicSource.GetValue()).TryGetValue(out musicInstance))
                {
                    lck.FadeOut(musicInstance, MusicFadeTime);
                }
            }
            mutedMusicSource = MaybeHelper.None;
        }
    }

    public void StartFadeTimer()
    {
        // Calling this during a dip jumps back to the start of it.
        muted = 0f;
    }

    public void AdvanceFadeTimer(float delta)
    {
        if (muted.HasValue())
        {
            muted = muted.GetValue() + delta;
            // The whole dip lasts 0.5 + 2 + 2 = 4.5 seconds. After that the timer is cleared and
            // GetDuckGain returns 1 again.
            if (muted.GetValue() > DuckInTime + DuckHoldTime + DuckOutTime)
            {
                muted = MaybeHelper.None;
            }
        }
    }

    /// <summary>
    /// Gain goes from 1 down to DuckVolume during the first 0.5 s and holds at 0.5 until 2.5 s. It
    /// then comes back up to 1 by 4.5 s.
    /// </summary>
    public float GetDuckGain()
    {
        if (muted.HasValue())
        {
            float t = muted.GetValue();
            if (t < DuckInTime)
            {
                return Utility.Interpolate(t, 0, DuckInTime, 1, DuckVolume);
            }
            else if (t < DuckInTime + DuckHoldTime)
            {
                return DuckVolume;
            }
            else
            {
                return Utility.Interpolate(t, DuckInTime + DuckHoldTime, DuckInTime + DuckHoldTime + DuckOutTime, DuckVolume, 1);
            }
        }
        else
        {
            return 1;
        }
    }

    public void PlayLoop(Sound alarm)
    {
        // Only one loop is tracked, so the previous one is faded out before its handle is
        // replaced.
        StopLoop();
        currentMusicSource = Audio.PlaySound(alarm, true, MusicFadeInTime, 0, false, 1);
    }

    public void StopLoop()
    {
        if (currentMusicSource.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance instance;
                if (lck.FindSound(currentMusicSource.GetValue()).TryGetValue(out instance))
                {
                    lck.FadeOut(instance, MusicFadeTime);
                }
            }
            currentMusicSource = MaybeHelper.None;
        }
    }

    public float GetLoopPosition()
    {
        if (currentMusicSource.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance alarm;
                if (lck.FindSound(currentMusicSource.GetValue()).TryGetValue(out alarm))
                {
                    return (float)alarm.Source.GetPlaybackPosition();
                }
            }
        }
        // Returns 0 when no loop is tracked or the mixer has already dropped it.
        return 0;
    }
}

public sealed class MissionOptionsScreen : IScreen
{
    MissionID missionId;

    public MissionOptionsScreen(MissionID missionId)
    {
        this.missionId = missionId;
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
        // Popping does not stop this frame, so the overlay is still drawn once more.
        if (InputHelper.IsKeyPressed(Key.ESCAPE))
        {
            ScreenStack.PopScreen();
        }

        SpriteBatch.DrawRectangleBounds(
            Color.Black.WithAlpha(0.6f), InputHelper.GetBottomBounds());

        // A fixed 1400 by 1540 panel, centered in the screen bounds.
        var mainMenu = InputHelper.GetBottomBounds().GetCenteredSubregion(1400, 1540);

        SpriteBatch.DrawRectangleBounds(Color.White, mainMenu);
        SpriteBatch.DrawRectangleOutlineBounds(Color.Black, mainMenu, 4);

        var mainOptionsTop = mainMenu.TopLeft.Translated(50, 20);
        Vertical("--- OPTIONS ---", ref mainOptionsTop);

        // Taken after the title so the second column's header lines up with the first column's.
        var midColumn = mainOptionsTop + new Vector2(700, 0);
        var playerOptions = SessionAccess.GetActiveSession();

        // Column 1
        Vertical("Video Settings", ref mainOptionsTop);
        ToggleButton("Vsync", ref mainOptionsTop, playerOptions.ShowGrid);
        ToggleButton("Anti-Aliasing", ref mainOptionsTop, playerOptions.ShowMinimap);
        ToggleButton("Fullscreen Mode", ref mainOptionsTop, playerOptions.ShowDamage);

        // Column 2
        mainOptionsTop = midColumn;
        Vertical("Sound Settings", ref mainOptionsTop);
        ToggleButton("Sound Enabled", ref mainOptionsTop, playerOptions.ShowNames);
        ToggleButton("Music Enabled", ref mainOptionsTop, playerOptions.ShowChat);
    }

    // Helpers for drawing menus ----------------------------------------

    static void Vertical(String text, ref Vector2 topLeft)
    {
        // Y decreases going down the panel. Each heading moves the shared cursor by 110 and each
        // toggle row by 80.
        topLeft.Y -= 100;

        SpriteBatch
            .CreateTextOptionsAt(Utility.RemoveSpecialChars(text), topLeft.Translated(80, 0),
            GameAccessors.GetFontSet().MenuOptionFont, Color.Black)
            .Draw();
        topLeft.Y -= 10;
    }

    static void ToggleButton(String text, ref Vector2 topLeft, ConfigValue<bool> boolPrefVar)
    {
        if (ToggleCheckbox(text, ref topLeft, boolPrefVar.Value()))
        {
            // Flips and saves on the press frame itself, so holding the button never toggles
            // again.
            boolPrefVar.SetAndSave(!boolPrefVar.Value());
        }
    }

    static bool ToggleCheckbox(String text, ref Vector2 topLeft, bool toggleVal)
    {
        topLeft.Y -= 80;

        // The hit area is 600 wide, so clicking the label toggles too. The box is 70 square inset
        // by 10, and the mark is inset 6 more, leaving 38.
        var buttonBounds = Bounds2.WithSize(topLeft.X, topLeft.Y, 600, 70);
        bool hover = buttonBounds.Contains(InputHelper.GetCursorPosition());
        var checkboxBounds = Bounds2.WithSize(topLeft.X, topLeft.Y, 70, 70)
            .Expanded(-10, -10);

        if (hover)
        {
            SpriteBatch.DrawRectangleBounds(Color.Gray(204), checkboxBounds);
        }

        SpriteBatch.DrawRectangleOutlineBounds(Color.Black, checkboxBounds, 2);

        if (toggleVal)
        {
            SpriteBatch.DrawRectangleBounds(Color.Black, checkboxBounds.Expanded(-6, -6));
        }

        SpriteBatch
            .CreateTextOptionsAt(text, topLeft.Translated(80, 20),
            GameAccessors.GetFontSet().MenuOptionFont, Color.Black)
            .Draw();

        // True only on the frame the left button goes down while hovered.
        return hover && InputHelper.IsMouseButtonPressed(MouseButton.Left);
    }
}

public sealed class SkirmishResultScreen : IScreen
{
    readonly MissionScreen missionScreen;
    bool selected;
    float dimming;
    bool restarting;
    bool dimmingSliderSelected;
    bool volumeSliderSelected;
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
        // The panel is 602 by 683, with its top edge 29 below the top of the screen bounds (712 -
        // 683).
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
            // Each faction's label table is indexed by that team's starting resources, so both
            // indices must be in range for that faction.
            scoreboard = String.Format("  {0} | {1}     to     {2} | {3}", SkirmishScreen.FactionHeaders[skirmishInfo.Factions.GetValue(Team.Blue)], 
                                       SkirmishScreen.FactionUnitLabels[skirmishInfo.Factions.GetValue(Team.Blue)][skirmishInfo.StartingResources.GetValue(Team.Blue)], 
                                       SkirmishScreen.FactionHeaders[skirmishInfo.Factions.GetValue(Team.Orange)], 
                                       SkirmishScreen.FactionUnitLabels[skirmishInfo.Factions.GetValue(Team.Orange)][skirmishInfo.StartingResources.GetValue(Team.Orange)]);
        } else
        {
            resultText = String.Format("  {0} | {1}", info.Faction, info.Format);
            scoreboard = missionScreen.GetSideName(Team.Blue, false);
        }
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
        ProgressSlider(GameLogic.Instance.Settings.MasterVolume, barPos, ref dimmingSliderSelected, MaybeHelper.None);

        // Audio Settings
        StyleFactory.DrawText("  GAME VOLUME", b.Min + new Vector2(46, 380), TextAlignment.Left, 
                              StyleFactory.HighlightStyle, TextAlign.Regular, true, true, false);
        var soundBarPos = b.Min + new Vector2(42, 298);
        ProgressSlider(GameLogic.Instance.Settings.VoiceVolume, soundBarPos, ref volumeSliderSelected, MaybeHelper.None);

        // Selectable reports only the press frame. The selected flag then stays set until the left
        // button is up, and the select sound plays again on release.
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
            // While the button is held, the fill rises at 1/0.8 per second and needs 0.8 s from
            // empty. Once released it drains at 1/0.4 per second, so 0.4 s of holding empties
            // again in 0.2 s.
            dimming = Utility.Saturate(dimming + ( selected ? 1 / 0.8f : -1 / 0.4f ) * dt );
            if (dimming >= (DebugFlags.FastTransitions ? 0.1f : 1f))
            {
                ScreenStack.PopScreen();
                // Pop does not end this Update. This flag keeps FinishMission from being called
                // again on later frames.
                restarting = true;
                missionScreen.FinishMission();
            }
        }

        // Skirmish results cannot be saved, so the quit button is drawn disabled for them.
        var cannotSave = missionScreen.Context.Skirmish.HasValue();

        if (Selectable("  SAVE AND QUIT", b.Min + new Vector2(42, 44), 0, !cannotSave))
        {
            // The title track goes through PlayMusic, so it fades in after the mission music fades
            // out. The loop has to be stopped separately because PlayMusic leaves it alone.
            ScreenStack.PopToInstanceAndClearCache<TitleScreen>(Transitions.SlideUpTransition, Transitions.FadeInTransition);
            GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().Music.Title);
            GameLogic.Instance.Music.StopLoop();
            Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Back);
            GameLogic.Instance.Music.StopAmbient();
        }

        // A click anywhere outside the panel closes it. Clicks on the panel's own buttons land
        // inside b and do not.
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
    /// Draws a slider bound to a saved value in 0 to 1 and saves it on every frame of a drag.
    /// </summary>
    void ProgressSlider(ConfigValue<float> variable, Vector2 pos, ref bool selected, Maybe<Sound> clickSound)
    {
        var wasSelected = selected;
        // A drag ends on the first frame the left button is up. wasSelected keeps the prior state
        // so that release can be detected below.
        if (!InputHelper.IsMouseButtonDown(MouseButton.Left))
        {
            selected = false;
        }
        var defaultSize = GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBar.Size;
        var sliderSize = GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBarHandle.Size;
        var progressBarRegion = Bounds2.WithSize(pos, defaultSize);
        var barHandleRegion = Bounds2.WithSize(pos + new Vector2((defaultSize.X - sliderSize.X - 12) * variable.Value(), 0)
            + new Vector2(6, 6), sliderSize);

        // Once a drag starts, the handle keeps its hover look and tracks the cursor even outside
        // the bar, until release.
        var hover = selected || progressBarRegion.Contains(InputHelper.GetCursorPosition());
        if (hover && InputHelper.IsMouseButtonPressed(MouseButton.Left))
        {
            selected = true;
            Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Select);
        }
        StyleFactory.PlayHoverSound(progressBarRegion);
        if (selected)
        {
            // The handle travels inside a 6-pixel inset. With a 400-wide bar and a 40-wide handle
            // the travel is 348. A cursor 200 right of pos gives (200 - 20 - 12) / 348, about
            // 0.48, and Saturate keeps the result within 0 to 1.
            var value = Utility.Saturate(
                (InputHelper.GetCursorPosition().X - pos.X - barHandleRegion.Width / 2.0f - 12) /
                (defaultSize.X - sliderSize.X - 12));
            variable.SetAndSave(value);
        }
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBar, progressBarRegion.Min);
        SpriteBatch.DrawTextureAt(hover ? GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBarHandleHover : GameAccessors.GetSpriteSheets().Textures.MissionUI.ProgressBarHandle, 
                                  barHandleRegion.Min);
        // A release sound starts only after the previous one has finished, so quick repeated drags
        // never stack copies. With None, nothing plays.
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

    bool Selectable(string text, Vector2 topLeft, float dimming, bool enabled)
    {
        var backgroundRegion = Bounds2.WithSize(topLeft, GameAccessors.GetSpriteSheets().Textures.MissionUI.TryAgain.Size);
        // A disabled button ignores hover, so it never returns a click. It is drawn at half alpha
        // and plays no hover sound.
        var hover = enabled && backgroundRegion.Contains(InputHelper.GetCursorPosition());
        var texture = hover ?
            GameAccessors.GetSpriteSheets().Textures.MissionUI.TryAgainPressed :
            GameAccessors.GetSpriteSheets().Textures.MissionUI.TryAgain;
        var color = Color.White;
        SpriteBatch.DrawTexture(texture, color.WithAlpha(enabled ? 1 : 0.5f), backgroundRegion.Min);

        color = Color.FromHex(0x174A73);
        // The overlay sits inside a 6-pixel inset and widens with dimming. At 0.5 it covers half
        // the inner width.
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
