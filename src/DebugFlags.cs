/*
 * Holds program-wide settings as static readonly fields: four strings decoded through
 * ResourceStrings.DecodeString when the class is initialized, a Steamworks AppId_t, a default
 * resolution and a set of boolean switches. Every value is fixed by its initializer.
 */
using Steamworks;

public static class DebugFlags {
    /// <summary>
    /// Version and DocumentCount decode the same id, so they always hold equal text.
    /// </summary>
    public static readonly string Version = ResourceStrings.DecodeString(604566856);
    public static readonly string DocumentCount = ResourceStrings.DecodeString(604566856);
    /// <summary>
    /// ProductName and grj use their own ids, so their text can differ from Version.
    /// </summary>
    public static readonly string ProductName = ResourceStrings.DecodeString(604567217);
    public static readonly string grj = ResourceStrings.DecodeString(604567206);
    /// <summary>
    /// AppId_t is the Steamworks wrapper type, built here from the unsigned value 0u.
    /// </summary>
    public static readonly AppId_t SteamAppId = new AppId_t(0u);
    /// <summary>
    /// These are readonly fields, not const, so callers read each value at run time instead of
    /// compiling it into their own code.
    /// </summary>
    public static readonly bool ignoreRealTime = false;
    public static readonly bool Enabled = false;
    public static readonly bool Threaded = true;
    public static readonly bool UseEnglishFallback = true;
    public static readonly bool GenerateFonts = true;
    public static readonly bool GlDebugOutput = false;
    public static readonly bool ShaderLog = false;
    public static readonly bool DefaultFullscreen = true;
    /// <summary>
    /// Index2 holds the pair 1920, 1080.
    /// </summary>
    public static readonly Index2 DefaultResolution = new Index2(1920, 1080);
    public static readonly bool CompileShaders = false;
    public static readonly bool LogFontTiming = false;
    public static readonly bool SingleInstanceOnly = true;
    public static readonly bool ScreenshotMode = false;
    public static readonly bool StartAtFirstChapter = false;
    public static readonly bool FastTransitions = false;
    public static readonly bool CreateDiskCache = true;
    public static readonly bool Flag15 = false;
    public static readonly bool Flag16 = false;
    public static readonly bool Flag17 = false;
    public static readonly bool Flag18 = false;
    public static readonly bool Flag19 = false;
    public static readonly bool RecordAudioOutput = false;
    public static readonly bool gsj = false;
    public static readonly bool Flag22 = false;
    public static readonly bool ShowAllDeploysAvailable = false;
    public static readonly bool gsm = false;
    public static readonly bool DebugConsoleAtLeftEdge = false;
    public static readonly bool Flag26 = false;
    public static readonly bool Flag27 = true;
    public static readonly bool Flag28 = false;
}
