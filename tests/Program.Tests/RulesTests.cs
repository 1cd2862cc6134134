/*
 * Tests rule data types. MissionContext and SessionCommand are written with ByteWriter and read
 * back with ByteReader, and older MissionContext layouts are read by version. MissionObjective and
 * SessionFeedback must hand each kind's own fields to the matching handler. Radio puzzle parts
 * must turn PuzzleSignal values into expected outputs once the catalogs are loaded, and registries
 * must reject unknown ids. A SolitaireItem chain must move a card from one chain to another.
 */
using System.Linq;
using Xunit;

public class RulesTests
{
    // Saves and the skirmish lobby write the context at MissionScreen.MaxSaveVersion (100).
    private const int SaveVersion = 100;

    /// <summary>
    /// Writes the current layout and reads it back at version 100, so any field written but not
    /// read (or the reverse) breaks the check.
    /// </summary>
    private static MissionContext WriteAndRead(MissionContext context)
    {
        var writer = new ByteWriter();
        context.Write(writer);
        return MissionContext.Read(new ByteReader(writer.ToArray()), SaveVersion);
    }

    [Fact]
    public void MissionContextReadsBackWhatItWrote()
    {
        MissionContext variant = WriteAndRead(MissionContext.ForVariant(MissionID.C112, true, true));
        Assert.Equal(MissionID.C112, variant.MissionId);
        // ForVariant gives variant index 0 here, and its two flags set KeepProgress and
        // CarryOverUnits.
        Assert.Equal(0, variant.VariantIndex.GetValue());
        Assert.True(variant.KeepProgress && variant.CarryOverUnits);
        Assert.False(variant.Skirmish.HasValue());

        MissionContext skirmish = MissionContext.CreateSkirmish();
        MissionContext.SkirmishInfo info = skirmish.Skirmish.GetValue();
        info.MapCategory = SkirmishMapCategory.Interstate;
        info.Seed = 987654;
        info.HasFog = true;
        info.Difficulty = Difficulty.Expert;
        info.Opponent = SkirmishOpponent.Human;
        info.Behavior = SkirmishBehavior.Defensive;
        // Only some per-team values are set. The other team keeps the defaults from
        // CreateSkirmish, which the asserts below show as Medium, Balanced and SovietUnion.
        info.TimelineSizes.Set(Team.Orange, SkirmishTimelineSize.Large);
        info.TimelineTypes.Set(Team.Blue, SkirmishTimelineType.Delayed);
        info.Factions.Set(Team.Blue, SkirmishFaction.ParallelEarth);
        info.StartingResources = new TeamValues<int>(7, 12);

        MissionContext read = WriteAndRead(skirmish);
        MissionContext.SkirmishInfo back = read.Skirmish.GetValue();
        // A skirmish context uses the placeholder mission id and carries no variant index.
        Assert.Equal(MissionID.Z101_SkirmishPlaceholder, read.MissionId);
        Assert.False(read.VariantIndex.HasValue());
        // IsHumanOpponent follows the Opponent field set to Human above.
        Assert.True(read.IsHumanOpponent());
        Assert.Equal(
            new object[] { SkirmishMapCategory.Interstate, 987654, true, Difficulty.Expert, SkirmishBehavior.Defensive },
            new object[] { back.MapCategory, back.Seed, back.HasFog, back.Difficulty, back.Behavior });
        // The list order is Blue then Orange: the Large set for Orange lands second, and the
        // Delayed set for Blue lands first.
        Assert.Equal(new[] { SkirmishTimelineSize.Medium, SkirmishTimelineSize.Large }, back.TimelineSizes.AsReadOnlyList());
        Assert.Equal(new[] { SkirmishTimelineType.Delayed, SkirmishTimelineType.Balanced }, back.TimelineTypes.AsReadOnlyList());
        Assert.Equal(new[] { SkirmishFaction.ParallelEarth, SkirmishFaction.SovietUnion }, back.Factions.AsReadOnlyList());
        Assert.Equal(new[] { 7, 12 }, back.StartingResources.AsReadOnlyList());
    }

    [Fact]
    public void MissionContextReadsOlderSaveLayouts()
    {
        // Before 100 a discarded bool follows KeepProgress and there is no skirmish block; before
        // 5 there is no carry-over flag either.
        var writer = new ByteWriter();
        writer.WriteInt((int)MissionID.C221);
        writer.WriteBool(true);
        // The value that comes back as the variant index.
        writer.WriteInt(1);
        writer.WriteBool(true);
        writer.WriteBool(true);
        writer.WriteBool(true);
        // A trailing value that must be left unread, proving how many bytes each version consumes.
        writer.WriteInt(4242);
        var reader = new ByteReader(writer.ToArray());

        // At version 99 the reader takes the three bools after the variant index as KeepProgress,
        // the discarded bool and the carry-over flag, which leaves 4242 next.
        MissionContext v99 = MissionContext.Read(reader, 99);
        Assert.Equal(MissionID.C221, v99.MissionId);
        Assert.Equal(1, v99.VariantIndex.GetValue());
        Assert.True(v99.KeepProgress && v99.CarryOverUnits);
        Assert.False(v99.Skirmish.HasValue());
        Assert.Equal(4242, reader.ReadInt32());

        reader = new ByteReader(writer.ToArray());
        // Version 4 stops one bool earlier. CarryOverUnits reads false, and the last true bool is
        // still there as byte 1.
        MissionContext v4 = MissionContext.Read(reader, 4);
        Assert.False(v4.CarryOverUnits);
        Assert.Equal(1, reader.ReadByte());
    }

    private static string Route(MissionObjective objective)
    {
        // Each handler renders its own kind's fields. The tutorial handler runs the objective's
        // check with null screen and session.
        return objective.Evaluate(
            points => "points " + points.Captured + " " + points.Contested,
            destroy => "destroy " + string.Join(",", destroy.Types),
            deliver => "deliver " + deliver.Type + " " + deliver.Count,
            tutorial => "tutorial " + tutorial.Check(null, null).GetValue(),
            bunker => "bunker");
    }

    [Fact]
    public void ObjectiveHandsItsOwnDataToTheHandlerOfItsKind()
    {
        Assert.Equal("points True False", Route(MissionObjective.CreateControlPoints(true, false)));
        Assert.Equal("destroy Enemy_Truck_M291", Route(MissionObjective.CreateDestroySpecificEnemies(new[] { UnitType.Enemy_Truck_M291 })));
        Assert.Equal("deliver USA_APC_M113_ACAV 3", Route(MissionObjective.CreateDeliverUnits(UnitType.USA_APC_M113_ACAV, 3)));
        // The check ignores its arguments and always names Orange, so "tutorial Orange" shows the
        // check itself was run.
        Assert.Equal("tutorial Orange", Route(MissionObjective.CreateCompleteTutorial((screen, session) => Team.Orange)));
        Assert.Equal("bunker", Route(MissionObjective.CreateDestroyEnemyBunker()));

        // The screen's unit-death and session set-up checks use When*, which skip other kinds.
        int delivered = 0, points = 0;
        MissionObjective deliverObjective = MissionObjective.CreateDeliverUnits(UnitType.USA_APC_M113_ACAV, 2);
        // A deliver objective skips this handler, so points stays 0.
        deliverObjective.WhenControlPoints(p => points++);
        deliverObjective.WhenDeliverUnits(d => delivered += d.Count);
        Assert.Equal(0, points);
        Assert.Equal(2, delivered);
    }

    private static SessionCommand WriteAndRead(SessionCommand command)
    {
        var writer = new ByteWriter();
        command.Write(writer);
        return SessionCommand.Read(new ByteReader(writer.ToArray()));
    }

    [Fact]
    public void SessionCommandsReadBackFromTheirBytes()
    {
        // The unit number, ability value and hex all have to survive writing and reading.
        SessionCommand ability = WriteAndRead(SessionCommand.CreateUseAbility(Team.Orange, new UnitID(70001), 3, new Hex(-4, 19)));
        Assert.Equal(CommandKind.UseAbility, ability.Kind);
        Assert.Equal(Team.Orange, ability.Owner);
        Assert.Equal(70001, ability.SourceUnit.Number);
        Assert.Equal(3, ability.Value);
        Assert.Equal(new Hex(-4, 19), ability.Location);

        SessionCommand endTurn = WriteAndRead(SessionCommand.CreateEndTurn(Team.Blue));
        Assert.Equal(CommandKind.EndTurn, endTurn.Kind);
        Assert.Equal(Team.Blue, endTurn.Owner);

        // Reading the two bytes {3, 0} throws UnsupportedShapeException instead of returning a
        // command.
        Assert.Throws<UnsupportedShapeException>(() => SessionCommand.Read(new ByteReader(new byte[] { 3, 0 })));
    }

    private static string Animate(SessionFeedback feedback)
    {
        string Id(Unit unit) => unit.Id.Number.ToString();
        // Map takes one handler per feedback kind in a fixed order. Each string names its kind, so
        // a handler at the wrong position shows up as a wrong string.
        return feedback.Map(
            f => "deployed", f => "delivered " + Id(f.Subject) + " " + f.Delivered, f => "moved " + string.Join(" ", f.Path),
            f => "died " + Id(f.Subject), f => "smoked", f => "ping " + f.Sender + ">" + f.Recipient,
            f => "attacked " + Id(f.Attacker) + ">" + Id(f.Target) + " by " + Id(f.Spotter) + " " + f.Damage + "/" + f.Remaining + " " + f.Flagged + " " + f.Range,
            f => "artillery", f => "landed " + f.Landed, f => "prepared", f => "reloaded", f => "airstrike",
            f => "consumed " + Id(f.Consumer) + "<" + Id(f.Consumed) + " " + f.Amount, f => "laser", f => "reattached",
            f => "mines", f => "hit by mines " + Id(f.Subject) + "<" + Id(f.Source), f => "ended " + f.Team, f => "started " + f.Team,
            f => "airstrike state " + f.Active, f => "nuke", f => "error " + f.Text);
    }

    [Fact]
    public void FeedbackReachesTheScreenHandlerOfItsKindWithItsFields()
    {
        Unit a = new Unit { Id = new UnitID(1) }, b = new Unit { Id = new UnitID(2) }, c = new Unit { Id = new UnitID(3) };
        // Attacker a, target b and spotter c come from the first, second and fourth arguments. The
        // null third argument does not appear in the string.
        Assert.Equal("attacked 1>2 by 3 30/70 True 2.5", Animate(SessionFeedback.CreateUnitAttacked(a, b, null, c, 30, 70, true, 2.5f)));
        // The first argument is the consumer and the second the consumed unit, so b consumes a.
        Assert.Equal("consumed 2<1 4", Animate(SessionFeedback.CreateUnitConsumed(b, a, 4)));
        Assert.Equal("hit by mines 3<1", Animate(SessionFeedback.CreateUnitHitByMines(c, a)));
        Assert.Equal("delivered 1 False", Animate(SessionFeedback.CreateUnitDelivered(a, new System.Collections.Generic.List<Hex>(), false)));
        Assert.Equal("ping Blue>Orange", Animate(SessionFeedback.CreatePingAttack(Team.Blue, new Hex(1, 1), Team.Orange)));
        Assert.Equal("ended Blue", Animate(SessionFeedback.CreateTurnEnded(Team.Blue)));
        Assert.Equal("started Orange", Animate(SessionFeedback.CreateTurnStarted(Team.Orange)));
        Assert.Equal("died 2", Animate(SessionFeedback.CreateUnitDied(b)));
        Assert.Equal("error no", Animate(SessionFeedback.CreateError("no")));
    }

    private static PuzzleDefinition LoadPuzzles(PuzzleID id)
    {
        // A GameLogic and both catalogs have to exist before GetPuzzle or GetPart can look
        // anything up.
        new GameLogic();
        PuzzleCatalog.Initialize();
        PuzzleParts.InitializeParts();
        return id.GetPuzzle();
    }

    private static Maybe<PuzzleSignal> Out(PuzzlePartID part, PuzzleDefinition puzzle, int row, params Maybe<PuzzleSignal>[] inputs)
    {
        // A part counts only if the puzzle lists it or it is the antenna or the oscillator.
        Assert.Contains(part, puzzle.Parts.Concat(new[] { PuzzlePartID.Antenna, PuzzlePartID.Oscillator }));
        // Inputs go in by position, and the row picks which output of the part is returned.
        return part.GetPart().SignalHandler(puzzle, inputs, row);
    }

    [Fact]
    public void RadioPuzzlePartsCarryTheSignalToTheExpectedOutputs()
    {
        PuzzleDefinition p1 = LoadPuzzles(PuzzleID.P1);
        Maybe<PuzzleSignal> none = MaybeHelper.None;
        // Antenna -> band-pass -> tap (halves into two rows); row 0 -> amplifier -> output 1,
        // row 1 mixed with the oscillator -> output 2.
        Maybe<PuzzleSignal> band = Out(PuzzlePartID.FilterBandPass, p1, 0, Out(PuzzlePartID.Antenna, p1, 0));
        Maybe<PuzzleSignal> tap0 = Out(PuzzlePartID.TapUp, p1, 0, band, none);
        Maybe<PuzzleSignal> tap1 = Out(PuzzlePartID.TapUp, p1, 1, band, none);
        Maybe<PuzzleSignal> output1 = Out(PuzzlePartID.Amplifier, p1, 0, tap0);
        Maybe<PuzzleSignal> output2 = Out(PuzzlePartID.MixerDown, p1, 1, tap1, Out(PuzzlePartID.Oscillator, p1, 0));

        Assert.Equal(p1.Signals[0].Values, output1.GetValue().Values);
        Assert.Equal(p1.Signals[1].Values, output2.GetValue().Values);
        // Without the amplifier output 1 stays unsolved; the mixer has no upper output.
        Assert.NotEqual(p1.Signals[0].Values, tap0.GetValue().Values);
        // Row 0 of the down mixer has no output.
        Assert.False(Out(PuzzlePartID.MixerDown, p1, 0, tap1, tap0).HasValue());
    }

    [Fact]
    public void RadioPuzzleShiftersBendsAndSplittersRouteChannels()
    {
        PuzzleDefinition p2 = LoadPuzzles(PuzzleID.P2);
        Maybe<PuzzleSignal> none = MaybeHelper.None;
        // Nine values read as three groups of three: (1,2,0), (0,1,2), (2,0,1).
        Maybe<PuzzleSignal> input = new PuzzleSignal(1, 2, 0, 0, 1, 2, 2, 0, 1);
        // Shifting up moves each group up one place and fills the last with zeros.
        Assert.Equal(new[] { 0, 1, 2, 2, 0, 1, 0, 0, 0 }, Out(PuzzlePartID.ShifterUp, p2, 0, input).GetValue().Values);
        // Shifting down inserts a zero group first and drops the last group.
        Assert.Equal(new[] { 0, 0, 0, 1, 2, 0, 0, 1, 2 }, Out(PuzzlePartID.ShifterDown, p2, 0, input).GetValue().Values);
        // A splitter keeps the first channel of each row on one output and the last on the other,
        // halving the middle one.
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 2, 0, 0 }, Out(PuzzlePartID.SplitterDown, p2, 0, none, input).GetValue().Values);
        Assert.Equal(new[] { 0, 1, 0, 0, 0, 2, 0, 0, 1 }, Out(PuzzlePartID.SplitterDown, p2, 1, none, input).GetValue().Values);
        // A bend carries its lower input to its upper output and nothing to its lower one.
        Assert.Same(input.GetValue(), Out(PuzzlePartID.BendDown, p2, 0, none, input).GetValue());
        Assert.False(Out(PuzzlePartID.BendDown, p2, 1, none, input).HasValue());
        // With no input the amplifier has no output.
        Assert.False(Out(PuzzlePartID.Amplifier, p2, 0, none).HasValue());
    }

    [Fact]
    public void UnregisteredIdsAndMalformedSignalsAreRejected()
    {
        // Only the catalogs are needed here; the loaded puzzle is discarded.
        LoadPuzzles(PuzzleID.T1_New);
        Assert.Throws<GameException>(() => PuzzlePartID.Invalid.GetPart());
        Assert.Throws<GameException>(() => PuzzleID.None.GetPuzzle());
        // A three-value signal throws, while the nine-value one above is accepted.
        Assert.Throws<GameException>(() => new PuzzleSignal(1, 2, 1));
        Assert.Throws<GameException>(() => default(MissionID).GetMission());
    }

    [Fact]
    public void PlayingACardMovesItFromItsColumnOntoTheWaste()
    {
        var column = new SolitaireItem { Kind = ItemKind.Foundation };
        var waste = new SolitaireItem { Kind = ItemKind.Waste };
        SolitaireItem king = null, five = null, ace = null;
        foreach (int rank in new[] { 13, 5, 1 })
        {
            var card = new SolitaireItem { Kind = ItemKind.Card, Quantity = rank };
            // Before any card is linked, FindLast of the column is the column itself. Each card
            // then links after the one before, king first.
            card.SetPrevious(column.FindLast());
            king = king ?? card;
            if (rank == 5) five = card;
            ace = card;
        }
        // EnumerateChain leaves out the item it starts from. The king's rank 13 reads as a visible
        // count of 10, while 5 and 1 read as themselves.
        Assert.Equal(new[] { 10, 5, 1 }, column.EnumerateChain().Select(card => card.GetVisibleCount()));

        // SolitaireScreen detaches the card when its flight starts and links it when it lands.
        ace.SetPrevious(MaybeHelper.None);
        Assert.Same(five, column.FindLast());
        // The waste's last item is the waste itself, so the ace becomes its first card and
        // FindFirst leads back to the waste.
        ace.SetPrevious(waste.FindLast());
        Assert.Same(waste, ace.FindFirst());
        Assert.Equal(new[] { ace }, waste.EnumerateChain());
        Assert.Equal(new[] { king, five }, column.EnumerateChain());
    }
}
