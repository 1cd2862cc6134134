/*
 * Builds a random map from a flat `MapData` using the session's random source. It layers forest
 * from smoothed noise and may add water regions kept by connected size. When not `safe`, it may
 * also add random-walk lakes and one road system, and then scatters light forest. Terrain is
 * written in that order, so later steps overwrite earlier ones on shared hexes. The helper for
 * connected terrain makes a per-hex chance from a multi-octave noise grid and then smooths the
 * result with neighbour-count rules. `ClusterPoints` separately places well-spaced points by
 * merging close pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class MapGenerator
{
    /// <summary>
    /// `safe` only turns off the lake, road and light-forest steps; forest and connected water are
    /// still generated.
    /// </summary>
    public static MapData Generate(bool safe)
    {
        var baseMap = MapData.CreateFlat();

        var validHexSpace = new HexSet();
        // The candidate space is the union of the radius-4 rings around every hex in the base
        // map's bounds.
        foreach (var baseHex in baseMap.BoundsShape()) { foreach (var hex in Hex.EnumerateRing(baseHex, 4)) { validHexSpace.Add(hex); } }

        // Forest probability runs from 0.15 to 0.7 across the noise field; any hex with fewer than
        // 1 chosen neighbour is dropped and any with more than 4 is added.
        foreach (var forestHex in GetConnectedLanguage(validHexSpace, 0.15f, 0.7f, 3, 1, 4)) { baseMap.SetTerrain(forestHex, Terrain.Forest); }

        // With a 0.5 chance, a denser noise selection is taken and split into connected regions,
        // and only regions of 8 to 30 hexes become water.
        if (GameEnvironment.CurrentSession.GetBool(0.5f)) { foreach (var waterHex in GetConnectedWaterInteresting(GetConnectedLanguage(validHexSpace, 0.3f, 0.5f, 3, 3, 4), 8, 30)) { baseMap.SetTerrain(waterHex, Terrain.Water); } }

        if (GameEnvironment.CurrentSession.GetBool(0.7f) && !safe)
        {
            var lakes = GameEnvironment.CurrentSession.GetInt(1, 7);
            for (var lakeIt = 0; lakeIt < lakes; lakeIt++)
            {
                var lakeSize      = GameEnvironment.CurrentSession.GetInt(2, 6);
                var possibleHexes = validHexSpace.ToList();

                // Each lake starts anywhere in the candidate space and takes a new random starting
                // direction.
                var pos = GameEnvironment.CurrentSession.GetElement(possibleHexes);
                // Create a random-walk lake from pos.
                var lastDirDelta = GameEnvironment.CurrentSession.GetElement(Hex.AdjacentOffsets);
                for (var it = 0; it < lakeSize; it++)
                {
                    var dirList = new List<Hex>();
                    dirList.Add(lastDirDelta);
                    // An offset is kept when its sum with the last step lies two hexes from the
                    // origin, which limits each step to a gentle turn. The last direction is also
                    // listed first, so going straight is picked more often.
                    foreach (var dirDelta in Hex.AdjacentOffsets) { if (Hex.Distance(Hex.Zero, lastDirDelta + dirDelta) == 2) { dirList.Add(dirDelta); } }

                    // The current hex is painted before moving, so a walk paints `lakeSize` steps
                    // and the final position is not painted.
                    baseMap.SetTerrain(pos, Terrain.Water);

                    lastDirDelta = GameEnvironment.CurrentSession.GetElement(dirList);
                    pos         += lastDirDelta;
                }
            }
        }

        if (GameEnvironment.CurrentSession.GetBool(0.7f) && !safe)
        {
            foreach (var spawnPos in Utility.Shuffled(baseMap.BoundsShape(), GameEnvironment.CurrentSession))
            {
                // Converts axial Q and R into offset-style coordinates. For example, (Q 4, R 6)
                // gives X 7 and Y 6, which lies inside the central window below.
                var pos2 = new Vector2(spawnPos.Q + 0.5f * spawnPos.R, spawnPos.R);

                // Only start roads from hexes in the central area of the map.
                if (pos2.X < 6 || pos2.X > 22 || pos2.Y < 4 || pos2.Y > 17) { continue; }

                // About a 0.2 chance gives a three-way junction, a further 0.16 gives the opposite
                // three-way junction, and otherwise, about 0.64 of the time, the road runs
                // straight both ways from a random direction.
                var dirs = new List<Hex>();

                // Choose an arbitrary road direction.
                if (GameEnvironment.CurrentSession.GetBool(0.2f)) { dirs.Add(new Hex(1, 0)); dirs.Add(new Hex(-1, 1)); dirs.Add(new Hex(0, -1)); } else if (GameEnvironment.CurrentSession.GetBool(0.2f)) { dirs.Add(new Hex(-1, 0)); dirs.Add(new Hex(1, -1)); dirs.Add(new Hex(0, 1)); } else { var dir = GameEnvironment.CurrentSession.GetElement(Hex.AdjacentOffsets); dirs.Add(dir); dirs.Add(-dir); }

                // Generate a road going in each of the given directions, randomly deviating around bends sometimes.
                foreach (var dir in dirs)
                {
                    var roadHexPos       = spawnPos;
                    var roadDirection = dir;
                    // Each branch keeps painting road until it leaves the candidate space.
                    while (validHexSpace.Contains(roadHexPos))
                    {
                        if (GameEnvironment.CurrentSession.GetBool(0.3f))
                        {
                            // Choose a randomized direction for the road to go in momentarily.
                            var roadDirNeighbour = new List<Hex>();
                            // While the road follows its main heading, it may turn to either
                            // neighbouring direction. Once it has turned, the only choice is the
                            // main heading, so the road wanders at most one direction away and
                            // then returns.
                            foreach (var hexDirection in Hex.AdjacentOffsets) { if (Hex.Distance(Hex.Zero, roadDirection + hexDirection) == 2) { if (roadDirection == dir || hexDirection == dir) { roadDirNeighbour.Add(hexDirection); } } }

                            roadDirection = GameEnvironment.CurrentSession.GetElement(roadDirNeighbour);
                        }

                        baseMap.SetTerrain(roadHexPos, Terrain.Road);
                        roadHexPos += roadDirection;
                    }
                }

                // Only the first central hex is used as a road start, so at most one road system
                // is made.
                break;
            }
        }

        if (!safe)
        {
            foreach (var spawnPos in Utility.Shuffled(baseMap.BoundsShape(), GameEnvironment.CurrentSession))
            {
                var pos2 = new Vector2(spawnPos.Q + 0.5f * spawnPos.R, spawnPos.R);

                // Only consider hexes in the central area of the map.
                if (pos2.X < 6 || pos2.X > 22 || pos2.Y < 4 || pos2.Y > 17) { continue; }

                // Find the distance to the closest light forest.
                var closestLightForest = (Maybe<int>) MaybeHelper.None;
                // Scans the whole bounds on every candidate, so light forest placed earlier in
                // this loop counts too, keeping placements more than 4 hexes apart.
                foreach (var testPos in baseMap.BoundsShape()) { if (baseMap.GetTerrain(testPos) == Terrain.LightForest) { closestLightForest = (Maybe<int>) Math.Min(closestLightForest.GetValueOrDefault(int.MaxValue), Hex.Distance(spawnPos, testPos)); } }

                // A flat hex becomes light forest only if it has at least one opposite pair of
                // forest neighbours and at least one opposite pair of flat neighbours, checked
                // through each direction and its negation.
                if (!closestLightForest.HasValue() || closestLightForest.GetValue() > 4) { if (baseMap.GetTerrain(spawnPos) == Terrain.Flat) { var hasLineForest = false; var hasLineFlat = false; foreach (var dir in Utility.Shuffled(Hex.AdjacentOffsets, GameEnvironment.CurrentSession)) { if (baseMap.GetTerrain(spawnPos + dir) == Terrain.Forest && baseMap.GetTerrain(spawnPos - dir) == Terrain.Forest) { hasLineForest = true; } else if (baseMap.GetTerrain(spawnPos + dir) == Terrain.Flat && baseMap.GetTerrain(spawnPos - dir) == Terrain.Flat) { hasLineFlat = true; } } if (hasLineForest && hasLineFlat) { baseMap.SetTerrain(spawnPos, Terrain.LightForest); } } }
            }
        }

        return baseMap;
    }

    /// <summary>
    /// Returns the union of the connected parts of `region` whose size is between `min` and `max`,
    /// inclusive.
    /// </summary>
    private static HexSet GetConnectedWaterInteresting(HexSet region, int min, int max)
    {
        // The set of all valid hexes that we are partitioning.
        var validRegion = new HexSet(region);

        // The counter is increased before each new region is seeded and the queue starts empty, so
        // region ids begin at 1.
        var regionCounter = 0;
        var regionMap     = new Dictionary<Hex, int>();

        var hexesToExplore = new Queue<Hex>();

        while (true)
        {
            // Breadth-first flood fill. Hexes are removed from `validRegion` when queued, so none
            // is labelled twice.
            while (hexesToExplore.Count > 0)
            {
                foreach (var adjHex in Hex.EnumerateRing(hexesToExplore.Dequeue(), 1))
                {
                    if (validRegion.Contains(adjHex))
                    {
                        validRegion.Remove(adjHex);
                        hexesToExplore.Enqueue(adjHex);
                        regionMap[adjHex] = regionCounter;
                    }
                }
            }

            if (validRegion.Count() <= 0) { break; }

            regionCounter += 1;

            // Pick some new hex in the remaining region, and create a new region at that hex.
            var newHex = validRegion.First();
            validRegion.Remove(newHex);
            hexesToExplore.Enqueue(newHex);
            regionMap[newHex] = regionCounter;
        }

        // We now know how many sections the region is partitioned into.
        // Only the sections whose size lies between min and max are kept.
        var finalRegion = new HexSet();

        // Counting each region's size rescans the whole map once per region.
        foreach (var part in regionMap.Values.Distinct())
        {
            var partSize = regionMap.Count(kvp => kvp.Value == part);

            if (partSize >= min && partSize <= max) { foreach (var hex in regionMap.Where(kvp => kvp.Value == part).Select(q => q.Key)) { finalRegion.Add(hex); } }
        }

        return finalRegion;
    }

    /// <summary>
    /// Returns the hexes of `testMap` picked by weighted noise and then smoothed by three rounds of
    /// neighbour-count rules.
    /// </summary>
    private static HexSet GetConnectedLanguage(HexSet testMap, float start, float end, int quorumMin, int removeBelow, int addAbove)
    {
        var choices = new HexSet();

        // Generates a noise field.
        var map = MakeBestBoard(new Index2(80, 80));
        foreach (var node in testMap)
        {
            // Maps axial hexes onto the 80 by 80 noise grid. For example, Q 3 and R 4 sample cell
            // (12, 10).
            var coords   = new Vector2(2 * node.Q + node.R + 2, 2 * node.R + 2).FlooredToInt();
            var baseProb = Utility.Lerp(start, end, map[coords.X, coords.Y]);

            if (GameEnvironment.CurrentSession.GetBool(baseProb)) { choices.Add(node); }
        }

        for (var it = 0; it < 3; it++)
        {
            // All neighbour counts are taken before any change, so each smoothing round uses the
            // previous round's selection.
            var removedChoices = new Dictionary<Hex, int>();
            foreach (var choice in testMap)
            {
                var count = 0;
                foreach (var adjHex in Hex.EnumerateRing(choice, 1)) { if (choices.Contains(adjHex)) { count += 1; } }

                removedChoices[choice] = count;
            }

            foreach (var choice in testMap)
            {
                // Hexes with fewer than `removeBelow` chosen neighbours are dropped, hexes with
                // more than `addAbove` are added, and the rest are left as they are.
                if (removedChoices[choice] < removeBelow) { choices.Remove(choice); } else if (removedChoices[choice] > addAbove) { choices.Add(choice); }
            }
        }

        return choices;
    }

    /// <summary>
    /// Builds value noise by adding bilinearly interpolated random lattices at doubling cell sizes.
    /// </summary>
    private static float[,] MakeBestBoard(Index2 size)
    {
        // For size 80, `pow` is 128 and `beg` is 64, so `iter` takes the values 1, 2, 4, and so on
        // up to 64: seven octaves.
        var pow = Utility.NextPowerOfTwo(Math.Max(size.X, size.Y));

        var beg     = (float) pow / 2;
        var output  = new float[size.X, size.Y];

        for (var iter = 1; iter <= beg; iter *= 2)
        {
            // Each lattice has `pow/iter + 1` points per side, so `a + 1` and `b + 1` stay in
            // range for every x and y below `size`.
            var rnd   = pow / iter + 1;
            var mat   = new float[rnd, rnd];
            var total = 0f;

            for (var i = 0; i < rnd; i++) { for (var j = 0; j < rnd; j++) { mat[i, j] = (float) (GameEnvironment.CurrentSession.GetDouble()); } }

            // `beg` is a float, so this divides in floating point: `iter`/127. The weights for 1
            // through 64 add up to 127/127, so each cell is a weighted average of lattice values,
            // and coarse octaves carry the most weight.
            total = iter / (2 * beg - 1);

            for (var x = 0; x < size.X; x++)
            {
                var a = x / iter;
                var p = ((x % iter)) / (float) iter;

                for (var y = 0; y < size.Y; y++)
                {
                    var b      = y / iter;
                    var q      = ((y % iter)) / (float) iter;
                    // `p` and `q` give the position inside the current lattice cell, from 0 up to
                    // below 1.
                    var Y1     = Utility.Lerp(mat[a, b], mat[a + 1, b], p);
                    var Y2     = Utility.Lerp(mat[a, b + 1], mat[a + 1, b + 1], p);
                    output[x, y] += Utility.Lerp(Y1, Y2, q) * total;
                }
            }
        }

        return output;
    }

    /// Picks random points inside the bound and repeatedly merges the closest pair
    /// until numSpawn points remain, so that the returned points are well distanced.
    public static List<Index2> ClusterPoints(int numSpawn, Bounds2 bound)
    {
        var clusterCenters = new List<Index2>();
        // Starts with ten times as many random points as requested, with the bound's corners
        // truncated to integers.
        for (var it = 0; it < numSpawn * 10; it++) { clusterCenters.Add(new Index2(GameEnvironment.CurrentSession.GetInt((int) bound.Min.X, (int) bound.Max.X), GameEnvironment.CurrentSession.GetInt((int) bound.Min.Y, (int) bound.Max.Y))); }

        while (clusterCenters.Count > numSpawn)
        {
            var cPair       = Tuple.Create(0, 1);
            var minDistance = float.PositiveInfinity;
            for (var c1 = 0; c1 < clusterCenters.Count; c1++)
            {
                for (var c2 = 0; c2 < clusterCenters.Count; c2++)
                {
                    if (c1 != c2)
                    {
                        var distance = Vector2.DistanceSquared(clusterCenters[c1].ToVector2(), clusterCenters[c2].ToVector2());
                        if (distance < minDistance) { cPair = Tuple.Create(c1, c2); minDistance = distance; }
                    }
                }
            }

            // The closest pair is replaced by their midpoint, so each pass reduces the count by
            // one.
            var newPoint = (clusterCenters[cPair.Item1] + clusterCenters[cPair.Item2]) / 2;
            // The larger index is removed first, so the smaller index still points to the same
            // element.
            clusterCenters.RemoveAt(Math.Max(cPair.Item1, cPair.Item2));
            clusterCenters.RemoveAt(Math.Min(cPair.Item1, cPair.Item2));
            clusterCenters.Add(newPoint);
        }

        return clusterCenters;
    }
}
