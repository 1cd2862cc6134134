/*
 * Bundles three hex sets and a list of planned unit groups, all created empty.
 */
using System.Collections.Generic;

public sealed class PlanningState {
    public HexSet Stockpile = new HexSet();
    public HexSet Reserve = new HexSet();
    public HexSet Overflow = new HexSet();
    public List<PlannedUnitGroup> PlannedGroups = new List<PlannedUnitGroup>();
}
