/*
 * Pairs of parse and format functions for settings kept as text. Parsers return MaybeHelper.None
 * on input they cannot read, and otherwise rely on an implicit conversion to Maybe.
 */
using System;

public static class SettingConverters
{
	public static Maybe<string> AsMaybeString(string value)
	{
		return value;
	}

	public static string AsString(string value)
	{
		return value;
	}

	public static Maybe<bool> ParseBool(string value)
	{
		bool result;
		if (bool.TryParse(value, out result))
		{
			return result;
		}
		return MaybeHelper.None;
	}

	public static string FormatBool(bool value)
	{
		return value.ToString();
	}

	public static Maybe<int> ParseInt(string value)
	{
		int number;
		if (int.TryParse(value, out number))
		{
			return number;
		}
		return MaybeHelper.None;
	}

	public static string FormatInt(int value)
	{
		return value.ToString();
	}

	/// <summary>
	/// Reads a whole-number percentage, clamps it to 0..100 and scales it to 0..1: "150" gives 1,
	/// "-5" gives 0, and "50.5" fails.
	/// </summary>
	public static Maybe<float> ParsePercent(string value)
	{
		int number;
		if (!int.TryParse(value, out number))
		{
			return MaybeHelper.None;
		}
		return Utility.Clamp(number, 0, 100) / 100f;
	}

	/// <summary>
	/// Math.Round rounds halves to even, so 0.256 gives "26" but 0.125 gives "12".
	/// </summary>
	public static string FormatPercent(float value)
	{
		return ((int)Math.Round((double)(100f * value))).ToString();
	}

	public static Maybe<Language> ParseLanguage(string value)
	{
		Language language;
		if (Enum.TryParse<Language>(value, out language))
		{
			return language;
		}
		return MaybeHelper.None;
	}

	public static string FormatLanguage(Language value)
	{
		return value.ToString();
	}

	/// <summary>
	/// Any integer parses, even one matching no named Key member.
	/// </summary>
	public static Maybe<Key> ParseKey(string value)
	{
		int number;
		if (int.TryParse(value, out number))
		{
			return (Key)number;
		}
		return MaybeHelper.None;
	}

	public static string FormatKey(Key value)
	{
		return ((int)value).ToString();
	}
}
