/// <summary>
/// Texts of the radio puzzle screen, looked up in the localisation table under "Dialog@" and the
/// member name.
/// </summary>
public static class Dialog
{
    public static string OL_011
    {
        get { return Localization.Lookup("Dialog@OL_011", string.Empty); }
    }

    /// <summary>
    /// A format text; {0} is the number of guilds.
    /// </summary>
    public static string OL_021
    {
        get { return Localization.Lookup("Dialog@OL_021", string.Empty); }
    }

    public static string OL_013
    {
        get { return Localization.Lookup("Dialog@OL_013", string.Empty); }
    }
}
