/*
 * Models a positioned item that sits in a doubly linked chain. SetPrevious and SetNext keep both
 * directions of each link in step. FindFirst, FindLast and EnumerateChain walk that chain from any
 * member.
 */
using System;
using System.Collections.Generic;

public sealed class SolitaireItem
{
	public ItemKind Kind;
	public Vector2 Position;

	public ItemImage Image;

	public int Quantity;

	public int Index;

	public float Angle;

	public float Opacity;

	public float Spacing;

	private Maybe<SolitaireItem> previous;
	private Maybe<SolitaireItem> next;

	public Bounds2 Bounds()
	{
		// The size comes from the first sprite entry whatever the Kind, so every item shares one
		// footprint.
		return Bounds2.WithSize(Position, GameAccessors.GetSpriteSheets().Solitaire.cbz[0].Size);
	}

	public int GetVisibleCount()
	{
		// Only Kind 0 counts, capped at ten; for example, a Quantity of 25 gives 10.
		if (Kind == 0)
			return Math.Min(10, Quantity);
		return 0;
	}

	public Maybe<SolitaireItem> GetPrevious()
	{
		return previous;
	}

	public void SetPrevious(Maybe<SolitaireItem> item)
	{
		// Clears the old neighbour's forward link first, so it no longer points back here.
		if (previous.HasValue())
			previous.GetValue().next = MaybeHelper.None;
		previous = item;
		if (previous.HasValue())
			previous.GetValue().next = this;
	}

	public Maybe<SolitaireItem> GetNext()
	{
		return next;
	}

	public void SetNext(Maybe<SolitaireItem> item)
	{
		if (next.HasValue())
			next.GetValue().previous = MaybeHelper.None;
		next = item;
		if (next.HasValue())
			next.GetValue().previous = this;
	}

	public SolitaireItem FindLast()
	{
		var item = this;
		for (; item.GetNext().HasValue(); item = item.GetNext().GetValue())
			{}
		return item;
	}

	public SolitaireItem FindFirst()
	{
		var item = this;
		for (; item.GetPrevious().HasValue(); item = item.GetPrevious().GetValue())
			{}
		return item;
	}

	public IEnumerable<SolitaireItem> EnumerateChain()
	{
		var item = this;
		while (true)
		{
			// Items of any other Kind are skipped, but the walk still passes through them.
			if (item.Kind == 0)
				yield return item;
			if (!item.GetNext().HasValue())
				yield break;
			item = item.GetNext().GetValue();
		}
	}
}
