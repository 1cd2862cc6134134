/// <summary>
/// Where a mission sits in the campaign: one-based chapter (ChapterNumber) and mission
/// (MissionNumber) numbers, both 0 when no chapter lists it. The other names read the same two
/// numbers.
/// </summary>
public sealed class MapEntry
{
    public int ChapterNumber;
    public int MissionNumber;

    public int Faction => this.ChapterNumber;

    public int Format => this.MissionNumber;

    public int PrimaryName => this.ChapterNumber;

    public int SecondaryName => this.MissionNumber;
}
