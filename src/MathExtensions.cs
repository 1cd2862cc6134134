public static class MathExtensions
{
    public static float Max(float a, float b) => a > b ? a : b;
}
