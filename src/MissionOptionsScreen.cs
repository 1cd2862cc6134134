/*
 * Draws an options panel over a darkened backdrop each frame and flips saved boolean settings when
 * their checkboxes are clicked. Update does both the drawing and the input handling. It lays out
 * two columns by passing a cursor position through the helpers, and each helper lowers the cursor
 * by its own row height before drawing. Escape pops the screen from ScreenStack.
 */
using System;

public sealed class MissionOptionsScreen : IScreen
{
    MissionID missionId;

    public MissionOptionsScreen(MissionID missionId)
    {
        this.missionId = missionId;
    }

    public bool IsFullscreen { get { return false; } }

    public void OnActivate(bool otherScreenIsModal)
    {
    }

    public void OnReload()
    {
    }

    public void Update(float dt)
    {
        if (InputHelper.IsKeyPressed(Key.ESCAPE))
        {
            // The rest of this frame still draws after the pop.
            ScreenStack.PopScreen();
        }

        SpriteBatch.DrawRectangleBounds(
            Color.Black.WithAlpha(0.6f), InputHelper.GetBottomBounds());

        var mainMenu = InputHelper.GetBottomBounds().GetCenteredSubregion(1400, 1540);

        SpriteBatch.DrawRectangleBounds(Color.White, mainMenu);
        SpriteBatch.DrawRectangleOutlineBounds(Color.Black, mainMenu, 4);

        var mainOptionsTop = mainMenu.TopLeft.Translated(50, 20);
        Vertical("--- OPTIONS ---", ref mainOptionsTop);

        // Taken after the main heading, so the second column starts level with the Video Settings
        // heading, 700 units to the right.
        var midColumn = mainOptionsTop + new Vector2(700, 0);
        var playerOptions = SessionAccess.GetActiveSession();

        // Column 1
        Vertical("Video Settings", ref mainOptionsTop);
        ToggleButton("Vsync", ref mainOptionsTop, playerOptions.ShowGrid);
        ToggleButton("Anti-Aliasing", ref mainOptionsTop, playerOptions.ShowMinimap);
        ToggleButton("Fullscreen Mode", ref mainOptionsTop, playerOptions.ShowDamage);

        // Column 2
        mainOptionsTop = midColumn;
        Vertical("Sound Settings", ref mainOptionsTop);
        ToggleButton("Sound Enabled", ref mainOptionsTop, playerOptions.ShowNames);
        ToggleButton("Music Enabled", ref mainOptionsTop, playerOptions.ShowChat);
    }

    // Helpers for drawing menus ----------------------------------------

    static void Vertical(String text, ref Vector2 topLeft)
    {
        // The cursor starts at the panel's top-left and Y is lowered, so each row sits below the
        // last; a heading uses 100 plus 10 units.
        topLeft.Y -= 100;

        SpriteBatch
            .CreateTextOptionsAt(Utility.RemoveSpecialChars(text), topLeft.Translated(80, 0),
            GameAccessors.GetFontSet().MenuOptionFont, Color.Black)
            .Draw();
        topLeft.Y -= 10;
    }

    static void ToggleButton(String text, ref Vector2 topLeft, ConfigValue<bool> boolPrefVar)
    {
        if (ToggleCheckbox(text, ref topLeft, boolPrefVar.Value()))
        {
            // Writes the opposite of the current value through SetAndSave when the row was
            // clicked.
            boolPrefVar.SetAndSave(!boolPrefVar.Value());
        }
    }

    static bool ToggleCheckbox(String text, ref Vector2 topLeft, bool toggleVal)
    {
        topLeft.Y -= 80;

        // The clickable row is 600 by 70 units and covers the label as well as the box, so
        // clicking the text also toggles.
        var buttonBounds = Bounds2.WithSize(topLeft.X, topLeft.Y, 600, 70);
        bool hover = buttonBounds.Contains(InputHelper.GetCursorPosition());
        var checkboxBounds = Bounds2.WithSize(topLeft.X, topLeft.Y, 70, 70)
            .Expanded(-10, -10);

        if (hover)
        {
            SpriteBatch.DrawRectangleBounds(Color.Gray(204), checkboxBounds);
        }

        SpriteBatch.DrawRectangleOutlineBounds(Color.Black, checkboxBounds, 2);

        if (toggleVal)
        {
            SpriteBatch.DrawRectangleBounds(Color.Black, checkboxBounds.Expanded(-6, -6));
        }

        SpriteBatch
            .CreateTextOptionsAt(text, topLeft.Translated(80, 20),
            GameAccessors.GetFontSet().MenuOptionFont, Color.Black)
            .Draw();

        // Returns true only when the left button is pressed while the cursor is over the row.
        return hover && InputHelper.IsMouseButtonPressed(MouseButton.Left);
    }
}
