using System;

/// <summary>
/// Bit flags: X flips left-right, Y flips up-down.
/// </summary>
[Flags]
public enum Mirror
{
    None = 0,
    X = 1,
    Horizontal = X,
    // Mirrored about the vertical axis, which is a left-right flip like X.
    Vertical = X,
    Y = 2,
}
