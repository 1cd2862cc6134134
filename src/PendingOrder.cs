/// <summary>
/// Mutable holder for an order's target unit, position and dragging flag.
/// </summary>
public sealed class PendingOrder
{
	public Unit  Target;
	public Vector2 Position;
	public bool IsDragging;
}
