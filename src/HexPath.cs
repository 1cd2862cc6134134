using System.Linq;

/// <summary>
/// Wraps an array of hexes; Empty gives a path of length zero.
/// </summary>
public sealed class HexPath
{
    public readonly Hex [] Hexes;

    public HexPath (Hex [] hexes)
    {
        Hexes = hexes;
    }

    public static HexPath Empty ()
    {
        return new HexPath (new Hex [0]);
    }

    /// <summary>
    /// Enumerable.Last throws on an empty path.
    /// </summary>
    public Hex LastHex ()
    {
        return Hexes.Last ();
    }
}
