using System;

/// <summary>
/// A whole number of sixth turns, kept between 0 and 5.
/// </summary>
public struct HexRotation
{
    public readonly int Value;

    public HexRotation(int steps)
    {
        this.Value = (steps % 6 + 6) % 6;
    }

    /// <summary>
    /// The rotation nearest to the angle, in radians; any number of whole turns is dropped.
    /// </summary>
    public static HexRotation Rounded(float radians)
    {
        return new HexRotation((int)Math.Round(radians / (Math.PI / 3.0)));
    }

    public float ToRadians()
    {
        return (float)(this.Value * Math.PI / 3.0);
    }
}
