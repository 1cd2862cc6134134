using System.Threading.Tasks;

/// <summary>
/// A computer opponent. Plans the next commands for the team on turn; the task completes with at
/// least one command.
/// </summary>
public interface IAntagonist
{
    Task<SessionCommand[]> PlanAsync(Session session, Maybe<UnitID> unit);
}
