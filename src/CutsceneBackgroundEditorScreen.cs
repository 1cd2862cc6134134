/// <summary>
/// Debug tool for the cut-scene backgrounds. It shows one Location at a time with its layers
/// animating and its speaker markers; a marker can be dragged to a new position. The changes stay
/// in the live catalogue, so stories shown afterwards use them, and "Log positions" writes the
/// markers of the shown background to the log for copying into Location. The arrow keys or the
/// buttons step through the backgrounds; Escape closes the editor.
/// </summary>
public sealed class CutsceneBackgroundEditorScreen : IScreen
{
    private int locationIndex;
    private float elapsed;
    /// <summary>
    /// The index in the shown background's Indicators of the marker being dragged.
    /// </summary>
    private Maybe<int> dragged = MaybeHelper.None;

    public void OnActivate(bool pushed)
    {
    }

    public void OnReload()
    {
    }

    public bool IsFullscreen => true;

    public void Update(float dt)
    {
        elapsed += dt;
        // Popping the screen does not end this frame; the rest of Update still runs.
        if (InputHelper.IsKeyPressed(Key.ESCAPE))
        {
            ScreenStack.PopScreen();
        }

        Location[] locations = Location.Locations;
        Location location = locations[locationIndex];

        SpriteBatch.ClearTarget(Color.Black);
        StoryScreen.DrawLocation(location, MaybeHelper.None, elapsed);

        Vector2 cursor = InputHelper.GetCursorPosition();
        if (dragged.HasValue())
        {
            if (InputHelper.IsMouseButtonDown(MouseButton.Left))
            {
                // Indicator is immutable, so the dragged marker is replaced in the live array.
                Indicator indicator = location.Indicators[dragged.GetValue()];
                location.Indicators[dragged.GetValue()] = new Indicator(indicator.Name, cursor);
            }
            else
            {
                dragged = MaybeHelper.None;
            }
        }

        // Each marker is a 24 by 24 box centred on its position, with its name above it.
        for (int i = 0; i < location.Indicators.Length; i++)
        {
            Indicator indicator = location.Indicators[i];
            Bounds2 marker = Bounds2.WithSize(indicator.Position - new Vector2(12f, 12f), new Vector2(24f, 24f));
            bool hovered = marker.Contains(cursor);
            if (hovered && !dragged.HasValue() && InputHelper.IsMouseButtonPressed(MouseButton.Left))
            {
                dragged = i;
            }
            SpriteBatch.DrawRectangleBounds(hovered ? Color.LightGray : Color.White, marker);
            SpriteBatch.DrawRectangleOutlineBounds(Color.Black, marker, 4f);
            SpriteBatch.CreateTextOptionsAt(string.Format("{0} ({1}, {2})", indicator.Name, indicator.Position.X, indicator.Position.Y), indicator.Position + new Vector2(0f, 30f), GameAccessors.GetFontSet().Font1, Color.White).AlignedCenter().Draw();
        }

        // The panel runs along the top: the background's number and name, then the buttons.
        SpriteBatch.CreateTextOptionsAt(string.Format("{0}/{1}: {2}", locationIndex + 1, locations.Length, location.DisplayName), new Vector2(100f, 2200f), GameAccessors.GetFontSet().HeadingFont, Color.White).Draw();
        if (Drawing.CreateLabeled("Previous", new Vector2(1800f, 2150f), new Vector2(400f, 80f)).UpdateAndCheckClick(true, true, Key.LEFT, true))
        {
            locationIndex = (locationIndex + locations.Length - 1) % locations.Length;
            dragged = MaybeHelper.None;
        }
        if (Drawing.CreateLabeled("Next", new Vector2(2250f, 2150f), new Vector2(400f, 80f)).UpdateAndCheckClick(true, true, Key.RIGHT, true))
        {
            locationIndex = (locationIndex + 1) % locations.Length;
            dragged = MaybeHelper.None;
        }
        if (Drawing.CreateLabeled("Log positions", new Vector2(2700f, 2150f), new Vector2(600f, 80f)).UpdateAndCheckClick(true, true, null, true))
        {
            Log.Write("{0}:", new object[] { location.DisplayName });
            foreach (Indicator indicator in location.Indicators)
            {
                Log.Write("    {0}: new Vector2({1}f, {2}f)", new object[] { indicator.Name, indicator.Position.X, indicator.Position.Y });
            }
        }
    }
}
