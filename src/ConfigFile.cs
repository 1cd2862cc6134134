using System.Collections.Generic;

/// <summary>
/// The settings file. It is read once when constructed; each ConfigValue made through it registers
/// here, reads its stored text with GetStoredText, and asks for a save with Save, which writes
/// every registered value (and any other key read from the file) back to disk.
/// </summary>
public sealed class ConfigFile
{
    private readonly IniFile file;
    private readonly List<ConfigEntryBase> entries = new List<ConfigEntryBase>();

    public ConfigFile(string path)
    {
        file = new IniFile(path, false);
    }

    /// <summary>
    /// Registers an entry, so that every later save writes it.
    /// </summary>
    public void Register(ConfigEntryBase entry)
    {
        entries.Add(entry);
    }

    /// <summary>
    /// The text stored for a key when the file was read, or None.
    /// </summary>
    public Maybe<string> GetStoredText(string key)
    {
        return file.GetString(key);
    }

    /// <summary>
    /// Saves the current value of every registered entry. Keys of the file that no entry has
    /// claimed yet keep their stored text, so saving during construction loses nothing.
    /// </summary>
    public void Save()
    {
        foreach (ConfigEntryBase entry in entries)
        {
            file.SetString(entry.Key(), entry.FormatValue());
        }
        file.Save();
    }

    public ConfigValue<bool> CreateBool(string key, bool defaultValue, LoadMode mode)
    {
        return new ConfigValue<bool>(this, key, defaultValue, SettingConverters.ParseBool, SettingConverters.FormatBool, mode);
    }

    public ConfigValue<int> CreateInt(string key, int defaultValue)
    {
        return new ConfigValue<int>(this, key, defaultValue, SettingConverters.ParseInt, SettingConverters.FormatInt);
    }

    /// <summary>
    /// A volume or other fraction from 0 to 1, stored as a whole percent.
    /// </summary>
    public ConfigValue<float> CreatePercent(string key, float defaultValue)
    {
        return new ConfigValue<float>(this, key, defaultValue, SettingConverters.ParsePercent, SettingConverters.FormatPercent);
    }

    public ConfigValue<Language> CreateLanguage(string key, Language defaultValue)
    {
        return new ConfigValue<Language>(this, key, defaultValue, SettingConverters.ParseLanguage, SettingConverters.FormatLanguage);
    }

    /// <summary>
    /// A key binding, stored as the key's number.
    /// </summary>
    public ConfigValue<Key> CreateKeyBinding(string key, Key defaultValue)
    {
        return new ConfigValue<Key>(this, key, defaultValue, SettingConverters.ParseKey, SettingConverters.FormatKey);
    }
}
