/*
 * Builds a fixed table of 52 named places once per app domain, and looks places up by name. Each
 * place pairs a display name with an ordered list of draw requests and a list of labelled 2D
 * points. The draw requests are built from nodes under the sprite sheets' Story.dmd graph. The
 * static constructor fills a local array slot by slot, reusing one local variable, and publishes
 * it to Locations only after the last entry is stored. Names and labels come from
 * ResourceStrings.DecodeString by numeric id, so the table needs both the string resources and the
 * loaded sprite graph. FindLocation matches names without regard to case and, on a miss, returns a
 * fresh entry that is never stored.
 */
using System;

/// <summary>
/// Holds one place: a name, an ordered DrawRequest list and an Indicator list. Instances come
/// either from the static table or from FindLocation's fallback. The fields are public and
/// writable, so a caller that changes an entry obtained from Locations changes the shared table
/// entry seen by every later lookup.
/// </summary>
public sealed class Location
{
    /// <summary>
    /// Set from a decoded resource string for table entries and from the caller's text for fallback
    /// entries. FindLocation calls ToLowerInvariant on it for each candidate the search reaches, so
    /// a null name on a table entry would throw NullReferenceException there.
    /// </summary>
    public string DisplayName;

    /// <summary>
    /// Filled by the static constructor with entries at indices 0 to 51. Because it is a public
    /// static field, other code can replace the array or its slots. FindLocation always searches
    /// whatever array the field holds at call time.
    /// </summary>
    public static Location[] Locations;

    /// <summary>
    /// Defaults to an empty array, so a Location built outside the table never has a null Triggers.
    /// Table entries keep the order written in each initializer and hold one to four requests. The
    /// Story.dmd.dnd texture closes many of them.
    /// </summary>
    public DrawRequest[] Triggers = new DrawRequest[0];

    /// <summary>
    /// Uses the same empty default as Triggers. FindLocation's fallback relies on it, because it
    /// never assigns Indicators. Table entries hold two to eight indicators, each a decoded label
    /// id paired with a fixed point.
    /// </summary>
    public Indicator[] Indicators = new Indicator[0];

    /// <summary>
    /// Runs once, on the first use of any Location member, and reads the sprite sheets' Story.dmd
    /// graph for every entry. That graph must therefore be fully loaded before any code names this
    /// type. If any call here throws, the runtime wraps the error in a TypeInitializationException,
    /// and Location stays unusable for the rest of the app domain.
    /// </summary>
    static Location()
    {
        // The length 52 must equal the highest index written below plus one. Writing array[52]
        // would throw IndexOutOfRangeException during type initialisation. A shorter list of
        // entries would leave null slots that FindLocation's predicate would dereference.
        Location[] array = new Location[52];
        // One local is reused for every entry. Each block creates a Location, sets its fields,
        // stores it in its slot, and only then rebinds the local. Moving a store below the next
        // new Location() would put the wrong object in that slot and lose the earlier one.
        Location location = new Location();
        // Each name is decoded from a numeric id. FindLocation compares against the decoded text,
        // never against the id, so renaming a place means changing the resource behind the id.
        location.DisplayName = ResourceStrings.DecodeString(604554665);
        // Entry 0 draws a texture from the dnf branch, then the shared dnd texture. Each
        // GetSpriteSheets() call walks the graph again from the accessor, so every node named here
        // must already be reachable when the type is first touched.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnf.dqo),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Label ids repeat across many entries; 604549907, for example, is used again in entries
        // 1, 3, 5, 7 and later. Every use is a separate DecodeString call; none is cached here.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1946f, 1513f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1783f, 1511f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1765f, 1483f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1828f, 1572f)),
        };
        // The index is the entry's position in Locations. FindLocation finds entries by name, not
        // by index.
        array[0] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554655);
        // Entry 1 uses the ForLayer, ForLayerReference and ForTexture factories on two sibling
        // nodes under dne and on the shared dnd texture, in that order.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dne.dqw),
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dne.dqx),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Six indicators, the second-longest list after entry 3's eight.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1701f, 1325f)),
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1682f, 1441f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1732f, 1376f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1678f, 1285f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1859f, 1340f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1780f, 1258f)),
        };
        // Entry 1 is stored before the local is rebound for entry 2, as with every block.
        array[1] = location;
        location = new Location();
        // Entry 2's triggers also appear, unchanged, as entry 19's.
        location.DisplayName = ResourceStrings.DecodeString(604554535);
        // The tile range's second argument is the tile array's length minus one, read once here at
        // type initialisation. With 12 elements in Frames it becomes WithRange(0, 11). Later changes
        // to Frames are not seen, and an empty Frames gives -1.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqh),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // All four indicators sit at (1646, 1522) and differ only in label, so code that reads
        // them by position alone cannot tell them apart. Entries 19, 24 and 41 stack every label
        // on one point in the same way.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1646f, 1522f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1646f, 1522f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1646f, 1522f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1646f, 1522f)),
        };
        // Entry 2 differs from entry 19 only in its name, its indicator point and the size of its
        // label list.
        array[2] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554517);
        // Entry 3 draws a layer reference from dng, then the shared dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dng.dqv),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Eight indicators, the longest list in the table. The label ids 604550305 and 604550286
        // appear only in this entry.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1930f, 1742f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1839f, 1741f)),
            new Indicator(ResourceStrings.DecodeString(604550305), new Vector2(1870f, 1719f)),
            new Indicator(ResourceStrings.DecodeString(604550286), new Vector2(1986f, 1726f)),
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1791f, 1741f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1632f, 1654f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1545f, 1707f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1666f, 1683f)),
        };
        array[3] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554575);
        // Entry 4 takes the dni.dqd layer limited by WithRange(0, 32), then a tile reference to
        // its sibling dqe. Entries 6, 8, 12 and 21 reuse dqd without dqe.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dni.dqd).WithRange(0, 32),
            DrawRequest.ForTileReference(GameAccessors.GetSpriteSheets().Story.dmd.dni.dqe),
        };
        // The second and third labels share (1719, 1554). Label 604550344 keeps that point in
        // entries 6, 8, 12 and 21.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550386), new Vector2(1651f, 1534f)),
            new Indicator(ResourceStrings.DecodeString(604550364), new Vector2(1719f, 1554f)),
            new Indicator(ResourceStrings.DecodeString(604550344), new Vector2(1719f, 1554f)),
        };
        // The same dqd layer ends up in five slots (4, 6, 8, 12 and 21), told apart only by their
        // WithRange arguments and indicator points.
        array[4] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554987);
        // Entry 5 draws the dnj.drf layer, then the shared dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnj.drf),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1896f, 1539f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(2042f, 1488f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1868f, 1597f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1920f, 1671f)),
        };
        array[5] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554955);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dni.dqd).WithRange(32, 1),
        };
        // Label 604550386's point varies between entries that share dqd: (1651, 1534) in entries 4
        // and 8, (1668, 1542) here, (1651, 1533) in entry 12 and (1668, 1540) in entry 21.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550386), new Vector2(1668f, 1542f)),
            new Indicator(ResourceStrings.DecodeString(604550344), new Vector2(1719f, 1554f)),
        };
        array[6] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554849);
        // Entry 7 draws two textures: dnk.dps, then the shared dnd.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnk.dps),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1746f, 1439f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1781f, 1561f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1713f, 1492f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1740f, 1524f)),
        };
        array[7] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604554817);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dni.dqd).WithRange(33, 1),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550386), new Vector2(1651f, 1534f)),
            new Indicator(ResourceStrings.DecodeString(604550344), new Vector2(1719f, 1554f)),
        };
        array[8] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555158);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnl.dpn),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Labels 604549963 and 604549978 form a pair here on one y value, 49 apart in x (1949 and
        // 1998). Entries 20, 31, 36 and 45 use the same pair at other points.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1949f, 1321f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1998f, 1321f)),
        };
        array[9] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555169);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnm.dre),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // The x values 2214 to 2384 are among the largest in the table.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(2214f, 1140f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(2292f, 1187f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(2384f, 1169f)),
        };
        array[10] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555254);
        // Entry 11 draws a layer reference from dnn, then the shared dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dnn.drg),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1658f, 1410f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1777f, 1421f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1795f, 1466f)),
        };
        array[11] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555026);
        // Entry 12 repeats entry 4's first request, WithRange(0, 32) on dqd, but has no dqe tile
        // reference.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dni.dqd).WithRange(0, 32),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550386), new Vector2(1651f, 1533f)),
            new Indicator(ResourceStrings.DecodeString(604550344), new Vector2(1719f, 1554f)),
        };
        array[12] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555442);
        // The calls chain, so each With* call acts on the request returned by the call before it.
        // The tile range is read from dpf.Frames.Length as in entry 2, and the origin is then set
        // to (0, -220). The layer reference to dpg gets (0, -40). A null dpf or null Frames throws
        // at this line during type initialisation. Entry 26 reuses the same dpf request and
        // offset.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpf).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpf.Frames.Length - 1).WithOrigin(new Vector2(0f, -220f)),
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpg).WithOrigin(new Vector2(0f, -40f)),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Labels 604550199 and 604550173 form the pair used by entries 13 to 16, 22, 23, 32 and
        // 33. In most of them the second point lies about 20 units below the first in y.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1684f, 1514f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1685f, 1534f)),
        };
        array[13] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555424);
        // Entry 14 is the only entry where the dnd texture is not the last request. It sits
        // between dno's layer reference and dno's layer. The array order is kept, so readers of
        // Triggers see dnd at index 1.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dno.drd),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dno.drc),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1644f, 1506f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1644f, 1528f)),
        };
        array[14] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555313);
        // Entry 15 draws a layer and a layer reference under dnq, with no dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnq.dpx),
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dnq.dpy),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1643f, 1551f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1641f, 1572f)),
        };
        array[15] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555361);
        // Entry 16 has a single layer request on dnr.doz.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnr.doz),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1343f, 1345f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1323f, 1334f)),
        };
        array[16] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555670);
        // Entry 17 reuses entry 2's full-range dqg tiles with the origin set to (0, 600), then the
        // dnt.dqt layer and the dnt.dqs reference. Entry 18 differs only in its third request,
        // which uses dns.dra.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg.Frames.Length - 1).WithOrigin(new Vector2(0f, 600f)),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnt.dqt),
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dnt.dqs),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1653f, 1532f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1644f, 1517f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1659f, 1511f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1681f, 1523f)),
        };
        array[17] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555652);
        // Entry 18's first two requests match entry 17's, including the (0, 600) origin on the dqg
        // tiles.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg.Frames.Length - 1).WithOrigin(new Vector2(0f, 600f)),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnt.dqt),
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dns.dra),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1649f, 1534f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1665f, 1522f)),
        };
        array[18] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555564);
        // Entry 19 has the same three requests as entry 2. dqg.Frames.Length is read again for
        // this entry, in a separate call.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqg.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnh.dqh),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Five labels stacked at (1651, 1520), one more than entry 2 stacks at its single point.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1651f, 1520f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1651f, 1520f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1651f, 1520f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1651f, 1520f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1651f, 1520f)),
        };
        array[19] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555585);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnu.dqj),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1633f, 1412f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1537f, 1403f)),
        };
        array[20] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555937);
        // Entry 21 has the same single request as entry 6. Its first indicator sits 2 units higher
        // in y (1540 against 1542).
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dni.dqd).WithRange(32, 1),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550386), new Vector2(1668f, 1540f)),
            new Indicator(ResourceStrings.DecodeString(604550344), new Vector2(1719f, 1554f)),
        };
        array[21] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555995);
        // Entry 22 has a single layer request, dnw.dpw, and both of its labels share (1676, 1558).
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnw.dpw),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1676f, 1558f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1676f, 1558f)),
        };
        array[22] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555977);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnv.dqi),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1710f, 1503f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1710f, 1524f)),
        };
        array[23] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555900);
        // Entry 24 is a single full-range tile request over dny.dpa. Its labels 604550153,
        // 604550266 and 604550247 recur in entries 25 to 27 and 41 to 44.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dny.dpa).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dny.dpa.Frames.Length - 1),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1635f, 1491f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1635f, 1491f)),
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1635f, 1491f)),
        };
        array[24] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604555890);
        // Entry 25 draws the dnx.dqn layer, then the shared dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnx.dqn),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1282f, 1398f)),
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(1334f, 1293f)),
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1164f, 1358f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1316f, 1431f)),
        };
        array[25] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556282);
        // Entry 26 has the same first request as entry 13, with the same (0, -220) origin,
        // followed by the dnz.dpo layer and dnd.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpf).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpf.Frames.Length - 1).WithOrigin(new Vector2(0f, -220f)),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnz.dpo),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // Three of the four labels share (1722, 1545). The fourth, 604550247, sits at (1690,
        // 1553).
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(1722f, 1545f)),
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1722f, 1545f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1722f, 1545f)),
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1690f, 1553f)),
        };
        array[26] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556250);
        // Entry 27 draws from two branches: doa's layer reference, then dox's dpu texture and dpv
        // layer. The dox.dpv layer is also the last request of entries 36, 37, 46 and 47.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.doa.dpt),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dox.dpu),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dox.dpv),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1971f, 1763f)),
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1855f, 1327f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1773f, 1345f)),
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(1692f, 1473f)),
        };
        array[27] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556143);
        // Entry 28 has a single layer request on doc.dqr, with no dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.doc.dqr),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1858f, 1342f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1843f, 1326f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1821f, 1412f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1750f, 1329f)),
        };
        array[28] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556125);
        // Entry 29 draws the dob.dpl layer, then the shared dnd texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dob.dpl),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1798f, 1390f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1853f, 1344f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1827f, 1423f)),
        };
        array[29] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556416);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dod.dqq),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1718f, 1550f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1820f, 1525f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1687f, 1523f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1600f, 1576f)),
        };
        array[30] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556512);
        // Entry 31 draws two textures, doe.dqk then dnd, like entry 7.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.doe.dqk),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1756f, 1545f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1805f, 1546f)),
        };
        array[31] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556480);
        // Entry 32 draws full-range tiles over dog.dqp, then dnp.dpg as a plain layer with
        // WithRange(127, 16) and the origin set to (0, -160). Entry 13 uses dpg through
        // ForLayerReference instead. Entry 34 repeats both requests exactly.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dog.dqp).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dog.dqp.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpg).WithRange(127, 16).WithOrigin(new Vector2(0f, -160f)),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1684f, 1394f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1684f, 1414f)),
        };
        array[32] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556342);
        // The only WithIndex call in the table. It is chained after WithRange(145, 49) on dof.dpb,
        // so it acts on the ranged request.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dof.dpb).WithRange(145, 49).WithIndex(0),
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dof.dpc),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1210f, 1663f)),
            new Indicator(ResourceStrings.DecodeString(604550173), new Vector2(1185f, 1654f)),
        };
        array[33] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556388);
        // Entry 34's two requests are identical to entry 32's. Its second label is 604550588
        // rather than 604550173, and its first point sits 1 unit higher in y.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dog.dqp).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dog.dqp.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpg).WithRange(127, 16).WithOrigin(new Vector2(0f, -160f)),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1684f, 1393f)),
            new Indicator(ResourceStrings.DecodeString(604550588), new Vector2(1684f, 1414f)),
        };
        array[34] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556356);
        // Entry 35 has three requests: full-range tiles over doh.dqz, the same dpg range as
        // entries 32 and 34 but with the origin at (0, -128), then full-range tiles over doh.dqy.
        // Each tile range reads the Frames length of its own node.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.doh.dqz).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.doh.dqz.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dnp.dpg).WithRange(127, 16).WithOrigin(new Vector2(0f, -128f)),
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.doh.dqy).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.doh.dqy.Frames.Length - 1),
        };
        // Label 604550588 pairs with 604550199 here and in entries 34 and 39.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1683f, 1425f)),
            new Indicator(ResourceStrings.DecodeString(604550588), new Vector2(1684f, 1446f)),
        };
        array[35] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556708);
        // Entry 36 draws two layers: doj.dpe, then the dox.dpv layer it shares with entries 27,
        // 37, 46 and 47.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.doj.dpe),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dox.dpv),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1702f, 1397f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1751f, 1397f)),
        };
        array[36] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556698);
        // Entry 37 draws the doi.drb texture, then the shared dox.dpv layer.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.doi.drb),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dox.dpv),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1586f, 1211f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1621f, 1213f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1719f, 1171f)),
        };
        array[37] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556794);
        // Entry 38 has a single layer request on dok.dqf.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dok.dqf),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1602f, 1678f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1608f, 1730f)),
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1551f, 1633f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1562f, 1763f)),
        };
        array[38] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556762);
        // Entry 39 draws full-range tiles over dom.dpq, then the sibling dpr layer. Both labels
        // share (1714, 1595).
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dom.dpq).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dom.dpq.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dom.dpr),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1714f, 1595f)),
            new Indicator(ResourceStrings.DecodeString(604550588), new Vector2(1714f, 1595f)),
        };
        array[39] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556744);
        // The dol.dqc layer gets the origin (0, -40), the same offset entry 13 gives to its dpg
        // reference.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dol.dqb).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dol.dqb.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dol.dqc).WithOrigin(new Vector2(0f, -40f)),
        };
        // Label 604550574 appears only in this entry.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550574), new Vector2(1728f, 1486f)),
            new Indicator(ResourceStrings.DecodeString(604550199), new Vector2(1730f, 1511f)),
        };
        array[40] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556657);
        // Entry 41 is a single full-range tile request over doo.drh, and all four labels share
        // (1633, 1491).
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.doo.drh).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.doo.drh.Frames.Length - 1),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1633f, 1491f)),
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1633f, 1491f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1633f, 1491f)),
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(1633f, 1491f)),
        };
        array[41] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556647);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.don.dqm),
        };
        // The first indicator has the point (0, 0); no other indicator in the table uses it. Its
        // label id 604550546 appears only here.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550546), new Vector2(0f, 0f)),
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(1689f, 1322f)),
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1675f, 1377f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1640f, 1375f)),
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1719f, 1359f)),
        };
        array[42] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556947);
        // Entry 43 draws full-range tiles over dop.dph, then the sibling dpi layer.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTiles(GameAccessors.GetSpriteSheets().Story.dmd.dop.dph).WithRange(0, GameAccessors.GetSpriteSheets().Story.dmd.dop.dph.Frames.Length - 1),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dop.dpi),
        };
        // Three labels share (2240, 1537). Label 604550247 sits 28 units further right in x and 16
        // units further down in y.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(2268f, 1553f)),
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(2240f, 1537f)),
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(2240f, 1537f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(2240f, 1537f)),
        };
        array[43] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604557043);
        // Entry 44 draws doq's layer reference first, then doq's layer.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.doq.dqa),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.doq.dpz),
        };
        // Label 604550647 appears only in this entry.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550247), new Vector2(1651f, 1338f)),
            new Indicator(ResourceStrings.DecodeString(604550647), new Vector2(1639f, 1481f)),
            new Indicator(ResourceStrings.DecodeString(604550153), new Vector2(1687f, 1341f)),
            new Indicator(ResourceStrings.DecodeString(604550226), new Vector2(1714f, 1320f)),
            new Indicator(ResourceStrings.DecodeString(604550266), new Vector2(1677f, 1313f)),
        };
        array[44] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604557011);
        // Entry 45 has a single texture request on dos.dpp.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dos.dpp),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549963), new Vector2(1740f, 1388f)),
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1796f, 1391f)),
        };
        array[45] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556993);
        // Entry 46 draws the dor.dqu texture, then the shared dox.dpv layer.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dor.dqu),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dox.dpv),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549907), new Vector2(1998f, 1341f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1718f, 1363f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1701f, 1335f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1614f, 1390f)),
        };
        array[46] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556906);
        // Entry 47 follows entry 46's pattern, with the dot.dpj texture.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dot.dpj),
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dox.dpv),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1686f, 1634f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1532f, 1624f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1605f, 1699f)),
        };
        array[47] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604556874);
        // Entry 48 has a single layer reference on dou.dpm.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.dou.dpm),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549978), new Vector2(1767f, 1441f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1705f, 1547f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1722f, 1574f)),
            new Indicator(ResourceStrings.DecodeString(604550330), new Vector2(1571f, 1626f)),
        };
        array[48] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604557226);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayer(GameAccessors.GetSpriteSheets().Story.dmd.dov.dql),
            DrawRequest.ForTexture(GameAccessors.GetSpriteSheets().Story.dmd.dnd),
        };
        // The four label ids in this entry (604550624, 604550602, 604550447 and 604550418) appear
        // nowhere else in the table.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550624), new Vector2(1322f, 1676f)),
            new Indicator(ResourceStrings.DecodeString(604550602), new Vector2(1258f, 1678f)),
            new Indicator(ResourceStrings.DecodeString(604550447), new Vector2(1394f, 1677f)),
            new Indicator(ResourceStrings.DecodeString(604550418), new Vector2(1667f, 1525f)),
        };
        array[49] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604566789);
        // Entries 50 and 51 share the doy.dpk reference and the same two label and point pairs.
        // Only their name ids differ, so FindLocation can tell them apart by DisplayName alone.
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.doy.dpk),
        };
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1272f, 1428f)),
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1309f, 1407f)),
        };
        array[50] = location;
        location = new Location();
        location.DisplayName = ResourceStrings.DecodeString(604550523);
        location.Triggers = new DrawRequest[]
        {
            DrawRequest.ForLayerReference(GameAccessors.GetSpriteSheets().Story.dmd.doy.dpk),
        };
        // These are entry 50's two indicators in reverse order. Code that reads Indicators by
        // index gets label 604550015 at index 0 here but 604549993 at index 0 in entry 50.
        location.Indicators = new Indicator[]
        {
            new Indicator(ResourceStrings.DecodeString(604550015), new Vector2(1309f, 1407f)),
            new Indicator(ResourceStrings.DecodeString(604549993), new Vector2(1272f, 1428f)),
        };
        array[51] = location;
        // Assigned last, so Locations is null until this line runs. The runtime makes other
        // threads wait for a static constructor to finish, so only code reached from inside this
        // constructor on the same thread could see the field unset.
        Locations = array;
    }

    /// <summary>
    /// Passes a name predicate to Utility.FindOrNone over Locations and unwraps the returned Maybe.
    /// On a miss it builds a throwaway entry carrying the given name. For example, if a table
    /// entry's name is "Harbor", then "HARBOR" returns that shared table object, while "Harbour"
    /// returns a new Location named "Harbour" with empty Triggers and Indicators. Two calls with
    /// the same unknown name return two distinct objects, and neither is added to Locations.
    /// </summary>
    public static Location FindLocation(string name)
    {
        // Both sides go through ToLowerInvariant, so the match ignores case in the same way under
        // any current culture. The caller's name is lowered again for each candidate. A null name
        // throws NullReferenceException as soon as the predicate runs. If two table names differ
        // only in case, which entry comes back depends on FindOrNone.
        Maybe<Location> match = Utility.FindOrNone<Location>(Locations, (Location candidate) => candidate.DisplayName.ToLowerInvariant() == name.ToLowerInvariant());
        if (match.HasValue())
        {
            // Reached only after HasValue reports a match. The caller receives the shared table
            // instance, not a copy made here.
            return match.GetValue();
        }
        // The fallback keeps the caller's spelling and case unchanged; only the comparison above
        // lowered it.
        Location result = new Location();
        result.DisplayName = name;
        // Triggers gets its own empty array, and Indicators keeps the empty field default. Callers
        // can loop over both on a fallback entry without null checks.
        result.Triggers = new DrawRequest[0];
        return result;
    }
}
