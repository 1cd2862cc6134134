/// <summary>
/// How water edges are drawn. The default (0) draws the shore texture round the water.
/// </summary>
public enum ShoreStyle
{
    Shaded = 1
}
