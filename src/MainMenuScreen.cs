/*
 * Draws and animates a two-choice overlay for picking ranked or unranked play, handling input and
 * drawing together inside Update. While open, animationProgress fades in the dark backdrop first
 * and then the foreground. Once closing starts, the disappearing timer runs the same steps in
 * reverse and finally pops the screen. Clicking a panel saves game state to a file chosen by that
 * panel and updates the ranking option text. The close button or Escape starts the closing
 * animation.
 */
using System;
using System.Linq;

public sealed class MainMenuScreen : IScreen {
    private float animationProgress = 0f;
    /// <summary>
    /// Empty while the screen is open; once set, it holds the seconds since closing began and
    /// decides which branch of Update runs.
    /// </summary>
    private Maybe<float> disappearing = MaybeHelper.None;

    public MainMenuScreen() {
    }

    /// <summary>
    /// The reveal, hold and hide phases add up to 1.25 s in each direction.
    /// </summary>
    private const float animationRevealDuration = 0.5f;
    private const float animationHoldDuration = 0.25f;
    private const float animationHideDuration = 0.5f;

    public void OnActivate(bool stackPush) {}
    public void OnReload() {}
    bool IScreen.IsFullscreen {
        get {
            return false;
        }
    }

    public void Update(float elapsed) {
        float topAlpha, bottomAlpha;
        if (disappearing.HasValue()) {
            disappearing = disappearing.GetValue() + elapsed;
            // At 1.25 s the screen is popped, but the rest of this Update still runs and draws one
            // more frame.
            if (disappearing.GetValue() >= animationHideDuration + animationHoldDuration + animationRevealDuration) {
                ScreenStack.PopScreen();
            }
            // Closing fades the foreground out over the first 0.5 s and the backdrop over
            // 0.75–1.25 s, the reverse of the opening order.
            topAlpha = Utility.RatioClamp(disappearing.GetValue(), 0f, animationHideDuration, 1f, 0f);
            bottomAlpha = Utility.RatioClamp(disappearing.GetValue(), animationHideDuration + animationHoldDuration, animationHideDuration + animationHoldDuration + animationRevealDuration, 1f, 0f);
        }
        else {
            animationProgress += elapsed;
            // Opening fades the backdrop from 0 to 1 during 0–0.5 s and the foreground during
            // 0.75–1.25 s. At 0.25 s, for example, the backdrop is halfway in and the foreground
            // is still hidden.
            bottomAlpha = Utility.RatioClamp(animationProgress, 0f, animationRevealDuration, 0f, 1f);
            topAlpha = Utility.RatioClamp(animationProgress, animationRevealDuration + animationHoldDuration, animationRevealDuration + animationHoldDuration + animationHideDuration, 0f, 1f);
        }

        SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(0.9f * bottomAlpha), InputHelper.GetBottomBounds());
        SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Buttons.HeaderBar, Color.White.WithAlpha(topAlpha), new Vector2(0f, 2096f), new Vector2(InputHelper.ScreenWidth, GameAccessors.GetSpriteSheets().Buttons.HeaderBar.GetHeight()));

        {
            var title = Localization.Lookup("UsernameScreenView@Title", string.Empty);
            var position = new Vector2(InputHelper.ScreenWidth / 2, 2175f);
            SpriteBatch.CreateTextOptionsAt(title, position, GameAccessors.GetFontSet().HeaderFont, Color.FromHex(0x6c7f8c).WithAlpha(topAlpha)).AlignedCenter().WithAdditionalCharacterSpacing(1f, true).Draw();
        }
        {
            // Draws the same title again one unit to the right, which thickens the strokes.
            var title = Localization.Lookup("UsernameScreenView@Title", string.Empty);
            var position = new Vector2(InputHelper.ScreenWidth / 2 + 1, 2175f);
            SpriteBatch.CreateTextOptionsAt(title, position, GameAccessors.GetFontSet().HeaderFont, Color.FromHex(0x6c7f8c).WithAlpha(topAlpha)).AlignedCenter().WithAdditionalCharacterSpacing(1f, true).Draw();
        }

        for (int k = 0; k < 2; k++) {
            // Panel k = 0 starts at x 810 and panel k = 1 at x 2026; each is 1002 by 1276.
            var imageRect = Bounds2.WithSize(810 + k * 1216, 564, 1002, 1276);
            var imageHovered = imageRect.Contains(InputHelper.GetCursorPosition());
            // Hovering switches the frame, the label color and the mark graphic below.
            var frame = imageHovered ? GameAccessors.GetSpriteSheets().Buttons.DesktopDualFrameHovered : GameAccessors.GetSpriteSheets().Buttons.DesktopDualFrameStandard;
            SpriteBatch.DrawTextureInBounds(frame, Color.White.WithAlpha(topAlpha), imageRect);
            StyleFactory.PlayHoverSound(imageRect);

            var label = Localization.Lookup(k == 0 ? ("RankingScreenView@Ranked") : ("RankingScreenView@Unranked"), string.Empty);
            var labelPos = imageRect.TopLeft + new Vector2(80, -18);
            var args = SpriteBatch.CreateTextOptionsAt(label, labelPos, GameAccessors.GetFontSet().TitleFont, (imageHovered ? Color.FromHex(0x10609a) : Color.FromHex(0x214d6c)).WithAlpha(topAlpha));
            var argsBounds = args.Measure();

            // Draws a 6-high bar placed from the label's measured bounds, 34 wider than the text,
            // before the label so the text sits on top. It fades with the backdrop alpha, not the
            // foreground alpha.
            SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(bottomAlpha), Bounds2.WithSize(argsBounds.Min + new Vector2(-18, 16), new Vector2(argsBounds.Width + 34, 6)));
            args.Draw();

            var dontUseCheckGraphic = k == 0 ? (imageHovered ? GameAccessors.GetSpriteSheets().Buttons.CheckMarkRed : GameAccessors.GetSpriteSheets().Buttons.CheckMarkGrey) : (imageHovered ? GameAccessors.GetSpriteSheets().Buttons.UncheckedMarkRed : GameAccessors.GetSpriteSheets().Buttons.UncheckedMarkGrey);
            var boxRect = Bounds2.WithSize(imageRect.Min + new Vector2(44, 42), dontUseCheckGraphic.Size);
            // The dark box behind the mark appears only once bottomAlpha passes 0.9; for example,
            // a bottomAlpha of 0.95 gives alpha 0.5.
            SpriteBatch.DrawRectangleBounds(Color.Black.WithAlpha(Utility.RatioClamp(bottomAlpha, 0.9f, 1f, 0f, 1f)), boxRect);
            SpriteBatch.DrawTexture(dontUseCheckGraphic, Color.White.WithAlpha(topAlpha), imageRect.Min + new Vector2(44, 42));

            var description = Localization.Lookup(k == 0 ? "RankingsScreenView@RankedDescription" : "RankingScreenView@UnrankedDescription", string.Empty);
            var descriptionPos = imageRect.Min + new Vector2(45, -59);
            // The four half-alpha passes offset one unit left, right, up and down form an outline
            // behind the final full-alpha pass drawn in a second color.
            SpriteBatch.CreateTextOptionsAt(description, Vector2.Zero, GameAccessors.GetFontSet().DescriptionFont, Color.White).WithWrapWidth(920f).WithLineSpacing(1.3f).WithDoubleNewlineSpacing(0.4f).WithPosition(descriptionPos + new Vector2(-1f, 0)).WithColor(Color.FromHex(0x315191).WithAlpha(0.5f * topAlpha)).Draw();
            SpriteBatch.CreateTextOptionsAt(description, Vector2.Zero, GameAccessors.GetFontSet().DescriptionFont, Color.White).WithWrapWidth(920f).WithLineSpacing(1.3f).WithDoubleNewlineSpacing(0.4f).WithPosition(descriptionPos + new Vector2(+1f, 0)).WithColor(Color.FromHex(0x315191).WithAlpha(0.5f * topAlpha)).Draw();
            SpriteBatch.CreateTextOptionsAt(description, Vector2.Zero, GameAccessors.GetFontSet().DescriptionFont, Color.White).WithWrapWidth(920f).WithLineSpacing(1.3f).WithDoubleNewlineSpacing(0.4f).WithPosition(descriptionPos + new Vector2(0, -1)).WithColor(Color.FromHex(0x315191).WithAlpha(0.5f * topAlpha)).Draw();
            SpriteBatch.CreateTextOptionsAt(description, Vector2.Zero, GameAccessors.GetFontSet().DescriptionFont, Color.White).WithWrapWidth(920f).WithLineSpacing(1.3f).WithDoubleNewlineSpacing(0.4f).WithPosition(descriptionPos + new Vector2(0, +1)).WithColor(Color.FromHex(0x315191).WithAlpha(0.5f * topAlpha)).Draw();
            SpriteBatch.CreateTextOptionsAt(description, Vector2.Zero, GameAccessors.GetFontSet().DescriptionFont, Color.White).WithWrapWidth(920f).WithLineSpacing(1.3f).WithDoubleNewlineSpacing(0.4f).WithPosition(descriptionPos).WithColor(Color.FromHex(0x6f8083).WithAlpha(topAlpha)).Draw();

            // A click saves to the ranked or unranked file and sets the option text, but it does
            // not close the screen.
            if (imageHovered && InputHelper.IsMouseButtonPressed(MouseButton.Left)) {
                var filename = System.IO.Path.Combine(Strings.GetPathVariableRoot(), Strings.GetPathConfigDir(), k == 0 ? Strings.GetPathRankingYesFile() : Strings.GetPathRankingNoFile());
                GameLogic.Instance.Save(filename, false);
                GameLogic.Instance.ViewRankOptionsText = (k == 0 ? Localization.Lookup("ViewRankOptionsButton@RankedText", string.Empty) : Localization.Lookup("ViewRankOptionsButton@UnrankedText", string.Empty));
                Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Interface.Slide1Forward);
            }
        }

        var close = Bounds2.WithSize(new Vector2(3770, 2210), new Vector2(70, 70));
        var closeHover = close.Contains(InputHelper.GetCursorPosition());
        var closeFrame = closeHover ? GameAccessors.GetSpriteSheets().Buttons.ButtonClosePressed : GameAccessors.GetSpriteSheets().Buttons.ButtonClose;
        SpriteBatch.DrawTexture(closeFrame, Color.White.WithAlpha(topAlpha), close.Min);
        StyleFactory.PlayHoverSound(close);

        if ((closeHover && InputHelper.IsMouseButtonPressed(MouseButton.Left)) || InputHelper.IsKeyPressed(Key.ESCAPE)) {
            // The guard keeps a second press during closing from restarting the timer or replaying
            // the sound.
            if (!disappearing.HasValue()) {
                disappearing = 0f;
                Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Interface.Slide1Reverse);
            }
        }
    }
}
