/*
 * Keeps a one-to-one mapping in two dictionaries, one per direction, which Add keeps as mirror
 * images of each other. Lookups in either direction return a Maybe instead of throwing, and
 * enumeration yields the left-to-right pairs.
 */
using System.Collections;
using System.Collections.Generic;

public sealed class BiMap<TLeft, TRight> : IEnumerable<KeyValuePair<TLeft, TRight>>, IEnumerable
{
	private Dictionary<TLeft, TRight> leftToRight = new Dictionary<TLeft, TRight>();

	private Dictionary<TRight, TLeft> rightToLeft = new Dictionary<TRight, TLeft>();

	/// <summary>
	/// Adding (a, y) when a→x and b→y already exist drops both old pairs and leaves only a↔y, so
	/// neither side keeps a stale partner.
	/// </summary>
	public void Add(TLeft left, TRight right)
	{
		TRight oldRight;
		if (this.leftToRight.TryGetValue(left, out oldRight))
		{
			this.rightToLeft.Remove(oldRight);
		}
		TLeft oldLeft;
		if (this.rightToLeft.TryGetValue(right, out oldLeft))
		{
			this.leftToRight.Remove(oldLeft);
		}
		this.leftToRight[left] = right;
		this.rightToLeft[right] = left;
	}

	public Maybe<TRight> GetByLeft(TLeft left)
	{
		return MaybeExtensions.GetMaybe<TLeft, TRight>(this.leftToRight, left);
	}

	public Maybe<TLeft> GetByRight(TRight right)
	{
		return MaybeExtensions.GetMaybe<TRight, TLeft>(this.rightToLeft, right);
	}

	public IEnumerator<KeyValuePair<TLeft, TRight>> GetEnumerator()
	{
		return this.leftToRight.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.leftToRight.GetEnumerator();
	}
}
