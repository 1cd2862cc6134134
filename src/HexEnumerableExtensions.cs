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

	/// <summary>
	/// A set holding only this hex.
	/// </summary>
	public static HexSet ToHexSet(this Hex hex)
	{
		return new HexSet(new Hex[] { hex });
	}
}
