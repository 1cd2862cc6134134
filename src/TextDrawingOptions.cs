/// <summary>
/// Everything SpriteBatch.DrawText needs for one piece of text. The With and Aligned methods
/// return a changed copy and leave this instance as it is, so one set of options can serve as
/// the base for several draws. Start from SpriteBatch.CreateTextOptions or CreateTextOptionsAt,
/// which fill in the defaults.
/// </summary>
public sealed class TextDrawingOptions
{
    public string Text;
    public Vector2 Position;
    public FontBounds Font;
    public Color Color;
    public TextAlignment Alignment;
    /// <summary>
    /// Line advance as a multiple of the font's ascent.
    /// </summary>
    public float LineSpacing;
    /// <summary>
    /// Line advance factor for an empty line.
    /// </summary>
    public float DoubleNewlineSpacing;
    public float WrapWidth;
    /// <summary>
    /// float.MaxValue means no truncation.
    /// </summary>
    public float TruncateWidth;
    /// <summary>
    /// The shadow's vertical offset; 0 draws no shadow.
    /// </summary>
    public int ShadowOffset;
    public Color ShadowColor;
    /// <summary>
    /// How many characters get drawn, for text that types itself out.
    /// </summary>
    public int RenderCharCount;
    /// <summary>
    /// Applied to every glyph around the text's position.
    /// </summary>
    public Matrix4? Transform;
    public float AdditionalCharacterSpacing;
    public bool ApplyAdditionalCharacterSpacingToWhitespace;
    /// <summary>
    /// The colour of the parts marked for the alternate colour.
    /// </summary>
    public Color AlternateColor;
    /// <summary>
    /// Shifts every line after the first.
    /// </summary>
    public float HangingIndent;
    public bool EnableMeasuring;
    public bool EnableDrawing;

    private TextDrawingOptions Copy()
    {
        return (TextDrawingOptions)MemberwiseClone();
    }

    public TextDrawingOptions WithText(string text)
    {
        TextDrawingOptions copy = Copy();
        copy.Text = text;
        return copy;
    }

    public TextDrawingOptions WithPosition(Vector2 position)
    {
        TextDrawingOptions copy = Copy();
        copy.Position = position;
        return copy;
    }

    public TextDrawingOptions WithFont(FontBounds font)
    {
        TextDrawingOptions copy = Copy();
        copy.Font = font;
        return copy;
    }

    public TextDrawingOptions WithColor(Color color)
    {
        TextDrawingOptions copy = Copy();
        copy.Color = color;
        return copy;
    }

    public TextDrawingOptions WithAlignment(TextAlignment alignment)
    {
        TextDrawingOptions copy = Copy();
        copy.Alignment = alignment;
        return copy;
    }

    public TextDrawingOptions AlignedCenter()
    {
        return WithAlignment(TextAlignment.Center);
    }

    public TextDrawingOptions AlignedRight()
    {
        return WithAlignment(TextAlignment.Right);
    }

    /// <summary>
    /// Moves the position so that the measured text is centred vertically on where the position
    /// was.
    /// </summary>
    public TextDrawingOptions AlignedCenterVertically()
    {
        Bounds2 bounds = Measure();
        return WithPosition(new Vector2(Position.X, Position.Y + (Position.Y - bounds.Center.Y)));
    }

    public TextDrawingOptions WithLineSpacing(float lineSpacing)
    {
        TextDrawingOptions copy = Copy();
        copy.LineSpacing = lineSpacing;
        return copy;
    }

    public TextDrawingOptions WithDoubleNewlineSpacing(float doubleNewlineSpacing)
    {
        TextDrawingOptions copy = Copy();
        copy.DoubleNewlineSpacing = doubleNewlineSpacing;
        return copy;
    }

    public TextDrawingOptions WithWrapWidth(float wrapWidth)
    {
        TextDrawingOptions copy = Copy();
        copy.WrapWidth = wrapWidth;
        return copy;
    }

    public TextDrawingOptions WithTruncateWidth(float truncateWidth)
    {
        TextDrawingOptions copy = Copy();
        copy.TruncateWidth = truncateWidth;
        return copy;
    }

    public TextDrawingOptions WithRenderCharCount(int renderCharCount)
    {
        TextDrawingOptions copy = Copy();
        copy.RenderCharCount = renderCharCount;
        return copy;
    }

    public TextDrawingOptions WithTransform(Matrix4 transform)
    {
        TextDrawingOptions copy = Copy();
        copy.Transform = transform;
        return copy;
    }

    public TextDrawingOptions WithAdditionalCharacterSpacing(float spacing, bool applyToWhitespace)
    {
        TextDrawingOptions copy = Copy();
        copy.AdditionalCharacterSpacing = spacing;
        copy.ApplyAdditionalCharacterSpacingToWhitespace = applyToWhitespace;
        return copy;
    }

    public void Draw()
    {
        SpriteBatch.DrawText(this);
    }

    /// <summary>
    /// The bounds the text would cover, without drawing it.
    /// </summary>
    public Bounds2 Measure()
    {
        TextDrawingOptions copy = Copy();
        copy.EnableMeasuring = true;
        copy.EnableDrawing = false;
        return SpriteBatch.DrawText(copy);
    }

    public Bounds2 DrawAndMeasure()
    {
        TextDrawingOptions copy = Copy();
        copy.EnableMeasuring = true;
        copy.EnableDrawing = true;
        return SpriteBatch.DrawText(copy);
    }
}
