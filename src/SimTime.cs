/*
 * Wraps an unsigned tick count as a comparable time value, converting to and from seconds through
 * GameEnvironment.PerformanceFrequency.
 */
using System;

public struct SimTime : IComparable<SimTime> {
    public readonly ulong Ticks;

    public SimTime(ulong ticks) {
        Ticks = ticks;
    }

    public static readonly SimTime Zero = new SimTime(0ul);
    public static readonly SimTime Max = new SimTime(ulong.MaxValue);

    public static SimTime FromSeconds(double seconds) {
        // The cast truncates, so any fraction of a tick is dropped.
        return new SimTime((ulong)(seconds * GameEnvironment.PerformanceFrequency));
    }

    public float ToSeconds() {
        // The division is done in float, so very large tick counts lose precision.
        return Ticks / (float)GameEnvironment.PerformanceFrequency;
    }

    public float ToMilliseconds() {
        return ToSeconds() * 1000f;
    }

    public int CompareTo(SimTime other) {
        return Ticks.CompareTo(other.Ticks);
    }

    public static SimTime operator +(SimTime a, SimTime b) {
        // Ulong addition is unchecked by default, so a sum past ulong.MaxValue wraps around.
        return new SimTime(a.Ticks + b.Ticks);
    }

    public static bool operator <(SimTime a, SimTime b) {
        return a.Ticks < b.Ticks;
    }

    public static bool operator >(SimTime a, SimTime b) {
        return a.Ticks > b.Ticks;
    }
}
