/// <summary>
/// The face of a font: each FontBounds holds one glyph atlas per style.
/// </summary>
public enum FontStyle
{
    Regular = 0,
    Bold = 1,
    Italic = 2
}
