/// <summary>
/// Each accessor returns one field of GameLogic.izh.izn. Go by the return type, not the method
/// name, to know what comes back.
/// </summary>
public static class GameAccessors
{
    public static SpriteSheets GetStateManager()
    {
        return GameLogic.izh.izn.hlx;
    }

    public static FontSet GetWindowManager()
    {
        return GameLogic.izh.izn.hly;
    }

    public static SoundBank GetAudioManager()
    {
        return GameLogic.izh.izn.hlz;
    }

    public static EaseTables GetInputManager()
    {
        return GameLogic.izh.izn.hma;
    }

    public static NodeGroups GetSaveManager()
    {
        return GameLogic.izh.izn.hmb;
    }

    public static SlotTable GetSlotTable()
    {
        return GameLogic.izh.izn.hmc;
    }

    public static SpriteAtlasLayout GetModManager()
    {
        return GameLogic.izh.izn.hmd;
    }

    public static WeaponProfiles GetResourceManager()
    {
        return GameLogic.izh.izn.hme;
    }
}
