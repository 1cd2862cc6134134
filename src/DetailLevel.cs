/// <summary>
/// Which of the two art sets a mission or effect uses. Default is the low set.
/// </summary>
public enum DetailLevel
{
    Low = 0,
    Default = Low,
    High = 1,
}
