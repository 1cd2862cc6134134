/// <summary>
/// Holds one instance of each of eight shared stores, from sprite sheets and fonts to weapon
/// profiles. Each store is created when the hub is made.
/// </summary>
public sealed class ComponentHub
{
    public SpriteSheets SpriteSheets = new SpriteSheets();

    public FontSet Fonts = new FontSet();

    public SoundBank Sounds = new SoundBank();

    public EaseTables EaseTables = new EaseTables();

    public NodeGroups NodeGroups = new NodeGroups();

    public SlotTable SlotTable = new SlotTable();

    public SpriteAtlasLayout SpriteAtlasLayout = new SpriteAtlasLayout();

    public WeaponProfiles WeaponProfiles = new WeaponProfiles();
}
