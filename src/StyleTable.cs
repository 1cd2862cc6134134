/// <summary>
/// Holds 25 static UnitTypeInfo entries and an array of the same objects, all null until Initialize
/// fills them. Each entry pairs a decoded name, a source text looked up by a decoded key, and an
/// icon from the Story.dme group of the sprite sheets. AllStyles refers to the same instances as
/// the named fields, so changing an entry's members through either route is seen through both.
/// </summary>
public static class StyleTable
{
  /// <summary>
  /// Every one of these fields is assigned only in Initialize, so reading one before that call
  /// gives null.
  /// </summary>
  public static UnitTypeInfo Style01;
  public static UnitTypeInfo Style02;
  public static UnitTypeInfo Style03;
  public static UnitTypeInfo Style04;
  public static UnitTypeInfo Style05;
  public static UnitTypeInfo Style06;
  public static UnitTypeInfo Style07;
  public static UnitTypeInfo Style08;
  public static UnitTypeInfo Style09;
  public static UnitTypeInfo Style10;
  public static UnitTypeInfo Style11;
  public static UnitTypeInfo Style12;
  public static UnitTypeInfo Style13;
  public static UnitTypeInfo Style14;
  public static UnitTypeInfo Style15;
  public static UnitTypeInfo Style16;
  public static UnitTypeInfo Style17;
  public static UnitTypeInfo Style18;
  public static UnitTypeInfo Style19;
  public static UnitTypeInfo Style20;
  public static UnitTypeInfo Style21;
  public static UnitTypeInfo Style22;
  public static UnitTypeInfo Style23;
  public static UnitTypeInfo Style24;
  public static UnitTypeInfo Style25;
  /// <summary>
  /// Index i holds Style number i + 1; for example, AllStyles[0] is Style01 and AllStyles[24] is
  /// Style25.
  /// </summary>
  public static UnitTypeInfo[] AllStyles;

  /// <summary>
  /// Reads every icon from the sprite sheets, so they must be loaded first. Each call builds new
  /// entries.
  /// </summary>
  public static void Initialize()
  {
    // Fetched once. Every Icon below is read from its Story.dme group.
    var stateManager = GameAccessors.GetSpriteSheets();
    // Lookup runs here, at Initialize time, and its result is stored in Source.
    StyleTable.Style01 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604549907),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518203), string.Empty),
      Icon = stateManager.Story.dme.dmz
    };
    // Style02 and Style03 use the same lookup key, so they share a Source text but have different
    // icons.
    StyleTable.Style02 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550015),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518179), string.Empty),
      Icon = stateManager.Story.dme.dnb
    };
    StyleTable.Style03 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550624),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518179), string.Empty),
      Icon = stateManager.Story.dme.dnc
    };
    // Style04 and Style05 share a lookup key and differ in name and icon.
    StyleTable.Style04 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604549993),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518153), string.Empty),
      Icon = stateManager.Story.dme.dml
    };
    StyleTable.Style05 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550602),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518153), string.Empty),
      Icon = stateManager.Story.dme.dmm
    };
    // Style06 and Style07 share both the lookup key and the dmr icon, so only their names tell
    // them apart.
    StyleTable.Style06 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604549978),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518262), string.Empty),
      Icon = stateManager.Story.dme.dmr
    };
    StyleTable.Style07 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550305),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518262), string.Empty),
      Icon = stateManager.Story.dme.dmr
    };
    StyleTable.Style08 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604549963),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518215), string.Empty),
      Icon = stateManager.Story.dme.dmy
    };
    // Style09 and Style10 share a lookup key; their icons are dmn and dmo.
    StyleTable.Style09 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550330),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518578), string.Empty),
      Icon = stateManager.Story.dme.dmn
    };
    StyleTable.Style10 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550447),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518578), string.Empty),
      Icon = stateManager.Story.dme.dmo
    };
    // Style11, Style12 and Style24 all use the same lookup key, with three different icons.
    StyleTable.Style11 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550364),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604511719), string.Empty),
      Icon = stateManager.Story.dme.dmw
    };
    StyleTable.Style12 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550286),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604511719), string.Empty),
      Icon = stateManager.Story.dme.dmx
    };
    // Style13 reuses Style11's dmw icon but looks up its Source with its own key.
    StyleTable.Style13 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550344),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518549), string.Empty),
      Icon = stateManager.Story.dme.dmw
    };
    StyleTable.Style14 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550386),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518652), string.Empty),
      Icon = stateManager.Story.dme.dmh
    };
    StyleTable.Style15 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550199),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518634), string.Empty),
      Icon = stateManager.Story.dme.dmi
    };
    StyleTable.Style16 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550173),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518604), string.Empty),
      Icon = stateManager.Story.dme.dmq
    };
    // Style17 and Style18 share a lookup key; their icons are dms and dmt.
    StyleTable.Style17 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550588),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518452), string.Empty),
      Icon = stateManager.Story.dme.dms
    };
    StyleTable.Style18 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550574),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518452), string.Empty),
      Icon = stateManager.Story.dme.dmt
    };
    StyleTable.Style19 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550153),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518434), string.Empty),
      Icon = stateManager.Story.dme.dmj
    };
    StyleTable.Style20 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550266),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518411), string.Empty),
      Icon = stateManager.Story.dme.dmg
    };
    StyleTable.Style21 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550247),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518512), string.Empty),
      Icon = stateManager.Story.dme.dmf
    };
    StyleTable.Style22 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550226),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518491), string.Empty),
      Icon = stateManager.Story.dme.dmu
    };
    StyleTable.Style23 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550546),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604550546), string.Empty),
      Icon = stateManager.Story.dme.dmv
    };
    StyleTable.Style24 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550647),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604511719), string.Empty),
      Icon = stateManager.Story.dme.dmk
    };
    StyleTable.Style25 = new UnitTypeInfo
    {
      Name = ResourceStrings.DecodeString(604550418),
      Source = Localization.Lookup(ResourceStrings.DecodeString(604518465), string.Empty),
      Icon = stateManager.Story.dme.dna
    };
    // Built after all 25 assignments, so the array holds the instances just created rather than
    // null or entries from an earlier call.
    StyleTable.AllStyles = new UnitTypeInfo[25]
    {
      StyleTable.Style01,
      StyleTable.Style02,
      StyleTable.Style03,
      StyleTable.Style04,
      StyleTable.Style05,
      StyleTable.Style06,
      StyleTable.Style07,
      StyleTable.Style08,
      StyleTable.Style09,
      StyleTable.Style10,
      StyleTable.Style11,
      StyleTable.Style12,
      StyleTable.Style13,
      StyleTable.Style14,
      StyleTable.Style15,
      StyleTable.Style16,
      StyleTable.Style17,
      StyleTable.Style18,
      StyleTable.Style19,
      StyleTable.Style20,
      StyleTable.Style21,
      StyleTable.Style22,
      StyleTable.Style23,
      StyleTable.Style24,
      StyleTable.Style25
    };
  }
}
