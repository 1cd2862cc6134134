/*
 * Sets up a mission's session, per-team opponents, map decoration and a run of UI and animation
 * state, and saves and restores that state as bytes. The constructor builds a Session from the
 * mission context and a seed, then starts StateWriter with a header that describes the run.
 * Serialize and LoadFromBytes must read and write the same fields in the same order: version,
 * length-prefixed session bytes, context, turn data, unit animations, airstrike phase, and
 * length-prefixed StateWriter bytes. SaveCompressed stores the result, compressed and
 * base64-encoded, in the settings, and OnActivate does this once on first activation before the
 * first turn update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using Ionic.Zip;
using Ionic.Zlib;

public sealed partial class MissionScreen : IScreen
{
    #region Constant fields

    public readonly MissionContext Context;
    public readonly Team PlayerTeam;

    static readonly float ZeroOffset = 0f;
    static readonly float HoverScale = 0.15f;
    static readonly float ZeroDelay = 0f;
    static readonly float FadeRate = 0.15f;
    static readonly float PulseScale = 0.2f;
    static readonly float SmallStep = 0.05f;
    static readonly float PanelWidth = 51f;
    static readonly float PanelHeight = 238f;
    static readonly float HalfScale = 0.5f;

    public static readonly int MaxSaveVersion = 100;

    /// <summary>
    /// Used as a string key, resolved once when the type is initialized.
    /// </summary>
    static readonly string SaveHeaderKey = ResourceStrings.DecodeString(604531019);

    static readonly float UnitScale = 1f;

    static readonly Color OverlayColor = Color.FromHex(0x1319).WithAlpha(0.3f);
    static readonly float HighlightAlpha = 0.3f;
    static readonly float SelectAlpha = 0.8f;
    static readonly float SmallAlpha = 0.2f;
    static readonly float CountInterval = 0.15f;
    static readonly float CooldownFloor = 0.5f;

    static readonly float TinyStep = 0.1f;
    static readonly float LowAlpha = 0.12f;
    static readonly float BombardDelay = 0.6f;
    static readonly float ShadowAlpha = 0.6f;
    static readonly float StrikeDelay = 0.05f;
    static readonly float CannonDelayShort = 0.45f;
    static readonly float CannonDelayLong = 0.9f;
    static readonly float NearFullAlpha = 0.9f;
    static readonly float OvershootScale = 1.2f;
    static readonly float DampScale = 0.7f;

    public static bool IsDebugOverlay = false;

    static Vector2 GetDefaultOffset()
    {
        return new Vector2(416, -123);
    }

    #endregion

    #region State fields

    Session session;
    ByteWriter StateWriter;

    Maybe<Team> SelectedTeam = MaybeHelper.None;
    int TurnIndex;
    bool IsRecorded;

    CameraFocus CurrentView = new CameraFocus();
    Maybe<CameraFocus> PendingView = MaybeHelper.None;

    List<Tree> Trees = new List<Tree>();
    List<Hex> SpawnHexes = new List<Hex>();

    float AnimationTime;
    Maybe<float> PendingTime = MaybeHelper.None;
    Hex FocusHex;
    Maybe<float> PendingDelay = MaybeHelper.None;
    int Phase;
    int Round;

    CachedCanvas MapGrid = new CachedCanvas(new Index2(1920, 1200), false, false);
    Maybe<float> PendingScale = MaybeHelper.None;
    float ZoomLevel;
    int Step;
    float[] ZoomSteps = new float[] { 2, 27, 37, 53, 71, 85, 115, 139, 150, 170 };
    Dictionary<UnitID, UnitAnimationState> UnitAnimations = new Dictionary<UnitID, UnitAnimationState>();
    HashSet<UnitAnimationEntry> DirtyUnits = new HashSet<UnitAnimationEntry>();
    HashSet<RenderSnapshot> DirtyPoints = new HashSet<RenderSnapshot>();
    List<TeamPlacement> CaptureEvents = new List<TeamPlacement>();
    Maybe<PointCaptureAnimationState> PendingCapture = MaybeHelper.None;
    AirstrikePhase Speed;
    float ScrollSpeed;
    float ScrollLimit;
    Maybe<float> PendingPulse = MaybeHelper.None;
    bool IsDragging;
    Dictionary<Hex, float> HexWeights = new Dictionary<Hex, float>();
    PlayerSelection Planner = PlayerSelection.Empty();
    Maybe<UnitSpawn> PendingSelection = MaybeHelper.None;
    Maybe<HexSelection> PendingFormation = MaybeHelper.None;
    Maybe<Placement> PendingPathPlan = MaybeHelper.None;
    Maybe<PendingOrder> PendingObjective = MaybeHelper.None;
    Time LastUpdate = Time.MinValue;
    Time LastRender = Time.MinValue;
    bool IsLoaded;
    bool IsPaused;
    bool IsClosing;
    Bounds2 ViewBounds;
    Maybe<UnitID> SelectedUnit = MaybeHelper.None;
    float HoverTime;
    int HoverCount;
    Maybe<Hex> HoverHex = MaybeHelper.None;
    public HashSet<UnitID> ActiveUnits = new HashSet<UnitID>();
    float ShakeAmount;
    bool IsShaking;
    Maybe<float> PendingFade = MaybeHelper.None;
    Maybe<float> PendingSlide = MaybeHelper.None;
    float SlideAmount;
    CachedCanvas OverlayGrid = new CachedCanvas(new Index2(638, 498), false, false);
    CachedCanvas MinimapGrid = new CachedCanvas(InputHelper.GetFullBounds().Size.FlooredToInt(), false, false);
    CachedCanvas ThumbnailGrid = new CachedCanvas(InputHelper.GetFullBounds().Size.FlooredToInt() / 2, false, false);
    Maybe<float> PendingAlpha = MaybeHelper.None;
    bool IsHighlighted;
    Maybe<Hex> PendingHex = MaybeHelper.None;
    int InitialCredits;
    int CreditCount;
    float CreditRate;

    Dictionary<Team, AntagonistState> TeamStates = new Dictionary<Team, AntagonistState>();
    Queue<SessionCommand> CommandQueue = new Queue<SessionCommand>();
    /// <summary>
    /// The start delay begins at CooldownFloor, which is 0.5.
    /// </summary>
    float StartDelay = CooldownFloor;

    Stack<Session> SessionStack = new Stack<Session>();
    int ActionCount;

    #endregion

    /// <summary>
    /// A randomSeed of 0 means "pick one", so callers that pass nothing get a fresh seed from the
    /// current game session.
    /// </summary>
    public MissionScreen(MissionContext context, Team warden, ulong randomSeed = 0)
    {
        Context = context;
        PlayerTeam = warden;

        // This loops instead of drawing once because 0 is the "unset" value, and the stored seed
        // must be nonzero so it is never mistaken for unset.
        while (randomSeed == 0)
            randomSeed = GameEnvironment.CurrentSession.NextSeed();

        MissionID missionID = context.ResolveMission();

        // The player counts as defender when the settings already mark this mission as done.
        bool isDefender = GameLogic.Instance.IniSettings.IsMissionDone(missionID);

        // This is false when there is no skirmish, and true only for a skirmish whose behavior is
        // Defensive.
        bool isSkirmishDefensive = context.Skirmish.Map(s => s.Behavior == SkirmishBehavior.Defensive).GetValueOrDefault(false);

        session = new Session(missionID, context.CarryOverUnits, isDefender, randomSeed, isSkirmishDefensive, Context.IsHumanOpponent());

        // Red's opponent comes from the mission's own factory, while Blue always gets a
        // SmartAntagonist.
        TeamStates[Team.Red] = new AntagonistState { Antagonist = session.CurrentMission().AntagonistFactory() };
        TeamStates[Team.Blue] = new AntagonistState { Antagonist = new SmartAntagonist() };

        SetTierBackground(session.CurrentMission().ArtSet, session.CurrentMission().BackgroundTier);
        Trees = CreateTreePlacements(session.CurrentMission().GetMap());

        // Spawn hexes are collected only when the background rules carry no start effect.
        if (!GetRules().StartEffect.HasValue())
            foreach (Hex hex in GameConstants.FallbackBounds)
            {
                // A fallback hex qualifies only if it and its neighbours at (+1,0), (0,+1) and
                // (+1,+1) all have Terrain.None, so a whole 2x2 block is empty.
                if (session.CurrentMission().GetMap().TerrainAt(hex) == Terrain.None && session.CurrentMission().GetMap().TerrainAt(hex + new Hex(1, 0)) == Terrain.None && session.CurrentMission().GetMap().TerrainAt(hex + new Hex(0, 1)) == Terrain.None && session.CurrentMission().GetMap().TerrainAt(hex + new Hex(1, 1)) == Terrain.None)
                    SpawnHexes.Add(hex);
            }

        // Missions with Blue's airstrike start in the Cloak phase and all others in ResearchHack.
        Speed = session.CurrentMission().HasBlueAirstrike ? AirstrikePhase.Cloak : AirstrikePhase.ResearchHack;
        ScrollSpeed = 100f;
        // Credits start at the context's variant index, or 0 when it has none.
        InitialCredits = context.VariantIndex.GetValueOrDefault(0);

        // The header holds two fixed bytes, the waypoint limit, the mission id cast to ushort, the
        // carry-over and defender flags, and the nonzero seed. Serialize copies it out as-is
        // behind a length prefix.
        StateWriter = new ByteWriter();
        StateWriter.WriteByte(77);
        StateWriter.WriteByte(70);
        StateWriter.WriteUShort(GameConstants.MaxWaypoints);
        StateWriter.WriteUShort((ushort)missionID);
        StateWriter.WriteBool(context.CarryOverUnits);
        StateWriter.WriteBool(isDefender);
        StateWriter.WriteULong(randomSeed);
    }

    CameraFocus GetView()
    {
        return CurrentView;
    }

    static EffectSpec GetRules()
    {
        return GameLogic.Instance.Background;
    }

    static CachedCanvas GetMapGrid()
    {
        return GameLogic.Instance.MapGrid;
    }

    static bool IsDebugKeyDown()
    {
        // Both the debug flag and a held T key are needed.
        return DebugFlags.Enabled && InputHelper.IsKeyDown(Key.t);
    }

    bool IsBelowTimeLimit()
    {
        // This is true whenever the window height is under 1400.
        return GameLogic.Instance.Window.GetSize().Y < 1400;
    }

    /// <summary>
    /// Throws for versions below 4 or above MaxSaveVersion. Returns None when the mission no longer
    /// accepts saves this old. Otherwise it rebuilds the screen by reading fields in exactly the
    /// order Serialize wrote them.
    /// </summary>
    public static Maybe<MissionScreen> LoadFromBytes(byte[] bytes)
    {
        ByteReader save = new ByteReader(bytes);

        int version = save.ReadInt32();

        if (version < 4)
            throw new GameException(ResourceStrings.DecodeString(604531433));
        if (version > MaxSaveVersion)
            throw new GameException(ResourceStrings.DecodeString(604531255) + version);
        int sessionSize = save.ReadInt32();
        byte[] savedSession = save.ReadBytes(sessionSize);

        MissionContext context = MissionContext.Read(save, version);

        // Registers the skirmish's mission, so the version check below and the screen find it.
        if (context.MissionId == MissionID.Z101_SkirmishPlaceholder)
            SkirmishScreen.RegisterMission(context);

        // For example, a version-5 save of a mission whose EarliestSaveVersion is 6 is dropped
        // rather than loaded.
        if (version < Missions.GetMission(context.MissionId).EarliestSaveVersion)
            return MaybeHelper.None;

        // The constructor draws its own seed and builds a new session, and both are replaced right
        // below by the saved session.
        MissionScreen result = new MissionScreen(context, Team.Blue);

        result.session = new Session(savedSession);
        result.TurnIndex = save.ReadInt32();
        result.IsRecorded = save.ReadBool();

        // Each entry is an int unit number, a byte cast to Mirror for facing, and a looping flag,
        // matching the loop in Serialize.
        int unitCount = save.ReadInt32();
        for (int i = 0; i < unitCount; i++)
        {
            UnitID id = new UnitID(save.ReadInt32());
            UnitAnimationState activity = new UnitAnimationState((Mirror)save.ReadByte());
            activity.IsLooping = save.ReadBool();

            result.UnitAnimations[id] = activity;
        }
        result.Speed = (AirstrikePhase)save.ReadByte();

        // From version 6 the state bytes are stored with a length prefix and restored verbatim.
        if (version >= 6)
        {
            int contextSize = save.ReadInt32();
            result.StateWriter = new ByteWriter(save.ReadBytes(contextSize));
        }
        else
        {
            // Older saves hold a string here, which is read only to move past it. A header of four
            // fixed bytes takes its place.
            save.ReadString();
            result.StateWriter = new ByteWriter();

            result.StateWriter.WriteByte(88);
            result.StateWriter.WriteByte(88);
            result.StateWriter.WriteByte(88);
            result.StateWriter.WriteByte(88);
        }
        return result;
    }

    /// <summary>
    /// Always writes MaxSaveVersion as the version, so every file it produces is read back through
    /// the version-6-and-later branch of LoadFromBytes.
    /// </summary>
    byte[] Serialize()
    {
        ByteWriter save = new ByteWriter();

        save.WriteInt(MaxSaveVersion);

        byte[] saveFileContents = session.Serialize();

        // The session blob is prefixed with its length so the loader knows how many bytes to take
        // before the context begins.
        save.WriteInt(saveFileContents.Length);
        save.WriteBytes(saveFileContents);

        Context.Write(save);

        save.WriteInt(TurnIndex);
        save.WriteBool(IsRecorded);

        save.WriteInt(UnitAnimations.Count);
        foreach (KeyValuePair<UnitID, UnitAnimationState> pair in UnitAnimations)
        {
            save.WriteInt(pair.Key.Number);
            // Facing is narrowed to a byte, so the loader's byte read and cast back to Mirror must
            // stay in step with this.
            save.WriteByte((byte)pair.Value.Facing);
            save.WriteBool(pair.Value.IsLooping);
        }

        save.WriteByte((byte)Speed);

        byte[] context = StateWriter.ToArray();
        save.WriteInt(context.Length);
        save.WriteBytes(context);

        return save.ToArray();
    }

    /// <summary>
    /// Skirmishes are never saved. Other missions are zlib-compressed and then base64-encoded so
    /// they fit in a string setting.
    /// </summary>
    void SaveCompressed()
    {
        if (!Context.Skirmish.HasValue())
            GameLogic.Instance.IniSettings.SetSavedMission(Convert.ToBase64String(ZlibStream.CompressBuffer(Serialize())));
    }

    void ClearSavedState()
    {
        // Clears the stored mission, but only outside skirmishes, matching SaveCompressed.
        if (!Context.Skirmish.HasValue())
            GameLogic.Instance.IniSettings.SetSavedMission(MaybeHelper.None);
    }

    public void OnActivate(bool firstTime)
    {
        // On first activation the starting state is saved before any turn runs. Later activations
        // do nothing here.
        if (firstTime)
        {
            SaveCompressed();
            OnTurnUpdate();
        }
    }

    public void OnReload()
    {
    }

    public bool IsFullscreen
    {
        get { return true; }
    }

    static Bounds2 GetBottomBounds()
    {
        // This is a strip 800 wide starting at x 0, taking its top edge and height from the input
        // helper's bottom bounds.
        return Bounds2.WithSize(0f, InputHelper.GetBottomBounds().Bottom, 800f, InputHelper.GetBottomBounds().Height);
    }
}
