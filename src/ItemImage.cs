/// <summary>
/// A card's suit. The number picks the block of 13 faces in the card sheet.
/// </summary>
public enum ItemImage
{
    Spades = 0,
    Hearts = 1,
    Diamonds = 2,
    Clubs = 3,
}
