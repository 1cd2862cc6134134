using System;

#nullable disable
/// <summary>
/// A typed setting held in a ConfigFile. It registers itself with the file on construction.
/// </summary>
public sealed class ConfigValue<T0> : ConfigEntryBase
{
  private readonly ConfigFile config;
  private string key;
  private T0 value;
  private readonly Func<T0, string> formatter;

  public ConfigValue(
    ConfigFile a,
    string b,
    T0 c,
    Func<string, Maybe<T0>> d,
    Func<T0, string> e,
    LoadMode f = 0)
  {
    this.config = a;
    this.SetKey(b);
    this.formatter = e;
    this.config.Register(this);
    // The stored string is used only when f is 0 or DebugFlags.Enabled. A string that does not
    // parse falls back to the default c silently.
    if ((f == 0 || DebugFlags.Enabled) && this.config.GetStoredText(b).TryGetValue(out string stored))
    {
      this.StoreValue(d(stored).GetValueOrDefault(c));
      return;
    }
    // When no stored value is used, the default is kept and Save is called on the file, as
    // SetAndSave does after each change.
    this.StoreValue(c);
    this.config.Save();
  }

  public override string Key() => this.key;

  private void SetKey(string a) => this.key = a;

  public T0 ReadValue() => this.value;

  private void StoreValue(T0 a) => this.value = a;

  public T0 Value() => this.ReadValue();

  public void SetAndSave(T0 a)
  {
    this.StoreValue(a);
    this.config.Save();
  }

  public override string FormatValue() => this.formatter(this.ReadValue());
}
