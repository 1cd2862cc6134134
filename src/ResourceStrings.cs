/*
 * Resolves integer ids to strings stored in an embedded resource stream and caches each result.
 * DecodeString holds the cache lock, answers from the cache when it can, and otherwise opens the
 * resource on first use. It derives a stream key from the static constructor's checksum and an
 * IntegrityGuard signature, then seeks to an offset computed from the id and follows any redirect
 * records. Finally it deciphers the payload, optionally decompresses it, and decodes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class ResourceStrings
{
	/// <summary>
	/// Linear-probing hash table keyed directly by the int id. The length stays a power of two, so
	/// hash &amp; (length - 1) picks a slot. It doubles once more than half its slots are used, so
	/// a probe always reaches an empty slot.
	/// </summary>
	internal sealed class StringCache
	{
		internal struct CacheEntry
		{
			public string Value;
			public int Hash;
		}

		private StringCache.CacheEntry[] entries;
		private int count;

		public StringCache()
		{
			this.entries = new StringCache.CacheEntry[16];
		}

		/// <summary>
		/// Rounds twice the request up to a power of two, never below 16: a request of 20 gives 40
		/// and yields 64. A zero or negative request, or a shift that overflows, leaves 16.
		/// </summary>
		public StringCache(int capacity)
		{
			int size = 16;
			capacity <<= 1;
			while (size < capacity && size > 0)
			{
				size <<= 1;
			}
			if (size < 0)
			{
				size = 16;
			}
			this.entries = new StringCache.CacheEntry[size];
		}

		public int GetCount()
		{
			return this.count;
		}

		/// <summary>
		/// Reprobes every entry from hash &amp; (newLength - 1), because the mask changes, and
		/// recounts the entries. If doubling would overflow, the table is kept as it is.
		/// </summary>
		private void Grow()
		{
			StringCache.CacheEntry[] oldEntries = this.entries;
			int oldLength = oldEntries.Length;
			int newLength = oldLength * 2;
			if (newLength <= 0)
			{
				return;
			}
			StringCache.CacheEntry[] newEntries = new StringCache.CacheEntry[newLength];
			int newCount = 0;
			for (int i = 0; i < oldLength; i++)
			{
				string text = oldEntries[i].Value;
				if (text != null)
				{
					int hash = oldEntries[i].Hash;
					int index = hash & newLength - 1;
					while (newEntries[index].Value != null)
					{
						index++;
						if (index >= newLength)
						{
							index = 0;
						}
					}
					newEntries[index].Value = text;
					newEntries[index].Hash = hash;
					newCount++;
				}
			}
			this.entries = newEntries;
			this.count = newCount;
		}

		/// <summary>
		/// Probes from the masked slot until it meets the same id or an empty slot, and returns
		/// null when the id is absent.
		/// </summary>
		public string Find(int hash)
		{
			StringCache.CacheEntry[] table = this.entries;
			int length = table.Length;
			int index = hash & length - 1;
			string result = null;
			for (;;)
			{
				if (table[index].Hash == hash)
				{
					result = table[index].Value;
					break;
				}
				if (table[index].Value == null)
				{
					break;
				}
				index++;
				if (index >= length)
				{
					index = 0;
				}
			}
			return result;
		}

		/// <summary>
		/// Overwrites the value when the id is already present, or else fills the first empty slot.
		/// With 16 slots the limit is 8, so the ninth distinct insert grows the table to 32.
		/// </summary>
		public void Insert(int hash, string value)
		{
			StringCache.CacheEntry[] table = this.entries;
			int length = table.Length;
			int limit = length >> 1;
			int index = hash & length - 1;
			for (;;)
			{
				int existingHash = table[index].Hash;
				bool isEmpty = table[index].Value == null;
				if (existingHash == hash || isEmpty)
				{
					table[index].Value = value;
					if (isEmpty)
					{
						table[index].Hash = hash;
						this.count++;
						if (this.count > limit)
						{
							this.Grow();
						}
					}
					break;
				}
				index++;
				if (index >= length)
				{
					index = 0;
				}
			}
		}
	}

	private sealed class ResourceReader
	{
		private Stream stream;
		private byte[] buffer;

		public ResourceReader(Stream stream)
		{
			this.stream = stream;
			this.buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return this.stream;
		}

		public short ReadInt16()
		{
			this.FillBuffer(2);
			return (short)((int)this.buffer[0] | (int)this.buffer[1] << 8);
		}

		public int ReadInt32()
		{
			this.FillBuffer(4);
			return (int)this.buffer[0] | (int)this.buffer[1] << 8 | (int)this.buffer[2] << 16 | (int)this.buffer[3] << 24;
		}

		private void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		/// <summary>
		/// Loops because Stream.Read may return fewer bytes than asked for. A zero return before
		/// count bytes have arrived throws EndOfStreamException.
		/// </summary>
		private void FillBuffer(int count)
		{
			int offset = 0;
			int read;
			if (count == 1)
			{
				read = this.stream.ReadByte();
				if (read == -1)
				{
					this.ThrowEndOfStream();
				}
				this.buffer[0] = (byte)read;
				return;
			}
			do
			{
				read = this.stream.Read(this.buffer, offset, count - offset);
				if (read == 0)
				{
					this.ThrowEndOfStream();
				}
				offset += read;
			}
			while (offset < count);
		}

		/// <summary>
		/// Clears the fields before closing, so a second Close does nothing.
		/// </summary>
		public void Close()
		{
			Stream current = this.stream;
			this.stream = null;
			if (current != null)
			{
				current.Close();
			}
			this.buffer = null;
		}

		/// <summary>
		/// Unlike FillBuffer, a short stream does not throw here: reading stops at end of stream
		/// and the array is trimmed to the bytes actually read.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] result = new byte[count];
			int offset = 0;
			do
			{
				int read = this.stream.Read(result, offset, count);
				if (read == 0)
				{
					break;
				}
				offset += read;
				count -= read;
			}
			while (count > 0);
			if (offset != result.Length)
			{
				byte[] trimmed = new byte[offset];
				Buffer.BlockCopy(result, 0, trimmed, 0, offset);
				result = trimmed;
			}
			return result;
		}
	}

	/// <summary>
	/// Shared id-to-string cache, which also serves as DecodeString's lock object.
	/// </summary>
	private static ResourceStrings.StringCache cache;

	/// <summary>
	/// Opened by the first uncached DecodeString call and set back to null once the cache reaches a
	/// fixed size.
	/// </summary>
	private static ResourceStrings.ResourceReader reader;

	/// <summary>
	/// When set, one key serves every entry. Otherwise the entry key length is keyLength, and -1
	/// means each entry stores its own length.
	/// </summary>
	private static byte[] sharedKey;

	private static short keyLength;

	private static int state;

	private static byte[] publicKeyToken;

	private static int streamKey;

	/// <summary>
	/// Set by the static constructor from the caller's frame, then zeroed when setup folds it into
	/// the session key.
	/// </summary>
	private static int callerChecksum;

	private static ResourceStrings.CallerFlags callerFlags;

	/// <summary>
	/// Builds the cache and records, as flags and a checksum, what kind of method triggered type
	/// initialization: none, a runtime handle, code from another assembly, or code from this one.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static ResourceStrings()
	{
		int seed = -1646356486;
		int mix = seed ^ 1057978165;
		ResourceStrings.cache = new ResourceStrings.StringCache(-83020994 - seed + mix);
		int skip = 1;
		StackTrace stackTrace = new StackTrace(skip, false);
		skip--;
		StackFrame stackFrame = stackTrace.GetFrame(skip);
		int checksum = -~-~~-(-~-~~(1181097533 + seed - mix)) ^ -~~-(-~~-~-~((-676505935 ^ seed) + mix));
		MethodBase methodBase = (stackFrame == null) ? null : stackFrame.GetMethod();
		if (stackFrame != null)
		{
			checksum ^= -~-~-~~-~(771127498 - seed - mix);
		}
		Type declaringType = methodBase?.DeclaringType;
		if (declaringType == typeof(RuntimeMethodHandle))
		{
			checksum ^= (-1057966686 ^ seed) + mix + skip;
			ResourceStrings.callerFlags = ResourceStrings.CallerFlags.RuntimeHandle | ResourceStrings.callerFlags;
		}
		else if (declaringType == null)
		{
			checksum ^= -~-~~-~-~-~(-83023999 - seed ^ mix);
			ResourceStrings.callerFlags = ResourceStrings.CallerFlags.NoCaller | ResourceStrings.callerFlags;
		}
		else if (declaringType.Assembly != typeof(ResourceStrings).Assembly)
		{
			ResourceStrings.callerFlags = ResourceStrings.CallerFlags.ForeignAssembly | ResourceStrings.callerFlags;
			checksum ^= seed + 807254974 - mix;
		}
		else
		{
			ResourceStrings.callerFlags = ResourceStrings.CallerFlags.OwnAssembly | ResourceStrings.callerFlags;
			checksum ^= ~-~-(-~~-~((seed ^ -1057794384) + mix)) - skip;
		}
		ResourceStrings.callerChecksum = checksum + ResourceStrings.callerChecksum;
	}

	/// <summary>
	/// Each control byte gives flags for the next eight items, low bit first. A clear bit copies
	/// one literal byte. A set bit reads two bytes holding a run length (top six bits plus 3) and a
	/// back distance (low ten bits): 0x04 0x05 copies 4 bytes starting 5 back. Copying byte by byte
	/// lets a run overlap its own output. A distance reaching before the start stops decoding and
	/// leaves the rest of target zero.
	/// </summary>
	private static void Decompress(byte[] source, int offset, byte[] target)
	{
		int written = 0;
		int control = 0;
		int bit = 128;
		int length = target.Length;
		while (written < length)
		{
			if ((bit <<= 1) == 256)
			{
				bit = 1;
				control = (int)source[offset++];
			}
			if ((control & bit) != 0)
			{
				int run = (int)(source[offset] >> 2) + 3;
				int distance = ((int)source[offset] << 8 | (int)source[offset + 1]) & 1023;
				offset += 2;
				int from = written - distance;
				if (from < 0)
				{
					return;
				}
				while ((run -= 1) >= 0 && written < length)
				{
					target[written++] = target[from++];
				}
			}
			else
			{
				target[written++] = source[offset++];
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string DecodeString(int id)
	{
		int seed = 1885998270;
		int mix = seed + 1313265036;
		ResourceStrings.StringCache lockObject;
		Monitor.Enter(lockObject = ResourceStrings.cache);
		try
		{
			string text;
			int sessionKey;
			int header;
			byte[] key;
			// Loops so that a redirect record can replace id, and the new id is then checked in
			// the cache first.
			for (;;)
			{
				text = ResourceStrings.cache.Find(id);
				if (text != null)
				{
					return text;
				}
				// First uncached call: opens the embedded resource, reads the key header and
				// derives the session key, folding caller-frame checks into state.
				if (ResourceStrings.reader == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					ResourceStrings.state |= -1311654666 - seed + mix;
					StringBuilder nameBuilder = new StringBuilder();
					int part = seed + 1850799507 - mix;
					nameBuilder.Append((char)part).Append((char)(part >> 16));
					part = seed ^ -287781135 ^ mix;
					nameBuilder.Append((char)part).Append((char)(part >> 16));
					part = seed + -253349636 + mix;
					nameBuilder.Append((char)(part >> 16)).Append((char)part);
					part = (seed ^ -1361244436) - mix;
					nameBuilder.Append((char)(part >> 16)).Append((char)part);
					part = seed + -253087488 + mix;
					nameBuilder.Append((char)part).Append((char)(part >> 16));
					Stream resourceStream = executingAssembly.GetManifestResourceStream(nameBuilder.ToString());
					int depth = 1;
					StackTrace stackTrace = new StackTrace(depth, false);
					ResourceStrings.state ^= -824510542 ^ seed ^ mix | depth;
					depth--;
					StackFrame stackFrame = stackTrace.GetFrame(depth);
					MethodBase methodBase = (stackFrame == null) ? null : stackFrame.GetMethod();
					ResourceStrings.state ^= depth + (seed + -790294152 + mix);
					Type declaringType = methodBase?.DeclaringType;
					if (stackFrame == null)
					{
						ResourceStrings.state ^= 790480823 - seed ^ mix;
					}
					bool untraceable = declaringType == typeof(RuntimeMethodHandle);
					ResourceStrings.state ^= (-824512940 ^ seed) - mix;
					if (!untraceable)
					{
						untraceable = (declaringType == null);
						if (untraceable)
						{
							ResourceStrings.state ^= -1313045753 - seed + mix;
						}
					}
					if (untraceable == !(stackTrace == null))
					{
						ResourceStrings.state = (32 ^ ResourceStrings.state);
					}
					ResourceStrings.state ^= -824510574 ^ seed ^ mix | depth + 1;
					ResourceStrings.reader = new ResourceStrings.ResourceReader(resourceStream);
					// A nonzero first value is the length of one shared key. Zero means per-entry
					// keys, and a second value gives their fixed length.
					short keySize = (short)(ResourceStrings.reader.ReadInt16() ^ (short)(-~~-~-~-~-~(seed + -790271225 + mix)));
					if (keySize == 0)
					{
						ResourceStrings.keyLength = (short)(ResourceStrings.reader.ReadInt16() ^ (short)~-(-~-~-~~-~(824530436 ^ seed ^ mix)));
					}
					else
					{
						ResourceStrings.sharedKey = ResourceStrings.reader.ReadBytes((int)keySize);
					}
					// If GetName throws, the name is parsed from FullName instead. An empty token
					// is turned into null so that later checks only test for null.
					AssemblyName assemblyName;
					try
					{
						assemblyName = executingAssembly.GetName();
					}
					catch
					{
						assemblyName = new AssemblyName(executingAssembly.FullName);
					}
					ResourceStrings.publicKeyToken = assemblyName.GetPublicKeyToken();
					if (ResourceStrings.publicKeyToken != null && ResourceStrings.publicKeyToken.Length == 0)
					{
						ResourceStrings.publicKeyToken = null;
					}
					// The checksum is used once and zeroed, then mixed with the low 32 bits of the
					// IntegrityGuard signature and fixed constants.
					sessionKey = ResourceStrings.callerChecksum;
					ResourceStrings.callerChecksum = 0;
					long signature = IntegrityGuard.GetSignature();
					sessionKey ^= (int)(uint)signature;
					sessionKey ^= -1137871130 + seed - mix;
					sessionKey ^= 1258429994 - seed ^ mix;
					sessionKey ^= (825231958 ^ seed) + mix + -~~-(-~-~~(-1313265341 - seed | mix));
					sessionKey ^= ~-(-~~-~-~(seed + 2115815628 + mix));
					ResourceStrings.state = ResourceStrings.state & (seed ^ -1054535290 ^ mix) ^ -1313258248 - seed + mix;
					ResourceStrings.streamKey = sessionKey;
					if (((int)ResourceStrings.callerFlags & -~-~~-~-(-~~((-824512892 ^ seed) - mix))) == 0)
					{
						ResourceStrings.state = seed + -790250318 + mix;
					}
				}
				else
				{
					sessionKey = ResourceStrings.streamKey;
				}
				// For one particular state value, a fixed three-character string is returned
				// instead of decoded text.
				if (ResourceStrings.state == (seed ^ -824474950) - mix)
				{
					return new string(new char[]
					{
						(char)(1313264980 + seed ^ mix),
						'0',
						(char)((seed ^ -824512996) - mix)
					});
				}
				// The id, mixed with the session key, gives the byte offset of its record in the
				// stream.
				int position = id ^ -1080086206 + seed + mix ^ sessionKey;
				position ^= (seed ^ 1573047913) - mix;
				ResourceStrings.reader.GetStream().Position = (long)position;
				if (ResourceStrings.sharedKey != null)
				{
					key = ResourceStrings.sharedKey;
				}
				else
				{
					short entryKeyLength;
					if (ResourceStrings.keyLength == -1)
					{
						entryKeyLength = (short)(ResourceStrings.reader.ReadInt16() ^ -1313274848 - seed + mix ^ position);
					}
					else
					{
						entryKeyLength = ResourceStrings.keyLength;
					}
					if (entryKeyLength == 0)
					{
						key = null;
					}
					else
					{
						key = ResourceStrings.reader.ReadBytes((int)entryKeyLength);
						// Unmasks the entry key with the stream key, cycling its four bytes from
						// the least significant: byte i uses bits 8*(i mod 4) upward.
						for (int i = 0; i != key.Length; i++)
						{
							key[i] ^= (byte)(ResourceStrings.streamKey >> ((i & 3) << 3));
						}
					}
				}
				// A header equal to a fixed marker means a redirect, and the next four bytes give
				// another id. Any other value holds flag bits and the payload length.
				header = ResourceStrings.reader.ReadInt32() ^ position ^ ~-~-(-~~-~(-1456981272 + seed ^ mix)) ^ sessionKey;
				if (header != (seed ^ 824512778 | mix))
				{
					break;
				}
				byte[] redirect = ResourceStrings.reader.ReadBytes(4);
				id = -2013771495 - seed - mix ^ sessionKey;
				// The redirect bytes are assembled from low byte to high in the order 2, 0, 3, 1.
				id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
			}
			// Three header bits flag single-byte characters, compression and skipping the cache.
			// The masked header is then used as the payload length.
			bool isNarrow = (header & (seed + -834218612 ^ mix)) != 0;
			bool isCompressed = (header & (-249229048 ^ seed) + mix) != 0;
			bool skipCache = (header & seed + 1850135948 - mix) != 0;
			header &= -1044829581 - seed + mix;
			byte[] data = PayloadCipher.Transform(key, ResourceStrings.reader.ReadBytes(header));
			// When this condition holds, each byte is also XORed with a public key token byte,
			// cycling over eight, rotated left by three bits: 0x81 becomes 0x0C.
			if ((ResourceStrings.publicKeyToken != null) == (ResourceStrings.state == (-828152210 ^ seed) - mix))
			{
				for (int j = 0; j < header; j = 1 + j)
				{
					byte tokenByte = ResourceStrings.publicKeyToken[j & 7];
					tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
					data[j] = (byte)(data[j] ^ tokenByte);
				}
			}
			int mode = ResourceStrings.state - 12;
			int decodedLength;
			byte[] decoded;
			if (!isCompressed)
			{
				decodedLength = header;
				decoded = data;
			}
			else
			{
				// Compressed payloads start with the decoded length in four bytes, ordered 2, 3,
				// 0, 1 from low byte to high, and the data follows them.
				decodedLength = (int)(data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24);
				decoded = new byte[decodedLength];
				ResourceStrings.Decompress(data, 4, decoded);
			}
			// Flagged narrow payloads in the matching mode widen each byte to one char. Anything
			// else is read as UTF-16 little-endian.
			if (isNarrow && mode == (789739246 - seed ^ mix))
			{
				char[] chars = new char[decodedLength];
				for (int k = 0; k < decodedLength; k = 1 + k)
				{
					chars[k] = (char)decoded[k];
				}
				text = new string(chars);
			}
			else
			{
				text = Encoding.Unicode.GetString(decoded, 0, decoded.Length);
			}
			mode += (seed ^ -824512905) - mix + (3 & mode) << 5;
			// In some modes the text is replaced by an integer computed from the id and header,
			// formatted with a one-character format string.
			if (mode != (789743502 - seed ^ mix))
			{
				int value = id + header ^ 1314201604 + seed - mix ^ mode & -1313263743 - seed + mix;
				StringBuilder formatBuilder = new StringBuilder();
				int formatChar = seed + 1313265124 - mix;
				formatBuilder.Append((char)(byte)formatChar);
				text = value.ToString(formatBuilder.ToString());
			}
			// Cached strings are interned, so repeated lookups return the same instance. Once the
			// cache holds a fixed number of entries, the reader is closed and the keys are
			// dropped.
			if (!skipCache)
			{
				text = string.Intern(text);
				ResourceStrings.cache.Insert(id, text);
				if (ResourceStrings.cache.GetCount() == (seed ^ -824536345 ^ mix))
				{
					ResourceStrings.reader.Close();
					ResourceStrings.reader = null;
					ResourceStrings.publicKeyToken = null;
					ResourceStrings.sharedKey = null;
				}
			}
			return text;
		}
		finally
		{
			Monitor.Exit(lockObject);
		}
	}
}
