/// <summary>
/// The scoring message shown after the last card played.
/// </summary>
public enum Outcome
{
    None = 0,
    Nobs = 1,
    Fifteen = 2,
    ThirtyOne = 3,
}
