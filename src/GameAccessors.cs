/// <summary>
/// Each accessor returns one field of GameLogic.Instance.ComponentHub. Go by the return type, not the method
/// name, to know what comes back.
/// </summary>
public static class GameAccessors
{
    public static SpriteSheets GetStateManager()
    {
        return GameLogic.Instance.ComponentHub.Primary;
    }

    public static FontSet GetWindowManager()
    {
        return GameLogic.Instance.ComponentHub.Secondary;
    }

    public static SoundBank GetAudioManager()
    {
        return GameLogic.Instance.ComponentHub.Tertiary;
    }

    public static EaseTables GetInputManager()
    {
        return GameLogic.Instance.ComponentHub.Quaternary;
    }

    public static NodeGroups GetSaveManager()
    {
        return GameLogic.Instance.ComponentHub.Quinary;
    }

    public static SlotTable GetSlotTable()
    {
        return GameLogic.Instance.ComponentHub.Senary;
    }

    public static SpriteAtlasLayout GetModManager()
    {
        return GameLogic.Instance.ComponentHub.Septenary;
    }

    public static WeaponProfiles GetResourceManager()
    {
        return GameLogic.Instance.ComponentHub.Octonary;
    }
}
