/*
 * Adapts dictionaries, lists and sequences to Maybe: missing keys and out-of-range indexes give
 * None instead of throwing, and the two iterators lazily skip empty results.
 */
using System;
using System.Collections.Generic;

public static class MaybeExtensions
{
    public static Maybe<V> GetMaybe<K, V>(this IDictionary<K, V> dictionary, K key)
    {
        V value;
        if (dictionary.TryGetValue(key, out value))
        {
            return (Maybe<V>)value;
        }
        return (Maybe<V>)MaybeHelper.None;
    }

    /// <summary>
    /// Negative indexes and indexes at or past Count both give None.
    /// </summary>
    public static Maybe<T> ElementAtMaybe<T>(this IList<T> list, int index)
    {
        if (index >= 0 && index < list.Count)
        {
            return (Maybe<T>)list[index];
        }
        return (Maybe<T>)MaybeHelper.None;
    }

    public static IEnumerable<T> FlattenMaybes<T>(this IEnumerable<Maybe<T>> source)
    {
        foreach (Maybe<T> item in source)
        {
            if (item.HasValue())
            {
                yield return item.GetValue();
            }
        }
    }

    /// <summary>
    /// selector runs once per item, only as the result is enumerated.
    /// </summary>
    public static IEnumerable<R> SelectMaybe<T, R>(this IEnumerable<T> source, Func<T, Maybe<R>> selector)
    {
        foreach (T item in source)
        {
            Maybe<R> result = selector(item);
            if (result.HasValue())
            {
                yield return result.GetValue();
            }
        }
    }
}
