/// <summary>
/// Readonly record of one unit using one ability on a hex; ToCommand builds the session command
/// from the actor's owner and Id, the ability's SessionIndex and the target.
/// </summary>
public sealed class UnitAction
{
    public readonly Unit Actor;

    public readonly UnitAbility Ability;

    public readonly Hex Target;

    public UnitAction(
        Unit unit,
        UnitAbility ability,
        Hex target)
    {
        Actor = unit;
        Ability = ability;
        Target = target;
    }
    
    public override string ToString()
    {
        return string.Format(
            ResourceStrings.DecodeString(605416325), 
            new object[0]);
    }

    public SessionCommand ToCommand()
    {
        return SessionCommand.CreateUseAbility(
            Actor.Owner,
            Actor.Id, 
            Ability.SessionIndex,
            Target);
    }
}
