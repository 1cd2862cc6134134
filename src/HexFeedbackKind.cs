/// <summary>
/// The label shown on a hex while a move is previewed. The lower-case names are the ones the label
/// drawing uses for the same values.
/// </summary>
public enum HexFeedbackKind
{
    /// <summary>
    /// The hovered hex holds a unit the moving unit can merge with.
    /// </summary>
    HoveredJoin = 0,

    /// <summary>
    /// The hovered hex holds a unit the moving unit can neither merge with nor transform into.
    /// </summary>
    HoveredCapture = 1,

    /// <summary>
    /// A control point the move would capture.
    /// </summary>
    ProjectedAttack = 2,

    /// <summary>
    /// The hovered hex holds a unit the moving unit can transform into.
    /// </summary>
    HoveredAttack = 3,

    move = HoveredJoin,
    attack = HoveredCapture,
    beacon = ProjectedAttack,
    scout = HoveredAttack,
}
