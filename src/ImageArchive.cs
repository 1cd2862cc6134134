/*
 * Stores a list of image entries in one binary file: a version int, an entry count, then for each
 * entry its image size and format, placement fields and an LZ4-compressed pixel block. Save writes
 * the fields in exactly the order Load reads them, so a change to one must be mirrored in the
 * other. GetPath picks the file location from the name and camera mode. TryReadHeader checks only
 * the version of the default-mode file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using K4os.Compression.LZ4;

public sealed class ImageArchive {
    public List<InputState> Entries = new List<InputState>();

    public static readonly int FormatVersion = 1004;

    /// <summary>
    /// Always looks at the default-mode path. The write time is reported whenever the file exists,
    /// even if the version does not match; a missing file yields MinValue and false.
    /// </summary>
    public static bool TryReadHeader(string name, out DateTime lastWriteTime)
    {
        FileInfo fileInfo = new FileInfo(ImageArchive.GetPath(name, default(CameraMode)));
        if (fileInfo.Exists) {
            lastWriteTime = fileInfo.LastWriteTime;
            using (var reader = new BinaryReader(fileInfo.OpenRead())) {
                return reader.ReadInt32() == ImageArchive.FormatVersion;
            }
        } else {
            lastWriteTime = DateTime.MinValue;
            return false;
        }
    }

    public static ImageArchive Load(string name, CameraMode mode)
    {
        // Names with the tutorial_ or training_ prefix are read from the default-mode location,
        // whatever mode is passed.
        if (ImageArchive.IsBuiltInName(name))
        {
            mode = default(CameraMode);
        }
        ImageArchive archive = new ImageArchive();

        ByteReader reader = new ByteReader(File.ReadAllBytes(ImageArchive.GetPath(name, mode)));

        // The first int is the format version; any other value rejects the whole file.
        int num = reader.ReadInt32();
        if (num != ImageArchive.FormatVersion)
            throw new GameException("Invalid magic: " + num);

        int count = reader.ReadInt32();
        for (int index = 0; index < count; ++index)
        {
            InputState state = new InputState();
            archive.Entries.Add(state);

            int width = reader.ReadInt32();
            int height = reader.ReadInt32();

            PixelFormat format = (PixelFormat)reader.ReadInt32();

            state.Cell.X = reader.ReadInt32();
            state.Cell.Y = reader.ReadInt32();

            // Four ints in the order Save writes them: start X, start Y, size X, size Y.
            state.Bounds = Range2.WithSize(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
            state.CollisionCenter.X = reader.ReadSingle();
            state.CollisionCenter.Y = reader.ReadSingle();
            state.DrawingOrigin.X = reader.ReadSingle();
            state.DrawingOrigin.Y = reader.ReadSingle();

            state.AnimationSpeed = reader.ReadInt32();
            int length = reader.ReadInt32();

            byte[] inData = reader.ReadBytes(length);
            // The uncompressed size is not stored in the file; it is rebuilt from the image size,
            // e.g. 16 by 8 pixels at 4 bytes per pixel gives 512 bytes.
            var tempData = new byte[width * height * Utility.GetBytesPerPixel(format)];
            ImageArchive.Decompress(inData, tempData);

            state.Target = new PixelImage(format, width, height, tempData);
        }
        return archive;
    }

    public void Save(string name, CameraMode mode)
    {
        ByteWriter writer = new ByteWriter();
        writer.WriteInt(ImageArchive.FormatVersion);
        writer.WriteInt(this.Entries.Count);
        foreach (InputState state in this.Entries)
        {
            writer.WriteInt(state.Target.GetWidth());
            writer.WriteInt(state.Target.GetHeight());
            writer.WriteInt((int)state.Target.Format);
            writer.WriteInt(state.Cell.X);
            writer.WriteInt(state.Cell.Y);
            writer.WriteInt(state.Bounds.Start.X);
            writer.WriteInt(state.Bounds.Start.Y);
            writer.WriteInt(state.Bounds.Size.X);
            writer.WriteInt(state.Bounds.Size.Y);
            writer.WriteFloat(state.CollisionCenter.X);
            writer.WriteFloat(state.CollisionCenter.Y);
            writer.WriteFloat(state.DrawingOrigin.X);
            writer.WriteFloat(state.DrawingOrigin.Y);
            writer.WriteInt(state.AnimationSpeed);
            byte[] compressed = ImageArchive.Compress(state.Target.Pixels);

            writer.WriteInt(compressed.Length);
            writer.WriteBytes(compressed);
        }

        string path = ImageArchive.GetPath(name, mode);
        // Creates the target folder, such as the test_stage subfolder, before the file is written.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, writer.ToArray());
    }

    private static string GetPath(string name, CameraMode mode)
    {
        // Default mode maps to ExtraContentRoot/name.bin; any other mode adds a test_stage folder,
        // e.g. ExtraContentRoot/test_stage/level1.bin.
        string empty = mode == default(CameraMode) ? string.Empty : "test_stage";
        return Path.Combine(GameConstants.ExtraContentRoot, empty, name + ".bin");
    }

    private static bool IsBuiltInName(string name)
    {
        return name.StartsWith("tutorial_") || name.StartsWith("training_");
    }

    private static unsafe byte[] Compress(byte[] data)
    {
        // Sized to LZ4's worst-case output for this input length, so the encoder always has room.
        byte[] buffer = new byte[LZ4Codec.MaximumOutputSize(data.Length)];
        fixed (byte* source = data)
        {
            fixed (byte* destination = buffer)
            {
                int num = LZ4Codec.Encode(source, data.Length, destination, buffer.Length);
                // A result of 0 or less means nothing was written. Otherwise the buffer is trimmed to
                // the bytes actually produced.
                if (num <= 0)
                    throw new GameException("LZ4 compression failed.");
                Array.Resize<byte>(ref buffer, num);
            }
        }
        // In headless runs each compressed block is decompressed again and compared byte by byte
        // with the input, so a bad encode fails at save time rather than at load.
        if (GameEnvironment.IsHeadless)
        {
            var roundTrip = new byte[data.Length];
            ImageArchive.Decompress(buffer, roundTrip);
            ImageArchive.VerifyEqual(data, roundTrip);
        }
        return buffer;
    }

    private static void Decompress(byte[] source, byte[] destination)
    {
        Lz4Codec.Decompress(source, destination);
    }

    private static void VerifyEqual(byte[] expected, byte[] actual)
    {
        // Any length or byte mismatch throws the same error as a failed encode.
        if (expected.Length != actual.Length)
            throw new GameException("LZ4 compression failed.");
        for (int index = 0; index < expected.Length; ++index)
        {
            if (expected[index] != actual[index])
                throw new GameException("LZ4 compression failed.");
        }
    }
}
