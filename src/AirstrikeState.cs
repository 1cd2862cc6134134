/// <summary>
/// A team's airstrike cycle, saved as its number with the session. Blue's strike waits at Ready
/// (Idle) until it is called; Orange's keeps cycling.
/// </summary>
public enum AirstrikeState
{
    Ready = 0,
    Idle = Ready,
    Enroute = 1,
    WaitingForTarget = 2,
    Returning = 3,
    Rearming = 4,
}
