/// <summary>
/// Holds a position, a sprite and a sorting layer, defaulting to VerticalElement.
/// </summary>
public sealed class Tree
{
    public Vector2 Position;

    public SpriteInfo Element;

    public SortingLayer Layer = 
        SortingLayer.VerticalElement;

    public Tree()
    {
    }
}
