/// <summary>
/// Named campaign entry with its formation, kind and slot assignments.
/// </summary>
public sealed class CampaignEntry
{
	public string Name;
	public Formation Details;
	public MissionRules Kind;
	public SlotAssignment[] Parts;

	public CampaignEntry() {}

	public CampaignEntry(string name, Formation details, MissionRules kind, SlotAssignment[] parts)
	{
		Name = name;
		Details = details;
		Kind = kind;
		Parts = parts;
	}

    string ToStringImp()
    {
        return string.Format(ResourceStrings.DecodeString(604523830), Name, Details, Kind, Parts);
    }

    public override string ToString()
    {
        return ToStringImp();
    }
}
