/// <summary>
/// The values are the tag bytes SessionCommand.Write stores and Read casts back.
/// </summary>
public enum CommandKind
{
    Deploy = 0,
    UseAbility = 1,
    EndTurn = 2,
}
