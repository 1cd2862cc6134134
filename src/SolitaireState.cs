/*
 * Sets up one solitaire deal and answers questions about its state. The constructor creates four
 * foundations, a stock, a waste and a reserve, then builds 52 cards. It shuffles them with a
 * generator seeded from `seed` and links them into a single chain hanging off the stock.
 * `ComputeTotal` sums the visible counts on the waste chain, and `CanPlay` uses that sum to cap
 * any play at 31. `Step` is compared against a fixed count to decide completion.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class SolitaireState
{
    public SolitaireItem[] Foundations;
    public SolitaireItem Stock;
    public SolitaireItem Waste;
    public SolitaireItem Reserve;
    public Phase Phase;
    public float Delay;
    public int Step;
    public int Seed;
    public int Level;
    public Outcome Outcome;

    public HashSet<SolitaireAnimation> Animations = new HashSet<SolitaireAnimation>();

    public Maybe<float> Deadline = (Maybe<float>)MaybeHelper.None;
    public Maybe<int> PendingSource = (Maybe<int>)MaybeHelper.None;
    public Maybe<int> PendingTarget = (Maybe<int>)MaybeHelper.None;

	public SolitaireState (int seed, float timeLimit)
	{
		Seed = seed;
		Delay = timeLimit;
		Foundations = new SolitaireItem[4];
		for (var i = 0; i != Foundations.Length; ++i)
			Foundations [i] = new SolitaireItem () { Kind = ItemKind.Foundation };
		Stock = new SolitaireItem () { Kind = ItemKind.Stock };
		Waste = new SolitaireItem () { Kind = ItemKind.Waste };
		Reserve = new SolitaireItem () { Kind = ItemKind.Reserve };
		var list = new List<SolitaireItem> ();
		for (var i = 1; i <= 13; ++i)
			for (var n = 0; n != 4; ++n)
				list.Add (new SolitaireItem () {
					Kind = ItemKind.Card,
					Quantity = i,
					Image = (ItemImage)n,
					Angle = GameEnvironment.CurrentSession.NextFloatRange (-0.02f, 0.02f),
					Opacity = GameEnvironment.CurrentSession.NextFloatRange (-10f, 10f)
				});

		// The shuffle generator gets `seed + 1`, so seed 5 seeds it with 6; the same seed always
		// yields the same order.
		Utility.Shuffle (new Xorshift128Plus ((ulong)(seed + 1)), list);
		for (var i = 0; i != list.Count; ++i)
			list [i].SetPrevious ((Maybe<SolitaireItem>)(i == 0 ? Stock : list [i - 1]));

		Phase = Phase.Start;
	}

	public bool IsComplete ()
	{
		// 13 * 4 + 4 + 1 is 57, which is the 52 cards plus 4 plus 1 more step.
		return Step >= 13 * 4 + 4 + 1;
	}

	public int ComputeTotal (bool includeAnimations)
	{
		var val = Waste.EnumerateChain ().Sum (p => p.GetVisibleCount ());
		if (includeAnimations)
			foreach (var animation in Animations) {
				// An in-flight animation counts toward the total only when the chain it is heading
				// to starts at the waste. Its source's visible count is added before it lands.
				if (animation.To.FindFirst ().Kind == ItemKind.Waste)
					val += animation.From.GetVisibleCount ();
			}
		return val;
	}

	public bool CanPlay (SolitaireItem card)
	{
		if (card.Kind != ItemKind.Card)
			return false;
		if (card.GetNext ().HasValue ())
			return false;
		// Only a card with no next link can be played, and only if the total stays at or under 31.
		// With 25 on the waste, a 6 is allowed (31) but a 7 is refused (32).
		if (ComputeTotal (true) + card.GetVisibleCount () > 31)
			return false;
		return true;
	}

	public void ClearPending ()
	{
		PendingSource = (Maybe<int>)MaybeHelper.None;
		PendingTarget = (Maybe<int>)MaybeHelper.None;
		Outcome = Outcome.None;
	}
}
