using Steamworks;

/// <summary>
/// Every field is static readonly and set when the type is first used. If a DecodeString call
/// throws, no field of this class can be read.
/// </summary>
public static class DebugFlags {
    /// <summary>
    /// VersionTitle and VersionLabel decode the same id, so they always hold equal text.
    /// </summary>
    public static readonly string VersionTitle = ResourceStrings.DecodeString(604566856);
    public static readonly string VersionLabel = ResourceStrings.DecodeString(604566856);
    public static readonly string EngineLabel = ResourceStrings.DecodeString(604567217);
    public static readonly string BuildLabel = ResourceStrings.DecodeString(604567206);
    /// <summary>
    /// This is readonly rather than const, so code built against this class reads the value at run
    /// time instead of copying it in.
    /// </summary>
    public static readonly AppId_t SteamAppId = new AppId_t(0u);
    public static readonly bool Flag01 = false;
    public static readonly bool Enabled = false;
    public static readonly bool Flag02 = true;
    public static readonly bool Flag03 = true;
    public static readonly bool Flag04 = true;
    public static readonly bool Flag05 = false;
    public static readonly bool Flag06 = false;
    public static readonly bool Flag07 = true;
    public static readonly Index2 DefaultResolution = new Index2(1920, 1080);
    public static readonly bool Flag08 = false;
    public static readonly bool Flag09 = false;
    public static readonly bool Flag10 = true;
    public static readonly bool Flag11 = false;
    public static readonly bool Flag12 = false;
    public static readonly bool Flag13 = false;
    public static readonly bool Flag14 = true;
    public static readonly bool Flag15 = false;
    public static readonly bool Flag16 = false;
    public static readonly bool Flag17 = false;
    public static readonly bool Flag18 = false;
    public static readonly bool Flag19 = false;
    public static readonly bool Flag20 = false;
    public static readonly bool Flag21 = false;
    public static readonly bool Flag22 = false;
    public static readonly bool Flag23 = false;
    public static readonly bool Flag24 = false;
    public static readonly bool Flag25 = false;
    public static readonly bool Flag26 = false;
    public static readonly bool Flag27 = true;
    public static readonly bool Flag28 = false;
}
