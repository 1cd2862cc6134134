/*
 * Builds and holds a static lookup table of puzzle part definitions, indexed by the integer value
 * of each PuzzlePartID. InitializeParts replaces the table with a fresh 256-slot array and
 * registers every definition through AddPart, which rejects the Invalid id and any id already
 * present. InitializeParts must run before GetPart or EnumerateIds can find anything. GetPart is
 * an extension method on PuzzlePartID that throws when the slot is empty, and EnumerateIds yields
 * the registered ids. Each definition bundles a sprite, its grid cells and flags, and, for all but
 * the output parts, a SignalHandler lambda that turns the handler's arguments into an output
 * signal using PuzzleSignal operations.
 */
using System.Collections.Generic;

/// <summary>
/// Contains the part descriptions of all puzzle parts.
/// </summary>
public static class PuzzleParts {
    /// <summary>
    /// The puzzle parts.
    /// </summary>
    public static PuzzlePart[] PartTable = new PuzzlePart[256];

    /// <summary>
    /// Adds the specified part to the local list.
    /// </summary>
    /// <param name="part">Part.</param>
    private static PuzzlePart AddPart(PuzzlePart part) {
        // The Invalid id is rejected explicitly, so it can never occupy a slot even if its numeric
        // value falls inside the table. An id whose integer value is outside 0 to 255 would
        // instead fail on the array index with an IndexOutOfRangeException.
        if (part.Id == PuzzlePartID.Invalid)
            throw new GameException("Part has invalid id.");
        // Duplicate registration is an error rather than an overwrite, so two definitions sharing
        // an id are caught at initialization time.
        if (PartTable[(int)part.Id] != null)
            throw new GameException("Dublicate parts.");
        // The same instance is stored and returned, so changes made to the returned part are
        // visible through GetPart.
        PartTable[(int)part.Id] = part;
        return part;
    }

    /// <summary>
    /// Gets the puzzle part in this list with the given id.
    /// </summary>
    /// <returns>The puzzle part with the given id.</returns>
    /// <param name="here">The id of the part.</param>
    public static PuzzlePart GetPart(this PuzzlePartID here) {
        // Looks up the slot directly by the id's integer value; an id beyond the 256-slot table
        // throws IndexOutOfRangeException before the null check is reached.
        var ret = PartTable[(int)here];
        if (ret == null)
            throw new GameException("Puzzle part not found.");
        return ret;
    }

    /// <summary>
    /// Gets an enumration of all puzzle parts.
    /// </summary>
    /// <returns>The ids of all puzzle parts.</returns>
    public static IEnumerable<PuzzlePartID> EnumerateIds() {
        // Scans slots by index, so ids come out in ascending numeric order regardless of
        // registration order. Because the method is an iterator, the scan only starts when the
        // caller begins enumerating.
        foreach(var puzzlePart in PartTable) {
            if (puzzlePart != null) {
                yield return puzzlePart.Id;
            }
        }
    }

    /// <summary>
    /// Updates the puzzle parts. 
    /// </summary>
    public static void InitializeParts() {
        // A fresh array is needed so that calling InitializeParts a second time does not trip the
        // duplicate check in AddPart. Any previously returned PuzzlePart instances stay alive but
        // are no longer in the table.
        PartTable = new PuzzlePart[256];

        // The handler passes the first argument's Signal straight through, ignoring the other two
        // arguments.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Antenna,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureAntenna,
            IsVisible = false,
            SignalHandler = (a, b, c) => a.Signal,
            Cells = new Index2[] { new Index2(1, 0) },
            IsEnabled = false
        });
        // The output ignores all inputs: it is all 2s on the nine channels when the first
        // argument's IsHidden is true, and all 1s otherwise.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Oscillator,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureOsci,
            IsVisible = false,
            SignalHandler = (a, b, c) => (a.IsHidden ? new PuzzleSignal(2, 2, 2, 2, 2, 2, 2, 2, 2) : new PuzzleSignal(1, 1, 1, 1, 1, 1, 1, 1, 1)),
            Cells = new Index2[] { new Index2(1, 0) },
            IsEnabled = false
        });
        // 0-4
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Output1,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureOutput,
            IsVisible = false,
            Cells = new Index2[] { new Index2(-1, 0) },
            SlotIndex = 0,
            IsEnabled = false
        });
        // The five output parts share one sprite and a single cell and differ only in SlotIndex,
        // numbered 0 to 4. None of them has a SignalHandler.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Output2,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureOutput,
            IsVisible = false,
            Cells = new Index2[] { new Index2(-1, 0) },
            SlotIndex = 1,
            IsEnabled = false
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Output3,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureOutput,
            IsVisible = false,
            Cells = new Index2[] { new Index2(-1, 0) },
            SlotIndex = 2,
            IsEnabled = false
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Output4,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureOutput,
            IsVisible = false,
            Cells = new Index2[] { new Index2(-1, 0) },
            SlotIndex = 3,
            IsEnabled = false
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Output5,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureOutput,
            IsVisible = false,
            Cells = new Index2[] { new Index2(-1, 0) },
            SlotIndex = 4,
            IsEnabled = false
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Amplifier,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureAmp,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                // An empty first input yields no output instead of a zero signal.
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                // Each channel is doubled and capped at 2: for example 0, 1, 2 become 0, 2, 2.
                return b[0].GetValue().DoubleCapped();
            }
        });

        // Forwards the first input unchanged, including an empty one.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.Straight,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.texturePipe,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => b[0],
            IsPlaced = true,
            IsEnabled = false
        });
        // BendDown and BendUp name each other through LinkedId and are two rows tall (Size 1 by
        // 2). Of each linked pair in this table, the Down variant carries IsLocked.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.BendDown,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureBendDown,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureBendDownTop,
            IsLocked = true,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 1), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                // Emits only when the third argument is 0, and then forwards the second input
                // unchanged.
                if (c != 0)
                    return MaybeHelper.None;
                return b[1];
            },
            IsPlaced = true,
            LinkedId = PuzzlePartID.BendUp,
            Offset = new Vector2(7, 29),
            IsEnabled = false
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.BendUp,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureBendUp,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureBendUpTop,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 1) },
            SignalHandler = (a, b, c) => {
                // The mirror of BendDown: emits only when the third argument is 1, and then
                // forwards the first input.
                if (c != 1)
                    return MaybeHelper.None;
                return b[0];
            },
            IsPlaced = true,
            LinkedId = PuzzlePartID.BendDown,
            Offset = new Vector2(7, 29),
            IsEnabled = false
        });

        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.TapDown,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureDTapDown,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureDTapDownTop,
            IsLocked = true,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 1), new Index2(1, 0), new Index2(1, 1) },
            LinkedId = PuzzlePartID.TapUp,
            Offset = new Vector2(7, 29),
            SignalHandler = (a, b, c) => {
                // Reads the second input, where TapUp reads the first. Both halve each channel
                // with integer division, so 1 becomes 0 and 2 becomes 1.
                if (!b[1].HasValue())
                    return MaybeHelper.None;
                return b[1].GetValue().Halve();
            }
        });
        // The handler does not look at the third argument, so it returns the same halved signal
        // whatever that argument is.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.TapUp,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureDTapUp,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureDTapUpTop,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0), new Index2(1, 1) },
            LinkedId = PuzzlePartID.TapDown,
            Offset = new Vector2(7, 29),
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                return b[0].GetValue().Halve();
            }
        });

        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.SplitterUp,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureSplit,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureSplitTop,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0), new Index2(1, 1) },
            LinkedId = PuzzlePartID.SplitterDown,
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                // When the third argument is 1, the first channel of each row is kept; otherwise
                // the last one is kept. The middle channel is halved in both cases. For example, a
                // row of 2, 2, 2 becomes 2, 1, 0 when the argument is 1, and 0, 1, 2 when it is
                // not.
                return b[0].GetValue().ApplyGate(c == 1);
            }
        });
        // Unlike SplitterUp, this part has an Offset and reads the second input. Its gate keeps
        // the first channel when the third argument is 0.
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.SplitterDown,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureJoin,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureSplitTop,
            IsLocked = true,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 1), new Index2(1, 0), new Index2(1, 1) },
            LinkedId = PuzzlePartID.SplitterUp,
            Offset = new Vector2(0, 39),
            SignalHandler = (a, b, c) => {
                if (!b[1].HasValue())
                    return MaybeHelper.None;
                return b[1].GetValue().ApplyGate(c == 0);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.FilterHighPass,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureFilterHigh,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                // KeepRow(0) keeps channels 0 to 2 and zeroes 3 to 8. The band and low pass
                // filters below keep rows 1 (channels 3 to 5) and 2 (channels 6 to 8).
                return b[0].GetValue().KeepRow(0);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.FilterBandPass,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureFilterBoth,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                return b[0].GetValue().KeepRow(1);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.FilterLowPass,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureFilterLow,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                return b[0].GetValue().KeepRow(2);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.ShifterUp,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureShifterU,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                // Shifting up moves channels 3 to 8 into 0 to 5 and zero-fills 6 to 8. For
                // example, 0,0,0,1,1,1,2,2,2 becomes 1,1,1,2,2,2,0,0,0.
                return b[0].GetValue().ShiftRows(true);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.ShifterDown,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureShifterD,
            IsLocked = true,
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0) },
            SignalHandler = (a, b, c) => {
                if (!b[0].HasValue())
                    return MaybeHelper.None;
                // Shifting down moves channels 0 to 5 into 3 to 8 and zero-fills 0 to 2, so the
                // last row is lost.
                return b[0].GetValue().ShiftRows(false);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.MixerUp,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureMixUp,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureMixDownTop,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 0), new Index2(1, 0), new Index2(-1, 1) },
            LinkedId = PuzzlePartID.MixerDown,
            SignalHandler = (a, b, c) => {
                // MixerUp emits nothing when the third argument is 1, and MixerDown emits nothing
                // when it is 0.
                if (c == 1)
                    return MaybeHelper.None;
                // Both inputs must be empty for no output. If only one input is present, Combine
                // simply takes that signal.
                if (!b[0].HasValue() && !b[1].HasValue())
                    return MaybeHelper.None;
                // Combine adds the two inputs channel by channel and caps each sum at 2, so 1 plus
                // 2 gives 2.
                return PuzzleSignal.Combine(b[0], b[1]);
            }
        });
        AddPart(new PuzzlePart() {
            Id = PuzzlePartID.MixerDown,
            Image = GameAccessors.GetSpriteSheets().data.puzzles.textureMixDown,
            OptionalImage = GameAccessors.GetSpriteSheets().data.puzzles.textureMixDownTop,
            IsLocked = true,
            Size = new Index2(1, 2),
            Cells = new Index2[] { new Index2(-1, 1), new Index2(-1, 0), new Index2(1, 1) },
            LinkedId = PuzzlePartID.MixerUp,
            Offset = new Vector2(0, 39),
            SignalHandler = (a, b, c) => {
                // The same mixing rule as MixerUp, but gated on the opposite value of the third
                // argument.
                if (c == 0)
                    return MaybeHelper.None;
                if (!b[0].HasValue() && !b[1].HasValue())
                    return MaybeHelper.None;
                // Both mixers read the first and second inputs in the same order. Because the
                // addition is symmetric, swapping them would not change the result.
                return PuzzleSignal.Combine(b[0], b[1]);
            }
        });

    }
}
