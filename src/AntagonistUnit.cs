/// <summary>
/// Pairs a UnitType with a hidden flag; the implicit conversion from UnitType gives a visible
/// entry.
/// </summary>
public sealed class AntagonistUnit
{
	public static implicit operator AntagonistUnit(UnitType unitType)
	{
		return new AntagonistUnit
		{
			Unit = unitType,
			IsHidden = false
		};
	}

	public UnitType Unit;

	public bool IsHidden;
}
