/// <summary>
/// The part of the airstrike radio clip being shown, saved as one byte with the mission. The names
/// the airstrike events set share the values of the clip parts they play.
/// </summary>
public enum AirstrikePhase
{
    /// <summary>
    /// No clip part: only the still background.
    /// </summary>
    ResearchHack = 0,

    Inbound = 1,
    Ready = Inbound,
    Cloak = Inbound,

    Outbound = 2,
    Idle = Outbound,

    Turning = 3,
    Rearming = Turning,

    Arriving = 4,
    Enroute = Arriving,

    Hovering = 5,
    Targeting = Hovering,

    Strike = 6,
    Striking = Strike,
    Impact = Strike,

    Departing = 7,
    Recalled = Departing,
}
