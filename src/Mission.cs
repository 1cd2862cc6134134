using System;
using System.Linq;

/// <summary>
/// The definition of one mission: filled by object initialisers in Missions and SkirmishScreen,
/// then given its campaign texts and placement by CampaignData.
/// </summary>
public sealed class Mission
{
    public MissionID MissionId;
    public MapHolder Scenario;

    /// <summary>
    /// Whether the mission offers the easy mode toggle on the campaign map.
    /// </summary>
    public bool OffersEasyMode = true;

    public MissionObjective Objective = MissionObjective.CreateControlPoints(false, false);

    /// <summary>
    /// Makes the computer opponent that plays Orange.
    /// </summary>
    public Func<IAntagonist> AntagonistFactory = () => new SmartAntagonist();

    /// <summary>
    /// Orange's units for each of the three reinforcement waves.
    /// </summary>
    public AntagonistUnit[][] Antagonists = new AntagonistUnit[][]
    {
        new AntagonistUnit[0],
        new AntagonistUnit[0],
        new AntagonistUnit[0]
    };

    public TeamValues<Layout> UnitsByTeam = new TeamValues<Layout>();
    public MissionRules Rules;
    public Maybe<Vector2> StartPosition = MaybeHelper.None;
    public MissionType Environment;

    /// <summary>
    /// Saves written before this version cannot be resumed in this mission.
    /// </summary>
    public int EarliestSaveVersion;

    /// <summary>
    /// How far units see and how far default-range abilities reach.
    /// </summary>
    public int VisionRange = GameConstants.VisionRange;

    public bool IsTutorial;

    /// <summary>
    /// Units may use no abilities.
    /// </summary>
    public bool DisablesAbilities;

    /// <summary>
    /// Blue has an airstrike.
    /// </summary>
    public bool HasBlueAirstrike;

    /// <summary>
    /// Orange has an airstrike.
    /// </summary>
    public bool HasOrangeAirstrike;

    public bool ShowsReactionWarning;

    /// <summary>
    /// The radio voices of Blue's airstrike: called, waiting for a target, striking, recalled.
    /// </summary>
    public Sound[] AirstrikeVoices = new Sound[0];

    public Sound Music;

    /// <summary>
    /// The art set of the mission's map.
    /// </summary>
    public DetailLevel ArtSet;

    /// <summary>
    /// The background tier of the mission.
    /// </summary>
    public Difficulty BackgroundTier;

    public string Notes = string.Empty;
    public string Title = string.Empty;
    public string Subtitle = string.Empty;
    public string Description = string.Empty;
    public Maybe<string> Footnote = MaybeHelper.None;
    public DateTime CreatedAt;

    /// <summary>
    /// The missions played as steps before this one.
    /// </summary>
    public MissionID[] Prerequisites = new MissionID[0];

    public SpecialUnlockType UnlockType;

    /// <summary>
    /// The intel image shown for the mission, if any.
    /// </summary>
    public Maybe<int> IntelImage = MaybeHelper.None;

    /// <summary>
    /// The campaign branch index.
    /// </summary>
    public int BranchIndex;

    /// <summary>
    /// The campaign deps index.
    /// </summary>
    public int DepsIndex;

    public Texture[] Images = new Texture[0];
    public Vector2 Offset;
    public float Zoom;

    public BattleState GetMap()
    {
        return Scenario.GetData();
    }

    /// <summary>
    /// The reinforcement budget of each wave. With skipHidden, Orange's budget counts only the
    /// units that are not hidden, as the plan then leaves the hidden ones out.
    /// </summary>
    public int[] GetUnitCounts(Team team, bool skipHidden)
    {
        if (skipHidden && team == Team.Orange)
        {
            return Antagonists
                .Select(wave => wave.Where(unit => !unit.IsHidden).Sum(unit => UnitTypes.GetDefinition(unit.Unit).Strength))
                .ToArray();
        }
        return UnitsByTeam.Get(team).Quantities;
    }

    /// <summary>
    /// Whether Blue opens the mission; tutorials start on the player's turn.
    /// </summary>
    public bool BlueOpens() => IsTutorial;

    /// <summary>
    /// Tutorials play the enemy's turns without a banner.
    /// </summary>
    public bool HidesEnemyTurns() => IsTutorial;

    public bool IsTutorialMission() => IsTutorial;

    /// <summary>
    /// Whether the team's support units can call its airstrike.
    /// </summary>
    public bool HasAirstrike(Team team) => team == Team.Blue ? HasBlueAirstrike : HasOrangeAirstrike;
}
