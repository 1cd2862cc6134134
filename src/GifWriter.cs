/*
 * Writes an animated GIF frame by frame from 4-byte-per-pixel images, using one fixed 256-colour
 * palette. The first instance loads the palette and a 128×128×128 colour lookup table into static
 * fields shared by all instances. Each WriteFrame call strips the image to RGB, marks which pixels
 * changed since the previous frame, and maps the changed ones to palette indices with error
 * diffusion. It then writes a graphic control block, an image descriptor and the LZW-compressed
 * indices, and the first frame also writes the screen descriptor, the palette and an optional loop
 * block. Finish writes the trailer and closes the file; Abort does the same and then deletes it.
 */
using System;
using System.IO;

public sealed class GifWriter
{
	public GifWriter(string path)
	{
		if (!GifWriter.paletteLoaded)
		{
			GifWriter.LoadPalette();
		}
		// OpenOrCreate with FileShare.None holds the file exclusively until Finish closes it.
		this.Output = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
		this.WriteString(ResourceStrings.DecodeString(604547551));
	}

	private static void LoadPalette()
	{
		BinaryReader binaryReader = new BinaryReader(File.OpenRead(Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604547538))));
		try
		{
			// 768 bytes are 256 RGB entries; 2097152 bytes give one entry per colour at 7 bits per
			// channel, 128 cubed.
			GifWriter.palette = binaryReader.ReadBytes(768);
			GifWriter.colorLookup = binaryReader.ReadBytes(2097152);
			GifWriter.paletteLoaded = true;
		}
		finally
		{
			if (binaryReader != null)
			{
				((IDisposable)binaryReader).Dispose();
			}
		}
	}

	public void SetDelay(int milliseconds)
	{
		// Converts milliseconds to GIF hundredths of a second: 40 ms gives 4, and 85 ms gives 8.5,
		// which Math.Round's default round-to-even makes 8.
		this.Delay = (int)Math.Round((double)(milliseconds / 10f));
	}

	public void WriteFrame(PixelImage image)
	{
		// Width and Height come from the first frame only and are reused for every later frame.
		if (!this.headerWritten)
		{
			this.Width = image.GetWidth();
			this.Height = image.GetHeight();
			this.headerWritten = true;
		}
		this.Source = image.Pixels;
		this.ExtractRgb();
		this.Quantize();
		// Quantize runs before this block because it sets PaletteSizeBits, which the screen
		// descriptor uses.
		if (this.IsFirstFrame)
		{
			this.WriteLogicalScreenDescriptor();
			this.WritePalette();
			if (this.LoopCount >= 0)
			{
				this.WriteNetscapeExtension();
			}
		}
		this.WriteGraphicControlExtension();
		this.WriteImageDescriptor();
		this.WritePixels();
		this.IsFirstFrame = false;
	}

	public void Finish()
	{
		// Per GIF, 59 is the trailer byte that ends the file.
		this.Output.WriteByte(59);
		this.Output.Flush();
		this.Output.Close();
	}

	public void Abort()
	{
		string name = this.Output.Name;
		this.Finish();
		File.Delete(name);
	}

	private void Quantize()
	{
		if (this.IsFirstFrame)
		{
			this.previousFrame = new byte[this.FrameBuffer.Length];
			this.changed = new bool[this.FrameBuffer.Length / 3];
			this.indices = new byte[this.FrameBuffer.Length / 3];
		}
		int pixelCount = this.FrameBuffer.Length / 3;
		for (int i = 0; i < pixelCount; i++)
		{
			int redIndex = i * 3;
			int greenIndex = redIndex + 1;
			int blueIndex = redIndex + 2;
			byte red = this.FrameBuffer[redIndex];
			byte green = this.FrameBuffer[greenIndex];
			byte blue = this.FrameBuffer[blueIndex];
			// A pixel counts as changed when any channel differs by more than 3 from the value
			// last written for it, so 100 to 103 stays unchanged and 100 to 104 changes.
			// previousFrame updates only on a change, so slow drift builds up until it crosses the
			// threshold.
			this.changed[i] = (this.IsFirstFrame || Math.Abs(red - this.previousFrame[redIndex]) > 3 || Math.Abs(green - this.previousFrame[greenIndex]) > 3 || Math.Abs(blue - this.previousFrame[blueIndex]) > 3);
			if (this.changed[i])
			{
				this.previousFrame[redIndex] = red;
				this.previousFrame[greenIndex] = green;
				this.previousFrame[blueIndex] = blue;
			}
		}
		// Floyd–Steinberg neighbours, right, below-left, below and below-right, as byte offsets in
		// 3-byte pixels.
		int[] neighbourOffsets = new int[]
		{
			3,
			this.Width * 3 - 3,
			this.Width * 3,
			this.Width * 3 + 3
		};
		int[] errorWeights = new int[]
		{
			7,
			3,
			5,
			1
		};
		for (int j = 0; j < pixelCount; j++)
		{
			if (!this.changed[j])
			{
				// Index 255 marks an unchanged pixel; later frames declare 255 transparent, so the
				// previous frame shows through.
				this.indices[j] = byte.MaxValue;
			}
			else
			{
				int redIndex = j * 3;
				int greenIndex = redIndex + 1;
				int blueIndex = redIndex + 2;
				byte red = this.FrameBuffer[redIndex];
				byte green = this.FrameBuffer[greenIndex];
				byte blue = this.FrameBuffer[blueIndex];
				// Each channel is halved to 7 bits for the lookup; pure red (255, 0, 0) reads
				// entry 127.
				byte paletteIndex = GifWriter.colorLookup[red / 2 + green / 2 * 128 + blue / 2 * 128 * 128];
				this.indices[j] = paletteIndex;
				byte paletteRed = GifWriter.palette[paletteIndex * 3];
				byte paletteGreen = GifWriter.palette[paletteIndex * 3 + 1];
				byte paletteBlue = GifWriter.palette[paletteIndex * 3 + 2];
				int errorRed = red - paletteRed;
				int errorGreen = green - paletteGreen;
				int errorBlue = blue - paletteBlue;
				for (int k = 0; k < 4; k++)
				{
					int offset = neighbourOffsets[k];
					int weight = errorWeights[k];
					// Only neighbours inside the buffer receive error; an error of 10 with weight
					// 7 adds 70/16, truncated to 4.
					if (blueIndex + offset < this.FrameBuffer.Length)
					{
						this.FrameBuffer[redIndex + offset] = (byte)Utility.Clamp(this.FrameBuffer[redIndex + offset] + errorRed * weight / 16, 0, 255);
						this.FrameBuffer[greenIndex + offset] = (byte)Utility.Clamp(this.FrameBuffer[greenIndex + offset] + errorGreen * weight / 16, 0, 255);
						this.FrameBuffer[blueIndex + offset] = (byte)Utility.Clamp(this.FrameBuffer[blueIndex + offset] + errorBlue * weight / 16, 0, 255);
					}
				}
			}
		}
		// ColorDepth is 8 bits per index, and PaletteSizeBits of 7 encodes a table of 2^(7+1) =
		// 256 entries.
		this.ColorDepth = (int)Math.Log(256.0, 2.0);
		this.PaletteSizeBits = this.ColorDepth - 1;
	}

	private void ExtractRgb()
	{
		// Drops the fourth byte of each 4-byte pixel; the loops read Width × Height pixels from
		// Source.
		this.FrameBuffer = new byte[this.Source.Length / 4 * 3];
		for (int y = 0; y < this.Height; y++)
		{
			for (int x = 0; x < this.Width; x++)
			{
				int sourceIndex = (y * this.Width + x) * 4;
				int targetIndex = (y * this.Width + x) * 3;
				byte red = this.Source[sourceIndex];
				byte green = this.Source[sourceIndex + 1];
				byte blue = this.Source[sourceIndex + 2];
				this.FrameBuffer[targetIndex] = red;
				this.FrameBuffer[targetIndex + 1] = green;
				this.FrameBuffer[targetIndex + 2] = blue;
			}
		}
	}

	private void WriteGraphicControlExtension()
	{
		this.Output.WriteByte(33);
		this.Output.WriteByte(249);
		this.Output.WriteByte(4);
		// Per GIF, packed byte 0 lets the first frame draw every pixel; 5 sets the 'do not
		// dispose' method plus the transparency flag, with 255 as the transparent index, matching
		// the unchanged-pixel marker.
		if (this.IsFirstFrame)
		{
			this.Output.WriteByte(0);
		}
		else
		{
			this.Output.WriteByte(5);
		}
		this.WriteShort(this.Delay);
		this.Output.WriteByte(255);
		this.Output.WriteByte(0);
	}

	private void WriteImageDescriptor()
	{
		this.Output.WriteByte(44);
		this.WriteShort(0);
		this.WriteShort(0);
		this.WriteShort(this.Width);
		this.WriteShort(this.Height);
		this.Output.WriteByte(0);
	}

	private void WriteLogicalScreenDescriptor()
	{
		this.WriteShort(this.Width);
		this.WriteShort(this.Height);
		// 240 sets the global table flag and the colour resolution bits; the low bits give the
		// table size.
		this.Output.WriteByte(Convert.ToByte(240 | this.PaletteSizeBits));
		this.Output.WriteByte(0);
		this.Output.WriteByte(0);
	}

	private void WriteNetscapeExtension()
	{
		this.Output.WriteByte(33);
		this.Output.WriteByte(byte.MaxValue);
		this.Output.WriteByte(11);
		this.WriteString(ResourceStrings.DecodeString(604547388));
		this.Output.WriteByte(3);
		this.Output.WriteByte(1);
		this.WriteShort(this.LoopCount);
		this.Output.WriteByte(0);
	}

	private void WritePalette()
	{
		this.Output.Write(GifWriter.palette, 0, GifWriter.palette.Length);
	}

	private void WritePixels()
	{
		new LzwEncoder(this.Width, this.Height, this.indices, this.ColorDepth).Compress(this.Output);
	}

	/// <summary>
	/// Little-endian, so 300 is written as 0x2C and then 0x01.
	/// </summary>
	private void WriteShort(int value)
	{
		this.Output.WriteByte(Convert.ToByte(value & 255));
		this.Output.WriteByte(Convert.ToByte((value >> 8) & 255));
	}

	private void WriteString(string text)
	{
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			// Each char is cut to its low byte.
			this.Output.WriteByte((byte)array[i]);
		}
	}

	private static bool paletteLoaded;

	private static byte[] palette;

	private static byte[] colorLookup;

	protected int Width;

	protected int Height;

	protected int LoopCount;

	protected int Delay;

	protected FileStream Output;

	protected byte[] Source;

	protected byte[] FrameBuffer;

	protected byte[] previousFrame;

	protected bool[] changed;

	protected byte[] indices;

	protected int ColorDepth;

	protected int PaletteSizeBits;

	protected bool headerWritten;

	protected bool IsFirstFrame = true;
}
