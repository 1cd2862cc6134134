/// <summary>
/// Compression method stored before PSD channel data: 0 is raw bytes, 1 is PackBits run-length
/// encoding with a per-row length table.
/// </summary>
public enum Compression
{
    Raw = 0,
    RLE = 1
}
