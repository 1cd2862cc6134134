/// <summary>
/// Draws a button and reports input on it, once per call. Each update method reads the bounds from
/// BoundsGetter anew and counts the cursor as over the button only when isAlive and isBeingHeld are
/// both true and the bounds contain the cursor. It passes the bounds, that flag and isAlive to
/// Renderer, then may play the hover sound for those bounds. UpdateAndCheckClick also returns true
/// when the button is alive and dropKey is typed, even with the cursor elsewhere.
/// </summary>
public struct Button
{
    public Button.BoundsProvider BoundsGetter;
    public Button.ButtonRenderer Renderer;

    public bool UpdateAndCheckClick(bool isAlive, bool isBeingHeld, Key? dropKey, bool highlight)
    {
        var hitBox = BoundsGetter();

        var dropped = isAlive
             && hitBox.Contains(InputHelper.GetCursorPosition())
             & isBeingHeld;

        // A left press over the button, or dropKey typed while alive, counts as a click; dropKey
        // null disables the key path.
        var force = dropped && InputHelper.IsMouseButtonPressed(MouseButton.Left)
         || isAlive && dropKey.HasValue && InputHelper.IsKeyTyped(dropKey.Value);

        Renderer(hitBox, dropped, isAlive);

        if (isAlive
            & isBeingHeld
            & highlight)
        {
            StyleFactory.PlayHoverSound(hitBox);
        }

        return force;
    }

    public bool UpdateAndCheckHover(bool isAlive, bool isBeingHeld)
    {
        var hitBox = BoundsGetter();

        var dropped = isAlive
             && hitBox.Contains(InputHelper.GetCursorPosition())
             & isBeingHeld;

        // Uses IsMouseButtonDown, not IsMouseButtonPressed as the click check does.
        var released = dropped && InputHelper.IsMouseButtonDown(MouseButton.Left);

        Renderer(hitBox, dropped, isAlive);

        if (isAlive
            & isBeingHeld)
        {
            StyleFactory.PlayHoverSound(hitBox);
        }

        return released;
    }

    public delegate void ButtonRenderer(Bounds2 p0, bool p1, bool p2);

    public delegate Bounds2 BoundsProvider();
}
