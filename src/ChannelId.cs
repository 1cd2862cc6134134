/// <summary>
/// Channel id of a PSD layer channel. The file stores it as a signed 16-bit number, so the
/// transparency mask (-1) arrives as 0xFFFF and wraps to -1 on the cast.
/// </summary>
public enum ChannelId : short
{
    Transparent = -1,
    Red = 0,
    Green = 1,
    Blue = 2
}
