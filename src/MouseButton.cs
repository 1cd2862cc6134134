/// <summary>
/// Numbered as SDL numbers its mouse buttons, so an SDL button index casts to this directly.
/// </summary>
public enum MouseButton
{
    Left = 1,
    Right = 3
}
