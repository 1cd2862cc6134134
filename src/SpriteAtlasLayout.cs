/// <summary>
/// Holds the texture regions for map terrain: six SpriteFrame fields and four group objects of
/// SpriteInfo lists, all filled by BuildRegions from the sheets GameAccessors.GetSpriteSheets()
/// returns. The Low fields, AlternateTrees and LowForests read Terrain textures, while the High
/// fields, Trees and HighForests read TerrainArt ones. The group objects are made once with the
/// layout, and BuildRegions only assigns the arrays inside them, so a caller may keep a group
/// reference across rebuilds but not an array. Until BuildRegions first runs, every list is null
/// and the six frames hold their default value.
/// </summary>
public sealed class SpriteAtlasLayout
{
    /// <summary>
    /// The three Low frames and the three High frames below are built by identical calls that
    /// differ only in the texture they read.
    /// </summary>
    public SpriteFrame LowRoads;
    public SpriteFrame LowHardRoads;
    public SpriteFrame LowRoadShadows;
    public SpriteFrame HighRoads;
    public SpriteFrame HighHardRoads;
    public SpriteFrame HighRoadShadows;
    /// <summary>
    /// Initialized here rather than in BuildRegions, so this object is never replaced; only its
    /// three arrays are.
    /// </summary>
    public TileSet AlternateTrees = new TileSet();
    /// <summary>
    /// Both of its lists come from Terrain texture dfp, with three entries each.
    /// </summary>
    public PortraitSet LowForests = new PortraitSet();
    /// <summary>
    /// All eleven of its lists come from the single TerrainArt texture dld.
    /// </summary>
    public ItemSet Trees = new ItemSet();
    /// <summary>
    /// Shaped like LowForests but of a different class, and filled from TerrainArt texture dkx. Its
    /// ForestSprites starts with 186 by 164 and then 158 by 174, where LowForests has 158 by 176
    /// and then 186 by 164.
    /// </summary>
    public CursorSet HighForests = new CursorSet();

    /// <summary>
    /// Builds nothing; callers must run BuildRegions before reading any list or frame.
    /// </summary>
    public SpriteAtlasLayout()
    {
    }

    /// <summary>
    /// Reads textures from GameAccessors.GetSpriteSheets() each time it is called. Each call
    /// replaces every region array.
    /// </summary>
    public void BuildRegions()
    {
        // GetSpriteSheets() is called again for every frame and entry in this method rather than
        // read once into a local. All six frames pass the same six numbers, so any change to them
        // has to be repeated on each line.
        LowRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().Terrain.dfy, 174, 196, 0, 0, 4, 4);
        // The Hard frames read a texture one level further down: dgf.dgv here and dlg.dlk for
        // HighHardRoads.
        LowHardRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().Terrain.dgf.dgv, 174, 196, 0, 0, 4, 4);
        LowRoadShadows = new SpriteFrame(GameAccessors.GetSpriteSheets().Terrain.dfz, 174, 196, 0, 0, 4, 4);
        // These three lines mirror the Low lines above in the same order: roads, hard roads, then
        // shadows.
        HighRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().TerrainArt.dku, 174, 196, 0, 0, 4, 4);
        HighHardRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlk, 174, 196, 0, 0, 4, 4);
        HighRoadShadows = new SpriteFrame(GameAccessors.GetSpriteSheets().TerrainArt.dkv, 174, 196, 0, 0, 4, 4);
        // Every list here is packed left to right in a row at y = 4 on its texture. Each x is the
        // previous x plus the previous width, rounded up to a multiple of 4, then plus 4. Here 4 +
        // 74 = 78 rounds to 80, giving 84; then 84 + 90 = 174 rounds to 176, giving 180. The
        // second vector is the position, the third the size and the fourth the origin, in
        // SpriteInfo's constructor order.
        AlternateTrees.Primary = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(4f, 4f), new Vector2(74f, 74f), new Vector2(470f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(84f, 4f), new Vector2(90f, 106f), new Vector2(470f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(180f, 4f), new Vector2(88f, 92f), new Vector2(462f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(272f, 4f), new Vector2(80f, 84f), new Vector2(472f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(356f, 4f), new Vector2(84f, 94f), new Vector2(466f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(444f, 4f), new Vector2(62f, 74f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(512f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(584f, 4f), new Vector2(76f, 78f), new Vector2(472f, 492f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(664f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(760f, 4f), new Vector2(84f, 78f), new Vector2(468f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(848f, 4f), new Vector2(82f, 90f), new Vector2(470f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(936f, 4f), new Vector2(94f, 100f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1036f, 4f), new Vector2(66f, 82f), new Vector2(478f, 496f))
        };
        // Sparse uses the same texture and row as Primary. Primary's last entry ends at 1036 + 66
        // = 1102, which rounds to 1104 and puts Sparse at 1108. Sparse in turn ends at 1508 + 86 =
        // 1594, which puts Clustered at 1600. These six entries are taller than Primary's, 128 to
        // 178 pixels high.
        AlternateTrees.Sparse = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1108f, 4f), new Vector2(66f, 140f), new Vector2(478f, 478f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1180f, 4f), new Vector2(82f, 128f), new Vector2(472f, 479f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1268f, 4f), new Vector2(60f, 134f), new Vector2(480f, 484f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1332f, 4f), new Vector2(94f, 178f), new Vector2(464f, 461f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1432f, 4f), new Vector2(72f, 156f), new Vector2(474f, 466f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1508f, 4f), new Vector2(86f, 172f), new Vector2(468f, 456f))
        };
        // Sizes and third vectors match Primary with its second entry left out, in the same
        // order.
        AlternateTrees.Clustered = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1600f, 4f), new Vector2(74f, 74f), new Vector2(470f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1680f, 4f), new Vector2(88f, 92f), new Vector2(462f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1772f, 4f), new Vector2(80f, 84f), new Vector2(472f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1856f, 4f), new Vector2(84f, 94f), new Vector2(466f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1944f, 4f), new Vector2(62f, 74f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2012f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2084f, 4f), new Vector2(76f, 78f), new Vector2(472f, 492f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2164f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2260f, 4f), new Vector2(84f, 78f), new Vector2(468f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2348f, 4f), new Vector2(82f, 90f), new Vector2(470f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2436f, 4f), new Vector2(94f, 100f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2536f, 4f), new Vector2(66f, 82f), new Vector2(478f, 496f))
        };
        // This is a new texture, dfp, so the row starts again at x = 4. These entries are far
        // larger than the tree sprites, up to 186 wide and 176 high, and both origin values lie
        // between 427 and 436.
        LowForests.ForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(4f, 4f), new Vector2(158f, 176f), new Vector2(432f, 427f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(168f, 4f), new Vector2(186f, 164f), new Vector2(436f, 427f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(360f, 4f), new Vector2(154f, 164f), new Vector2(434f, 427f))
        };
        // Continues the dfp row: 360 + 154 = 514 rounds to 516, giving 520. The first two entries
        // share size 208 by 252 and origin 408, 387, and differ only in x.
        LowForests.LightForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(520f, 4f), new Vector2(208f, 252f), new Vector2(408f, 387f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(732f, 4f), new Vector2(208f, 252f), new Vector2(408f, 387f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(944f, 4f), new Vector2(294f, 162f), new Vector2(378f, 429f))
        };
        // Same row layout at y = 4 as above, continuing on one texture through all Trees lists up
        // to x = 3996.
        Trees.GroundCover = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(4f, 4f), new Vector2(36f, 78f), new Vector2(502f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(44f, 4f), new Vector2(48f, 120f), new Vector2(504f, 467f))
        };
        // A one-entry array, so 0 is the only valid index into BodyFrames.
        Trees.BodyFrames = new SpriteInfo[]{new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(96f, 4f), new Vector2(68f, 130f), new Vector2(480f, 485f))};
        // Starts at 168 because BodyFrames ends at 96 + 68 = 164, which is already a multiple of
        // 4. Both entries are wider than they are high.
        Trees.Rocks = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(168f, 4f), new Vector2(54f, 46f), new Vector2(486f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(228f, 4f), new Vector2(60f, 44f), new Vector2(480f, 487f))
        };
        // 292 = 228 + 60 + 4, since 288 is already a multiple of 4. The next entry's 372 comes
        // from 292 + 74 = 366, rounded up to 368.
        Trees.WaterPlants = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(292f, 4f), new Vector2(74f, 94f), new Vector2(464f, 479f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(372f, 4f), new Vector2(62f, 62f), new Vector2(476f, 489f))
        };
        // Ten entries. Entries 1, 3 and 5 have the same size and origin as HiveTrees entries 0, 3
        // and 5, and the last two match HiveAccents, so changing one copy leaves the other as it
        // was.
        Trees.Uncommon = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(440f, 4f), new Vector2(84f, 82f), new Vector2(470f, 483f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(528f, 4f), new Vector2(62f, 104f), new Vector2(486f, 481f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(596f, 4f), new Vector2(64f, 86f), new Vector2(480f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(664f, 4f), new Vector2(68f, 118f), new Vector2(478f, 475f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(736f, 4f), new Vector2(60f, 56f), new Vector2(476f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(800f, 4f), new Vector2(52f, 124f), new Vector2(488f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(856f, 4f), new Vector2(58f, 92f), new Vector2(482f, 485f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(920f, 4f), new Vector2(42f, 70f), new Vector2(492f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(968f, 4f), new Vector2(54f, 56f), new Vector2(488f, 477f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1028f, 4f), new Vector2(38f, 28f), new Vector2(492f, 497f))
        };
        // Each entry has the size and origin of a Common entry (0, 3, 4, 5, 6, 8 and 11, in that
        // order) while sitting at its own x.
        Trees.LightForestBack = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1072f, 4f), new Vector2(64f, 80f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1140f, 4f), new Vector2(84f, 78f), new Vector2(468f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1228f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1324f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1396f, 4f), new Vector2(62f, 76f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1464f, 4f), new Vector2(80f, 86f), new Vector2(472f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1548f, 4f), new Vector2(74f, 76f), new Vector2(472f, 497f))
        };
        // Begins at 1628 because LightForestBack ends at 1548 + 74 = 1622, which rounds up to
        // 1624.
        Trees.Rare = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1628f, 4f), new Vector2(78f, 94f), new Vector2(472f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1712f, 4f), new Vector2(82f, 116f), new Vector2(474f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1800f, 4f), new Vector2(70f, 126f), new Vector2(482f, 469f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1876f, 4f), new Vector2(82f, 100f), new Vector2(468f, 489f))
        };
        // Nine entries, including the tallest in Trees at 66 by 196. The last ends at 2528 + 54 =
        // 2582, which puts HiveAccents at 2588.
        Trees.HiveTrees = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1964f, 4f), new Vector2(62f, 104f), new Vector2(486f, 481f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2032f, 4f), new Vector2(76f, 180f), new Vector2(474f, 465f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2112f, 4f), new Vector2(66f, 196f), new Vector2(482f, 449f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2184f, 4f), new Vector2(68f, 118f), new Vector2(478f, 475f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2256f, 4f), new Vector2(80f, 144f), new Vector2(470f, 473f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2340f, 4f), new Vector2(52f, 124f), new Vector2(488f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2396f, 4f), new Vector2(62f, 156f), new Vector2(482f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2464f, 4f), new Vector2(60f, 188f), new Vector2(490f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2528f, 4f), new Vector2(54f, 134f), new Vector2(490f, 475f))
        };
        // Copies the size and origin of the last two Uncommon entries, placed at 2588 and 2648
        // instead of 968 and 1028.
        Trees.HiveAccents = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2588f, 4f), new Vector2(54f, 56f), new Vector2(488f, 477f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2648f, 4f), new Vector2(38f, 28f), new Vector2(492f, 497f))
        };
        // Twelve entries; the last ends at 3636 + 74 = 3710, which rounds to 3712 and puts Shrubs
        // at 3716.
        Trees.Common = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2692f, 4f), new Vector2(64f, 80f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2760f, 4f), new Vector2(94f, 100f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2860f, 4f), new Vector2(82f, 90f), new Vector2(470f, 493f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2948f, 4f), new Vector2(84f, 78f), new Vector2(468f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3036f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3132f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3204f, 4f), new Vector2(62f, 76f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3272f, 4f), new Vector2(86f, 98f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3364f, 4f), new Vector2(80f, 86f), new Vector2(472f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3448f, 4f), new Vector2(86f, 92f), new Vector2(464f, 493f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3540f, 4f), new Vector2(92f, 114f), new Vector2(470f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3636f, 4f), new Vector2(74f, 76f), new Vector2(472f, 497f))
        };
        // Seven narrow entries, 24 to 56 pixels wide. The last ends at 3996 + 44 = 4040, the right
        // edge of everything cut from dld.
        Trees.Shrubs = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3716f, 4f), new Vector2(54f, 168f), new Vector2(494f, 433f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3776f, 4f), new Vector2(56f, 130f), new Vector2(490f, 449f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3836f, 4f), new Vector2(38f, 64f), new Vector2(498f, 477f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3880f, 4f), new Vector2(24f, 38f), new Vector2(502f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3908f, 4f), new Vector2(42f, 90f), new Vector2(496f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3956f, 4f), new Vector2(34f, 100f), new Vector2(496f, 465f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3996f, 4f), new Vector2(44f, 134f), new Vector2(492f, 445f))
        };
        // Sizes here are close to ForestSprites, but not identical.
        HighForests.ForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(4f, 4f), new Vector2(186f, 164f), new Vector2(436f, 429f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(196f, 4f), new Vector2(158f, 174f), new Vector2(432f, 429f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(360f, 4f), new Vector2(154f, 162f), new Vector2(436f, 429f))
        };
        // Compared with LowForests.LightForestSprites, each width is 2 pixels less (206 and 292
        // against 208 and 294), and the first two origins end in 389 and 385 instead of 387.
        HighForests.LightForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(520f, 4f), new Vector2(206f, 252f), new Vector2(408f, 389f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(732f, 4f), new Vector2(206f, 252f), new Vector2(408f, 385f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(944f, 4f), new Vector2(292f, 162f), new Vector2(378f, 429f))
        };
    }

    /// <summary>
    /// The class HighForests uses; BuildRegions gives each field three entries from texture dkx.
    /// </summary>
    public sealed class CursorSet
    {
        public SpriteInfo[] ForestSprites;
        public SpriteInfo[] LightForestSprites;

        public CursorSet()
        {
        }
    }

    /// <summary>
    /// The class of Trees, with one field per list BuildRegions cuts from dld, in the order the
    /// lists lie on the texture.
    /// </summary>
    public sealed class ItemSet
    {
        public SpriteInfo[] GroundCover;
        public SpriteInfo[] BodyFrames;
        public SpriteInfo[] Rocks;
        public SpriteInfo[] WaterPlants;
        public SpriteInfo[] Uncommon;
        public SpriteInfo[] LightForestBack;
        public SpriteInfo[] Rare;
        public SpriteInfo[] HiveTrees;
        public SpriteInfo[] HiveAccents;
        public SpriteInfo[] Common;
        public SpriteInfo[] Shrubs;

        public ItemSet()
        {
        }
    }

    /// <summary>
    /// The class LowForests uses, with the same two fields as CursorSet.
    /// </summary>
    public sealed class PortraitSet
    {
        public SpriteInfo[] ForestSprites;
        public SpriteInfo[] LightForestSprites;

        public PortraitSet()
        {
        }
    }

    /// <summary>
    /// The class of AlternateTrees; its three lists lie in one unbroken row on texture dga, in
    /// field order.
    /// </summary>
    public sealed class TileSet
    {
        /// <summary>
        /// Thirteen entries once built, ending at x = 1102.
        /// </summary>
        public SpriteInfo[] Primary;
        public SpriteInfo[] Sparse;
        /// <summary>
        /// Twelve entries once built, spanning x = 1600 to 2602.
        /// </summary>
        public SpriteInfo[] Clustered;

        public TileSet()
        {
        }
    }
}
