/*
 * Builds PSD bytes in memory with Psd.Build, writes them to files, and checks what PsdImage reads
 * back: layers, extra layer blocks, the composite and the guides. Broken variants are made by
 * patching or trimming good bytes and must raise GameLoadException. One test covers TextureLoader
 * queuing frame textures on the render state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class AssetTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own folder, and Dispose
    /// deletes it along with every file Write put there.
    /// </summary>
    readonly string tempDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "asset-tests-" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose() => Directory.Delete(tempDir, true);

    [Fact]
    public void TextureLoaderRegistersOnePendingTaskWithPlaceholderFrames()
    {
        // LoadFrames is not handed this instance, yet the asserts expect its task in this
        // instance's RenderState, both among the new tasks and among all tasks.
        var logic = new GameLogic();
        Texture[] frames = TextureLoader.LoadFrames("units/tank", new[] { "units/tank_1", "units/tank_2" }, PixelFormat.R);

        SpriteAnimation task = Assert.Single(logic.RenderState.NewTextureLoadingTasks);
        Assert.Same(task, Assert.Single(logic.RenderState.TextureLoadingTasks));
        Assert.Equal("units/tank", task.Name);
        Assert.Equal(new[] { "units/tank_1", "units/tank_2" }, task.Frames.Select(f => f.DiskName));
        Assert.Equal(frames, task.Frames.Select(f => f.Texture));
        Assert.All(frames, t => Assert.Equal((IntPtr.Zero, PixelFormat.R), (t.BackendTextureObject, t.ImageType)));

        // A .psd name asked for as RGBA is refused, and the next assert shows the refused call
        // queued nothing.
        Assert.Throws<ArgumentException>(() => TextureLoader.Load("units/tank.psd", PixelFormat.RGBA));
        Assert.Single(logic.RenderState.NewTextureLoadingTasks);
    }

    [Fact]
    public void PsdReadsLayersTopFirstCompositeAndGuides()
    {
        var back = new PsdLayer { Bottom = 2, Right = 3, Name = "Back", A = Fill(6, 200), R = Fill(6, 10), G = Fill(6, 20), B = Fill(6, 30) };
        // One row of two pixels whose alpha is the PackBits run "repeat 0x7F twice".
        var top = new PsdLayer { Top = 1, Left = 1, Bottom = 2, Right = 3, Flags = 2, Name = "Top", RleAlpha = new byte[] { 0xFF, 0x7F }, R = new byte[] { 1, 2 }, G = Fill(2, 3), B = Fill(2, 4) };
        // The back layer spans 2 rows by 3 columns (6 pixels) and the top one 1 row by 2 columns
        // from (1,1). Build writes the layers back first, and the reader is expected to list them
        // top first.
        string path = Write(Psd.Build(3, 2, new[] { back, top }, Psd.Resource(1032, Psd.GuideData((64, 0), (96, 1)))));

        PsdImage psd = PsdImage.ReadDocument(path);
        Assert.Equal((3, 2, 3), (psd.Width, psd.Height, psd.ChannelCount));
        Assert.Equal(new[] { "Top", "Back" }, psd.Layers.Select(l => l.Name));
        ResourceEntry first = psd.Layers[0];
        Assert.Equal((1, 1, 2, 3), (first.Kind.Top, first.Kind.Left, first.Kind.Bottom, first.Kind.Right));
        // Path is the key Build writes after "8BIM" ("norm"). The 255 is the byte Build writes
        // right after that key. Only the run-length alpha marks a layer compressed.
        Assert.Equal(("norm", (byte)255, false, true), (first.Path, first.Flags, first.IsCompressed, psd.Layers[1].IsCompressed));
        Assert.Equal(new byte[] { 0x7F, 0x7F }, first.Level3.Data);
        Assert.Equal(new byte[] { 1, 2 }, first.Level0.Data);
        Assert.Equal(Fill(6, 30), psd.Layers[1].Level2.Data);
        Assert.Equal(Enumerable.Range(0, 6).Select(i => (byte)i), psd.CompositeImage.PrimaryBytes);
        // PrimaryBytes is the counting red plane Build appends. The file holds only three
        // composite planes, and the fourth reads back as 255 throughout.
        Assert.Equal(Fill(6, 255), psd.CompositeImage.QuaternaryBytes);

        // Direction 0 reads as vertical and 1 as horizontal, and positions come back unchanged.
        // The parsed document and ReadGuideFile on the path must agree.
        var expected = new[] { (64, GuideOrientation.Vertical), (96, GuideOrientation.Horizontal) };
        Assert.Equal(expected, psd.GetGuides().Select(g => (g.Pixels, g.Image)));
        Assert.Equal(expected, PsdImage.ReadGuideFile(path).Select(g => (g.Pixels, g.Image)));
    }

    [Fact]
    public void PsdLayerExtraBlocksSetUnicodeNameAndSectionAndUnknownOnesAreSkipped()
    {
        byte[] name = Encoding.BigEndianUnicode.GetBytes("Tôp");
        // Each block is a key and a length. luni holds the count 3, six UTF-16BE bytes and two
        // padding bytes (4 + 6 + 2 = 12). xxxx is unknown and has eight bytes to skip. lsct holds
        // type 1 and the key "pass".
        byte[] extra = new Psd().Str("8BIMluni").U32(12).U32(3).Raw(name).U16(0)
            .Str("8BIMxxxx").U32(8).Raw(new byte[8])
            .Str("8BIMlsct").U32(12).U32(1).Str("8BIMpass").ToArray();
        var layer = new PsdLayer { Bottom = 1, Right = 1, Name = "Top", Extra = extra, A = Fill(1, 1), R = Fill(1, 2), G = Fill(1, 3), B = Fill(1, 4) };

        ResourceEntry read = Assert.Single(PsdImage.ReadDocument(Write(Psd.Build(1, 1, new[] { layer }, new byte[0]))).Layers);
        // The Unicode name replaces the Pascal "Top" and the section key replaces "norm". Reading
        // blue as 4 shows the channel data was found after all three blocks.
        Assert.Equal(("Tôp", (LayerType)1, "pass"), (read.Name, read.Info, read.Path));
        Assert.Equal(new byte[] { 4 }, read.Level2.Data);
    }

    [Fact]
    public void PsdRejectsWhatItCannotRead()
    {
        PsdLayer Layer() => new PsdLayer { Bottom = 1, Right = 2, Name = "L", A = Fill(2, 1), R = Fill(2, 2), G = Fill(2, 3), B = Fill(2, 4) };
        byte[] good = Psd.Build(2, 1, new[] { Layer() }, new byte[0]);

        byte[] deep = (byte[])good.Clone();
        // The depth field follows 4+2+6+2+4+4 = 22 header bytes and is big-endian, so byte 23 is
        // its low byte.
        deep[23] = 16; // bits per channel
        Assert.Throws<GameLoadException>(() => PsdImage.ReadDocument(Write(deep)));

        PsdLayer threeChannels = Layer();
        threeChannels.A = null;
        Assert.Throws<GameLoadException>(() => PsdImage.ReadDocument(Write(Psd.Build(2, 1, new[] { threeChannels }, new byte[0]))));

        PsdLayer overshoot = Layer();
        // As a signed PackBits count 0xFE is -2, so 9 is repeated 1 - (-2) = 3 times.
        overshoot.RleAlpha = new byte[] { 0xFE, 9 }; // three bytes for a row of two
        Assert.Throws<GameLoadException>(() => PsdImage.ReadDocument(Write(Psd.Build(2, 1, new[] { overshoot }, new byte[0]))));

        byte[] shortGuides = Psd.GuideData((5, 0));
        // The four 32-bit header fields (16 bytes), a 4-byte position and a direction byte make
        // 21. Dropping 2 leaves the guide cut short.
        Array.Resize(ref shortGuides, shortGuides.Length - 2); // one guide needs 21 bytes
        string path = Write(Psd.Build(2, 1, new[] { Layer() }, Psd.Resource(1032, shortGuides)));
        Assert.Throws<GameLoadException>(() => PsdImage.ReadGuideFile(path));
    }

    static byte[] Fill(int count, byte value) => Enumerable.Repeat(value, count).ToArray();

    string Write(byte[] bytes)
    {
        string path = Path.Combine(tempDir, Guid.NewGuid().ToString("N") + ".psd");
        File.WriteAllBytes(path, bytes);
        return path;
    }
}
