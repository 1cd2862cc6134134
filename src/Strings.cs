/// <summary>
/// Parts of the paths the ranking choice is saved under: the variable data root, the config
/// directory inside it, and one file name for each choice.
/// </summary>
public static class Strings
{
    public static string GetPathVariableRoot()
    {
        return GameEnvironment.DataDirectory;
    }

    public static string GetPathConfigDir()
    {
        return "Config";
    }

    public static string GetPathRankingYesFile()
    {
        return "RankingYes";
    }

    public static string GetPathRankingNoFile()
    {
        return "RankingNo";
    }
}
