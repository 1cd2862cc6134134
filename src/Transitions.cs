/*
 * Holds six shared screen transitions as static fields that stay null until Initialize fills them,
 * so Initialize has to run before any push uses one. Each effect pairs a duration with a Transform
 * that maps progress to a matrix and an OnUpdate that draws over the view. NullTransition and
 * SlideDownTransition move the view vertically by its height; the other four leave it in place and
 * draw a black rectangle whose alpha follows progress.
 */
using System;


public static class Transitions
{
    public static AnimatedEffect NullTransition;
    
    public static AnimatedEffect SlideDownTransition;
    
    public static AnimatedEffect FadeInTransition;
    
    public static AnimatedEffect FadeOutTransition;
    
    public static AnimatedEffect SlideUpTransition;
    
    public static AnimatedEffect PulseTransition;
    
    public static void Initialize()
    {
        AnimatedEffect nullEffect;
        
        nullEffect = new AnimatedEffect();
        nullEffect.Duration = 0.5f;

        // Moves from one view height above (negative Y) to 0 along the ease-in table; the view
        // size is read on every call, so a resize during the effect is followed.
        nullEffect.Transform = new Func<float, Matrix4>(delegate (float num)
        {
            return Matrix4.Translation(new Vector3(0f, GameAccessors.GetEaseTables().EaseInTable.SampleBetween(-InputHelper.GetViewSize().Y, 0f, num), 0f));
        });

        nullEffect.OnUpdate = new Action<float>(delegate (float num)
        {
        });
        
        NullTransition = nullEffect;
        
        AnimatedEffect slideDown = new AnimatedEffect();
        slideDown.Duration = 0.5f;
        // The reverse path: from 0 to one view height up.
        slideDown.Transform = new Func<float, Matrix4>((float num6) => Matrix4.Translation(new Vector3(0f, GameAccessors.GetEaseTables().EaseInTable.SampleBetween(0f, -InputHelper.GetViewSize().Y, num6), 0f)));
        slideDown.OnUpdate = new System.Action<float>((float num6) => { });
        SlideDownTransition = slideDown;
        
        AnimatedEffect fadeIn = new AnimatedEffect();
        fadeIn.Duration = 0.5f;
        fadeIn.Transform = new Func<float, Matrix4>((float progress) => Matrix4.Identity());
        // Alpha is 1 − progress, so the black cover clears as the effect runs, e.g. 0.75 at
        // progress 0.25.
        fadeIn.OnUpdate = new System.Action<float>(progress => { SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(1f - progress), InputHelper.GetBottomBounds()); });
        FadeInTransition = fadeIn;
        
        AnimatedEffect fadeOut = new AnimatedEffect();
        // Same drawing as FadeInTransition, over 1 s instead of 0.5 s.
        fadeOut.Duration = 1f;
        fadeOut.Transform = new Func<float, Matrix4>((float progress) => Matrix4.Identity());
        fadeOut.OnUpdate = new System.Action<float>(progress => { SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(1f - progress), InputHelper.GetBottomBounds()); });
        FadeOutTransition = fadeOut;
        
        AnimatedEffect slideUp = new AnimatedEffect();
        slideUp.Duration = 0.75f;
        slideUp.Transform = new Func<float, Matrix4>((float progress) => Matrix4.Identity());
        // Alpha is progress × 2 clamped to 1, so the cover darkens over the first half and then
        // stays opaque: 0.5 at progress 0.25, 1 from 0.5 on.
        slideUp.OnUpdate = new System.Action<float>(progress => { SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(Utility.Clamp01(progress * 2f)), InputHelper.GetBottomBounds()); });
        SlideUpTransition = slideUp;
        
        AnimatedEffect pulse = new AnimatedEffect();
        // Same darkening as SlideUpTransition, stretched over 1.25 s.
        pulse.Duration = 1.25f;
        pulse.Transform = new Func<float, Matrix4>((float progress) => Matrix4.Identity());
        pulse.OnUpdate = new System.Action<float>(progress => { SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(Utility.Clamp01(progress * 2f)), InputHelper.GetBottomBounds()); });
        PulseTransition = pulse;
    }
}
