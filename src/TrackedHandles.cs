/*
 * Holds a label, a SampleStatistics buffer and two unmanaged slots that are allocated only while
 * DebugFlags.gsj is set; otherwise both handles stay IntPtr.Zero.
 */
using System;

public sealed class TrackedHandles
{
    public readonly string Label;
    public readonly IntPtr FirstHandle;
    public readonly IntPtr SecondHandle;
    public readonly SampleStatistics Buffer = new SampleStatistics();

    public TrackedHandles(string label)
    {
        Label = label;
        if (DebugFlags.gsj)
        {
            FirstHandle = UnmanagedSlots.Allocate();
            SecondHandle = UnmanagedSlots.Allocate();
        }
    }

    /// <summary>
    /// Checks the same flag as the constructor before freeing.
    /// </summary>
    public void ReleaseFirst()
    {
        if (DebugFlags.gsj)
        {
            UnmanagedSlots.Free(FirstHandle);
        }
    }

    public void ReleaseSecond()
    {
        if (DebugFlags.gsj)
        {
            UnmanagedSlots.Free(SecondHandle);
        }
    }
}
