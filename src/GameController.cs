using System;
using System.Collections.Generic;

public struct GameController : IEquatable<GameController>
{
    public readonly int JoystickInstance;

    public GameController(int joystickInstance)
    {
        JoystickInstance = joystickInstance;
    }

    /// <summary>
    /// Returns all currently connected controllers.
    /// Does not return controllers that are currently disconnected. 
    /// </summary>
    public static IEnumerable<GameController> GetAllConnectedControllers()
    {
        foreach (var p in InputHelper.GetEntities().Values)
        {
            // Each controller is built from p.JoystickInstance, not from the dictionary key that
            // IsConnected checks.
            yield return new GameController(p.JoystickInstance);
        }
    }

    public bool IsConnected
    {
        get { return InputHelper.GetEntities().ContainsKey(JoystickInstance); }
    }

    /// <summary>
    /// A disconnected controller reads from ProfileData.Instance instead of failing.
    /// </summary>
    private ProfileData State { get { return InputHelper.GetEntities().GetMaybe(JoystickInstance).GetValueOrDefault(ProfileData.Instance); } }

    /// <summary>
    /// Raw axis values range from -32768 to 32767.
    /// </summary>
    public const int AxisMinValue = short.MinValue;
    public const int AxisMaxValue = short.MaxValue;

    public string GetName()
    {
        if (State.NativeHandle != IntPtr.Zero)
        {
            return SDL2.SDL.SDL_GameControllerName(State.NativeHandle);
        }

        return Localization.Lookup("", string.Empty);
    }
    public bool GetButton(ControllerButton button)
    {
        return State.Buttons[(int) button];
    }
    public bool GetButtonDown(ControllerButton button)
    {
        // True only when Buttons is set and PreviousButtons is not, for the same button
        // index.
        return State.Buttons[(int) button] && !State.PreviousButtons[(int) button];
    }
    public bool GetButtonUp(ControllerButton button)
    {
        // This is the mirror of GetButtonDown.
        return !State.Buttons[(int) button] && State.PreviousButtons[(int) button];
    }
    public int GetAxisRaw(ControllerAxis axis)
    {
        return State.Axes[(int)axis];
    }

    /// <summary>
    /// Only JoystickInstance decides equality. No == operator is defined.
    /// </summary>
    bool IEquatable<GameController>.Equals(GameController other)
    {
        return JoystickInstance == other.JoystickInstance;
    }
}
