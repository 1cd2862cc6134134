/*
 * Checks map and movement rules: the shape of the flat base map, unstored hexes reading as flat,
 * rejection of old map files, movement cost and entry for each rule and terrain, and how
 * MovementResult rebuilds paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class MapTests
{
    private static readonly int Unreachable = UnitPathing.Unreachable;

    [Fact]
    public void FlatMapHasTwentyTwoShiftedRowsOfTwentySevenFlatHexes()
    {
        // The base every generated map starts from; its edges follow the half-row shift of q.
        MapData map = MapData.CreateFlat();
        // Row r covers q from -(r / 2) to 26 - (r / 2), rounded down. Row 5 runs from -2 to 24 and
        // row 21 from -10 to 16. The loops check both ends of these rows, one hex past each end,
        // and the missing rows -1 and 22.
        Assert.Equal(22 * 27, map.Terrains.Count);
        Assert.All(map.Terrains.Values, t => Assert.Equal(Terrain.Flat, t));
        foreach (var hex in new[] { new Hex(0, 0), new Hex(26, 0), new Hex(-2, 5), new Hex(24, 5), new Hex(-10, 21), new Hex(16, 21) })
        {
            Assert.True(map.Terrains.ContainsKey(hex), hex.ToString());
        }
        foreach (var hex in new[] { new Hex(-1, 0), new Hex(27, 0), new Hex(-3, 5), new Hex(25, 5), new Hex(0, -1), new Hex(0, 22) })
        {
            Assert.False(map.Terrains.ContainsKey(hex), hex.ToString());
        }
    }

    [Fact]
    public void MapStoringOnlySomeHexesReadsTheRestAsFlat()
    {
        // A new map stores only the hexes SetTerrain is given. Any other hex reads as Flat, even
        // one far outside the flat map.
        var map = new MapData();
        map.SetTerrain(new Hex(1, 1), Terrain.Forest);
        map.SetTerrain(new Hex(2, 1), Terrain.WaterSteam);
        Assert.Equal(Terrain.Forest, map.GetTerrain(new Hex(1, 1)));
        Assert.Equal(Terrain.WaterSteam, map.GetTerrain(new Hex(2, 1)));
        Assert.Equal(Terrain.Flat, map.GetTerrain(new Hex(40, -7)));
    }

    [Fact]
    public void LoadRejectsAMapFileOlderThanVersionNine()
    {
        string dir = Path.Combine(Path.GetTempPath(), "maptests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            string path = Path.Combine(dir, "old.map");
            // The file holds only the int 8 and a zero int. Load must reject it with GameException
            // and this exact message.
            var w = new ByteWriter();
            w.WriteInt(8);
            w.WriteInt(0);
            File.WriteAllBytes(path, w.ToArray());
            var e = Assert.Throws<GameException>(() => MapData.Load(path));
            Assert.Equal("Map is too old version.", e.Message);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void VehiclesPayLessOnRoadThanOffRoadAndLightForestCountsAsFlat()
    {
        // Each tuple gives the road cost, then the flat cost. Light forest must cost the same as
        // flat for every rule listed.
        var costs = new[]
        {
            (MovementRules.WheeledVehicle, 2, 3),
            (MovementRules.TrackedVehicleSlow, 3, 4),
            (MovementRules.TrackedVehicleFast, 4, 5),
            (MovementRules.Infantry, 1, 1),
            (MovementRules.MyriadQueen, 1, 1),
        };
        foreach (var (rule, road, flat) in costs)
        {
            Assert.Equal(road, UnitPathing.GetMovementCost(rule, Terrain.Road));
            Assert.Equal(flat, UnitPathing.GetMovementCost(rule, Terrain.Flat));
            Assert.Equal(flat, UnitPathing.GetMovementCost(rule, Terrain.LightForest));
            Assert.True(UnitPathing.CanEnter(rule, Terrain.LightForest));
        }
    }

    [Fact]
    public void ForestBarsVehiclesAndWaterLikeTerrainBarsGroundUnitsButNotFliersOrSwarms()
    {
        var waterLike = new[] { Terrain.Water, Terrain.WaterSteam, Terrain.SpireField, Terrain.FinalMissionBunker };
        var ground = new[] { MovementRules.Infantry, MovementRules.WheeledVehicle, MovementRules.TrackedVehicleSlow, MovementRules.TrackedVehicleFast, MovementRules.MyriadQueen };
        foreach (var rule in ground)
        {
            foreach (var terrain in waterLike)
            {
                // For ground rules on water-like terrain, an Unreachable cost goes with false from
                // CanEnter. Of these rules only Infantry enters Forest, at cost 1.
                Assert.Equal(Unreachable, UnitPathing.GetMovementCost(rule, terrain));
                Assert.False(UnitPathing.CanEnter(rule, terrain));
            }
            bool entersForest = rule == MovementRules.Infantry;
            Assert.Equal(entersForest ? 1 : Unreachable, UnitPathing.GetMovementCost(rule, Terrain.Forest));
            Assert.Equal(entersForest, UnitPathing.CanEnter(rule, Terrain.Forest));
        }
        foreach (var rule in new[] { MovementRules.Helicopter, MovementRules.MyriadSwarm })
        {
            foreach (var terrain in waterLike.Append(Terrain.Forest))
            {
                // Helicopters and swarms pay 1 on every terrain that blocks ground units, forest
                // included.
                Assert.Equal(1, UnitPathing.GetMovementCost(rule, terrain));
                Assert.True(UnitPathing.CanEnter(rule, terrain));
            }
        }
    }

    [Fact]
    public void ImmobileAndImportantPeopleHaveNoMoveButImmobileStandsOnAnyDryHex()
    {
        // A move cost of 0 and Unreachable costs leave neither rule able to move. Still, CanEnter
        // holds for Immobile on Flat and Forest, though not on WaterSteam, and fails for
        // ImportantPeople even on Flat.
        foreach (var rule in new[] { MovementRules.Immobile, MovementRules.ImportantPeople })
        {
            Assert.Equal(0, new UnitTypeDefinition { Movement = rule }.GetMoveCost());
            Assert.Equal(Unreachable, UnitPathing.GetMovementCost(rule, Terrain.Road));
            Assert.Equal(Unreachable, UnitPathing.GetMovementCost(rule, Terrain.Flat));
        }
        Assert.True(UnitPathing.CanEnter(MovementRules.Immobile, Terrain.Flat));
        Assert.True(UnitPathing.CanEnter(MovementRules.Immobile, Terrain.Forest));
        Assert.False(UnitPathing.CanEnter(MovementRules.Immobile, Terrain.WaterSteam));
        Assert.False(UnitPathing.CanEnter(MovementRules.ImportantPeople, Terrain.Flat));
    }

    [Fact]
    public void MovementResultWalksPredecessorsBackToTheStartAndOnlyForValidEnds()
    {
        Hex start = new Hex(3, 3), road = new Hex(4, 3), occupied = new Hex(5, 3), end = new Hex(5, 4);
        // GetCost returns the first part of each Version. The links run from end to occupied, road
        // and start, and start points at itself, which ends the walk.
        var cells = new Dictionary<Hex, HexCell>
        {
            [start] = new HexCell { Cost = new Version(0, 0, 0), Previous = start },
            [road] = new HexCell { Cost = new Version(2, 0, 0), Previous = start },
            [occupied] = new HexCell { Cost = new Version(5, 1, 0), Previous = road },
            [end] = new HexCell { Cost = new Version(8, 1, 1), Previous = occupied },
        };
        // The HexSet lists the valid ends. occupied is left out, so it keeps its cost of 5 but has
        // no path and is not reachable, while paths may still pass through it.
        var result = new MovementResult(cells, new HexSet(new[] { start, road, end }));

        Assert.Equal(new[] { start, road, occupied, end }, result.GetPath(end).GetValue().Hexes);
        Assert.Equal(new[] { start }, result.GetPath(start).GetValue().Hexes);
        Assert.False(result.GetPath(occupied).HasValue());
        Assert.False(result.IsReachable(occupied));
        Assert.Equal(5, result.GetCost(occupied));
        Assert.Equal(8, result.GetCost(end));
        // A hex without a cell costs Unreachable, and the shared Empty result gives no path even
        // to start.
        Assert.Equal(Unreachable, result.GetCost(new Hex(9, 9)));
        Assert.False(MovementResult.Empty.GetPath(start).HasValue());
    }
}
