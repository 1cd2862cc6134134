using System.Collections.Generic;
using System.Linq;

public static class DeepCopyExtensions
{
    public static T[] CopyArray<T>(this T[] a) where T : Cloneable<T>
    {
        // Each element gets its own DeepCopy. A null array throws from Select.
        return System.Linq.Enumerable.Select(a, x => x.DeepCopy()).ToArray();
    }
    public static List<T> CopyList<T>(this List<T> a) where T : Cloneable<T>
    {
        return System.Linq.Enumerable.Select(a, x => x.DeepCopy()).ToList();
    }
    public static TeamValues<T> CopyTeamPair<T>(this TeamValues<T> a) where T : Cloneable<T>, new()
    {
        // Only the Blue and Orange slots are copied.
        var r = new TeamValues<T>();
        r.Set(Team.Blue, a.Get(Team.Blue).DeepCopy());
        r.Set(Team.Orange, a.Get(Team.Orange).DeepCopy());
        return r;
    }

    public static Maybe<T> CopyMaybe<T>(this Maybe<T> a) where T : Cloneable<T>
    {
        if (a.HasValue())
        {
            return MaybeHelper.Some(a.GetValue().DeepCopy());
        }

        // None stays None. A Some value is deep-copied.
        return MaybeHelper.None;
    }
}
