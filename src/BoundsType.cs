/// <summary>
/// Which play area a map uses; stored as an int in map files.
/// </summary>
public enum BoundsType
{
    Standard = 0,
    Airstrike = 1,
    Tutorial = 2
}
