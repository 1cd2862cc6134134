/// <summary>
/// What a solitaire item is. Cards are 0; the other kinds head the chains cards hang from. The
/// waste is the slot cards are played into, and the reserve is the deck they are cleared to.
/// </summary>
public enum ItemKind
{
    Card = 0,
    Foundation = 1,
    Stock = 2,
    Waste = 3,
    Slot = Waste,
    Reserve = 4,
    Deck = Reserve,
}
