using System;
using System.Collections.Generic;

public sealed class PixelImage
{
    public readonly PixelFormat Format;
    public readonly Index2 Size;
    public readonly int Stride;
    public readonly byte[] Pixels;

    public PixelImage(PixelFormat format, Index2 size, byte[] pixels)
    {
        if (size.X <= 0 || size.Y <= 0) { throw new GameException(ResourceStrings.DecodeString(604532925)); }
        int expectedLength = size.X * size.Y * Utility.GetBytesPerPixel(format);
        if (pixels.Length != expectedLength) { throw new GameException(ResourceStrings.DecodeString(604532886)); }
        Format = format;
        Size = size;
        // Rows are tightly packed, with no padding beyond width times bytes per pixel.
        Stride = Size.X * Utility.GetBytesPerPixel(Format);
        Pixels = pixels;
    }

    public PixelImage(PixelFormat format, int width, int height, byte[] pixels)
        : this(format, new Index2(width, height), pixels) { }

    public int GetWidth() => Size.X;

    public int GetHeight() => Size.Y;

    public unsafe void SavePng(string path)
    {
        if (Format != PixelFormat.RGBA) { throw new GameException(ResourceStrings.DecodeString(604532944)); }
        fixed (byte* data = Pixels) {
            // Channel masks put R in the lowest byte, so on a little-endian host the in-memory
            // order is R, G, B, A, matching Pixels.
            nint surface = SDL2.SDL.SDL_CreateRGBSurfaceFrom((IntPtr)(void*)data, GetWidth(), GetHeight(), 32, Stride, 255u, 65280u, 16711680u, 4278190080u);
            if (SdlImageNative.SavePng(surface, path) != 0) { throw new GameException(ResourceStrings.DecodeString(604532782) + path); }
            SDL2.SDL.SDL_FreeSurface(surface);
        }
    }

    public unsafe void SaveJpeg(string path, int quality)
    {
        if (Format != PixelFormat.RGBA) { throw new GameException(ResourceStrings.DecodeString(604532944)); }
        if (quality < 1 || quality > 100) { throw new GameException(ResourceStrings.DecodeString(604532755)); }
        fixed (byte* data = Pixels) {
            nint surface = SDL2.SDL.SDL_CreateRGBSurfaceWithFormatFrom((IntPtr)(void*)data, GetWidth(), GetHeight(), 32, Stride, SDL2.SDL.SDL_PIXELFORMAT_ABGR8888);
            // JPEG has no alpha, so the surface is converted to 24-bit RGB first. The source
            // surface is freed only after the conversion succeeds.
            nint converted = SDL2.SDL.SDL_ConvertSurfaceFormat(surface, SDL2.SDL.SDL_PIXELFORMAT_RGB24, 0);
            if (converted == IntPtr.Zero) { throw new Exception(ResourceStrings.DecodeString(604532833)); }
            SDL2.SDL.SDL_FreeSurface(surface);
            surface = converted;
            if (SdlImageNative.SaveJpg(surface, path, quality) != 0) { throw new GameException(ResourceStrings.DecodeString(604533176) + path); }
            SDL2.SDL.SDL_FreeSurface(surface);
        }
    }

    public void SaveTga(string path)
    {
        if (Format != PixelFormat.RGBA) { throw new GameException(ResourceStrings.DecodeString(604532944)); }
        var bytes = new List<byte>();
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(2);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add(0);
        bytes.Add((byte)((GetWidth() & 0xff)));
        bytes.Add((byte)((GetWidth() & 0xff00) / 256));
        bytes.Add((byte)((GetHeight() & 0xff)));
        bytes.Add((byte)((GetHeight() & 0xff00) / 256));
        // 24 bits per pixel with no alpha, so the loop below drops every fourth byte and writes B,
        // G, R as TGA expects.
        bytes.Add(24);
        // Descriptor 0 leaves the origin bit clear, so TGA readers place the first stored row at
        // the bottom.
        bytes.Add(0);
        for (int i = 0; i < Pixels.Length; i += 4)
        {
            bytes.Add(Pixels[i + 2]);
            bytes.Add(Pixels[i + 1]);
            bytes.Add(Pixels[i]);
        }
        System.IO.File.WriteAllBytes(path, bytes.ToArray());
    }

    public void FlipVertical()
    {
        byte[] rowBuffer = new byte[Stride];
        // Rows 0 and height-1 swap inward, so height 5 swaps 0/4 and 1/3 and leaves row 2 in
        // place.
        for (int row = 0; row < GetHeight() / 2; row++)
        {
            int mirrorRow = GetHeight() - 1 - row;
            int rowStart = row * Stride;
            int mirrorStart = mirrorRow * Stride;
            Array.Copy(Pixels, rowStart, rowBuffer, 0, Stride);
            Array.Copy(Pixels, mirrorStart, Pixels, rowStart, Stride);
            Array.Copy(rowBuffer, 0, Pixels, mirrorStart, Stride);
        }
    }

    public PixelImage Downsample()
    {
        int newWidth = TrueHalve(GetWidth());
        int newHeight = TrueHalve(GetHeight());
        byte[] data = new byte[newWidth * newHeight * Utility.GetBytesPerPixel(Format)];
        for (int y = 0; y < newHeight; y++)
        {
            for (int x = 0; x < newWidth; x++)
            {
                // For odd sizes the last column or row pairs with a coordinate one past the edge,
                // which GetPixel returns as all zero, so it counts as 0 in the average.
                PixelColor topLeft = GetPixel(2 * x, 2 * y);
                PixelColor topRight = GetPixel(2 * x + 1, 2 * y);
                PixelColor bottomLeft = GetPixel(2 * x, 2 * y + 1);
                PixelColor bottomRight = GetPixel(2 * x + 1, 2 * y + 1);
                int index = (y * newWidth + x) * Utility.GetBytesPerPixel(Format);
                // Integer division truncates, e.g. 255 + 255 + 255 + 0 = 765 / 4 = 191. In R
                // format only this byte exists per pixel.
                data[index] = (byte)((topLeft.R + topRight.R + bottomLeft.R + bottomRight.R) / 4);
                if (Format == PixelFormat.RGBA)
                {
                    data[index + 1] = (byte)((topLeft.G + topRight.G + bottomLeft.G + bottomRight.G) / 4);
                    data[index + 2] = (byte)((topLeft.B + topRight.B + bottomLeft.B + bottomRight.B) / 4);
                    data[index + 3] = (byte)((topLeft.A + topRight.A + bottomLeft.A + bottomRight.A) / 4);
                }
            }
        }
        return new PixelImage(Format, newWidth, newHeight, data);
    }

    /// <summary>
    /// Rounds up: ((value + 1) &amp; -2) / 2 is ceil(value / 2), so 5 gives 6 / 2 = 3, 4 gives 4 /
    /// 2 = 2, and 1 gives 1.
    /// </summary>
    private static int TrueHalve(int value) => (value + 1 & -2) / 2;

    public PixelColor GetPixel(int x, int y)
    {
        byte r, g, b, a;
        // Out-of-range reads return transparent black instead of throwing, which Downsample
        // depends on at odd edges.
        if (x < 0 || x >= GetWidth() || y < 0 || y >= GetHeight())
        {
            r = 0;
            g = 0;
            b = 0;
            a = 0;
        }
        else if (Format == PixelFormat.RGBA)
        {
            int offset = (y * GetWidth() + x) * Utility.GetBytesPerPixel(Format);
            r = Pixels[offset];
            g = Pixels[offset + 1];
            b = Pixels[offset + 2];
            a = Pixels[offset + 3];
        }
        else if (Format == PixelFormat.R)
        {
            int offset = y * GetWidth() + x;
            r = Pixels[offset];
            g = r;
            b = r;
            a = r;
        }
        else
        {
            throw new GameException(ResourceStrings.DecodeString(604533149));
        }

        return new PixelColor(r, g, b, a);
    }
}

public class LocalizedString
{
    public Dictionary<Language, string> Translations = new Dictionary<Language, string>();

    public LocalizedString() { }

    public static readonly LocalizedString Empty = new EmptyLocalizedString();

    /// <summary>
    /// Throws KeyNotFoundException when the current language has no entry. EmptyLocalizedString
    /// overrides this to skip the lookup.
    /// </summary>
    public virtual string GetCurrentText() => Translations[Localization.CurrentLanguage];

    public virtual string GetEnglishText() => Translations[Language.English];

    public override string ToString() => GetCurrentText();

    public string GetUpperText() => Utility.Uppercase(GetCurrentText());

    public string GetTitleText() => Utility.TitleCase(GetCurrentText());

    public string GetFormattedText() => StringCaseExtensions.ToUpperCulture(GetCurrentText());

    public string GetWrappedText() => StringCaseExtensions.ToLowerCulture(GetCurrentText());

    public static implicit operator string(LocalizedString text) => text.GetCurrentText();
}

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

public sealed class PackedTextureData
{
    public Compression Header;
    public byte[] PrimaryBytes;
    public byte[] SecondaryBytes;
    public byte[] TertiaryBytes;
    public byte[] QuaternaryBytes;

    public PackedTextureData() { }
}

public sealed class FontBounds
{
    public readonly FontBounds Fallback;
    public readonly float LineSpacing;
    public readonly Dictionary<KerningPair, float> KerningPairs;
    public readonly Vector2 Origin;
    public readonly Vector2 Extent;
    public Vector2 CharSize => Extent;

    public FontBounds(GlyphAtlas atlas, float lineSpacing)
        : this(atlas, atlas, atlas, lineSpacing, (FontBounds)null) { }

    public readonly Dictionary<FontStyle, GlyphAtlas> Sources = new Dictionary<FontStyle, GlyphAtlas>();
    public Dictionary<FontStyle, GlyphAtlas> Atlases => Sources;

    public FontBounds(GlyphAtlas regular, GlyphAtlas bold, GlyphAtlas italic, float lineSpacing, FontBounds fallback = null, Dictionary<KerningPair, float> kerningPairs = null)
    {
        Sources[FontStyle.Regular] = regular;
        Sources[FontStyle.Bold] = bold;
        Sources[FontStyle.Italic] = italic;
        Fallback = fallback;
        LineSpacing = lineSpacing;
        KerningPairs = kerningPairs;
        Origin.X = float.MinValue;
        Origin.Y = float.MinValue;
        float maxRight = float.MinValue;
        float maxBottom = float.MinValue;
        // Only printable ASCII (space through tilde) of the regular atlas is measured. Origin is
        // how far any glyph reaches left or up of the pen, so a glyph with OffsetX -2 gives
        // Origin.X 2, and a right edge of 10 then gives Extent.X 12.
        for (char ch = ' '; ch < '\u007f'; ch++)
        {
            FontGlyphInfo glyph = regular.GetGlyph(ch);
            Origin.X = Math.Max(Origin.X, -glyph.OffsetX);
            Origin.Y = Math.Max(Origin.Y, -glyph.OffsetY);
            maxRight = Math.Max(maxRight, glyph.OffsetX + glyph.Width);
            maxBottom = Math.Max(maxBottom, glyph.OffsetY + glyph.Height);
        }
        Extent = Origin + new Vector2(maxRight, maxBottom);
    }

    public static List<ItemEntry> GetEntries() => GameLogic.Instance.ItemEntries;
}

public sealed class PuzzleDefinition
{
    public PuzzleID Id;
    public string Name = string.Empty;
    public string Description = string.Empty;
    public string Hint = string.Empty;
    public PuzzlePartID[] Parts = new PuzzlePartID[0];
    public bool IsEnabled = true;
    public bool IsHidden;
    public bool IsRequired;
    public Maybe<PuzzleSignal> Signal = MaybeHelper.None;
    public PuzzleSignal[] Signals = new PuzzleSignal[]
    {
        new PuzzleSignal()
    };

    public PuzzleDefinition() { }
}

public sealed class EmptyLocalizedString : LocalizedString
{
    public EmptyLocalizedString() { }

    public override string GetCurrentText() => string.Empty;

    public override string GetEnglishText() => string.Empty;
}

public sealed class NodeGroups
{
    public NavNode[] Themes;
    public NavNode[][] NodeLayers;

    public NodeGroups() { }
}

public sealed class AnimatedEffect
{
    public float Duration;
    public Func<float, Matrix4> Transform;
    public Action<float> OnUpdate;
    public Maybe<Sound> Sound;

    public AnimatedEffect() { }
}

public static class DirectionExtensions
{
    public static DeploymentSide Flip(this DeploymentSide side)
    {
        // Any side other than Left maps to Left.
        if (side != DeploymentSide.Left)
        {
            return DeploymentSide.Left;
        }
        return DeploymentSide.Right;
    }

    /// <summary>
    /// Left steps one hex toward negative X, and every other side steps toward positive X.
    /// </summary>
    public static Hex ToOffset(this DeploymentSide side)
    {
        if (side != DeploymentSide.Left)
        {
            return new Hex(1, 0);
        }
        return new Hex(-1, 0);
    }
}

public sealed class UnitCounts : Cloneable<UnitCounts>
{
    public int Amount;
    public Dictionary<UnitType, int> Counts = new Dictionary<UnitType, int>();

    public int Credits => Amount;
    public int Supply => Amount;
    public Dictionary<UnitType, int> DeployedCounts => Counts;

    public UnitCounts() { }

    public UnitCounts Clone()
    {
        UnitCounts copy = new UnitCounts();
        copy.Amount = Amount;
        // New dictionary, so edits to the copy's counts don't reach the original.
        copy.Counts = new Dictionary<UnitType, int>(Counts);
        return copy;
    }
}

public static class Lz4Codec
{
    public static int Decompress(byte[] source, byte[] destination)
    {
        int sourcePos = 0;
        int destPos = 0;
        while (true)
        {
            byte token = source[sourcePos++];
            // High nibble is the literal count and low nibble the match length minus 4. A nibble
            // of 15 means extra length bytes follow.
            int literalLength = token >> 4 & 15;
            if (literalLength == 15)
            {
                literalLength += ReadLength(source, ref sourcePos);
            }
            Array.Copy(source, sourcePos, destination, destPos, literalLength);
            sourcePos += literalLength;
            destPos += literalLength;
            // The last sequence holds only literals, so reaching the end of the source right after
            // them is the only normal exit. Destination must hold the whole output, or Array.Copy
            // throws.
            if (sourcePos == source.Length)
            {
                break;
            }
            int offset = ReadOffset(source, ref sourcePos);
            int matchStart = destPos - offset;
            int matchLength = token & 15;
            if (matchLength == 15)
            {
                matchLength += ReadLength(source, ref sourcePos);
            }
            matchLength += 4;
            if (!(offset < matchLength))
            {
                Array.Copy(destination, matchStart, destination, destPos, matchLength);
            }
            else
            {
                // When the offset is shorter than the match, the match reads bytes it has just
                // written, so the copy must run forward one byte at a time. Offset 1 with length 6
                // repeats one byte six times, which a block copy would not do.
                CopyOverlapping(destination, matchStart, destPos, matchLength);
            }
            destPos += matchLength;
        }
        return destPos;
    }

    private static int ReadLength(byte[] data, ref int position)
    {
        int total = 0;
        byte value;
        do
        {
            // Each byte adds to the length and a byte of 255 means another follows, so 15 + 255 +
            // 10 gives 280.
            value = data[position++];
            total += value;
        }
        while (value >= 255);
        return total;
    }

    private static int ReadOffset(byte[] data, ref int position)
    {
        byte low = data[position++];
        // Offset is two bytes, low byte first.
        return data[position++] << 8 | low;
    }

    private static void CopyOverlapping(byte[] buffer, int from, int to, int count)
    {
        for (int i = 0; i < count; i++)
        {
            buffer[to + i] = buffer[from + i];
        }
    }
}

public sealed class ScrollPanel
{
    public float Scroll;
    private CachedCanvas canvas = new CachedCanvas();
    private float contentLength;
    private float topMargin;
    private bool dragging;
    private Vector2 dragStartCursor;
    private float dragStartScroll;
    public Maybe<float> SnapTimer;
    public float SnapStart;
    public bool IsInstant;

    public ScrollPanel() { }

    private static readonly float SnapDuration = 0.25f;

    public float GetContentLength() => contentLength;

    private void SetContentLength(float length)
    {
        contentLength = length;
    }

    public float GetMaxScroll() => Math.Max(GetContentLength() - canvas.GetHeight(), 0f);

    public Vector2 GetContentOffset() => new Vector2(0f, canvas.GetHeight() + Scroll);

    public void UpdateContentLength(float length)
    {
        SetContentLength(length);
        ClampScroll();
    }

    public void BeginSnap(bool instant)
    {
        SnapTimer = 0f;
        SnapStart = Scroll;
        IsInstant = instant;
    }

    private void ClampScroll()
    {
        Scroll = Utility.Clamp(Scroll, 0f, GetMaxScroll());
        // Scroll is kept to whole units after clamping.
        Scroll = (float)Math.Round((double)Scroll);
    }

    public DrawScope Draw(float deltaTime, Vector2 position, Index2 size, float margin, float lengthAdjust, float barOffsetX, Texture barTexture, Texture barHoverTexture)
    {
        return Draw(deltaTime, position, size, margin, lengthAdjust, barOffsetX, barTexture, barHoverTexture, GameAccessors.GetSpriteSheets().EmptyTexture, GameAccessors.GetSpriteSheets().EmptyTexture);
    }

    /// <summary>
    /// Content drawn before the returned scope is disposed goes onto the cached canvas, with
    /// coordinates relative to position. Disposing it restores the previous target and draws the
    /// canvas.
    /// </summary>
    public DrawScope Draw(float deltaTime, Vector2 position, Index2 size, float margin, float lengthAdjust, float barOffsetX, Texture barTexture, Texture barHoverTexture, Texture handleTexture, Texture handleHoverTexture)
    {
        canvas.Resize(size);
        topMargin = margin;
        Bounds2 viewBounds = Bounds2.WithSize(position, size.ToVector2());
        if (InputHelper.GetScrollTicks() != 0 && viewBounds.Contains(InputHelper.GetCursorPosition()) && !dragging)
        {
            // One wheel tick moves 60 units, and a positive tick scrolls toward the top. It is
            // ignored while dragging or when the cursor is outside the panel.
            Scroll += (float)InputHelper.GetScrollTicks() * -60f;
        }
        float trackLength = (float)canvas.GetHeight() - topMargin;
        // The handle covers the visible fraction of the track. With canvas 400, margin 0 and
        // content 1600 it is 400 * 400 / 1600 - 8 = 92 plus lengthAdjust. Content shorter than the
        // canvas fills the whole track.
        float handleLength = trackLength * (float)canvas.GetHeight() / Math.Max(GetContentLength(), (float)canvas.GetHeight()) - 8f + lengthAdjust;
        float barLength = Math.Max(handleLength, handleTexture.GetHeight());
        Vector2 barPosition = position + new Vector2(canvas.GetWidth() + barOffsetX, Utility.Remap(Scroll, 0f, GetMaxScroll() + 1f, trackLength - barLength + lengthAdjust, 8f) + topMargin);
        var barSize = new Vector2((float)barTexture.GetWidth(), barLength + 28f);
        Bounds2 barBounds = Bounds2.WithSize(barPosition.Floored(), barSize.Rounded());
        bool hovered = barBounds.Contains(InputHelper.GetCursorPosition());
        if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
        {
            dragging = true;
            dragStartCursor = InputHelper.GetCursorPosition();
            dragStartScroll = Scroll;
        }
        SpriteBatch.DrawTextureInBounds(hovered ? barHoverTexture : barTexture, Color.White, barBounds);
        Texture handle = hovered ? handleHoverTexture : handleTexture;
        SpriteBatch.DrawTextureAt(handle, barBounds.Min + new Vector2(0f, barBounds.Height / 2f - (float)handle.GetHeight() / 2f));
        if (dragging)
        {
            if (InputHelper.IsMouseButtonDown(MouseButton.Left))
            {
                // Measured from the press point and starting scroll, not accumulated per frame, so
                // the bar stays under the cursor.
                Scroll = dragStartScroll - (InputHelper.GetCursorPosition().Y - dragStartCursor.Y) * GetContentLength() / (trackLength + handleLength - barLength);
            }
            else
            {
                dragging = false;
            }
        }
        // Wheel and drag can both overshoot, so the range is enforced once after both.
        ClampScroll();
        bool containsCursor = Bounds2.WithSize(position, size.ToVector2()).Contains(InputHelper.GetCursorPosition());
        RenderState state = InputHelper.PushContext();
        state.Transform = Matrix4.Translation(-position);
        state.InheritPartialFlags(containsCursor);
        var savedState = SpriteBatch.SaveState();
        SpriteBatch.SetTarget(canvas.RenderWithClear(Color.Transparent));
        return new DrawScope()
        {
            Owner = this,
            Target = savedState,
            Pass = state,
            Origin = position,
            Delta = deltaTime
        };
    }

    /// <summary>
    /// Target is restored before the canvas is drawn, so the canvas lands on the previous target
    /// and not on itself.
    /// </summary>
    private void EndDraw(DrawScope scope)
    {
        ((IDisposable)scope.Target).Dispose();
        ((IDisposable)scope.Pass).Dispose();
        SpriteBatch.DrawTextureAt(canvas.TakeTarget(true).Texture, scope.Origin);
        // Snapping always moves toward GetMaxScroll(), the bottom of the content. IsInstant
        // finishes it in a single call, and the new Scroll shows in the next Draw.
        if (SnapTimer.HasValue())
        {
            SnapTimer = (Maybe<float>)(SnapTimer.GetValue() + scope.Delta);
            float progress = IsInstant ? 1f : Utility.Clamp01(SnapTimer.GetValue() / SnapDuration);
            Scroll = Utility.Lerp(SnapStart, GetMaxScroll(), Utility.EaseInOut(progress));
            if (progress >= 1f)
            {
                SnapTimer = MaybeHelper.None;
            }
        }
    }

    public sealed class DrawScope : IDisposable
    {
        public ScrollPanel Owner;
        public global::DrawScope Target;
        public RenderState Pass;
        public Vector2 Origin;
        public float Delta;

        public DrawScope() { }

        void IDisposable.Dispose()
        {
            Owner.EndDraw(this);
        }
    }
}

public sealed class AnimationBinding
{
    public UnitAnimationSet Animations;
    public Maybe<UnitAnimationSet> Override;
    public Vector2 Offset;

    public AnimationBinding() { }

    public AnimationBinding(UnitAnimationSet animations, Maybe<UnitAnimationSet> overrideSet, Vector2 offset)
    {
        Animations = animations;
        Override = overrideSet;
        Offset = offset;
    }

    private string Describe()
    {
            return string.Format(ResourceStrings.DecodeString(604594139),
                Animations,
                Override,
                Offset);
    }

    public override string ToString() => Describe();
}
