/// <summary>
/// One keyframe of a unit sequence. The parameterless constructor leaves Alpha, Rotation and
/// VerticalOffset at zero.
/// </summary>
public sealed class UnitSequenceFrame
{
    public Vector2 Position;
    public Mirror Flip;
    public Maybe<Texture> Sprite;
    public Maybe<Texture> Overlay;
    public float Alpha;
    public Maybe<Texture> Shadow;
    public Maybe<Texture> Highlight;
    public Vector2 Offset;
    public float Rotation;
    public float VerticalOffset;

    public UnitSequenceFrame()
    {
    }

    /// <summary>
    /// Assigns every argument to the field of the same name, with no checks.
    /// </summary>
    public UnitSequenceFrame(Vector2 Position, Mirror Flip, Maybe<Texture> Sprite, Maybe<Texture> Overlay, float Alpha, Maybe<Texture> Shadow, Maybe<Texture> Highlight, Vector2 Offset, float Rotation, float VerticalOffset)
    {
        this.Position = Position;
        this.Flip = Flip;
        this.Sprite = Sprite;
        this.Overlay = Overlay;
        this.Alpha = Alpha;
        this.Shadow = Shadow;
        this.Highlight = Highlight;
        this.Offset = Offset;
        this.Rotation = Rotation;
        this.VerticalOffset = VerticalOffset;
    }

    /// <summary>
    /// The printed labels differ from the field names. In order they show Position, Flip, Sprite,
    /// Overlay, Alpha, Shadow, Highlight, Offset, Rotation and VerticalOffset, so "Opacity" in a
    /// log is VerticalOffset and "TopDepth" is Alpha.
    /// </summary>
    string ToStringProperty() { return $"{{ Offset = {Position}, Direction = {Flip}, Top = {Sprite}, Bottom = {Overlay}, TopDepth = {Alpha}, Tint = {Shadow}, Gun = {Highlight}, GunOffset = {Offset}, GunDepth = {Rotation}, Opacity = {VerticalOffset} }}"; }

    public override string ToString()
    {
        return ToStringProperty();
    }
}
