/*
 * Holds one battle map: terrain per hex, a list of cells, per-team unit placements and a bounds
 * type, and serves them to battle code through BattleState. Maps are built flat, loaded from or
 * saved to a versioned binary file, or copied mirrored or shifted. Fire and vision checks cast
 * several parallel screen-space lines between two hexes and report the hex distance to forest that
 * blocks all of them. Results for nearby pairs are cached, and SetTerrain clears the caches.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public sealed class MapData : BattleState
{
  /// <summary>
  /// Load rejects files whose leading number is lower than this; Save always writes it.
  /// </summary>
  private const int Version = 9;

  // Terrain by hex
  public Dictionary<Hex, Terrain> Terrains = new Dictionary<Hex, Terrain>();

  public List<Hex> Cells = new List<Hex>();
  public TeamValues<HexUnitTypeMap> TeamUnits = new TeamValues<HexUnitTypeMap>();

  public BoundsType Bounds;

  /// <summary>
  /// One cache per blocker check, keyed by ordered hex pair; entries are stored only for pairs at
  /// most 6 hexes apart.
  /// </summary>
  private Dictionary<HexPair, Maybe<int>> _cachedHexDistanceToArcHorizontalIfMountain = new Dictionary<HexPair, Maybe<int>>();
  private Dictionary<HexPair, Maybe<int>> _cachedHexDistanceToArcVerticalIfMountain = new Dictionary<HexPair, Maybe<int>>();
  // Lines blocked by hand, in both directions; they count as blocked right at their start.
  private HashSet<HexPair> _blockedLines = new HashSet<HexPair>();

  public Terrain GetTerrain(Hex h)
  {
    // Hexes with no entry read as flat.
    return Terrains.GetMaybe(h).GetValueOrDefault(Terrain.Flat);
  }

  public void SetTerrain(Hex h, Terrain terrain)
  {
    // Cached blocker results depend on terrain, so they are dropped here; writing into Terrains
    // directly leaves them in place.
    Terrains[h] = terrain;
    ClearCache();
  }

  public BoundsShape BoundsShape()
  {
    return GameConstants.BoundsByType[Bounds];
  }

  bool BattleState.IsWithinBounds(Hex hex)
  {
    return BoundsShape().Contains(hex);
  }

  IEnumerable<Hex> BattleState.GetCapturablePoints()
  {
    return Cells;
  }

  HexUnitTypeMap BattleState.GetUnitsForTeam(Team team)
  {
    return TeamUnits.Get(team);
  }

  BoundsShape BattleState.GetAllHexes()
  {
    return BoundsShape();
  }

  ChainedSet<Hex> BattleState.GetBoundsFilter()
  {
    return GameConstants.BoundsByType[Bounds];
  }

  void BattleState.BlockEdge(Hex a, Hex b)
  {
    // Both directions are stored, so lines from a to b and from b to a are blocked alike.
    _blockedLines.Add(new HexPair(a, b));
    _blockedLines.Add(new HexPair(b, a));
  }

  void BattleState.UnblockEdge(Hex a, Hex b)
  {
    _blockedLines.Remove(new HexPair(a, b));
    _blockedLines.Remove(new HexPair(b, a));
  }

  public static MapData CreateFlat()
  {
    var md = new MapData();
    md.Terrains.Clear();
    foreach (var hex in DefaultHexes()) {
      md.Terrains.Add(hex, Terrain.Flat);
    }
    return md;
  }

  private static IEnumerable<Hex> DefaultHexes()
  {
    // Lays out 22 rows of 27 hexes, 594 in all; subtracting r / 2 means row 0 spans q from 0 to 26
    // and row 3 spans q from -1 to 25.
    for (var r = 0; r < 22; r++) {
      for (var c = 0; c < 27; c++) {
        yield return new Hex(c - r / 2, r);
      }
    }
  }

  /// Clone and flip horizontally
  public MapData Mirror(MapVariant how)
  {
    // The second OrderBy is stable, so topLeft is the hex with the lowest R and, among those, the
    // lowest Q; topRight has the lowest R and the highest Q.
    var topLeft = BoundsShape().OrderBy(p => p.Q).OrderBy(p => p.R).First();
    var mirroredTopLeft = new Hex(-topLeft.Q - topLeft.R, topLeft.R);
    var topRight = BoundsShape().OrderByDescending(p => p.Q).OrderBy(p => p.R).First();
    // Example: with topLeft (0,0) and topRight (26,0), mirroredTopLeft is (0,0) and addOffset is
    // 26, so cf maps (0,0) to (26,0) and (26,0) to (0,0).
    int addOffset = topRight.Q - mirroredTopLeft.Q;

    // x = -z - y
    Func<Hex, Hex> cf = p => new Hex(-p.Q - p.R + addOffset, p.R);

    var md = new MapData();
    md.Bounds = Bounds;
    // Cells are reversed after mapping, so their order runs from the other side.
    md.Cells = Cells.Select(p => cf(p)).Reverse().ToList();
    foreach (var i in Terrains) {
      md.Terrains[cf(i.Key)] = i.Value;
    }

    foreach (var team in GameConstants.Teams) {
      var units = TeamUnits.Get(team);
      HexUnitTypeMap nu = new HexUnitTypeMap();
      foreach (var i in units.UnitTypesByHex) {
        nu.UnitTypesByHex[cf(i.Key)] = i.Value;
      }
      // With FLIP each team's placements go to the opposite team; otherwise every team keeps its
      // own.
      var t = how == MapVariant.FLIP ? team.GetOpposite() : team;
      md.TeamUnits.Set(t, nu);
    }
    return md;
  }

  /// Clone and move by hex.
  public MapData Shift(Hex hex)
  {
    var md = new MapData();
    md.Bounds = Bounds;
    // Every hex key is moved by adding hex; Bounds is copied unchanged.
    md.Cells = Cells.Select(p => p + hex).ToList();
    foreach (var i in Terrains) {
      md.Terrains[i.Key + hex] = i.Value;
    }
    ClearCache();
    foreach (var team in GameConstants.Teams) {
      var units = TeamUnits.Get(team);
      HexUnitTypeMap nu = new HexUnitTypeMap();
      foreach (var i in units.UnitTypesByHex) {
        nu.UnitTypesByHex[i.Key + hex] = i.Value;
      }
      md.TeamUnits.Set(team, nu);
    }
    return md;
  }
  
  public static MapData Load(string path)
  {
    MapData md = new MapData();
    var reader = new ByteReader(File.ReadAllBytes(path));
    // Only a lower version is rejected; files with a higher number are read with this same layout.
    if (reader.ReadInt32() < Version) {
      throw new GameException("Map is too old version.");
    }
    md.Terrains.Clear();
    {
      // After the version the file holds the terrain count and (hex, terrain byte) pairs, the
      // bounds as an int, the cell count and hexes, then for each team in GameConstants.Teams
      // order a count and (hex, unit byte) pairs. Save writes the same order, so the two must
      // change together.
      var terrainsCount = reader.ReadInt32();
      for (var i = 0; i < terrainsCount; i++) {
        var hex = reader.ReadShortHex();
        var terrain = (Terrain)reader.ReadByte();

        md.Terrains[hex] = terrain;
      }
    }

    md.Bounds = (BoundsType)reader.ReadInt32();

    md.Cells = ReadStartHexes(reader);

    foreach (var team in GameConstants.Teams) {
      // Entries go into the HexUnitTypeMap the new map already holds for this team.
      var units = md.TeamUnits.Get(team);

      var deploymentCount = reader.ReadInt32();
      for (var i = 0; i < deploymentCount; i++) {
        var hex = reader.ReadShortHex();
        var unit = (UnitType)reader.ReadByte();

        units.UnitTypesByHex[hex] = unit;
      }
    }
    return md;
  }

  public void Save(string path)
  {
    var w = new ByteWriter();
    w.WriteInt(Version);

    w.WriteInt(Terrains.Count);
    foreach (var i in Terrains) {
      w.WriteHexChecked(i.Key);
      w.WriteByte((byte)i.Value);
    }

    w.WriteInt((int)Bounds);
    WriteStartHexes(w, Cells);

    // deployments
    foreach (var team in GameConstants.Teams) {
      var units = TeamUnits.Get(team);
      w.WriteInt(units.UnitTypesByHex.Count);
      foreach (var i in units.UnitTypesByHex) {
        w.WriteHexChecked(i.Key);
        w.WriteByte((byte)i.Value);
      }
    }

    // The target directory is created first so saving into a new folder works.
    Directory.CreateDirectory(Path.GetDirectoryName(path));
    GameEnvironment.LogWriter.WriteAllBytes(path, w.ToArray());
  }

  private static List<Hex> ReadStartHexes(ByteReader reader)
  {
    var starts = new List<Hex>();
    var startsCount = reader.ReadInt32();
    for (var i = 0; i < startsCount; i++) {
      starts.Add(reader.ReadShortHex());
    }
    return starts;
  }

  private static void WriteStartHexes(ByteWriter w, List<Hex> startHexes)
  {
    w.WriteInt(startHexes.Count);
    foreach (var hex in startHexes) {
      w.WriteHexChecked(hex);
    }
  }

  private void ClearCache()
  {
    _cachedHexDistanceToArcHorizontalIfMountain.Clear();
    _cachedHexDistanceToArcVerticalIfMountain.Clear();
  }

  public Maybe<int> FindLineOfSightBlocker(Hex a, Hex b)
  {
    // The line of fire tests 4 parallel lines spread up to 18 screen units either side.
    return FindHexDistanceToArcIfMountain(a, b, _cachedHexDistanceToArcHorizontalIfMountain, 18f, 4);
  }

  public Maybe<int> FindVisionBlocker(Hex a, Hex b)
  {
    // The line of vision tests 10 parallel lines spread up to 60 screen units either side.
    return FindHexDistanceToArcIfMountain(a, b, _cachedHexDistanceToArcVerticalIfMountain, 60f, 10);
  }

  private Maybe<int> FindHexDistanceToArcIfMountain(Hex a, Hex b, Dictionary<HexPair, Maybe<int>> cache, float arcRadius, int arcDots)
  {
    // Pairs more than 6 hexes apart are never read from or written to the cache and are recomputed
    // on each call.
    bool useCache = Hex.Distance(a, b) <= 6;
    Maybe<int> result;
    var key = new HexPair(a, b);
    // A blocked pair returns distance 0 before any cache lookup, so blocking takes effect even for
    // pairs already cached.
    if (_blockedLines.Contains(key)) {
      return 0;
    }
    if (useCache && cache.TryGetValue(key, out result)) {
      return result;
    }
    result = ComputeHexDistanceToArcIfMountain(a, b, arcRadius, arcDots);
    if (useCache) {
      cache[key] = result;
    }
    return result;
  }

  private Maybe<int> ComputeHexDistanceToArcIfMountain(Hex a, Hex b, float arcRadius, int arcDots)
  {
    // Identical ends have no blocker.
    if (a == b) {
      return MaybeHelper.None;
    }

    const float arcThickness = 70f;

    var from = MissionScreen.HexToScreen(a);
    var to = MissionScreen.HexToScreen(b);
    var diff = to - from;
    // Rotating the a-to-b vector by minus 90 degrees and scaling it to arcRadius gives the offset
    // of the outermost parallel line.
    var rotated = diff.Rotated(-(float)Math.PI / 2);
    var arcNormal = rotated.ScaledToLength(arcRadius);

    // Candidates come from the axial box around both ends, grown by one hex on every side.
    var boundMin = new Hex(Math.Min(a.Q, b.Q) - 1, Math.Min(a.R, b.R) - 1);
    var boundMax = new Hex(Math.Max(a.Q, b.Q) + 1, Math.Max(a.R, b.R) + 1);

    // Find candidate hexes.
    var cand = new List<Hex>();
    for (var q = boundMin.Q; q <= boundMax.Q; q++) {
      for (var r = boundMin.R; r <= boundMax.R; r++) {
        var hex = new Hex(q, r);
        // alpha is the projection of the hex centre onto a-to-b as a fraction of its length, 0 at
        // a and 1 at b; epsilon admits hexes level with either end.
        var alpha = Vector2.Dot(MissionScreen.HexToScreen(hex) - from, diff) / Vector2.Dot(diff, diff);

        const float epsilon = 0.01f;
        // Only forest counts as a candidate, and the two end hexes never block.
        if (-epsilon <= alpha && alpha <= (1f + epsilon)
          && GetTerrain(hex).IsForest()
          && hex != a && hex != b) {
          cand.Add(hex);
        }
      }
    }

    var dots = new Vector2[arcDots];
    for (var i = 0; i < arcDots; i++) {
      // Offsets spread evenly from minus arcNormal to plus arcNormal; with 4 dots the factors are
      // -1, -1/3, 1/3 and 1.
      dots[i] = (i / (float)(arcDots - 1) * 2 - 1) * arcNormal;
    }
    var results = new Maybe<int>[arcDots];
    // Each line keeps the distance of the last candidate within 70 units of it in loop order, q
    // then r, which need not be the nearest one.
    foreach (var hex in cand) {
      for (var ai = 0; ai < arcDots; ai++) {
        var normal = dots[ai];
        var bh = to + normal;
        var ah = from + normal;
        var diffn = bh - ah;
        if (MissionScreen.HexToScreen(hex).DistanceFromLine(ah, diffn) < arcThickness) {
          results[ai] = Hex.Distance(a, hex);
        }
      }
    }

    // Debug drawing shows blocked lines in red and clear lines in green.
    if (GameLogic.IsDrawGizmo) {
      for (int i = 0; i < arcDots; i++) {
        SpriteBatch.DrawLine(from + dots[i], to + dots[i], 3f, results[i].HasValue() ? Color.Red : Color.Green);
      }
    }

    // A blocker is reported only when every parallel line is blocked, and then as the smallest
    // distance among them: lines blocked at 3, 2, 4 and 2 give 2, while one clear line gives none.
    if (results.All(p => p.HasValue())) {
      return results.Select(p => p.GetValue()).Min();
    }
    else {
      return MaybeHelper.None;
    }
  }
}
