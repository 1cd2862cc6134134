/// <summary>
/// Plain data record: a byte array with header, owner and checksum fields.
/// </summary>
public sealed class Chunk
{
    public ChannelId Header;
    public Compression Owner;
    public uint Checksum;
    public byte[] Data;
}
