/// <summary>
/// Holds an attack's two hexes, their icons, a chance, and flank and surprise flags, set all at
/// once by the full constructor or field by field after the empty one.
/// </summary>
public sealed class AttackPreview
{
	public AttackPreview()
	{
	}

	public AttackPreview(Hex attacker, Hex target, Texture attackerIcon, Texture targetIcon, float chance, bool isFlanked, bool isSurprise)
	{
		this.Attacker = attacker;
		this.Target = target;
		this.AttackerIcon = attackerIcon;
		this.TargetIcon = targetIcon;
		this.Chance = chance;
		this.IsFlanked = isFlanked;
		this.IsSurprise = isSurprise;
	}

	/// <summary>
	/// Formats all seven fields, in declaration order, through one decoded format string.
	/// </summary>
	private string Describe()
	{
		return string.Format(ResourceStrings.DecodeString(604557614), new object[]
		{
			this.Attacker,
			this.Target,
			this.AttackerIcon,
			this.TargetIcon,
			this.Chance,
			this.IsFlanked,
			this.IsSurprise
		});
	}

	public override string ToString()
	{
		return this.Describe();
	}

	public Hex Attacker;

	public Hex Target;

	public Texture AttackerIcon;

	public Texture TargetIcon;

	public float Chance;

	public bool IsFlanked;

	public bool IsSurprise;
}
