using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// One layer of a test PSD: its rectangle, flags, Pascal name, extra blocks and planes. A null
/// plane is left out of the record; RleAlpha, when set, replaces A with that PackBits row.
/// </summary>
internal sealed class PsdLayer
{
    public int Top, Left, Bottom, Right;
    public byte Flags;
    public string Name;
    public byte[] Extra = new byte[0];
    public byte[] A, R, G, B, RleAlpha;
}

/// <summary>
/// Writes an 8-bit RGB PSD as the format lays it out, big-endian: header, empty colour mode data,
/// the given resource blocks, the layer records and their channel data, an empty global mask, and a raw composite
/// whose red plane counts 0, 1, 2...
/// </summary>
internal sealed class Psd
{
    readonly List<byte> bytes = new List<byte>();

    public Psd U8(int v) { bytes.Add((byte)v); return this; }
    public Psd U16(int v) => U8(v >> 8).U8(v);
    public Psd U32(uint v) => U16((int)(v >> 16)).U16((int)v);
    public Psd Str(string ascii) => Raw(Encoding.ASCII.GetBytes(ascii));
    public Psd Raw(byte[] data) { bytes.AddRange(data); return this; }
    public byte[] ToArray() => bytes.ToArray();

    public static byte[] Build(int width, int height, PsdLayer[] layers, byte[] resources)
    {
        var records = new Psd().U16(layers.Length);
        foreach (PsdLayer l in layers)
        {
            var planes = new[] { (-1, l.A ?? l.RleAlpha), (0, l.R), (1, l.G), (2, l.B) }.Where(p => p.Item2 != null).ToArray();
            records.U32((uint)l.Top).U32((uint)l.Left).U32((uint)l.Bottom).U32((uint)l.Right).U16(planes.Length);
            foreach (var (id, _) in planes) records.U16(id).U32(0);
            int nameLength = (1 + l.Name.Length + 3) / 4 * 4;
            records.Str("8BIMnorm").U8(255).U8(0).U8(l.Flags).U8(0).U32((uint)(8 + nameLength + l.Extra.Length)).U32(0).U32(0)
                .U8(l.Name.Length).Str(l.Name).Raw(new byte[nameLength - 1 - l.Name.Length]).Raw(l.Extra);
        }
        foreach (PsdLayer l in layers)
        {
            if (l.RleAlpha != null) records.U16(1).U16(l.RleAlpha.Length).Raw(l.RleAlpha);
            else if (l.A != null) records.U16(0).Raw(l.A);
            records.U16(0).Raw(l.R).U16(0).Raw(l.G).U16(0).Raw(l.B);
        }
        if (records.bytes.Count % 2 == 1) records.U8(0);

        int pixels = width * height;
        return new Psd().Str("8BPS").U16(1).Raw(new byte[6]).U16(3).U32((uint)height).U32((uint)width).U16(8).U16(3)
            .U32(0).U32((uint)resources.Length).Raw(resources)
            .U32((uint)(8 + records.bytes.Count)).U32((uint)records.bytes.Count).Raw(records.ToArray()).U32(0)
            .U16(0).Raw(Enumerable.Range(0, pixels).Select(i => (byte)i).ToArray()).Raw(new byte[2 * pixels]).ToArray();
    }

    /// <summary>An image resource block with an empty name, its data padded to even.</summary>
    public static byte[] Resource(int id, byte[] data) =>
        new Psd().Str("8BIM").U16(id).U16(0).U32((uint)data.Length).Raw(data).Raw(new byte[data.Length % 2]).ToArray();

    /// <summary>Grid and guides data: version, two grid cycles, the count, then each guide.</summary>
    public static byte[] GuideData(params (int position, byte direction)[] guides)
    {
        var data = new Psd().U32(1).U32(0).U32(0).U32((uint)guides.Length);
        foreach (var (position, direction) in guides) data.U32((uint)position).U8(direction);
        return data.ToArray();
    }
}
