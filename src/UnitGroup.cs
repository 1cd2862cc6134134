/*
 * Holds a group's owner, hex set, selection flag, and initially empty hex and member lists.
 */
using System.Collections.Generic;

public sealed class UnitGroup
{
    public Formation Owner;
    public HexSet Formation;
    public bool IsSelected;
    public List<Hex> Hexes = new List<Hex>();
    public List<Unit> Members = new List<Unit>();
}
