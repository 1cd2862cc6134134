using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class Utility
{
    // Characters the text renderer treats as markup (see SpriteBatch): backslash escapes the next
    // character, '*' toggles bold, '_' italic, U+2017 underline and U+07F7 the alternate colour.
    private static readonly char[] MarkupCharacters = { '\\', '*', '_', '\u2017', '\u07F7' };

    private const string RandomStringCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

    // ---- Numbers ----

    public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
    {
        if (value.CompareTo(min) < 0)
        {
            return min;
        }
        if (value.CompareTo(max) > 0)
        {
            return max;
        }
        return value;
    }

    public static float Clamp01(float value) => Clamp(value, 0f, 1f);

    public static float Saturate(float value) => Clamp01(value);

    public static float Lerp(float from, float to, float amount)
    {
        return from + (to - from) * amount;
    }

    public static Vector2 Lerp(Vector2 from, Vector2 to, float amount)
    {
        return new Vector2(Lerp(from.X, to.X, amount), Lerp(from.Y, to.Y, amount));
    }

    /// <summary>
    /// Maps a point given in 0..1 on each axis into the rectangle from min to max.
    /// </summary>
    public static Vector2 Lerp(Vector2 min, Vector2 max, Vector2 amount)
    {
        return new Vector2(Lerp(min.X, max.X, amount.X), Lerp(min.Y, max.Y, amount.Y));
    }

    /// <summary>
    /// Maps value from inMin..inMax onto outMin..outMax. The position between inMin and inMax is
    /// clamped to 0..1 first, so the result never leaves the output range; either range may run
    /// downwards.
    /// </summary>
    public static float Remap(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return Lerp(outMin, outMax, Clamp01((value - inMin) / (inMax - inMin)));
    }

    public static float RatioClamp(float value, float inMin, float inMax, float outMin, float outMax) => Remap(value, inMin, inMax, outMin, outMax);

    public static float Scale(float value, float inMin, float inMax, float outMin, float outMax) => Remap(value, inMin, inMax, outMin, outMax);

    public static float Interpolate(float value, float inMin, float inMax, float outMin, float outMax) => Remap(value, inMin, inMax, outMin, outMax);

    public static float Transform(float value, float inMin, float inMax, float outMin, float outMax) => Remap(value, inMin, inMax, outMin, outMax);

    public static float OutputIn(float value, float inMin, float inMax, float outMin, float outMax) => Remap(value, inMin, inMax, outMin, outMax);

    /// <summary>
    /// Smoothstep: 3t² - 2t³, flat at 0 and 1.
    /// </summary>
    public static float EaseInOut(float t)
    {
        return t * t * (3f - 2f * t);
    }

    /// <summary>
    /// Wraps value into 0 up to (not including) length; negative values wrap too.
    /// </summary>
    public static float Repeat(float value, float length)
    {
        return value - (float)Math.Floor(value / length) * length;
    }

    /// <summary>
    /// Remainder in 0 to divisor - 1, also for a negative value.
    /// </summary>
    public static int Modulo(int value, int divisor)
    {
        return (value % divisor + divisor) % divisor;
    }

    public static int PositiveModulo(int value, int divisor) => Modulo(value, divisor);

    /// <summary>
    /// Rounds to the nearest even whole number: 3.2 gives 4, 2.9 gives 2.
    /// </summary>
    public static float RoundToEven(float value)
    {
        return (float)Math.Round(value / 2f) * 2f;
    }

    /// <summary>
    /// The smallest power of two that is at least value; 1 for values up to 1.
    /// </summary>
    public static int NextPowerOfTwo(int value)
    {
        int power = 1;
        while (power < value)
        {
            power <<= 1;
        }
        return power;
    }

    /// <summary>
    /// A path of tiles counted in off-road tiles: a unit that is faster on roads covers
    /// roadSpeed tiles in the time it covers baseSpeed tiles elsewhere.
    /// </summary>
    public static float EffectiveTiles(int tiles, float baseSpeed, float roadSpeed)
    {
        if (roadSpeed <= 0f)
        {
            return tiles;
        }
        return tiles * baseSpeed / roadSpeed;
    }

    /// <summary>
    /// The splitmix64 finaliser: a bijective 64-bit mix, so only 0 maps to 0.
    /// </summary>
    public static ulong Scramble(ulong value)
    {
        value = (value ^ (value >> 30)) * 0xBF58476D1CE4E5B9UL;
        value = (value ^ (value >> 27)) * 0x94D049BB133111EBUL;
        return value ^ (value >> 31);
    }

    public static int GetBytesPerPixel(PixelFormat format)
    {
        switch (format)
        {
            case PixelFormat.R:
                return 1;
            case PixelFormat.RGBA:
                return 4;
            default:
                throw new UnsupportedShapeException();
        }
    }

    // ---- Sequences ----

    /// <summary>
    /// Every element tied for the smallest key, in source order.
    /// </summary>
    public static IEnumerable<T> AllMinBy<T>(IEnumerable<T> source, Func<T, int> selector)
    {
        return FloatSelection.AllMinBy(source, item => selector(item));
    }

    /// <summary>
    /// Every element tied for the largest key, in source order.
    /// </summary>
    public static IEnumerable<T> AllMaxBy<T>(IEnumerable<T> source, Func<T, int> selector)
    {
        return FloatSelection.AllMaxBy(source, item => selector(item));
    }

    public static IEnumerable<T> MinBy<T>(IEnumerable<T> source, Func<T, int> selector) => AllMinBy(source, selector);

    public static Maybe<T> MaxOrNone<T>(IEnumerable<T> source) where T : IComparable<T>
    {
        Maybe<T> best = (Maybe<T>)MaybeHelper.None;
        foreach (T item in source)
        {
            if (!best.HasValue() || item.CompareTo(best.GetValue()) > 0)
            {
                best = (Maybe<T>)item;
            }
        }
        return best;
    }

    public static Maybe<T> FindOrNone<T>(IEnumerable<T> source, Func<T, bool> predicate)
    {
        foreach (T item in source)
        {
            if (predicate(item))
            {
                return (Maybe<T>)item;
            }
        }
        return (Maybe<T>)MaybeHelper.None;
    }

    public static Maybe<T> FindFirst<T>(IEnumerable<T> source, Func<T, bool> predicate) => FindOrNone(source, predicate);

    public static Maybe<T> Find<T>(IEnumerable<T> source, Func<T, bool> predicate) => FindOrNone(source, predicate);

    public static Maybe<T> GetIf<T>(IEnumerable<T> source, Func<T, bool> predicate) => FindOrNone(source, predicate);

    public static Maybe<T> FirstMaybe<T>(IEnumerable<T> source, Predicate<T> predicate) => FindOrNone(source, item => predicate(item));

    public static Maybe<T> FirstOrNone<T>(this IEnumerable<T> source)
    {
        foreach (T item in source)
        {
            return (Maybe<T>)item;
        }
        return (Maybe<T>)MaybeHelper.None;
    }

    public static Maybe<T> FirstOrNothing<T>(IEnumerable<T> source) => FirstOrNone(source);

    public static Maybe<T> FirstOrNoneOf<T>(IEnumerable<T> source) => FirstOrNone(source);

    public static Maybe<T> Just<T>(IEnumerable<T> source) => FirstOrNone(source);

    public static Maybe<T> LastOrNone<T>(IEnumerable<T> source)
    {
        Maybe<T> last = (Maybe<T>)MaybeHelper.None;
        foreach (T item in source)
        {
            last = (Maybe<T>)item;
        }
        return last;
    }

    public static IEnumerable<T> Append<T>(IEnumerable<T> source, T item) => Enumerable.Append(source, item);

    /// <summary>
    /// Stable: equal keys keep their source order.
    /// </summary>
    public static List<T> SortedBy<T>(IEnumerable<T> source, Func<T, int> selector)
    {
        return source.OrderBy(selector).ToList();
    }

    /// <summary>
    /// Stable: equal keys keep their source order.
    /// </summary>
    public static List<T> SortedByDescending<T>(IEnumerable<T> source, Func<T, int> selector)
    {
        return source.OrderByDescending(selector).ToList();
    }

    /// <summary>
    /// The items whose key appears in order, arranged by that order; items sharing a key keep
    /// their source order, and items whose key is not listed are left out.
    /// </summary>
    public static IEnumerable<T> Refine<T, K>(IEnumerable<T> items, Func<T, K> keySelector, IEnumerable<K> order)
    {
        ILookup<K, T> itemsByKey = items.ToLookup(keySelector);
        return order.SelectMany(key => itemsByKey[key]);
    }

    /// <summary>
    /// None when the list is empty.
    /// </summary>
    public static Maybe<T> PickRandom<T>(IList<T> items, Xorshift128Plus random)
    {
        if (items.Count == 0)
        {
            return (Maybe<T>)MaybeHelper.None;
        }
        return (Maybe<T>)random.PickRandom(items);
    }

    /// <summary>
    /// Fisher-Yates shuffle in place.
    /// </summary>
    public static void Shuffle<T>(Xorshift128Plus random, IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = random.NextInt(0, i + 1);
            T swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }

    /// <summary>
    /// A shuffled copy; the source is left as it is.
    /// </summary>
    public static List<T> Shuffle<T>(IEnumerable<T> source, Xorshift128Plus random)
    {
        List<T> list = source.ToList();
        Shuffle(random, list);
        return list;
    }

    public static List<T> Shuffled<T>(this IEnumerable<T> source, Xorshift128Plus random) => Shuffle(source, random);

    // ---- Text ----

    public static string RandomString(Xorshift128Plus random, int length)
    {
        var builder = new StringBuilder(length);
        for (int i = 0; i < length; i++)
        {
            builder.Append(RandomStringCharacters[random.NextInt(0, RandomStringCharacters.Length)]);
        }
        return builder.ToString();
    }

    public static string Uppercase(string text) => text.ToUpperCulture();

    /// <summary>
    /// Every word starts with a capital; words written all in capitals stay as they are.
    /// </summary>
    public static string TitleCase(string text)
    {
        return Localization.GetCulture().TextInfo.ToTitleCase(text);
    }

    public static string CapitalizedFirst(string text)
    {
        if (text.Length == 0)
        {
            return text;
        }
        return char.ToUpper(text[0], Localization.GetCulture()) + text.Substring(1);
    }

    /// <summary>
    /// Keeps the text up to the first space, e.g. the weapon in an ability name.
    /// </summary>
    public static string Abbreviate(string text)
    {
        int space = text.IndexOf(' ');
        return space < 0 ? text : text.Substring(0, space);
    }

    /// <summary>
    /// Puts a backslash before every markup character so the text renderer draws it literally.
    /// </summary>
    public static string EscapeMarkup(string text)
    {
        var builder = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            if (Array.IndexOf(MarkupCharacters, c) >= 0)
            {
                builder.Append('\\');
            }
            builder.Append(c);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Drops the markup characters, so the text draws without style changes.
    /// </summary>
    public static string RemoveSpecialChars(string text)
    {
        var builder = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            if (Array.IndexOf(MarkupCharacters, c) < 0)
            {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// The text in the current language, looked up without a context.
    /// </summary>
    public static string Localize(string text)
    {
        return Localization.Lookup(text, string.Empty).GetCurrentText();
    }

    /// <summary>
    /// The type name without namespace or generic arity: List&lt;int&gt; gives "List".
    /// </summary>
    public static string GetShortName(Type type)
    {
        string name = type.Name;
        int tick = name.IndexOf('`');
        return tick < 0 ? name : name.Substring(0, tick);
    }
}
