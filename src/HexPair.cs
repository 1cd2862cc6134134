using System;

/// <summary>
/// An ordered pair of hexes, used as a key; (a, b) and (b, a) are different keys.
/// </summary>
public struct HexPair : IEquatable<HexPair>
{
    private readonly Hex first;
    private readonly Hex second;

    public HexPair(Hex first, Hex second)
    {
        this.first = first;
        this.second = second;
    }

    public bool Equals(HexPair other)
    {
        return this.first == other.first && this.second == other.second;
    }

    public override bool Equals(object obj)
    {
        return obj is HexPair && this.Equals((HexPair)obj);
    }

    public override int GetHashCode()
    {
        return this.first.GetHashCode() * 31 + this.second.GetHashCode();
    }
}
