using System;

/// <summary>
/// Flags for the overlays queued under a unit. Team, Muted and Preview are the combinations the
/// panels use: a panel places the bar itself, so each includes JustText.
/// </summary>
[Flags]
public enum ColorMode
{
    /// <summary>
    /// The unit is treated as grounded.
    /// </summary>
    PreventStrike = 1,
    /// <summary>
    /// No height offset: the bar goes at the given position.
    /// </summary>
    JustText = 2,
    /// <summary>
    /// The height offset eases between the low and high heights by the given progress.
    /// </summary>
    Width50 = 4,
    /// <summary>
    /// No spotter or squad icon.
    /// </summary>
    JustSpotter = 8,
    /// <summary>
    /// White bar and icons, whoever owns the unit.
    /// </summary>
    ShowPreviousHp = 16,
    Team = JustText,
    Muted = JustText | JustSpotter,
    Preview = JustText | ShowPreviousHp
}
