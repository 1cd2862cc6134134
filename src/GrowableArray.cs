/*
 * An append-only list over a backing array of at least 16 slots that doubles when full; Clear only
 * resets the count.
 */
using System;

public sealed class GrowableArray<T0> where T0 : new()
{
	public GrowableArray(int capacity)
	{
		this.items = new T0[Math.Max(16, capacity)];
		this.SetCount(0);
	}

	public int Count()
	{
		return this.count;
	}

	private void SetCount(int value)
	{
		this.count = value;
	}

	/// <summary>
	/// Returns the live array, which can be longer than Count and is replaced on each resize.
	/// </summary>
	public T0[] GetBuffer()
	{
		return this.items;
	}

	public void Add(T0 item)
	{
		if (this.Count() >= this.items.Length)
		{
			Array.Resize<T0>(ref this.items, 2 * this.items.Length);
		}
		this.items[this.Count()] = item;
		this.SetCount(this.Count() + 1);
	}

	public void Clear()
	{
		this.SetCount(0);
	}

	private T0[] items;

	private int count;
}
