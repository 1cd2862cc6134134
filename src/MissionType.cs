/// <summary>
/// How a mission is laid out. The same value answers two questions: which side each team deploys
/// on (Offensive, Defensive, Survival) and which way the board faces (Campaign, Mirrored, Flipped,
/// Skirmish), so the facing names share the values of the layouts they belong to.
/// </summary>
public enum MissionType
{
    /// <summary>
    /// Blue deploys on the left and Orange on the right.
    /// </summary>
    Offensive = 0,
    Campaign = Offensive,

    /// <summary>
    /// The mirror of Offensive: Blue deploys on the right.
    /// </summary>
    Defensive = 1,
    Mirrored = Defensive,
    Flipped = Defensive,

    /// <summary>
    /// Both teams deploy on the left; the board faces as in Offensive.
    /// </summary>
    Survival = 2,
    Skirmish = Survival,
}
