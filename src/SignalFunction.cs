/// <summary>
/// Computes what a puzzle part sends from output row outputIndex, given the puzzle and the signals
/// arriving at each of its input rows. None means the row sends nothing.
/// </summary>
public delegate Maybe<PuzzleSignal> SignalFunction(PuzzleDefinition puzzle, Maybe<PuzzleSignal>[] inputs, int outputIndex);
