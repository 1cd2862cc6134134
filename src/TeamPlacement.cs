/// <summary>
/// Records which team holds a hex cell, with an equality check against a given team.
/// </summary>
public sealed class TeamPlacement {
    public Team Owner;
    public Hex Cell;

    public bool BelongsTo(Team team)
    {
        return Owner == team;
    }
}
