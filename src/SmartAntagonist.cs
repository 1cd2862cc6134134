/*
 * Plans an AI side's deployment and its turn commands. PlanAsync hands the session to
 * SmartPlanner, which runs either on a thread-pool task or inline. CreatePlan builds a
 * PlanningState in several steps. It marks the hexes near each team's deployment and picks goal
 * hexes and region routes from the mission objective. It then packs the available antagonist units
 * into groups by matching them against a table of slot templates. Finally it gives each group a
 * placement: either a cell from the team's unit set or the hexes of a planned route. PlanPaths
 * supplies those routes by walking down a weighted distance field and raising the weight of the
 * regions it uses, so later routes spread out.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

public sealed class SmartAntagonist : IAntagonist
{
    public SmartAntagonist() { }
    public Task<SessionCommand[]> PlanAsync(Session _, Maybe<UnitID> __)
    {
        Team team = _.GetActiveTeam(); _.CurrentMission().UnitsByTeam.ForTeam(team);
        var _planner = new SmartPlanner(_, __);
        // When DebugFlags.Threaded is set, PlanCommands runs on the thread pool through Task.Run.
        // Otherwise it runs synchronously here, and its result is wrapped in a completed task.
        return DebugFlags.Threaded ? Task.Run<SessionCommand[]>(_planner.PlanCommands) : Task.FromResult(_planner.PlanCommands());
    }
    /// <summary>
    /// Returns a PlanningState with Stockpile holding the team's hexes, Reserve the enemy's hexes,
    /// Overflow the goal hexes, and PlannedGroups with their placements. When skipHidden is true,
    /// units flagged IsHidden are left out of the grouping.
    /// </summary>
    public static PlanningState CreatePlan(Mission mission, Team team, bool skipHidden)
    {
        var _zone = new PlanningState();
        var _battle = mission.GetMap();
        var _graph = MapGraph.Build(_battle);
        var _enemy = TeamExtensions.GetOpposite(team);
        void _markUnitPositions()
        {
            void AddUnitsToLocationArray(Team _team, HexSet _output)
            {
                var _teamArmy = Session.DeploymentHexesFor(mission, _team);
                // Keeps every map hex within distance 2 of any of the team's deployment hexes. A
                // hex two steps from a deployment hex is included; one three steps away is not.
                _output.UnionWith(_battle.GetHexes().Where(a => _teamArmy.Any(h => Hex.Distance(a, h) <= 2)));
            }
            AddUnitsToLocationArray(team, _zone.Stockpile);
            AddUnitsToLocationArray(_enemy, _zone.Reserve);
        }
        _markUnitPositions();
        void _drawUnitPositions()
        {
            MissionScreen.DrawHexBorders(_zone.Stockpile, GameConstants.GetTeamColor(team));
            MissionScreen.DrawHexBorders(_zone.Reserve, GameConstants.GetTeamColor(_enemy));
        }
        if (DebugFlags.Enabled)
        {
            // The border drawing is only registered as a debug visual. It is never run as part of
            // planning.
            DebugVisualInfo.AddEntry(ResourceStrings.DecodeString(604623132), _drawUnitPositions);
        }
        var _objective = mission.Objective;
        var _city = mission.UnitsByTeam.ForTeam(team);
        var _cityLocation = Session.GetHexesInOrder(_battle, team);
        var _targets = new List<Hex>();

        // The callback replaces _targets with the hexes of Orange-deployed units whose type is in
        // the objective's list. If the callback is not invoked, _targets stays empty.
        _objective.WhenDestroySpecificEnemies(pq =>
        {
            _targets = _battle.GetDeployment(Team.Orange).Units.Where(a => pq.Types.Contains(a.Value)).Select(a => a.Key).ToList();
        });

        var _ownRegions = _graph.RegionsNear(_zone.Stockpile);
        var _opponentRegions = _graph.RegionsNear(_zone.Reserve);
        var _targetRegions = _graph.RegionsNear(_battle.GetTargetHexes());

        List<MapGraphRegion> _pathA, _pathB;
        List<MapGraphRegion> _objectiveRegions;

        // Each branch picks the start regions (_pathB), the waypoint regions (_pathA), the goal
        // hexes (Overflow) and the regions that routes must reach (_objectiveRegions). The last
        // branch is the fallback, where the team's own regions serve as both starts and waypoints.
        if (_objective.IsControlPoints())
        {
            _pathB = _ownRegions;
            _pathA = _targetRegions;
            // Take(1) yields an empty set when the ordered hexes are empty. Last() on the next
            // line throws in that case, because LINQ's Last requires at least one element.
            _zone.Overflow = HexEnumerableExtensions.ToHexSet(_cityLocation.Take(1));
            _objectiveRegions = new List<MapGraphRegion> { _graph.FindRegion(_cityLocation.Last()) };
        }
        else if (_objective.IsDestroySpecificEnemies() && team == Team.Orange)
        {
            _pathA = _pathB = _graph.RegionsNear(_targets);
            _zone.Overflow = HexEnumerableExtensions.ToHexSet(_targets);
            _objectiveRegions = _opponentRegions;
        }
        else if (_objective.IsDeliverUnits() && team == Team.Orange)
        {
            _pathB = _ownRegions;
            _pathA = _targetRegions;
            _zone.Overflow = HexEnumerableExtensions.ToHexSet(_battle.GetTargetHexes());
            _objectiveRegions = _opponentRegions;
        }
        else
        {
            _pathB = _pathA = _ownRegions;
            _zone.Overflow = _zone.Stockpile;
            _objectiveRegions = _opponentRegions;
        }

        var _finalHexRegions = _graph.RegionsNear(_zone.Overflow);
        // Plans five routes from the opponent's regions toward the goal regions, preferring the
        // waypoint regions, with nothing to avoid.
        var _grouping = PlanPaths(ResourceStrings.DecodeString(604623110), _graph, 5, _opponentRegions, _finalHexRegions, _pathA, new MapGraphRegion[0]);
        var accurate = new HexSet();
        foreach (var item in _grouping)
        {
            foreach (var item2 in item)
            {
                accurate.UnionWith(item2.Hexes);
            }
        }

        // The default Team value draws from GeneralGroups, whose single entry takes up to 20 of
        // each of four categories. Any other team uses the finer TacticalGroups table.
        var unitTable = team == default(Team) ? GeneralGroups : TacticalGroups;
        // This passive group with no unit types is added first, before any template group. It gets
        // an empty placement later.
        _zone.PlannedGroups.Add(new PlannedUnitGroup { Role = Formation.Passive, UnitTypes = new UnitType[0] });
        for (int place = 0; place < 3; place++)
        {
            var available = new List<UnitType>();
            foreach (var item in mission.Antagonists[place])
            {
                // A unit is skipped only when it is hidden and skipHidden is true. Hidden units
                // are kept when skipHidden is false.
                if (!(item.IsHidden & skipHidden))
                {
                    available.Add(item.Unit);
                }
            }
            bool added;
            // Each pass takes the first template in table order that can be filled completely, so
            // the table order sets the priority. After filling one, the scan restarts from the
            // top. The loop ends once a full pass fills nothing.
            do
            {
                added = false;
                foreach (var entry in unitTable)
                {
                    // Templates with MissionRules.None always apply. Any other template needs its
                    // flag to be set in the mission rules.
                    if (entry.Kind == MissionRules.None || mission.Rules.HasFlag(entry.Kind))
                    {
                        List<UnitType> _buffer = new List<UnitType>();
                        var complete = true;

                        foreach (var slot in entry.Parts)
                        {
                            // For each slot, this takes up to slot.Slot units of the slot's
                            // category. It fails when fewer than slot.Group are found. For
                            // example, with slot.Slot 2, slot.Group 1 and three tanks available,
                            // two tanks are taken; with no tanks, the template is rejected.
                            var matching = available.Where(unit => SmartPlanner.GetUnitCategory(unit) == slot.Target).Take(slot.Slot).ToArray();
                            if (matching.Length < slot.Group)
                            {
                                complete = false;
                                break;
                            }
                            else
                            {
                                _buffer.AddRange(matching);
                            }
                        }
                        // Requiring a non-empty buffer stops a template whose slots all matched
                        // zero units from being added again and again without consuming anything.
                        if (complete && _buffer.Count > 0)
                        {
                            foreach (var unit in _buffer)
                            {
                                available.Remove(unit);
                            }
                            // Count records which antagonist list (0 to 2) the group came from. It
                            // is the primary sort key when placements are assigned below.
                            _zone.PlannedGroups.Add(new PlannedUnitGroup { Name = entry.Name, Role = entry.Details, UnitTypes = _buffer.ToArray(), Count = place });
                            added = true;
                            break;
                        }
                    }
                }
            } while (added);
            if (available.Count > 0)
            {
                // Units that no template could take are appended to the group at DefaultTeamIndex
                // rather than dropped.
                _zone.PlannedGroups[GameConstants.DefaultTeamIndex].UnitTypes = _zone.PlannedGroups[GameConstants.DefaultTeamIndex].UnitTypes.Concat(available).ToArray();
            }
        }
        // Throws a GameException if a group holds more than one prepared vehicle. It returns true
        // for exactly one.
        Predicate<PlannedUnitGroup> _holdsPreparedVehicle = group =>
        {
            int prepared = group.UnitTypes.Count(unit => SmartPlanner.GetUnitCategory(unit) == ProductionKey.PreparedVehicle);
            if (prepared > 1)
            {
                throw new GameException(ResourceStrings.DecodeString(604622972));
            }
            return prepared > 0;
        };
        // The hexes of Orange units whose definition is fixed become regions to avoid. PlanPaths
        // weights these at 1000, which steers routes away from them.
        var _almostPossiblePlaces = _battle.GetDeployment(Team.Orange).Units.Where(a => UnitTypes.GetDefinition(a.Value).IsFixed).Select(a => a.Key).ToArray();
        var _finalRegions = _graph.RegionsNear(_almostPossiblePlaces);
        // Plans one route per planned group, so the path index below cannot run past the list.
        // Routes start in _pathB, end in _objectiveRegions and prefer _pathA.
        var _conditionFlagPlaces = PlanPaths(ResourceStrings.DecodeString(604623209), _graph, _zone.PlannedGroups.Count, _pathB, _objectiveRegions, _pathA, _finalRegions);
        var _cellIndex = 0;
        var _pathIndex = 0;
        // Groups are ordered by their source list, then by tank count with the most tanks first.
        // Earlier groups get the cells and the routes planned first, which have the least weight
        // added.
        foreach (var group in _zone.PlannedGroups.OrderBy<PlannedUnitGroup, int>(a => a.Count).ThenByDescending(a => a.UnitTypes.Count(unit => SmartPlanner.GetUnitCategory(unit) == ProductionKey.Tank)))
        {
            if (group.Role == Formation.Passive)
            {
                group.Placement = new HexSet();
            }
            else if (_holdsPreparedVehicle(group) && _cellIndex < _city.Cells.Length)
            {
                var cell = _city.Cells[_cellIndex++];
                group.Placement = cell.ToHexSet();
                group.Repeat = true;
            }
            else
            {
                // A route that found no reachable start is empty, and that gives the group an
                // empty placement.
                group.Placement = HexEnumerableExtensions.ToHexSet(_conditionFlagPlaces[_pathIndex++].SelectMany(region => region.Hexes));
            }
        }
        return _zone;
    }
    private static List<List<MapGraphRegion>> PlanPaths(string name, MapGraph graph, int count, IEnumerable<MapGraphRegion> starts, IEnumerable<MapGraphRegion> destinations, List<MapGraphRegion> waypoints, IEnumerable<MapGraphRegion> avoid)
    {
        var paths = new List<List<MapGraphRegion>>();
        // A region that appears in both avoid and waypoints gets 1000, because avoid is checked
        // first. Waypoints cost 1 and all other regions cost 2.
        Dictionary<MapGraphRegion, int> weights = graph.Regions.ToDictionary(p => p, p => avoid.Contains(p) ? 1000 : waypoints.Contains(p) ? 1 : 2);

        for (int attempt = 0; attempt < count; ++attempt)
        {
            var distances = SmartPlanner.ComputeReverseDistances(graph, destinations, weights);
            List<MapGraphRegion> path = new List<MapGraphRegion>();
            // If no start has a distance to the destinations, an empty path is still added, so the
            // result always holds exactly count entries.
            if (starts.Any(distances.ContainsKey))
            {
                // Starts without a distance count as 999. MinBy can return several tied regions,
                // and First picks one of them.
                MapGraphRegion location = Utility.MinBy(starts, a => MaybeExtensions.GetMaybe(distances, a).GetValueOrDefault(999)).First();
                path.Add(location);
                // The loop steps to the neighbour nearest the destination at least once, and keeps
                // going until it lands in a destination region.
                do
                {
                    location = Utility.MinBy(location.Neighbours, a => MaybeExtensions.GetMaybe(distances, a).GetValueOrDefault(999)).First();
                    path.Add(location);
                } while (!destinations.Contains(location));

                foreach (var region in path)
                {
                    // Adding 2 to each region on the path makes later attempts prefer other
                    // regions. For example, a waypoint region at 1 becomes 3, which now costs more
                    // than an unused ordinary region at 2.
                    weights[region] += 2;
                }
            }
            paths.Add(path);
        }
        if (DebugFlags.Enabled)
        {
            // The weights are copied at this point, so the debug drawing shows the weights after
            // all attempts were made.
            var snapshot = new Dictionary<MapGraphRegion, int>(weights);
            DebugVisualInfo.AddEntry(ResourceStrings.DecodeString(604623184) + name, delegate
            {
                DebugVisualInfo.DrawRegions(graph.Regions.ToDictionary(a => a, a => DebugVisualInfo.DefaultTint));
                foreach (var path in paths)
                {
                    // Draws a line between consecutive region centres. Paths with fewer than two
                    // regions draw nothing.
                    for (int ti = 0; ti < path.Count - 1; ti++)
                    {
                        SpriteBatch.DrawLine(MissionScreen.HexToScreen(path[ti].Center), MissionScreen.HexToScreen(path[ti + 1].Center), 12, Color.Red.WithAlpha(0.5f));
                    }
                    DebugVisualInfo.DrawHexCounts(snapshot.ToDictionary(a => a.Key.Center, a => a.Value), Color.White, 80, 30);
                }
            });
        }
        return paths;
    }
    public static readonly int Level = 10;

    static CampaignEntry[] GeneralGroups = new CampaignEntry[]
    {
        new CampaignEntry(ResourceStrings.DecodeString(604622912), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.Tank, 0, 20),
            new SlotAssignment(ProductionKey.Carrier, 0, 20),
            new SlotAssignment(ProductionKey.Support, 0, 20),
            new SlotAssignment(ProductionKey.AttackHelicopter, 0, 20)
        })
    };
    /// <summary>
    /// Table order is the fill priority. With ambush guards allowed, a prepared vehicle is first
    /// paired with a carrier; otherwise the next entry takes it alone. The helicopter templates
    /// come last.
    /// </summary>
    static CampaignEntry[] TacticalGroups = new CampaignEntry[]
    {
        new CampaignEntry(ResourceStrings.DecodeString(604623283), Formation.Generalist, MissionRules.AllowAmbushGuards, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.PreparedVehicle, 1, 1),
            new SlotAssignment(ProductionKey.Carrier, 1, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623283), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.PreparedVehicle, 1, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623270), Formation.Generalist, MissionRules.AllowCombinedArmsGroups, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.Carrier, 1, 1),
            new SlotAssignment(ProductionKey.Tank, 1, 1),
            new SlotAssignment(ProductionKey.Support, 0, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623250), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.Carrier, 1, 1),
            new SlotAssignment(ProductionKey.Support, 0, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623235), Formation.Generalist, MissionRules.ForceSmallCavalryGroups, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.Tank, 1, 1),
            new SlotAssignment(ProductionKey.Support, 0, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623337), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.Tank, 1, 2),
            new SlotAssignment(ProductionKey.Support, 0, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623327), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.Support, 1, 2)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604515220), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.HelicopterWithRocketInfantry, 1, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623311), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.HelicopterWithMissileInfantry, 1, 1)
        }),
        new CampaignEntry(ResourceStrings.DecodeString(604623156), Formation.Generalist, MissionRules.None, new SlotAssignment[]
        {
            new SlotAssignment(ProductionKey.AttackHelicopter, 1, 1)
        })
    };
}
