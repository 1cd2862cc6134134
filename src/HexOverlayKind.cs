/// <summary>
/// The role a hex plays in the action or attack previews of the mission screen. A hex keeps the
/// highest kind recorded for it, so the order of the values is their priority; a hex without an
/// entry counts as None.
/// </summary>
public enum HexOverlayKind
{
    None = 0,
    FriendlyAttacker = 1,
    EnemyAttacker = 2,
    FriendlyTarget = 3,
    EnemyTarget = 4,
    AbilitySource = 5,
    OutOfRangeTarget = 6,
    InvalidTarget = 7,
    ValidTarget = 8,
    SupportSource = 9,
    InvalidSupportTarget = 10,
    ValidSupportTarget = 11,
}
