/// <summary>
/// Host operating system kind; Unknown (0) is the default.
/// </summary>
public enum Platform
{
    Unknown = 0,
    Windows = 1,
    Mac = 2
}
