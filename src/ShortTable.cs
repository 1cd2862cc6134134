/// <summary>
/// Create hands out a new LoopingSampleReader over this table, with its cursor at 0.
/// </summary>
public sealed class ShortTable : BaseFactory
{
    public short[] Values;

    public ShortTable(string name)
        : base(name) { }

    public override Renderer Create()
    {
        return new LoopingSampleReader
        {
            Source = this,
            Cursor = 0
        };
    }
}
