/*
 * Antagonist that always plans a single end-turn command for Orange, ignoring session and unit,
 * and completes synchronously.
 */
using System.Threading.Tasks;

public sealed class OrangeAntagonist : IAntagonist
{
    public Task<SessionCommand[]> PlanAsync(Session session, Maybe<UnitID> unit)
    {
        return Task.FromResult(new SessionCommand[] { SessionCommand.CreateEndTurn(Team.Orange) });
    }
}
