#nullable disable
public sealed class SpriteFrame
{
  public readonly Texture Atlas;
  public readonly Vector2 TopLeft;
  public readonly Vector2 Anchor;
  public readonly Vector2 Size;
  public readonly Vector2 BottomRight;

  public SpriteFrame(Texture a, Vector2 b, Vector2 c, Vector2 d)
  {
    this.Atlas = a;
    this.TopLeft = b;
    this.Anchor = c;
    this.Size = d;
    // Derived corner, for example TopLeft (10,20) with Size (32,16) gives (42,36).
    this.BottomRight = b + d;
  }

  public SpriteFrame(Texture a, int b, int c, int d, int e, int f, int g)
    : this(a, new Vector2((float) b, (float) c), new Vector2((float) d, (float) e), new Vector2((float) f, (float) g))
  {
  }

  /// <summary>
  /// The position is Anchor + a × BottomRight component-wise, so a = (0,0) gives Anchor itself.
  /// </summary>
  public SpriteInfo MakeSprite(Vector2 a) => new SpriteInfo(this.Atlas, this.Anchor + a * this.BottomRight, this.TopLeft, Vector2.Zero);

  public SpriteInfo Get(int a, int b) => this.MakeSprite(new Vector2((float) a, (float) b));
}
