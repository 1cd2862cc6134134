/// <summary>
/// The background tier of a mission, stored as its number in skirmish settings. Every value has a
/// background: the skirmish's Veteran is the Expert tier.
/// </summary>
public enum Difficulty
{
    Easy = 0,
    Normal = 1,
    Hard = 2,
    Expert = 3,
    Veteran = Expert,
}
