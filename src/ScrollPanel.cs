/*
 * Draws a vertically scrolling view: the caller's content is rendered into an offscreen canvas the
 * size of the view, and that canvas is then drawn at the view's position with a scrollbar beside
 * it. Draw handles the wheel, bar dragging and clamping, pushes an input context, points the
 * sprite batch at the canvas and returns a scope. The caller draws its content, then disposes the
 * scope; EndDraw then undoes that setup, draws the canvas and advances any snap started by
 * BeginSnap.
 */
using System;

public sealed class ScrollPanel
{
    public float Scroll;
    private CachedCanvas canvas = new CachedCanvas();
    private float contentLength;
    private float topMargin;
    private bool dragging;
    private Vector2 dragStartCursor;
    private float dragStartScroll;
    public Maybe<float> SnapTimer;
    public float SnapStart;
    public bool IsInstant;

    public ScrollPanel() { }

    private static readonly float SnapDuration = 0.25f;

    public float GetContentLength() => contentLength;

    private void SetContentLength(float length)
    {
        contentLength = length;
    }

    public float GetMaxScroll() => Math.Max(GetContentLength() - canvas.GetHeight(), 0f);

    public Vector2 GetContentOffset() => new Vector2(0f, canvas.GetHeight() + Scroll);

    public void UpdateContentLength(float length)
    {
        SetContentLength(length);
        ClampScroll();
    }

    /// <summary>
    /// Eases Scroll from its current value to GetMaxScroll over SnapDuration, or in one step when
    /// instant; EndDraw advances it every frame and overrides wheel and drag input until it ends.
    /// </summary>
    public void BeginSnap(bool instant)
    {
        SnapTimer = 0f;
        SnapStart = Scroll;
        IsInstant = instant;
    }

    private void ClampScroll()
    {
        Scroll = Utility.Clamp(Scroll, 0f, GetMaxScroll());
        Scroll = (float)Math.Round(Scroll);
    }

    public DrawScope Draw(float deltaTime, Vector2 position, Index2 size, float margin, float lengthAdjust, float barOffsetX, Texture barTexture, Texture barHoverTexture)
    {
        return Draw(deltaTime, position, size, margin, lengthAdjust, barOffsetX, barTexture, barHoverTexture, GameAccessors.GetSpriteSheets().EmptyTexture, GameAccessors.GetSpriteSheets().EmptyTexture);
    }

    public DrawScope Draw(float deltaTime, Vector2 position, Index2 size, float margin, float lengthAdjust, float barOffsetX, Texture barTexture, Texture barHoverTexture, Texture handleTexture, Texture handleHoverTexture)
    {
        canvas.Resize(size);
        topMargin = margin;
        Bounds2 viewBounds = Bounds2.WithSize(position, size.ToVector2());
        // The wheel is ignored during a drag or with the cursor outside the view; each tick moves
        // Scroll 60 the other way, so 2 ticks subtract 120.
        if (InputHelper.GetScrollTicks() != 0 && viewBounds.Contains(InputHelper.GetCursorPosition()) && !dragging)
        {
            Scroll += InputHelper.GetScrollTicks() * -60f;
        }
        float trackLength = canvas.GetHeight() - topMargin;
        // The handle is the track scaled by the visible share: canvas 300, margin 20 and content
        // 600 give 280 * 300 / 600 - 8 = 132, plus lengthAdjust.
        float handleLength = trackLength * canvas.GetHeight() / Math.Max(GetContentLength(), canvas.GetHeight()) - 8f + lengthAdjust;
        float barLength = Math.Max(handleLength, handleTexture.GetHeight());
        // Scroll 0 maps to trackLength - barLength + lengthAdjust and GetMaxScroll + 1 maps to 8,
        // both shifted by topMargin.
        Vector2 barPosition = position + new Vector2(canvas.GetWidth() + barOffsetX, Utility.Remap(Scroll, 0f, GetMaxScroll() + 1f, trackLength - barLength + lengthAdjust, 8f) + topMargin);
        var barSize = new Vector2((float)barTexture.GetWidth(), barLength + 28f);
        Bounds2 barBounds = Bounds2.WithSize(barPosition.Floored(), barSize.Rounded());
        bool hovered = barBounds.Contains(InputHelper.GetCursorPosition());
        if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
        {
            dragging = true;
            dragStartCursor = InputHelper.GetCursorPosition();
            dragStartScroll = Scroll;
        }
        SpriteBatch.DrawTextureInBounds(hovered ? barHoverTexture : barTexture, Color.White, barBounds);
        Texture handle = hovered ? handleHoverTexture : handleTexture;
        SpriteBatch.DrawTextureAt(handle, barBounds.Min + new Vector2(0f, barBounds.Height / 2f - (float)handle.GetHeight() / 2f));
        if (dragging)
        {
            if (InputHelper.IsMouseButtonDown(MouseButton.Left))
            {
                // Cursor movement is scaled so the bar's travel spans the content: when barLength
                // equals handleLength the divisor is trackLength, so content 600 over a track of
                // 280 turns a 28 px drag into 60 of Scroll, with the opposite sign.
                Scroll = dragStartScroll - (InputHelper.GetCursorPosition().Y - dragStartCursor.Y) * GetContentLength() / (trackLength + handleLength - barLength);
            }
            else
            {
                dragging = false;
            }
        }
        ClampScroll();
        bool containsCursor = Bounds2.WithSize(position, size.ToVector2()).Contains(InputHelper.GetCursorPosition());
        RenderState state = InputHelper.PushContext();
        state.Transform = Matrix4.Translation(-position);
        state.InheritPartialFlags(containsCursor);
        var savedState = SpriteBatch.SaveState();
        SpriteBatch.SetTarget(canvas.RenderWithClear(Color.Transparent));
        return new DrawScope()
        {
            Owner = this,
            Target = savedState,
            Pass = state,
            Origin = position,
            Delta = deltaTime
        };
    }

    /// <summary>
    /// Releases the saved batch state and the pushed context in the reverse of the order Draw set
    /// them up, then draws the canvas at Origin and advances a running snap. The Scroll this sets
    /// is clamped and rounded only by the next Draw.
    /// </summary>
    private void EndDraw(DrawScope scope)
    {
        ((IDisposable)scope.Target).Dispose();
        ((IDisposable)scope.Pass).Dispose();
        SpriteBatch.DrawTextureAt(canvas.TakeTarget(true).Texture, scope.Origin);
        if (SnapTimer.HasValue())
        {
            SnapTimer = (Maybe<float>)(SnapTimer.GetValue() + scope.Delta);
            // With a Delta of 0.1, progress is 0.4 after the first frame and reaches 1 on the
            // third.
            float progress = IsInstant ? 1f : Utility.Clamp01(SnapTimer.GetValue() / SnapDuration);
            Scroll = Utility.Lerp(SnapStart, GetMaxScroll(), Utility.EaseInOut(progress));
            if (progress >= 1f)
            {
                SnapTimer = MaybeHelper.None;
            }
        }
    }

    public sealed class DrawScope : IDisposable
    {
        public ScrollPanel Owner;
        public global::DrawScope Target;
        public RenderState Pass;
        public Vector2 Origin;
        public float Delta;

        public DrawScope() { }

        void IDisposable.Dispose()
        {
            Owner.EndDraw(this);
        }
    }
}
