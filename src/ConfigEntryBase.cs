/// <summary>
/// A setting registered with a ConfigFile, which saves each entry as its key and formatted value.
/// </summary>
public abstract class ConfigEntryBase
{
    public abstract string Key();

    public abstract string FormatValue();
}
