/// <summary>
/// Read-only label, visibility and actions; params allows inline actions, and HasActions reports a
/// non-empty array.
/// </summary>
public sealed class UnitActionSet
{
  public readonly string Label;
  public readonly bool IsVisible;
  public readonly UnitAction[] Actions;

  public UnitActionSet(string label, bool isVisible, params UnitAction[] actions)
  {
    this.Label = label;
    this.IsVisible = isVisible;
    this.Actions = actions;
  }

  public bool HasActions() => this.Actions.Length != 0;
}
