/// <summary>
/// Saved as its number with the skirmish settings. The option lists show the values in this order.
/// </summary>
public enum SkirmishOpponent
{
    Computer = 0,
    Human = 1,
}
