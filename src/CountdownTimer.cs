/// <summary>
/// Measures progress toward a fixed duration, starting when Start or Restart records the current
/// time. Start throws if the timer is already running, while Restart resets the start time at any
/// point. GetProgress gives elapsed seconds over Duration after clamping, so 0.5 s of 2 s gives
/// 0.25; a stopped timer gives 0. IsFinished holds once progress reaches exactly 1.
/// </summary>
public sealed class CountdownTimer
{
    public float Duration;
    private bool running;
    private Time startTime;

    public CountdownTimer(float duration)
    {
        Duration = duration;
    }

    public bool IsRunning()
    {
        return running;
    }

    private void SetRunning(bool value)
    {
        running = value;
    }

    public void Start() //Start
    {
        if (IsRunning()) throw new GameException(ResourceStrings.DecodeString(605415103));
        Restart();
    }

    public void Restart() //Force start
    {
        startTime = Time.Now();
        SetRunning(true);
    }

    public float GetProgress() //GetProgress
    {
        // Elapsed time since startTime, divided by Duration, and then passed through
        // Utility.Clamp01.
        if (IsRunning()) return Utility.Clamp01((Time.Now() - startTime).ToSeconds() / Duration);
        return 0f;
    }

    public bool IsFinished()
    {
        return GetProgress() == 1f;
    }

    public void Stop() //Stop
    {
        SetRunning(false);
    }

    public void StopIfFinished()
    {
        if (IsFinished()) Stop();
    }
}
