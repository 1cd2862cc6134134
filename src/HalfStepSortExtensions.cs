/*
 * Sorts a sequence by a float key after snapping that key to whole half steps, so keys that round
 * to the same half step compare as equal.
 */
using System;
using System.Collections.Generic;

public static class HalfStepSortExtensions {
    public static List<T> OrderByHalfSteps<T>(this IEnumerable<T> source, Func<T, float> selector) {
        Func<T, float> c = selector;
        return Utility.SortedBy<T>(source, delegate(T d) {
            return ToHalfSteps(value: c.Invoke(arg: d));
        });
    }

    public static List<T> OrderByHalfStepsDescending<T>(this IEnumerable<T> source, Func<T, float> selector) {
        Func<T, float> c = selector;
        return Utility.SortedByDescending<T>(source, delegate(T d) {
            return ToHalfSteps(value: c.Invoke(arg: d));
        });
    }

    /// <summary>
    /// Doubling then rounding to an int counts half steps, so 1.3 gives 2.6, which rounds to 3.
    /// Math.Round defaults to banker's rounding, so 0.25 gives 0.5, which rounds to 0.
    /// </summary>
    private static int ToHalfSteps(float value) {
        return (int)Math.Round(a: value * 2f);
    }
}
