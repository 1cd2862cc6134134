/// <summary>
/// Mutable field bag: target image, cell, bounds, two positions, animation speed.
/// </summary>
public sealed class InputState
{
  public PixelImage Target;
  public Index2 Cell;
  public Range2 Bounds;
  public Vector2 CollisionCenter;
  public Vector2 DrawingOrigin;
  public int AnimationSpeed;

  public InputState()
  {
  }
}
