/// <summary>
/// Saved as its number with the skirmish settings and sent as one byte in skirmish messages. The
/// option lists show the values in this order.
/// </summary>
public enum SkirmishTimelineType
{
    Balanced = 0,
    Escalating = 1,
    Concentrated = 2,
    Delayed = 3,
}
