/// <summary>
/// The payload of a ScreenStackChange of kind None. It carries no data.
/// </summary>
public struct NoneInfo
{
}
