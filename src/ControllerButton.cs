/// <summary>
/// A game controller button, numbered as SDL_GameControllerButton; it indexes the button arrays
/// of ProfileData.
/// </summary>
public enum ControllerButton
{
}
