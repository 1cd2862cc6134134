/*
 * A closed result of one of three kinds, Never, Damage or Special, where only Damage carries data:
 * an amount and a modifier. Instances come only from the three static factories, since the
 * constructor is private. Callers test the kind with the Is methods or extract the payload with
 * the Get methods, which throw GameException on a kind mismatch. IfNever, IfDamage, IfSpecial,
 * Visit and Map instead call only the delegate that matches the kind.
 */
using System;

public sealed partial class Outcome2
{
	public static Outcome2 CreateNever()
	{
		return new Outcome2(Outcome2.OutcomeKind.Never);
	}

	public static Outcome2 CreateDamage(int damageAmount, int damageModifier)
	{
		return new Outcome2(Outcome2.OutcomeKind.Damage)
		{
			amount = damageAmount,
			modifier = damageModifier
		};
	}

	public static Outcome2 CreateSpecial()
	{
		return new Outcome2(Outcome2.OutcomeKind.Special);
	}

	private Outcome2(Outcome2.OutcomeKind kind)
	{
		this.kind = kind;
	}

	public bool IsNever()
	{
		return this.kind == Outcome2.OutcomeKind.Never;
	}

	public bool IsDamage()
	{
		return this.kind == Outcome2.OutcomeKind.Damage;
	}

	public bool IsSpecial()
	{
		return this.kind == Outcome2.OutcomeKind.Special;
	}

	public Outcome2.NeverData GetNever()
	{
		if (this.kind != Outcome2.OutcomeKind.Never)
		{
			throw new GameException(ResourceStrings.DecodeString(604557396));
		}
		// The payload is empty, so a default value is returned.
		return default(Outcome2.NeverData);
	}

	public Outcome2.DamageData GetDamage()
	{
		if (this.kind != Outcome2.OutcomeKind.Damage)
		{
			throw new GameException(ResourceStrings.DecodeString(604557396));
		}
		return new Outcome2.DamageData(this.amount, this.modifier);
	}

	public Outcome2.SpecialData GetSpecial()
	{
		if (this.kind != Outcome2.OutcomeKind.Special)
		{
			throw new GameException(ResourceStrings.DecodeString(604557396));
		}
		return default(Outcome2.SpecialData);
	}

	public void IfNever(Action<Outcome2.NeverData> action)
	{
		if (this.kind == Outcome2.OutcomeKind.Never)
		{
			action(default(Outcome2.NeverData));
		}
	}

	public void IfDamage(Action<Outcome2.DamageData> action)
	{
		if (this.kind == Outcome2.OutcomeKind.Damage)
		{
			action(new Outcome2.DamageData(this.amount, this.modifier));
		}
	}

	public void IfSpecial(Action<Outcome2.SpecialData> action)
	{
		if (this.kind == Outcome2.OutcomeKind.Special)
		{
			action(default(Outcome2.SpecialData));
		}
	}

	public void Visit(Action<Outcome2.NeverData> onNever, Action<Outcome2.DamageData> onDamage, Action<Outcome2.SpecialData> onSpecial)
	{
		switch (this.kind)
		{
		case Outcome2.OutcomeKind.Never:
			onNever(this.GetNever());
			break;
		case Outcome2.OutcomeKind.Damage:
			onDamage(this.GetDamage());
			break;
		case Outcome2.OutcomeKind.Special:
			onSpecial(this.GetSpecial());
			break;
		}
	}

	public T Map<T>(Func<Outcome2.NeverData, T> onNever, Func<Outcome2.DamageData, T> onDamage, Func<Outcome2.SpecialData, T> onSpecial)
	{
		switch (this.kind)
		{
		case Outcome2.OutcomeKind.Never:
			return onNever(this.GetNever());
		case Outcome2.OutcomeKind.Damage:
			return onDamage(this.GetDamage());
		case Outcome2.OutcomeKind.Special:
			return onSpecial(this.GetSpecial());
		// Not reached for the three defined kinds; it falls back to onNever, and GetNever throws
		// for any other kind.
		default:
			return onNever(this.GetNever());
		}
	}

	private string Describe()
	{
		switch (this.kind)
		{
		case Outcome2.OutcomeKind.Never:
			return string.Format(ResourceStrings.DecodeString(604557751), this.kind);
		case Outcome2.OutcomeKind.Damage:
			return string.Format(ResourceStrings.DecodeString(604557724), this.kind, this.amount, this.modifier);
		case Outcome2.OutcomeKind.Special:
			// Never and Special share one format string that shows only the kind.
			return string.Format(ResourceStrings.DecodeString(604557751), this.kind);
		default:
			throw new GameException(ResourceStrings.DecodeString(604557803));
		}
	}

	public override string ToString()
	{
		return this.Describe();
	}

	public override bool Equals(object other)
	{
		// Every call to Equals throws, including calls made by collections.
		throw new InvalidOperationException();
	}

	private readonly Outcome2.OutcomeKind kind;

	/// <summary>
	/// amount and modifier are set only by CreateDamage and stay 0 for the other kinds.
	/// </summary>
	private int amount;

	private int modifier;

	private enum OutcomeKind
	{
		Never,
		Damage,
		Special
	}

	/// <summary>
	/// The empty payload of a Never outcome.
	/// </summary>
	public struct NeverData
	{
	}

	/// <summary>
	/// The empty payload of a Special outcome.
	/// </summary>
	public struct SpecialData
	{
	}

	public struct DamageData
	{
		public DamageData(int amount, int modifier)
		{
			this.Amount = amount;
			this.Modifier = modifier;
		}

		public readonly int Amount;

		public readonly int Modifier;
	}
}
