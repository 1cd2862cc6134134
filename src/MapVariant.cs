/// <summary>
/// How MapData.Mirror flips a map: FLIP also hands each team's placements to the other team.
/// </summary>
public enum MapVariant
{
    Mirrored,
    FLIP
}
