/// <summary>
/// A lobby message whose Kind says which fields matter, and each factory sets only those fields.
/// Serialize writes a zero byte, then the kind as one byte, then the payload: four bytes for
/// Timeline (faction, Slot, size, type), their own Write for Command and Context, a ulong for Seed,
/// and nothing for Acknowledge, Ready and Cancel. Deserialize skips the first byte and reads the
/// same layout back through the factories, so both switches must change together; Context is read
/// at MissionScreen.MaxSaveVersion. Slot carries CreateTimeline's defaultMoney in one byte, so only
/// values 0 to 255 round-trip. Unknown kinds throw UnsupportedShapeException.
/// </summary>
public sealed class SkirmishMessage
{
    public LobbyMessageKind Kind;

    public SkirmishFaction Faction;
    public int Slot;
    public SkirmishTimelineSize TimelineSize;
    public SkirmishTimelineType TimelineType;

    public MissionContext Context;

    public SessionCommand Command;
    public ulong Seed;

    SkirmishMessage() { }

    public static SkirmishMessage CreateTimeline(SkirmishFaction faction, int defaultMoney, SkirmishTimelineSize size, SkirmishTimelineType type)
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Timeline,
                Faction = faction,
                Slot = defaultMoney,
                TimelineSize = size,
                TimelineType = type
            };
    }

    public static SkirmishMessage CreateCommand(SessionCommand command)
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Command,
                Command = command
            };
    }

    public static SkirmishMessage CreateContext(MissionContext context)
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Context,
                Context = context
            };
    }

    public static SkirmishMessage CreateSeed(ulong steamID)
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Seed,
                Seed = steamID
            };
    }

    public static SkirmishMessage CreateAcknowledge()
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Acknowledge
            };
    }

    public static SkirmishMessage CreateReady()
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Ready
            };
    }

    public static SkirmishMessage CreateCancel()
    {
        return new SkirmishMessage
            {
                Kind = LobbyMessageKind.Cancel
            };
    }

    public byte[] Serialize()
    {
        var writer = new ByteWriter();

        writer.WriteByte(0);

        writer.WriteByte((byte)(int)Kind);

        switch (Kind)
        {
        case LobbyMessageKind.Timeline:

            writer.WriteByte((byte)(int)Faction);

            writer.WriteByte((byte)Slot);

            writer.WriteByte((byte)(int)TimelineSize);

            writer.WriteByte((byte)(int)TimelineType);

            break;

        case LobbyMessageKind.Command:

            Command.Write(writer);

            break;

        case LobbyMessageKind.Context:

            Context.Write(writer);

            break;

        case LobbyMessageKind.Seed:

            writer.WriteULong(Seed);

            break;

        case LobbyMessageKind.Acknowledge:

            break;

        case LobbyMessageKind.Ready:
            break;
        case LobbyMessageKind.Cancel:

            break;

        default:

            throw new UnsupportedShapeException();
        }

        return writer.ToArray();
    }

    public static SkirmishMessage Deserialize(byte[] bytes)
    {
        var reader = new ByteReader(bytes);

        reader.ReadByte();

        var action = (LobbyMessageKind)reader.ReadByte();

        switch (action)
        {
        case LobbyMessageKind.Timeline:

            var faction =
                (SkirmishFaction)reader.ReadByte();

            var defaultMoney = reader.ReadByte();

            var size =
                (SkirmishTimelineSize)reader
                    .ReadByte();

            var type =
                (SkirmishTimelineType)reader
                    .ReadByte();

            return CreateTimeline(faction, defaultMoney, size, type);

        case LobbyMessageKind.Command:

            return CreateCommand(SessionCommand.Read(reader));

        case LobbyMessageKind.Context:

            return CreateContext(
                MissionContext.Read(
                    reader,
                    MissionScreen
                       .MaxSaveVersion));

        case LobbyMessageKind.Seed:

            return CreateSeed(reader.ReadUInt64());

        case LobbyMessageKind.Acknowledge:

            return CreateAcknowledge();

        case LobbyMessageKind.Ready:

            return CreateReady();

        case LobbyMessageKind.Cancel:

            return CreateCancel();

        default:

            throw new UnsupportedShapeException();
        }
    }
}
