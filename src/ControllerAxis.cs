/// <summary>
/// A game controller axis, numbered as SDL_GameControllerAxis; it indexes the axis array of
/// ProfileData.
/// </summary>
public enum ControllerAxis
{
}
