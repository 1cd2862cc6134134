/// <summary>
/// Plain record pairing a name and path with flags, a compression flag and four Chunk slots.
/// </summary>
public sealed class ResourceEntry
{
    public string Name;
    public IntRect Kind;
    public string Path;
    public byte Flags;
    public bool IsCompressed;
    public LayerType Info;
    public Chunk Level0;
    public Chunk Level1;
    public Chunk Level2;
    public Chunk Level3;
}
