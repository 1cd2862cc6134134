/// <summary>
/// One entry of a movement search: the cost to reach a hex (Cost) and the hex it was reached from
/// (Previous, also named Location). A start hex points to itself.
/// </summary>
public sealed class HexCell
{
    public Version Cost;
    public Hex Previous;

    public Hex Location
    {
        get { return this.Previous; }
        set { this.Previous = value; }
    }
}
