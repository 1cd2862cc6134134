/// <summary>
/// Describes which mission a play session should launch: a mission id, an optional prerequisite
/// step index, two flags, and an optional skirmish setup. The constructor is private, so instances
/// come only from the ForMission, ForVariant and CreateSkirmish factories or from Read. Write and
/// Read store these fields in one fixed order, and Read also accepts older layouts selected by
/// saveStateVersion. ResolveMission and ResolveMusic turn the step index into the mission actually
/// played and its start music. Several properties are plain aliases over the same fields.
/// </summary>
public sealed class MissionContext
{
	public MissionID MissionId;
	public bool CarryOverUnits;
	public bool KeepProgress;

	/// <summary>
	/// When set, ResolveMission picks Prerequisites at this index instead of MissionId, and
	/// ResolveMusic switches to the cheating start sound. StepIndex reads and writes this same
	/// field.
	/// </summary>
	public Maybe<int> VariantIndex = MaybeHelper.None;

	public sealed class SkirmishInfo
	{
		public SkirmishMapCategory MapCategory;
		public int Seed;
		public bool HasFog;
		public Difficulty Difficulty;

		public SkirmishOpponent Opponent;
		public SkirmishBehavior Behavior;

		public TeamValues<SkirmishTimelineSize> TimelineSizes = new TeamValues<SkirmishTimelineSize>();
		public TeamValues<SkirmishTimelineType> TimelineTypes = new TeamValues<SkirmishTimelineType>();
		public TeamValues<SkirmishFaction> Factions = new TeamValues<SkirmishFaction>();
		public TeamValues<int> StartingResources = new TeamValues<int>();
	}
	/// <summary>
	/// This is None for campaign contexts; only CreateSkirmish, or a save read at version 100 or
	/// later, fills it, and IsHumanOpponent depends on it.
	/// </summary>
	public Maybe<SkirmishInfo> Skirmish = MaybeHelper.None;

	MissionContext()
	{
	}

	/// <summary>
	/// This returns false when there is no skirmish setup at all.
	/// </summary>
	public bool IsHumanOpponent()
	{
		return this.Skirmish.HasValue() && this.Skirmish.GetValue().Opponent == SkirmishOpponent.Human;
	}

	public bool IsOnline() => IsHumanOpponent();

	/// <summary>
	/// The step being played among the mission's Prerequisites.
	/// </summary>
	public Maybe<int> StepIndex
	{
		get { return this.VariantIndex; }
		set { this.VariantIndex = value; }
	}

	/// <summary>
	/// Whether the mission itself follows its last step.
	/// </summary>
	public bool ContinuesToMission => this.KeepProgress;

	public Maybe<SkirmishInfo> CustomSetup => this.Skirmish;

	/// <summary>
	/// The assist setting, which the session receives as its skip-hidden flag.
	/// </summary>
	public bool IsEasy => this.CarryOverUnits;

	public MissionID GetMissionKey() => ResolveMission();

	public Sound GetMusic() => ResolveMusic();

	/// <summary>
	/// With no step index and KeepProgress false, the context resolves to id itself and that
	/// mission's music.
	/// </summary>
	public static MissionContext ForMission(MissionID id, bool carryOverUnits)
	{
		return new MissionContext
		{
			MissionId = id,
			VariantIndex = MaybeHelper.None,
			KeepProgress = false,
			CarryOverUnits = carryOverUnits,
		};
	}

	/// <summary>
	/// The step index starts at 0, so ResolveMission first returns the mission's first
	/// prerequisite.
	/// </summary>
	public static MissionContext ForVariant(MissionID id, bool keepProgress, bool carryOverUnits)
	{
		return new MissionContext
		{
			MissionId = id,
			VariantIndex = MaybeHelper.Some(0),
			KeepProgress = keepProgress,
			CarryOverUnits = carryOverUnits,
		};
	}

	/// <summary>
	/// This uses the placeholder mission id and a fixed default setup: both teams get Medium
	/// Balanced timelines and zero starting resources, and CarryOverUnits keeps its default of
	/// false.
	/// </summary>
	public static MissionContext CreateSkirmish()
	{
		return new MissionContext
		{
			MissionId = MissionID.Z101_SkirmishPlaceholder,
			VariantIndex = MaybeHelper.None,
			KeepProgress = false,
			Skirmish = new SkirmishInfo()
			{
				MapCategory = SkirmishMapCategory.DenseForest,
				Seed = 0,
				HasFog = false,
				Difficulty = default(Difficulty),

				Opponent = SkirmishOpponent.Computer,
				Behavior = SkirmishBehavior.Aggressive,

				TimelineSizes = new TeamValues<SkirmishTimelineSize>(SkirmishTimelineSize.Medium, SkirmishTimelineSize.Medium),
				TimelineTypes = new TeamValues<SkirmishTimelineType>(SkirmishTimelineType.Balanced, SkirmishTimelineType.Balanced),
				Factions = new TeamValues<SkirmishFaction>(SkirmishFaction.UnitedStates, SkirmishFaction.SovietUnion),
				StartingResources = new TeamValues<int>(0, 0),
			},
		};
	}

	/// <summary>
	/// The field order must match Write exactly. For example, at version 4 the reader takes the id,
	/// the optional step, KeepProgress and one discarded bool. It then leaves CarryOverUnits false
	/// and reads no skirmish block.
	/// </summary>
	public static MissionContext Read(ByteReader r, int saveStateVersion)
	{
		var id = (MissionID)r.ReadInt32();

		Maybe<int> variantIndex = r.ReadBool() ? MaybeHelper.Some(r.ReadInt32()) : (Maybe<int>)MaybeHelper.None;

		bool keepProgress = r.ReadBool();
		// Layouts before version 100 hold one more bool after KeepProgress; it is read only to
		// keep the stream aligned, and its value is dropped.
		if (saveStateVersion < 100)
		{
			r.ReadBool();
		}

		bool carryOverUnits = false;
		if (saveStateVersion >= 5)
		{
			carryOverUnits = r.ReadBool();
		}

		Maybe<SkirmishInfo> skirmishInfo = MaybeHelper.None;
		// The presence flag exists only from version 100 on; for older saves, short-circuit
		// evaluation means r.ReadBool is never called here.
		if (saveStateVersion >= 100 && r.ReadBool())
		{
			skirmishInfo = new SkirmishInfo();
			skirmishInfo.GetValue().MapCategory = (SkirmishMapCategory)r.ReadInt32();
			skirmishInfo.GetValue().Seed = r.ReadInt32();
			skirmishInfo.GetValue().HasFog = r.ReadBool();
			skirmishInfo.GetValue().Difficulty = (Difficulty)r.ReadInt32();

			skirmishInfo.GetValue().Opponent = (SkirmishOpponent)r.ReadInt32();
			skirmishInfo.GetValue().Behavior = (SkirmishBehavior)r.ReadInt32();

			// Each team pair is stored Blue then Orange, the same order Write uses.
			skirmishInfo.GetValue().TimelineSizes.Set(Team.Blue, (SkirmishTimelineSize)r.ReadInt32());
			skirmishInfo.GetValue().TimelineSizes.Set(Team.Orange, (SkirmishTimelineSize)r.ReadInt32());

			skirmishInfo.GetValue().TimelineTypes.Set(Team.Blue, (SkirmishTimelineType)r.ReadInt32());
			skirmishInfo.GetValue().TimelineTypes.Set(Team.Orange, (SkirmishTimelineType)r.ReadInt32());

			skirmishInfo.GetValue().Factions.Set(Team.Blue, (SkirmishFaction)r.ReadInt32());
			skirmishInfo.GetValue().Factions.Set(Team.Orange, (SkirmishFaction)r.ReadInt32());

			skirmishInfo.GetValue().StartingResources.Set(Team.Blue, r.ReadInt32());
			skirmishInfo.GetValue().StartingResources.Set(Team.Orange, r.ReadInt32());
		}

		return new MissionContext
		{
			MissionId = id,
			VariantIndex = variantIndex,
			KeepProgress = keepProgress,
			CarryOverUnits = carryOverUnits,
			Skirmish = skirmishInfo,
		};
	}

	/// <summary>
	/// This always writes the newest layout, which matches what Read expects only when
	/// saveStateVersion is 100 or more.
	/// </summary>
	public void Write(ByteWriter w)
	{
		w.WriteInt((int)this.MissionId);

		// A presence flag goes before the optional step index so that Read knows whether an int
		// follows.
		w.WriteBool(this.VariantIndex.HasValue());
		if (this.VariantIndex.HasValue())
		{
			w.WriteInt(this.VariantIndex.GetValue());
		}

		w.WriteBool(this.KeepProgress);
		w.WriteBool(this.CarryOverUnits);

		{
			w.WriteBool(this.Skirmish.HasValue());
			if (this.Skirmish.HasValue())
			{
				w.WriteInt((int)this.Skirmish.GetValue().MapCategory);
				w.WriteInt(this.Skirmish.GetValue().Seed);
				w.WriteBool(this.Skirmish.GetValue().HasFog);
				w.WriteInt((int)this.Skirmish.GetValue().Difficulty);

				w.WriteInt((int)this.Skirmish.GetValue().Opponent);
				w.WriteInt((int)this.Skirmish.GetValue().Behavior);

				w.WriteInt((int)this.Skirmish.GetValue().TimelineSizes.Get(Team.Blue));
				w.WriteInt((int)this.Skirmish.GetValue().TimelineSizes.Get(Team.Orange));

				w.WriteInt((int)this.Skirmish.GetValue().TimelineTypes.Get(Team.Blue));
				w.WriteInt((int)this.Skirmish.GetValue().TimelineTypes.Get(Team.Orange));

				w.WriteInt((int)this.Skirmish.GetValue().Factions.Get(Team.Blue));
				w.WriteInt((int)this.Skirmish.GetValue().Factions.Get(Team.Orange));

				w.WriteInt(this.Skirmish.GetValue().StartingResources.Get(Team.Blue));
				w.WriteInt(this.Skirmish.GetValue().StartingResources.Get(Team.Orange));
			}
		}
	}

	/// <summary>
	/// For example, a context from ForVariant with step 0 resolves to Prerequisites[0] of
	/// MissionId's mission; without a step, MissionId is returned unchanged.
	/// </summary>
	public MissionID ResolveMission()
	{
		if (this.VariantIndex.HasValue())
		{
			var prerequisites = Missions.GetMission(this.MissionId).Prerequisites;
			MissionID msid = prerequisites[this.VariantIndex.GetValue()];

			return msid;
		}
		else
		{
			return this.MissionId;
		}
	}

	/// <summary>
	/// Any step index, whatever its value, yields the same cheating start sound; only a plain
	/// mission uses its own Music.
	/// </summary>
	public Sound ResolveMusic()
	{
		if (this.VariantIndex.HasValue())
		{
			return GameAccessors.GetSoundBank().sound.MissionStartCheatingSound;
		}
		else
		{
			var mission = Missions.GetMission(this.MissionId);
			return mission.Music;
		}
	}
}
