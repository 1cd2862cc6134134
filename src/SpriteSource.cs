/// <summary>
/// Receives the sprites that overlay and health bar code queues, either to draw them at once or
/// to collect them for sorting.
/// </summary>
public delegate void SpriteSource(SortableSprite sprite);
