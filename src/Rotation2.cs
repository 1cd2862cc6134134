using System;

/// <summary>
/// A rotation in the plane, in radians.
/// </summary>
public struct Rotation2
{
    private readonly float radians;

    public Rotation2(float radians)
    {
        this.radians = radians;
    }

    /// <summary>
    /// The rotation as a count of quarter turns, rounded to the nearest.
    /// </summary>
    public float GetNumberOfTurns() => (float)Math.Round(radians / (Math.PI / 2));
}
