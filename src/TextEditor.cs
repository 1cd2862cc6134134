/// <summary>
/// Immediate-mode text field helpers called each frame: they read typed input from InputHelper,
/// edit the caller's string through ref, draw it with a caret when focused, and return whether the
/// text changed. EditAndDrawWrapped only appends or deletes at the end and trims the displayed text
/// to a width; EditSingleLine keeps its caret in one static selection shared by all callers. Typed
/// characters are upper-cased, and each edit or caret move calls LineThrottle.RequestReset.
/// </summary>
public static class TextEditor
{
    /// <summary>
    /// Call SetText whenever a different string is edited, or the caret may lie past its end.
    /// </summary>
    private static IntRange selection = IntRange.Empty;

    public static void SetText(string text)
    {
        selection = IntRange.FromStartLength(text.Length, 0);
        LineThrottle.RequestReset();
    }

    public static bool EditAndDrawWrapped(ref string text, Vector2 position, FontBounds font, Color color, TextAlignment alignment, bool focused, int maxLength, float maxWidth, Maybe<Vector2> cursorSize)
    {
        bool changed = false;
        if (focused)
        {
            foreach (char typed in InputHelper.GetTypedChars())
            {
                // Characters beyond maxLength are dropped while the loop goes on.
                if (text.Length < maxLength)
                {
                    text = text + StringCaseExtensions.ToUpperCulture(typed.ToString());
                    changed = true;
                    LineThrottle.RequestReset();
                }
            }
            if (InputHelper.IsKeyTyped(Key.BACKSPACE) && text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                changed = true;
                LineThrottle.RequestReset();
            }
        }
        // Default caret is 0.7 of the font height wide and full height tall, e.g. 28 by 40 for a
        // 40-high font.
        if (!cursorSize.HasValue())
        {
            cursorSize = (Maybe<Vector2>)new Vector2(font.Extent.Y * 0.7f, font.Extent.Y);
        }
        // Empty text shows a decoded placeholder; other text is escaped for markup.
        string shown = text.Length == 0 ? ResourceStrings.DecodeString(604524357) : Utility.EscapeMarkup(text);
        TextDrawingOptions options;
        // float.MaxValue means no width limit, so no trimming is done.
        if (maxWidth != float.MaxValue)
        {
            bool truncated = false;
            float available = maxWidth;
            if (focused)
            {
                available -= cursorSize.GetValue().X;
            }
            string candidate;
            // Drops one character per pass until the text plus a decoded marker fits: from the
            // front when focused, keeping the typed end visible, otherwise from the back.
            while (true)
            {
                candidate = truncated
                    ? (focused ? ResourceStrings.DecodeString(604517736) + shown : shown + ResourceStrings.DecodeString(604517736))
                    : shown;
                options = SpriteBatch.CreateTextOptionsAt(candidate, position, font, color);
                options = options.WithAlignment(alignment);
                Bounds2 measured = options.Measure();
                if (!(measured.Width > available))
                {
                    break;
                }
                truncated = true;
                shown = focused ? shown.Substring(1) : shown.Substring(0, shown.Length - 1);
            }
            shown = candidate;
            // Shifts left by half the caret width to make room for it.
            if (truncated && focused)
            {
                position.X -= cursorSize.GetValue().X / 2f;
            }
        }
        options = SpriteBatch.CreateTextOptionsAt(shown, position, font, color);
        options = options.WithAlignment(alignment);
        Bounds2 drawn = options.DrawAndMeasure();
        if (focused)
        {
            // The caret sits at the drawn text's BottomRight edge point, moved 2 along Y plus half
            // the gap between font and caret height.
            LineThrottle.DrawLimitedLine(
                drawn.GetEdgePosition(Anchor.BottomRight) + new Vector2(0f, 2f) + new Vector2(0f, (font.Extent.Y - cursorSize.GetValue().Y) / 2f),
                cursorSize.GetValue(),
                color);
        }
        return changed;
    }

    /// <summary>
    /// Assumes monospace text: caret and click positions use font.Extent.X as the width of every
    /// character.
    /// </summary>
    public static bool EditSingleLine(ref string text, Vector2 position, FontBounds font, Color color, bool focused, int maxLength)
    {
        bool changed = false;
        if (focused)
        {
            foreach (char typed in InputHelper.GetTypedChars())
            {
                if (text.Length < maxLength)
                {
                    // A typed character replaces the selection and leaves the caret just after it.
                    text = text.Remove(selection.Start, selection.Length());
                    text = text.Insert(selection.Start, StringCaseExtensions.ToUpperCulture(typed.ToString()));
                    selection = IntRange.FromStartLength(selection.Start + 1, 0);
                    changed = true;
                    LineThrottle.RequestReset();
                }
            }
            // Only one of backspace, delete, arrows, Home and End acts per call, after all typed
            // characters.
            if (InputHelper.IsKeyTyped(Key.BACKSPACE) && selection.Start > 0)
            {
                // Removes the character before the caret together with any selection.
                text = text.Remove(selection.Start - 1, selection.Length() + 1);
                selection = IntRange.FromStartLength(selection.Start - 1, 0);
                changed = true;
                LineThrottle.RequestReset();
            }
            else if (InputHelper.IsKeyTyped(Key.DELETE) && selection.End < text.Length)
            {
                text = text.Remove(selection.Start, selection.Length() + 1);
                selection = IntRange.FromStartLength(selection.Start, 0);
                changed = true;
                LineThrottle.RequestReset();
            }
            else if (InputHelper.IsKeyTyped(Key.LEFT) && selection.Start > 0)
            {
                selection = IntRange.FromStartLength(selection.Start - 1, 0);
                LineThrottle.RequestReset();
            }
            else if (InputHelper.IsKeyTyped(Key.RIGHT) && selection.End < text.Length)
            {
                selection = IntRange.FromStartLength(selection.Start + 1, 0);
                LineThrottle.RequestReset();
            }
            else if (InputHelper.IsKeyTyped(Key.HOME))
            {
                selection = IntRange.FromStartLength(0, 0);
                LineThrottle.RequestReset();
            }
            else if (InputHelper.IsKeyTyped(Key.END))
            {
                selection = IntRange.FromStartLength(text.Length, 0);
                LineThrottle.RequestReset();
            }
            if (InputHelper.IsMouseButtonPressed(MouseButton.Left)
                && InputHelper.GetCursorPosition().Y >= position.Y
                && InputHelper.GetCursorPosition().Y < position.Y + font.Extent.Y)
            {
                // Truncates toward zero and clamps to the text: a width of 20 and a click 65 right
                // of position give caret 3.
                selection = IntRange.FromStartLength(Utility.Clamp((int)((InputHelper.GetCursorPosition().X - position.X) / font.Extent.X), 0, text.Length), 0);
                LineThrottle.RequestReset();
            }
        }
        SpriteBatch.DrawMonospaceText(text, position, font, color);
        if (focused)
        {
            int caret = selection.Start;
            // The caret is a line at position.X plus width times the caret index, 4 below the top,
            // sized to one character cell.
            LineThrottle.DrawLimitedLine(new Vector2(position.X + font.Extent.X * caret, position.Y + 4f), font.Extent, color);
        }
        return changed;
    }
}
