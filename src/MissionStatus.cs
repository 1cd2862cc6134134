/// <summary>
/// Stored as its number in the progress file, and compared by order: a better result is a larger
/// value. A mission that has not been completed is Locked for the campaign list, which is the same
/// as having no status.
/// </summary>
public enum MissionStatus
{
    None = 0,
    Locked = None,
    Completed = 1,
    Perfect = 2,
    Perfected = Perfect,
}
