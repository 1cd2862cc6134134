public static class ao
{
    /// <summary>
    /// The loaded sprite sheets, the same object GameAccessors.GetStateManager returns.
    /// </summary>
    public static SpriteSheets brq()
    {
        return GameAccessors.GetStateManager();
    }
}
