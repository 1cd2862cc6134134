/// <summary>
/// Reason given when the game is asked to end; None is a normal quit.
/// </summary>
public enum ExceptionCode
{
    None = 0
}
