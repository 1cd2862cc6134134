using System;
using System.Collections.Generic;

/// <summary>
/// A hex in axial coordinates. The third cube coordinate is -Q - R.
/// </summary>
public struct Hex : IEquatable<Hex>
{
    public readonly int Q;
    public readonly int R;

    public static readonly Hex Zero = new Hex(0, 0);

    /// <summary>
    /// The six neighbour offsets, each a sixth of a turn after the one before, so
    /// AdjacentOffsets[i] equals new Hex(1, 0).Rotated(new HexRotation(i)).
    /// </summary>
    public static readonly Hex[] AdjacentOffsets = new Hex[]
    {
        new Hex(1, 0),
        new Hex(0, 1),
        new Hex(-1, 1),
        new Hex(-1, 0),
        new Hex(0, -1),
        new Hex(1, -1)
    };

    public Hex(int q, int r)
    {
        this.Q = q;
        this.R = r;
    }

    public IEnumerable<Hex> Neighbors
    {
        get
        {
            foreach (Hex offset in Hex.AdjacentOffsets)
            {
                yield return this + offset;
            }
        }
    }

    public static int Distance(Hex a, Hex b)
    {
        int dq = a.Q - b.Q;
        int dr = a.R - b.R;
        return (Math.Abs(dq) + Math.Abs(dr) + Math.Abs(dq + dr)) / 2;
    }

    /// <summary>
    /// Distance to the closest of the given hexes. An empty set counts as unreachable.
    /// </summary>
    public static int MinimumDistance(Hex a, IEnumerable<Hex> hexes)
    {
        int best = UnitPathing.Unreachable;
        foreach (Hex hex in hexes)
        {
            best = Math.Min(best, Hex.Distance(a, hex));
        }
        return best;
    }

    /// <summary>
    /// The hexes at exactly the given distance, walking round the ring. Radius 0 gives the center
    /// alone and a negative radius gives nothing.
    /// </summary>
    public static IEnumerable<Hex> EnumerateRing(Hex center, int radius)
    {
        if (radius < 0)
        {
            yield break;
        }
        if (radius == 0)
        {
            yield return center;
            yield break;
        }
        Hex start = Hex.AdjacentOffsets[4];
        Hex hex = new Hex(center.Q + start.Q * radius, center.R + start.R * radius);
        for (int side = 0; side < 6; side++)
        {
            for (int step = 0; step < radius; step++)
            {
                yield return hex;
                hex += Hex.AdjacentOffsets[side];
            }
        }
    }

    /// <summary>
    /// The center, then each ring outward up to the radius inclusive.
    /// </summary>
    public static IEnumerable<Hex> EnumerateSpiral(Hex center, int radius)
    {
        for (int ring = 0; ring <= radius; ring++)
        {
            foreach (Hex hex in Hex.EnumerateRing(center, ring))
            {
                yield return hex;
            }
        }
    }

    /// <summary>
    /// Each step maps (q, r) to (-r, q + r).
    /// </summary>
    public Hex Rotated(HexRotation rotation)
    {
        Hex hex = this;
        for (int i = 0; i < rotation.Value; i++)
        {
            hex = new Hex(-hex.R, hex.Q + hex.R);
        }
        return hex;
    }

    /// <summary>
    /// Turns this hex about the pivot.
    /// </summary>
    public Hex RotatedAround(Hex pivot, HexRotation rotation)
    {
        return pivot + (this - pivot).Rotated(rotation);
    }

    public static Hex operator +(Hex a, Hex b)
    {
        return new Hex(a.Q + b.Q, a.R + b.R);
    }

    public static Hex operator -(Hex a, Hex b)
    {
        return new Hex(a.Q - b.Q, a.R - b.R);
    }

    public static Hex operator -(Hex a)
    {
        return new Hex(-a.Q, -a.R);
    }

    public static bool operator ==(Hex a, Hex b)
    {
        return a.Q == b.Q && a.R == b.R;
    }

    public static bool operator !=(Hex a, Hex b)
    {
        return !(a == b);
    }

    public bool Equals(Hex other)
    {
        return this == other;
    }

    public override bool Equals(object obj)
    {
        return obj is Hex && this == (Hex)obj;
    }

    public override int GetHashCode()
    {
        return (this.Q * 397) ^ this.R;
    }

    public override string ToString()
    {
        return "(" + this.Q + ", " + this.R + ")";
    }
}
