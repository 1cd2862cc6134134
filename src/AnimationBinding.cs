/// <summary>
/// Pairs a unit animation set with an optional override set and a 2D offset. ToString puts all
/// three into one format string read from ResourceStrings.
/// </summary>
public sealed class AnimationBinding
{
    public UnitAnimationSet Animations;
    public Maybe<UnitAnimationSet> Override;
    public Vector2 Offset;

    public AnimationBinding() { }

    public AnimationBinding(UnitAnimationSet animations, Maybe<UnitAnimationSet> overrideSet, Vector2 offset)
    {
        Animations = animations;
        Override = overrideSet;
        Offset = offset;
    }

    private string Describe()
    {
            return string.Format(ResourceStrings.DecodeString(604594139),
                Animations,
                Override,
                Offset);
    }

    public override string ToString() => Describe();
}
