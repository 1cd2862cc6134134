//============================================================================================================
//	Represents all of the possible attacks that can be done, given a movement and an attack.
//============================================================================================================
public sealed class PossibleAttack:System.IEquatable<PossibleAttack>
{
	public Unit Attacker;
	public Hex AttackerPosition;
	public UnitAbility Ability;
	public Unit Defender;
	public Hex DefenderPosition;
	public Outcome2 Modifier;
	public float Damage;

	public PossibleAttack() { }

	public PossibleAttack(Unit attacker, Hex attackerPosition, UnitAbility ability, Unit defender, Hex defenderPosition, Outcome2 modifier, float damage) { Attacker = attacker; AttackerPosition = attackerPosition; Ability = ability; Defender = defender; DefenderPosition = defenderPosition; Modifier = modifier; Damage = damage; }

	private string ComposeString() => string.Format(ResourceStrings.DecodeString(604511958), new object[] { Attacker, AttackerPosition, Ability, Defender, DefenderPosition, Modifier, Damage });

	public override string ToString() => ComposeString();

	public override int GetHashCode()
	{
		// Combines the fields as hash = hash * 23 + field hash, starting from 17. Int overflow
		// wraps in the default unchecked context.
		const int hashingBase = 17;
		const int hashingMultiplier = 23;

		int hash = hashingBase;
		hash = (hash * hashingMultiplier) + (Attacker.GetHashCode());
		hash = (hash * hashingMultiplier) + (AttackerPosition.GetHashCode());
		hash = (hash * hashingMultiplier) + (Ability.GetHashCode());
		hash = (hash * hashingMultiplier) + (Defender.GetHashCode());
		hash = (hash * hashingMultiplier) + (DefenderPosition.GetHashCode());
		hash = (hash * hashingMultiplier) + (Modifier.GetHashCode());
		hash = (hash * hashingMultiplier) + (Damage.GetHashCode());
		return hash;
	}

	/// <summary>
	/// Any object that is not a PossibleAttack, null included, is unequal.
	/// </summary>
	public override bool Equals(object a) => a is PossibleAttack b ? Equals(b) : false;
	/// <summary>
	/// Attacker, Defender and both positions are compared with their != operators. Ability and
	/// Modifier must be the same object, and Damage must match exactly, so an attack with NaN
	/// damage never equals itself.
	/// </summary>
	public bool Equals(PossibleAttack a)
	=> a is null                                                     ? false
	 : Attacker                                != a.Attacker         ? false 
	 : AttackerPosition                        != a.AttackerPosition ? false 
	 : !ReferenceEquals(Ability, a.Ability)                          ? false 
	 : Defender                                != a.Defender         ? false 
	 : DefenderPosition                        != a.DefenderPosition ? false 
	 : !ReferenceEquals(Modifier, a.Modifier)                        ? false 
	 : Damage                                  != a.Damage           ? false 
	                                                                 : true;
	
	/// <summary>
	/// Both operators call Equals on the left operand when it is not null.
	/// </summary>
	public static bool operator ==(PossibleAttack a, PossibleAttack b) => a is null ? b is null : a.Equals(b);
	/// <summary>
	/// Mirrors ==: two nulls compare equal, and a null against an instance compares unequal.
	/// </summary>
	public static bool operator !=(PossibleAttack a, PossibleAttack b) => a is null ? !(b is null) : !a.Equals(b);
}
