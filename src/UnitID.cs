/*
 * Wraps an int as a unit identifier whose equality and hash use Number alone.
 */
using System;
using System.Diagnostics;

[DebuggerDisplay("UnitID {Number}")]
public struct UnitID : IEquatable<UnitID>
{
    public readonly int Number;

    /// <summary>
    /// Invalid is zero, so default(UnitID) also equals Invalid.
    /// </summary>
    public static readonly UnitID Invalid = new UnitID(0);

    public UnitID (int n)
    {
        this.Number = n;
    }

    public override int GetHashCode ()
    {
        return this.Number.GetHashCode ();
    }

    public override bool Equals (object obj)
    {
        // Null or any object that is not a UnitID becomes null here and compares unequal.
        UnitID? other = obj as UnitID?;

        if (other is null)
        {
            return false;
        }

        return this.Equals (other.Value);
    }

    public bool Equals (UnitID other)
    {
        return this.Number == other.Number;
    }

    public static bool operator == (UnitID a, UnitID b)
    {
        return a.Equals (b);
    }

    public static bool operator != (UnitID a, UnitID b)
    {
        return !a.Equals (b);
    }
}
