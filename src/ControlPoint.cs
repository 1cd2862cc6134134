/// <summary>
/// A capturable hex and the team holding it, if any.
/// </summary>
public sealed class ControlPoint : Cloneable<ControlPoint>
{
    public readonly Hex Hex;
    public Maybe<Team> Owner;

    public ControlPoint(Hex hex, Maybe<Team> owner)
    {
        Hex = hex;
        Owner = owner;
    }

    public Hex Location => Hex;

    public Hex Position => Hex;

    public Maybe<Team> currentTeam => Owner;

    public ControlPoint Clone()
    {
        return new ControlPoint(Hex, Owner);
    }
}
