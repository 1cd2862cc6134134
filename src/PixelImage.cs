/*
 * An immutable-size image whose pixel bytes are kept row by row, either one byte per pixel (R) or
 * four in R, G, B, A order. The constructors check that the buffer length matches width times
 * height times bytes per pixel. An image can be saved as PNG, JPEG or TGA (RGBA only), flipped
 * vertically in place, or halved in size through GetPixel, which treats out-of-range coordinates
 * as all-zero pixels.
 */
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
        // For a 3 by 2 RGBA image this is 3 * 2 * 4 = 24 bytes; any other length is rejected.
        int expectedLength = size.X * size.Y * Utility.GetBytesPerPixel(format);
        if (pixels.Length != expectedLength) { throw new GameException(ResourceStrings.DecodeString(604532886)); }
        Format = format;
        Size = size;
        // Stride is the byte length of one row; the rows are packed with no padding.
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
        // Pixels stay pinned only inside this block, so the surface that points at them is freed
        // before it ends.
        fixed (byte* data = Pixels) {
            // The masks select R from the lowest byte through A in the highest, matching the R, G,
            // B, A byte order on a little-endian machine.
            nint surface = SDL2.SDL.SDL_CreateRGBSurfaceFrom((IntPtr)(void*)data, GetWidth(), GetHeight(), 32, Stride, 255u, 65280u, 16711680u, 4278190080u);
            if (SdlImageNative.SavePng(surface, path) != 0) { throw new GameException(ResourceStrings.DecodeString(604532782) + path); }
            SDL2.SDL.SDL_FreeSurface(surface);
        }
    }

    public unsafe void SaveJpeg(string path, int quality)
    {
        if (Format != PixelFormat.RGBA) { throw new GameException(ResourceStrings.DecodeString(604532944)); }
        // Quality must lie in 1 to 100 inclusive.
        if (quality < 1 || quality > 100) { throw new GameException(ResourceStrings.DecodeString(604532755)); }
        fixed (byte* data = Pixels) {
            nint surface = SDL2.SDL.SDL_CreateRGBSurfaceWithFormatFrom((IntPtr)(void*)data, GetWidth(), GetHeight(), 32, Stride, SDL2.SDL.SDL_PIXELFORMAT_ABGR8888);
            // The JPEG path gets a three-byte RGB copy, so alpha is dropped; the wrapping surface
            // is freed once the copy exists.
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
        // Builds the 18-byte TGA header: image type 2 (uncompressed true-color), no ID field or
        // color map, zero origin, then width and height as little-endian 16-bit values, 24 bits
        // per pixel and descriptor 0.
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
        bytes.Add(24);
        // Descriptor 0 carries no alpha bits and, by the TGA format, marks a bottom-left origin,
        // so the first row of Pixels is read as the bottom row.
        bytes.Add(0);
        // Each four-byte pixel is written as B, G, R; alpha is dropped.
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
        // Swaps row r with row height-1-r for the top half; with height 5 rows 0 and 4, then 1 and
        // 3 swap, and row 2 stays put.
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

    /// <summary>
    /// Each output pixel is the truncated mean of a 2 by 2 block; for R values 255, 255, 0, 0 the
    /// result is 127. With an odd width or height the last block reaches past the edge, and
    /// GetPixel supplies zeros there, which pulls those edge pixels and their alpha toward 0.
    /// </summary>
    public PixelImage Downsample()
    {
        int newWidth = TrueHalve(GetWidth());
        int newHeight = TrueHalve(GetHeight());
        byte[] data = new byte[newWidth * newHeight * Utility.GetBytesPerPixel(Format)];
        for (int y = 0; y < newHeight; y++)
        {
            for (int x = 0; x < newWidth; x++)
            {
                PixelColor topLeft = GetPixel(2 * x, 2 * y);
                PixelColor topRight = GetPixel(2 * x + 1, 2 * y);
                PixelColor bottomLeft = GetPixel(2 * x, 2 * y + 1);
                PixelColor bottomRight = GetPixel(2 * x + 1, 2 * y + 1);
                int index = (y * newWidth + x) * Utility.GetBytesPerPixel(Format);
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
    /// Rounds up: + binds tighter than &amp;, so 5 becomes (6 &amp; -2) / 2 = 3, 4 becomes 2 and 1
    /// stays 1.
    /// </summary>
    private static int TrueHalve(int value) => (value + 1 & -2) / 2;

    public PixelColor GetPixel(int x, int y)
    {
        byte r, g, b, a;
        // Coordinates outside the image give a pixel with all four channels 0 and never throw.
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
            // An R image replicates its single byte into all four channels, alpha included.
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
