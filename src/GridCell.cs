/*
 * Immutable column and row pair, set only through the constructor.
 */
#nullable enable
public struct GridCell
{
  public readonly int Column;
  public readonly int Row;

  public GridCell(int a, int b)
  {
    this.Column = a;
    this.Row = b;
  }
}
