/// <summary>
/// Changes case using the culture from Localization.GetCulture instead of the thread's current
/// culture.
/// </summary>
public static class StringCaseExtensions
{
    public static string ToLowerCulture(this string value)
    {
        return value.ToLower(Localization.GetCulture());
    }

    public static string ToUpperCulture(this string value)
    {
        return value.ToUpper(Localization.GetCulture());
    }
}
