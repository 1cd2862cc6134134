/// <summary>
/// Overlay screen for a mission that fades in a dark backdrop, and after a pause fades in a header
/// bar, a title, the mission's intel image and a close button. Clicking the button or pressing
/// Escape plays the same sequence in reverse and then pops the screen. Update both advances the
/// timers and draws, so it has to run every frame. elapsed drives the opening; once closingElapsed
/// has a value, it drives the closing instead.
/// </summary>
public sealed class MissionFadeScreen : IScreen
{
  /// <summary>
  /// Set to positive infinity when animateTransitionIn is false, so the value lies past the end of
  /// both opening ranges.
  /// </summary>
  private float elapsed;
  /// <summary>
  /// Empty until a close is requested. From then on it counts time since that request.
  /// </summary>
  private Maybe<float> closingElapsed = (Maybe<float>) MaybeHelper.None;
  /// <summary>
  /// Opening: backdrop 0 to 0.5, then a pause to 0.75, then content 0.75 to 1.25. Closing reverses
  /// this: content 0 to 0.5, backdrop 0.75 to 1.25.
  /// </summary>
  private static readonly float BackdropFadeDuration = 0.5f;
  private static readonly float PauseDuration = 0.25f;
  private static readonly float ContentFadeDuration = 0.5f;
  private int imageIndex;

  public MissionFadeScreen(MissionID missionId, bool animateTransitionIn)
  {
    imageIndex = Missions.GetMission(missionId).IntelImage.GetValue();
    elapsed = animateTransitionIn ? 0.0f : float.PositiveInfinity;
  }

  public void OnActivate(bool first)
  {
  }

  public void OnReload()
  {
  }

  bool IScreen.IsFullscreen => false;

  public void Update(float dt)
  {
    float backdropAlpha;
    float contentAlpha;
    if (closingElapsed.HasValue())
    {
      closingElapsed = (Maybe<float>) (closingElapsed.GetValue() + dt);
      // Pops once 1.25 has passed, but the rest of this frame still draws.
      if (closingElapsed.GetValue() >= ContentFadeDuration + PauseDuration + BackdropFadeDuration)
        ScreenStack.PopScreen();
      contentAlpha = Utility.Remap(closingElapsed.GetValue(), 0.0f, ContentFadeDuration, 1f, 0.0f);
      backdropAlpha = Utility.Remap(closingElapsed.GetValue(), ContentFadeDuration + PauseDuration, ContentFadeDuration + PauseDuration + BackdropFadeDuration, 1f, 0.0f);
    }
    else
    {
      elapsed += dt;
      backdropAlpha = Utility.Remap(elapsed, 0.0f, BackdropFadeDuration, 0.0f, 1f);
      contentAlpha = Utility.Remap(elapsed, BackdropFadeDuration + PauseDuration, BackdropFadeDuration + PauseDuration + ContentFadeDuration, 0.0f, 1f);
    }
    Color color = Color.Black;
    // Backdrop opacity tops out at 0.9 times backdropAlpha.
    SpriteBatch.DrawRectangleBounds(color.WithAlpha(0.9f * backdropAlpha), InputHelper.GetBottomBounds());
    Texture bar = GameAccessors.GetSpriteSheets().Buttons.HeaderBar;
    color = Color.White;
    SpriteBatch.DrawTextureRect(bar, color.WithAlpha(contentAlpha), new Vector2(0.0f, 2096f), new Vector2(InputHelper.ScreenWidth, GameAccessors.GetSpriteSheets().Buttons.HeaderBar.GetHeight()));

    string text1 = ResourceStrings.DecodeString(604557497);
    Vector2 position1 = new Vector2(InputHelper.ScreenWidth / 2, 2175f);
    FontBounds font1 = GameAccessors.GetFontSet().gdx;
    color = Color.FromHex(7110540);
    TextDrawingOptions options = SpriteBatch.CreateTextOptionsAt(text1, position1, font1, color.WithAlpha(contentAlpha));
    options = options.AlignedCenter();
    options = options.WithAdditionalCharacterSpacing(1f, true);
    options.Draw();

    string text2 = ResourceStrings.DecodeString(604557497);
    // The same string is drawn again one unit to the right of the first, overlapping it.
    Vector2 position2 = new Vector2(InputHelper.ScreenWidth / 2 + 1, 2175f);
    FontBounds font2 = GameAccessors.GetFontSet().gdx;
    color = Color.FromHex(7110540);
    options = SpriteBatch.CreateTextOptionsAt(text2, position2, font2, color.WithAlpha(contentAlpha));
    options = options.AlignedCenter();
    options = options.WithAdditionalCharacterSpacing(1f, true);
    options.Draw();

    Texture texture = GameAccessors.GetSpriteSheets().World.dhu[imageIndex];
    Bounds2 fullBounds = InputHelper.GetFullBounds();
    // Centers the image on the full bounds, 80 units above the middle.
    Bounds2 imageBounds = Bounds2.WithSize(fullBounds.Center + new Vector2(0.0f, -80f) - texture.Size / 2, texture.Size);
    color = Color.Black;
    // The black box behind the image follows only the top of the backdrop fade, mapping
    // backdropAlpha from 0.9–1 onto 0–1.
    SpriteBatch.DrawRectangleBounds(color.WithAlpha(Utility.Remap(backdropAlpha, 0.9f, 1f, 0.0f, 1f)), imageBounds);
    Texture from = texture;
    color = Color.White;
    SpriteBatch.DrawTexture(from, color.WithAlpha(contentAlpha), imageBounds.Min);

    // Fixed 70×70 hit area that is also where the close texture is drawn.
    Bounds2 closeBounds = Bounds2.WithSize(new Vector2(3770f, 2210f), new Vector2(70f, 70f));
    bool hovered = closeBounds.Contains(InputHelper.GetCursorPosition());
    Texture closeTexture = hovered ? GameAccessors.GetSpriteSheets().Buttons.ButtonClosePressed : GameAccessors.GetSpriteSheets().Buttons.ButtonClose;
    color = Color.White;
    SpriteBatch.DrawTexture(closeTexture, color.WithAlpha(contentAlpha), closeBounds.Min);
    StyleFactory.PlayHoverSound(closeBounds);
    // && binds tighter than ||, so a click only counts over the button, while Escape closes the
    // screen wherever the cursor is.
    if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left) || InputHelper.IsKeyPressed(Key.ESCAPE))
    {
      // The guard keeps repeated presses from restarting the closing timer or replaying the sound.
      if (!closingElapsed.HasValue())
      {
        closingElapsed = (Maybe<float>) 0.0f;
        Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.CloseSound);
      }
    }
  }
}
