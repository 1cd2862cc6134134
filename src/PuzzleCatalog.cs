/*
 * Registers the fixed set of puzzle definitions in an array indexed by PuzzleID, then fills in
 * each one's description and hint. Initialize must run before GetPuzzle; it replaces the whole
 * array, so running it again does not hit the duplicate check in Register. The descriptions come
 * from Titles, matched by position with the order of EnumeratePuzzleIds. Each hint is a string of
 * pseudo-random characters as long as its title, generated from a seed derived from the puzzle id,
 * so the same id always gets the same hint.
 */
using System.Collections.Generic;

public static class PuzzleCatalog
{
    /// <summary>
    /// Entry i belongs to the i-th id yielded by EnumeratePuzzleIds, so both lists must keep the
    /// same length and order.
    /// </summary>
    public static string[] Titles = new string[16] {
        "METALLIC",
        "TERRAIN",
        "FOUR",
        "AMOUR",
        "CANNON",
        "ELEVEN",
        "ENIGMA",
        "CONTEMPT",
        "METRONOME",
        "OMEGALUL",
        "CIRCUIT",
        "DAMNATION",
        "POLYTERRAIN",
        "ALQABID",
        "WHALE",
        "UNSOUND"
    };

    /// <summary>
    /// The slot is the numeric PuzzleID, so an id of 256 or more would fall outside the array.
    /// </summary>
    public static PuzzleDefinition[] Puzzles = new PuzzleDefinition[256];

    /// <summary>
    /// Rejects None and any id whose slot is already filled, so each id is registered at most once
    /// per Initialize.
    /// </summary>
    private static PuzzleDefinition Register(PuzzleDefinition puzzle)
    {
        if (puzzle.Id == PuzzleID.None)
            throw new GameException("ID must not be None");
        if (PuzzleCatalog.Puzzles[(int)puzzle.Id] != null)
            throw new GameException("Already exists!");
        PuzzleCatalog.Puzzles[(int)puzzle.Id] = puzzle;
        return puzzle;
    }

    /// <summary>
    /// Written as an extension, so it can be called as id.GetPuzzle(); an empty slot throws instead
    /// of returning null.
    /// </summary>
    public static PuzzleDefinition GetPuzzle(this PuzzleID id)
    {
        PuzzleDefinition puzzle = PuzzleCatalog.Puzzles[(int)id];
        if (puzzle == null)
            throw new GameException("Not found PuzzleDefinition");
        return puzzle;
    }

    /// <summary>
    /// Yields all 16 registered ids, tutorials first, including hidden and disabled ones; the
    /// Titles pairing depends on this order.
    /// </summary>
    public static IEnumerable<PuzzleID> EnumeratePuzzleIds()
    {
        yield return PuzzleID.T1_New;
        yield return PuzzleID.T2;
        yield return PuzzleID.T3;
        yield return PuzzleID.T4;
        yield return PuzzleID.P1;
        yield return PuzzleID.P2;
        yield return PuzzleID.P3;
        yield return PuzzleID.P4;
        yield return PuzzleID.P5;
        yield return PuzzleID.P6;
        yield return PuzzleID.P7;
        yield return PuzzleID.P8;
        yield return PuzzleID.P9;
        yield return PuzzleID.P10;
        yield return PuzzleID.P11;
        yield return PuzzleID.P12;
    }

    public static void Initialize()
    {
        PuzzleCatalog.Puzzles = new PuzzleDefinition[256];
        // The 13-part palette used by P1 to P12; all twelve definitions share this one array
        // instance, so changing an element through one definition changes it for all of them.
        PuzzlePartID[] puzzlePartIdArray = new PuzzlePartID[13]
        {
          PuzzlePartID.Straight,
          PuzzlePartID.BendDown,
          PuzzlePartID.BendUp,
          PuzzlePartID.Amplifier,
          PuzzlePartID.FilterHighPass,
          PuzzlePartID.FilterBandPass,
          PuzzlePartID.FilterLowPass,
          PuzzlePartID.ShifterUp,
          PuzzlePartID.ShifterDown,
          PuzzlePartID.TapDown,
          PuzzlePartID.TapUp,
          PuzzlePartID.SplitterDown,
          PuzzlePartID.MixerDown
        };

        // The four tutorial puzzles are the only required ones, and only the first is hidden; each
        // supplies its own smaller palette and leaves Signal unset.
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.T1_New,
            Name = "Tutorial",
            IsRequired = true,
            IsHidden = true,
            Signals = new PuzzleSignal[2]
            {
                new PuzzleSignal(new int[9]{ 1, 1, 1, 1, 1, 1, 1, 1, 1 }),
                new PuzzleSignal(new int[9]{ 2, 2, 2, 2, 2, 2, 2, 2, 2 })
            },
            Parts = new PuzzlePartID[3]
            {
          PuzzlePartID.Amplifier,
          PuzzlePartID.TapUp,
          PuzzlePartID.TapDown
            }
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.T2,
            Name = "Gravity",
            IsRequired = true,
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 1, 1, 1, 0, 0, 0, 1, 1, 1})
            },
            Parts = new PuzzlePartID[7]
            {
                PuzzlePartID.Amplifier,
                PuzzlePartID.FilterHighPass,
                PuzzlePartID.FilterBandPass,
                PuzzlePartID.FilterLowPass,
                PuzzlePartID.TapUp,
                PuzzlePartID.TapDown,
                PuzzlePartID.MixerDown
            }
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.T3,
            Name = "Evolution",
            IsRequired = true,
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 1, 1, 1, 0, 0, 0, 1, 1, 1})
            },
            Parts = new PuzzlePartID[6]
            {
                PuzzlePartID.Amplifier,
                PuzzlePartID.ShifterUp,
                PuzzlePartID.ShifterDown,
                PuzzlePartID.TapUp,
                PuzzlePartID.TapDown,
                PuzzlePartID.MixerDown
            }
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.T4,
            Name = "Multiply",
            IsRequired = true,
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 2, 1, 2, 2, 1, 2, 2, 1, 2 })
            },
            Parts = new PuzzlePartID[8]
            {
                PuzzlePartID.Straight,
                PuzzlePartID.BendDown,
                PuzzlePartID.BendUp,
                PuzzlePartID.Amplifier,
                PuzzlePartID.SplitterDown,
                PuzzlePartID.TapUp,
                PuzzlePartID.TapDown,
                PuzzlePartID.MixerDown
            }
        });

        // Unlike the tutorials, most of the P puzzles also set Signal as well as Signals.
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P1,
            Signal = new PuzzleSignal(new int[9]{ 1, 0, 1, 0, 2, 0, 1, 0, 1}),
            Signals = new PuzzleSignal[2]
            {
                new PuzzleSignal(new int[9]{ 0, 0, 0, 0, 2, 0, 0, 0, 0}),
                new PuzzleSignal(new int[9]{1, 1, 1, 1, 2, 1, 1, 1, 1 })
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P2,
            Signal = new PuzzleSignal(new int[9]{ 0, 2, 0, 0, 2, 0, 0, 2, 0}),
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 0, 2, 2, 2, 2, 2, 2, 2, 0})
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P3,
            Signal = new PuzzleSignal(new int[9]{ 1, 0, 1, 0, 2, 0, 1, 0, 1}),
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{1, 2, 1, 2, 1, 2, 1, 2, 1 })
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P4,
            Signal = new PuzzleSignal(new int[9]{ 1, 0, 1, 0, 2, 0, 1, 0, 1}),
            Signals = new PuzzleSignal[2]
            {
                new PuzzleSignal(new int[9]{ 0, 0, 0, 1, 2, 1, 0, 0, 0}),
                new PuzzleSignal(new int[9]{0, 0, 0, 1, 2, 1, 0, 0, 0 })
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P5,
            Signal = new PuzzleSignal(new int[9]{ 0, 2, 0, 0, 2, 0, 0, 2, 0}),
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 0, 2, 0, 2, 1, 2, 0, 2, 0})
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P6,
            Signal = new PuzzleSignal(new int[9]{ 1, 0, 1, 0, 2, 0, 1, 0, 1}),
            Signals = new PuzzleSignal[5]
            {
                new PuzzleSignal(new int[9]{ 0, 0, 0, 0, 2, 0, 0, 0, 0}),
                new PuzzleSignal(new int[9]{ 2, 0, 2, 0, 0, 0, 0, 0, 0}),
                new PuzzleSignal(new int[9]{ 0, 0, 2, 0, 0, 0, 0, 0, 2}),
                new PuzzleSignal(new int[9]{ 0, 0, 0, 0, 0, 0, 2, 0, 2}),
                new PuzzleSignal(new int[9]{ 2, 0, 0, 0, 0, 0, 2, 0, 0})
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P7,
            Signal = new PuzzleSignal(new int[9]{ 1, 2, 1, 2, 2, 2, 1, 2, 1}),
            Signals = new PuzzleSignal[2]
            {
                new PuzzleSignal(new int[9]{ 0, 2, 0, 2, 2, 2, 0, 2, 0}),
                new PuzzleSignal(new int[9] { 2, 1, 2, 1, 1, 1, 2, 1, 2 })
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P8,
            Signal = new PuzzleSignal(new int[9]{ 0, 2, 0, 0, 2, 0, 0, 2, 0}),
            Signals = new PuzzleSignal[2]
            {
                new PuzzleSignal(new int[9]{ 1, 0, 0, 0, 1, 0, 0, 0, 1}),
                new PuzzleSignal(new int[9]{ 0, 0, 1, 0, 1, 0, 1, 0, 0 })
            },
            Parts = puzzlePartIdArray
        });
        // P9 and P12 are registered and given titles and hints like the others, but their
        // IsEnabled is false.
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P9,
            Signal = new PuzzleSignal(new int[9]{ 0, 0, 2, 0, 2, 0, 2, 0, 0}),
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 0, 2, 0, 2, 2, 2, 0, 2, 0})
            },
            Parts = puzzlePartIdArray,
            IsEnabled = false
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P10,
            Signal = new PuzzleSignal(new int[9]{ 1, 2, 1, 2, 2, 2, 1, 2, 1}),
            Signals = new PuzzleSignal[2]
            {
                new PuzzleSignal(new int[9]{ 1, 1, 1, 0, 1, 0, 1, 1, 1}),
                new PuzzleSignal(new int[9] { 1, 0, 1, 1, 1, 1, 1, 0, 1 })
            },
            Parts = puzzlePartIdArray
        });
        // P11 leaves Signal at its default of None.
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P11,
            Signals = new PuzzleSignal[1]
            {
            new PuzzleSignal(new int[9]{ 0, 1, 0, 0, 1, 0, 0, 1, 0 })
            },
            Parts = puzzlePartIdArray
        });
        PuzzleCatalog.Register(new PuzzleDefinition()
        {
            Id = PuzzleID.P12,
            Signal = new PuzzleSignal(new int[9]{ 0, 0, 2, 0, 2, 0, 2, 0, 0}),
            Signals = new PuzzleSignal[1]
            {
                new PuzzleSignal(new int[9]{ 1, 1, 1, 0, 0, 1, 0, 0, 1})
            },
            Parts = puzzlePartIdArray,
            IsEnabled = false
        });

        // Index walks Titles in step with the enumerated ids.
        int index = 0;
        foreach (PuzzleID puzzleID in PuzzleCatalog.EnumeratePuzzleIds())
        {
            // The seed is 1000 plus the id number, so P1 (5) always uses seed 1005 and always gets
            // the same hint.
            var randomGenerator = new Xorshift128Plus((ulong)(1000 + (int)puzzleID));
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            string str = PuzzleCatalog.Titles[index];
            // Draws one character per title letter from NextInt(47, 91), so the hint is exactly as
            // long as its title.
            for (int startIndex = 0; startIndex < str.Length; ++startIndex)
            {
                stringBuilder.Append((char)randomGenerator.NextInt(47, 91));
            }
            // Throws if an enumerated id has no Register call above.
            PuzzleDefinition puzzle = PuzzleCatalog.GetPuzzle(puzzleID);
            puzzle.Description = PuzzleCatalog.Titles[index].ToUpper();
            puzzle.Hint = stringBuilder.ToString().ToUpper();
            ++index;
        }
    }
}
