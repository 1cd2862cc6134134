/// <summary>
/// Holds an array of NavNode themes and a jagged array of node layers.
/// </summary>
public sealed class NodeGroups
{
    public NavNode[] Themes;
    public NavNode[][] NodeLayers;

    public NodeGroups() { }
}
