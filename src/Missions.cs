/*
 * Keeps the table of single-player missions, with one slot per numeric MissionID value, together
 * with the code that fills the table and reads it back. RegisterAllMissions empties the table,
 * builds every mission in turn and passes each one to Register. Register rejects the default ID or
 * a repeated one, runs each layout's deck through Utility.Refine and stores the mission. Once all
 * missions are stored, RegisterAllMissions checks each mission's three enemy unit slots against
 * Orange's per-slot point budgets and replaces Orange's deck with the merged enemy units.
 * GetMission, AllMissionIds and the three export methods all read that one static array, so they
 * find nothing until RegisterAllMissions has run. The exports walk the missions in ID order and
 * write a screenshot or a text table to the desktop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Provides access to all the pre-defined mission configurations.
/// </summary>
public static class Missions
{
    #region Public fields

    /// <summary>
    /// An array of all the missions, indexed by <see cref="MissionID"/>. Use <see cref="GetMission"/> to look one up.
    /// </summary>
    public static Mission[] MissionsById = new Mission[256];

    #endregion

    #region Public methods

    /// <summary>
    /// Registers a <see cref="Mission"/> instance with the single-player mission system.
    /// </summary>
    public static Mission Register(Mission mission)
    {
        // The default(MissionID) value is refused, so a Mission whose MissionId was never assigned
        // cannot take slot 0 of the table. The message calls that value 'None'.
        if (mission.MissionId == default(MissionID))
            throw new GameException("Mission ID may not be 'None'.");
        // A second registration under an ID that is already filled throws, except for
        // Z101_SkirmishPlaceholder, which may be overwritten any number of times.
        // RegisterAllMissions swaps in a fresh array before registering, so calling it again does
        // not trip this check. An ID whose integer value falls outside 0..255 fails here with
        // IndexOutOfRangeException, not with a GameException.
        if (MissionsById[(int) mission.MissionId] != null && mission.MissionId != MissionID.Z101_SkirmishPlaceholder)
            throw new GameException("Two missions may not have the same ID.");

        // Each Layout in UnitsByTeam has its Items rewritten in place, so the objects passed in
        // are changed by registration. A Layout that several missions share, such as
        // tempStandardPlayerSetup, goes through this loop once for every mission that uses it.
        foreach (Layout layout in mission.UnitsByTeam.AsReadOnlyList())
        {
            // Items is passed through Utility.Refine, keyed on each DeckItem's Unit and checked
            // against GameConstants.PlayableUnits, and ToArray copies the result into a new array.
            // A Layout built from the shared reinforcements4 array therefore no longer references
            // that array once it is registered. Orange's Items are later overwritten in
            // RegisterAllMissions by the merged enemy deck, and that deck is assigned directly
            // without going through this step.
            layout.Items = Utility.Refine<DeckItem, UnitType>(layout.Items, d => d.Unit, GameConstants.PlayableUnits).ToArray();
        }

        // The mission reaches the table only after both checks and the refinement have succeeded,
        // so a mission that throws above is never stored.
        MissionsById[(int) mission.MissionId] = mission;
        // Returns the same instance it was given, now holding refined Items, so the call can be
        // used inline.
        return mission;
    }

    /// <summary>
    /// Gets the <see cref="Mission"/> instance that corresponds to the specified mission ID.
    /// </summary>
    public static Mission GetMission(this MissionID mission)
    {
        // Indexes by the integer value of the ID. An ID outside the 256 slots throws
        // IndexOutOfRangeException before the null check below is reached.
        var result = MissionsById[(int) mission];
        // A null slot means nothing was registered under this ID. This is also the case before
        // RegisterAllMissions has run, or while it is still partway through filling its fresh
        // array.
        if (result == null)
            throw new GameException("The specified mission has not been registered.");
        // Mission is a reference type (the table is compared with null), so the caller receives
        // the stored object itself, and changes such as the deck rewrite in RegisterAllMissions
        // land in the table.
        return result;
    }

    /// <summary>
    /// Returns an enumerable of the IDs of all missions that are registered with the single-player system.
    /// </summary>
    public static IEnumerable<MissionID> AllMissionIds()
    {
        // This is an iterator, so MissionsById is read when enumeration starts, not when the
        // method is called. Slots are visited in index order, so IDs come out sorted by numeric
        // value and unfilled slots are skipped.
        foreach (Mission mission in MissionsById)
        {
            // The yielded MissionId always equals the slot index, because Register stores each
            // mission at the index of its own ID.
            if (mission != null)
                yield return mission.MissionId;
        }
    }

    /// <summary>
    /// Registers all the single-player missions and builds the enemy decks from the enemy units.
    /// </summary>
    public static void RegisterAllMissions()
    {
        // Builds an enemy entry with IsHidden set. Plain UnitType values in the Antagonists arrays
        // below become AntagonistUnit through an implicit conversion. Helper entries count toward
        // the same slot totals and end up in the same merged deck as plain entries.
        // ExportMissionStatistics leaves entries with IsHidden set out of visibleEnemyPoints.
        AntagonistUnit Helper(UnitType t)
        {
            return new AntagonistUnit { Unit = t, IsHidden = true };
        }

        // Six-item Blue deck passed as Items to C211A, C212A, C213A, C311A, C312A and C313A. The
        // same array object goes into all six Layouts, and Register then gives each Layout its own
        // refined copy.
        var reinforcements4 = new DeckItem[]
        {
            new DeckItem(UnitType.USA_Tank_M48_Patton, 2),
            new DeckItem(UnitType.USA_APC_M113_ACAV, 0),
            new DeckItem(UnitType.USA_Truck_M151_TOW, 0),
            new DeckItem(UnitType.USA_Truck_M151_M60_Mortar, 0),
            new DeckItem(UnitType.USA_Truck_M151_HMG, 0),
            new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse, 2)
        };

        // The whole array is replaced rather than cleared. Each call therefore starts from an
        // empty table and never hits Register's duplicate check, while any enumeration already
        // running over the old array keeps seeing the old missions.
        MissionsById = new Mission[256];

        #region Tutorial

        // C101 sets AntagonistFactory and no Antagonists. Its Orange Layout gets new int[3], so
        // all three of Orange's per-slot budgets are 0. Quantities arrays throughout this method
        // have three entries because the deck loop at the end indexes slots 0 to 2.
        Register(new Mission
        {
            MissionId = MissionID.C101,
            Scenario = new MapHolder("Field Training Exercise"),
            OffersEasyMode = false,
            Objective = MissionObjective.CreateControlPoints(false, false),
            AntagonistFactory = () => new OrangeAntagonist(),
            UnitsByTeam = new TeamValues<Layout>(
                new Layout
                {
                    Quantities = new[] { 10, 0, 0 },
                    Items = new DeckItem[]
                    {
                        new DeckItem(UnitType.USA_Tank_M60_Patton_Tutorial, 2),
                        new DeckItem(UnitType.USA_APC_M113_HMG_Tutorial, 2)
                    }
                },
                new Layout { Quantities = new int[3] }
            )
        });

        // Orange's budgets are {10, 0, 0}. The ten slot-0 entries must therefore have strengths
        // adding to exactly 10, and the two empty slots sum to 0, matching their budgets. After
        // merging, Orange's deck is Enemy_Truck_M220_M40 ×5, Enemy_Truck_M822_Standard ×4 and
        // Enemy_Truck_M220_HMG_Rocket ×1. Editing this list or changing a unit's Strength must
        // keep these totals, or RegisterAllMissions throws.
        Register(new Mission
        {
            MissionId = MissionID.C102,
            Scenario = new MapHolder("Close Combat"),
            OffersEasyMode = false,
            Antagonists = new AntagonistUnit[][] {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M220_HMG_Rocket
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]{}
                #endregion

            },
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 0, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 2),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Tutorial, 2)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 0, 0 },
                Cells = new[] { new Hex(13, 4), new Hex(13, 7), new Hex(13, 10), new Hex(13, 13), new Hex(16, 8), new Hex(18, 9) }
            }),
            Rules = MissionRules.AllowAmbushGuards
        });

        #endregion

        #region Campaign 1: Operation Marrakesh

        // Slot 0 holds only plain entries and slot 1 only Helper entries, against Orange budgets
        // of 10 and 5. Merging ignores both slot and IsHidden. Enemy_Truck_M822_Standard becomes
        // quantity 5 (3 from slot 0 plus 2 from slot 1). Enemy_Truck_M291 becomes 3,
        // Enemy_Truck_M220_HMG_Rocket 2 and Enemy_Truck_M220_M40 2. Rules combines two flags with
        // a bitwise OR.
        Register(new Mission
        {
            MissionId = MissionID.C111,
            Scenario = new MapHolder("Checkpoints Photo Ops"),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M220_M40,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M220_HMG_Rocket,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Truck_M822_Standard),
                    Helper(UnitType.Enemy_Truck_M822_Standard),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Rocket),
                    Helper(UnitType.Enemy_Truck_M291)
                },
                new AntagonistUnit[]{}
                #endregion

            },
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0, true),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard, 0),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor, 0)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Cells = new[] { new Hex(7, 15), new Hex(7, 9) }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups | MissionRules.AllowAmbushGuards
        });

        // Slot 0 mixes four plain entries and two Helper entries, and together they must reach
        // Orange's 15. Slots 1 and 2 are empty to match their budgets of 0. Merged,
        // Enemy_Tank_M60_Patton reaches 3 and Enemy_APC_M113_HMG 2. Enemy_APC_M113_HMG_RatioFlip
        // stays a separate item of 1, because merging compares exact UnitType values.
        Register(new Mission
        {
            MissionId = MissionID.C112,
            Scenario = new MapHolder("Patriot Do, Patriot Say"),
            StartPosition = (Maybe<Vector2>)new Vector2(2450f, 200f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0, true),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_Truck_M151_HMG)
                }
            }, new Layout
            {
                Quantities = new[] { 15, 0, 0 }
            }),
            Rules = MissionRules.ForceSmallCavalryGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_APC_M113_HMG_RatioFlip,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_APC_M113_HMG)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // The objective names Enemy_AirDefense_M192 and Enemy_AirDefense_Radar, and neither
        // appears in any antagonist slot, so neither is in Orange's merged deck or in the slot
        // totals. Slots 0 and 1 must total 10 and 5. Merged, Enemy_Truck_M291 is 4,
        // Enemy_Truck_M822_Standard 3, Enemy_Truck_M220_HMG_Missile 2 and the Cheyenne transport
        // 1.
        Register(new Mission
        {
            MissionId = MissionID.C113,
            Scenario = new MapHolder("Show Me What You're Made Of"),
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M220_HMG_Missile,
                    UnitType.Enemy_Truck_M220_HMG_Missile,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile),
                    Helper(UnitType.Enemy_Truck_M822_Standard)
                },
                new AntagonistUnit[]{}
                #endregion
            },
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_HMG),
                    new DeckItem(UnitType.USA_Truck_M151_TOW)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 0 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups
        });

        #endregion

        #region Campaign 2: Operation Istanbul

        // Slot 0's four plain entries must total 10, and slot 1's two Helper entries must total 5.
        // Enemy_Tank_M60_Patton appears in both slots and merges to a single item of 3. No Rules
        // value is assigned for this mission.
        Register(new Mission
        {
            MissionId = MissionID.C121,
            Scenario = new MapHolder("Plan Of The Syrians"),
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_APC_M113_HMG
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_Gun)
                },
                new AntagonistUnit[]{}
                #endregion
            },
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_TOW),
                    new DeckItem(UnitType.USA_Truck_M151_HMG),
                    new DeckItem(UnitType.USA_APC_M106)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 0 },
            })
        });

        // Blue's deck is written several items per line, but it is still one flat DeckItem array.
        // Orange's budgets are {10, 5, 0}. Merged, Enemy_Truck_M291 is 3 (2 plain plus 1 Helper),
        // Enemy_Truck_M822_Standard 2, Enemy_Truck_M220_HMG_Rocket 2, Enemy_Truck_M294 2 and
        // Enemy_Truck_M220_Mortar 1.
        Register(new Mission
        {
            MissionId = MissionID.C122,
            Scenario = new MapHolder("To Kill A Turk"),
            StartPosition = (Maybe<Vector2>)new Vector2(2283f, 200f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0, true), new DeckItem(UnitType.USA_APC_M113_Dragon),
                    new DeckItem(UnitType.USA_Truck_M813_Standard), new DeckItem(UnitType.USA_APC_M113_TOW),
                    new DeckItem(UnitType.USA_Artillery_M109), new DeckItem(UnitType.USA_Truck_M151_HMG),
                    new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 0 },
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M220_HMG_Rocket
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M822_Standard),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Rocket),
                    Helper(UnitType.Enemy_Truck_M220_Mortar)
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Orange's budgets are {10, 5, 0}. The merged deck keeps first-seen order:
        // Enemy_Truck_M291 2, Enemy_Truck_M294 2, Enemy_Truck_M822_Standard 2,
        // Enemy_Helicopter_OH31_Kichai_Gun 1, Enemy_Truck_M220_HMG_Missile 2,
        // Enemy_Truck_M220_Mortar 1. Four of the ten entries are Helper entries.
        Register(new Mission
        {
            MissionId = MissionID.C123,
            Scenario = new MapHolder("Khanzir!"),
            EarliestSaveVersion = 13,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 1, true), new DeckItem(UnitType.USA_Tank_M60_Patton),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard), new DeckItem(UnitType.USA_APC_M106),
                    new DeckItem(UnitType.USA_AirDefense_M163)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 0 }
            }),
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Helicopter_OH31_Kichai_Gun
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Missile),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Missile),
                    Helper(UnitType.Enemy_Truck_M220_Mortar)
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        #endregion

        #region Unused campaign

        // Registered with two empty Layouts and an objective check that always returns None, so
        // this check never reports a winner. ExportMissionStatistics skips this ID by name.
        Register(new Mission
        {
            MissionId = MissionID.DEPRECATED_C131,
            Scenario = new MapHolder("Bury Him In A Concrete Grave"),
            AntagonistFactory = () => new OrangeAntagonist(),
            UnitsByTeam = new TeamValues<Layout>(new Layout(), new Layout()),
            Objective =
                MissionObjective.CreateCompleteTutorial((screen, session) => (Maybe<Team>)MaybeHelper.None)
        });

        // Blue's budget is {10, 0, 10} and Orange's is {20, 0, 0}, so all ten entries sit in slot
        // 0 and must total 20. Merged deck: Enemy_Tank_M60_Patton 3, Enemy_APC_M113_HMG 2,
        // Enemy_APC_M113_HMG_RatioFlip 1, Enemy_Artillery_M109 1, Enemy_Truck_M220_HMG_Missile 3.
        Register(new Mission
        {
            MissionId = MissionID.C132,
            Scenario = new MapHolder("Suffer Some Shameless Graft"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] {10, 0, 10},
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0, true),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_Truck_M151_HMG),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Mines),
                    new DeckItem(UnitType.USA_Truck_M813_Mortar),
                    new DeckItem(UnitType.USA_Truck_M151_TOW)
                }
            }, new Layout
            {
                Quantities = new[] {20, 0, 0}
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_APC_M113_HMG_RatioFlip,
                    UnitType.Enemy_Artillery_M109,
                    UnitType.Enemy_Truck_M220_HMG_Missile,
                    UnitType.Enemy_Truck_M220_HMG_Missile,
                    UnitType.Enemy_Truck_M220_HMG_Missile,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_APC_M113_HMG)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // This mission sits in the region labelled as unused but is still registered, so
        // AllMissionIds yields it and all three exports include it. Orange's budgets are {10, 10,
        // 0}. Merged: Enemy_Truck_M294 3, Enemy_AirDefense_M42_Duster 2, Enemy_Truck_M822_Missile
        // 2, Enemy_Truck_M291 3, plus single Enemy_Truck_M822_Standard and Cheyenne attack items.
        Register(new Mission
        {
            MissionId = MissionID.C133,
            Scenario = new MapHolder("There Are No Fools"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 1, true),
                    new DeckItem(UnitType.USA_Tank_M60_Patton),
                    new DeckItem(UnitType.USA_APC_M113_Dragon),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 0 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Missile,
                    UnitType.Enemy_Truck_M822_Missile,
                },
                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Truck_M291),
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        #endregion Unused campaign

        #region Campaign 3: Operation Mongols

        // First of the six missions that use reinforcements4 as Blue's deck with a Blue budget of
        // {15, 0, 0}. Orange's budget is {0, 0, 10}, so slots 0 and 1 stay empty. The slot-2
        // entries, three plain ones and a Helper copy of each, must total 10, and each type merges
        // to quantity 2.
        Register(new Mission
        {
            MissionId = MissionID.C211A,
            Scenario = new MapHolder("Best Laid Plans of Syrians"),
            Objective = MissionObjective.CreateControlPoints(false, true),
            Environment = (MissionType)1,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = reinforcements4
            }, new Layout
            {
                Quantities = new[] { 0, 0, 10 }
            }),
            Rules = MissionRules.ForceSmallCavalryGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]{},
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M220_Mortar,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M294),
                    Helper(UnitType.Enemy_Truck_M220_Mortar),
                }
                #endregion
            }
        });

        // Same shape as C211A, with StartPosition set and no Rules. Slot 2 pairs
        // Enemy_Helicopter_OH31_Kichai_Gun, Enemy_Helicopter_OH31_Kichai_ATGM and
        // Enemy_AirDefense_M42_Duster each with a Helper copy, so each merges to 2, and together
        // they must total Orange's 10.
        Register(new Mission
        {
            MissionId = MissionID.C212A,
            Scenario = new MapHolder("Reinforcements"),
            StartPosition = (Maybe<Vector2>)new Vector2(721f, 300f),
            Objective = MissionObjective.CreateControlPoints(false, true),
            Environment = (MissionType)1,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = reinforcements4
            }, new Layout
            {
                Quantities = new[] { 0, 0, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]{},
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Helicopter_OH31_Kichai_Gun,
                    UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_Gun),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM),
                    Helper(UnitType.Enemy_AirDefense_M42_Duster),
                }
                #endregion
            }
        });

        // Slot 2 must again total 10. Merged: Enemy_Truck_M291 3 (two plain plus one Helper),
        // Enemy_Truck_M220_HMG_Rocket 1 and Enemy_Helicopter_UH4_Cheyenne_Attack 1.
        Register(new Mission
        {
            MissionId = MissionID.C213A,
            Scenario = new MapHolder("Help From The Heavens"),
            Objective = MissionObjective.CreateControlPoints(false, true),
            Environment = (MissionType)1,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = reinforcements4
            }, new Layout
            {
                Quantities = new[] { 0, 0, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]{},
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M220_HMG_Rocket,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Truck_M291),
                }
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 0}. Enemy_Tank_M60_Patton_Assault and
        // Enemy_Tank_M60_Patton are distinct types, and each merges to 2. The
        // Enemy_Truck_M220_Laser pair in slot 1 becomes one item of 2. The rest stay at 1:
        // M822_Modified_Standard, M822_Modified_Missile, Artillery_M109, M822_Standard and
        // M822_Missile.
        Register(new Mission
        {
            MissionId = MissionID.C221,
            Scenario = new MapHolder("Dragon Of LIZ"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 5 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 2, true),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_APC_M901_ITV),
                    new DeckItem(UnitType.USA_Truck_M151_HMG)
                },
            }, new Layout
            {
                Quantities = new[] { 10, 10, 0 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Artillery_M109),
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Missile,
                    UnitType.Enemy_Truck_M220_Laser,
                    UnitType.Enemy_Truck_M220_Laser
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 0}. Slot 0 is all plain entries, and slot 1 ends with two
        // Helper entries. Merged: Enemy_Truck_M294 3, Enemy_Truck_M291 3, Enemy_Truck_M822_Mortar
        // 1, Enemy_Helicopter_UH4_Cheyenne_Attack 1, and one each of the four M822 Standard and
        // Missile variants.
        Register(new Mission
        {
            MissionId = MissionID.C222,
            Scenario = new MapHolder("Desperation Finals"),
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton),
                    new DeckItem(UnitType.USA_APC_M2_Bradley),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_APC_M106),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 0 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Truck_M822_Missile
                },
                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M822_Mortar,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Truck_M291)
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // AirstrikeVoices is read from GameAccessors.GetSoundBank() while this object is built, so
        // RegisterAllMissions depends on the sound bank being reachable when it runs. Orange's
        // budgets are {20, 0, 5}, with slot 2 holding three entries that total 5. Merged:
        // Enemy_AirDefense_M42_Duster 4, Enemy_Tank_M60_Patton_Assault 2, Enemy_Tank_M60_Patton 2.
        Register(new Mission
        {
            MissionId = MissionID.C223,
            Scenario = new MapHolder("Mangal El-Din"),
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fza,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 0, 10 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 2, true),
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 2, true),
                    new DeckItem(UnitType.USA_APC_M3_Bradley),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_AirDefense_M163)
                }
            }, new Layout
            {
                Quantities = new[] { 20, 0, 5 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_APC_M113_Laser,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile,
                    UnitType.Enemy_Truck_M220_Mortar,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_APC_M113_HMG_RatioFlip)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster
                }
                #endregion
            }
        });

        // Orange's budgets are {15, 0, 0}, and the nine entries in slot 0 include three Helper
        // entries. Merged: Enemy_Truck_M291 3, Enemy_Truck_M822_Modified_Missile 2,
        // Enemy_APC_M54_MICV 2, and one each of Enemy_Helicopter_OH31_Kichai_Gun and
        // Enemy_AirDefense_M42_Duster.
        Register(new Mission
        {
            MissionId = MissionID.C232,
            Scenario = new MapHolder("Tharthar Lake"),
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fzb,
            StartPosition = (Maybe<Vector2>)new Vector2(1112f, 200f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 3),
                    new DeckItem(UnitType.USA_Helicopter_CH47_Chinook_Infantry),
                    new DeckItem(UnitType.USA_Helicopter_CH47_Chinook_M151),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Recon),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Mines)
                }
            }, new Layout
            {
                Quantities = new[] { 15, 0, 0 },
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_APC_M54_MICV,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_Gun),
                    Helper(UnitType.Enemy_AirDefense_M42_Duster)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 0}. The same types recur across slots 0 and 1, so the
        // merged deck is short: Enemy_Truck_M294 3, Enemy_Truck_M822_Modified_Missile 2, Cheyenne
        // attack 2, Cheyenne assault transport 2, Enemy_Artillery_M109 1.
        Register(new Mission
        {
            MissionId = MissionID.C233,
            Scenario = new MapHolder("Champion of LIZ"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 5 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 2, true),
                    new DeckItem(UnitType.USA_APC_M2_Bradley),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_APC_M901_ITV),
                    new DeckItem(UnitType.USA_Truck_M813_Mortar),
                    new DeckItem(UnitType.USA_AirDefense_M48_Chaparral)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 0 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Artillery_M109
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Orange's budget is {20, 0, 0}, all in slot 0. Merged: Enemy_Tank_M60_Patton 3,
        // Enemy_Helicopter_OH31_Kichai_ATGM 2, Enemy_APC_M113_HMG 2, Enemy_Truck_M220_Mortar 1,
        // Enemy_APC_M113_Laser 1. The statistics export counts 3 key enemies and 2 air threats
        // here.
        Register(new Mission
        {
            MissionId = MissionID.C241,
            Scenario = new MapHolder("All Your Tank Are Belong To Us"),
            StartPosition = (Maybe<Vector2>)new Vector2(1843f, 100f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M551_Sheridan),
                    new DeckItem(UnitType.USA_APC_M113_Dragon),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_APC_M106),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AirDefense)
                }
            }, new Layout
            {
                Quantities = new[] { 20, 0, 0 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
                    UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_Truck_M220_Mortar,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_APC_M113_Laser)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Twelve slot-0 entries must total Orange's 20. Merged: Enemy_Tank_M60_Patton_Assault 2,
        // Enemy_Tank_M60_Patton 2, Enemy_Truck_M822_Modified_Standard 2,
        // Enemy_Truck_M822_Modified_Missile 2, Enemy_Truck_M822_Mortar 2, and single
        // Enemy_Truck_M220_Laser and Enemy_AirDefense_M42_Duster.
        Register(new Mission
        {
            MissionId = MissionID.C242,
            Scenario = new MapHolder("Moth To A Flame"),
            StartPosition = (Maybe<Vector2>)new Vector2(3597f, 100f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M551_Sheridan),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_APC_M113_TOW),
                    new DeckItem(UnitType.USA_Truck_M151_M60_Mortar),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse)
                }
            }, new Layout
            {
                Quantities = new[] { 20, 0, 0 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Truck_M220_Laser,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Truck_M822_Mortar,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Tank_M60_Patton_Assault),
                    Helper(UnitType.Enemy_Truck_M822_Modified_Missile),
                    Helper(UnitType.Enemy_Truck_M822_Mortar)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 0}. Merged: Enemy_Truck_M291 3 (1 plain in slot 0 plus 2
        // Helper in slot 1), Enemy_Truck_M294 3, Enemy_Truck_M822_Modified_Standard 3,
        // Enemy_Truck_M822_Standard 2, Cheyenne attack 1.
        Register(new Mission
        {
            MissionId = MissionID.C243,
            Scenario = new MapHolder("Flying Cattle"),
            EarliestSaveVersion = 13,
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M551_Sheridan),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_TOW),
                    new DeckItem(UnitType.USA_APC_M106),
                    new DeckItem(UnitType.USA_Truck_M151_HMG),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 0 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Standard
                },
                new AntagonistUnit[] {
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
                    UnitType.Enemy_Truck_M294,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M822_Modified_Standard)
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // All three slots are used, with Orange budgets of {15, 10, 5}.
        // Enemy_Tank_M60_Patton_Assault appears once in each slot and merges to 3.
        // Enemy_APC_M54_MICV becomes 4, and Enemy_Tank_M60_Patton (two Helper entries),
        // Enemy_Truck_M220_Laser and Enemy_Artillery_M109 become 2 each.
        Register(new Mission
        {
            MissionId = MissionID.C251,
            Scenario = new MapHolder("Breaking A Black Snake"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 10 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 2, true),
                    new DeckItem(UnitType.USA_APC_M2_Bradley),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Mines)
                }
            }, new Layout
            {
                Quantities = new[] { 15, 10, 5 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_Truck_M220_Laser,
                    UnitType.Enemy_Artillery_M109,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Truck_M220_Laser),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Missile)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_APC_M54_MICV,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_APC_M54_MICV)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Artillery_M109
                }
                #endregion
            }
        });

        // Orange's budgets are {20, 0, 10}. Enemy_Truck_M291 is spread over three plain and one
        // Helper entry in slot 0 and three plain entries in slot 2, and merges to 7.
        // Enemy_AirDefense_M42_Duster merges to 4 and Enemy_Helicopter_OH31_Kichai_ATGM to 2.
        Register(new Mission
        {
            MissionId = MissionID.C252,
            Scenario = new MapHolder("Lost And Lost"),
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fzc,
            StartPosition = (Maybe<Vector2>)new Vector2(2629f, 100f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 0, 15 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0, true),
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 1, true),
                    new DeckItem(UnitType.USA_APC_M3_Bradley),
                    new DeckItem(UnitType.USA_APC_M113_Dragon),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AirDefense),
                    new DeckItem(UnitType.USA_APC_M106),
                }
            }, new Layout
            {
                Quantities = new[] { 20, 0, 10 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M220_Laser,
                    UnitType.Enemy_Truck_M220_Laser,
                    UnitType.Enemy_Truck_M822_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Missile,
                    UnitType.Enemy_Truck_M220_Mortar,
                    UnitType.Enemy_Truck_M220_Mortar,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM),
                    Helper(UnitType.Enemy_Truck_M822_Modified_Missile)
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster
                }
                #endregion
            }
        });

        // Orange's budgets are {15, 10, 10}. Merged: Enemy_Tank_M60_Patton 4,
        // Enemy_Truck_M220_HMG_Missile 4, Cheyenne attack 3, Cheyenne assault transport 2,
        // Enemy_Truck_M822_Modified_Standard 2, Enemy_Truck_M822_Modified_Missile 2,
        // Enemy_Truck_M822_Mortar 2.
        Register(new Mission
        {
            MissionId = MissionID.C253,
            Scenario = new MapHolder("Who's Buried In Grote's Tomb?"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 10 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 3, true),
                    new DeckItem(UnitType.USA_APC_M2_Bradley),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_APC_M901_ITV),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_AirDefense_M48_Chaparral),
                    new DeckItem(UnitType.USA_Truck_M151_HMG)
                }
            }, new Layout
            {
                Quantities = new[] { 15, 10, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Truck_M822_Mortar,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Truck_M822_Modified_Missile),
                    Helper(UnitType.Enemy_Truck_M822_Mortar)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
                    UnitType.Enemy_Truck_M220_HMG_Missile,
                    UnitType.Enemy_Truck_M220_HMG_Missile
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Missile),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Missile)
                }
                #endregion
            }
        });

        // Same pattern as C211A: Blue uses reinforcements4 with {15, 0, 0}, and Orange's only
        // budget is 10 in slot 2. Enemy_Truck_M291, Enemy_Truck_M294 and
        // Enemy_AirDefense_M42_Duster each appear once plain and once as Helper, so each merges to
        // 2.
        Register(new Mission
        {
            MissionId = MissionID.C311A,
            Scenario = new MapHolder("Blueprinted"),
            Objective = MissionObjective.CreateControlPoints(false, true),
            Environment = (MissionType)1,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = reinforcements4
            }, new Layout
            {
                Quantities = new[] { 0, 0, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]{},
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M294),
                    Helper(UnitType.Enemy_AirDefense_M42_Duster),
                }
                #endregion
            }
        });

        // Environment and Objective are listed in the reverse order from C311A, which makes no
        // difference in an object initializer. Each of the three slot-2 types merges to 2, and
        // together they must total 10.
        Register(new Mission
        {
            MissionId = MissionID.C312A,
            Scenario = new MapHolder("Grote Re-Deployed"),
            Environment = (MissionType)1,
            Objective = MissionObjective.CreateControlPoints(false, true),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = reinforcements4
            }, new Layout
            {
                Quantities = new[] { 0, 0, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]{},
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Helicopter_OH31_Kichai_Gun,
                    UnitType.Enemy_Truck_M220_HMG_Rocket,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_Gun),
                    Helper(UnitType.Enemy_Truck_M220_HMG_Rocket),
                }
                #endregion
            }
        });

        // Slot 2 pairs Cheyenne attack, Enemy_Truck_M220_Laser and Enemy_AirDefense_M42_Duster
        // with Helper copies, giving 2 of each, and they must total Orange's 10.
        Register(new Mission
        {
            MissionId = MissionID.C313A,
            Scenario = new MapHolder("Lost Amazon"),
            Environment = (MissionType)1,
            Objective = MissionObjective.CreateControlPoints(false, true),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = reinforcements4
            }, new Layout
            {
                Quantities = new[] { 0, 0, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]{},
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
                    UnitType.Enemy_Truck_M220_Laser,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Truck_M220_Laser),
                    Helper(UnitType.Enemy_AirDefense_M42_Duster),
                }
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 5}, and slot 2 holds only two Helper entries worth 5.
        // Enemy_Tank_M60_Patton_Assault appears four times across the slots and merges to 4.
        // Enemy_Truck_M822_Laser and Enemy_APC_M113_Laser merge to 2 each.
        Register(new Mission
        {
            MissionId = MissionID.C321,
            Scenario = new MapHolder("Centuriano"),
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            EarliestSaveVersion = 13,
            HasOrangeAirstrike = true,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 2),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M813_Mortar),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_APC_M901_ITV),
                    new DeckItem(UnitType.USA_AirDefense_M163)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 5 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Truck_M822_Laser,
                    UnitType.Enemy_Truck_M822_Laser,
                    UnitType.Enemy_APC_M113_HMG
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_APC_M113_Laser,
                    Helper(UnitType.Enemy_Tank_M60_Patton_Assault),
                    Helper(UnitType.Enemy_APC_M113_Laser)
                },
                new AntagonistUnit[]
                {
                    Helper(UnitType.Enemy_Tank_M60_Patton_Assault),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM)
                }
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 5}. Slot 2 repeats three Helper types from slot 1. Merged:
        // Enemy_Truck_M291 4, Enemy_Truck_M220_Laser 3, Enemy_APC_M54_MICV 3, Enemy_Truck_M294 2,
        // plus the OH31 gun and Cheyenne laser transport at 1.
        Register(new Mission
        {
            MissionId = MissionID.C322,
            Scenario = new MapHolder("Flying Sword"),
            Objective = MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_AirDefense_M192, UnitType.Enemy_AirDefense_Radar }),
            EarliestSaveVersion = 13,
            HasOrangeAirstrike = true,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton),
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 1, true),
                    new DeckItem(UnitType.USA_APC_M2_Bradley),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_Truck_M151_HMG)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 5 }
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_APC_M54_MICV
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Helicopter_OH31_Kichai_Gun,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Laser,
                    UnitType.Enemy_Truck_M220_Laser,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_APC_M54_MICV),
                    Helper(UnitType.Enemy_Truck_M220_Laser)
                },
                new AntagonistUnit[]
                {
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_APC_M54_MICV),
                    Helper(UnitType.Enemy_Truck_M220_Laser)
                }
                #endregion
            }
        });

        // Orange's budgets are {15, 5, 0}. Enemy_Tank_M60_Patton_Assault and
        // Enemy_AirDefense_M42_Duster each merge to 4, Enemy_Truck_M822_Modified_Missile to 2, and
        // Enemy_Helicopter_OH31_Kichai_ATGM to 1.
        Register(new Mission
        {
            MissionId = MissionID.C323,
            Scenario = new MapHolder("Passing The Torch"),
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fze,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 15, 0, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 3),
                    new DeckItem(UnitType.USA_Helicopter_CH47_Chinook_Infantry),
                    new DeckItem(UnitType.USA_Helicopter_CH47_Chinook_M151),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Recon),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Mines),
                }
            }, new Layout
            {
                Quantities = new[] { 15, 5, 0 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    Helper(UnitType.Enemy_Tank_M60_Patton_Assault),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster
                },
                new AntagonistUnit[]{}
                #endregion
            }
        });

        // Blue's deck holds Enemy_Truck_M822_VIP with quantity 5, and the objective asks for 4 of
        // that type to be delivered. Orange's budgets are {10, 5, 5}. Merged: Enemy_Truck_M291 4,
        // Enemy_Truck_M220_Mortar 4, Enemy_Helicopter_OH31_Kichai_ATGM 2, Enemy_APC_M113_HMG 2.
        Register(new Mission
        {
            MissionId = MissionID.C331,
            Scenario = new MapHolder("Late To The Party"),
            EarliestSaveVersion = 13,
            Objective = MissionObjective.CreateDeliverUnits(UnitType.Enemy_Truck_M822_VIP, 4),
            Environment = (MissionType)2,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M551_Sheridan), new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_APC_M113_TOW), new DeckItem(UnitType.USA_APC_M106),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AirDefense),
                    new DeckItem(UnitType.Enemy_Truck_M822_VIP, 5)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 5 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
                    UnitType.Enemy_Truck_M220_Mortar,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_APC_M113_HMG),
                    Helper(UnitType.Enemy_Truck_M220_Mortar)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_Truck_M220_Mortar
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM),
                    Helper(UnitType.Enemy_Truck_M220_Mortar)
                }
                #endregion
            }
        });

        // Same deliver objective and VIP quantities as C331. Each of the four enemy types appears
        // in two slots, so Orange's merged deck is four items of 2: Assault Patton, Cheyenne
        // missile transport, Patton and Cheyenne assault transport.
        Register(new Mission
        {
            MissionId = MissionID.C332,
            Scenario = new MapHolder("The Magnificent 5"),
            EarliestSaveVersion = 13,
            Objective = MissionObjective.CreateDeliverUnits(UnitType.Enemy_Truck_M822_VIP, 4),
            Environment = (MissionType)2,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M551_Sheridan),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_TOW),
                    new DeckItem(UnitType.USA_Truck_M151_M60_Mortar),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.Enemy_Truck_M822_VIP, 5)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 5 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile,
                    Helper(UnitType.Enemy_Tank_M60_Patton_Assault),
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Missile)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault)
                }
                #endregion
            }
        });

        // Orange's budgets are {10, 5, 5}. Enemy_Truck_M291 and Enemy_Truck_M294 each appear in
        // all three slots and merge to 4. Enemy_Truck_M220_Laser and Enemy_Truck_M220_Mortar merge
        // to 2 each.
        Register(new Mission
        {
            MissionId = MissionID.C333,
            Scenario = new MapHolder("Unfortunate Pest"),
            EarliestSaveVersion = 13,
            Objective = MissionObjective.CreateDeliverUnits(UnitType.Enemy_Truck_M822_VIP, 4),
            Environment = (MissionType)2,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 5, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M551_Sheridan),
                    new DeckItem(UnitType.USA_APC_M113_Dragon),
                    new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor),
                    new DeckItem(UnitType.USA_APC_M106),
                    new DeckItem(UnitType.USA_Truck_M151_HMG),
                    new DeckItem(UnitType.Enemy_Truck_M822_VIP, 5)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 5, 5 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M220_Laser,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M294),
                    Helper(UnitType.Enemy_Truck_M220_Laser)
                },
                new AntagonistUnit[]{
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M220_Mortar
                },
                new AntagonistUnit[] {
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M294),
                    Helper(UnitType.Enemy_Truck_M220_Mortar),
                }
                #endregion
            }
        });

        // Orange's budgets are {10, 10, 10}. Merged: Enemy_AirDefense_M42_Duster 4,
        // Enemy_Tank_M60_Patton_Assault 3, Enemy_Tank_M60_Patton 2, Enemy_Truck_M822_Laser 2,
        // Enemy_Artillery_M109 2, Enemy_Truck_M822_Modified_Missile 2, and single
        // Modified_Standard and OH31 ATGM items.
        Register(new Mission
        {
            MissionId = MissionID.C341,
            Scenario = new MapHolder("Institutional Plummet"),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 10, 10 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M60_Patton, 0, true),
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 2, true),
                    new DeckItem(UnitType.USA_APC_M113_Dragon),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_AirDefense_M163),
                    new DeckItem(UnitType.USA_Truck_M813_Standard),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Mines)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 10, 10 }
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Truck_M822_Laser),
                    Helper(UnitType.Enemy_AirDefense_M42_Duster)
                },
                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Truck_M822_Modified_Missile,
                    UnitType.Enemy_Truck_M822_Laser,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Artillery_M109)
                },
                new AntagonistUnit[] {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Helicopter_OH31_Kichai_ATGM,
                    UnitType.Enemy_Artillery_M109,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster,
                    UnitType.Enemy_AirDefense_M42_Duster
                }
                #endregion
            }
        });

        // Blue's budget is {10, 0, 15} and Orange's is {25, 0, 10}. Enemy_Truck_M291 appears six
        // times in slot 0 (three plain, three Helper) and twice in slot 2, and merges to 8.
        // Enemy_APC_M54_MICV merges to 4. The trailing comma after the last slot is allowed by C#
        // array initializers.
        Register(new Mission
        {
            MissionId = MissionID.C342,
            Scenario = new MapHolder("Shut The Door Please"),
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fzf,
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 0, 15 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 2, true),
                    new DeckItem(UnitType.USA_APC_M3_Bradley),
                    new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard),
                    new DeckItem(UnitType.USA_APC_M901_ITV),
                    new DeckItem(UnitType.USA_Truck_M813_Mortar),
                    new DeckItem(UnitType.USA_Truck_M151_HMG)
                }
            }, new Layout
            {
                Quantities = new[] { 25, 0, 10 },
            }),
            Rules = MissionRules.AllowCombinedArmsGroups,
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_APC_M113_HMG,
                    UnitType.Enemy_Truck_M220_Mortar,
                    UnitType.Enemy_Helicopter_OH31_Kichai_Gun,
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_Truck_M291),
                    Helper(UnitType.Enemy_APC_M113_Laser),
                    Helper(UnitType.Enemy_APC_M113_HMG),
                },
                new AntagonistUnit[]{},
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_Truck_M291,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_APC_M54_MICV,
                    UnitType.Enemy_Helicopter_OH31_Kichai_Gun
                },
                #endregion
            }
        });

        // Orange's budgets are {10, 15, 10}. Merged: Enemy_Truck_M822_Modified_Standard 4 (two of
        // them Helper entries), Enemy_Truck_M294 3, Cheyenne attack 3, and Enemy_Tank_M60_Patton,
        // Enemy_Tank_M60_Patton_Assault and Cheyenne assault transport at 2 each.
        Register(new Mission
        {
            MissionId = MissionID.C343,
            Scenario = new MapHolder("Aftermath"),
            StartPosition = (Maybe<Vector2>)new Vector2(1741f, 200f),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 10, 10, 10 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Tank_M1_Abrams, 3, true),
                    new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, 2, true),
                    new DeckItem(UnitType.USA_APC_M2_Bradley),
                    new DeckItem(UnitType.USA_APC_M113_HMG_Standard),
                    new DeckItem(UnitType.USA_Truck_M151_TOW),
                    new DeckItem(UnitType.USA_Artillery_M109),
                    new DeckItem(UnitType.USA_AirDefense_M48_Chaparral)
                }
            }, new Layout
            {
                Quantities = new[] { 10, 15, 10 },
            }),
            Antagonists = new AntagonistUnit[][]
            {
                #region POSSIBLE UNITS

                new AntagonistUnit[]
                {
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Truck_M294,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
                    UnitType.Enemy_Truck_M822_Modified_Standard
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton,
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack,
                    UnitType.Enemy_Truck_M822_Modified_Standard,
                    Helper(UnitType.Enemy_Tank_M60_Patton),
                    Helper(UnitType.Enemy_Truck_M822_Modified_Standard),
                    Helper(UnitType.Enemy_Truck_M822_Modified_Standard)
                },
                new AntagonistUnit[]
                {
                    UnitType.Enemy_Tank_M60_Patton_Assault,
                    UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault,
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack),
                    Helper(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Assault)
                }
                #endregion
            }
        });

        // Orange receives zero budgets and an explicitly empty Items array. Blue's only item is
        // USA_Truck_M813_Demolition, constructed with the argument 1. No Antagonists are assigned
        // here.
        Register(new Mission
        {
            MissionId = MissionID.C351,
            Scenario = new MapHolder("Esteban's Legacy"),
            OffersEasyMode = false,
            Objective = MissionObjective.CreateDestroyEnemyBunker(),
            UnitsByTeam = new TeamValues<Layout>(new Layout
            {
                Quantities = new[] { 5, 0, 0 },
                Items = new DeckItem[]
                {
                    new DeckItem(UnitType.USA_Truck_M813_Demolition, 1)
                }
            }, new Layout
            {
                Quantities = new int[]{ 0, 0, 0 },
                Items = new DeckItem[0]
            })
        });

        #endregion

        #region Displaced Territories

        // A single TeamValues instance is shared by every tutorial mission below and by Z102, so
        // all of them hold the same two Layout objects. Register refines those Layouts once per
        // mission, and the deck loop at the end writes Orange's Items onto the shared Layout once
        // per mission, so the last write is what every one of them sees.
        var tempStandardPlayerSetup = new TeamValues<Layout>(new Layout(), new Layout());

        // Blue wins once a unit of the given type exists that meets three conditions. It is owned
        // by default(Team). No unit lists it in ChildUnits, so a unit carried inside another unit
        // does not count. Its Location is contained in the map's GetCapturablePoints()
        // result. Until then the objective returns None. The nested GetUnits scan runs for every
        // candidate unit, so each check costs units × units.
        Func<UnitType, Func<MissionScreen, Session, Maybe<Team>>> destroyTargetOfType = unitType => (screen, session) =>
            session.GetUnits().Any(unit => unit.Owner == default(Team)
                                           && unit.Type == unitType
                                           && !session.GetUnits().Any(other => other.ChildUnits.Contains(unit))
                                           && session.CurrentMission().GetMap().GetCapturablePoints().Contains(unit.Location))
                ? (Maybe<Team>)Team.Blue
                : (Maybe<Team>)MaybeHelper.None;

        // Reports Blue as soon as no unit owned by Team.Orange is left. A map that starts with no
        // Orange units therefore reports Blue on the first check. Otherwise the result is None,
        // and no branch ever reports Orange.
        Func<MissionScreen, Session, Maybe<Team>> destroyAllEnemies = (screen, session) =>
            !session.GetUnits().Any(unit => unit.Owner == Team.Orange)
                ? (Maybe<Team>)Team.Blue
                : (Maybe<Team>)MaybeHelper.None;

        // Calling the curried lambda fixes the unit type and returns a new check delegate. Here
        // the target is USA_Truck_M813_Demolition, the same type that C351 deploys.
        var tmove = destroyTargetOfType(UnitType.USA_Truck_M813_Demolition);
        // The tutorial missions set VisionRange to GameConstants.DefaultMapSize, set IsTutorial,
        // and give a Notes key. IsTutorial is what excludes them from ExportMissionStatistics.
        Register(new Mission
        {
            MissionId = MissionID.T_Move,
            Scenario = new MapHolder("Derp, I Forget"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tmove),
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__MoveUnit"
        });

        // The same delegate instance serves T_Attack, T_MoveAndAttack, T_Airstrikes and
        // T_Camouflage. The local names differ, but all four point at destroyAllEnemies.
        var tattack = destroyAllEnemies;
        // Wins once every Orange unit is gone, through the shared destroyAllEnemies check wrapped
        // by CreateCompleteTutorial.
        Register(new Mission
        {
            MissionId = MissionID.T_Attack,
            Scenario = new MapHolder("Stop Those Syrians"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tattack),
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__AttackUnit"
        });

        var tmoveAndAttack = destroyAllEnemies;
        // Uses the same check and the same shared player setup as T_Attack, so the two missions
        // differ only in map, Notes and ID.
        Register(new Mission
        {
            MissionId = MissionID.T_MoveAndAttack,
            Scenario = new MapHolder("Combined Arms"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tmoveAndAttack),
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__MoveAndAttack"
        });

        // A separate closure over USA_Infantry_RifleTeam. T_MoveHelicopter builds another one with
        // the same type, so both tutorials succeed under identical conditions.
        var tmoveInfantry = destroyTargetOfType(UnitType.USA_Infantry_RifleTeam);
        Register(new Mission
        {
            MissionId = MissionID.T_MoveInfantry,
            Scenario = new MapHolder("Ex-Military Spotter"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tmoveInfantry),
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__MoveInfantry"
        });

        // Succeeds as soon as the screen's ActiveUnits holds at least one entry. A count of 0, or
        // any value at or below 0, keeps returning None.
        Func<MissionScreen, Session, Maybe<Team>> tshoot = (screen, session) =>
            screen.ActiveUnits.Count <= 0 ? (Maybe<Team>)MaybeHelper.None : MaybeHelper.Some(Team.Blue);
        // DisablesAbilities is set only for this tutorial, and its objective reads screen state
        // rather than session units.
        Register(new Mission
        {
            MissionId = MissionID.T_RulerTool,
            Scenario = new MapHolder("Recon Observer"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__Scouting",
            DisablesAbilities = true,
            Objective = MissionObjective.CreateCompleteTutorial(tshoot)
        });

        var tmoveHeli = destroyTargetOfType(UnitType.USA_Infantry_RifleTeam);
        // StartPosition is cast to Maybe<Vector2> in the same way as the campaign missions, and
        // the win condition is the rifle-team check from tmoveHeli.
        Register(new Mission
        {
            MissionId = MissionID.T_MoveHelicopter,
            Scenario = new MapHolder("Let's Go, Get Out!"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tmoveHeli),
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__HelicopterIndicatorStuff",
            StartPosition = (Maybe<Vector2>)new Vector2(1237f, 100f)
        });

        var tairstrikes = destroyAllEnemies;
        // The only tutorial with HasBlueAirstrike set. Its AirstrikeVoices, like every voice set
        // here, is read from the sound bank while RegisterAllMissions runs.
        Register(new Mission
        {
            MissionId = MissionID.T_Airstrikes,
            Scenario = new MapHolder("Ignorance Is a Bomb"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tairstrikes),
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fzd,
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__Artillery",
            StartPosition = (Maybe<Vector2>)new Vector2(3608f, 100f)
        });

        // CreateControlPoints is called with the arguments (true, false), the reverse of the
        // campaign missions' (false, true). Its result is assigned directly instead of being
        // wrapped in CreateCompleteTutorial.
        var tcp = MissionObjective.CreateControlPoints(true, false);
        Register(new Mission
        {
            MissionId = MissionID.T_ControlPoints,
            Scenario = new MapHolder("Victory Is Key"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = tcp,
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__ControlPoints"
        });

        var tcamo = destroyAllEnemies;
        // Shares destroyAllEnemies with three other tutorials.
        Register(new Mission
        {
            MissionId = MissionID.T_Camouflage,
            Scenario = new MapHolder("Can't Touch This"),
            VisionRange = GameConstants.DefaultMapSize,
            UnitsByTeam = tempStandardPlayerSetup,
            Objective = MissionObjective.CreateCompleteTutorial(tcamo),
            AntagonistFactory = () => new OrangeAntagonist(),
            IsTutorial = true,
            Notes = "__Camouflage"
        });

        // The check always returns None, so this objective never reports a winner through it.
        var tobjective = MissionObjective.CreateCompleteTutorial((screen, session) => (Maybe<Team>)MaybeHelper.None);
        // Not marked IsTutorial, so ExportMissionStatistics excludes it by its ID instead. The
        // ArtSet cast and the Music track are set only on this mission.
        Register(new Mission
        {
            MissionId = MissionID.Z102_AnimationTestMission,
            Scenario = new MapHolder("[Development] BossMeshInDev"),
            Objective = tobjective,
            AntagonistFactory = () => new OrangeAntagonist(),
            UnitsByTeam = tempStandardPlayerSetup,
            HasBlueAirstrike = true,
            AirstrikeVoices = GameAccessors.GetSoundBank().Groups.AirstrikeVoiceSets.fzg,
            ArtSet = (DetailLevel)1,
            Music = GameAccessors.GetSoundBank().MusicTracks.gas,
            Description = "BossMeshInDev"
        });

        #endregion Displaced Territories

        // Build the enemy decks from the enemy units of each mission.
        foreach (var missionId in AllMissionIds())
        {
            // Cannot throw here, because every ID comes from AllMissionIds and therefore has a
            // stored mission.
            var m = missionId.GetMission();
            // Holds one DeckItem per distinct UnitType in first-seen order. This order is the
            // order of Orange's final deck.
            var noBad = new List<DeckItem>();
            // The three slots are fixed. Antagonists and Orange's Quantities each need at least
            // three entries, or indexing throws.
            for (int i = 0; i < 3; i++)
            {
                // An empty slot sums to 0, so it passes only against a budget of 0. For C111, the
                // strengths of slot 1's four Helper entries must add to exactly Quantities[1] = 5.
                // A mismatch throws with some missions already processed and their Orange decks
                // already rewritten, because the loop runs in ID order.
                if (m.Antagonists[i].Sum(s => UnitTypes.GetDefinition(s.Unit).Strength) != m.UnitsByTeam.Get(Team.Orange).Quantities[i])
                    throw new GameException("The point counts for individual decks don't match the total point count.");

                // Every entry counts once, whether plain or Helper. IsHidden and the slot number
                // are not carried into the merged deck.
                foreach (var item in m.Antagonists[i])
                {
                    var found = false;
                    // Linear search over the items merged so far. This is quadratic in the number
                    // of distinct types, which is at most a few dozen per mission here.
                    foreach (var bad in noBad)
                    {
                        // Types match only on exact equality, so variants such as
                        // Enemy_Tank_M60_Patton and Enemy_Tank_M60_Patton_Assault stay separate
                        // items.
                        if (bad.Unit == item.Unit)
                        {
                            // DeckItem is a reference type, since a field of the loop variable is
                            // assigned here, so this bumps the count on the item already in noBad.
                            // GetValue is safe because every item in noBad was created with
                            // quantity 1 below.
                            bad.Quantity = (Maybe<int>)(bad.Quantity.GetValue() + 1);
                            found = true;
                            // The first match is the only one, since each type is added to noBad
                            // at most once.
                            break;
                        }
                    }
                    if (!found)
                    {
                        // A type not yet seen starts at quantity 1. For C111,
                        // Enemy_Truck_M822_Standard is added here at its first slot-0 entry and
                        // then reaches 5 through the branch above.
                        noBad.Add(new DeckItem(item.Unit, 1));
                    }
                }
            }
            // Overwrites whatever Orange Items the mission was defined with, and this happens
            // after Register's refinement, so the merged deck is not refined. Missions sharing a
            // Layout, as the tutorials do, all end up with the deck written last.
            m.UnitsByTeam.Get(Team.Orange).Items = noBad.ToArray();
        }
    }

    /// <summary>
    /// Renders a screenshot of each mission together with its enemy units to a folder on the desktop.
    /// </summary>
    public static void ExportMissionScreenshots()
    {
        // Both settings are changed through SetAndSave on the active session, and this method
        // never sets them back.
        SessionAccess.GetActiveSession().ShowNames.SetAndSave(false);
        SessionAccess.GetActiveSession().ShowChat.SetAndSave(true);

        // Output goes to a folder named IndexUnitScreenshots on the current user's desktop.
        var desktopDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
            "IndexUnitScreenshots");
        // Directory.CreateDirectory does nothing when the folder already exists, so reruns write
        // into the same folder and replace files with matching names.
        Directory.CreateDirectory(desktopDirectory);

        // A single 4510×2160 canvas is reused for every mission. RenderWithClear below clears it
        // to black at the start of each pass.
        var canvas = new CachedCanvas(new Index2(4510, 2160), false, false);
        foreach (var mission in AllMissionIds())
        {
            // Sprite state is saved for the duration of one mission's drawing and restored when
            // the using block ends, before Flush.
            using (SpriteBatch.SaveState())
            {
                // Combines an offset of 2280 on Y with a scale of -1 on Y, which flips the
                // vertical axis for everything drawn in this block.
                var transform = Matrix4.Translation(new Vector2(0f, 2280f)) * Matrix4.Scale(new Vector3(1f, -1f, 1f));
                // RenderWithClear(Color.Black) wipes the shared canvas before it becomes the
                // scaled target, so nothing from the previous mission survives.
                SpriteBatch.SetTargetScaled(canvas.RenderWithClear(Color.Black), transform);
                // A MissionScreen for the mission is built with Team.Blue and given one Update
                // with 0 elapsed time while the canvas is the sprite target. The screen object is
                // not kept afterwards.
                new MissionScreen(MissionContext.ForMission(mission, false), Team.Blue, 0ul).Update(0f);

                // Clear the part that is out of bounds
                SpriteBatch.DrawRectangleBounds(Color.Black, Bounds2.WithSize(InputHelper.ScreenWidth, 120f, canvas.GetWidth() - InputHelper.ScreenWidth, canvas.GetHeight()));

                // ToList copies Orange's Items into a new list. The variant entries added below
                // therefore extend only this local list and leave the mission's deck untouched.
                var deck = Missions.GetMission(mission).UnitsByTeam.Get(Team.Orange).Items.ToList();

                var expandLookup = new Dictionary<UnitType, int>(); // A lookup from a unit we'll draw to how many of those units there will be
                // Folds every deck item's variants into the lookup, adding the item's full
                // quantity to each variant.
                foreach (var item in deck)
                {
                    // An item contributes once for each variant its definition lists. An item of
                    // quantity 3 with two variants adds 3 to each of them.
                    foreach (var expanded in UnitTypes.GetDefinition(item.Unit).Variants)
                    {
                        // A missing key reads as 0 through GetMaybe. If items of quantity 5 and 2
                        // both list variant X, X ends at 7.
                        expandLookup[expanded] = expandLookup.GetMaybe(expanded).GetValueOrDefault(0) + item.Quantity.GetValue();
                    }
                }

                foreach (var expandedKvp in expandLookup)
                {
                    // Variant totals are appended after the original items, so the panels show
                    // both the deck's own entries and the expanded variants.
                    deck.Add(new DeckItem(expandedKvp.Key, expandedKvp.Value));
                }

                var position = new Vector2(3868f, 2088f);
                // The second OrderBy is a full stable re-sort, not a ThenBy. Non-infantry items
                // (key false) come before infantry items (key true), and within each group the
                // descending-quantity order from the first sort is kept. For quantities 5, 2 and
                // 4, with the 4 being infantry, the order is 5, 2, then 4.
                foreach (var item in deck.OrderByDescending(a => a.Quantity.GetValue()).OrderBy(a => UnitTypes.GetDefinition(a.Unit).Movement == MovementRules.Infantry))
                {
                    // Both writes go to the object returned by GetDefinition just before its panel
                    // is drawn. Strength takes the panel's count, not the unit's cost.
                    UnitTypes.GetDefinition(item.Unit).IsSuppressive = true;
                    UnitTypes.GetDefinition(item.Unit).Strength = item.Quantity.GetValue();

                    // DrawUnitPanel reports the panel's bounds through this out parameter, and
                    // only its Height is used to place the next panel.
                    Bounds2 bounds;
                    Maybe<UnitAmount> amount;
                    StyleFactory.DrawUnitPanel(item.Unit, Team.Orange, Team.Blue, Mirror.X, position,
                        (AbilityState)1, 0, (Maybe<int>)MaybeHelper.None, false, 0f, false, out bounds, out amount);

                    // Each step adds a 10-unit gap to the panel's height. With a panel 80 high,
                    // the next panel starts at Y = 2088 − 90 = 1998.
                    var height = bounds.Height + 10f;
                    // Y decreases panel by panel under the flipped transform set above, so the
                    // panels stack in one column starting at X 3868.
                    position.Y -= height;
                }
            }

            // Pending sprites are flushed only after the state block has closed, and this must
            // happen before the target's pixels are read below.
            SpriteBatch.Flush();
            // Named after the MissionID's ToString value, so each mission gets its own file and a
            // rerun replaces the earlier one.
            var fileName = Path.Combine(desktopDirectory, mission + ".png");
            // TakeTarget(true) hands over the canvas's rendered texture, and its pixels are read
            // back and written at quality 100.
            RenderBridge.ReadTexturePixels(canvas.TakeTarget(true).Texture).SaveJpeg(fileName, 100);
        }
    }

    /// <summary>
    /// Writes a table of the enemy units of each mission and their point costs to the desktop.
    /// </summary>
    public static void ExportMissionSummaries()
    {
        // Collects every line in memory and writes the whole table in one call at the end.
        var lines = new List<string>();
        foreach (var mission in AllMissionIds())
        {
            var md = mission.GetMission();
            // This sum is over Orange's per-slot budgets. For C111, {10, 5, 0} gives 15.
            var playerPoints = md.UnitsByTeam.Get(Team.Orange).Quantities.Sum();
            // Each merged item contributes strength × quantity, with a missing quantity counting
            // as 0. When the deck check in RegisterAllMissions passed with the same strengths,
            // this equals the sum on the line above.
            var enemyPoints = md.UnitsByTeam.Get(Team.Orange).Items.Sum(a => UnitTypes.GetDefinition(a.Unit).Strength * a.Quantity.GetValueOrDefault(0));
            // The format string comes from ResourceStrings.DecodeString and takes four arguments.
            // The fourth is empty when the two totals match, and otherwise a marker asking for the
            // definition to be checked by hand.
            lines.Add(string.Format(ResourceStrings.DecodeString(604529720), enemyPoints, playerPoints, mission,
                playerPoints == enemyPoints ? string.Empty : " : MANUALLY LOOK AT THIS MISSION DEFINITION"));

            // Writes one line per unit instance rather than per deck item. C111's merged
            // quantities 2, 5, 2 and 3 give 12 lines.
            foreach (var value in md.UnitsByTeam.Get(Team.Orange).Items)
            {
                // Repeats the line quantity times, and an item without a quantity writes nothing.
                for (int i = 0; i < value.Quantity.GetValueOrDefault(0); i++)
                {
                    var type = UnitTypes.GetDefinition(value.Unit);
                    // Writes the unit's cost and a pattern that matches any text containing the
                    // type's name.
                    lines.Add($"cost={type.Strength}, pattern=\".*{type.Type}.*\"");
                }
            }
            // A blank line separates one mission's block from the next.
            lines.Add(string.Empty);
        }
        // File.WriteAllLines creates UnitCostsTable.txt on the desktop or replaces the existing
        // file completely.
        File.WriteAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "UnitCostsTable.txt"), lines);
    }

    /// <summary>
    /// Writes a table of statistics about the player's and the enemy's forces in each regular mission to the desktop.
    /// </summary>
    public static void ExportMissionStatistics()
    {
        var lines = new List<string>();
        // A fixed header line comes first. Every later line comes from the format call at the end
        // of the loop, one per mission that passes the filter.
        lines.Add(
            "cost, unit, how many points you get for destroying that unit if you win the match"
        );
        foreach (var mission in AllMissionIds())
        {
            var md = mission.GetMission();
            // Skips every mission with IsTutorial set, plus DEPRECATED_C131 and
            // Z102_AnimationTestMission by ID. C101, C102 and C351 are not marked as tutorials, so
            // they stay in.
            if (md.IsTutorial || mission == MissionID.DEPRECATED_C131 || mission == MissionID.Z102_AnimationTestMission)
                continue;

            // Blue's three budgets are summed. C233's {5, 10, 5} gives 20.
            var playerPoints = md.UnitsByTeam.Get(Team.Blue).Quantities.Sum();
            // score starts at the player's budget and is adjusted by 5 for each rule below. For
            // example, C223 has Blue { 10, 0, 10 } = 20, and HasBlueAirstrike raises it to 25. C331
            // has Blue { 10, 5, 0 } = 15, and the deliver objective lowers it to 10.
            var score = playerPoints;
            // Adds the strengths of every entry in all three slots, Helper entries included.
            // Whenever the deck check in RegisterAllMissions passed with the same strengths, this
            // equals the sum of Orange's Quantities, for example 20 for C233's {10, 10, 0}.
            var enemyPoints = md.Antagonists.SelectMany(a => a).Sum(u => UnitTypes.GetDefinition(u.Unit).Strength);
            // Leaves out entries with IsHidden set, which here come only from Helper. In C111 the
            // whole of slot 1 is Helper entries worth Orange's 5, so this comes to 10 of the total
            // 15 if the plain entries are not hidden.
            var visibleEnemyPoints = md.Antagonists.SelectMany(a => a).Where(u => !u.IsHidden).Sum(u => UnitTypes.GetDefinition(u.Unit).Strength);

            var description = string.Empty;
            // Dispatch receives one handler for each of five objective kinds. Only the deliver
            // handler changes score, and the tutorial handler leaves description empty.
            md.Objective.Dispatch(
                controlPoints => description = controlPoints.Contested ? ResourceStrings.DecodeString(604535708) : ResourceStrings.DecodeString(604535726),
                destroy => description = ResourceStrings.DecodeString(604535696),
                deliver =>
                {
                    description = ResourceStrings.DecodeString(604535686);
                    score -= 5;
                },
                tutorial => { },
                turns => description = ResourceStrings.DecodeString(604535797));

            // All returns true for an empty Items array, so a Blue layout with no items is treated
            // like an all-helicopter deck and also receives the −5.
            if (md.UnitsByTeam.Get(Team.Blue).Items.All(a => UnitTypes.GetDefinition(a.Unit).IsHelicopter()))
            {
                // This overwrites any description the objective handler set, so an all-helicopter
                // mission shows only this label.
                description = ResourceStrings.DecodeString(604530070);
                score -= 5;
            }

            // Stays empty unless Blue has an airstrike.
            var flag = string.Empty;
            // HasBlueAirstrike adds 5 whatever the objective; it can cancel the all-helicopter −5,
            // as in C232 (15 − 5 + 5 = 15).
            if (md.HasBlueAirstrike)
            {
                flag = ResourceStrings.DecodeString(604530049);
                score += 5;
            }

            // Counts variants per entry, repeats included. Two entries of a type with three
            // variants add 6.
            var variantCount = md.Antagonists.SelectMany(a => a).SelectMany(u => UnitTypes.GetDefinition(u.Unit).Variants).Count();
            // Counts entries, not distinct types, of the two Patton types and Enemy_Truck_M291.
            // C241 has two plain Pattons and one Helper Patton, which gives 3.
            var keyEnemies = md.Antagonists.SelectMany(a => a).Count(u =>
                u.Unit == UnitType.Enemy_Tank_M60_Patton || u.Unit == UnitType.Enemy_Tank_M60_Patton_Assault || u.Unit == UnitType.Enemy_Truck_M291);
            // Counts Cheyenne attack and OH31 ATGM entries across all slots. C241's two OH31 ATGM
            // entries give 2.
            var airThreats = md.Antagonists.SelectMany(a => a).Count(u =>
                u.Unit == UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack || u.Unit == UnitType.Enemy_Helicopter_OH31_Kichai_ATGM);

            var playerItems = md.UnitsByTeam.Get(Team.Blue).Items;
            // The four checks below run in order and each match overwrites the previous one, so
            // the last matching type wins. Priority from low to high is USA_Truck_M151_HMG,
            // Chaparral, USA_AirDefense_M163, then USA_Truck_M151_M60_AirDefense. C243 lists both
            // the M151 HMG and the M163, so it gets the M163 label.
            var airDefense = string.Empty;
            if (playerItems.Any(a => a.Unit == UnitType.USA_Truck_M151_HMG))
                airDefense = ResourceStrings.DecodeString(604530171);
            if (playerItems.Any(a => a.Unit == UnitType.USA_AirDefense_M48_Chaparral))
                airDefense = ResourceStrings.DecodeString(604530156);
            if (playerItems.Any(a => a.Unit == UnitType.USA_AirDefense_M163))
                airDefense = ResourceStrings.DecodeString(604530140);
            if (playerItems.Any(a => a.Unit == UnitType.USA_Truck_M151_M60_AirDefense))
                airDefense = ResourceStrings.DecodeString(604530131);

            // Thirteen values go in this fixed order into a format string from
            // ResourceStrings.DecodeString. The two differences are total and visible enemy points
            // minus the adjusted score.
            lines.Add(string.Format(ResourceStrings.DecodeString(604530113), new object[]
            {
                mission, description, flag, playerPoints, score, enemyPoints, enemyPoints - score,
                visibleEnemyPoints, visibleEnemyPoints - score, variantCount, keyEnemies, airThreats, airDefense
            }));
        }
        // File.WriteAllLines creates or fully replaces ExperienceTable.txt on the desktop.
        File.WriteAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ExperienceTable.txt"), lines);
    }
    #endregion
}
