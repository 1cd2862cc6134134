/// <summary>
/// The number is the slot in PuzzleCatalog.Puzzles (below 256), the key of the saved layout and
/// best score, and the seed of the puzzle's hint. None (0) is never a registered puzzle.
/// </summary>
public enum PuzzleID
{
    None = 0,
    T1_New = 1,
    T2 = 2,
    T3 = 3,
    T4 = 4,
    P1 = 5,
    P2 = 6,
    P3 = 7,
    P4 = 8,
    P5 = 9,
    P6 = 10,
    P7 = 11,
    P8 = 12,
    P9 = 13,
    P10 = 14,
    P11 = 15,
    P12 = 16,
}
