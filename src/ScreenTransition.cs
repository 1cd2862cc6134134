/*
 * Two-case value for a change of the screen stack: a push, which carries no data, or a pop, which
 * carries the IScreen given to Pop. Instances come only from Push and Pop, and the kind never
 * changes after construction. GetPushedData and GetPoppedData throw on the wrong kind, IfPushed
 * and IfPopped run their action only on a match, and Match and Map dispatch to one of two
 * callbacks.
 */
using System;

public sealed partial class ScreenTransition
{
    private readonly TransitionKind kind;
    private IScreen screen;

    private ScreenTransition(TransitionKind kind)
    {
        this.kind = kind;
    }

    public static ScreenTransition Push()
    {
        return new ScreenTransition(TransitionKind.PushedScreen);
    }

    public static ScreenTransition Pop(IScreen screen)
    {
        ScreenTransition transition = new ScreenTransition(TransitionKind.PoppedScreen);
        transition.screen = screen;
        return transition;
    }

    public bool IsPushed()
    {
        return kind == TransitionKind.PushedScreen;
    }

    public bool IsPopped()
    {
        return kind == TransitionKind.PoppedScreen;
    }

    /// <summary>
    /// A push has no payload, so a default PushedData is returned.
    /// </summary>
    public PushedData GetPushedData()
    {
        if (kind != TransitionKind.PushedScreen)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }
        return default(PushedData);
    }

    public PoppedData GetPoppedData()
    {
        if (kind != TransitionKind.PoppedScreen)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }
        return new PoppedData(screen);
    }

    public void IfPushed(Action<PushedData> action)
    {
        if (kind == TransitionKind.PushedScreen)
        {
            action(default(PushedData));
        }
    }

    public void IfPopped(Action<PoppedData> action)
    {
        if (kind == TransitionKind.PoppedScreen)
        {
            action(new PoppedData(screen));
        }
    }

    /// <summary>
    /// Both kinds are handled, so exactly one callback runs.
    /// </summary>
    public void Match(Action<PushedData> onPushed, Action<PoppedData> onPopped)
    {
        switch (kind)
        {
            case TransitionKind.PushedScreen:
                onPushed(GetPushedData());
                return;
            case TransitionKind.PoppedScreen:
                onPopped(GetPoppedData());
                return;
        }
    }

    /// <summary>
    /// Any kind other than popped is treated as pushed.
    /// </summary>
    public T Map<T>(Func<PushedData, T> onPushed, Func<PoppedData, T> onPopped)
    {
        switch (kind)
        {
            case TransitionKind.PoppedScreen:
                return onPopped(GetPoppedData());
            default:
                return onPushed(GetPushedData());
        }
    }

    private string Describe()
    {
        switch (kind)
        {
            case TransitionKind.PushedScreen:
                return string.Format(ResourceStrings.DecodeString(605415994), kind);
            case TransitionKind.PoppedScreen:
                return string.Format(ResourceStrings.DecodeString(605415961), kind, screen);
            default:
                throw new GameException(ResourceStrings.DecodeString(604557803));
        }
    }

    public override string ToString()
    {
        return Describe();
    }

    /// <summary>
    /// Equals always throws, so any call that compares transitions through Equals fails.
    /// </summary>
    public override bool Equals(object other)
    {
        throw new InvalidOperationException();
    }

    public struct PoppedData
    {
        public readonly IScreen Screen;

        public PoppedData(IScreen screen)
        {
            Screen = screen;
        }
    }

    /// <summary>
    /// Private, so no other kind can be constructed.
    /// </summary>
    private enum TransitionKind
    {
        PushedScreen = 0,
        PoppedScreen = 1,
    }
}
