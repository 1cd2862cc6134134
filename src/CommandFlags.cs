using System;

/// <summary>
/// Checks a validated command may skip. An applied command takes no flags (Default).
/// </summary>
[Flags]
public enum CommandFlags
{
    None = 0,
    Default = None,

    /// <summary>
    /// The command is checked as if its owner were on turn and its unit ready.
    /// </summary>
    IgnoreTurnOwner = 1,
    IgnoreTurn = IgnoreTurnOwner,
    Counterattack = IgnoreTurnOwner,

    /// <summary>
    /// Only the rules that do not depend on the target hex are checked.
    /// </summary>
    SkipTargetChecks = 2,
    IgnoreTarget = SkipTargetChecks,
    Simulate = SkipTargetChecks,
    IssueFromUi = SkipTargetChecks,

    /// <summary>
    /// A melee ability may split an unarmored squad.
    /// </summary>
    AllowSquadSplit = 4,
    IgnoreActivation = AllowSquadSplit,

    /// <summary>
    /// Ranged and free abilities skip their preparation checks.
    /// </summary>
    IgnorePreparation = 8,
}
