/// <summary>
/// A named marker placed at a fixed position in a location scene.
/// </summary>
public struct Indicator
{
    public readonly string Name;
    public readonly Vector2 Position;

    public Indicator(string name, Vector2 position)
    {
        Name = name;
        Position = position;
    }
}
