/// <summary>
/// Each accessor returns one field of GameLogic.Instance.ComponentHub.
/// </summary>
public static class GameAccessors
{
    /// <summary>
    /// Reads GameLogic.Instance anew on each call instead of caching it, so the result comes from
    /// whatever hub is current at call time.
    /// </summary>
    public static SpriteSheets GetSpriteSheets()
    {
        return GameLogic.Instance.ComponentHub.SpriteSheets;
    }

    /// <summary>
    /// None of these accessors checks for null, so calling one before GameLogic.Instance and its
    /// hub exist throws a NullReferenceException.
    /// </summary>
    public static FontSet GetFontSet()
    {
        return GameLogic.Instance.ComponentHub.Fonts;
    }

    public static SoundBank GetSoundBank()
    {
        return GameLogic.Instance.ComponentHub.Sounds;
    }

    public static EaseTables GetEaseTables()
    {
        return GameLogic.Instance.ComponentHub.EaseTables;
    }

    public static NodeGroups GetNodeGroups()
    {
        return GameLogic.Instance.ComponentHub.NodeGroups;
    }

    public static SlotTable GetSlotTable()
    {
        return GameLogic.Instance.ComponentHub.SlotTable;
    }

    public static SpriteAtlasLayout GetSpriteAtlasLayout()
    {
        return GameLogic.Instance.ComponentHub.SpriteAtlasLayout;
    }

    public static WeaponProfiles GetWeaponProfiles()
    {
        return GameLogic.Instance.ComponentHub.WeaponProfiles;
    }
}
