/// <summary>
/// Unit type and hex that never change after construction. Clone returns an equal, separate
/// instance.
/// </summary>
public sealed class UnitCell : Cloneable<UnitCell>
{
  public readonly UnitType UnitKind;
  public readonly Hex Cell;

  public UnitCell(UnitType type, Hex hex)
  {
    this.UnitKind = type;
    this.Cell = hex;
  }

  public UnitCell Clone() => new UnitCell(this.UnitKind, this.Cell);
}
