using SDL2;

/// <summary>
/// Wraps raw performance-counter ticks, so differences and periods are in the same counter units.
/// </summary>
public struct Time
{
    // NOTE: These start at 0 instead of 1 because `default` is also used as MinValue.
    public readonly ulong Ticks;
    public Time(ulong ticks) { Ticks = ticks; }

    public static readonly Time MinValue = new Time(0);
    public static Time Now() {
        return new Time(SDL.SDL_GetPerformanceCounter());
    }

    // Counter between 0 and 1 that resets back to 0 regularly every many milliseconds.
    public static float GetLoopingCounter(SimTime period)
    {
        // Measuring from tick zero gives every caller the same phase.
        return GetLoopingCounterSince(MinValue, period);
    }
    public static float GetLoopingCounterSince(Time start, SimTime period)
    {
        // For example, 2500 elapsed ticks with a period of 1000 give 0.5. A zero-tick period
        // throws on the modulo.
        return ((Now() - start).Ticks % period.Ticks) / (float)period.Ticks;
    }

    public static Time operator +(Time time, SimTime delta) { return new Time(time.Ticks + delta.Ticks); }
    public static Time operator -(Time time, SimTime delta) { return new Time(time.Ticks - delta.Ticks); }
    /// <summary>
    /// Unsigned subtraction, so a must not be earlier than b or the result wraps.
    /// </summary>
    public static SimTime operator -(Time a, Time b) { return new SimTime(a.Ticks - b.Ticks); }

    public static bool operator <(Time a, Time b) => a.Ticks < b.Ticks;
    public static bool operator >(Time a, Time b) => a.Ticks > b.Ticks;
}
