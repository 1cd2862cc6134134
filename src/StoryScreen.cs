using System;
using System.Collections.Generic;

/// <summary>
/// Plays one scene of the story script before or after a mission. The scene name picks both the
/// background (the Location of that name) and the script events between the scene's BeginScene
/// and the next one. Dialogue lines are typed out and wait for a click, Space or Enter; sounds,
/// background animations, delays and credits run as the script orders them. When the scene ends
/// the screen moves on to the mission it was given, to solitaire, or back to the screen below.
/// </summary>
public sealed class StoryScreen : IScreen
{
    /// <summary>
    /// Background layers run at the clip rate the mission screen uses.
    /// </summary>
    private const float FramesPerSecond = 30f;

    private readonly Location location;
    private readonly ScriptEvent[] events;
    private readonly Maybe<MissionScreen> nextMission;
    private readonly bool continuesToSolitaire;
    private readonly bool skippable;

    private int eventIndex;
    private bool finished;
    private float elapsed;
    private float delay;
    private bool inCredits;

    private Maybe<ScriptEvent.DialogueLinePayload> line = MaybeHelper.None;
    private float lineTime;
    private Maybe<uint> voice = MaybeHelper.None;

    /// <summary>
    /// The script's background animation: window-relative frames from animationFrom to
    /// animationTo, once or looping. None until the script starts one; until then every layer
    /// shows its own default frame.
    /// </summary>
    private bool animating;
    private int animationFrom;
    private int animationTo;
    private bool animationLoops;
    private bool waitForAnimation;
    private float animationTime;

    /// <summary>
    /// Looping sounds with their volume; a loop plays only while it is renewed every frame.
    /// </summary>
    private readonly Dictionary<Sound, float> loops = new Dictionary<Sound, float>();
    private readonly Dictionary<Sound, uint> sounds = new Dictionary<Sound, uint>();

    /// <summary>
    /// sceneName names the scene in the script and the background. With nextMission the scene
    /// leads into that mission and marks its opening story as seen; with continuesToSolitaire it
    /// leads into solitaire; otherwise it returns to the screen below. skippable lets Escape end
    /// the scene early.
    /// </summary>
    public StoryScreen(string sceneName, Maybe<MissionScreen> nextMission, bool continuesToSolitaire, bool skippable)
    {
        this.location = Location.FindLocation(sceneName);
        this.events = SelectScene(Script.Instance().Events, sceneName);
        this.nextMission = nextMission;
        this.continuesToSolitaire = continuesToSolitaire;
        this.skippable = skippable;
    }

    public void OnActivate(bool pushed)
    {
    }

    public void OnReload()
    {
    }

    bool IScreen.IsFullscreen
    {
        get { return true; }
    }

    public void Update(float dt)
    {
        elapsed += dt;
        delay -= dt;
        animationTime += dt;
        if (line.HasValue())
        {
            lineTime += dt;
        }

        if (!finished)
        {
            HandleInput();
        }
        if (!finished)
        {
            RunEvents();
        }

        foreach (KeyValuePair<Sound, float> loop in loops)
        {
            loop.Key.PlayLoop(loop.Value);
        }

        SpriteBatch.ClearTarget(Color.Black);
        DrawLocation(location, GetAnimationFrame(), elapsed);
        line.IfPresent(DrawLine);
    }

    /// <summary>
    /// Draws the layers of a scene background in order. A range layer shows the script's frame
    /// within its window when the script animates, otherwise its fixed index, otherwise it loops
    /// its window. A reference layer loops its whole animation whatever the script does, and a
    /// texture is drawn as it is. Every layer sits at its origin.
    /// </summary>
    public static void DrawLocation(Location location, Maybe<int> scriptFrame, float time)
    {
        int loopFrame = (int)(time * FramesPerSecond);
        foreach (DrawRequest request in location.Triggers)
        {
            switch (request.Kind)
            {
                case RequestKind.Texture:
                    request.TextureSource.IfPresent(texture => SpriteBatch.DrawTextureAt(texture, request.Origin));
                    break;
                case RequestKind.Range:
                    int count = Math.Max(request.Count, 1);
                    int relative;
                    if (scriptFrame.HasValue())
                    {
                        relative = scriptFrame.GetValue();
                    }
                    else if (request.Index.HasValue())
                    {
                        relative = request.Index.GetValue();
                    }
                    else
                    {
                        relative = loopFrame % count;
                    }
                    DrawLayer(request, request.Offset + Utility.Clamp(relative, 0, count - 1));
                    break;
                case RequestKind.Reference:
                    int length = request.LayerSource.HasValue() ? request.LayerSource.GetValue().Frames.Length : request.TileSource.HasValue() ? request.TileSource.GetValue().Frames.Length : 0;
                    DrawLayer(request, loopFrame % Math.Max(length, 1));
                    break;
            }
        }
    }

    private static void DrawLayer(DrawRequest request, int frame)
    {
        request.LayerSource.IfPresent(sprite => sprite.DrawFrame(frame, request.Origin, 1));
        request.TileSource.IfPresent(file => file.DrawFrame(frame, Color.White, request.Origin, 1f, InputHelper.GetFullBounds()));
    }

    /// <summary>
    /// The events after the BeginScene of sceneName (compared without case, as Location does) up to
    /// the next BeginScene. A scene missing from the script has no events.
    /// </summary>
    private static ScriptEvent[] SelectScene(ScriptEvent[] all, string sceneName)
    {
        List<ScriptEvent> scene = new List<ScriptEvent>();
        bool inScene = false;
        foreach (ScriptEvent scriptEvent in all)
        {
            if (scriptEvent.IsBeginScene())
            {
                if (inScene)
                {
                    break;
                }
                inScene = scriptEvent.AsBeginScene().sceneName.ToLowerInvariant() == sceneName.ToLowerInvariant();
                continue;
            }
            if (inScene)
            {
                scene.Add(scriptEvent);
            }
        }
        return scene.ToArray();
    }

    /// <summary>
    /// A click, Space or Enter completes the line being typed, or moves past a line already shown.
    /// </summary>
    private void HandleInput()
    {
        if (skippable && InputHelper.IsKeyPressed(Key.ESCAPE))
        {
            Finish();
            return;
        }
        bool advance = InputHelper.IsMouseButtonPressed(MouseButton.Left) || InputHelper.IsKeyPressed(Key.SPACE) || InputHelper.IsKeyPressed(Key.ANY_ENTER);
        if (!advance || !line.HasValue())
        {
            return;
        }
        ScriptEvent.DialogueLinePayload current = line.GetValue();
        if (GetVisibleLength(current) < current.text.GetCurrentText().Length)
        {
            lineTime = float.PositiveInfinity;
        }
        else
        {
            line = MaybeHelper.None;
            StopSound(voice);
            voice = MaybeHelper.None;
        }
    }

    /// <summary>
    /// Runs events until one has to be waited for: a line on screen, a delay or an animation the
    /// script waits on. The scene finishes once every event has run and nothing is waited for.
    /// </summary>
    private void RunEvents()
    {
        while (!line.HasValue() && delay <= 0f && !IsWaitingForAnimation())
        {
            if (eventIndex >= events.Length)
            {
                Finish();
                return;
            }
            events[eventIndex++].Dispatch(OnBeginScene, OnDialogueLine, OnPlayOrStopSound, OnPlayAnimation, OnLoopAnimation, OnDelay, OnCredits);
        }
    }

    private void OnBeginScene(ScriptEvent.BeginScenePayload payload)
    {
    }

    private void OnDialogueLine(ScriptEvent.DialogueLinePayload payload)
    {
        line = payload;
        lineTime = 0f;
        voice = payload.voiceSound.Map(sound => sound.PlaySound(false, 0f, 0f, false, 1f));
    }

    /// <summary>
    /// The mixer has no pitch control, so a sound plays at its own pitch.
    /// </summary>
    private void OnPlayOrStopSound(ScriptEvent.PlaySoundPayload payload)
    {
        loops.Remove(payload.sound);
        uint handle;
        if (sounds.TryGetValue(payload.sound, out handle))
        {
            StopSound(handle);
            sounds.Remove(payload.sound);
        }
        if (payload.stop)
        {
            return;
        }
        if (payload.loop)
        {
            loops[payload.sound] = payload.volume;
        }
        else
        {
            sounds[payload.sound] = payload.sound.PlaySound(false, 0f, 0f, false, payload.volume);
        }
    }

    /// <summary>
    /// Plays the window-relative frames x to y once (backwards when y is below x) and holds the
    /// last. With flip set the script waits until the animation has ended.
    /// </summary>
    private void OnPlayAnimation(ScriptEvent.PlayAnimationPayload payload)
    {
        StartAnimation(payload.x, payload.y, false);
        waitForAnimation = payload.flip;
    }

    private void OnLoopAnimation(ScriptEvent.LoopAnimationPayload payload)
    {
        StartAnimation(payload.x, payload.y, true);
    }

    private void OnDelay(ScriptEvent.DelayPayload payload)
    {
        delay = payload.seconds;
    }

    /// <summary>
    /// Between the begin and the end of the credits, lines are shown centred over the scene without
    /// the dialogue box.
    /// </summary>
    private void OnCredits(ScriptEvent.CreditsPayload payload)
    {
        inCredits = payload.flag;
    }

    private void StartAnimation(int from, int to, bool loop)
    {
        animating = true;
        animationFrom = from;
        animationTo = to;
        animationLoops = loop;
        animationTime = 0f;
        waitForAnimation = false;
    }

    private bool IsWaitingForAnimation()
    {
        return waitForAnimation && animationTime * FramesPerSecond < Math.Abs(animationTo - animationFrom);
    }

    private Maybe<int> GetAnimationFrame()
    {
        if (!animating)
        {
            return MaybeHelper.None;
        }
        int span = Math.Abs(animationTo - animationFrom);
        int step = (int)(animationTime * FramesPerSecond);
        step = animationLoops ? step % (span + 1) : Math.Min(step, span);
        return animationTo >= animationFrom ? animationFrom + step : animationFrom - step;
    }

    private int GetVisibleLength(ScriptEvent.DialogueLinePayload payload)
    {
        int length = payload.text.GetCurrentText().Length;
        if (payload.pause <= 0f || float.IsInfinity(lineTime))
        {
            return length;
        }
        return Math.Min(length, (int)(lineTime / payload.pause));
    }

    /// <summary>
    /// The speaker's marker in the scene, if the background has one under the speaker's name, and
    /// the line: in the dialogue box with portrait and name, or centred during the credits.
    /// </summary>
    private void DrawLine(ScriptEvent.DialogueLinePayload payload)
    {
        string text = payload.text.GetCurrentText().Substring(0, GetVisibleLength(payload));
        Bounds2 screen = InputHelper.GetBottomBounds();
        if (inCredits)
        {
            SpriteBatch.CreateTextOptionsAt(text, screen.Center, GameAccessors.GetFontSet().HeadingFont, Color.White).WithWrapWidth(2400f).AlignedCenter().AlignedCenterVertically().Draw();
            return;
        }

        foreach (Indicator indicator in location.Indicators)
        {
            if (indicator.Name.ToLowerInvariant() == payload.speaker.Name.ToLowerInvariant())
            {
                Bounds2 marker = Bounds2.WithSize(indicator.Position - new Vector2(12f, 12f), new Vector2(24f, 24f));
                SpriteBatch.DrawRectangleBounds(Color.White, marker);
                SpriteBatch.DrawRectangleOutlineBounds(Color.Black, marker, 4f);
            }
        }

        // The box spans the bottom 520 of the screen. The portrait sits 100 in from its left edge
        // and the text starts 80 right of the portrait.
        Bounds2 box = Bounds2.WithSize(screen.Min.X, screen.Min.Y, screen.Width, 520f);
        SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(0.8f), box);
        float textLeft = box.Min.X + 100f;
        Texture portrait = payload.speaker.Icon;
        if (portrait != null)
        {
            SpriteBatch.DrawTextureAt(portrait, box.Min + new Vector2(100f, (box.Height - portrait.GetHeight()) / 2f));
            textLeft += portrait.GetWidth() + 80f;
        }
        SpriteBatch.CreateTextOptionsAt(payload.speaker.Source, new Vector2(textLeft, box.Max.Y - 80f), GameAccessors.GetFontSet().HeadingFont, Color.FromHex(0x6c7f8c)).Draw();
        SpriteBatch.CreateTextOptionsAt(text, new Vector2(textLeft, box.Max.Y - 170f), GameAccessors.GetFontSet().DescriptionFont, Color.White).WithWrapWidth(box.Max.X - 120f - textLeft).WithLineSpacing(1.3f).Draw();
    }

    private static void StopSound(Maybe<uint> handle)
    {
        handle.IfPresent(StopSound);
    }

    private static void StopSound(uint handle)
    {
        using (SoundQueue queue = AudioEngine.LockMixer())
        {
            queue.FindSound(handle).IfPresent(queue.RemoveSound);
        }
    }

    /// <summary>
    /// Ends the scene once: its sounds stop, then the screen moves on. A mission or solitaire
    /// replaces the story when the outgoing fade has covered the screen; otherwise the story pops.
    /// Each path starts the music of where it leads.
    /// </summary>
    private void Finish()
    {
        finished = true;
        line = MaybeHelper.None;
        StopSound(voice);
        voice = MaybeHelper.None;
        loops.Clear();
        foreach (uint handle in sounds.Values)
        {
            StopSound(handle);
        }
        sounds.Clear();

        Action closeStory = () => ScreenStack.PopScreen();
        if (nextMission.HasValue())
        {
            MissionScreen mission = nextMission.GetValue();
            GameLogic.Instance.IniSettings.MarkMissionStorySeen(mission.Context.MissionId, true);
            ScreenStack.PushScreen(mission, Transitions.SlideUpTransition, Transitions.FadeInTransition, closeStory);
            GameLogic.Instance.Analytics.LogMissionStart(mission.Context.GetMissionKey(), 0, mission.Context.IsEasy);
            GameLogic.Instance.Music.PlayMusic(mission.Context.GetMusic());
        }
        else if (continuesToSolitaire)
        {
            ScreenStack.PushScreen(new SolitaireScreen(), Transitions.SlideUpTransition, Transitions.FadeInTransition, closeStory);
            GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().ScreenNames.Solitaire);
        }
        else
        {
            ScreenStack.PopScreen(Transitions.SlideUpTransition, Transitions.FadeInTransition);
            GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().Music.MenuTheme);
        }
    }
}
