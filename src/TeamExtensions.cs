/// <summary>
/// Maps Blue to Orange and every other team, Orange included, to Blue.
/// </summary>
public static class TeamExtensions
{
	public static Team GetOpposite(this Team team)
	{
		switch(team)
		{
			case Team.Blue:
				return Team.Orange;
			default:
				return Team.Blue;
		}
	}
}
