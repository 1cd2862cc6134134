/// <summary>
/// Holds one deck unit type; a quantity of zero is stored as no quantity, and any other value as
/// that number.
/// </summary>
public sealed class DeckItem
{
    public UnitType Unit;
    public Maybe<int> Quantity;
    public bool IsPinned;
    
    public DeckItem(UnitType unitType, int quantity = 0, bool pinned = false) { Unit = unitType; Quantity = quantity == 0 ? (Maybe<int>)MaybeHelper.None : MaybeHelper.Some(quantity); IsPinned = pinned; }
}
