using System.Collections.Generic;

public static class HexEnumerableExtensions
{
	/// <summary>
	/// Shorthand for new HexSet(hexes), for use at the end of LINQ chains.
	/// </summary>
	public static HexSet ToHexSet(this IEnumerable<Hex> hexes)
	{
		return new HexSet(hexes);
	}
}
