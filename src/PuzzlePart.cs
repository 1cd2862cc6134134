/// <summary>
/// Holds the state of one puzzle piece: id, image, optional image, lock, placement, visibility and
/// enabled flags, linked piece, offset, size, cells, slot and a signal handler that returns none by
/// default.
/// </summary>
public sealed class PuzzlePart
{
	public PuzzlePartID Id;
	public Texture Image;
	public Maybe<Texture> OptionalImage;
	public bool IsLocked;
	public bool IsPlaced;
	public Maybe<PuzzlePartID> LinkedId = MaybeHelper.None;
	public Vector2 Offset = Vector2.Zero;

	public bool IsVisible = true;

	public Index2 Size = new Index2(1, 1);

	public SignalFunction SignalHandler = (definition, signals, tick) => MaybeHelper.None;

	public Index2[] Cells = new Index2[0];

	public Maybe<int> SlotIndex = MaybeHelper.None;
	public bool IsEnabled = true;
}
