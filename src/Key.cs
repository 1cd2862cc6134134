/// <summary>
/// A keyboard key, numbered as its SDL keycode (SDL_Keycode), so SDL key events cast to Key
/// directly and a Key casts back for SDL_GetKeyName. Settings store the same integer.
/// ANY_ENTER is no SDL key: it matches either Enter key when tested through InputHelper.
/// </summary>
public enum Key
{
    ANY_ENTER = -1,
    BACKSPACE = 8,
    TAB = 9,
    RETURN = 13,
    ESCAPE = 27,
    SPACE = 32,
    NR_1 = 49,
    NR_2 = 50,
    NR_3 = 51,
    NR_4 = 52,
    NR_5 = 53,
    NR_6 = 54,
    /// <summary>
    /// The digit keys run on from here: D1 + 1 is the 2 key.
    /// </summary>
    D1 = NR_1,
    BACKQUOTE = 96,
    a = 97,
    b = 98,
    d = 100,
    e = 101,
    g = 103,
    k = 107,
    m = 109,
    n = 110,
    p = 112,
    r = 114,
    s = 115,
    t = 116,
    w = 119,
    z = 122,
    DELETE = 127,
    F1 = 0x4000003A,
    F2 = 0x4000003B,
    F3 = 0x4000003C,
    F4 = 0x4000003D,
    F6 = 0x4000003F,
    F11 = 0x40000044,
    F12 = 0x40000045,
    HOME = 0x4000004A,
    PAGEUP = 0x4000004B,
    END = 0x4000004D,
    PAGEDOWN = 0x4000004E,
    RIGHT = 0x4000004F,
    LEFT = 0x40000050,
    KP_ENTER = 0x40000058,
    LCTRL = 0x400000E0,
    LSHIFT = 0x400000E1,
    LALT = 0x400000E2,
    LGUI = 0x400000E3,
    RCTRL = 0x400000E4,
    RSHIFT = 0x400000E5,
    RALT = 0x400000E6,
    RGUI = 0x400000E7
}
