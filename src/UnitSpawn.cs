/// <summary>
/// Mutable pairing of a unit ID with a 2D position.
/// </summary>
public sealed class UnitSpawn
{
  public UnitID UnitId;
  public Vector2 Position;

  public UnitSpawn()
  {
  }
}
