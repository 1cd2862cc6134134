/// <summary>
/// Whose health bar is drawn, which picks the bar textures.
/// </summary>
public enum RenderLayer
{
    Default = 0,
    Player = 1,
    Enemy = 2,
    Foreground = 3,
    Overlay = 4
}
