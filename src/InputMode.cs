public sealed partial class MissionScreen
{
    /// <summary>
    /// What the mission view is focused on, as CameraFocus records it. The interaction names
    /// stand for the same three states: Idle with nothing focused, IdleDeploying with a unit type
    /// chosen to deploy, and UsingAbility, Node and AbilityTargeting with a unit focused.
    /// </summary>
    public enum InputMode
    {
        None = 0,
        UnitType = 1,
        Unit = 2,
        Idle = None,
        IdleDeploying = UnitType,
        UsingAbility = Unit,
        Node = Unit,
        AbilityTargeting = Unit
    }
}
