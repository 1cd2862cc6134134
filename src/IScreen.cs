/// <summary>
/// A screen on the ScreenStack. Update both handles input and draws; it runs every frame while the
/// screen is visible, that is while it is on top or lies under screens that are not fullscreen.
/// </summary>
public interface IScreen
{
    /// <summary>
    /// A fullscreen screen covers everything below it, so the screens under it are not updated.
    /// </summary>
    bool IsFullscreen { get; }

    /// <summary>
    /// Called each time the screen becomes the top of the stack. pushed is true when it has just
    /// been pushed, and false when a pop uncovered it.
    /// </summary>
    void OnActivate(bool pushed);

    /// <summary>
    /// Lets the screen rebuild what it took from game data after that data was loaded again.
    /// </summary>
    void OnReload();

    void Update(float dt);
}
