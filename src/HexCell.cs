/// <summary>
/// One entry of a movement search: the cost to reach a hex (fnq) and the hex it was reached from
/// (fnr, also named Location). A start hex points to itself.
/// </summary>
public sealed class HexCell
{
    public Version fnq;
    public Hex fnr;

    public Hex Location
    {
        get { return this.fnr; }
        set { this.fnr = value; }
    }
}
