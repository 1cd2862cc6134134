/// <summary>
/// Kinds of puzzle event, paired with a puzzle id in PuzzleUnlockKey.
/// </summary>
public enum RadioPuzzleUnlockEventType
{
    Visible = 0,
    Unlocked = 1,
    Solved = 2,
}
