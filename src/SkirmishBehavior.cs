/// <summary>
/// Saved as its number with the skirmish settings and sent as one byte in skirmish messages. The
/// option lists show the values in this order.
/// </summary>
public enum SkirmishBehavior
{
    Aggressive = 0,
    Defensive = 1,
}
