/// <summary>
/// Records a drag's source item, target item and vector offset.
/// </summary>
public sealed class SolitaireDrag
{
    public SolitaireItem Source;
    public SolitaireItem Target;
    public Vector2 Offset;
}
