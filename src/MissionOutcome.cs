/// <summary>
/// The result shown by MissionCompleteScreen. A victory is a success; a defeat, and a mission left
/// through the in-mission menu, are failures that offer a retry.
/// </summary>
public enum MissionOutcome
{
    Success = 0,
    Victory = Success,

    Failure = 1,
    Defeat = Failure,
    SkirmishFinished = Failure,
}
