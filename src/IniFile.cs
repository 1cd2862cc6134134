using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A file of "key=value" lines, read once when constructed and kept in memory. With autoSave each
/// change is written back at once; otherwise Save writes the file. A missing file reads as empty.
/// </summary>
public sealed class IniFile
{
    public delegate bool Parser<T>(string text, out T value);

    private static readonly RobustFileWriter writer = new RobustFileWriter();

    private readonly string path;
    private readonly bool autoSave;
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public IniFile(string path, bool autoSave)
    {
        this.path = path;
        this.autoSave = autoSave;
        if (!File.Exists(path))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
        {
            // Only the first '=' separates, so a value may itself contain '='. Lines without one
            // are skipped.
            int separator = line.IndexOf('=');
            if (separator < 0)
            {
                continue;
            }
            values[line.Substring(0, separator)] = line.Substring(separator + 1);
        }
    }

    public Maybe<string> GetString(string key)
    {
        string value;
        if (values.TryGetValue(key, out value))
        {
            return value;
        }
        return MaybeHelper.None;
    }

    /// <summary>
    /// A missing key and a value the parser rejects both give None.
    /// </summary>
    public Maybe<T> TryGet<T>(Parser<T> parse, string key)
    {
        string text;
        T value;
        if (values.TryGetValue(key, out text) && parse(text, out value))
        {
            return value;
        }
        return MaybeHelper.None;
    }

    public void SetString(string key, string value)
    {
        values[key] = value;
        if (autoSave)
        {
            Save();
        }
    }

    /// <summary>
    /// None removes the key, so a later GetString gives None again.
    /// </summary>
    public void SetMaybe(string key, Maybe<string> value)
    {
        if (value.HasValue())
        {
            values[key] = value.GetValue();
        }
        else
        {
            values.Remove(key);
        }
        if (autoSave)
        {
            Save();
        }
    }

    public void Save()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in values)
        {
            text.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
        }
        writer.WriteAllBytes(path, Encoding.UTF8.GetBytes(text.ToString()));
    }
}
