/// <summary>
/// Builds draw requests through static factories, since the constructor is private. Each factory
/// sets the Kind and one of the three sources. Range requests span every frame from offset zero,
/// while Reference and Texture requests leave Offset and Count at zero. The With methods change
/// this same instance and return it, so calls can be chained.
/// </summary>
public sealed class DrawRequest
{
    public RequestKind Kind;
    public Maybe<AnimatedSprite> LayerSource;
    public Maybe<FlashExportFile> TileSource;
    public Maybe<Texture> TextureSource;
    public int Offset;
    public int Count;
    public Maybe<int> Index = MaybeHelper.None;
    public Vector2 Origin = Vector2.Zero;

    private DrawRequest ()
    {
    }

    public static DrawRequest ForLayer (AnimatedSprite sprite)
    {
        // Count is the sprite's frame count, so twelve frames gives the range from offset 0 with
        // count 12.
        return new DrawRequest { Kind = RequestKind.Range, LayerSource = sprite, Offset = 0, Count = sprite.Frames.Length };
    }

    public static DrawRequest ForTiles (FlashExportFile file)
    {
        return new DrawRequest { Kind = RequestKind.Range, TileSource = file, Offset = 0, Count = file.Frames.Length };
    }

    public static DrawRequest ForLayerReference (AnimatedSprite sprite)
    {
        return new DrawRequest { Kind = RequestKind.Reference, LayerSource = sprite };
    }

    public static DrawRequest ForTileReference (FlashExportFile file)
    {
        return new DrawRequest { Kind = RequestKind.Reference, TileSource = file };
    }

    public static DrawRequest ForTexture (Texture texture)
    {
        return new DrawRequest { Kind = RequestKind.Texture, TextureSource = texture };
    }

    /// <summary>
    /// Overwrites both values on this shared instance rather than on a copy.
    /// </summary>
    public DrawRequest WithRange (int offset, int count)
    {
        Offset = offset;
        Count = count;

        return this;
    }

    public DrawRequest WithIndex (int index)
    {
        Index = index;

        return this;
    }

    public DrawRequest WithOrigin (Vector2 origin)
    {
        Origin = origin;

        return this;
    }
}
