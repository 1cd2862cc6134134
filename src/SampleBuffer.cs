/// <summary>
/// Holds a count and a float array, filled together by ScoreManager.
/// </summary>
public sealed class SampleBuffer
{
    public int Capacity;
    public float[] Samples;

    public SampleBuffer()
    {
    }
}
