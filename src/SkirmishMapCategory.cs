/// <summary>
/// Saved as its number with the skirmish settings. The option lists show the values in this order.
/// </summary>
public enum SkirmishMapCategory
{
    DenseForest = 0,
    OpenFields = 1,
    GreatLakes = 2,
    Interstate = 3,
}
