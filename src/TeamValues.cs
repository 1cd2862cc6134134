/*
 * One value per team in a two-slot array indexed by the Team's integer value; Green reads Blue's
 * slot and Red reads Orange's.
 */
using System.Collections.Generic;
using System.Reflection;

[DefaultMember("Item")]
public sealed class TeamValues<T0> : IEnumerable<KeyValuePair<Team, T0>> where T0: new()
{
    /// <summary>
    /// Each slot gets its own new T0, so reference-type teams never share a default.
    /// </summary>
    public TeamValues() : this(new T0(), new T0())
    {
    }

    private T0[] values = new T0[2];

    public TeamValues(T0 blue, T0 orange)
    {
        values[0] = blue;
        values[1] = orange;
    }

    public T0 Get(Team team)
    {
        return values[(int)team];
    }

    public T0 GetForTeam(Team team) => Get(team);
    public T0 ForTeam(Team team) => Get(team);
    public T0 For(Team team) => Get(team);
    public T0 GetValue(Team team) => Get(team);

    public void Set(Team team, T0 value)
    {
        values[(int)team] = value;
    }

    /// <summary>
    /// The backing array itself, so later Set calls show through.
    /// </summary>
    public IReadOnlyList<T0> AsReadOnlyList()
    {
        return values;
    }

    public IEnumerator<KeyValuePair<Team, T0>> GetEnumerator()
    {
        yield return new KeyValuePair<Team, T0>(Team.Blue, values[0]);
        yield return new KeyValuePair<Team, T0>(Team.Orange, values[1]);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
