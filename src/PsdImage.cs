/*
 * Reads 8-bit RGB or RGBA PSD files in two ways. LoadRgbaImage skips straight to the merged image
 * and returns it as an RGBA buffer with the row order reversed. ReadDocument parses the image
 * resources, every layer record with its channel planes, and then the merged image into a
 * PsdImage. Both parse the same 26-byte big-endian header, and any unexpected value goes through
 * Validate, which throws GameLoadException. Each plane is read by ReadChannelData, either as raw
 * bytes or run-length decoded by Decompress. A loaded document can be dumped as text, have layers
 * composited into a PNG, or yield guides from its grid-and-guides resource; ReadGuideFile gets
 * those guides without reading layers.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;

public sealed partial class PsdImage
{
	/// <summary>
	/// Pixel size of the document from the header; every layer rectangle is placed against it.
	/// </summary>
	public int Width;
	public int Height;
	/// <summary>
	/// Either 3 or 4, as checked in ReadDocument.
	/// </summary>
	public int ChannelCount;
	/// <summary>
	/// Holds one entry per layer record, reversed after reading so the first entry is the top
	/// layer.
	/// </summary>
	public ResourceEntry[] Layers;
	/// <summary>
	/// The merged image planes read after the layer section, with alpha set to 255 when the file
	/// has 3 channels.
	/// </summary>
	public PackedTextureData CompositeImage;
	public List<PsdImageResource> Resources = new List<PsdImageResource>();

	/// <summary>
	/// Decompress state: Idle expects a run header, Unpack copies literal bytes, and Repeat expands
	/// the next byte.
	/// </summary>
	enum RleState
	{
		Idle,
		Unpack,
		Repeat
	}

	/// <summary>
	/// Reads only the merged image, skipping the palette, resources and layer sections by their
	/// length fields. First it checks the file's directory up to 50 times, 100 ms apart. If a file
	/// matching BackgroundDark*.psd is still present after that, it throws GameException.
	/// </summary>
	public static PixelImage LoadRgbaImage(string path)
	{
		var ascii = new ASCIIEncoding();
		Log.Write("PsdImage: reading");

		bool valid = false;
		int h, w;
		PackedTextureData image;
		byte[] rgba;

		for (h = 0; h < 50; h++)
		{
			if (Directory.GetFiles(Path.GetDirectoryName(path), "BackgroundDark*.psd")
				.Length == 0)
			{
				valid = true;
				break;
			}
			Log.Write("PsdImage: Not a valid Background PSD file, retry...");
			SDL2.SDL.SDL_Delay(100);
		}
		if (!valid)
		{
			throw new GameException("Not a valid Background PSD file, scrambling?");
		}

		Log.Write("PsdImage: Parsing");
		using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			using (var reader = new BinaryReader(stream))
			{

				string sig = ascii.GetString(reader.ReadBytes(4));
				ushort version = BigEndianReader.ReadUInt16BigEndian(reader);
				stream.Position += 6L; // reserved
				ushort channels = BigEndianReader.ReadUInt16BigEndian(reader);
				h = (int)BigEndianReader.ReadUInt32BigEndian(reader);
				w = (int)BigEndianReader.ReadUInt32BigEndian(reader);
				ushort depth = BigEndianReader.ReadUInt16BigEndian(reader);
				ushort colorMode = BigEndianReader.ReadUInt16BigEndian(reader);

				// verify required boundaries
				Validate(sig == "8BPS");
				Validate(version == 1);
				Validate(channels == 3 || channels == 4); // RGB or RGBA
				Validate(depth == 8);
				Validate(colorMode == 3); // RGB color mode
				// The product is checked as a long because the RGBA buffer needs four bytes per
				// pixel and its length must fit in an int.
				Validate(w >= 0 && h >= 0 && (long)w * h * 4 <= int.MaxValue);

				// skip color mode (palette) data
				uint colorModeLen = BigEndianReader.ReadUInt32BigEndian(reader);
				stream.Position += colorModeLen;

				// skip image resources
				uint imageResourcesLen = BigEndianReader.ReadUInt32BigEndian(reader);
				stream.Position += imageResourcesLen;

				// skip layer/mask info, if any
				uint layerInfoLen = BigEndianReader.ReadUInt32BigEndian(reader);
				stream.Position += layerInfoLen;

				// only read background image data
				image = ReadChannel(reader, w, h, channels);
			}
		}

		rgba = new byte[w * h * 4];

		for (int y = 0; y < h; y++)
		{
			for (int x = 0; x < w; x++)
			{
				// For h = 3, output row 0 reads PSD row 2, so the rows come out in the reverse of
				// file order.
				int pcb = (h - y - 1) * w + x; // psd index, flip y
				int pcr = y * w + x; // rgba index, no flip y

				// precalc channel values
				byte r = image.PrimaryBytes[pcb];
				byte g = image.SecondaryBytes[pcb];
				byte b = image.TertiaryBytes[pcb];
				byte a = image.QuaternaryBytes[pcb];

				// straighten alpha premultiplication
				r = (byte)(r + a - 255);
				g = (byte)(g + a - 255);
				b = (byte)(b + a - 255);

				// write RGBA
				rgba[pcr * 4 + 0] = r;
				rgba[pcr * 4 + 1] = g;
				rgba[pcr * 4 + 2] = b;
				rgba[pcr * 4 + 3] = a;
			}
		}

		return new PixelImage(PixelFormat.RGBA, w, h, rgba);
	}

	public static PsdImage ReadDocument(string path)
	{
		var r = new PsdImage();
		var ascii = new ASCIIEncoding();
		var utf16 = new UnicodeEncoding(bigEndian: true, byteOrderMark: false);

		using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			using (var reader = new BinaryReader(stream))
			{

				string sig = ascii.GetString(reader.ReadBytes(4));
				ushort version = BigEndianReader.ReadUInt16BigEndian(reader);
				stream.Position += 6L; // reserved
				ushort channels = BigEndianReader.ReadUInt16BigEndian(reader);
				r.Height = (int)BigEndianReader.ReadUInt32BigEndian(reader);
				r.Width = (int)BigEndianReader.ReadUInt32BigEndian(reader);
				ushort depth = BigEndianReader.ReadUInt16BigEndian(reader);
				ushort colorMode = BigEndianReader.ReadUInt16BigEndian(reader);

				// verify required boundaries
				Validate(sig == "8BPS");
				Validate(version == 1);
				Validate(channels == 3 || channels == 4); // RGB or RGBA
				Validate(depth == 8);
				Validate(colorMode == 3); // RGB color mode
				// Here the bound is width times height, one byte per pixel, because every plane is
				// that size.
				Validate(r.Width >= 0 && r.Height >= 0 && (long)r.Width * r.Height <= int.MaxValue);
				r.ChannelCount = channels;

				// no color mode (palette) data expected
				Validate(BigEndianReader.ReadUInt32BigEndian(reader) == 0);

				// read in image resources
				r.Resources = ReadResources(reader);

				// read layer/mask info
				uint layerInfoLen = BigEndianReader.ReadUInt32BigEndian(reader);
				// Marks where the merged image data begins; the stream is moved there after the
				// layers are read.
				long endLayerInfo = stream.Position + layerInfoLen;
				uint layerMaskInfoLen = BigEndianReader.ReadUInt32BigEndian(reader);
				long endLayerMaskInfo = stream.Position + (int)layerMaskInfoLen;

				// read layers
				short layerCount = BigEndianReader.ReadInt16BigEndian(reader);
				// A negative layer count is used by its magnitude.
				if (layerCount < 0)
				{
					layerCount = Math.Abs(layerCount);
				}
				r.Layers = new ResourceEntry[layerCount];

				for (int l = 0; l < layerCount; l++)
				{
					var layer = new ResourceEntry();

					// read rectangle
					layer.Kind = Rect(reader);

					// read channels
					ushort imageChannels = BigEndianReader.ReadUInt16BigEndian(reader);
					for (int ch = 0; ch < imageChannels; ch++)
					{
						var c = new Chunk();
						c.Header = (ChannelId)BigEndianReader.ReadUInt16BigEndian(reader);
						// Receives the channel's length field, which is only printed later; the
						// plane size actually read comes from the layer rectangle.
						c.Checksum = BigEndianReader.ReadUInt32BigEndian(reader);
						// Channel ids other than these four are read but not kept.
						if (c.Header == ChannelId.Red) layer.Level0 = c;
						else if (c.Header == ChannelId.Green) layer.Level1 = c;
						else if (c.Header == ChannelId.Blue) layer.Level2 = c;
						else if (c.Header == ChannelId.Transparent) layer.Level3 = c;
					}

					// read blend mode
					Validate(ascii.GetString(reader.ReadBytes(4)) == "8BIM");
					layer.Path = ascii.GetString(reader.ReadBytes(4));
					layer.Flags = reader.ReadByte(); // opacity
					reader.ReadByte(); // clipping
					byte flags = reader.ReadByte();
					// IsCompressed is true when bit 1 of the flags byte is clear; flags 0x02 gives
					// false and 0x00 gives true.
					layer.IsCompressed = (flags & (1 << 1)) == 0;
					stream.Position += 1L; // filler

					// read extra data
					uint extraDataLen = BigEndianReader.ReadUInt32BigEndian(reader);
					// Bounds the mask, blending ranges, name and tagged blocks of this record; the
					// loop below runs up to it and the position must land on it exactly.
					long endExtraData = stream.Position + (int)extraDataLen;
					uint sizeOfLayerMask = BigEndianReader.ReadUInt32BigEndian(reader); // layer mask
					stream.Position += sizeOfLayerMask;
					uint sizeOfBlendingRanges = BigEndianReader.ReadUInt32BigEndian(reader); // layer blending ranges
					stream.Position += sizeOfBlendingRanges;
					byte nameLen = reader.ReadByte();
					layer.Name = ascii.GetString(reader.ReadBytes(nameLen));
					// A name of 5 characters takes 6 bytes with its length byte, so 2 filler bytes
					// bring it to 8.
					Padd(stream, 1 + nameLen, 4);

					// read optional layer adjustments
					while (stream.Position < endExtraData)
					{
						Validate(ascii.GetString(reader.ReadBytes(4)) == "8BIM");
						string as_ = ascii.GetString(reader.ReadBytes(4));
						uint len = BigEndianReader.ReadUInt32BigEndian(reader);

						if (as_ == "luni")
						{
							// The name length counts UTF-16 units of two bytes each and replaces
							// the ASCII name. With 3 units the block uses 4 + 6 = 10 bytes and is
							// padded to 12; the block's len value is not used here.
							uint nameChars = BigEndianReader.ReadUInt32BigEndian(reader);
							layer.Name = utf16.GetString(reader.ReadBytes((int)nameChars * 2));
							Padd(stream, 4 + 2 * (int)nameChars, 4);
						}
						else if (as_ == "lsct")
						{
							// Reads a 4-byte type. When len is at least 12, a signature and blend
							// key follow and overwrite Path; len 16 skips 4 more bytes, and any
							// len above 16 is rejected.
							layer.Info = (LayerType)BigEndianReader.ReadUInt32BigEndian(reader);
							if (len >= 12)
							{
								Validate(ascii.GetString(reader.ReadBytes(4)) == "8BIM");
								layer.Path = ascii.GetString(reader.ReadBytes(4));
								if (len == 16)
								{
									stream.Position += 4;
								}
								else if (len > 16)
								{
									// not supported
									Validate(false);
								}
							}
						}
						else
						{
							// skip entire adjustment
							stream.Position += len;
						}
					}
					Validate(stream.Position == endExtraData);

					// Exactly four channels are required. Together with the id mapping above, this
					// is what gives the data loop a chunk for each of the four levels.
					if (imageChannels > 4) 
					{
						throw new GameLoadException(string.Format("Layer \"{0}\" has >4 channels", layer.Name));
					}
					if (imageChannels < 4)
					{
						throw new GameLoadException(string.Format("Layer \"{0}\" has <4 channels", layer.Name));
					}
					r.Layers[l] = layer;
				}

				// read channel image data
				foreach (var layer in r.Layers)
				{
					// Planes are read in this sequence, transparency first and then red, green and
					// blue. Each plane has its own compression field.
					foreach (var c in new[] { layer.Level3, layer.Level0, layer.Level1, layer.Level2 })
					{
						c.Owner = (Compression)BigEndianReader.ReadUInt16BigEndian(reader);
						if (c.Owner == Compression.RLE)
						{
							// Skips the per-row byte counts, two bytes for each row of this single
							// channel.
							SkipRLE(reader, layer.Kind.Height(), 1);
						}
						c.Data = ReadChannelData(reader, c.Owner, layer.Kind);
					}
				}

				// pad to multiple of two
				if (stream.Position % 2 == 1)
				{
					stream.Position += 1L;
				}

				// ignore rest of file, not used
				Validate(stream.Position <= endLayerMaskInfo);

				// Jumps past whatever remains of the layer and mask section to the merged image
				// data.
				stream.Position = endLayerInfo;

				r.CompositeImage = ReadChannel(reader, r.Width, r.Height, r.ChannelCount);
			}
		}

		// psd layers are bottom-top, make it top-bottom
		Array.Reverse(r.Layers);

		return r;
	}

	/// <summary>
	/// Advances the stream until dataLen reaches a multiple of multiple. For dataLen 6 and multiple
	/// 4 it skips 2 bytes; it skips none if dataLen is already a multiple.
	/// </summary>
	static void Padd(Stream stream, int dataLen, int multiple)
	{
		for (int ch = dataLen; ch % multiple != 0; ch++)
			stream.Position += 1;
	}

	/// <summary>
	/// One compression value applies to all planes of the merged image. Red, green and blue are
	/// read in that order, then alpha when channels is 4; with 3 channels alpha is filled with 255.
	/// </summary>
	static PackedTextureData ReadChannel(BinaryReader reader, int w, int h, int channels)
	{
		var channel = new PackedTextureData();
		
		Compression compression = (Compression)BigEndianReader.ReadUInt16BigEndian(reader);
		channel.Header = compression;
		
		if(compression == Compression.RLE)
		{
			// skip line lengths
			SkipRLE(reader, h, channels);
		}

		IntRect rect = IntRect.Create(0, w, 0, h);

		channel.PrimaryBytes = ReadChannelData(reader, compression, rect);
		channel.SecondaryBytes = ReadChannelData(reader, compression, rect);
		channel.TertiaryBytes = ReadChannelData(reader, compression, rect);

		if (channels > 3) channel.QuaternaryBytes = ReadChannelData(reader, compression, rect);
		else
		{
			channel.QuaternaryBytes = new byte[w * h];
			for (int i = 0; i < channel.QuaternaryBytes.Length; i++) channel.QuaternaryBytes[i] = 255;
		}
		return channel;
	}

	/// <summary>
	/// Moves past the two-byte row counts; a height of 100 with 4 channels skips 800 bytes.
	/// </summary>
	static void SkipRLE(BinaryReader reader, int height, int channels)
	{
		reader.BaseStream.Position += height * channels * 2;
	}

	/// <summary>
	/// Returns width times height bytes for the rectangle. Raw data must be fully present, RLE data
	/// is expanded by Decompress, and any other compression fails validation, so the empty array is
	/// never returned.
	/// </summary>
	static byte[] ReadChannelData(BinaryReader reader, Compression compression, IntRect rect)
	{
		int width = rect.Width();
		int height = rect.Height();
		Validate(width >= 0 && height >= 0 && (long)width * height <= int.MaxValue);
		int length = width * height;

		if (compression == Compression.Raw)
		{
			// uncompressed, raw data
			var raw = reader.ReadBytes(length);
			Validate(raw.Length == length);
			return raw;
		}
		else if (compression == Compression.RLE)
		{
			var bytes = Decompress(reader, length);
			return bytes;
		}
		else
		{
			// other compression, not supported
			Validate(false);
			return new byte[0];
		}
	}

	/// <summary>
	/// Writes key=value lines for the header and for each layer. Verbose mode adds every channel's
	/// fields and all of its data bytes, comma separated. It needs Layers from ReadDocument. A
	/// ChannelCount of 3 prints RGB and any other value prints RGBA.
	/// </summary>
	public void WriteDescription(TextWriter stream, bool verbose)
	{
		stream.WriteLine("Width=" + Width);
		stream.WriteLine("Height=" + Height);
		stream.WriteLine("Channels=" + (ChannelCount == 3 ? "RGB" : "RGBA"));
		stream.WriteLine("Layers=" + Layers.Length);
		foreach (var l in Layers)
		{
			stream.WriteLine("Name={0}", l.Name);
			stream.WriteLine("Size={0}", l.Kind);
			stream.WriteLine("Blend={0}", l.Path);
			stream.WriteLine("Opacity={0}", l.Flags);
			stream.WriteLine("Visible={0}", l.IsCompressed);
			if (verbose) foreach (var c in new[] { l.Level0, l.Level1, l.Level2, l.Level3 })
			{
				stream.WriteLine("MaskID={0}", c.Header);
				stream.WriteLine("FilteringType={0}", c.Owner);
				stream.WriteLine("DataLength={0}", c.Checksum);
				stream.WriteLine("DataCount={0}", c.Data.Length);
				stream.WriteLine("Data={0}", string.Join(",", c.Data.Select(d => d.ToString())));
			}
		}
	}

	public void SaveLayer(ResourceEntry layer, string fileName)
	{
		SaveLayers(new[] { layer }, fileName);
	}

	/// <summary>
	/// Writes the layers as one PNG the size of the document, each at its own rectangle, on a
	/// transparent background; pixels outside the document are dropped. The array is in Layers
	/// order, top first, so it is drawn from the last entry back, and each pixel that is not fully
	/// transparent replaces the one under it.
	/// </summary>
	public void SaveLayers(ResourceEntry[] layers, string fileName)
	{
		var rgba = new byte[Width * Height * 4];
		for (int l = layers.Length - 1; l >= 0; l--)
		{
			var layer = layers[l];
			int layerWidth = layer.Kind.Width();
			int layerHeight = layer.Kind.Height();
			for (int y = 0; y < layerHeight; y++)
			{
				int canvasY = layer.Kind.Top + y;
				if (canvasY < 0 || canvasY >= Height) continue;
				for (int x = 0; x < layerWidth; x++)
				{
					int canvasX = layer.Kind.Left + x;
					int src = y * layerWidth + x;
					// Source pixels are row-major within the layer rectangle. For a layer whose
					// left is 10 and top is 5, pixel (2, 1) is src 1 × width + 2 and lands at
					// canvas (12, 6).
					if (canvasX < 0 || canvasX >= Width || layer.Level3.Data[src] == 0) continue;
					int dst = (canvasY * Width + canvasX) * 4;
					rgba[dst] = layer.Level0.Data[src];
					rgba[dst + 1] = layer.Level1.Data[src];
					rgba[dst + 2] = layer.Level2.Data[src];
					rgba[dst + 3] = layer.Level3.Data[src];
				}
			}
		}
		new PixelImage(PixelFormat.RGBA, Width, Height, rgba).SavePng(fileName);
	}

	/// <summary>
	/// Uses the resources read by ReadDocument and returns an empty list when no guide resource is
	/// present.
	/// </summary>
	public List<PsdGuide> GetGuides()
	{
		return LoadGuides(Resources);
	}

	/// <summary>
	/// Takes the first GridAndGuides resource, skips its 12-byte header, and reads a count followed
	/// by 5-byte entries: a signed coordinate and an orientation byte.
	/// </summary>
	static List<PsdGuide> LoadGuides(List<PsdImageResource> resources)
	{
		var r = new List<PsdGuide>();
		var resource = resources.FirstOrDefault(k => k.ResourceId == ResourceKind.GridAndGuides);
		if (resource != null)
		{
			using (var stream = new MemoryStream(resource.Data))
			{
				using (var reader = new BinaryReader(stream))
				{
					stream.Position += 12;
					uint count = BigEndianReader.ReadUInt32BigEndian(reader);
					// With 3 guides the resource must be exactly 16 + 15 = 31 bytes.
					Validate(resource.Data.Length == 16 + count * 5);
					for (int i = 0; i < count; i++)
					{
						int coord = BigEndianReader.ReadInt32BigEndian(reader);
						GuideOrientation dir = (GuideOrientation)reader.ReadByte();
						r.Add(new PsdGuide { Pixels = coord, Image = dir });
					}
					return r;
				}
			}
		}
		return r;
	}

	/// <summary>
	/// Every failed format check ends here with the same message. The attribute makes the debugger
	/// step over this method.
	/// </summary>
	[DebuggerStepThrough]
	static void Validate(bool condition)
	{
		if (!condition) throw new GameLoadException("Unsupported Layered PSD");
	}

	/// <summary>
	/// Reads four big-endian int32 values in the order top, left, bottom, right.
	/// </summary>
	static IntRect Rect(BinaryReader reader)
	{
		IntRect r;
		r.Top = BigEndianReader.ReadInt32BigEndian(reader);
		r.Left = BigEndianReader.ReadInt32BigEndian(reader);
		r.Bottom = BigEndianReader.ReadInt32BigEndian(reader);
		r.Right = BigEndianReader.ReadInt32BigEndian(reader);
		return r;
	}

	/// <summary>
	/// Decodes run-length data until exactly length bytes exist. A header n from 0 to 127 copies
	/// the next n + 1 bytes, a header from -1 to -127 repeats the next byte 1 - n times, and -128
	/// is skipped. For example, header 0xFD (-3) followed by 7 gives four 7s. A run that overshoots
	/// length fails validation.
	/// </summary>
	static byte[] Decompress(BinaryReader reader, int length)
	{
		var bytes = new List<byte>();
		RleState decompression = RleState.Idle;
		int unpackLen = 0;
		int unpackRepeat = 0;

		while (bytes.Count < length)
		{
			byte b = reader.ReadByte();
			if (decompression == RleState.Idle)
			{
				// start unpack
				sbyte b1 = (sbyte)b;
				if (b1 == sbyte.MinValue)
				{
					// skip spare byte
				}
				else if (b1 >= 0)
				{
					decompression = RleState.Unpack;
					unpackLen = 1 + b1;
				}
				else
				{
					decompression = RleState.Repeat;
					unpackRepeat = 1 - b1;
				}
			}
			else if (decompression == RleState.Unpack)
			{
				bytes.Add(b);
				unpackLen--;
				if (unpackLen == 0) decompression = RleState.Idle;
			}
			else if (decompression == RleState.Repeat)
			{
				for (int i = 0; i < unpackRepeat; i++) bytes.Add(b);
				unpackRepeat = 0;
				decompression = RleState.Idle;
			}
		}

		Validate(bytes.Count == length);
		return bytes.ToArray();
	}

	/// <summary>
	/// Reads the resource section length, then blocks of signature, id, name, data length and data
	/// until that end. The stream must land exactly on it.
	/// </summary>
	static List<PsdImageResource> ReadResources(BinaryReader reader)
	{
		var s = reader.BaseStream;
		var r = new List<PsdImageResource>();

		uint imageResourcesLen = BigEndianReader.ReadUInt32BigEndian(reader);
		long end = s.Position + imageResourcesLen;
		while (s.Position < end)
		{
			Validate(System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4)) == "8BIM");
			var kind = (ResourceKind)BigEndianReader.ReadUInt16BigEndian(reader);

			// always empty
			byte padd = reader.ReadByte();
			Validate(padd == 0);
			
			// Pascal string, read padded
			string name = System.Text.Encoding.ASCII.GetString(reader.ReadBytes(padd));
			// pad to even
			if (s.Position % 2 == 1) s.Position += 1;

			// raw resource data
			uint count = BigEndianReader.ReadUInt32BigEndian(reader);
			// The data is padded to an even size; 5 data bytes are followed by 1 filler byte.
			byte[] data = reader.ReadBytes((int)count);
			// pad to even
			if (s.Position % 2 == 1) s.Position += 1;

			var resource = new PsdImageResource { ResourceId = kind, Name = name, Data = data };
			r.Add(resource);
		}

		Validate(s.Position == end);

		return r;
	}

	/// <summary>
	/// Reads only the guides from a PSD file. It skips the 26-byte header without checking it and
	/// requires an empty palette section before the resources.
	/// </summary>
	public static List<PsdGuide> ReadGuideFile(string path)
	{
		using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			using (var reader = new BinaryReader(stream))
			{
				stream.Position += 26L;
				Validate(BigEndianReader.ReadUInt32BigEndian(reader) == 0);
				var resources = ReadResources(reader);
				return LoadGuides(resources);
			}
		}
	}
}

/// <summary>
/// One image resource block: its id, its name (always empty here) and its raw data bytes.
/// </summary>
public sealed class PsdImageResource
{
	public ResourceKind ResourceId;
	public string Name;
	public byte[] Data;
}
