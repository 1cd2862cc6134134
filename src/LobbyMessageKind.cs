/// <summary>
/// The kind of a skirmish lobby message. It travels as one byte, so values stay within 0 to 255.
/// </summary>
public enum LobbyMessageKind
{
    /// <summary>The guest's loadout for the Orange seat.</summary>
    Timeline = 0,
    /// <summary>A session command the other side applies to its mission.</summary>
    Command = 1,
    /// <summary>The host's whole skirmish setup.</summary>
    Context = 2,
    /// <summary>The host started the mission with this seed; the guest starts it too.</summary>
    Seed = 3,
    /// <summary>The guest is back on the setup screen, so the host may start again.</summary>
    Acknowledge = 4,
    /// <summary>The host plays without the guest, who leaves the lobby.</summary>
    Ready = 5,
    /// <summary>The sender finished the mission; the other side's mission keeps a selected team.</summary>
    Cancel = 6
}
