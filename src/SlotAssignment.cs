/// <summary>
/// Holds a ProductionKey target with group and slot numbers; ToString formats all three through a
/// format string decoded from ResourceStrings.
/// </summary>
public sealed class SlotAssignment
{
    public ProductionKey Target;
    public int Group;
    public int Slot;

    public SlotAssignment()
    {
    }

    public SlotAssignment(ProductionKey target, int group, int slot)
    {
        Target = target;
        Group = group;
        Slot = slot;
    }

    private string Describe()
    {
        return string.Format(ResourceStrings.DecodeString(604523881), Target, Group, Slot);
    }

    public override string ToString()
    {
        return Describe();
    }
}
