using System;
using System.Collections.Generic;

public static class FloatSelection
{
    /// <summary>
    /// Every element tied for the smallest key, in source order. The source is read once; an empty
    /// source gives an empty result.
    /// </summary>
    public static IEnumerable<T> AllMinBy<T>(IEnumerable<T> source, Func<T, float> selector)
    {
        return AllBestBy(source, selector, false);
    }

    /// <summary>
    /// Every element tied for the largest key, in source order.
    /// </summary>
    public static IEnumerable<T> AllMaxBy<T>(IEnumerable<T> source, Func<T, float> selector)
    {
        return AllBestBy(source, selector, true);
    }

    private static List<T> AllBestBy<T>(IEnumerable<T> source, Func<T, float> selector, bool largest)
    {
        var best = new List<T>();
        float bestKey = 0f;
        foreach (T item in source)
        {
            float key = selector(item);
            if (best.Count == 0 || (largest ? key > bestKey : key < bestKey))
            {
                best.Clear();
                best.Add(item);
                bestKey = key;
            }
            else if (key == bestKey)
            {
                best.Add(item);
            }
        }
        return best;
    }
}
