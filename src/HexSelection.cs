/// <summary>
/// Pairs one hex cell with a flag saying whether it is selected.
/// </summary>
public sealed class HexSelection
{
	public Hex Cell;

    public bool IsSelected;
}
