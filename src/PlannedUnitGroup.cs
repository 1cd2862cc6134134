/// <summary>
/// Holds a group of units: name, role, allowed types, placement hexes, count and repeat flag.
/// ToString formats all six fields through a decoded resource string.
/// </summary>
public sealed class PlannedUnitGroup
{
	public string Name;
	public Formation Role;
	public UnitType[] UnitTypes;
	public HexSet Placement;
	public int Count;
	public bool Repeat;

	public PlannedUnitGroup() { }

	public PlannedUnitGroup(string name, Formation role, UnitType[] unitTypes, HexSet placement, int count, bool repeat) { Name = name; Role = role; UnitTypes = unitTypes; Placement = placement; Count = count; Repeat = repeat; }

	private string ComposeString() => string.Format(ResourceStrings.DecodeString(604511520), new object[] { Name, Role, UnitTypes, Placement, Count, Repeat });

	public override string ToString() => ComposeString();
}
