using System;

/// <summary>
/// The modifier keys held with a key press.
/// </summary>
[Flags]
public enum InputSource
{
    None = 0,
    Shift = 1,
    Control = 2,
    Alt = 4,
    ControlShift = Control | Shift,
    ShiftControl = Shift | Control
}
