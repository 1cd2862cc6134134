/// <summary>
/// Orders sprites that share a layer and a position, in ascending order.
/// </summary>
public enum SortingSubLayer
{
    Below = 0,
    Normal = 1,
    Above = 2
}
