/*
 * Holds exactly one of four player selections: nothing, a hex, a deploy button with a unit type,
 * delay and auto flag, or a carried unit. The kind is fixed at construction by one of the static
 * factories, and only that kind's fields are filled. Callers read the value either by testing the
 * kind and calling the matching As method, which throws GameException on a mismatch, or through
 * the If and Match methods. Those call a handler only for the current kind and pass it a small
 * struct copy of the data.
 */
using System;

public sealed partial class PlayerSelection
{
	private enum SelectionKind
	{
		None,
		Hex,
		DeployButton,
		CarriedUnit,
	}

	/// <summary>
	/// Set only by the private constructor, so a value never changes kind after a factory creates
	/// it.
	/// </summary>
	private readonly SelectionKind          kind;
	private Hex                    hex;

	private UnitType               unitType;
	private float                  deployDelay;
	private bool                   autoDeploy;

	private Unit                   carriedUnit;

	private PlayerSelection(SelectionKind selectionKind)
	{
		this.kind = selectionKind;
	}


	/// <summary>
	/// Each factory sets its kind and only that kind's fields, leaving the others at their
	/// defaults.
	/// </summary>
	public static PlayerSelection Empty()
	{
		return new PlayerSelection(SelectionKind.None);
	}

	public static PlayerSelection ForHex(Hex tile)
	{
		var ret    = new PlayerSelection(SelectionKind.Hex);
		ret.hex = tile;
		return ret;
	}

	public static PlayerSelection ForDeployButton(UnitType type, float delay, bool auto)
	{
		var ret     = new PlayerSelection(SelectionKind.DeployButton);
		ret.unitType = type;
		ret.deployDelay       = delay;
		ret.autoDeploy = auto;
		return ret;
	}

	public static PlayerSelection ForCarriedUnit(Unit unit)
	{
		var ret     = new PlayerSelection(SelectionKind.CarriedUnit);
		ret.carriedUnit = unit;
		return ret;
	}


	public bool IsNone()
	{
		return kind == SelectionKind.None;
	}

	public bool IsHex()
	{
		return kind == SelectionKind.Hex;
	}

	public bool IsDeployButton()
	{
		return kind == SelectionKind.DeployButton;
	}

	public bool IsCarriedUnit()
	{
		return kind == SelectionKind.CarriedUnit;
	}

	/// <summary>
	/// Returns a default EmptySelection only for the None kind. Every As method throws the same
	/// GameException when it is called on another kind.
	/// </summary>
	public EmptySelection AsNone()
	{
		if(kind != SelectionKind.None)
			throw new GameException(ResourceStrings.DecodeString(604557396));

		return default(EmptySelection);
	}

	public HexSelection AsHex()
	{
		if(kind != SelectionKind.Hex)
			throw new GameException(ResourceStrings.DecodeString(604557396));

		return new HexSelection(hex);
	}

	public DeploySelection AsDeployButton()
	{
		if(kind != SelectionKind.DeployButton)
			throw new GameException(ResourceStrings.DecodeString(604557396));

		return new DeploySelection(unitType, deployDelay, autoDeploy);
	}

	public CarriedSelection AsCarriedUnit()
	{
		if(kind != SelectionKind.CarriedUnit)
			throw new GameException(ResourceStrings.DecodeString(604557396));

		return new CarriedSelection(carriedUnit);
	}



	public void IfNone(System.Action<EmptySelection> action)
	{
		if(kind == SelectionKind.None)
			action(AsNone());
	}

	public void IfHex(System.Action<HexSelection> action)
	{
		if(kind == SelectionKind.Hex)
			action(AsHex());
	}

	public void IfDeployButton(System.Action<DeploySelection> action)
	{
		if(kind == SelectionKind.DeployButton)
			action(AsDeployButton());
	}

	public void IfCarriedUnit(System.Action<CarriedSelection> action)
	{
		if(kind == SelectionKind.CarriedUnit)
			action(AsCarriedUnit());
	}

	/// <summary>
	/// Only the handler for the current kind is invoked, so the other handlers are never called or
	/// checked for null.
	/// </summary>
	public void MatchVoid(System.Action<EmptySelection> onNone, System.Action<HexSelection> onHex, System.Action<DeploySelection> onDeploy, System.Action<CarriedSelection> onCarried)
	{
		switch(kind)
		{
			case SelectionKind.None:
				onNone(AsNone());
				break;

			case SelectionKind.Hex:
				onHex(AsHex());
				break;

			case SelectionKind.DeployButton:
				onDeploy(AsDeployButton());
				break;

			case SelectionKind.CarriedUnit:
				onCarried(AsCarriedUnit());
				break;
		}
	}

	/// <summary>
	/// Returns whatever the handler for the current kind returns.
	/// </summary>
	public T MatchResult<T>(Func<EmptySelection, T> onNone, Func<HexSelection, T> onHex, Func<DeploySelection, T> onDeploy, Func<CarriedSelection, T> onCarried)
	{
		switch(kind)
		{
			case SelectionKind.None:
				return onNone(AsNone());

			case SelectionKind.Hex:
				return onHex(AsHex());

			case SelectionKind.DeployButton:
				return onDeploy(AsDeployButton());

			case SelectionKind.CarriedUnit:
				return onCarried(AsCarriedUnit());
		}

		return onNone(AsNone());
	}

	/// <summary>
	/// Formats the kind together with that kind's fields through a per-kind format string; ToString
	/// returns this text.
	/// </summary>
	private string Describe()
	{
		switch(kind)
		{
			case SelectionKind.None:
				return string.Format(ResourceStrings.DecodeString(605415649), kind);

			case SelectionKind.Hex:
				return string.Format(ResourceStrings.DecodeString(605415627), kind, hex);

			case SelectionKind.DeployButton:
				return string.Format(ResourceStrings.DecodeString(605415453), kind, unitType, deployDelay, autoDeploy);

			case SelectionKind.CarriedUnit:
				return string.Format(ResourceStrings.DecodeString(605415511), kind, carriedUnit);
		}

		throw new GameException(ResourceStrings.DecodeString(604557803));
	}

	public override string ToString()
	{
		return Describe();
	}

	/// <summary>
	/// Every call throws, including calls that collections such as List.Contains or IndexOf make,
	/// so these values cannot be looked up by equality.
	/// </summary>
	public override bool Equals(object obj)
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// The None kind carries no data.
	/// </summary>
	public struct EmptySelection
	{
	}

	/// <summary>
	/// Read-only copy of a deploy button selection's unit type, delay and auto flag.
	/// </summary>
	public struct DeploySelection
	{
		public DeploySelection(UnitType type, float deployDelay, bool autoDeploy)
		{
			this.Type = type;
			this.DeployDelay = deployDelay;
			this.AutoDeploy = autoDeploy;
		}

		public readonly UnitType Type;
		public readonly float             DeployDelay;
		public readonly bool              AutoDeploy;
	}

	/// <summary>
	/// Read-only copy of the carried unit.
	/// </summary>
	public struct CarriedSelection
	{
		public CarriedSelection(Unit carried)
		{
			this.Carried = carried;
		}

		public readonly Unit Carried;
	}

	/// <summary>
	/// Read-only copy of the selected hex.
	/// </summary>
	public struct HexSelection
	{
		public  readonly Hex Tile;

		public HexSelection(Hex tile)
		{
			this.Tile = tile;
		}
	}
}
