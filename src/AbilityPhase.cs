/// <summary>
/// The phase of an ability: None (0), or Early, Middle and Late, numbered 1 to 3.
/// </summary>
public enum AbilityPhase
{
    None = 0,
    Early = 1,
    Middle = 2,
    Late = 3,
}
