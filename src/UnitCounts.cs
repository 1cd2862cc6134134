/*
 * One Amount, also read as Credits and Supply, plus a count per unit type that DeployedCounts
 * exposes as the same dictionary.
 */
using System.Collections.Generic;

public sealed class UnitCounts : Cloneable<UnitCounts>
{
    public int Amount;
    public Dictionary<UnitType, int> Counts = new Dictionary<UnitType, int>();

    public int Credits => Amount;
    public int Supply => Amount;
    public Dictionary<UnitType, int> DeployedCounts => Counts;

    public UnitCounts() { }

    public UnitCounts Clone()
    {
        UnitCounts copy = new UnitCounts();
        copy.Amount = Amount;
        // A new dictionary, so the copy's counts change independently.
        copy.Counts = new Dictionary<UnitType, int>(Counts);
        return copy;
    }
}
