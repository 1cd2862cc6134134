/*
 * Static input facade over the RenderState stored in GameLogic.Instance.InputState, whose Owner
 * window supplies key, button, cursor and text data. Contexts form a stack: SetContext creates the
 * root around a window, PushContext adds a child sharing the same owner, and PopContext returns to
 * the parent. Keyboard, mouse and text queries return a neutral value when input is globally
 * disabled or when one flag of the current context is set: BlendEnabled for keys and text,
 * StencilEnabled for cursor and motion, ClipEnabled for scrolling, DepthTestEnabled for mouse
 * buttons. Press and release are found by comparing PressedKeys or PressedButtons with HeldKeys or
 * HeldButtons.
 */
using System.Collections.Generic;

public static class InputHelper
{
    public static readonly int ScreenWidth = 3840;
    public static readonly int ScreenHeight = 2160;
    public static readonly int FullScreenHeight = 2400;
    /// <summary>
    /// Works out to 120, the band above and below the 2160-pixel area inside the 2400-pixel full
    /// height.
    /// </summary>
    public static readonly int LetterboxOffset = (FullScreenHeight - ScreenHeight) / 2;
    /// <summary>
    /// Uses the full 2400 height, not ScreenHeight, so the size is 3840 by 2400.
    /// </summary>
    public static readonly Index2 ScreenSize = new Index2(ScreenWidth, FullScreenHeight);

    private static readonly List<char> NoTypedChars = new List<char>();

    private static RenderState Current()
    {
        return GameLogic.Instance.InputState;
    }

    private static bool IsInputDisabled()
    {
        return GameLogic.Instance.InputDisabled;
    }

    public static Vector2 GetViewSize()
    {
        return Current().Owner.ViewSize;
    }

    /// <summary>
    /// For a ViewSize.Y of 2160 the band spans y 120 to 2280 across the full 3840 width.
    /// </summary>
    public static Bounds2 GetBottomBounds()
    {
        // Vertically centres a band as tall as the owner's ViewSize.Y inside the 2400-pixel
        // screen.
        return Bounds2.WithSize(0f, 0.5f * (FullScreenHeight - Current().Owner.ViewSize.Y), ScreenWidth, Current().Owner.ViewSize.Y);
    }

    public static Bounds2 GetFullBounds()
    {
        return Bounds2.WithSize(0f, 0f, ScreenWidth, FullScreenHeight);
    }

    public static Dictionary<int, ProfileData> GetEntities()
    {
        return GameLogic.Instance.Profiles;
    }

    public static Maybe<string> GetPendingMessage()
    {
        return GameLogic.Instance.PendingMessage;
    }

    /// <summary>
    /// Only valid while no context exists; a second call throws, so the root is created once.
    /// </summary>
    public static void SetContext(GameWindow window)
    {
        if (Current() != null)
        {
            throw new GameException(ResourceStrings.DecodeString(604533438));
        }
        GameLogic.Instance.InputState = new RenderState(null, window);
    }

    /// <summary>
    /// Throws unless the root context is current, so it cannot run before SetContext or while a
    /// pushed context is active.
    /// </summary>
    public static void EnableInput()
    {
        if (Current() == null || Current().Parent != null)
        {
            throw new GameException(ResourceStrings.DecodeString(604533402));
        }
        GameLogic.Instance.InputDisabled = false;
    }

    public static void DisableInput()
    {
        GameLogic.Instance.InputDisabled = true;
    }

    /// <summary>
    /// Requires an existing context; the child shares the parent's Owner window and so sees the
    /// same raw input.
    /// </summary>
    public static RenderState PushContext()
    {
        GameLogic.Instance.InputState = new RenderState(Current(), Current().Owner);
        return Current();
    }

    /// <summary>
    /// Each push needs one matching pop; popping the root sets InputState to null before the check
    /// throws.
    /// </summary>
    public static void PopContext()
    {
        GameLogic.Instance.InputState = Current().Parent;
        if (Current() == null)
        {
            throw new GameException(ResourceStrings.DecodeString(604533486));
        }
    }

    /// <summary>
    /// Reads raw keys, so it reports None whenever keys are blocked. On Mac the GUI (Command) keys
    /// set Control and the Ctrl keys are ignored.
    /// </summary>
    public static InputSource GetModifiers()
    {
        if (IsInputDisabled() || Current().BlendEnabled)
        {
            return InputSource.None;
        }
        InputSource modifiers = InputSource.None;
        if (IsRawKeyDown(Key.LSHIFT) || IsRawKeyDown(Key.RSHIFT))
        {
            modifiers |= InputSource.Shift;
        }
        if (GameEnvironment.PlatformKind == Platform.Mac)
        {
            if (IsRawKeyDown(Key.LGUI) || IsRawKeyDown(Key.RGUI))
            {
                modifiers |= InputSource.Control;
            }
        }
        else if (IsRawKeyDown(Key.LCTRL) || IsRawKeyDown(Key.RCTRL))
        {
            modifiers |= InputSource.Control;
        }
        if (IsRawKeyDown(Key.LALT) || IsRawKeyDown(Key.RALT))
        {
            modifiers |= InputSource.Alt;
        }
        return modifiers;
    }

    public static bool IsKeyDown(Key key)
    {
        return IsDownNow(key);
    }

    public static bool IsKeyPressed(Key key)
    {
        return IsKeyPressedWith(InputSource.None, key);
    }

    /// <summary>
    /// Modifiers must match exactly: with Shift held, IsKeyPressed(key) is false because
    /// GetModifiers returns Shift, not None.
    /// </summary>
    public static bool IsKeyPressedWith(InputSource modifiers, Key key)
    {
        return !IsInputDisabled() && !Current().BlendEnabled && GetModifiers() == modifiers && !WasDown(key) && IsDownNow(key);
    }

    public static bool IsKeyReleased(Key key)
    {
        return IsKeyReleasedWith(InputSource.None, key);
    }

    public static bool IsKeyReleasedWith(InputSource modifiers, Key key)
    {
        return !IsInputDisabled() && !Current().BlendEnabled && GetModifiers() == modifiers && WasDown(key) && !IsDownNow(key);
    }

    public static bool IsKeyTyped(Key key)
    {
        return IsKeyTypedWith(InputSource.None, key);
    }

    /// <summary>
    /// Unlike pressed and released, typed is read from the owner's ReleasedKeys set rather than
    /// from two key states.
    /// </summary>
    public static bool IsKeyTypedWith(InputSource modifiers, Key key)
    {
        return !IsInputDisabled() && !Current().BlendEnabled && GetModifiers() == modifiers && Current().Owner.ReleasedKeys.Contains(key);
    }

    /// <summary>
    /// ANY_ENTER stands for either RETURN or keypad Enter, here and in WasDown.
    /// </summary>
    private static bool IsDownNow(Key key)
    {
        if (IsInputDisabled() || Current().BlendEnabled)
        {
            return false;
        }
        if (key == Key.ANY_ENTER)
        {
            return IsRawKeyDown(Key.RETURN) || IsRawKeyDown(Key.KP_ENTER);
        }
        return IsRawKeyDown(key);
    }

    private static bool WasDown(Key key)
    {
        if (IsInputDisabled() || Current().BlendEnabled)
        {
            return false;
        }
        if (key == Key.ANY_ENTER)
        {
            return WasRawKeyDown(Key.RETURN) || WasRawKeyDown(Key.KP_ENTER);
        }
        return WasRawKeyDown(key);
    }

    private static bool IsRawKeyDown(Key key)
    {
        return Current().Owner.PressedKeys.Contains(key);
    }

    private static bool WasRawKeyDown(Key key)
    {
        return Current().Owner.HeldKeys.Contains(key);
    }

    /// <summary>
    /// The empty list is one shared instance; callers must not add to it.
    /// </summary>
    public static List<char> GetTypedChars()
    {
        if (IsInputDisabled() || Current().BlendEnabled)
        {
            return NoTypedChars;
        }
        return Current().Owner.TypedCharacters;
    }

    /// <summary>
    /// The blocked value (-1000, -1000) lies outside the screen bounds. Otherwise the owner's
    /// cursor is mapped through the current context's Transform at z 0.
    /// </summary>
    public static Vector2 GetCursorPosition()
    {
        if (IsInputDisabled() || Current().StencilEnabled)
        {
            return new Vector2(-1000f, -1000f);
        }
        return Current().Transform.TransformPoint(Current().Owner.CursorPosition.ToVector3(0f)).XY;
    }

    public static Vector2 GetMouseDelta()
    {
        if (IsInputDisabled() || Current().StencilEnabled)
        {
            return Vector2.Zero;
        }
        return Current().Owner.MouseDelta;
    }

    public static int GetScrollTicks()
    {
        if (IsInputDisabled() || Current().ClipEnabled)
        {
            return 0;
        }
        return Current().Owner.ScrollDelta;
    }

    public static bool IsMouseButtonDown(MouseButton button)
    {
        if (IsInputDisabled() || Current().DepthTestEnabled)
        {
            return false;
        }
        return Current().Owner.PressedButtons.Contains(button);
    }

    /// <summary>
    /// Pressed means present in PressedButtons but absent from HeldButtons; Released is the
    /// reverse.
    /// </summary>
    public static bool IsMouseButtonPressed(MouseButton button)
    {
        if (IsInputDisabled() || Current().DepthTestEnabled)
        {
            return false;
        }
        return Current().Owner.PressedButtons.Contains(button) && !Current().Owner.HeldButtons.Contains(button);
    }

    public static bool IsMouseButtonReleased(MouseButton button)
    {
        if (IsInputDisabled() || Current().DepthTestEnabled)
        {
            return false;
        }
        return !Current().Owner.PressedButtons.Contains(button) && Current().Owner.HeldButtons.Contains(button);
    }

    public static bool IsDoubleClicked()
    {
        if (IsInputDisabled() || Current().DepthTestEnabled)
        {
            return false;
        }
        return Current().Owner.IsDoubleClick;
    }
}
