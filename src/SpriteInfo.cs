/// <summary>
/// Marks one sprite's region on a texture by Position, Size and Origin; ToString prints all four
/// fields on one line.
/// </summary>
public sealed class SpriteInfo {
    public Texture Sprite;
    public Vector2 Position;
    public Vector2 Size;
    public Vector2 Origin;

    public SpriteInfo()
    {
    }

    public SpriteInfo(Texture sprite, Vector2 position, Vector2 size, Vector2 origin)
    {
        this.Sprite = sprite;
        this.Position = position;
        this.Size = size;
        this.Origin = origin;
    }

    private string Describe()
    {
        // A null Sprite formats as empty text.
        return string.Format("{0}:({1})-({2})-({3})", this.Sprite, this.Position, this.Size, this.Origin);
    }

    public override string ToString()
    {
        return this.Describe();
    }
}
