/*
 * A hex matches when it is in the obstacle set, or when any listed unit hex has line of sight to
 * it within range, as the session reports; obstacles are tested first.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class ReachabilityFilter : ChainedSet<Hex> {
        private readonly Session session;
        private readonly List<Hex> units;
        private readonly HexSet obstacles;

        public ReachabilityFilter(Session session, List<Hex> units, HexSet obstacles){
                this.session = session;
                this.units = units;
                this.obstacles = obstacles;
        }
        public bool Matches(Hex cell){
                var hex = cell;
                return obstacles.Contains(hex) || units.Any((unit) => {
                        return session.HasLineOfSightWithinRange(unit, hex);
                });
        }
}
