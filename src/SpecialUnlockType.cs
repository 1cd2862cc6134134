/// <summary>
/// The extra a campaign mission unlocks.
/// </summary>
public enum SpecialUnlockType
{
    None = 0,
    Documents = 1,
    Solitaire = 2,
    Puzzle = 3,
    EnemyFaction = 4,
}
