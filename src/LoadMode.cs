/// <summary>
/// How a ConfigValue treats the text stored for its key. Immediate is 0, the default of the
/// ConfigValue constructor: the stored value is read at once. Deferred values are read only while
/// DebugFlags.Enabled is set; otherwise they start from their default.
/// </summary>
public enum LoadMode
{
    Immediate = 0,
    Deferred = 1
}
