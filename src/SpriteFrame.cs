#nullable disable
public sealed class SpriteFrame
{
  public readonly Texture Atlas;
  public readonly Vector2 CellSize;
  public readonly Vector2 Start;
  public readonly Vector2 Spacing;
  public readonly Vector2 Stride;

  public SpriteFrame(Texture a, Vector2 b, Vector2 c, Vector2 d)
  {
    this.Atlas = a;
    this.CellSize = b;
    this.Start = c;
    this.Spacing = d;
    // The step from one cell to the next, for example CellSize (174,196) with Spacing (4,4) gives
    // (178,200).
    this.Stride = b + d;
  }

  public SpriteFrame(Texture a, int b, int c, int d, int e, int f, int g)
    : this(a, new Vector2(b, c), new Vector2(d, e), new Vector2(f, g))
  {
  }

  /// <summary>
  /// The position is Start + a × Stride component-wise, so a = (0,0) gives Start itself.
  /// </summary>
  public SpriteInfo MakeSprite(Vector2 a) => new SpriteInfo(this.Atlas, this.Start + a * this.Stride, this.CellSize, Vector2.Zero);

  public SpriteInfo Get(int a, int b) => this.MakeSprite(new Vector2(a, b));
}
