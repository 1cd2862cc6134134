/// <summary>
/// How a unit card or unit panel is shown. None is dimmed and takes no input, Dragging is shown
/// normally and reacts to the cursor, and Origin is the pressed or selected look.
/// </summary>
public enum AbilityState
{
    None = 0,
    Disabled = None,
    Unavailable = None,

    Dragging = 1,
    Enabled = Dragging,
    Available = Dragging,
    Visible = Dragging,
    Preview = Dragging,
    Ready = Dragging,
    Active = Dragging,

    Origin = 2,
    Pressed = Origin,
    Selected = Origin,
}
