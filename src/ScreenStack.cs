using System;

/// <summary>
/// The one stack of screens. The bottom screen is the root (the title screen); only the top screen
/// takes input, and the screens under a screen that is not fullscreen keep drawing.
/// A change may run through transition effects: the outgoing effect plays over the current screens,
/// then the stack changes (at that point the screen is usually covered), then the incoming effect
/// plays over the new screens. Without an outgoing effect the stack changes at once.
/// </summary>
public static class ScreenStack
{
    /// <summary>
    /// Background holds the change in progress, Duration the seconds it has run and Opacity its
    /// progress from 0 to 1, the value handed to the effect.
    /// </summary>
    private static readonly ScreenHost host = new ScreenHost();

    /// <summary>
    /// Set by PopToInstanceAndClearCache: the pop, now or after its outro, reloads the screen it
    /// leaves on top after activating it.
    /// </summary>
    private static bool reloadAfterPop;

    public static Maybe<IScreen> GetTopScreen()
    {
        if (host.Screens.GetCount() == 0)
        {
            return MaybeHelper.None;
        }
        return MaybeHelper.Some(host.Screens.Peek());
    }

    /// <summary>
    /// The instance of T nearest the top of the stack, or None when no screen is a T.
    /// </summary>
    public static Maybe<T> GetTopmost<T>() where T : IScreen
    {
        int index = FindTopmostIndex<T>();
        if (index < 0)
        {
            return MaybeHelper.None;
        }
        return MaybeHelper.Some((T)host.Screens.items[index]);
    }

    /// <summary>
    /// The change in progress; kind None while the stack is idle.
    /// </summary>
    public static ScreenStackChange GetTransition()
    {
        return host.Background;
    }

    /// <summary>
    /// Seconds since the change in progress, or its current phase, started.
    /// </summary>
    public static float GetTransitionTime()
    {
        return host.Duration;
    }

    /// <summary>
    /// Pushes screen. With outro, the effect plays over the current screens first and the push
    /// happens when it ends; without, the push happens now. midpoint runs just before the push, so
    /// it can rearrange the stack under the new screen (for example pop the screen being replaced).
    /// intro then plays over the new screens.
    /// </summary>
    public static void PushScreen(IScreen screen, Maybe<AnimatedEffect> outro = default(Maybe<AnimatedEffect>), Maybe<AnimatedEffect> intro = default(Maybe<AnimatedEffect>), Maybe<Action> midpoint = default(Maybe<Action>))
    {
        if (outro.HasValue())
        {
            Begin(ScreenStackChange.CreatePrePush(outro.GetValue(), midpoint, screen, intro), outro.GetValue());
            return;
        }
        if (intro.HasValue())
        {
            FinishPending();
        }
        midpoint.IfPresent(action => action());
        PushNow(screen);
        intro.IfPresent(effect => Begin(ScreenStackChange.CreatePush(effect), effect));
    }

    /// <summary>
    /// Pops the top screen, with the same outro/intro rules as PushScreen.
    /// </summary>
    public static void PopScreen(Maybe<AnimatedEffect> outro = default(Maybe<AnimatedEffect>), Maybe<AnimatedEffect> intro = default(Maybe<AnimatedEffect>))
    {
        FinishPendingBefore(outro, intro);
        PopTo(host.Screens.GetCount() - 1, outro, intro);
    }

    /// <summary>
    /// Pops every screen above the root.
    /// </summary>
    public static void PopToRoot(Maybe<AnimatedEffect> outro, Maybe<AnimatedEffect> intro)
    {
        FinishPendingBefore(outro, intro);
        PopTo(1, outro, intro);
    }

    /// <summary>
    /// Pops every screen above the topmost T, which becomes the top, and has it reload what it
    /// keeps. Nothing happens when no T is on the stack; a T already on top only reloads.
    /// </summary>
    public static void PopToInstanceAndClearCache<T>(Maybe<AnimatedEffect> outro = default(Maybe<AnimatedEffect>), Maybe<AnimatedEffect> intro = default(Maybe<AnimatedEffect>)) where T : IScreen
    {
        FinishPendingBefore(outro, intro);
        int index = FindTopmostIndex<T>();
        if (index < 0)
        {
            return;
        }
        if (index == host.Screens.GetCount() - 1)
        {
            host.Screens.items[index].OnReload();
            return;
        }
        reloadAfterPop = true;
        PopTo(index + 1, outro, intro);
    }

    /// <summary>
    /// Takes the topmost T out of the stack at once, wherever it lies. The screens above it stay;
    /// when it was the top, the screen below is activated as after a pop.
    /// </summary>
    public static void TryPop<T>() where T : IScreen
    {
        int index = FindTopmostIndex<T>();
        if (index < 0)
        {
            return;
        }
        if (index == host.Screens.GetCount() - 1)
        {
            PopNow(index);
            return;
        }
        host.Screens.items.RemoveAt(index);
    }

    /// <summary>
    /// Runs once per frame: advances the change in progress (changing the stack when an effect
    /// ends), then updates the visible screens from the bottom up and draws the effect over them.
    /// The visible screens are the top one and those under screens that are not fullscreen. Only
    /// the top screen takes input, and only while no change is in progress.
    /// </summary>
    public static void Update(float dt)
    {
        Maybe<AnimatedEffect> effect = GetCurrentEffect();
        if (effect.HasValue())
        {
            host.Duration += dt;
            if (host.Duration >= effect.GetValue().Duration)
            {
                Complete();
                effect = GetCurrentEffect();
            }
        }
        host.Opacity = effect.HasValue() ? Utility.Clamp01(host.Duration / effect.GetValue().Duration) : 0f;

        var items = host.Screens.items;
        int bottom = items.Count - 1;
        while (bottom > 0 && !items[bottom].IsFullscreen)
        {
            bottom--;
        }
        // A copy, so screens may change the stack from their Update.
        IScreen[] visible = bottom < 0 ? new IScreen[0] : items.GetRange(bottom, items.Count - bottom).ToArray();
        bool idle = host.Background.IsNone();
        for (int i = 0; i < visible.Length; i++)
        {
            bool isTop = i == visible.Length - 1;
            if (isTop && idle)
            {
                InputHelper.EnableInput();
            }
            else
            {
                InputHelper.DisableInput();
            }
            if (isTop && effect.HasValue())
            {
                SpriteBatch.SetModelMatrix(effect.GetValue().Transform(host.Opacity));
                visible[i].Update(dt);
                SpriteBatch.SetModelMatrix(Matrix4.Identity());
            }
            else
            {
                visible[i].Update(dt);
            }
        }
        InputHelper.EnableInput();
        effect.IfPresent(e => e.OnUpdate(host.Opacity));
    }

    private static int FindTopmostIndex<T>() where T : IScreen
    {
        return host.Screens.items.FindLastIndex(screen => screen is T);
    }

    private static Maybe<AnimatedEffect> GetCurrentEffect()
    {
        return host.Background.Map<Maybe<AnimatedEffect>>(
            none => MaybeHelper.None,
            prePush => prePush.Target,
            push => push.Target,
            pop => pop.Target,
            postPop => postPop.Target);
    }

    /// <summary>
    /// A change that runs an effect first settles the one in progress, so no requested push or pop
    /// is lost.
    /// </summary>
    private static void FinishPendingBefore(Maybe<AnimatedEffect> outro, Maybe<AnimatedEffect> intro)
    {
        if (outro.HasValue() || intro.HasValue())
        {
            FinishPending();
        }
    }

    private static void Begin(ScreenStackChange change, AnimatedEffect effect)
    {
        FinishPending();
        host.Background = change;
        host.Duration = 0f;
        host.Opacity = 0f;
        effect.Sound.IfPresent(sound => sound.PlayOnce());
    }

    /// <summary>
    /// Applies the stack change of a pending outgoing phase now and drops its effects.
    /// </summary>
    private static void FinishPending()
    {
        ScreenStackChange change = host.Background;
        host.Background = ScreenStackChange.CreateNone();
        change.IfPrePush(info =>
        {
            info.OnComplete.IfPresent(action => action());
            PushNow(info.Screen);
        });
        change.IfPop(info => PopNow(info.Depth));
    }

    /// <summary>
    /// Ends the effect that has run its duration: an outgoing phase changes the stack and starts
    /// its incoming effect, an incoming phase leaves the stack idle.
    /// </summary>
    private static void Complete()
    {
        ScreenStackChange change = host.Background;
        host.Background = ScreenStackChange.CreateNone();
        change.IfPrePush(info =>
        {
            info.OnComplete.IfPresent(action => action());
            PushNow(info.Screen);
            // The midpoint action may have started a change of its own; that one is kept.
            if (host.Background.IsNone())
            {
                info.NextTarget.IfPresent(effect => Begin(ScreenStackChange.CreatePush(effect), effect));
            }
        });
        change.IfPop(info =>
        {
            PopNow(info.Depth);
            info.NextTarget.IfPresent(effect => Begin(ScreenStackChange.CreatePostPop(effect), effect));
        });
    }

    /// <summary>
    /// Cuts the stack back to count screens, now or after outro.
    /// </summary>
    private static void PopTo(int count, Maybe<AnimatedEffect> outro, Maybe<AnimatedEffect> intro)
    {
        if (count >= host.Screens.GetCount())
        {
            return;
        }
        if (outro.HasValue())
        {
            Begin(ScreenStackChange.CreatePop(count, outro.GetValue(), intro), outro.GetValue());
            return;
        }
        PopNow(count);
        intro.IfPresent(effect => Begin(ScreenStackChange.CreatePostPop(effect), effect));
    }

    private static void PushNow(IScreen screen)
    {
        host.Screens.Push(screen);
        Activate(ScreenTransition.Push());
    }

    private static void PopNow(int count)
    {
        IScreen popped = null;
        while (host.Screens.GetCount() > count)
        {
            popped = host.Screens.Pop();
        }
        if (popped != null && host.Screens.GetCount() > 0)
        {
            Activate(ScreenTransition.Pop(popped));
            if (reloadAfterPop)
            {
                host.Screens.Peek().OnReload();
            }
        }
        reloadAfterPop = false;
    }

    private static void Activate(ScreenTransition transition)
    {
        host.Screens.Peek().OnActivate(transition.IsPushed());
    }
}
