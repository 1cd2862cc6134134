using System.Collections.Generic;

/// <summary>
/// A set of hexes that can be listed and tested.
/// </summary>
public interface BoundsShape : IEnumerable<Hex>
{
    bool Contains(Hex hex);
}
