/// <summary>
/// Whether a unit on a hex has reached a place that takes it off the map, and whether that place
/// is the mission objective's.
/// </summary>
public sealed class TargetCheck
{
    public bool Reached;
    public bool IsObjective;
}
