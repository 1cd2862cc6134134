/// <summary>
/// Flip swaps Left and Right; ToOffset gives the one-hex step toward the side: (-1, 0) for Left,
/// (1, 0) for Right.
/// </summary>
public static class DirectionExtensions
{
    public static DeploymentSide Flip(this DeploymentSide side)
    {
        if (side != DeploymentSide.Left)
        {
            return DeploymentSide.Left;
        }
        return DeploymentSide.Right;
    }

    public static Hex ToOffset(this DeploymentSide side)
    {
        if (side != DeploymentSide.Left)
        {
            return new Hex(1, 0);
        }
        return new Hex(-1, 0);
    }
}
