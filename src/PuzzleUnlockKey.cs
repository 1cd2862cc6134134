/// <summary>
/// A key pairing a puzzle with an unlock event type; two instances holding the same pair are equal
/// and hash alike.
/// </summary>
public sealed class PuzzleUnlockKey{
    public readonly PuzzleID Puzzle;
    public readonly RadioPuzzleUnlockEventType EventType;
    public PuzzleUnlockKey(PuzzleID puzzle, RadioPuzzleUnlockEventType eventType){
                Puzzle = puzzle;
                EventType = eventType;
        }
    public override bool Equals(object obj){
        PuzzleUnlockKey other = obj as PuzzleUnlockKey;
        return other != null && other.Puzzle == Puzzle && other.EventType == EventType;
    }
    public override int GetHashCode(){
        // The hash is order-sensitive, so swapping which field is which changes the result.
        return (391 + Puzzle.GetHashCode()) * 23 + EventType.GetHashCode();
    }
}
