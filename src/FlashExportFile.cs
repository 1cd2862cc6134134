/*
 * Loads a binary animation export and draws its frames as transformed textured quads. The
 * constructor reads the whole file at once through LoadModel, which fills Dimensions and Frames.
 * Textures are looked up by the ushort index each bitmap stores, so every index in the file needs
 * an entry in Textures before drawing. DrawFrame renders one stored frame, while DrawInterpolated
 * blends bitmap transforms between two neighbouring frames for fractional frame positions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public sealed class FlashExportFile {
    public readonly string FilePath;
    public readonly Dictionary<ushort, Texture> Textures; // Maps indices to textures.

    public FlashExportFile(string filename, Dictionary<ushort, Texture> textures) {
        FilePath = filename;
        Textures = textures;
        LoadModel();
    }

    public static readonly int FormatVersion = 1;

    /// <summary>
    /// Each texture's file name without extension must be a decimal number, so 12.png becomes key
    /// 12. ushort.Parse throws on anything else, and a repeated number keeps the last texture.
    /// </summary>
    public static FlashExportFile FromTextures(string filename, Texture[] textures) {
        var idx2Texture = new Dictionary<ushort, Texture>();

        foreach (var tex in textures) {
            var ushortStr = Path.GetFileNameWithoutExtension(tex.DiskFilename.GetValue());
            var ushortVal = ushort.Parse(ushortStr);
            idx2Texture[ushortVal] = tex;
        }

        return new FlashExportFile(filename, idx2Texture);
    }

    /// <summary>
    /// Filled from the file by LoadModel, not by serialization.
    /// </summary>
    [NonSerialized]
    public Index2 Dimensions;
    [NonSerialized]
    public FlashExportFrame[] Frames;
    
    public void LoadModel() {
        // The path is relative to the content root. The layout read below is: ushort version,
        // ushort width, ushort height and ushort frame count; then, per frame, a ushort bitmap
        // count; then, per bitmap, a ushort texture index, four color bytes and six floats.
        var reader = new ByteReader(File.ReadAllBytes(Path.Combine(GameConstants.ContentRoot, FilePath)));

        var versionNumber = reader.ReadUInt16();
        if (versionNumber != FormatVersion) {
            throw new GameException("The flash export file has an unknown version number");
        }

        var origWidth = reader.ReadUInt16();
        var origHeight = reader.ReadUInt16();
        Dimensions = new Index2(origWidth, origHeight);

        var numFrames = reader.ReadUInt16();
        Frames = new FlashExportFrame[numFrames];
        for (int i = 0; i < numFrames; i++) {
            var numBitmaps = reader.ReadUInt16();
            Frames[i] = new FlashExportFrame();
            Frames[i].Bitmaps = new FlashExportBitmap[numBitmaps];
            for (int k = 0; k < numBitmaps; k++) {
                var bitmap = new FlashExportBitmap();
                bitmap.TextureIndex = reader.ReadUInt16();
                // Arguments are evaluated left to right, so the four bytes are consumed in
                // argument order, each scaled from 0–255 to 0–1.
                bitmap.Color = new Color(reader.ReadByte() / 255f, reader.ReadByte() / 255f, reader.ReadByte() / 255f, reader.ReadByte() / 255f);
                // The six floats fill the x, y and translation columns of the first two rows,
                // giving a 2D affine transform; the third and fourth rows stay identity.
                bitmap.Transform = new Matrix4(
                    reader.ReadSingle(), reader.ReadSingle(), 0, reader.ReadSingle(),
                    reader.ReadSingle(), reader.ReadSingle(), 0, reader.ReadSingle(),
                    0, 0, 1, 0,
                    0, 0, 0, 1);
                Frames[i].Bitmaps[k] = bitmap;
            }
        }
    }

    public void DrawFrame(int frameIndex, Color color, Vector2 position, float scale, Bounds2 clip) {
        // An out-of-range frame index draws nothing instead of throwing.
        if (frameIndex < 0 || frameIndex >= Frames.Length) {
            return;
        }

        using (SpriteBatch.SaveState()) {
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().DefaultShader);
            SpriteBatch.SetClipBounds(clip);
            SpriteBatch.DisableEvenCoordinateRounding();

            foreach (var bitmap in Frames[frameIndex].Bitmaps) {
                var texture = Textures[bitmap.TextureIndex];
                // Read right to left: the unit quad is scaled to texture size with y flipped and
                // shifted back up by the texture height, placed by the bitmap transform, flipped
                // within the export height Dimensions.Y, then scaled and moved to position.
                Matrix4 transform =
                    Matrix4.Translation(position) *
                    Matrix4.UniformScale(scale) *
                    Matrix4.Translation(new Vector2(0f, Dimensions.Y)) *
                    Matrix4.Scale(new Vector3(1f, -1f, 1f)) *
                    bitmap.Transform *
                    Matrix4.Translation(new Vector2(0f, texture.GetHeight())) *
                    Matrix4.Scale(new Vector3(texture.GetWidth(), -texture.GetHeight(), 0f));
                SpriteBatch.DrawTextureTransformed(texture, bitmap.Color * color, transform);
            }
        }
    }

    public void DrawInterpolated(float frameIndex, Color color, Vector2 position, float scale, Bounds2 clip) {
        // Clamping makes out-of-range positions draw the first or last frame. For example, 2.25
        // gives floor 2, ceiling 3 and amount 0.25, while a whole number such as 3 uses the same
        // frame on both sides with amount 0.
        frameIndex = Utility.Clamp(frameIndex, 0, Frames.Length - 1);
        var floorIndex = (int)System.Math.Floor(frameIndex);
        var ceilingIndex = (int)System.Math.Ceiling(frameIndex);
        var amount = frameIndex - (float)System.Math.Floor(frameIndex);

        using (SpriteBatch.SaveState()) {
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().DefaultShader);
            SpriteBatch.SetClipBounds(clip);
            SpriteBatch.DisableEvenCoordinateRounding();

            // Holds the ceiling-frame bitmaps not yet claimed; removing a bitmap once it is paired
            // keeps it from being matched twice.
            var set = new HashSet<FlashExportBitmap>(Frames[ceilingIndex].Bitmaps);
            var pairs = new List<Tuple<FlashExportBitmap, FlashExportBitmap>>();
            foreach (FlashExportBitmap bitmap1 in Frames[floorIndex].Bitmaps) {
                // Candidates must share the texture index and are ordered by how close their
                // transforms carry the same probe point (1000, 1000, 1000), so the nearest
                // placement comes first.
                var matchingBitmaps = from bitmap2 in set where bitmap2.TextureIndex == bitmap1.TextureIndex orderby Vector3.Distance(bitmap2.Transform.TransformPoint(new Vector3(1000f, 1000f, 1000f)), bitmap1.Transform.TransformPoint(new Vector3(1000f, 1000f, 1000f))) select bitmap2;
                var matchingBitmap = Utility.Just(matchingBitmaps);

                if (matchingBitmap.HasValue()) {
                    pairs.Add(Tuple.Create(bitmap1, matchingBitmap.GetValue()));
                    set.Remove(matchingBitmap.GetValue());
                }
                else {
                    // With no partner, the bitmap is paired with itself and so drawn without
                    // motion.
                    pairs.Add(Tuple.Create(bitmap1, bitmap1));
                }
            }
            // Ceiling-frame bitmaps that nothing claimed are drawn too, also static.
            foreach (FlashExportBitmap bitmap in set) {
                pairs.Add(Tuple.Create(bitmap, bitmap));
            }
            foreach (Tuple<FlashExportBitmap, FlashExportBitmap> pair in pairs) {
                var texture = Textures[pair.Item1.TextureIndex];
                Matrix4 m1 = pair.Item1.Transform;
                Matrix4 m2 = pair.Item2.Transform;
                // Each of the sixteen matrix entries is blended separately by amount.
                var interpM = new Matrix4(
                    Utility.Lerp(m1.M11, m2.M11, amount), Utility.Lerp(m1.M12, m2.M12, amount), Utility.Lerp(m1.M13, m2.M13, amount), Utility.Lerp(m1.M14, m2.M14, amount),
                    Utility.Lerp(m1.M21, m2.M21, amount), Utility.Lerp(m1.M22, m2.M22, amount), Utility.Lerp(m1.M23, m2.M23, amount), Utility.Lerp(m1.M24, m2.M24, amount),
                    Utility.Lerp(m1.M31, m2.M31, amount), Utility.Lerp(m1.M32, m2.M32, amount), Utility.Lerp(m1.M33, m2.M33, amount), Utility.Lerp(m1.M34, m2.M34, amount),
                    Utility.Lerp(m1.M41, m2.M41, amount), Utility.Lerp(m1.M42, m2.M42, amount), Utility.Lerp(m1.M43, m2.M43, amount), Utility.Lerp(m1.M44, m2.M44, amount)
                );
                Matrix4 transform =
                    Matrix4.Translation(position) *
                    Matrix4.UniformScale(scale) *
                    Matrix4.Translation(new Vector2(0f, Dimensions.Y)) *
                    Matrix4.Scale(new Vector3(1f, -1f, 1f)) *
                    interpM *
                    Matrix4.Translation(new Vector2(0f, texture.GetHeight())) *
                    Matrix4.Scale(new Vector3(texture.GetWidth(), -texture.GetHeight(), 0f));
                // Color and texture come from the floor-frame side only, so colors are not
                // blended.
                SpriteBatch.DrawTextureTransformed(texture, pair.Item1.Color * color, transform);
            }
        }
    }
}
