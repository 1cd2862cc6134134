/*
 * Fixed game settings, set once in the static constructor: content paths, the team list and team
 * colours, frame rates, squad and player limits, the list of playable unit types, and hex map
 * bounds built by BuildBounds. GetDataPath and GetTeamColor derive their values from these
 * settings.
 */
using System.Collections.Generic;
using System.IO;

#nullable disable
public static class GameConstants
{
  public static readonly string ContentRoot;
  public static readonly string ExtraContentRoot;
  public static readonly float DefaultSpeed;
  public static readonly Team[] Teams;
  public static readonly Color ShadeColor;
  public static readonly float ShadeAlpha;
  public static readonly Color HighlightColor;
  public static readonly float MinScriptSoundVolume;
  public static readonly float SequenceFrameRate;
  public static readonly float AnimationFrameRate;
  public static readonly float FrameCycleRate;
  public static readonly int DefaultMapSize;
  /// <summary>
  /// Filled at the end of the static constructor with one bounds set for each of Standard,
  /// Airstrike and Tutorial.
  /// </summary>
  public static readonly Dictionary<BoundsType, HexSet> BoundsByType;
  /// <summary>
  /// Same rectangle as BoundsByType[Standard] but a separate HexSet instance, so a change to one
  /// does not reach the other.
  /// </summary>
  public static readonly HexSet StandardBounds;
  public static readonly HexSet FallbackBounds;
  public static readonly float ScrollMargin;
  public static readonly int MaxSquadSize;
  public static readonly int MaxCaptureZones;
  public static readonly int StartingTickets;
  public static readonly int MaxSelectionCount;
  public static readonly int DefaultTeamIndex;
  public static readonly int ReinforcementDelay;
  public static readonly int MinPlayerCount;
  public static readonly int MaxPlayerCount;
  public static readonly int FlagCaptureTime;
  public static readonly int SupplyRadius;
  public static readonly int PlayerTeamIndex;
  public static readonly ushort MaxWaypoints;
  public static readonly int CommanderSlots;
  public static readonly int TransportSlots;
  public static readonly int MaxUnitsPerSquad;
  public static readonly int LastSquadSlot;
  public static readonly int DeployRange;
  public static readonly int StartingFunds;
  public static readonly int AmmoRefillRate;
  public static readonly int RepairRate;
  public static readonly int VisionRange;
  public static readonly bool CheatsEnabled;
  /// <summary>
  /// The only field that isn't readonly, so other code may replace the array after initialisation.
  /// </summary>
  public static UnitType[] PlayableUnits;

  public static string GetDataPath()
  {
    // The data folder under ContentRoot; MapHolder.ResolvePath places map files in it.
    return Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604567257));
  }

  static GameConstants()
  {
    // Built first, but assigned to PlayableUnits only near the end, after the other fields.
    UnitType[] unitTypeArray = new UnitType[]
    {
      UnitType.USA_Helicopter_AH1G_Cobra,
      UnitType.USA_Tank_M1_Abrams,
      UnitType.USA_Tank_M60_Patton,
      UnitType.USA_Tank_M60_Patton_Tutorial,
      UnitType.USA_Tank_M48_Patton,
      UnitType.USA_Tank_M551_Sheridan,
      UnitType.USA_APC_M2_Bradley,
      UnitType.USA_APC_M3_Bradley,
      UnitType.USA_APC_M113_Dragon,
      UnitType.USA_APC_M113_ACAV,
      UnitType.USA_APC_M113_HMG_Standard,
      UnitType.USA_APC_M113_HMG_Tutorial,
      UnitType.USA_Helicopter_CH47_Chinook_Infantry,
      UnitType.USA_Helicopter_CH47_Chinook_M151,
      UnitType.USA_Helicopter_UH1_Iroquois_Standard,
      UnitType.USA_Helicopter_UH1_Iroquois_AirDefense,
      UnitType.USA_Truck_M813_Standard,
      UnitType.USA_Truck_M813_Mortar,
      UnitType.USA_Truck_M813_Demolition,
      UnitType.USA_Truck_M151_M60_AntiArmor,
      UnitType.USA_Truck_M151_M60_AirDefense,
      UnitType.USA_Truck_M151_M60_Mortar,
      UnitType.USA_Artillery_M109,
      UnitType.USA_APC_M106,
      UnitType.USA_APC_M901_ITV,
      UnitType.USA_APC_M113_TOW,
      UnitType.USA_AirDefense_M163,
      UnitType.USA_AirDefense_M48_Chaparral,
      UnitType.USA_Truck_M151_TOW,
      UnitType.USA_Truck_M151_HMG,
      UnitType.USA_Truck_M151_M60_Empty,
      UnitType.USA_Helicopter_UH1_Iroquois_Mines,
      UnitType.USA_Helicopter_UH1_Iroquois_Recon,
      UnitType.USA_Helicopter_OH6_Cayuse,
      UnitType.Enemy_Truck_M822_VIP,
      UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
      UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
      UnitType.Enemy_Helicopter_OH31_Kichai_Gun,
      UnitType.Enemy_Tank_M60_Patton,
      UnitType.Enemy_Tank_M60_Patton_Assault,
      UnitType.Enemy_Truck_M291,
      UnitType.Enemy_Truck_M294_GroupWithTanks,
      UnitType.Enemy_APC_M54_MICV,
      UnitType.Enemy_APC_M113_HMG,
      UnitType.Enemy_APC_M113_Laser,
      UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Standard,
      UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Laser,
      UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile,
      UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
      UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Skirmish,
      UnitType.Enemy_Truck_M822_Modified_Standard,
      UnitType.Enemy_Truck_M822_Modified_Missile,
      UnitType.Enemy_Truck_M822_Standard,
      UnitType.Enemy_Truck_M822_Missile,
      UnitType.Enemy_Truck_M822_Laser,
      UnitType.Enemy_Truck_M822_Mortar,
      UnitType.Enemy_Truck_M220_HMG_Rifle,
      UnitType.Enemy_Truck_M220_HMG_Rocket,
      UnitType.Enemy_Truck_M220_HMG_Missile,
      UnitType.Enemy_Truck_M220_HMG_Laser,
      UnitType.Enemy_Artillery_M109,
      UnitType.Enemy_Truck_M294,
      UnitType.Enemy_APC_M113_M40,
      UnitType.Enemy_Truck_M220_Mortar,
      UnitType.Enemy_Truck_M220_M40,
      UnitType.Enemy_Truck_M220_Laser,
      UnitType.Enemy_AirDefense_M42_Duster,
      UnitType.Enemy_Truck_M220_HMG_Empty,
      UnitType.Enemy_Other_M664,
      UnitType.USSR_Helicopter_Mi24_Attack,
      UnitType.USSR_Tank_T80,
      UnitType.USSR_Tank_T72A,
      UnitType.USSR_Tank_T72A_Recon,
      UnitType.USSR_Tank_T72Ural,
      UnitType.USSR_Helicopter_Mi24_Transport,
      UnitType.USSR_APC_BMP2,
      UnitType.USSR_APC_BMP1,
      UnitType.USSR_APC_BMD1,
      UnitType.USSR_APC_BTR70_Recon,
      UnitType.USSR_APC_BTR70,
      UnitType.USSR_APC_BTR60,
      UnitType.USSR_Truck_GAZ66_AntiArmor,
      UnitType.USSR_Truck_GAZ66_AntiAir,
      UnitType.USSR_Truck_GAZ66_RifleTeam,
      UnitType.USSR_Artillery_2S3_Akatsiya,
      UnitType.USSR_Artillery_BM21,
      UnitType.USSR_Artillery_2S9_Nona,
      UnitType.USSR_Truck_BRDM2_ATGM,
      UnitType.USSR_Truck_BRDM2_SAM,
      UnitType.USSR_Truck_BRDM2_HMG,
      UnitType.USSR_Infantry_ParatrooperTeam
    };
    // ContentRoot is set before ExtraContentRoot, which is built on it. Path.Combine with a single
    // part returns that part unchanged.
    GameConstants.ContentRoot = Path.Combine(ResourceStrings.DecodeString(604558225));
    GameConstants.ExtraContentRoot = Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604567274));
    GameConstants.DefaultSpeed = 0.5f;
    GameConstants.Teams = new Team[2]{ Team.Blue, Team.Orange };
    GameConstants.ShadeColor = Color.Black.WithAlpha(0.08f);
    GameConstants.ShadeAlpha = 0.4f;
    GameConstants.HighlightColor = Color.FromHex(1063274U /*0x102C2A*/);
    GameConstants.MinScriptSoundVolume = 0.1f;
    GameConstants.SequenceFrameRate = 60f;
    GameConstants.AnimationFrameRate = 30f;
    GameConstants.FrameCycleRate = 45f;
    GameConstants.DefaultMapSize = 23;
    // Created empty here and filled only after all other fields are set.
    GameConstants.BoundsByType = new Dictionary<BoundsType, HexSet>();
    // Columns 2..23 and rows 2..19, with column 23 dropped on the 9 odd rows: 22 × 18 − 9 = 387
    // hexes.
    GameConstants.StandardBounds = GameConstants.BuildBounds(2, 2, 24, 20);
    // Columns 1..24 and rows 0..21, with column 24 dropped on the 11 odd rows: 24 × 22 − 11 = 517
    // hexes.
    GameConstants.FallbackBounds = GameConstants.BuildBounds(1, 0, 25, 22, false);
    GameConstants.ScrollMargin = 15f;
    GameConstants.MaxSquadSize = 3;
    GameConstants.MaxCaptureZones = 4;
    GameConstants.StartingTickets = 2;
    GameConstants.MaxSelectionCount = 6;
    GameConstants.DefaultTeamIndex = 0;
    GameConstants.ReinforcementDelay = 5;
    GameConstants.MinPlayerCount = 2;
    GameConstants.MaxPlayerCount = 3;
    GameConstants.FlagCaptureTime = 5;
    GameConstants.SupplyRadius = 4;
    GameConstants.PlayerTeamIndex = 1;
    GameConstants.MaxWaypoints = 6;
    GameConstants.CommanderSlots = 2;
    GameConstants.TransportSlots = 3;
    GameConstants.MaxUnitsPerSquad = 10;
    // Derived once as 10 − 1 = 9, the last zero-based index below MaxUnitsPerSquad.
    GameConstants.LastSquadSlot = GameConstants.MaxUnitsPerSquad - 1;
    GameConstants.DeployRange = 3;
    GameConstants.StartingFunds = 100 /*0x64*/;
    GameConstants.AmmoRefillRate = 3;
    GameConstants.RepairRate = 2;
    GameConstants.VisionRange = 5;
    GameConstants.CheatsEnabled = false;
    GameConstants.PlayableUnits = unitTypeArray;
    GameConstants.BoundsByType[BoundsType.Standard] = GameConstants.BuildBounds(2, 2, 24, 20, false);
    // The true flag also cuts the 3 × 3 corner of columns 2..4 and rows 17..19, leaving 387 − 9 =
    // 378 hexes.
    GameConstants.BoundsByType[BoundsType.Airstrike] = GameConstants.BuildBounds(2, 2, 24, 20, true);
    // Columns 8..17 and rows 8..14, less column 17 on rows 9, 11 and 13: 70 − 3 = 67 hexes.
    GameConstants.BoundsByType[BoundsType.Tutorial] = GameConstants.BuildBounds(8, 8, 18, 15, false);
  }

  /// <summary>
  /// a and c bound the columns and b and d the rows, both half-open, so a ≥ c or b ≥ d gives an
  /// empty set. With e set, cells in the first three columns of the last three rows are skipped.
  /// The last column is skipped on odd rows. Each kept cell becomes Hex(column − row / 2 + 1, row +
  /// 1) with integer division, so column 2, row 3 gives Hex(2, 4).
  /// </summary>
  private static HexSet BuildBounds(int a, int b, int c, int d, bool e = false)
  {
    HexSet hexSet = new HexSet();
    for (int row = b; row < d; ++row)
    {
      for (int column = a; column < c; ++column)
      {
        if (!e || column >= a + 3 || row <= d - 4)
        {
          if (column != c - 1 || row % 2 != 1)
            hexSet.Add(new Hex(column - row / 2 + 1, row + 1));
        }
      }
    }
    return hexSet;
  }

  public static Color GetTeamColor(Team a)
  {
    // Only value 0 gets the first colour. Every other Team value, not just the second entry of
    // Teams, gets the second colour.
    switch ((int) a)
    {
      case 0:
        return Color.FromHex(2553231U /*0x26F58F*/);
      default:
        return Color.FromHex(16235535U /*0xF7BB0F*/);
    }
  }
}
