/// <summary>
/// A rotation in the plane, counted in quarter turns.
/// </summary>
public struct Rotation2
{
    private readonly float turns;

    public float GetNumberOfTurns() => turns;
}
