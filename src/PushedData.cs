/// <summary>
/// The payload of a pushed ScreenTransition. A push carries no data.
/// </summary>
public struct PushedData
{
}
