using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The play area cut into regions of up to 19 hexes (a hex and two rings round it), each joined to
/// the regions it touches. Planners path over regions instead of hexes.
/// </summary>
public sealed class MapGraph
{
    private const int RegionRadius = 2;

    public readonly List<MapGraphRegion> Regions = new List<MapGraphRegion>();
    private readonly Dictionary<Hex, MapGraphRegion> regionByHex = new Dictionary<Hex, MapGraphRegion>();

    public static MapGraph Build(BattleState battle)
    {
        var graph = new MapGraph();
        // Region centres lie on a lattice whose hexagons of radius 2 tile the plane; each map hex
        // belongs to the hexagon of the lattice point nearest to it.
        var members = new Dictionary<Hex, HexSet>();
        var order = new List<Hex>();
        foreach (Hex hex in battle.GetAllHexes().OrderBy(h => h.R).ThenBy(h => h.Q))
        {
            Hex site = NearestSite(hex);
            HexSet set;
            if (!members.TryGetValue(site, out set))
            {
                set = new HexSet();
                members.Add(site, set);
                order.Add(site);
            }
            set.Add(hex);
        }
        foreach (Hex site in order)
        {
            HexSet hexes = members[site];
            // The centre is the region's hex closest to its lattice point, so it is on the map.
            Hex center = hexes.OrderBy(h => Hex.Distance(h, site)).ThenBy(h => h.R).ThenBy(h => h.Q).First();
            var region = new MapGraphRegion(center, hexes);
            graph.Regions.Add(region);
            foreach (Hex hex in hexes)
            {
                graph.regionByHex.Add(hex, region);
            }
        }
        foreach (MapGraphRegion region in graph.Regions)
        {
            foreach (Hex hex in region.Hexes)
            {
                foreach (Hex neighbour in hex.Neighbors)
                {
                    MapGraphRegion other;
                    if (graph.regionByHex.TryGetValue(neighbour, out other) && other != region && !region.Neighbours.Contains(other))
                    {
                        region.Neighbours.Add(other);
                    }
                }
            }
        }
        return graph;
    }

    /// <summary>
    /// The region holding the hex; a hex off the map gets the region whose centre is nearest.
    /// </summary>
    public MapGraphRegion FindRegion(Hex hex)
    {
        MapGraphRegion region;
        if (this.regionByHex.TryGetValue(hex, out region))
        {
            return region;
        }
        return this.Regions.OrderBy(r => Hex.Distance(r.Center, hex)).First();
    }

    /// <summary>
    /// The regions of the given hexes, each once, in the order first met.
    /// </summary>
    public List<MapGraphRegion> RegionsNear(IEnumerable<Hex> hexes)
    {
        var result = new List<MapGraphRegion>();
        foreach (Hex hex in hexes)
        {
            MapGraphRegion region = this.FindRegion(hex);
            if (!result.Contains(region))
            {
                result.Add(region);
            }
        }
        return result;
    }

    /// <summary>
    /// The lattice point whose hexagon holds the hex. The lattice is spanned by (2R+1, -R) and
    /// (R, R+1), which for R = 2 is (5, -2) and (2, 3); one of the three lattice points round the
    /// hex's fractional position is the nearest.
    /// </summary>
    private static Hex NearestSite(Hex hex)
    {
        int r = RegionRadius;
        Hex u = new Hex(2 * r + 1, -r);
        Hex v = new Hex(r, r + 1);
        // Solve hex = a*u + b*v over the reals, then try the lattice points round (a, b).
        double det = (double)u.Q * v.R - (double)v.Q * u.R;
        double a = (hex.Q * (double)v.R - hex.R * (double)v.Q) / det;
        double b = (u.Q * (double)hex.R - u.R * (double)hex.Q) / det;
        int a0 = (int)System.Math.Floor(a);
        int b0 = (int)System.Math.Floor(b);
        Hex best = Hex.Zero;
        int bestDistance = int.MaxValue;
        for (int da = 0; da <= 1; da++)
        {
            for (int db = 0; db <= 1; db++)
            {
                Hex site = new Hex((a0 + da) * u.Q + (b0 + db) * v.Q, (a0 + da) * u.R + (b0 + db) * v.R);
                int distance = Hex.Distance(site, hex);
                if (distance < bestDistance)
                {
                    best = site;
                    bestDistance = distance;
                }
            }
        }
        return best;
    }
}
