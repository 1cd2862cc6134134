/*
 * Checks that each kind of skirmish message serializes and deserializes back to the same fields,
 * and that malformed bytes or an unknown kind raise UnsupportedShapeException. Messages are
 * compared through a text form of all their fields.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class SkirmishMessageTests
{
    // Context and the Deploy command are left out: reading them decodes hidden strings.
    public static IEnumerable<object[]> Messages()
    {
        yield return new object[] { SkirmishMessage.CreateTimeline(SkirmishFaction.ParallelEarth, 250, SkirmishTimelineSize.Large, SkirmishTimelineType.Delayed) };
        // Every byte of the seed is nonzero, so a lost or reordered byte would change it.
        yield return new object[] { SkirmishMessage.CreateSeed(0x0123456789ABCDEFUL) };
        // A unit number above 65535 and a negative hex coordinate exercise wider and signed
        // fields.
        yield return new object[] { SkirmishMessage.CreateCommand(SessionCommand.CreateUseAbility(Team.Orange, new UnitID(70000), 3, new Hex(-5, 12))) };
        yield return new object[] { SkirmishMessage.CreateCommand(SessionCommand.CreateEndTurn(Team.Orange)) };
        yield return new object[] { SkirmishMessage.CreateAcknowledge() };
        yield return new object[] { SkirmishMessage.CreateReady() };
        yield return new object[] { SkirmishMessage.CreateCancel() };
    }

    private static string Describe(SkirmishMessage m)
    {
        // Combines every field into one string, adding the command's fields only when a command is
        // present.
        string text = $"{m.Kind} {m.Faction} {m.Slot} {m.TimelineSize} {m.TimelineType} {m.Seed}";
        SessionCommand c = m.Command;
        return c == null ? text : text + $" {c.Kind} {c.Owner} {c.UnitKind} {c.Value} {c.SourceUnit.Number} {c.Location.Q},{c.Location.R}";
    }

    [Theory]
    [MemberData(nameof(Messages))]
    public void MessageIsReadBackAsTheSameMessage(SkirmishMessage message)
    {
        Assert.Equal(Describe(message), Describe(SkirmishMessage.Deserialize(message.Serialize())));
    }

    [Fact]
    public void MalformedMessagesAreRejected()
    {
        // A two-byte buffer and a command message that is cut short both fail to deserialize.
        Assert.Throws<UnsupportedShapeException>(() => SkirmishMessage.Deserialize(new byte[] { 0, 7 }));
        Assert.Throws<UnsupportedShapeException>(() => SkirmishMessage.Deserialize(new byte[] { 0, (byte)LobbyMessageKind.Command, 3, 0 }));

        SkirmishMessage unknown = SkirmishMessage.CreateReady();
        // A kind outside the known values fails on serialization as well.
        unknown.Kind = (LobbyMessageKind)9;
        Assert.Throws<UnsupportedShapeException>(() => unknown.Serialize());
    }
}
