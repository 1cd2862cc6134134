using System;
public sealed class CurveSampler
{
    private float[] samples;
    
    public CurveSampler (float[] values)
    {
        samples = values;
    }
    
    /// <summary>
    /// Floor and ceiling bracket the position; on a whole number both pick the same sample and the
    /// fraction handed to Utility.Lerp is zero.
    /// </summary>
    public float Sample (float t)
    {
        var position = Utility.Remap (t, 0f, 1f, 0f, samples.Length - 1);
        var lower = (int) Math.Floor ((double) position);
        var upper = (int) Math.Ceiling ((double) position);
        var lowerValue = samples [Utility.Clamp (lower, 0, samples.Length - 1)];
        var upperValue = samples [Utility.Clamp (upper, 0, samples.Length - 1)];

        return Utility.Lerp (lowerValue, upperValue, position - lower);
    }

    public float SampleBetween (float from, float to, float t)
    {
        return Utility.Lerp (from, to, Sample (t));
    }

    /// <summary>
    /// The input is normalized against inMin and inMax before sampling.
    /// </summary>
    public float SampleRemapped (float value, float inMin, float inMax, float outMin, float outMax)
    {
        var t = Utility.Clamp01 ((value - inMin) / (inMax - inMin));

        return SampleBetween (outMin, outMax, t);
    }
}
