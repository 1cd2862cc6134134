using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SDL2;
using Steamworks;

/// <summary>
/// The game's root object. Launcher creates it, calls Initialize once at start and RunFrame once
/// for every frame. Everything the screens share (content, settings, progress, music, input, render
/// state) hangs on the one instance.
/// </summary>
public sealed class GameLogic
{
    public static GameLogic Instance;

    /// <summary>
    /// Window sizes offered by the options screen, all in the 16:10 shape of the logical screen.
    /// </summary>
    public static readonly Index2[] WindowSizes = new Index2[]
    {
        new Index2(1280, 800),
        new Index2(1680, 1050),
        new Index2(1920, 1200),
        new Index2(2560, 1600),
        new Index2(3840, 2400)
    };

    /// <summary>
    /// Debug drawing of map gizmos; off in a normal run.
    /// </summary>
    public static bool IsDrawGizmo;

    public ComponentHub ComponentHub = new ComponentHub();
    public RenderBatch RenderBatch = new RenderBatch();
    public AnimationState RenderState = new AnimationState();
    public List<ItemEntry> ItemEntries = new List<ItemEntry>();
    public GameSettings Settings;
    public IniSettings IniSettings;
    public HttpUploader HttpUploader = new HttpUploader();
    public AnalyticsUploader Analytics;
    public ScoreManager ScoreManager = new ScoreManager();
    public Maybe<SolitaireState> Solitaire = MaybeHelper.None;
    public SoundController Music;
    public RenderState InputState;
    public bool InputDisabled;
    public Dictionary<int, ProfileData> Profiles = new Dictionary<int, ProfileData>();
    public Maybe<string> PendingMessage = MaybeHelper.None;
    public EffectSpec Background;
    public NavNode CurrentTheme;
    public float AmbientCooldown;
    public CachedCanvas ScreenCanvas = new CachedCanvas(InputHelper.ScreenSize);
    public CachedCanvas MapGrid = new CachedCanvas(InputHelper.ScreenSize);
    public bool WindowSizeChanged;
    /// <summary>
    /// The label of the ranking choice's button; it follows the saved choice.
    /// </summary>
    public string ViewRankOptionsText;
    public GameWindow Window;

    private readonly DebugConsole logBuffer = new DebugConsole();
    private Maybe<GifWriter> recording;
    private readonly List<Action> callbacks = new List<Action>();
    private readonly List<GameWindow> windows = new List<GameWindow>();
    private ulong lastFrameCounter;

    public GameLogic()
    {
        Instance = this;
    }

    /// <summary>
    /// The code names Windows libraries; elsewhere they resolve to the system's shared libraries.
    /// </summary>
    [ModuleInitializer]
    internal static void RegisterNativeLibraries()
    {
        if (OperatingSystem.IsWindows())
        {
            return;
        }
        var names = new Dictionary<string, string>
        {
            { "SDL2", "libSDL2-2.0.so.0" },
            { "SDL2_image.dll", "libSDL2_image-2.0.so.0" },
            { "libvorbisfile.dll", "libvorbisfile.so.3" }
        };
        DllImportResolver resolver = (name, assembly, path) =>
        {
            string mapped;
            return names.TryGetValue(name, out mapped) ? NativeLibrary.Load(mapped, assembly, path) : IntPtr.Zero;
        };
        NativeLibrary.SetDllImportResolver(typeof(GameLogic).Assembly, resolver);
        NativeLibrary.SetDllImportResolver(typeof(SDL).Assembly, resolver);
    }

    /// <summary>
    /// Start-up: environment, crash handler, SDL, settings and progress, window and renderer,
    /// input, audio, Steam, content, game data and analytics; then the title screen as the root.
    /// </summary>
    public void Initialize()
    {
        GameEnvironment.DataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "." + DebugFlags.ProductName);
        Directory.CreateDirectory(GameEnvironment.DataDirectory);
        GameEnvironment.PlatformKind = OperatingSystem.IsWindows() ? Platform.Windows : OperatingSystem.IsMacOS() ? Platform.Mac : Platform.Unknown;
        GameEnvironment.CurrentSession = new Xorshift128Plus((ulong)DateTime.UtcNow.Ticks);
        CrashReporter.RegisterHandler();

        if (SDL.SDL_Init(SDL.SDL_INIT_VIDEO | SDL.SDL_INIT_AUDIO | SDL.SDL_INIT_GAMECONTROLLER) != 0)
        {
            throw new GameException(SDL.SDL_GetError());
        }
        Settings = new GameSettings(Path.Combine(GameEnvironment.DataDirectory, "settings.cfg"));
        IniSettings = new IniSettings(GameEnvironment.GetDataFilePath());
        Localization.Load();
        Localization.CurrentLanguage = Settings.CurrentLanguage.Value();

        RenderBridge.SetBackend(RendererBackend.OpenGL, DebugFlags.GlDebugOutput);
        Index2 size = Settings.GetResolution();
        Window = CreateWindow(DebugFlags.ProductName, size.X, size.Y, (uint)SDL.SDL_WindowFlags.SDL_WINDOW_RESIZABLE);
        SetFullscreen(Settings.Fullscreen.Value());
        InputHelper.SetContext(Window);

        AudioEngine.OpenAudio();
        Music = new SoundController();
        Steam.RegisterCallbacks();

        ComponentHub.SpriteSheets.LoadTextures();
        ComponentHub.SpriteSheets.RefreshAll();
        ComponentHub.Sounds.LoadSounds(progress => { });
        ComponentHub.EaseTables.BuildTables();
        ComponentHub.SpriteAtlasLayout.BuildRegions();
        ComponentHub.WeaponProfiles.Initialize();
        var intro = new TitleIntro();
        intro.Start(Time.Now());
        int total = RenderState.NewTextureLoadingTasks.Sum(task => task.Frames.Length);
        int loaded = 0;
        ulong lastDraw = 0;
        TextureLoader.ProcessQueue(() =>
        {
            // The queue calls back many times per texture; the intro is drawn at most 60 times a second.
            if (SDL.SDL_GetPerformanceCounter() - lastDraw >= GameEnvironment.PerformanceFrequency / 60)
            {
                lastDraw = SDL.SDL_GetPerformanceCounter();
                DrawIntro(intro, total == 0 ? 1f : (float)loaded / total);
            }
        }, texture => loaded++);

        Transitions.Initialize();
        StyleTable.Initialize();
        Missions.RegisterAllMissions();
        CampaignData.Initialize();
        PuzzleCatalog.Initialize();
        PuzzleParts.InitializeParts();
        Script.Initialize();

        Analytics = new AnalyticsUploader();
        Analytics.LogStartup();
        if (DebugFlags.Enabled)
        {
            logBuffer.Show();
        }
        lastFrameCounter = SDL.SDL_GetPerformanceCounter();
        ScreenStack.PushScreen(new TitleScreen());
    }

    /// <summary>
    /// One frame: events, Steam, texture loading, the screens, present, audio and housekeeping.
    /// </summary>
    public void RunFrame()
    {
        ulong now = SDL.SDL_GetPerformanceCounter();
        float dt = (float)(now - lastFrameCounter) / GameEnvironment.PerformanceFrequency;
        lastFrameCounter = now;

        PollEvents();
        Steam.RunCallbacks();
        foreach (GameLobbyJoinRequested_t request in Steam.EnumerateAll<GameLobbyJoinRequested_t>())
        {
            ScreenStack.PushScreen(new SkirmishConnectScreen(MaybeHelper.Some((NetID)request.m_steamIDLobby)));
        }
        ScreenStack.GetTopmost<SkirmishScreen>().IfPresent(skirmish => skirmish.ProcessLobbyEvents());
        TextureLoader.ProcessPending();
        if (WindowSizeChanged)
        {
            WindowSizeChanged = false;
            Index2 size = Settings.GetResolution();
            SDL.SDL_SetWindowSize(Window.WindowHandle, size.X, size.Y);
        }

        BeginDraw();
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetTarget(ScreenCanvas.RenderWithClear(Color.Black));
            ScreenStack.Update(dt);
        }
        Texture screen = ScreenCanvas.TakeTarget(false).Texture;
        PresentCanvas(screen);
        logBuffer.Draw2();
        if (DebugFlags.Enabled)
        {
            RunDeveloperExports(screen, dt);
        }

        foreach (Action callback in callbacks.ToArray())
        {
            callbacks.Remove(callback);
            callback();
        }
        Audio.ResetPlayback();
        using (SoundQueue mixer = AudioEngine.LockMixer())
        {
            mixer.SetCategoryVolumes(Settings.MusicVolume.Value() * Music.GetDuckGain(), Settings.SfxVolume.Value(), Settings.VoiceVolume.Value());
        }
        Music.AdvanceFadeTimer(dt);
        CachedCanvas.ReleaseStale();
        Analytics.FlushIfDue();
    }

    /// <summary>
    /// Runs the action once, after the screens of this frame are done.
    /// </summary>
    public static void JustCallback(Action action)
    {
        Instance.callbacks.Add(action);
    }

    /// <summary>
    /// True when render targets are made at full size; false halves them.
    /// </summary>
    public static bool UseFullSizeRenderTargets()
    {
        return Instance.Settings.EnhancedGraphics.Value() && Instance.SupportsEnhanced();
    }

    /// <summary>
    /// Which image archive variant textures come from: the full-size one, or the zoomed-out one
    /// that matches half-size render targets.
    /// </summary>
    public static CameraMode GetCameraMode()
    {
        return UseFullSizeRenderTargets() ? CameraMode.Default : CameraMode.ZoomedOut;
    }

    public DebugConsole GetLogBuffer()
    {
        return logBuffer;
    }

    public bool CanChangeFullscreen()
    {
        return Window != null;
    }

    /// <summary>
    /// Switches between fullscreen and a window, and keeps the choice.
    /// </summary>
    public void SetFullscreen(bool fullscreen)
    {
        Settings.Fullscreen.SetAndSave(fullscreen);
        GameEnvironment.IsFullscreen = fullscreen;
        Window.SetFullscreen(fullscreen);
    }

    /// <summary>
    /// Full-size render targets only pay off on a display taller than half the logical screen.
    /// </summary>
    public bool SupportsEnhanced()
    {
        return GameWindow.GetDisplayResolution(Settings.ResolutionIndex.Value()).Y > InputHelper.ScreenSize.Y / 2;
    }

    public void SetEnhanced(bool enhanced)
    {
        Settings.EnhancedGraphics.SetAndSave(enhanced);
    }

    /// <summary>
    /// Adds the running solitaire deal's score to the board of its day, then moves the stored deal
    /// number on, so the next deal differs.
    /// </summary>
    public void FinishSolitaireDeal(bool submitScore)
    {
        if (submitScore && Solitaire.HasValue())
        {
            ScoreManager.Add(ScoreManager.GeneratorPuzzleKey(Solitaire.GetValue().Seed), Solitaire.GetValue().Step);
            IniSettings.SetSolitaireDealNumber(IniSettings.GetSolitaireDealNumber() + 1);
        }
    }

    /// <summary>
    /// Writes a store file at the path; the ranking choice is told by which of two paths exists.
    /// </summary>
    public void Save(string path, bool autoSave)
    {
        new IniFile(path, autoSave).Save();
    }

    /// <summary>
    /// Creates an OpenGL window with the given title, size and extra SDL window flags.
    /// </summary>
    public GameWindow CreateWindow(string title, int width, int height, uint flags)
    {
        IntPtr handle = SDL.SDL_CreateWindow(title, SDL.SDL_WINDOWPOS_CENTERED, SDL.SDL_WINDOWPOS_CENTERED, width, height, SDL.SDL_WindowFlags.SDL_WINDOW_OPENGL | SDL.SDL_WindowFlags.SDL_WINDOW_ALLOW_HIGHDPI | (SDL.SDL_WindowFlags)flags);
        if (handle == IntPtr.Zero)
        {
            throw new GameException(SDL.SDL_GetError());
        }
        var created = new GameWindow(handle, RenderBridge.QueryNativeHandle(handle, width, height));
        created.SetSize(new Vector2(width, height));
        windows.Add(created);
        return created;
    }

    /// <summary>
    /// Quits: logs the end of the session, closes SDL and ends the process with the code.
    /// </summary>
    public void Quit(ExceptionCode code)
    {
        Analytics.LogShutdown();
        SDL.SDL_Quit();
        Environment.Exit((int)code);
    }

    /// <summary>
    /// The loading intro, drawn while the texture queue is worked off.
    /// </summary>
    private void DrawIntro(TitleIntro intro, float progress)
    {
        BeginDraw();
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetTarget(ScreenCanvas.RenderWithClear(Color.Black));
            intro.Draw(progress);
        }
        PresentCanvas(ScreenCanvas.TakeTarget(false).Texture);
    }

    private void BeginDraw()
    {
        SpriteBatch.BeginFrame(GameAccessors.GetSlotTable().DefaultShader);
        SpriteBatch.SetShader(GameAccessors.GetSlotTable().DefaultShader);
        for (int slot = 0; slot < RenderBridge.TextureSlotCount; slot++)
        {
            SpriteBatch.SetTextureSlot(slot, GameAccessors.GetSpriteSheets().WhiteTexture);
        }
    }

    /// <summary>
    /// How much of the logical screen a window of this size shows, keeping its shape: at least the
    /// 2160 content rows, and up to the full 2400 where the window is tall enough. Returns the scale
    /// from logical units to window pixels.
    /// </summary>
    private static float GetScale(Vector2 windowSize, out float visibleHeight)
    {
        float scale = Math.Min(windowSize.X / InputHelper.ScreenWidth, windowSize.Y / InputHelper.ScreenHeight);
        visibleHeight = Math.Min(InputHelper.FullScreenHeight, windowSize.Y / scale);
        return scale;
    }

    /// <summary>
    /// Debug keys, read as the title screen reads its own: Control+E exports the unit animations,
    /// Control+G starts or stops recording the presented screen into a GIF in the data folder.
    /// </summary>
    private void RunDeveloperExports(Texture screen, float dt)
    {
        if (InputHelper.IsKeyPressedWith(InputSource.Control, Key.e))
        {
            AnimationExporter.Export();
        }
        if (InputHelper.IsKeyPressedWith(InputSource.Control, Key.g))
        {
            if (recording.HasValue())
            {
                recording.GetValue().Finish();
                recording = MaybeHelper.None;
            }
            else
            {
                recording = new GifWriter(Path.Combine(GameEnvironment.DataDirectory, DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".gif"));
            }
        }
        recording.IfPresent(writer =>
        {
            writer.SetDelay((int)(dt * 1000f));
            writer.WriteFrame(RenderBridge.ReadTexturePixels(screen));
        });
    }

    private void PresentCanvas(Texture canvas)
    {
        Vector2 windowSize = Window.GetSize();
        float visibleHeight;
        float scale = GetScale(windowSize, out visibleHeight);
        float hidden = (InputHelper.FullScreenHeight - visibleHeight) / (2f * InputHelper.FullScreenHeight);
        Vector2 drawSize = new Vector2(InputHelper.ScreenWidth * scale, visibleHeight * scale);
        Vector2 drawPosition = (windowSize - drawSize) * 0.5f;

        SpriteBatch.SetTarget(Window);
        SpriteBatch.ClearTarget(Color.Black);
        SpriteBatch.DrawTextureSubRect(canvas, Color.White, drawPosition, drawSize, Bounds2.WithCorners(new Vector2(0f, hidden), new Vector2(1f, 1f - hidden)));
        SpriteBatch.Flush();
        RenderBridge.DrawBatch(Window, 1);
    }

    private static Vector2 GetMousePosition()
    {
        int x, y;
        SDL.SDL_GetMouseState(out x, out y);
        return new Vector2(x, y);
    }

    /// <summary>
    /// Window pixels (y down) to logical screen coordinates (y up).
    /// </summary>
    private static Vector2 ToLogical(Vector2 windowSize, float scale, float visibleHeight, Vector2 pixel)
    {
        Vector2 drawSize = new Vector2(InputHelper.ScreenWidth * scale, visibleHeight * scale);
        Vector2 offset = (windowSize - drawSize) * 0.5f;
        float x = (pixel.X - offset.X) / scale;
        float y = (windowSize.Y - pixel.Y - offset.Y) / scale + (InputHelper.FullScreenHeight - visibleHeight) * 0.5f;
        return new Vector2(x, y);
    }

    /// <summary>
    /// The window an event belongs to; the main window for events of no known window.
    /// </summary>
    private GameWindow FindWindow(uint windowId)
    {
        return windows.Find(w => SDL.SDL_GetWindowID(w.WindowHandle) == windowId) ?? Window;
    }

    /// <summary>
    /// Moves this frame's SDL events into the window's input sets and the controller profiles.
    /// </summary>
    internal void PollEvents()
    {
        foreach (GameWindow w in windows.Append(Window).Distinct())
        {
            w.HeldKeys = new HashSet<Key>(w.PressedKeys);
            w.HeldButtons = new HashSet<MouseButton>(w.PressedButtons);
            w.ReleasedKeys.Clear();
            w.TypedCharacters.Clear();
            w.ScrollDelta = 0;
            w.MouseDelta = Vector2.Zero;
            w.IsDoubleClick = false;
        }
        foreach (ProfileData profile in Profiles.Values)
        {
            Array.Copy(profile.Buttons, profile.PreviousButtons, profile.Buttons.Length);
        }

        SDL.SDL_Event e;
        while (SDL.SDL_PollEvent(out e) != 0)
        {
            switch (e.type)
            {
                case SDL.SDL_EventType.SDL_QUIT:
                    Quit(ExceptionCode.None);
                    break;
                case SDL.SDL_EventType.SDL_WINDOWEVENT:
                    GameWindow target = FindWindow(e.window.windowID);
                    if (e.window.windowEvent == SDL.SDL_WindowEventID.SDL_WINDOWEVENT_SIZE_CHANGED)
                    {
                        target.SetSize(new Vector2(e.window.data1, e.window.data2));
                        RenderBridge.DrawSpriteRange(target, e.window.data1, e.window.data2);
                    }
                    else if (e.window.windowEvent == SDL.SDL_WindowEventID.SDL_WINDOWEVENT_CLOSE)
                    {
                        // Closing the main window quits; another window (the log) is told to hide.
                        if (target == Window)
                        {
                            Quit(ExceptionCode.None);
                        }
                        target.IsCloseRequested = true;
                    }
                    break;
                case SDL.SDL_EventType.SDL_KEYDOWN:
                    FindWindow(e.key.windowID).PressedKeys.Add((Key)e.key.keysym.sym);
                    FindWindow(e.key.windowID).ReleasedKeys.Add((Key)e.key.keysym.sym);
                    break;
                case SDL.SDL_EventType.SDL_KEYUP:
                    FindWindow(e.key.windowID).PressedKeys.Remove((Key)e.key.keysym.sym);
                    break;
                case SDL.SDL_EventType.SDL_TEXTINPUT:
                    unsafe
                    {
                        FindWindow(e.text.windowID).TypedCharacters.AddRange(Marshal.PtrToStringUTF8((IntPtr)e.text.text));
                    }
                    break;
                case SDL.SDL_EventType.SDL_MOUSEBUTTONDOWN:
                    FindWindow(e.button.windowID).PressedButtons.Add((MouseButton)e.button.button);
                    // A second click in a row counts as the double click the screens ask for.
                    FindWindow(e.button.windowID).IsDoubleClick = e.button.clicks >= 2;
                    break;
                case SDL.SDL_EventType.SDL_MOUSEBUTTONUP:
                    FindWindow(e.button.windowID).PressedButtons.Remove((MouseButton)e.button.button);
                    break;
                case SDL.SDL_EventType.SDL_MOUSEMOTION:
                    // In logical units, like the cursor position.
                    float unused;
                    FindWindow(e.motion.windowID).MouseDelta += new Vector2(e.motion.xrel, -e.motion.yrel) / GetScale(FindWindow(e.motion.windowID).GetSize(), out unused);
                    break;
                case SDL.SDL_EventType.SDL_MOUSEWHEEL:
                    FindWindow(e.wheel.windowID).ScrollDelta += e.wheel.y;
                    break;
                case SDL.SDL_EventType.SDL_CONTROLLERDEVICEADDED:
                    IntPtr controller = SDL.SDL_GameControllerOpen(e.cdevice.which);
                    int instance = SDL.SDL_JoystickInstanceID(SDL.SDL_GameControllerGetJoystick(controller));
                    Profiles[instance] = new ProfileData { JoystickInstance = instance, NativeHandle = controller };
                    break;
                case SDL.SDL_EventType.SDL_CONTROLLERDEVICEREMOVED:
                    ProfileData removed;
                    if (Profiles.TryGetValue(e.cdevice.which, out removed))
                    {
                        SDL.SDL_GameControllerClose(removed.NativeHandle);
                        Profiles.Remove(e.cdevice.which);
                    }
                    break;
                case SDL.SDL_EventType.SDL_CONTROLLERBUTTONDOWN:
                case SDL.SDL_EventType.SDL_CONTROLLERBUTTONUP:
                    ProfileData pad;
                    if (Profiles.TryGetValue(e.cbutton.which, out pad) && e.cbutton.button < pad.Buttons.Length)
                    {
                        pad.Buttons[e.cbutton.button] = e.type == SDL.SDL_EventType.SDL_CONTROLLERBUTTONDOWN;
                    }
                    break;
                case SDL.SDL_EventType.SDL_CONTROLLERAXISMOTION:
                    ProfileData stick;
                    if (Profiles.TryGetValue(e.caxis.which, out stick) && e.caxis.axis < stick.Axes.Length)
                    {
                        stick.Axes[e.caxis.axis] = e.caxis.axisValue;
                    }
                    break;
            }
        }

        float visibleHeight;
        float scale = GetScale(Window.GetSize(), out visibleHeight);
        Window.ViewSize = new Vector2(InputHelper.ScreenWidth, visibleHeight);
        Window.CursorPosition = ToLogical(Window.GetSize(), scale, visibleHeight, GetMousePosition());
    }
}
