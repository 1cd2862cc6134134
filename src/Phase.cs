/// <summary>
/// A solitaire round starts by dealing, is played, then finishes.
/// </summary>
public enum Phase
{
    Dealing = 0,
    Start = Dealing,
    Playing = 1,
    Finished = 2,
}
