/// <summary>
/// One frame of an AnimatedSprite: the tile patches drawn over the sheet for that frame.
/// </summary>
public struct AnimationFrame
{
    public AnimationPatch[] Patches;
}
