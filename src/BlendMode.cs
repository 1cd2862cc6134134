/// <summary>
/// The sampler bound to a texture slot: clamped or repeating coordinates, with nearest or linear
/// filtering. The value goes to the backend as is. Arrays of it start at 0, so 0 must be a valid
/// sampler.
/// </summary>
public enum BlendMode
{
    ClampMinMag = 0,
    RepeatMinMag = 1,
    ClampMinMag_LinrMip = 2,
    RepeatMinMag_LinrMip = 3,
    Default = ClampMinMag,
    Repeat = RepeatMinMag,
    Wrap = RepeatMinMag
}
