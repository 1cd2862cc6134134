/*
 * Forwards to Math.Max, which returns NaN if either argument is NaN.
 */
using System;

public static class MathExtensions
{
    public static float Max(float a, float b) => Math.Max(a, b);
}
