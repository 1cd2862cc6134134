/// <summary>
/// The tool selected in the map editor, in the order of its tool buttons.
/// </summary>
public enum EditTool
{
    TrueView,
    Bounds,
    Terrain,
    Flags,
    Units,
    Decorations,
}
