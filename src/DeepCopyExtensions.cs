/*
 * Extension methods that deep-copy arrays, lists, team pairs and optional values by calling Clone
 * on each held element.
 */
using System.Collections.Generic;
using System.Linq;

public static class DeepCopyExtensions
{
    public static T[] CopyArray<T>(this T[] a) where T : Cloneable<T>
    {
        // Each element gets its own Clone. A null array throws from Select.
        return System.Linq.Enumerable.Select(a, x => x.Clone()).ToArray();
    }
    public static List<T> CopyList<T>(this List<T> a) where T : Cloneable<T>
    {
        return System.Linq.Enumerable.Select(a, x => x.Clone()).ToList();
    }
    /// <summary>
    /// Only the Blue and Orange slots are cloned into a fresh TeamValues.
    /// </summary>
    public static TeamValues<T> CopyTeamPair<T>(this TeamValues<T> a) where T : Cloneable<T>, new()
    {
        var r = new TeamValues<T>();
        r.Set(Team.Blue, a.Get(Team.Blue).Clone());
        r.Set(Team.Orange, a.Get(Team.Orange).Clone());
        return r;
    }

    public static Maybe<T> CopyMaybe<T>(this Maybe<T> a) where T : Cloneable<T>
    {
        if (a.HasValue())
        {
            return MaybeHelper.Some(a.GetValue().Clone());
        }

        // An empty Maybe returns None without cloning anything.
        return MaybeHelper.None;
    }
}
