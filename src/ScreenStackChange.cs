/*
 * Represents one pending screen-stack command as a tagged union of five kinds: none, pre-push,
 * push, pop and post-pop. The factories set the kind once and fill only the fields that kind uses,
 * leaving the rest at their defaults. Callers read the payload in one of two ways. They can test
 * with an Is method and then call the matching As method, which throws on a kind mismatch. Or they
 * can pass handlers to If, Visit or Map, which choose the handler from the kind.
 */
using System;

public sealed partial class ScreenStackChange {
    /// <summary>
    /// Fixed at construction; every accessor and dispatch below branches on it.
    /// </summary>
    private readonly ChangeKind kind;
    private AnimatedEffect target;
    private Maybe<System.Action> onComplete;
    private IScreen screen;
    private Maybe<AnimatedEffect> nextTarget;
    private int depth;

    /// <summary>
    /// Private, so instances come only from the Create methods, which keeps kind and fields
    /// consistent.
    /// </summary>
    private ScreenStackChange(ChangeKind kind) {
        this.kind = kind;
    }

    public static ScreenStackChange CreateNone() {
        return new ScreenStackChange(ChangeKind.None);
    }
    public static ScreenStackChange CreatePrePush(AnimatedEffect top, Maybe<System.Action> onCompleteToReverse, IScreen stackSender, Maybe<AnimatedEffect> pushToToReverse) {
        // Only PrePush carries the completion action and the sending screen.
        return new ScreenStackChange(ChangeKind.PrePush) { target = top, onComplete = onCompleteToReverse, screen = stackSender, nextTarget = pushToToReverse };
    }
    public static ScreenStackChange CreatePush(AnimatedEffect top) {
        return new ScreenStackChange(ChangeKind.Push) { target = top };
    }
    /// <summary>
    /// depth holds the stack size the pop cuts the stack back to.
    /// </summary>
    public static ScreenStackChange CreatePop(int stackSize, AnimatedEffect top, Maybe<AnimatedEffect> pushToToReverse) {
        // Only Pop sets depth; Pop and PrePush are the only kinds that carry nextTarget.
        return new ScreenStackChange(ChangeKind.Pop) { depth = stackSize, target = top, nextTarget = pushToToReverse };
    }
    public static ScreenStackChange CreatePostPop(AnimatedEffect top) {
        return new ScreenStackChange(ChangeKind.PostPop) { target = top };
    }

    public bool IsNone() {
        return kind == ChangeKind.None;
    }
    public bool IsPrePush() {
        return kind == ChangeKind.PrePush;
    }
    public bool IsPush() {
        return kind == ChangeKind.Push;
    }
    public bool IsPop() {
        return kind == ChangeKind.Pop;
    }
    public bool IsPostPop() {
        return kind == ChangeKind.PostPop;
    }

    public NoneInfo AsNone() {
        // Each payload accessor checks the kind first, so reading the payload of the wrong kind
        // fails loudly instead of returning default fields.
        if (kind != ChangeKind.None) { throw new GameException("Unexpected screen command state!"); }
        return default(NoneInfo);
    }
    public PrePushInfo AsPrePush() {
        if (kind != ChangeKind.PrePush) { throw new GameException("Unexpected screen command state!"); }
        return new PrePushInfo(target, onComplete, screen, nextTarget);
    }
    public PushInfo AsPush() {
        if (kind != ChangeKind.Push) { throw new GameException("Unexpected screen command state!"); }
        return new PushInfo(target);
    }
    public PopInfo AsPop() {
        if (kind != ChangeKind.Pop) { throw new GameException("Unexpected screen command state!"); }
        return new PopInfo(depth, target, nextTarget);
    }
    public PostPopInfo AsPostPop() {
        if (kind != ChangeKind.PostPop) { throw new GameException("Unexpected screen command state!"); }
        return new PostPopInfo(target);
    }

    public void IfNone(Action<NoneInfo> handler) {
        // The handler runs only for the matching kind; otherwise the call does nothing.
        if (kind == ChangeKind.None) { handler(default(NoneInfo)); }
    }
    public void IfPrePush(Action<PrePushInfo> handler) {
        if (kind == ChangeKind.PrePush) {
            handler(new PrePushInfo(target, onComplete, screen, nextTarget));
        }
    }
    public void IfPush(Action<PushInfo> handler) {
        if (kind == ChangeKind.Push) {
            handler(new PushInfo(target));
        }
    }
    public void IfPop(Action<PopInfo> handler) {
        if (kind == ChangeKind.Pop) {
            handler(new PopInfo(depth, target, nextTarget));
        }
    }
    public void IfPostPop(Action<PostPopInfo> handler) {
        if (kind == ChangeKind.PostPop) {
            handler(new PostPopInfo(target));
        }
    }

    /// <summary>
    /// Exactly one handler runs, chosen by kind. All five must be supplied even if unused, and
    /// since there is no default case, an unlisted kind would run none.
    /// </summary>
    public void Visit(
        Action<NoneInfo> onNone, Action<PrePushInfo> onPrePush, Action<PushInfo> onPush, Action<PopInfo> onPop, Action<PostPopInfo> onPostPop
    ) {
        switch (kind) {
            case ChangeKind.None:
                onNone(AsNone());
                return;
            case ChangeKind.PrePush:
                onPrePush(AsPrePush());
                return;
            case ChangeKind.Push:
                onPush(AsPush());
                return;
            case ChangeKind.Pop:
                onPop(AsPop());
                return;
            case ChangeKind.PostPop:
                onPostPop(AsPostPop());
                return;
        }
    }
    /// <summary>
    /// Unlike Visit, the default branch handles None, so any kind not listed goes to AsNone, which
    /// throws for anything but None.
    /// </summary>
    public T Map<T>(
        Func<NoneInfo, T> onNone, Func<PrePushInfo, T> onPrePush, Func<PushInfo, T> onPush, Func<PopInfo, T> onPop, Func<PostPopInfo, T> onPostPop
    ) {
        switch (kind) {
            case ChangeKind.PrePush:
                return onPrePush(AsPrePush());
            case ChangeKind.Push:
                return onPush(AsPush());
            case ChangeKind.Pop:
                return onPop(AsPop());
            case ChangeKind.PostPop:
                return onPostPop(AsPostPop());
            default:
                return onNone(AsNone());
        }
    }

    private string ToStringPrivate() {
        // Each kind prints only the fields its factory sets.
        switch (kind) {
            case ChangeKind.None:
                return string.Format("{{ {0} }}", kind);
            case ChangeKind.PrePush:
                return string.Format("{{ {0} top: {1}, push-on-complete: {2} stack-sender: {3} push-to-reverse: {4} }}", kind, target, onComplete, screen, nextTarget);
            case ChangeKind.Push:
                return string.Format("{{ {0} top: {1} }}", kind, target);
            case ChangeKind.Pop:
                return string.Format("{{ {0} stack-size: {1} top: {2} push-to-reverse: {3} }}", kind, depth, target, nextTarget);
            case ChangeKind.PostPop:
                return string.Format("{{ {0} top: {1} }}", kind, target);
            default:
                throw new GameException("Screen command not registered!");
        }
    }
    public override string ToString() {
        return ToStringPrivate();
    }
    public override bool Equals(object other) {
        // Always throws, so comparing instances through Equals fails, including the default
        // equality used by collections such as List.Contains or dictionary keys. Plain == still
        // compares references.
        throw new InvalidOperationException();
    }
    /// <summary>
    /// These structs are read-only copies of the fields one kind uses, built fresh on each As or If
    /// call.
    /// </summary>
    public struct PostPopInfo {
        public readonly AnimatedEffect Target;

        public PostPopInfo(AnimatedEffect top) {
            Target = top;
        }
    }
    public struct PushInfo {
        public readonly AnimatedEffect Target;

        public PushInfo(AnimatedEffect top) {
            Target = top;
        }
    }
    public struct PrePushInfo {
        public readonly AnimatedEffect Target;
        public readonly Maybe<System.Action> OnComplete;
        public readonly IScreen Screen;
        public readonly Maybe<AnimatedEffect> NextTarget;
        public PrePushInfo(AnimatedEffect top, Maybe<System.Action> onCompleteToReverse, IScreen stackSender, Maybe<AnimatedEffect> pushToToReverse) {
            Target = top;
            OnComplete = onCompleteToReverse;
            Screen = stackSender;
            NextTarget = pushToToReverse;

        }
    }
    public struct PopInfo {
        public readonly int Depth;
        public readonly AnimatedEffect Target;
        public readonly Maybe<AnimatedEffect> NextTarget;
        public PopInfo(int stackSize, AnimatedEffect top, Maybe<AnimatedEffect> pushToToReverse) {
            Depth = stackSize;
            Target = top;
            NextTarget = pushToToReverse;

        }
    }
    /// <summary>
    /// Private, so outside code sees the kind only through the Is methods and the dispatchers.
    /// </summary>
    private enum ChangeKind {
        None,
        PrePush,
        Push,
        Pop,
        PostPop,
    }

}
