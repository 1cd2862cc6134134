/// <summary>
/// Abstract base class whose only member is an empty protected constructor for derived classes.
/// </summary>
public abstract class EntityBase
{
	protected EntityBase()
	{

	}
}
