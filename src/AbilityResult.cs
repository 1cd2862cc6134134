/// <summary>
/// What the player did with an ability card this frame.
/// </summary>
public enum AbilityResult
{
    None = 0,
    Hovered = 1,

    Activated = 2,
    Clicked = Activated,

    /// <summary>
    /// A channeled ability held with the mouse.
    /// </summary>
    HeldByMouse = 3,
    Held = HeldByMouse,

    /// <summary>
    /// A channeled ability held with its hotkey; this hold completes sooner.
    /// </summary>
    HeldByKey = 4,
    HeldFast = HeldByKey,
}
