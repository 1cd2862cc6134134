using System;
using System.Linq;

/// <summary>
/// The definition of one mission: filled by object initialisers in Missions and SkirmishScreen,
/// then given its campaign texts and placement by CampaignData. Several members are other names
/// for the same data.
/// </summary>
public sealed class Mission
{
    public MissionID MissionId;
    public MapHolder Scenario;

    /// <summary>
    /// Whether the mission offers the assist toggle on the campaign map.
    /// </summary>
    public bool IsActive = true;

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
    public int ActionLimit;

    /// <summary>
    /// How far units see and how far default-range abilities reach.
    /// </summary>
    public int MaxUnits = GameConstants.VisionRange;

    public bool IsTutorial;

    /// <summary>
    /// Units may use no abilities.
    /// </summary>
    public bool IsSkirmish;

    /// <summary>
    /// Blue has an airstrike.
    /// </summary>
    public bool FirstTeamFlag;

    /// <summary>
    /// Orange has an airstrike.
    /// </summary>
    public bool SecondTeamFlag;

    public bool ShowsReactionWarning;

    /// <summary>
    /// The radio voices of Blue's airstrike: called, waiting for a target, striking, recalled.
    /// </summary>
    public Sound[] Sounds = new Sound[0];

    public Sound Music;

    /// <summary>
    /// The art set of the mission's map.
    /// </summary>
    public DetailLevel Victory;

    /// <summary>
    /// The background tier of the mission.
    /// </summary>
    public Difficulty Reinforcements;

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
    public Maybe<int> MaxTurns = MaybeHelper.None;

    /// <summary>
    /// The campaign branch index.
    /// </summary>
    public int TurnLimit;

    /// <summary>
    /// The campaign deps index.
    /// </summary>
    public int StartingFunds;

    public Texture[] Images = new Texture[0];
    public Vector2 Offset;
    public float Zoom;

    public BattleState GetMap()
    {
        return Scenario.GetData();
    }

    public BattleState GetBattleState() => GetMap();

    public BattleState GetTerrainMap() => GetMap();

    public BattleState Grid() => GetMap();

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
    public bool IsMissionWon() => IsTutorial;

    /// <summary>
    /// Tutorials play the enemy's turns without a banner.
    /// </summary>
    public bool HidesEnemyTurns() => IsTutorial;

    public bool IsTutorialMission() => IsTutorial;

    public bool IsScripted => IsTutorial;

    /// <summary>
    /// Whether the team's support units can call its airstrike.
    /// </summary>
    public bool IsDefender(Team team) => team == Team.Blue ? FirstTeamFlag : SecondTeamFlag;

    public Func<IAntagonist> AIProducer => AntagonistFactory;

    public MissionType Type => Environment;

    public int EarliestSaveVersion => ActionLimit;

    public bool IsSpectator => IsSkirmish;

    public bool HasBlueAirstrike => FirstTeamFlag;

    public bool AllowsAirstrikes => FirstTeamFlag;

    /// <summary>
    /// Missions with Blue's airstrike open the radio on its ready clip.
    /// </summary>
    public bool IsFoggy => FirstTeamFlag;

    public bool HasOrangeAirstrike => SecondTeamFlag;

    public Sound[] AirstrikeVoices => Sounds;

    public DetailLevel FogOfWar => Victory;

    public Difficulty LastSeenFogOfWar => Reinforcements;
}
