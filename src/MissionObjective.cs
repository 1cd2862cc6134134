/*
 * Represents one mission objective as a single class that can hold any of five kinds, with a
 * private kind tag choosing which fields matter. Each Create factory sets the tag and only the
 * fields of its own kind. Is methods test the tag, and As methods return that kind's read-only
 * payload struct or throw GameException on a mismatch. When, Dispatch and Evaluate branch on the
 * tag and hand the payload to caller-supplied delegates. ToString formats the active kind's
 * fields, and Equals(object) always throws.
 */
using System;

public sealed partial class MissionObjective
{
	public struct ControlPointsData
	{
		public readonly bool Captured;
		public readonly bool Contested;

		public ControlPointsData(bool captured, bool contested)
		{
			this.Captured = captured;
			this.Contested = contested;
		}
	}

	public struct DestroySpecificEnemiesData
	{
		public readonly UnitType[] Types;
		public DestroySpecificEnemiesData(UnitType[] types)
		{
			this.Types = types;
		}
	}

	public struct DeliverUnitsData
	{
		public readonly UnitType Type;
		public readonly int Count;
		public DeliverUnitsData(UnitType type, int count)
		{
			this.Type = type;
			this.Count = count;
		}
	}

	/// <summary>
	/// The empty payload of a DestroyEnemyBunker objective.
	/// </summary>
	public struct TurnObjective
	{
	}

	public struct CompleteTutorialFields
	{
		public readonly Func<MissionScreen, Session, Maybe<Team>> Check;
		public CompleteTutorialFields(Func<MissionScreen, Session, Maybe<Team>> check)
		{
			this.Check = check;
		}
	}

	/// <summary>
	/// This enum is private, so callers see the kind only through the Is, As, When, Dispatch and
	/// Evaluate members.
	/// </summary>
	private enum ObjectiveKind
	{
		ControlPoints = 0,
		DestroySpecificEnemies = 1,
		DeliverUnits = 2,
		CompleteTutorial = 3,
		DestroyEnemyBunker = 4,
	}

	/// <summary>
	/// The kind is fixed at construction and decides which of the fields below carry meaning; the
	/// others stay at their defaults.
	/// </summary>
	private readonly ObjectiveKind type;

	// ControlPoints
	private bool requireControlOfAllPoints;
	private bool allowPartialFailure;

	// DestroySpecificEnemies
	private UnitType[] requiredUnits;

	// DeliverUnits
	private UnitType sourceUnit;
	private int deliveredUnitCount;

	// CompleteTutorial
	private Func<MissionScreen, Session, Maybe<Team>> tutorialChecker;

	/// <summary>
	/// The constructor is private; the Create methods are the only way to build an objective.
	/// </summary>
	private MissionObjective(ObjectiveKind type)
	{
		this.type = type;
	}

	public static MissionObjective CreateControlPoints(bool requireControlOfAllPoints, bool allowPartialFailure)
	{
		return new MissionObjective(ObjectiveKind.ControlPoints)
		{
			requireControlOfAllPoints = requireControlOfAllPoints,
			allowPartialFailure = allowPartialFailure,
		};
	}

	/// <summary>
	/// The array reference is stored as given and handed out again by AsDestroySpecificEnemies.
	/// </summary>
	public static MissionObjective CreateDestroySpecificEnemies(UnitType[] requiredUnits)
	{
		return new MissionObjective(ObjectiveKind.DestroySpecificEnemies)
		{
			requiredUnits = requiredUnits,
		};
	}

	public static MissionObjective CreateDeliverUnits(UnitType sourceUnit, int deliveredUnitCount)
	{
		return new MissionObjective(ObjectiveKind.DeliverUnits)
		{
			sourceUnit = sourceUnit,
			deliveredUnitCount = deliveredUnitCount,
		};
	}

	public static MissionObjective CreateCompleteTutorial(Func<MissionScreen, Session, Maybe<Team>> tutorialChecker)
	{
		return new MissionObjective(ObjectiveKind.CompleteTutorial)
		{
			tutorialChecker = tutorialChecker,
		};
	}

	public static MissionObjective CreateDestroyEnemyBunker()
	{
		return new MissionObjective(ObjectiveKind.DestroyEnemyBunker)
		{
		};
	}

	public bool IsControlPoints()
	{
		return this.type == ObjectiveKind.ControlPoints;
	}

	public bool IsDestroySpecificEnemies()
	{
		return this.type == ObjectiveKind.DestroySpecificEnemies;
	}

	public bool IsDeliverUnits()
	{
		return this.type == ObjectiveKind.DeliverUnits;
	}

	public bool IsCompleteTutorial()
	{
		return this.type == ObjectiveKind.CompleteTutorial;
	}

	public bool IsDestroyEnemyBunker()
	{
		return this.type == ObjectiveKind.DestroyEnemyBunker;
	}

	/// <summary>
	/// Each As method checks the kind first and throws GameException on a mismatch, so callers
	/// should test with the matching Is method or use When, Dispatch or Evaluate.
	/// </summary>
	public ControlPointsData AsControlPoints()
	{
		if (this.type != ObjectiveKind.ControlPoints) throw new GameException(ResourceStrings.DecodeString(604557396));

		return new ControlPointsData(this.requireControlOfAllPoints, this.allowPartialFailure);
	}

	public DestroySpecificEnemiesData AsDestroySpecificEnemies()
	{
		if (this.type != ObjectiveKind.DestroySpecificEnemies) throw new GameException(ResourceStrings.DecodeString(604557396));

		return new DestroySpecificEnemiesData(this.requiredUnits);
	}

	public DeliverUnitsData AsDeliverUnits()
	{
		if (this.type != ObjectiveKind.DeliverUnits) throw new GameException(ResourceStrings.DecodeString(604557396));

		return new DeliverUnitsData(this.sourceUnit, this.deliveredUnitCount);
	}

	public CompleteTutorialFields AsCompleteTutorial()
	{
		if (this.type != ObjectiveKind.CompleteTutorial) throw new GameException(ResourceStrings.DecodeString(604557396));

		return new CompleteTutorialFields(this.tutorialChecker);
	}

	public TurnObjective AsDestroyEnemyBunker()
	{
		if (this.type != ObjectiveKind.DestroyEnemyBunker) throw new GameException(ResourceStrings.DecodeString(604557396));

		// The bunker kind carries no data, so its payload is just the default empty struct.
		return default(TurnObjective);
	}

	/// <summary>
	/// The When methods do nothing for another kind, so they never reach a throwing As check.
	/// </summary>
	public void WhenControlPoints(Action<ControlPointsData> action)
	{
		if (this.type == ObjectiveKind.ControlPoints) action(AsControlPoints());
	}

	public void WhenDestroySpecificEnemies(Action<DestroySpecificEnemiesData> action)
	{
		if (this.type == ObjectiveKind.DestroySpecificEnemies) action(AsDestroySpecificEnemies());
	}

	public void WhenDeliverUnits(Action<DeliverUnitsData> action)
	{
		if (this.type == ObjectiveKind.DeliverUnits) action(AsDeliverUnits());
	}

	public void WhenCompleteTutorial(Action<CompleteTutorialFields> action)
	{
		if (this.type == ObjectiveKind.CompleteTutorial) action(AsCompleteTutorial());
	}

	public void WhenDestroyEnemyBunker(Action<TurnObjective> action)
	{
		if (this.type == ObjectiveKind.DestroyEnemyBunker) action(default(TurnObjective));
	}

	/// <summary>
	/// For each listed kind, exactly one callback runs and the other four are never invoked; a kind
	/// outside the switch runs none.
	/// </summary>
	public void Dispatch(
		Action<ControlPointsData> whenControlPoints,
		Action<DestroySpecificEnemiesData> whenDestroySpecificEnemies,
		Action<DeliverUnitsData> whenDeliverUnits,
		Action<CompleteTutorialFields> whenCompleteTutorial,
		Action<TurnObjective> whenDestroyEnemyBunker)
	{
		switch (this.type)
		{
			case ObjectiveKind.ControlPoints:
				whenControlPoints(AsControlPoints());
				break;
			case ObjectiveKind.DestroySpecificEnemies:
				whenDestroySpecificEnemies(AsDestroySpecificEnemies());
				break;
			case ObjectiveKind.DeliverUnits:
				whenDeliverUnits(AsDeliverUnits());
				break;
			case ObjectiveKind.CompleteTutorial:
				whenCompleteTutorial(AsCompleteTutorial());
				break;
			case ObjectiveKind.DestroyEnemyBunker:
				whenDestroyEnemyBunker(AsDestroyEnemyBunker());
				break;
		}
	}

	/// <summary>
	/// Unlike Dispatch, an unlisted kind falls into the ControlPoints case, where AsControlPoints
	/// throws GameException because its kind check fails.
	/// </summary>
	public T Evaluate<T>(
		Func<ControlPointsData, T> whenControlPoints,
		Func<DestroySpecificEnemiesData, T> whenDestroySpecificEnemies,
		Func<DeliverUnitsData, T> whenDeliverUnits,
		Func<CompleteTutorialFields, T> whenCompleteTutorial,
		Func<TurnObjective, T> whenDestroyEnemyBunker)
	{
		switch (this.type)
		{
			case ObjectiveKind.DestroySpecificEnemies:
				return whenDestroySpecificEnemies(AsDestroySpecificEnemies());
			case ObjectiveKind.DeliverUnits:
				return whenDeliverUnits(AsDeliverUnits());
			case ObjectiveKind.CompleteTutorial:
				return whenCompleteTutorial(AsCompleteTutorial());
			case ObjectiveKind.DestroyEnemyBunker:
				return whenDestroyEnemyBunker(AsDestroyEnemyBunker());
			case ObjectiveKind.ControlPoints:
			default:
				return whenControlPoints(AsControlPoints());
		}
	}

	/// <summary>
	/// Each kind fills a resource format string with the kind and its own fields; for
	/// DestroySpecificEnemies, the array itself is passed as a format argument. An unlisted kind
	/// throws GameException.
	/// </summary>
	private string Describe()
	{
		switch (type)
		{
			case ObjectiveKind.ControlPoints:
				return string.Format(ResourceStrings.DecodeString(604535110), this.type, this.requireControlOfAllPoints, this.allowPartialFailure);
			case ObjectiveKind.DestroySpecificEnemies:
				return string.Format(ResourceStrings.DecodeString(604535535), this.type, this.requiredUnits);
			case ObjectiveKind.DeliverUnits:
				return string.Format(ResourceStrings.DecodeString(604535357), this.type, this.sourceUnit, this.deliveredUnitCount);
			case ObjectiveKind.CompleteTutorial:
				return string.Format(ResourceStrings.DecodeString(604535421), this.type, this.tutorialChecker);
			case ObjectiveKind.DestroyEnemyBunker:
				return string.Format(ResourceStrings.DecodeString(604535371), this.type);
			default:
				throw new GameException(ResourceStrings.DecodeString(604557803));
		}
	}
	public override string ToString()
	{
		return this.Describe();
	}

	/// <summary>
	/// Every call to Equals(object) throws InvalidOperationException.
	/// </summary>
	public override bool Equals(object obj)
	{
		throw new InvalidOperationException();
	}
}
