using System;

public sealed class ProfileData
{
    public int JoystickInstance;
    public IntPtr NativeHandle;
    /// <summary>
    /// The paired arrays have fixed sizes: 15 entries for the buttons now and in the previous
    /// frame, 6 for the axes and ItemProgress.
    /// </summary>
    public bool[] Buttons = new bool[15];
    public bool[] PreviousButtons = new bool[15];
    public short[] Axes = new short[6];
    public short[] ItemProgress = new short[6];

    public ProfileData()
    {
    }

    /// <summary>
    /// Created once, on first use of the type, and shared by every caller.
    /// </summary>
    public static readonly ProfileData Instance = new ProfileData();
}
