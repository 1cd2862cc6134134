/// <summary>
/// Describes a move from one item to another, with an offset and a duration.
/// </summary>
public sealed class SolitaireAnimation
{
	public SolitaireItem From;
	public Vector2 Offset;
	public SolitaireItem To;
	public float Duration;
}
