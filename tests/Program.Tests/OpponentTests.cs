/*
 * Checks two opponent pieces: the Orange antagonist's turn plan, and SmartPlanner's weighted
 * reverse distances over a small region graph. The plan test requires a single EndTurn command for
 * Orange in a task that has already completed. The distance test builds five regions with Region
 * and Link, then gives them weights. A longer route through cheap regions must beat a shorter
 * route through one costly region.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

public class OpponentTests
{
    [Fact]
    public async Task OrangeAntagonistEndsOrangesTurnAtOnce()
    {
        Task<SessionCommand[]> plan = new OrangeAntagonist().PlanAsync(null, MaybeHelper.None);

        // Checked before awaiting, so the plan must be produced synchronously rather than
        // finishing later.
        Assert.True(plan.IsCompleted);
        SessionCommand command = Assert.Single(await plan);
        Assert.Equal(CommandKind.EndTurn, command.Kind);
        Assert.Equal(Team.Orange, command.Owner);
    }

    [Fact]
    public void ReverseDistancesFollowTheCheapestWeightedRouteNotTheFewestSteps()
    {
        // goal - swamp - target is two steps, goal - a - b - target is three; the swamp costs 5.
        var goal = Region(0);
        var swamp = Region(1);
        var a = Region(2);
        var b = Region(3);
        var target = Region(4);
        Link(goal, swamp);
        Link(swamp, target);
        Link(goal, a);
        Link(a, b);
        Link(b, target);
        var graph = new MapGraph();
        graph.Regions.AddRange(new[] { goal, swamp, a, b, target });
        var weights = new Dictionary<MapGraphRegion, int> { { goal, 2 }, { swamp, 5 }, { a, 1 }, { b, 1 }, { target, 1 } };

        Dictionary<MapGraphRegion, int> distances = SmartPlanner.ComputeReverseDistances(graph, new[] { goal }, weights);

        // The source counts its own weight and each step adds the weight of the region entered.
        Assert.Equal(2, distances[goal]);
        // The swamp is entered straight from the goal: 2 + 5 = 7.
        Assert.Equal(7, distances[swamp]);
        Assert.Equal(4, distances[b]);
        // Through a and b the target costs 2 + 1 + 1 + 1 = 5, which beats 2 + 5 + 1 = 8 through
        // the swamp.
        Assert.Equal(5, distances[target]);
    }

    /// <summary>
    /// Each region sits at hex (q, 0) with an empty hex set, so only its links and weight matter
    /// here.
    /// </summary>
    static MapGraphRegion Region(int q)
    {
        return new MapGraphRegion(new Hex(q, 0), new HexSet());
    }

    /// <summary>
    /// Adds the link in both directions, so the graph is undirected for the distance search.
    /// </summary>
    static void Link(MapGraphRegion x, MapGraphRegion y)
    {
        x.Neighbours.Add(y);
        y.Neighbours.Add(x);
    }
}
