using System;

/// <summary>
/// Expected damage one unit can deal to a hex: from where it stands (attacker) and after a move
/// (defender).
/// </summary>
public sealed class DamageInfo
{
    public static readonly DamageInfo empty = new DamageInfo(0f, 0f);

    public readonly float expectedAttackerDamage;
    public readonly float expectedDefenderDamage;

    public DamageInfo(float expectedAttackerDamage, float expectedDefenderDamage)
    {
        this.expectedAttackerDamage = expectedAttackerDamage;
        this.expectedDefenderDamage = expectedDefenderDamage;
    }

    /// <summary>
    /// The larger of the two, so a unit that could fire either way counts once.
    /// </summary>
    public float AttackScoreByAttackerObjective()
    {
        return Math.Max(expectedAttackerDamage, expectedDefenderDamage);
    }
}
