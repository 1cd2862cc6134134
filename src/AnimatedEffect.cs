/*
 * Holds a timed effect's duration, its float-to-matrix transform, its update callback and an
 * optional sound.
 */
using System;

public sealed class AnimatedEffect
{
    public float Duration;
    public Func<float, Matrix4> Transform;
    public Action<float> OnUpdate;
    public Maybe<Sound> Sound;

    public AnimatedEffect() { }
}
