/// <summary>
/// Where a mission sits in the campaign: one-based chapter (hlr) and mission (hls) numbers, both 0
/// when no chapter lists it. The other names read the same two numbers.
/// </summary>
public sealed class MapEntry
{
    public int hlr;
    public int hls;

    public int Faction => this.hlr;

    public int Format => this.hls;

    public int PrimaryName => this.hlr;

    public int SecondaryName => this.hls;
}
