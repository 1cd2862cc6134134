/*
 * Loads sprite frames from a binary file under the content root and draws one frame as textured
 * quads. The constructor calls LoadFrames at once. LoadFrames checks a leading 16-bit version
 * against FormatVersion, then reads the tile size, the frame count, and for each frame a patch
 * count followed by four 16-bit values per patch. DrawFrame passes a premultiplied white tint to
 * DrawFrameTinted. DrawFrameTinted clamps the frame index, draws Sheet at the position, then
 * pushes one Atlas quad per patch of that frame.
 */
using System;
using System.IO;

/// <summary>
/// AnimatedSprite: frames built from patches of a sprite sheet, loaded from a file
/// </summary>
public sealed class AnimatedSprite {
	public readonly Texture	Sheet;
	public readonly Texture	Atlas;
	public readonly string	fileName;
	/// <summary>
	/// Both non-serialized fields are filled only by LoadFrames.
	/// </summary>
	[NonSerialized] 
	public int				TileSize;
	[NonSerialized] 
	public AnimationFrame[] Frames;

	/// <summary>
	/// The file is read during construction, so a missing file or a version mismatch propagates out
	/// of the constructor.
	/// </summary>
	public AnimatedSprite(Texture sheet, Texture atlas, string fileName) {
		this.Sheet = sheet;
		this.Atlas = atlas;
		this.fileName = fileName;
		LoadFrames();
	}

	public static readonly int FormatVersion = 1;

	public static AnimatedSprite Create(Texture sheet, Texture atlas, string fileName) {
		return new AnimatedSprite(sheet, atlas, fileName);
	}

	public void LoadFrames() {
		ByteReader assetReader = new ByteReader(
			File.ReadAllBytes(Path.Combine(GameConstants.ContentRoot, this.fileName)));
		// The check runs before any field is assigned. If a later call on an existing instance
		// throws here, the earlier TileSize and Frames stay in place.
		if (assetReader.ReadUInt16() != FormatVersion) {
			throw new GameException(ResourceStrings.DecodeString(604557471));
		}

		this.TileSize = assetReader.ReadUInt16();
		ushort frameCount = assetReader.ReadUInt16();
		this.Frames = new AnimationFrame[frameCount];
		for (int frameIndex = 0; frameIndex < frameCount; frameIndex++) {
			ushort patchCount = assetReader.ReadUInt16();
			Frames[frameIndex] = default(AnimationFrame);
			Frames[frameIndex].Patches = new AnimationPatch[patchCount];
			for (int patchIndex = 0; patchIndex < patchCount; patchIndex++) {
				AnimationPatch animationPatch = default(AnimationPatch);
				animationPatch.SrcX = assetReader.ReadUInt16();
				animationPatch.SrcY = assetReader.ReadUInt16();
				animationPatch.DestX = assetReader.ReadUInt16();
				animationPatch.DestY = assetReader.ReadUInt16();
				Frames[frameIndex].Patches[patchIndex] = animationPatch;
			}
		}
	}

	public void DrawFrame(int frame, Vector2 xy, int multiplier) {
		PixelColor newColor;
		Color color = Color.White;
		color = color.WithPremultipliedAlpha();
		newColor = color.Packed();
		DrawFrameTinted(frame, xy, newColor, multiplier);
	}

	public void DrawFrameTinted(int animationFrameIndex, Vector2 position, PixelColor tint, int multiplier) {
		// An out-of-range index is clamped rather than rejected. For example, index 7 with 5
		// frames draws frame 4.
		animationFrameIndex = Utility.Clamp(animationFrameIndex, 0, this.Frames.Length - 1);
		SpriteBatch.DrawTextureAt(Sheet, position);
		foreach (AnimationPatch animationPatch in 
			Frames[animationFrameIndex].Patches) {
			Vector2 v = new Vector2(animationPatch.SrcX, animationPatch.SrcY);
			// Patch offsets scale with multiplier. For example, position.X 100, DestX 4,
			// multiplier 3 and TileSize 16 give left 112 and right 160.
			Vector2 vector = position + new Vector2(animationPatch.DestX, animationPatch.DestY) * multiplier;
			Vector2 textureSize = new Vector2(this.TileSize, this.TileSize);
			Vector2 scaledSize = textureSize * multiplier;
			float left = vector.X;
			float right = vector.X + scaledSize.X;
			float top = vector.Y;
			float bottom = vector.Y + scaledSize.Y;
			Vector3 normal = new Vector3(0f, 0f, -1f);
			Vector2 spriteSheetSize = this.Atlas.Size;
			Bounds2 bounds2;
			if (multiplier == 1) {
				bounds2 = Bounds2.WithSize(v.X / spriteSheetSize.X,
					v.Y / spriteSheetSize.Y, 
					textureSize.X / spriteSheetSize.X,
					textureSize.Y / spriteSheetSize.Y);
			} else {
				// When scaled, UVs are inset by half a texel and shrunk by one, so sampling stays
				// on the tile's texel centres. For example, SrcX 32 with atlas width 256 spans
				// 32.5/256 to 47.5/256.
				bounds2 = Bounds2.WithSize((v.X + 0.5f) / spriteSheetSize.X, 
					(v.Y + 0.5f) / spriteSheetSize.Y,
					(textureSize.X - 1f) / spriteSheetSize.X, 
					(textureSize.Y - 1f) / spriteSheetSize.Y);
			}
			// Vertices run bottom-left, bottom-right, top-right, top-left, and the bottom edge
			// takes the Max V coordinate.
			SpriteBatch.PushQuad(this.Atlas, 
				new MeshVertex (
					new Vector3 (left, bottom, 0f),
					normal, 
					new Vector2(bounds2.Min.X, bounds2.Max.Y),
					Vector2.Zero,
					tint), 
				new MeshVertex (
					new Vector3 (right, bottom, 0f), 
					normal,
					new Vector2(bounds2.Max.X, bounds2.Max.Y), 
					Vector2.Zero, 
					tint),
				new MeshVertex (
					new Vector3 (right, top, 0f), 
					normal, 
					new Vector2(bounds2.Max.X, bounds2.Min.Y), 
					Vector2.Zero, 
					tint),
				new MeshVertex (
					new Vector3 (left, top, 0f), 
					normal, 
					new Vector2(bounds2.Min.X, bounds2.Min.Y),
					Vector2.Zero,
					tint));
		}
	}
}
