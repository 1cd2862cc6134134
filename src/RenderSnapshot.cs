/// <summary>
/// Mutable record of how one item is drawn: sorting layer and sub-layer, position and offset,
/// mirroring, textures, scale, hexes and visibility. ToString formats all nine fields through a
/// decoded pattern.
/// </summary>
public sealed class RenderSnapshot
{
  public SortingLayer Layer;
  public Vector2 Position;
  public SortingSubLayer SubLayer;
  public Vector2 Offset;
  public Mirror Flip;
  public Texture[] Textures;
  public float Scale;
  public Hex[] Cells;
  public bool IsVisible;

  public RenderSnapshot() { }

  /// <summary>
  /// Sets every field. The arrays are stored by reference, so the caller and the snapshot share
  /// them.
  /// </summary>
  public RenderSnapshot(SortingLayer layer, Vector2 position, SortingSubLayer subLayer, Vector2 offset, Mirror flip, Texture[] textures, float scale, Hex[] cells, bool isVisible)
  {
    Layer = layer;
    Position = position;
    SubLayer = subLayer;
    Offset = offset;
    Flip = flip;
    Textures = textures;
    Scale = scale;
    Cells = cells;
    IsVisible = isVisible;
  }

  private string Describe() => string.Format(ResourceStrings.DecodeString(604551241), new object[] { Layer, Position, SubLayer, Offset, Flip, Textures, Scale, Cells, IsVisible });

  public override string ToString() => Describe();
}
