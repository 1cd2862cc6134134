/*
 * A pseudo-random generator with 128 bits of state in two ulongs, advanced by the xorshift128+
 * step and offered through integer, float, chance and pick helpers, several of which are plain
 * aliases. Seeding derives both words from a non-zero seed with Utility.Scramble. GetState and the
 * two-word constructor let a sequence be saved and resumed, and Clone copies the state, so both
 * instances produce the same values from then on.
 */
using System;
using System.Collections.Generic;

public sealed class Xorshift128Plus
{
	public Xorshift128Plus(ulong seed)
	{
		this.Seed(seed);
	}

	public Xorshift128Plus(ulong state0, ulong state1)
	{
		this.state0 = state0;
		this.state1 = state1;
	}

	public void Seed(ulong seed)
	{
		if (seed == 0UL)
		{
			throw new Exception(ResourceStrings.DecodeString(604507639));
		}
		this.state0 = Utility.Scramble(seed);
		this.state1 = Utility.Scramble(this.state0);
	}

	public ulong NextRaw()
	{
		ulong s1 = this.state0;
		ulong s0 = this.state1;
		this.state0 = s0;
		// Shifts of 23, 17 and 26 mix the old first word with the second; the output is the sum of
		// the two new words.
		s1 ^= s1 << 23;
		s1 ^= s1 >> 17;
		s1 ^= s0;
		s1 ^= s0 >> 26;
		this.state1 = s1;
		return this.state0 + this.state1;
	}

	public ulong NextSeed() => this.NextRaw();

	public int NextInt(int min, int max)
	{
		if (min >= max)
		{
			throw new GameException(ResourceStrings.DecodeString(604507614));
		}
		// The result lies in [min, max); NextInt(3, 7) returns 3 + raw mod 4.
		return min + (int)(this.NextRaw() % (ulong)((long)(max - min)));
	}

	public int GetInt(int min, int max) => this.NextInt(min, max);

	public unsafe double GetDouble()
	{
		// Keeps the low 52 mantissa bits and sets the exponent of 1.0, giving a double in [1, 2);
		// subtracting 1 yields [0, 1).
		ulong bits = (this.NextRaw() & 4503599627370495UL) | 4607182418800017408UL;
		return *(double*)(&bits) - 1.0;
	}

	public float NextFloatRange(float min, float max)
	{
		return min + (max - min) * (float)this.GetDouble();
	}

	public float NextFloat(float min, float max) => this.NextFloatRange(min, max);
	public float Linear(float min, float max) => this.NextFloatRange(min, max);

	public bool NextChance(float probability)
	{
		// Probability 0 is never true and 1 or more is always true, since GetDouble stays below 1.
		return this.GetDouble() < (double)probability;
	}

	public bool GetBool(float probability) => this.NextChance(probability);
	public bool RollChance(float probability) => this.NextChance(probability);

	public T PickRandom<T>(IList<T> items)
	{
		if (items.Count == 0)
		{
			throw new GameException(ResourceStrings.DecodeString(604507455));
		}
		return items[this.NextInt(0, items.Count)];
	}

	public T PickOne<T>(IList<T> items) => this.PickRandom(items);
	public T GetElement<T>(IList<T> items) => this.PickRandom(items);

	public Xorshift128Plus Clone()
	{
		// Seed 1 only satisfies the constructor; both state words are overwritten.
		return new Xorshift128Plus(1UL)
		{
			state0 = this.state0,
			state1 = this.state1
		};
	}

	public void GetState(out ulong state0, out ulong state1)
	{
		state0 = this.state0;
		state1 = this.state1;
	}

	private ulong state0;

	private ulong state1;
}
