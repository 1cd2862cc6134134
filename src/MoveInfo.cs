/*
 * Records what a candidate move would lead to: the destination hex, the move points left, the unit
 * already there, any target, the attacks possible from there, and cost and risk scores. Occupant
 * and Target start as None and PossibleAttacks starts empty, so a new instance has no null fields
 * to guard against.
 */
using System.Collections.Generic;

//============================================================================================================
//	Represents additional info about a prospective movement path.
//============================================================================================================
public sealed class MoveInfo
{
	public List<PossibleAttack> PossibleAttacks = new List<PossibleAttack>();
	public Hex Destination;
	public int MovePoints;
	public Maybe<Unit> Occupant = MaybeHelper.None;
	public Maybe<Unit> Target = MaybeHelper.None;
	public bool IsMarked;
	public float Cost;
	public float Risk;

	/// <summary>
	/// One shared instance with mutable fields, so a change made through Empty is seen by every
	/// user of Empty.
	/// </summary>
	public static MoveInfo Empty = new MoveInfo();

	/// <summary>
	/// False at zero or any negative value.
	/// </summary>
	public bool HasMovesLeft() => MovePoints > 0;

	public override string ToString() => string.Format(ResourceStrings.DecodeString(604510755), Destination);
}
