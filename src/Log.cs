/*
 * Writes debug output into the log buffer held by GameLogic.Instance: colored text lines through
 * WriteColored, and named groups of strings through SetGroup, which WriteValue, WriteList and
 * WriteString fill. Every writer except ClearLog does nothing while DebugFlags.Enabled is false.
 * ValueAsString turns group values into text and recurses into keys and collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class Log
{
  public static void ClearLog()
  {
    GameLogic.Instance.GetLogBuffer().ClearLog();
  }
  /// <summary>
  /// The overload without parameters passes an empty array, so format still goes through
  /// string.Format.
  /// </summary>
  public static void Write(string format) { WriteColored(Color.White, format, new object[0]); }
  public static void Write(string format, object[] parameters) { WriteColored(Color.White, format, parameters); }

  public static void WriteColored(Color color, string format, object[] parameters)
  {
    // The check comes before string.Format, so nothing is formatted while logging is off.
    if (!DebugFlags.Enabled) {
      return;
    }

    string msg = string.Format(format, parameters);
    GameLogic.Instance.GetLogBuffer().Log(color, msg);
  }

  public static void WriteElapsed(Time start, string message)
  {
    // The line reads "message: milliseconds" and goes through Write, so the same DebugFlags check
    // applies.
    var span = Time.Now() - start;
    Write("{0}: {1}", new object[] { message, span.ToMilliseconds() });
  }

  public static void WriteValue(string name, object value)
  {
    // The value is wrapped in a one-item list, so a collection passed here becomes a single
    // bracketed entry rather than several.
    WriteList(name, new List<object> { value });
  }

  public static void WriteList(string name, IEnumerable values)
  {
    if (!DebugFlags.Enabled) {
      return;
    }

    List<string> strValues = new List<string>();
    foreach (var value in values) {
      strValues.Add(ValueAsString(value));
    }
    GameLogic.Instance.GetLogBuffer().SetGroup(name, strValues);
  }

  public static void WriteString(string name, string value)
  {
    if (!DebugFlags.Enabled) {
      return;
    }

    // Backslashes are escaped first so the ones added for \r, \n, \t and quotes are not doubled
    // again; a line break becomes \n, and the whole text is then wrapped in double quotes.
    string quotedValue = value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\"", "\\\"");
    quotedValue = "\"" + quotedValue + "\"";

    WriteValue(name, quotedValue);

    // The group is set again to a one-item list holding the quoted text, the same content
    // WriteValue stored, since a string passes through ValueAsString by its ToString.
    var values = new List<string>();
    values.Add(quotedValue);
    GameLogic.Instance.GetLogBuffer().SetGroup(name, values);
  }

  private static string ValueAsString(object value)
  {
    if (value == null) {
      return "null";
    }

    // A Key property, public or not, wins over enumeration and ToString; its value is itself
    // converted to a string in the same way.
    var getKeyMethod = value.GetType().GetProperty("Key", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    if (getKeyMethod != null) {
      return ValueAsString(getKeyMethod.GetValue(value));
    }

    var enu = value as IEnumerable;
    // Strings are enumerable as characters, so they are excluded here and fall to ToString. A
    // List<int> holding 1 and 2 becomes its short type name followed by [1,2].
    if (enu != null && !(value is string)) {
      var enuType = Utility.GetShortName(enu.GetType());
      var vals = enu.Cast<object>().Select(p => ValueAsString(p)).ToArray();
      return string.Format("{0}[{1}]", enuType, string.Join(",", vals));
    }

    return value.ToString();
  }
}
