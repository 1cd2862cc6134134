/*
 * Runs a separate debug window showing a rolling log of timestamped, coloured lines and a set of
 * named groups of text values. Log, SetGroup and Draw2's drawing all lock the same syncRoot. Show
 * creates the window on first use and makes it visible. Draw2 then draws it each time it is
 * called, until the window asks to close. Log lines run newest first from the top, groups stack
 * upward from the bottom-left, and Ctrl+K clears both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SDL2;

public sealed class DebugConsole
{
    /// <summary>
    /// Set by Show and cleared when the window asks to close; Draw2 does nothing while it is false.
    /// </summary>
    bool isVisible;

    GameWindow window;

    /// <summary>
    /// Log keeps this list to the 150 newest entries.
    /// </summary>
    List<SaveRecord> entries = new List<SaveRecord>();
    /// <summary>
    /// One Manifest per distinct name, in the order the names were first set.
    /// </summary>
    List<Manifest> groups = new List<Manifest>();
    object syncRoot = new object();

    public void Show()
    {
        // The window is created lazily; later calls to Show reuse it.
        if (window == null)
        {
            window = GameLogic.Instance.CreateWindow(
                ResourceStrings.DecodeString(
                    604533981),
                1200,
                1000,
                0);
        }

        // The two out values hold the window's x and y. Only y is kept, and x becomes 0, which
        // moves the window to the left edge.
        if (DebugFlags.DebugConsoleAtLeftEdge)
        {
            int width, height;
            SDL.SDL_GetWindowPosition(
                window.WindowHandle,
                out width,
                out height);
            SDL.SDL_SetWindowPosition(
                window.WindowHandle,
                0,
                height);
        }

        window.Show();

        isVisible = true;

        // Raise after Show brings the window to the front.
        window.Raise();
    }

    public void ClearLog()
    {
        groups.Clear();
        entries.Clear();
    }

    public void Log(Color color, string content)
    {
        lock (syncRoot)
        {
            entries.Add(
                new SaveRecord
                    {
                        Name = content,
                        Tint = color,
                        Timestamp = DateTime.Now
                    });

            // The oldest entries are dropped first: with 151 entries, RemoveRange(0, 1) removes
            // index 0.
            if (entries.Count > 150)
            {
                entries.RemoveRange(
                    0,
                    entries.Count
                  - 150);
            }
        }
    }

    /// <summary>
    /// Replaces a group's whole value list, or adds a new group if the name is not found. The
    /// caller's list is stored as it is, so an empty list gets the placeholder string added to that
    /// same list.
    /// </summary>
    public void SetGroup(string key, List<string> changes)
    {
        var name = key;

        lock (syncRoot)
        {
            var change = groups.FirstOrDefault(
                (Manifest d) => d.Name == name);

            if (change == null)
            {
                change = new Manifest
                             {
                                 Name = name
                             };

                groups.Add(change);
            }

            change.Dependencies = changes;

            if (change.Dependencies.Count == 0)
            {
                change.Dependencies.Add(
                    ResourceStrings.DecodeString(
                        604533975));
            }
        }
    }

    public void Draw2()
    {
        if (!isVisible)
        {
            return;
        }

        // Input checks made in this scope, such as Ctrl+K, run with the console window set as the
        // context's Owner.
        using (var state = InputHelper.PushContext())
        {
            state.Owner = window;

            // Once the window reports IsCloseRequested, it is hidden and Draw2 returns early until
            // Show runs again. This frame is still drawn.
            if (window.IsCloseRequested)
            {
                window.Hide();

                isVisible = false;
            }

            lock (syncRoot)
            {
                // When the scope ends, DrawScope's Dispose calls SpriteBatch.RestoreState, so
                // retargeting to this window stays inside the scope.
                using (SpriteBatch.SaveState())
                {
                    SpriteBatch.SetTarget(window);

                    SpriteBatch.ClearTarget(Color.Black);

                    var position = new Vector2(
                        10,
                        18);

                    // Entries are walked from the last index down, 13 px apart, so the newest is
                    // at y 18 and the third newest at y 44.
                    for (var i = entries.Count - 1;
                         i >= 0;
                         i--)
                    {
                        var value = entries[i];

                        // Timestamps start at x 10 and the text starts 104 px to their right, at x
                        // 114.
                        SpriteBatch.CreateTextOptionsAt(
                            value.Timestamp.ToString(
                                ResourceStrings.DecodeString(
                                    604533962)),
                            position,
                            GameAccessors.GetFontSet()
                                .Font2,
                            GameColors.ColorSlate)
                          .Draw();

                        SpriteBatch.CreateTextOptionsAt(
                                value.Name,
                                position
                              + new Vector2(
                                    104,
                                    0),
                                GameAccessors.GetFontSet()
                                    .Font2,
                                value.Tint)
                            .Draw();

                        position.Y += 13;
                    }

                    // A fixed hint text placed 160 px left of and 12 px above the window's
                    // bottom-right corner.
                    SpriteBatch.CreateTextOptionsAt(
                            ResourceStrings.DecodeString(
                                604533812),
                            window.GetSize()
                          - new Vector2(
                                160,
                                12),
                            GameAccessors.GetFontSet()
                                .Font2,
                            Color.LightGray)
                        .Draw();

                    // Clearing happens mid-draw: this frame's log lines are already drawn, and the
                    // group loop below then finds no groups.
                    if (InputHelper.IsKeyPressedWith(
                        InputSource.Control,
                        Key.k))
                    {
                        ClearLog();
                    }

                    var colorA = Color.FromHex(
                        1388871);

                    var colorB = Color.FromHex(
                        2236962);

                    // Groups start 28 px above the window's bottom edge and move upward from
                    // there.
                    position = new Vector2(
                        12,
                        window.GetHeight()
                      - 28);

                    // Each value sits right of its group name, at name width + 4. Y starts at
                    // window.GetHeight() - 28 and moves by the name label's height + 4 per
                    // value, not per group.
                    foreach (var difference in groups)
                    {
                        var textBounds = DrawLabel(
                            difference.Name,
                            colorA,
                            position);

                        foreach (var value in difference.Dependencies)
                        {
                            DrawLabel(
                                value,
                                colorB,
                                position
                              + new Vector2(
                                    textBounds.Width
                                  + 4,
                                    0));
                            // For example, a group with two values and a name label 20 px high
                            // moves the next group up by 2 × (20 + 4) = 48 px.
                            position.Y -= textBounds.Height
                              + 4;
                        }
                    }
                }

                // Flush and DrawBatch run after the saved state is restored, but still while the
                // lock is held.
                SpriteBatch.Flush();

                RenderBridge.DrawBatch(window, 1);
            }
        }
    }

    /// <summary>
    /// Escapes the text so markup characters show literally and measures it, padding the bounds by
    /// 6 and 4. It fills that box with the background colour, then draws the text 16 px lower. The
    /// caller uses the returned padded bounds for the width and height.
    /// </summary>
    static Bounds2 DrawLabel(string content, Color backgroundColor, Vector2 position)
    {
        var options = SpriteBatch.CreateTextOptionsAt(
            Utility.EscapeMarkup(content),
            position,
            GameAccessors.GetFontSet()
                .Font1,
            Color.White);
        var bounds = options.Measure()
                            .Expanded(
                                6,
                                4);

        SpriteBatch.DrawRectangleBounds(
            backgroundColor,
            bounds);

        options = options.WithPosition(
            position
            + new Vector2(
                0,
                16));

        options.Draw();

        return bounds;
    }
}
