/// <summary>
/// Key compared by unlock type alone, so two instances with the same type are equal and hash alike.
/// </summary>
public sealed class SpecialUnlockKey : EntityBase
{
	public readonly SpecialUnlockType UnlockType;

	public SpecialUnlockKey(SpecialUnlockType unlockType)
	{
		this.UnlockType = unlockType;
	}

	public override bool Equals(object obj)
	{
		SpecialUnlockKey other = obj as SpecialUnlockKey;
		return other != null && other.UnlockType == this.UnlockType;
	}

	public override int GetHashCode()
	{
		return this.UnlockType.GetHashCode();
	}
}
