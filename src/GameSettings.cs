/// <summary>
/// Binds each user setting to a typed value in one config file. The constructor opens the file at
/// the given path, then creates one value per setting, each with its key and a default: percents
/// for volumes, key bindings for controls, and booleans marked as immediate or deferred loads.
/// Width and height are created last, because their defaults come from the display resolution
/// chosen by the stored resolution index, which must already exist. GetResolution and SetResolution
/// then read and store width and height as a pair.
/// </summary>
public sealed class GameSettings
{
    /// <summary>
    /// The file every value below is created from. It is set once, in the constructor, through
    /// SetConfig.
    /// </summary>
    private ConfigFile config;
    public ConfigValue<Language> CurrentLanguage;
    public ConfigValue<int> ResolutionWidth;
    public ConfigValue<int> ResolutionHeight;
    public ConfigValue<int> ResolutionIndex;
    public ConfigValue<bool> Fullscreen;
    public ConfigValue<float> MasterVolume;
    public ConfigValue<float> MusicVolume;
    public ConfigValue<float> SfxVolume;
    public ConfigValue<float> VoiceVolume;
    public ConfigValue<bool> EnhancedGraphics;
    public ConfigValue<bool> ShowFps;
    public ConfigValue<bool> VSync;
    public ConfigValue<bool> ShowSubtitles;
    public ConfigValue<bool> ShowTooltips;

    public ConfigValue<Key> MoveUpKey;
    public ConfigValue<Key> InteractKey;
    public ConfigValue<Key> ReloadKey;
    public ConfigValue<Key> MoveLeftKey;
    public ConfigValue<Key> MoveDownKey;
    public ConfigValue<Key> MoveRightKey;
    public ConfigValue<Key> JumpKey;

    public ConfigValue<Key> Slot1Key;
    public ConfigValue<Key> Slot2Key;
    public ConfigValue<Key> Slot3Key;
    public ConfigValue<Key> Slot4Key;
    public ConfigValue<Key> Slot5Key;
    public ConfigValue<Key> Slot6Key;

    public ConfigValue<bool> ShowGrid;
    public ConfigValue<bool> ShowMinimap;
    public ConfigValue<bool> ShowDamage;
    public ConfigValue<bool> ShowNames;

    public ConfigValue<bool> ShowChat;

    public GameSettings(string path)
    {
        // The file must be set first, because every later line creates its value through
        // GetConfig().
        SetConfig(new ConfigFile(path));
        CurrentLanguage = GetConfig().CreateLanguage(ResourceStrings.DecodeString(605396919), Language.English);

        ResolutionIndex = GetConfig().CreateInt(ResourceStrings.DecodeString(605396900), 0);
        // The fullscreen default comes from DebugFlags.DefaultFullscreen rather than a fixed value.
        Fullscreen = GetConfig().CreateBool(ResourceStrings.DecodeString(605396881), DebugFlags.DefaultFullscreen, LoadMode.Immediate);

        // Volumes are percents. Master defaults to half (0.5), and music, effects and voice
        // default to full (1).
        MasterVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396864), 0.5f);
        MusicVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396978), 1f);
        SfxVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396958), 1f);
        VoiceVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396939), 1f);

        EnhancedGraphics = GetConfig().CreateBool(ResourceStrings.DecodeString(605396788), false, LoadMode.Immediate);
        ShowFps = GetConfig().CreateBool(ResourceStrings.DecodeString(605396761), false, LoadMode.Immediate);
        VSync = GetConfig().CreateBool(ResourceStrings.DecodeString(605396737), true, LoadMode.Immediate);
        ShowSubtitles = GetConfig().CreateBool(ResourceStrings.DecodeString(605396846), false, LoadMode.Immediate);
        ShowTooltips = GetConfig().CreateBool(ResourceStrings.DecodeString(605396819), false, LoadMode.Immediate);

        // Default bindings: W, A, S and D move, E interacts, R reloads, Space jumps, and the
        // number keys 1 to 6 pick slots.
        MoveUpKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388977), Key.w);
        InteractKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388963), Key.e);
        ReloadKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388940), Key.r);

        MoveLeftKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389049), Key.a);
        MoveDownKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389031), Key.s);
        MoveRightKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389005), Key.d);
        JumpKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388859), Key.SPACE);

        Slot1Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388838), Key.NR_1);
        Slot2Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388814), Key.NR_2);
        Slot3Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388918), Key.NR_3);

        Slot4Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388894), Key.NR_4);
        Slot5Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388870), Key.NR_5);
        Slot6Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389230), Key.NR_6);

        // These five toggles are the only settings created with LoadMode.Deferred. Every other
        // boolean passes LoadMode.Immediate.
        ShowGrid = GetConfig().CreateBool(ResourceStrings.DecodeString(605389206), false, LoadMode.Deferred);
        ShowMinimap = GetConfig().CreateBool(ResourceStrings.DecodeString(605389299), false, LoadMode.Deferred);
        ShowDamage = GetConfig().CreateBool(ResourceStrings.DecodeString(605389262), false, LoadMode.Deferred);
        ShowNames = GetConfig().CreateBool(ResourceStrings.DecodeString(605389104), true, LoadMode.Deferred);
        ShowChat = GetConfig().CreateBool(ResourceStrings.DecodeString(605389084), false, LoadMode.Deferred);

        // This depends on ResolutionIndex having been created above. The display it selects gives
        // the default width and height, so those defaults follow the stored index rather than a
        // fixed size.
        Index2 resolution = GameWindow.GetDisplayResolution(ResolutionIndex.Value());
        ResolutionWidth = GetConfig().CreateInt(ResourceStrings.DecodeString(605389057), resolution.X);
        ResolutionHeight = GetConfig().CreateInt(ResourceStrings.DecodeString(605389166), resolution.Y);
    }

    public ConfigFile GetConfig() //Config
    {
        return config;
    }

    /// <summary>
    /// Private and called only from the constructor, so the file cannot be swapped after the values
    /// are bound to it.
    /// </summary>
    private void SetConfig(ConfigFile value) //Config
    {
        config = value;
    }

    public Index2 GetResolution() //GetResolution
    {
        // Builds a new Index2 from the two separately stored values on each call.
        return new Index2(ResolutionWidth.Value(), ResolutionHeight.Value());
    }

    public void SetResolution(Index2 resolution) //SetResolution
    {
        // Width and height go through two separate SetAndSave calls, one per value. RunFrame
        // applies the pair to the window through GetResolution once WindowSizeChanged is set.
        ResolutionWidth.SetAndSave(resolution.X);
        ResolutionHeight.SetAndSave(resolution.Y);
    }
}
