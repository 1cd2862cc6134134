/*
 * Runs a fullscreen card-game screen with two parts: a left-hand info panel with three pages (an
 * intro with stats and a score chart, then two help pages), and a board where a 52-card deal is
 * animated into columns, cards are clicked from column ends onto a waste pile, and each card that
 * lands on the waste is scored. All game data lives in a SolitaireState held on GameLogic.Instance
 * and is re-read through the State property, so assigning a new object there starts a new deal at
 * once. Each frame, Update draws the panel and its buttons, then UpdateGame advances the deal,
 * then UpdateBoard handles clicks, scoring and wins and draws every chain through the recursive
 * Push. Moves are queued as SolitaireAnimation entries by SetTempSolitaireItem. Each move is
 * relinked into its target chain only when MoveDuration has elapsed, and scoring runs at that same
 * moment. The deal seed, the daily board and the leaderboard key all come from
 * GetRandomSeedForToday.
 */
using Steamworks;
using System;
using System.Collections.Generic;
using System.Linq;

// ----------------------------------------------------------------------------
public sealed class SolitaireScreen : IScreen
{
    /// <summary>
    /// Seconds before the first card of a new deal moves. It is passed to every new SolitaireState
    /// and counted down through State.Delay in UpdateGame.
    /// </summary>
    private static readonly float InitialDelay = 0.500f;
    /// <summary>
    /// Seconds added to State.Delay after each dealt card while the stock still holds cards.
    /// </summary>
    private static readonly float DealInterval = 0.080f;
    /// <summary>
    /// Seconds a queued move takes. Animation progress is Duration / MoveDuration, and a move is
    /// relinked and removed once Duration reaches this value.
    /// </summary>
    private static readonly float MoveDuration = 0.250f;
    private static readonly Vector2 BoardSize = new Vector2(989, 647);
    /// <summary>
    /// Distance between stacked cards in a column. Columns are pushed with -CardSpacing per card,
    /// and a moving card aims one CardSpacing past the last card of a target that is not a Slot.
    /// </summary>
    private static readonly int CardSpacing = 107;
    private static readonly Color TextColor = Color.FromHex(0x444545);
    /// <summary>
    /// Off-screen 550 by 350 target that MaybeDraw clears and fills with the score chart each
    /// frame, before drawing it tilted onto page 0.
    /// </summary>
    private CachedCanvas renderCanvas = new CachedCanvas(new Index2(550, 350), false, false);

    /// <summary>
    /// Re-reads the state from GameLogic on every access, so after a reset assigns a new
    /// SolitaireState, later lines in the same frame already work on the new deal. Relies on the
    /// constructor having stored a state before the first frame.
    /// </summary>
    private SolitaireState State
    {
        get { return GameLogic.Instance.Solitaire.GetValue(); }
    }
    bool IScreen.IsFullscreen { get { return true; } }

    // ------------------------------------------------------------------------
    public SolitaireScreen()
    {
        // Calls EnsureDailyBoard with today's seed before any state is touched; MaybeDraw later
        // builds the leaderboard key from the same seed.
        EnsureCorrectRandomSeedForToday();

        // When GameLogic already holds a state it is reused unchanged, so a deal in progress
        // continues. Otherwise a new deal is built from today's seed with InitialDelay and a reset
        // is logged.
        if (!GameLogic.Instance.Solitaire.HasValue())
        {
            GameLogic.Instance.Solitaire = new SolitaireState(GetRandomSeedForToday(), InitialDelay);
            GameLogic.Instance.Analytics.LogReset();
        }
    }

    // Intended to be unique for every day
    int GetRandomSeedForToday()
    {
        // The stored deal number is reduced modulo 2000, so a non-negative number gives a seed
        // from 0 to 1999. For example, 2005 gives 5, which page 0 shows as 6. The same value seeds
        // the state, names the daily board and forms the leaderboard key, so all three must read
        // it through this method.
        return GameLogic.Instance.IniSettings.GetSolitaireDealNumber() % 2000;
    }

    // ------------------------------------------------------------------------
    void EnsureCorrectRandomSeedForToday()
    {
        // Called from the constructor and before every reset, so the score manager's daily board
        // follows the seed the new state uses.
        GameLogic.Instance.ScoreManager.EnsureDailyBoard(GetRandomSeedForToday());
    }

    // ------------------------------------------------------------------------
    public void OnActivate(bool wasPushed)
    {
    }

    // ------------------------------------------------------------------------
    public void OnReload()
    {
    }

    // ------------------------------------------------------------------------
    public void Update(float dt)
    {
        // ---------
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cax, Vector2.Zero);

        // Label of the left page button, which subtracts one from the info page. The button is
        // drawn only when a page case sets this label.
        Maybe<string> helpText = MaybeHelper.None;
        // Label of the right-hand page button; clicking that button adds one to the info page.
        Maybe<string> prevText = MaybeHelper.None;

        // One options value is reused for every text below. Each With and Aligned call returns a
        // new value, which must be assigned back before Draw.
        TextDrawingOptions o;
        o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604625680), new Vector2(355, 1362), GameAccessors.GetFontSet().SolitaireTitleFont, TextColor);
        o = o.AlignedCenter();
        // All panel text shares this rotation of -0.02 radians, so the texts follow one common
        // slant.
        o = o.WithTransform(Matrix4.RotationZ(-0.02f));
        o.Draw();

        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbn, new Vector2(67, 1346));

        // The nav buttons below only ever step the page index from 0 to 2. Any other value draws no
        // page and no page buttons.
        switch (GameLogic.Instance.IniSettings.GetSolitaireInfoPage())
        {
            // Page 0 sets only the right button, which leads to page 1. Its label is the same
            // resource string that page 1 draws as its title.
            case 0:
                // Page 0 - Intro
                // ---------
                Vector2 DeltaEdicion = new Vector2(0, -16);

                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbo, new Vector2(44, 588) + DeltaEdicion);

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604625787)), new Vector2(82, 1266) + DeltaEdicion, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                // Shows the seed plus one, so seed 0 reads as 1.
                o = SpriteBatch.CreateTextOptionsAt(string.Format(ResourceStrings.DecodeString(604625764), GetRandomSeedForToday() + 1), new Vector2(640, 1256) + DeltaEdicion, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604625748)), new Vector2(62, 764) + DeltaEdicion, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                // Read again every frame, so a win counted in UpdateBoard, which runs after this
                // panel, appears from the next frame on.
                int StatLuckyDraw = GameLogic.Instance.IniSettings.GetSolitaireWinCount();

                o = SpriteBatch.CreateTextOptionsAt(StatLuckyDraw.ToString(), new Vector2(631, 751) + DeltaEdicion, GameAccessors.GetFontSet().SolitaireStatFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604625735)), new Vector2(63, 637) + DeltaEdicion, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                // The high score is raised in UpdateBoard after each landing on the waste, so it
                // can show a score from a game still in progress.
                int StatHighestScore = GameLogic.Instance.IniSettings.GetSolitaireHighScore();

                o = SpriteBatch.CreateTextOptionsAt(StatHighestScore.ToString(), new Vector2(628, 625) + DeltaEdicion, GameAccessors.GetFontSet().SolitaireStatFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                // Draws the day's leaderboard curve and the current score marker through
                // renderCanvas onto this page.
                MaybeDraw(DeltaEdicion + new Vector2(0, -13));

                prevText = ResourceStrings.DecodeString(604626102);
                break;

            // Page 1 sets both buttons. The left one returns to page 0, and the right one goes to
            // page 2 and is labelled with the string page 2 uses as its title.
            case 1:
                // Page 1 - Explanations 1 / 2
                // ---------

                Vector2 DeltaEdicion1 = new Vector2(7, 5);
                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626102)), new Vector2(354, 1251), GameAccessors.GetFontSet().SolitaireTitleFont, TextColor);
                o = o.AlignedCenter();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbp, new Vector2(62, 602) + DeltaEdicion1);

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626090), new Vector2(100, 1159) + DeltaEdicion1, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                // Each body paragraph on this page uses 0.77 line spacing and wraps at 520 pixels,
                // so the text stays inside the page width.
                o = o.WithLineSpacing(0.77f);
                o = o.WithWrapWidth(520);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604625997), new Vector2(94, 991) + DeltaEdicion1, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o = o.WithWrapWidth(520);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626345), new Vector2(95, 906) + DeltaEdicion1, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o = o.WithWrapWidth(520);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626304), new Vector2(94, 823) + DeltaEdicion1, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o = o.WithWrapWidth(520);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626238), new Vector2(92, 699) + DeltaEdicion1, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o = o.WithWrapWidth(520);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626198), new Vector2(89, 615) + DeltaEdicion1, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o = o.WithWrapWidth(520);
                o.Draw();

                // Label for the step back to page 0, and label for the step on to page 2.
                helpText = ResourceStrings.DecodeString(604626286);
                prevText = ResourceStrings.DecodeString(604626270);
                break;

            // Page 2 sets only the left button, whose label is the string page 1 uses as its
            // title.
            case 2:
                // Page 2 - Explanations 2 / 2
                // ---------

                Vector2 DeltaEdicion2 = new Vector2(1, -34);
                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626270)), new Vector2(354, 1251), GameAccessors.GetFontSet().SolitaireTitleFont, TextColor);
                o = o.AlignedCenter();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbq, new Vector2(57, 668) + DeltaEdicion2);

                // Left-aligned descriptions near x 60 pair with right-aligned values near x 630
                // below, each pair at roughly the same height.
                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626252), new Vector2(68, 1199) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626589), new Vector2(63, 1074) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626685), new Vector2(61, 989) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626653), new Vector2(61, 905) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626484), new Vector2(59, 780) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o.Draw();

                // The same resource string is drawn at three heights, one for each of the first
                // three rows.
                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626550)), new Vector2(638, 1149) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626550)), new Vector2(636, 1064) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626550)), new Vector2(633, 981) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626534)), new Vector2(631, 896) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o.Draw();

                o = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604626511)), new Vector2(629, 729) + DeltaEdicion2, GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
                o = o.AlignedRight();
                o = o.WithTransform(Matrix4.RotationZ(-0.02f));
                o = o.WithLineSpacing(0.77f);
                o.Draw();

                helpText = ResourceStrings.DecodeString(604626102);
                break;
        }

        // ------
        if (helpText.HasValue())
        {
            // The button backgrounds and the idle or hover sprites all share the anchor (-65,
            // 352), shifted by each texture's DrawingOrigin; only the hover rectangles use plain
            // screen coordinates.
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbr, new Vector2(-65, 352) + GameAccessors.GetSpriteSheets().Solitaire.cbr.DrawingOrigin);

            o = SpriteBatch.CreateTextOptionsAt(helpText.GetValue(), new Vector2(127, 495), GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
            o = o.WithTransform(Matrix4.RotationZ(-0.02f));
            o.Draw();

            // Hover area for the left button. It selects the hover or idle sprite and drives the
            // hover sound.
            var mouseUi1 = Bounds2.WithSize(8, 448, 263, 115);
            bool isMouseOverUi1 = mouseUi1.Contains(InputHelper.GetCursorPosition());
            Texture buttonPicLeft = isMouseOverUi1 ? GameAccessors.GetSpriteSheets().Solitaire.cbt : GameAccessors.GetSpriteSheets().Solitaire.cbs;
            SpriteBatch.DrawTextureAt(buttonPicLeft, new Vector2(-65, 352) + buttonPicLeft.DrawingOrigin);
            StyleFactory.PlayHoverSound(mouseUi1);
            // A press is read on this frame. The page switch above has already run, so the new
            // page is drawn from the next frame.
            if (isMouseOverUi1 && InputHelper.IsMouseButtonPressed(MouseButton.Left))
            {
                var campaignStats = GameLogic.Instance.IniSettings;
                // No clamp is applied here. The left button exists only on pages 1 and 2 and the
                // right one only on pages 0 and 1, so these buttons keep the index between 0 and
                // 2.
                campaignStats.SetSolitaireInfoPage(campaignStats.GetSolitaireInfoPage() - 1);

                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.ClickSound);
            }
        }
        // Right button, mirroring the left one with its own hover area and sprites; a click adds
        // one to the page.
        if (prevText.HasValue())
        {
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbh, new Vector2(-65, 352) + GameAccessors.GetSpriteSheets().Solitaire.cbh.DrawingOrigin);

            o = SpriteBatch.CreateTextOptionsAt(prevText.GetValue(), new Vector2(546, 488), GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
            o = o.AlignedRight();
            o = o.WithTransform(Matrix4.RotationZ(-0.02f));
            o.Draw();

            var mouseUi1 = Bounds2.WithSize(397, 442, 281, 113);
            bool isMouseOverUi1 = mouseUi1.Contains(InputHelper.GetCursorPosition());
            Texture buttonPicLeft = isMouseOverUi1 ? GameAccessors.GetSpriteSheets().Solitaire.cbm : GameAccessors.GetSpriteSheets().Solitaire.cbl;
            SpriteBatch.DrawTextureAt(buttonPicLeft, new Vector2(-65, 352) + buttonPicLeft.DrawingOrigin);
            StyleFactory.PlayHoverSound(mouseUi1);
            if (isMouseOverUi1 && InputHelper.IsMouseButtonPressed(MouseButton.Left))
            {
                var campaignStats = GameLogic.Instance.IniSettings;
                campaignStats.SetSolitaireInfoPage(campaignStats.GetSolitaireInfoPage() + 1);

                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.ClickSound);
            }
        }

        // Back button placed 64 pixels in from the top-right corner of the bottom bounds.
        var ButtonBackToCampaign = GameAccessors.GetSpriteSheets().Solitaire.caz;
        var ButtonBackToCampaignDown = GameAccessors.GetSpriteSheets().Solitaire.cay;
        var ButtonBackToCampaignMouse = InputHelper.GetBottomBounds();
        Button ButtonBackResult = StyleFactory.MakeButton(ButtonBackToCampaign, ButtonBackToCampaignDown, null, ButtonBackToCampaignMouse.TopRight + new Vector2(-64, -64));

        // Pressing Escape acts the same as clicking the back button.
        if (ButtonBackResult.UpdateAndCheckClick(true, true, null, true) || InputHelper.IsKeyPressed(Key.ESCAPE))
        {
            // After a finish, the first exit plays a story screen and sets SolitaireOutroSeen so
            // that later exits take the plain path.
            if (GameLogic.Instance.IniSettings.GetSolitaireFinished() && !GameLogic.Instance.IniSettings.GetSolitaireOutroSeen())
            {
                // Passed to PushScreen as the screen-change action; it pops back to the
                // CampaignScreen instance and clears the cache.
                System.Action screenChangeAction = () => ScreenStack.PopToInstanceAndClearCache<CampaignScreen>(MaybeHelper.None, MaybeHelper.None);
                ScreenStack.PushScreen(new StoryScreen(ResourceStrings.DecodeString(604550523), MaybeHelper.None, false, false), Transitions.SlideUpTransition, Transitions.FadeOutTransition, screenChangeAction);

                GameLogic.Instance.IniSettings.SetSolitaireOutroSeen(true);
                // On this path the music fades out, while the plain exit below starts the map
                // track instead.
                GameLogic.Instance.Music.FadeOut();
                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.CloseSound);
            }
            else
            {
                // Plain exit: pops this screen with a slide-up and fade-in and switches the music
                // to the map track.
                ScreenStack.PopScreen(Transitions.SlideUpTransition, Transitions.FadeInTransition);
                GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().MusicTracks.MapTrack);
                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.CloseSound);
            }
        }

        // Update logic
        UpdateGame(dt);
    }

    /// <summary>
    /// Advances the deal one card at a time while Phase is Dealing, then always calls UpdateBoard,
    /// so board drawing and input run in every phase.
    /// </summary>
    public void UpdateGame(float dt)
    {
        if (State.Phase == Phase.Dealing)
        {
            // Cards already dealt, counted from what remains in the stock chain. The count is
            // taken before this frame's card is detached, so the first card goes to column 0.
            int dealtCount = 52 - State.Stock.EnumerateChain().Count();
            // The deal sound starts only after at least one card has left the stock.
            if (dealtCount > 0)
            {
                // ------
                // Shuffling lead to noise
                // when new card was placed in shuffle deck
                // ------
                float volume = 1f;
                if (ScreenStack.GetTransition().IsPop())
                {
                    var transition = ScreenStack.GetTransition().AsPop().Target;
                    // Looping deal noise follows the screen transition. In the first state the
                    // volume falls from 1 to 0 as the transition time runs up to Duration. In the
                    // second it rises.
                    // For example, 0.1 of 0.4 gives 0.75 and 0.25 respectively.
                    volume = 1.0f - ScreenStack.GetTransitionTime() / transition.Duration;
                }
                else if (ScreenStack.GetTransition().IsPush())
                {
                    var transition = ScreenStack.GetTransition().AsPush().Target;
                    volume = ScreenStack.GetTransitionTime() / transition.Duration;
                }

                // Called on every dealing frame with the current volume; outside a push or pop
                // transition the volume stays 1.
                Audio.PlayLoop(GameAccessors.GetSoundBank().Groups.InterfaceSounds.DealSound, volume);
            }

            // Delay counts down from InitialDelay. At most one card is dealt per frame, and only
            // while fewer than four moves are in flight.
            State.Delay -= dt;
            if (State.Delay <= 0.0f && State.Animations.Count < 4)
            {
                // Columns take cards in turn. With 4 columns, dealtCount 5 (the sixth card) goes
                // to column 1.
                int foundationIndex = dealtCount % State.Foundations.Length;
                // The stock's last card is queued to move onto the current last item of the chosen
                // column.
                var pngNewTopCard = State.Stock.FindLast();
                var pnwNewBottomCard = State.Foundations[foundationIndex].FindLast();
                SetTempSolitaireItem(pngNewTopCard, pnwNewBottomCard);

                // Index selects the frame texture cbz[Index] that Push draws for the card. One
                // time in five a value from NextInt(4, 6) is tried instead of one from NextInt(0,
                // 4).
                if (GameEnvironment.CurrentSession.NextChance(0.2f))
                {
                    // Rare variant, replaced when the column already holds the same one
                    int variant = GameEnvironment.CurrentSession.NextInt(4, 6);
                    if (pnwNewBottomCard.FindFirst().EnumerateChain().Any(card => card.Index == variant))
                    {
                        variant = GameEnvironment.CurrentSession.NextInt(0, 4);
                    }
                    pngNewTopCard.Index = variant;
                }
                else
                {
                    pngNewTopCard.Index = GameEnvironment.CurrentSession.NextInt(0, 4);
                }

                // Read after SetTempSolitaireItem has called SetPrevious(None) on the dealt card,
                // to test whether the stock head still has a next item.
                var mayLastShuffleDeckCard = State.Stock.GetNext();
                if (mayLastShuffleDeckCard.HasValue())
                {
                    // Adding rather than assigning carries any overshoot forward: a Delay of -0.01
                    // becomes 0.07.
                    State.Delay += DealInterval;
                }
                else
                {
                    // Playing starts as soon as the last card is queued, while its move may still
                    // be running. Clicks on the board still wait until Animations is empty.
                    State.Phase = Phase.Playing;
                }
            }
        }

        // Display
        UpdateBoard(dt);
    }

    /// <summary>
    /// Handles clicks, highlighting and the win for Playing and Finished. It also draws the win or
    /// empty-board panel, the score track and every chain of cards, plus the waste total and
    /// messages, and it advances and completes queued moves. The drawing part runs during Dealing
    /// as well.
    /// </summary>
    void UpdateBoard(float dt)
    {
        // Game logic

        if (State.Phase == Phase.Playing || State.Phase == Phase.Finished)
        {
            // ------
            // Play clicked cards
            if (State.Animations.Count == 0 && InputHelper.IsMouseButtonPressed(MouseButton.Left))
            {
                // Only the last item of each column can be clicked, and only when no move is in
                // flight. A playable card is queued onto the waste's last item, and the pending
                // run or set text is cleared.
                foreach (var originalItem in State.Foundations)
                {
                    var item = originalItem.FindLast();
                    if (item.Kind == ItemKind.Card)
                    {
                        var bounds = item.Bounds();
                        // Bounds come from the Position that Push set on the previous frame,
                        // because Push runs later in this method.
                        if (bounds.Contains(InputHelper.GetCursorPosition()) && State.CanPlay(item))
                        {
                            SetTempSolitaireItem(item, State.Waste.FindLast());
                            State.ClearPending();
                            Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.CardPlaySound);
                        }
                    }
                }
            }

            // ------
            // Fade the highlight of playable cards
            if (!State.Animations.Any(anim => anim.To.FindFirst().Kind == ItemKind.Deck))
            {
                // Fading pauses while any move targets a chain whose head is a Deck item.
                var pnkMergeLayers = new List<SolitaireItem>();

                pnkMergeLayers.AddRange(State.Foundations.SelectMany(column => column.EnumerateChain()));

                foreach (var item in pnkMergeLayers)
                {
                    // Spacing is the tint weight Push applies to the card frame. Items whose head
                    // is a Slot, playable cards and cards being moved all count as highlighted.
                    bool isAnimated = item.FindFirst().Kind == ItemKind.Slot ||
                        State.CanPlay(item) ||
                        State.Animations.Any(anim => anim.From == item);
                    // Each frame, Spacing changes by dt / -0.05 or dt / 0.15 and is clamped to
                    // 0..1. Highlighted items reach 0 within 0.05 s and others reach full tint
                    // within 0.15 s; at a dt of 0.016 that is -0.32 or +0.107 per frame.
                    item.Spacing = Utility.Clamp01(item.Spacing + dt / (isAnimated ? -0.05f : 0.150f));
                }
            }
        }

        // Win handling runs once, because it ends by setting Phase to Finished.
        if (State.Phase == Phase.Playing)
        {
            // ------
            // Handle win condition
            if (State.IsComplete() || InputHelper.IsKeyPressedWith(InputSource.ControlShift, Key.F11))
            {
                // Ctrl+Shift+F11 also finishes the game, but only a real completion logs
                // analytics, counts a win and reports to Steam.
                if (State.IsComplete())
                {
                    GameLogic.Instance.Analytics.LogQuit();

                    var campaignStats = GameLogic.Instance.IniSettings;
                    // The GetSolitaireWinCount value is used as the win count, which page 0 shows.
                    // It is raised once per completed game and mirrored to a Steam stat.
                    campaignStats.SetSolitaireWinCount(campaignStats.GetSolitaireWinCount() + 1);
                    // The stat is set to the new count, and StoreStats uploads it.
                    Steamworks.SteamUserStats.SetStat(ResourceStrings.DecodeString(604626869), GameLogic.Instance.IniSettings.GetSolitaireWinCount());
                    Steamworks.SteamUserStats.StoreStats();

                    // Only the achievement tier that holds the new count gets progress. A count of
                    // 7 reports 7 of 10, and counts above 100 report nothing.
                    if (GameLogic.Instance.IniSettings.GetSolitaireWinCount() <= 1)
                    {
                        Steamworks.SteamUserStats.IndicateAchievementProgress(ResourceStrings.DecodeString(604626848), (uint)GameLogic.Instance.IniSettings.GetSolitaireWinCount(), 1);
                    }
                    else if (GameLogic.Instance.IniSettings.GetSolitaireWinCount() <= 10)
                    {
                        Steamworks.SteamUserStats.IndicateAchievementProgress(ResourceStrings.DecodeString(604626834), (uint)GameLogic.Instance.IniSettings.GetSolitaireWinCount(), 10);
                    }
                    else if (GameLogic.Instance.IniSettings.GetSolitaireWinCount() <= 100)
                    {
                        Steamworks.SteamUserStats.IndicateAchievementProgress(ResourceStrings.DecodeString(604626940), (uint)GameLogic.Instance.IniSettings.GetSolitaireWinCount(), 100);
                    }
                }
                // Finished is stored for both a real completion and the key shortcut. The back
                // button reads it together with SolitaireOutroSeen.
                GameLogic.Instance.IniSettings.SetSolitaireFinished(true);

                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.SolitaireWinSound);

                State.Phase = Phase.Finished;
            }
        }

        // The win panel stays up for as long as Phase is Finished, that is, until a reset replaces
        // the state.
        bool justWon = State.Phase == Phase.Finished;
        // The refresh panel appears while playing once every column head has no next item.
        bool showRefreshButton = State.Phase == Phase.Playing && State.Foundations.All(column => !column.GetNext().HasValue());

        Maybe<Vector2> mayRefreshButtonLocation = MaybeHelper.None;
        if (justWon)
        {
            // Both panels use the origin (2241, 787), and each sets where the shared refresh
            // button is drawn.
            var start = new Vector2(2241, 787);
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbc, start + new Vector2(0, 121));
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbc, start + new Vector2(0, -206));

            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbe, start + new Vector2(420, 189) - GameAccessors.GetSpriteSheets().Solitaire.cbe.Size / 2);
            var text = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626926), start + new Vector2(420, 44), GameAccessors.GetFontSet().SolitaireMessageFont,
                Color.Black.WithAlpha(0.90f));
            text = text.AlignedCenter();
            text = text.WithLineSpacing(1.2f);
            text.Draw();

            mayRefreshButtonLocation = start + new Vector2(244, -150);
        }
        else if (showRefreshButton)
        {
            var start = new Vector2(2241, 787);
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbc, start);
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbc, start + new Vector2(0, 267));

            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbd, start + new Vector2(420, 138) - GameAccessors.GetSpriteSheets().Solitaire.cbd.Size / 2);
            var text = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626887), start + new Vector2(420, 291), GameAccessors.GetFontSet().SolitaireMessageFont,
                Color.Black.WithAlpha(0.90f));
            text = text.AlignedCenter();
            text.Draw();

            mayRefreshButtonLocation = start + new Vector2(244, -119);
        }

        if (mayRefreshButtonLocation.HasValue())
        {
            var mouseArea = StyleFactory.MakeButton(GameAccessors.GetSpriteSheets().Solitaire.cbg, GameAccessors.GetSpriteSheets().Solitaire.cbf, null, mayRefreshButtonLocation.GetValue());
            // A reset finishes the current deal through GameLogic, reads the seed again, updates
            // the daily board and stores a new state.
            if (mouseArea.UpdateAndCheckClick(true, true, null, true) && State.Phase != Phase.Dealing)
            {
                GameLogic.Instance.FinishSolitaireDeal(true);

                EnsureCorrectRandomSeedForToday();
                GameLogic.Instance.Solitaire = new SolitaireState(GetRandomSeedForToday(), InitialDelay);
                GameLogic.Instance.Analytics.LogReset();

                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.ClickSound);
            }

            // Button label, centred at a fixed offset from the button position.
            var text = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604626717), mayRefreshButtonLocation.GetValue() + new Vector2(174, 32), GameAccessors.GetFontSet().SolitaireButtonFont,
                Color.Black.WithAlpha(0.90f));
            text = text.AlignedCenter();
            text.Draw();
        }

        // ------
        // Update new card animation
        {
            // Even-coordinate rounding is switched off only inside this SaveState block, so the
            // score marker's positions are not rounded.
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.DisableEvenCoordinateRounding();

                // Deadline times the score-marker animation in seconds, at 0.25 s per point gained
                // since Level, and is cleared once it runs past that. Going from Level 10 to Step
                // 13 takes 0.75 s.
                if (State.Deadline.HasValue() && State.Deadline.GetValue() > (State.Step - State.Level) * 0.25f)
                {
                    State.Deadline = MaybeHelper.None;
                }

                if (State.Deadline.HasValue())
                {
                    // progress counts the points already travelled and frame is its fractional
                    // part. With n sprite frames, the marker slides to the next unit while frame
                    // runs from 1/(n-1) to 6/(n-1). At a Deadline of 0.3, progress is 1.2, so the
                    // marker lies between units 11 and 12 with frame 0.2.
                    float progress = State.Deadline.GetValue() / 0.25f;
                    float frame = Utility.Repeat(progress, 1.0f);
                    int frameEnd = GameAccessors.GetSpriteSheets().Solitaire.ccd.Length;
                    float blend = Utility.Remap(frame, 1.0f / (frameEnd - 1), 6.0f / (frameEnd - 1), 0.0f, 1.0f);

                    Vector2 fromLocation = GetUnitCenter(State.Level + (int)Math.Floor(progress));
                    Vector2 toLocation = GetUnitCenter(State.Level + (int)Math.Ceiling(progress));
                    Vector2 location = Utility.Lerp(fromLocation, toLocation, blend);

                    // The sprite index is 1 plus frame scaled to n, clamped to the last index;
                    // index 0 is kept for the resting image drawn below.
                    int index = Utility.Clamp(1 + (int)(frame * frameEnd), 0, frameEnd - 1);
                    var frameTexture = GameAccessors.GetSpriteSheets().Solitaire.ccd[index];
                    SpriteBatch.DrawTextureAt(frameTexture, location + frameTexture.DrawingOrigin);

                    State.Deadline = State.Deadline.GetValue() + dt;
                    // A tick sounds each time progress plus 0.06 crosses a whole number, which is
                    // 0.015 s before each next unit is reached.
                    if ((int)Math.Floor(progress + 0.06f) != (int)Math.Floor(State.Deadline.GetValue() / 0.25f + 0.06f))
                    {
                        Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.ScoreTickSound);
                    }
                }
                else
                {
                    // Draw whatever the latest card is for how only modified icon stays
                    SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.ccd[0], GetUnitCenter(State.Step) + GameAccessors.GetSpriteSheets().Solitaire.ccd[0].DrawingOrigin);
                }
            }

            // ------
            // Draw icons
            {
                // Step is split into digit sprites from cca by repeated % 10, least significant
                // digit first, then reversed. A value of 0 needs its own case because the loop
                // would add nothing. For 125 the list becomes 1, 2, 5.
                int value = State.Step;
                var flFrames = new List<Texture>();
                if (value == 0)
                {
                    flFrames.Add(GameAccessors.GetSpriteSheets().Solitaire.cca[0]);
                }
                else
                {
                    while (value > 0)
                    {
                        flFrames.Add(GameAccessors.GetSpriteSheets().Solitaire.cca[value % 10]);
                        value /= 10;
                    }
                }
                flFrames.Reverse();

                // The digits are centred on GetCardLocation(Step) with 4 pixels between them: for
                // three digits the start moves back half their total width plus 4.
                Vector2 iconPosition = GetCardLocation(State.Step);
                iconPosition.X -= flFrames.Select(digit => digit.GetWidth()).Sum() / 2 + (flFrames.Count - 1) * 4 / 2;
                iconPosition.Y -= flFrames[0].GetHeight() / 2.0f;
                foreach (var digit in flFrames)
                {
                    SpriteBatch.DrawTextureAt(digit, iconPosition);
                    iconPosition.X += digit.GetWidth() + 4;
                }
            }

            // Columns start at x 1630 and are 550 pixels apart; within a column, each card's Y is
            // CardSpacing less than the card before it.
            for (int column = 0; column < State.Foundations.Length; column++)
            {
                Push(State.Foundations[column], true, -CardSpacing, new Vector2(1630 + 550 * column, 1505f));
            }

            // Stock and reserve are drawn as stacks: the stock steps 1 pixel in Y per card and the
            // reserve not at all. Only their first card draws the stack art.
            Push(State.Stock, false, 1, new Vector2(828, 575));
            Push(State.Reserve, false, 0, new Vector2(956, -725));

            // The waste step keeps the pile within 860 pixels but is never larger than 120: 5
            // items give -120 (clamped from -172), and 10 give -86. The Max with 1 keeps the
            // division defined for an empty chain.
            int wasteCount = Math.Max(1, State.Waste.EnumerateChain().Count());
            int wasteStep = Math.Max(-120, -860 / wasteCount);
            Push(State.Waste, true, wasteStep, new Vector2(976, 958));

            // The helper and the texts below are placed from the same wasteStep and wasteCount, so
            // they follow the pile as it grows.
            Maybe<SolitaireItem> mayWasteItems = State.Waste.GetNext();
            if (mayWasteItems.HasValue())
            {
                // ------
                // Combo helper
                Bounds2 helperBounds = Bounds2.WithSize(1492, (986 + wasteStep * (wasteCount - 1)), GameAccessors.GetSpriteSheets().Solitaire.cbb.GetWidth(), (600 - wasteStep * (wasteCount - 1)));

                // The helper grows by one step per extra waste item. Its two halves leave an 86
                // pixel gap and show cbb above cba in Y.
                float halfHeight = (helperBounds.Height - 86) / 2.0f;
                SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Solitaire.cbb, Color.White, Bounds2.WithSize(helperBounds.Min.X, helperBounds.Max.Y - halfHeight, helperBounds.Width, halfHeight));
                SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Solitaire.cba, Color.White, Bounds2.WithSize(helperBounds.Min.X, helperBounds.Min.Y, helperBounds.Width, halfHeight));

                // Shows the same ComputeTotal(false) value that scoring compares with 15 and 31.
                int total = State.ComputeTotal(false);
                var text = SpriteBatch.CreateTextOptionsAt(total.ToString(), helperBounds.Center + new Vector2(17, -21), GameAccessors.GetFontSet().SolitaireTotalFont, Color.White);
                text = text.AlignedCenter();
                text.Draw();
            }

            // ------
            // Scoring event message
            Maybe<string> end = MaybeHelper.None;
            // Only Nobs, Fifteen and ThirtyOne produce a message; any other Outcome shows nothing.
            switch (State.Outcome)
            {
                case Outcome.Nobs: end = ResourceStrings.DecodeString(604626706); break;
                case Outcome.Fifteen: end = ResourceStrings.DecodeString(604626806); break;
                case Outcome.ThirtyOne: end = ResourceStrings.DecodeString(604626779); break;
            }

            if (end.HasValue())
            {
                var text = SpriteBatch.CreateTextOptionsAt(end.GetValue(), new Vector2(842, (1311 + wasteStep * (wasteCount - 1))), GameAccessors.GetFontSet().SolitaireMessageFont, Color.White);
                text = text.AlignedCenter();
                text.Draw();
            }
            // A run (PendingSource) takes precedence over a set (PendingTarget) when both are
            // stored.
            if (State.PendingSource.HasValue() || State.PendingTarget.HasValue())
            {
                int count;
                int points;
                string str;
                if (State.PendingSource.HasValue())
                {
                    count = State.PendingSource.GetValue();
                    // A run scores its length, so its count and points are equal. A set of n
                    // scores n * (n - 1), so three of a kind shows 3 and 6.
                    points = State.PendingSource.GetValue();

                    str = string.Format(ResourceStrings.DecodeString(604618940), count, points);
                }
                else
                {
                    count = State.PendingTarget.GetValue();
                    points = State.PendingTarget.GetValue() * (State.PendingTarget.GetValue() - 1);

                    str = string.Format(ResourceStrings.DecodeString(604618919), count, points);
                }

                // Draws count - 1 bands beside the newest waste items; band count - 2 uses cbv and
                // the others use cbu. A set of 3 draws bands 1 and 0.
                for (int row = count - 2; row >= 0; row--)
                {
                    Vector2 rowPosition = new Vector2(896, 1620 + wasteStep * (wasteCount - 0.5f - row));
                    Vector2 rowSize = new Vector2(GameAccessors.GetSpriteSheets().Solitaire.cbv.GetWidth(), -wasteStep + 2);

                    SpriteBatch.DrawNinePatch(row == count - 2 ? GameAccessors.GetSpriteSheets().Solitaire.cbv : GameAccessors.GetSpriteSheets().Solitaire.cbu, Color.White, rowPosition, rowSize);
                }

                // The text is centred on the bands by moving half a step for each extra counted
                // item.
                var text = SpriteBatch.CreateTextOptionsAt(str, new Vector2(810, 1636 + wasteStep * (wasteCount - 0.5f) - wasteStep * 0.5f * (count - 1)), GameAccessors.GetFontSet().SolitaireMessageFont, Color.White);
                text = text.AlignedCenter();
                text.Draw();
            }

            // ------
            // Update movement animations
            foreach (var item in State.Animations)
            {
                // A moving card aims one CardSpacing past the target's Position, unless the target
                // is a Slot, in which case it lands on the slot itself.
                var dst = item.To.Position;
                if (item.To.Kind != ItemKind.Slot)
                {
                    dst.Y -= CardSpacing;
                }

                // The From chain is drawn with step 0 along a straight line from its start Offset
                // and reaches dst when Duration hits MoveDuration. Clamp01 holds it there until it
                // is removed below.
                item.Duration += dt;
                Push(item.From, true, 0, Utility.Lerp(item.Offset, dst, Utility.Clamp01(item.Duration / MoveDuration)));
            }

            // ToArray copies the list so that finished moves can be removed inside the loop.
            foreach (var item in State.Animations.ToArray().Where(anim => anim.Duration >= MoveDuration))
            {
                // The card is linked after its target only now, so chain contents change only when
                // the move has visibly landed.
                item.From.SetPrevious(item.To);

                State.Animations.Remove(item);

                // Scoring runs only for a card that has just become the waste's last item.
                if (item.From == State.Waste.FindLast())
                {
                    int previousStep = State.Step;

                    // cache lists the waste chain newest first.
                    var cache = State.Waste.EnumerateChain().Reverse().ToArray();
                    // A waste chain holding one item with Quantity 11 scores 2.
                    if (cache.Length == 1 && cache[0].Quantity == 11)
                    {
                        State.Step += 2;
                        State.Outcome = Outcome.Nobs;
                    }

                    // A waste total of 15 or 31 scores 2 and sets the message shown above the
                    // waste.
                    if (State.ComputeTotal(false) == 15)
                    {
                        State.Step += 2;
                        State.Outcome = Outcome.Fifteen;
                    }

                    if (State.ComputeTotal(false) == 31)
                    {
                        State.Step += 2;
                        State.Outcome = Outcome.ThirtyOne;
                    }

                    // Count same values, there might only be 4 max
                    Maybe<int> mayMaxSameSeries = MaybeHelper.None;
                    // Counts how many of the newest items share the newest Quantity, stopping at
                    // the first difference. Two, three or four of a kind score 2, 6 or 12.
                    for (int sameIndex = 1; sameIndex < 4; sameIndex++)
                    {
                        if (sameIndex >= cache.Length) break;
                        if (cache[sameIndex].Quantity != cache[sameIndex - 1].Quantity) break;

                        mayMaxSameSeries = sameIndex + 1;
                    }
                    if (mayMaxSameSeries.HasValue())
                    {
                        State.Step += mayMaxSameSeries.GetValue() * (mayMaxSameSeries.GetValue() - 1);
                        State.PendingTarget = mayMaxSameSeries.GetValue();
                    }

                    // If requested count from last - count it is numeric series
                    // ex. 5, 4, 3, 2, 1 = 5
                    Maybe<int> mayCountSeries = MaybeHelper.None;
                    // Tests windows of the newest 3 to 7 items. Each window is sorted and must
                    // rise by exactly 1 at every step, and the longest passing window wins because
                    // later passes overwrite earlier ones. For newest cards 5, 3, 4, 7, the window
                    // of 3 passes (3, 4, 5) and the window of 4 fails, so the run is 3. A repeated
                    // value makes a window fail.
                    for (int optCount = 3; optCount <= 7; optCount++)
                    {
                        if (cache.Length >= optCount)
                        {
                            int[] normalized = cache.Take(optCount).Select(card => card.Quantity).OrderBy(orv => orv).ToArray();

                            bool isValid = true;
                            for (int tmp = 0; tmp < normalized.Length - 1; tmp++)
                            {
                                if (normalized[tmp] != normalized[tmp + 1] - 1)
                                {
                                    isValid = false;
                                }
                            }

                            if (isValid)
                            {
                                mayCountSeries = optCount;
                            }
                        }
                    }
                    if (mayCountSeries.HasValue())
                    {
                        // A run scores its length; Step collects every match found for this
                        // landing.
                        State.Step += mayCountSeries.GetValue();
                        State.PendingSource = mayCountSeries.GetValue();
                    }

                    // Page 0 shows the best score as the highest score. It is raised after every
                    // landing on the waste.
                    GameLogic.Instance.IniSettings.SetSolitaireHighScore(Math.Max(GameLogic.Instance.IniSettings.GetSolitaireHighScore(), State.Step));

                    // When points were gained, the marker animation restarts from the step before
                    // this landing, replacing any animation still running.
                    if (State.Step > previousStep)
                    {
                        State.Deadline = 0.0f;
                        State.Level = previousStep;
                    }
                }
            }

            // ------
            if (DebugFlags.Enabled && InputHelper.IsKeyPressedWith(InputSource.Control, Key.n) && State.Phase != Phase.Dealing)
            {
                // Debug Ctrl+N does the same reset as the refresh button, without the click sound.
                GameLogic.Instance.FinishSolitaireDeal(true);

                EnsureCorrectRandomSeedForToday();
                GameLogic.Instance.Solitaire = new SolitaireState(GetRandomSeedForToday(), InitialDelay);
                GameLogic.Instance.Analytics.LogReset();
            }
        }
    }

    // ------------------------------------------------------------------------
    Vector2 GetCardLocation(int a)
    {
        // Track units 19 to 21 and 39 to 41 use the label position of units 18 and 38, and from
        // unit 43 on the label sits 6 pixels further in Y. For example, Step 20 uses unit 18 at
        // (873, 1389), which gives (1095, 2079).
        if (a >= 19 && a <= 21)
        {
            a = 18;
        }
        else if (a >= 39 && a <= 41)
        {
            a = 38;
        }

        var locationMain = GetUnitCenter(a) + new Vector2(222, 690);
        if (a >= 43)
        {
            locationMain.Y += 6;
        }

        return locationMain;
    }

    // ------------------------------------------------------------------------
    Vector2 GetUnitCenter(int a)
    {
        // Maps a score to a point on a three-row track. Scores 0 to 18 lie on y 1389 and 19 to 22
        // form a turn; 23 to 38 lie on y 1269 with x falling, 39 to 42 form a second turn, and 43
        // and up lie on y 1150. Straight stretches step 40 pixels (42 for 16 to 17 and 24 to 25),
        // with a jump between groups, for example unit 5 at x 312 and unit 6 at x 366.
        if (a == 0)
        {
            return new Vector2(49, 1389);
        }
        else if (a <= 5)
        {
            return new Vector2(152 + (a - 1) * (42 - 2), 1389);
        }
        else if (a <= 10)
        {
            return new Vector2(366 + (a - 6) * (42 - 2), 1389);
        }
        else if (a <= 15)
        {
            return new Vector2(576 + (a - 11) * (42 - 2), 1389);
        }
        else if (a <= 17)
        {
            return new Vector2(789 + (a - 16) * (44 - 2), 1389);
        }
        else if (a == 18)
        {
            return new Vector2(873, 1389);
        }
        else if (a == 19)
        {
            return new Vector2(916, 1380);
        }
        else if (a == 20)
        {
            return new Vector2(947, 1349);
        }
        else if (a == 21)
        {
            return new Vector2(947, 1307);
        }
        else if (a == 22)
        {
            return new Vector2(916, 1277);
        }
        else if (a == 23)
        {
            return new Vector2(873, 1269);
        }
        else if (a <= 25)
        {
            return new Vector2(831 + (a - 24) * -(44 - 2), 1269);
        }
        else if (a <= 30)
        {
            return new Vector2(736 + (a - 26) * -(42 - 2), 1269);
        }
        else if (a <= 35)
        {
            return new Vector2(526 + (a - 31) * -(42 - 2), 1269);
        }
        else if (a <= 37)
        {
            return new Vector2(312 + (a - 36) * -(42 - 2), 1269);
        }
        else if (a == 38)
        {
            return new Vector2(232, 1269);
        }
        else if (a == 39)
        {
            return new Vector2(187, 1262);
        }
        else if (a == 40)
        {
            return new Vector2(154, 1231);
        }
        else if (a == 41)
        {
            return new Vector2(154, 1189);
        }
        else if (a == 42)
        {
            return new Vector2(187, 1157);
        }
        else if (a <= 45)
        {
            return new Vector2(232 + (a - 43) * (42 - 2), 1150);
        }
        else if (a <= 50)
        {
            return new Vector2(366 + (a - 46) * (42 - 2), 1150);
        }
        else if (a <= 55)
        {
            return new Vector2(576 + (a - 51) * (42 - 2), 1150);
        }
        else if (a <= 60)
        {
            // Units 56 to 60 are counted from 61, so 56 gives x 790 and 60 gives x 950; every
            // score above 60 shares the point (1053, 1150).
            return new Vector2(990 + (a - 61) * (42 - 2), 1150);
        }
        else
        {
            return new Vector2(1053, 1150);
        }
    }

    // ------------------------------------------------------------------------
    void SetTempSolitaireItem(SolitaireItem from, SolitaireItem to)
    {
        // SetPrevious(None) is called before the move is queued, and the card is relinked with
        // SetPrevious(To) only when the move ends. Offset records the last Position Push gave the
        // card.
        from.SetPrevious(MaybeHelper.None);
        State.Animations.Add(new SolitaireAnimation()
        {
            From = from,
            Offset = from.Position,
            To = to,
            Duration = 0.0f,
        });
    }

    // Recursive
    void Push(SolitaireItem item, bool isRow, int suitAdd, Vector2 pngDestination)
    {
        // Each item is placed on even pixels, and its Position is stored before any drawing for
        // hit tests, move starts and move targets.
        pngDestination = pngDestination.RoundedToEven();
        item.Position = pngDestination;

        if (item.Kind == ItemKind.Card)
        {
            if (isRow)
            {
                // Row cards first draw a shadow, cbw when Y is above 250 and cbx otherwise. It is
                // rotated by Angle about a point 10 pixels off its centre and shifted in X by the
                // Opacity value.
                Texture picToDraw = pngDestination.Y > 250 ? GameAccessors.GetSpriteSheets().Solitaire.cbw : GameAccessors.GetSpriteSheets().Solitaire.cbx;
                var transform2 = Matrix4.Translation(pngDestination + new Vector2(-12, -24) + new Vector2(item.Opacity, 0)) *
                    Matrix4.Translation(picToDraw.Size / 2 + new Vector2(0, 10)) *
                    Matrix4.RotationZ(item.Angle) *
                    Matrix4.Translation(-picToDraw.Size / 2 - new Vector2(0, 10)) *
                    Matrix4.Scale(picToDraw.Size.ToVector3(0));

                SpriteBatch.DrawTextureTransformed(picToDraw, Color.White, transform2);

                // The face index is Quantity - 1 plus 13 per suit block: spades 0 to 12, hearts 13
                // to 25, diamonds 26 to 38 and clubs 39 to 51. A Quantity of 12 in diamonds gives
                // 37.
                int imageIndex = item.Quantity - 1;
                switch (item.Image)
                {
                    case ItemImage.Clubs: imageIndex += 13 * 3; break;
                    case ItemImage.Diamonds: imageIndex += 13 * 2; break;
                    case ItemImage.Hearts: imageIndex += 13 * 1; break;
                    case ItemImage.Spades: imageIndex += 13 * 0; break;
                }

                using (SpriteBatch.SaveState())
                {
                    // The face texture is bound to slot 1 for CardShader while cbz[Index] is
                    // drawn, tinted from white toward 0x97ABB7 by Spacing.
                    SpriteBatch.SetShader(GameAccessors.GetSlotTable().CardShader);
                    SpriteBatch.SetTextureSlot(1, GameAccessors.GetSpriteSheets().Solitaire.ccb[imageIndex]);

                    var picState = GameAccessors.GetSpriteSheets().Solitaire.cbz[item.Index];
                    var cellColor = Color.Lerp(Color.White, Color.FromHex(0x97ABB7), item.Spacing);
                    var pngScreenPosition = Matrix4.Translation(pngDestination) *
                        Matrix4.Translation(picState.Size / 2 + new Vector2(item.Opacity, 0)) *
                        Matrix4.RotationZ(item.Angle) *
                        Matrix4.Translation(-picState.Size / 2) *
                        Matrix4.Scale(picState.Size.ToVector3(0));
                    SpriteBatch.DrawTextureTransformed(picState, cellColor, pngScreenPosition);
                }

                // The empty-cell button appears under the last item of a Slot-headed chain when
                // nothing is moving, some column still has cards, and no column's last item can be
                // played. It is drawn once for each such chain.
                if (State.Animations.Count == 0)
                {
                    if (item.GetNext().HasValue() == false && item.FindFirst().Kind == ItemKind.Slot)
                    {
                        if (State.Foundations.Any(column => column.GetNext().HasValue()) &&
                            State.Foundations.All(column => !State.CanPlay(column.FindLast())))
                        {
                            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbk, pngDestination + new Vector2(item.Opacity, 162));
                            var pngButtonUseEmptyCell = Bounds2.WithSize(pngDestination + new Vector2(item.Opacity + 67, 290), GameAccessors.GetSpriteSheets().Solitaire.cbj.Size);
                            bool mouseOverButtonEmptyCell = pngButtonUseEmptyCell.Contains(InputHelper.GetCursorPosition());
                            SpriteBatch.DrawTextureAt(mouseOverButtonEmptyCell ? GameAccessors.GetSpriteSheets().Solitaire.cbi : GameAccessors.GetSpriteSheets().Solitaire.cbj, pngButtonUseEmptyCell.Min);

                            TextDrawingOptions o;
                            o = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604618894), pngButtonUseEmptyCell.Center + new Vector2(0, -15), GameAccessors.GetFontSet().SolitaireButtonFont, Color.Black);
                            o = o.AlignedCenter();
                            o.Draw();

                            StyleFactory.PlayHoverSound(pngButtonUseEmptyCell);
                            if (mouseOverButtonEmptyCell && InputHelper.IsMouseButtonPressed(MouseButton.Left))
                            {
                                // Every waste item is queued toward the reserve's current last
                                // item, all in the same frame, and the pending text is cleared.
                                var arrWaste = State.Waste.EnumerateChain().ToArray();
                                for (int wasteIndex = 0; wasteIndex < arrWaste.Length; wasteIndex++)
                                {
                                    SetTempSolitaireItem(arrWaste[wasteIndex], State.Reserve.FindLast());
                                }
                                State.ClearPending();
                                Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.fzp);
                            }
                        }
                    }
                }
            }
            else
            {
                // Stack art is drawn only once per pile, by the card that follows directly after a
                // non-card head.
                if (item.GetPrevious().HasValue())
                {
                    if (item.GetPrevious().GetValue().Kind != ItemKind.Card)
                    {
                        // While dealing, the top layer sits 1.4 pixels per remaining chain item
                        // away from the base, so 30 items give 42 and the stock visibly thins.
                        // Otherwise the offset is fixed at 11.
                        float offsetY = State.Phase == Phase.Dealing ? item.EnumerateChain().Count() * 1.4f : 11;

                        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cbw, pngDestination + new Vector2(-12, -28));
                        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.cby, pngDestination);
                        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Solitaire.caw, pngDestination + new Vector2(0, offsetY));
                    }
                }
            }
        }

        // Only cards advance the position, so a non-card head leaves its first card at the
        // destination itself.
        if (item.Kind == ItemKind.Card)
        {
            pngDestination += new Vector2(0, suitAdd);
        }

        // Recursion depth equals the length of the chain.
        if (item.GetNext().HasValue())
        {
            Push(item.GetNext().GetValue(), isRow, suitAdd, pngDestination);
        }
    }

    /// <summary>
    /// Renders the day's leaderboard curve and the current score marker into renderCanvas, then
    /// draws that texture tilted onto page 0, shifted by delta.
    /// </summary>
    void MaybeDraw(Vector2 delta)
    {
        // The leaderboard entry is looked up by today's seed, the same seed the deal uses.
        Maybe<SampleBuffer> mayHistory = GameLogic.Instance.ScoreManager.GetLeaderboardEntry(ScoreManager.GeneratorPuzzleKey(GetRandomSeedForToday()));

        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetTarget(renderCanvas.RenderWithClear(Color.Transparent));

            SpriteBatch.DisableEvenCoordinateRounding();
            int chartWidth = 506;
            int chartHeight = 180;
            int markerSteps = 28;
            Vector2 chartOrigin = new Vector2(9, 0);

            // ------
            // Replay line
            if (mayHistory.HasValue() && mayHistory.GetValue().Capacity > 0 && mayHistory.GetValue().Samples.Length > 0 && GameLogic.Instance.Settings.VSync.Value())
            {
                // The curve is drawn only when the entry has a capacity, holds samples and the
                // VSync setting is on.
                var history = mayHistory.GetValue();

                int previousHeight = 0;
                for (int i = 0; i < history.Samples.Length; i++)
                {
                    // Integer edges split the 506 pixels without gaps: 10 samples give bars of 50
                    // or 51 pixels, ending exactly at 506.
                    int left = chartWidth * i / history.Samples.Length;
                    int right = chartWidth * (i + 1) / history.Samples.Length;
                    int width = right - left;
                    // Each sample is scaled by 180 pixels, so 0.5 gives 90; the first bar is
                    // always forced to 0.
                    int height = (int)(chartHeight * history.Samples[i]);

                    if (i == 0) height = 0;

                    // Background cumulative green bar
                    SpriteBatch.DrawTextureClipped(GameAccessors.GetSpriteSheets().Solitaire.ccc.cce, Color.White, chartOrigin, Bounds2.WithSize(chartOrigin + new Vector2(left, -1), new Vector2(width, height + 1)));
                    // Horizontal line
                    if (height > 0)
                    {
                        SpriteBatch.DrawStretchedLine(chartOrigin + new Vector2(left, height), chartOrigin + new Vector2(right, height), GameAccessors.GetSpriteSheets().Solitaire.ccc.ccg, Color.White);
                    }
                    // Vertical line
                    if (Math.Abs(height - previousHeight) >= 1)
                    {
                        // A vertical joint is drawn wherever the height differs from the previous
                        // bar, spanning both heights with 2 and 1 pixels of overlap.
                        SpriteBatch.DrawStretchedLine(chartOrigin + new Vector2(left, Math.Min(height, previousHeight) - 2), chartOrigin + new Vector2(left, Math.Max(height, previousHeight) + 1), GameAccessors.GetSpriteSheets().Solitaire.ccc.ccg, Color.White);
                    }
                    previousHeight = height;

                    // End of line
                    if (i == history.Samples.Length - 1)
                    {
                        // A 2 pixel black bar marks the right edge of the last sample.
                        SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().WhiteTexture, Color.Black, chartOrigin + new Vector2(left + width - 2, 0), new Vector2(2, height + 2));
                    }
                }
            }

            // The player's step is bucketed into 28 slots over 1 to 100 as (Step - 1) * 28 / 100,
            // clamped to 0..27. Step 50 gives slot 13, centred at 243 pixels. Step 0 gives slot 0,
            // since integer division truncates -0.28 to 0, and Step 101 and up clamp to 27.
            int count = Utility.Clamp((State.Step - 1) * markerSteps / 100, 0, markerSteps - 1);
            int pos = (int)(chartWidth * (count + 0.5f) / markerSteps);

            SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Solitaire.ccc.ccf, Color.White, chartOrigin + new Vector2(pos - GameAccessors.GetSpriteSheets().Solitaire.ccc.ccf.GetWidth() / 2.0f + 1, 0));

            // The label is the raw Step, centred 2 pixels left of the marker.
            var text = SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(State.Step.ToString()), chartOrigin + new Vector2(pos - 2, 271), GameAccessors.GetFontSet().SolitaireTextFont, TextColor);
            text = text.AlignedCenter();
            text.Draw();
        }

        // ------
        {
            // Draw the rendered chart tilted onto the page
            Texture pnwLastRender = renderCanvas.TakeTarget(true).Texture;
            // TakeTarget(true) yields the canvas texture, drawn at its own size at (92, 937) plus
            // delta and rotated by -0.018 radians.
            var transform2 = Matrix4.TranslateRotateScale(new Vector2(92, 937) + delta, -0.018f, pnwLastRender.Size);
            SpriteBatch.DrawTextureTransformed(pnwLastRender, Color.White, transform2);
        }
    }
}
