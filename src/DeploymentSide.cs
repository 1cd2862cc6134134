/// <summary>
/// Two sides; West is another name for Left, value 0.
/// </summary>
public enum DeploymentSide
{
    Left = 0,
    West = Left,
    Right = 1,
}
