using System.Collections.Generic;

/// <summary>
/// One campaign chapter: its texts, its map backgrounds by branch, its branch descriptions and its
/// missions in play order.
/// </summary>
public sealed class Chapter
{
    public string Title = string.Empty;
    public string SubTitle = string.Empty;

    /// <summary>
    /// The map background for each branch index (a mission's BranchIndex).
    /// </summary>
    public Texture[] Backgrounds = new Texture[0];

    /// <summary>
    /// The description for each deps index (a mission's DepsIndex).
    /// </summary>
    public string[] Descriptions = new string[0];

    public List<MissionID> Missions = new List<MissionID>();
}
