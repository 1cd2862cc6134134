/*
 * Reads big-endian integers from a BinaryReader, which reads little-endian, by reading normally
 * and then reversing the bytes; bytes 12 34 read as 0x3412 and swap to 0x1234.
 */
using System.IO;

public static class BigEndianReader
{
	public static ushort ReadUInt16BigEndian(this BinaryReader reader)
	{
		return BigEndianReader.SwapUInt16(reader.ReadUInt16());
	}

	/// <summary>
	/// The cast reinterprets the bits, so 0xFFFE becomes -2.
	/// </summary>
	public static short ReadInt16BigEndian(this BinaryReader reader)
	{
		return (short)reader.ReadUInt16BigEndian();
	}

	public static uint ReadUInt32BigEndian(this BinaryReader reader)
	{
		return BigEndianReader.SwapUInt32(reader.ReadUInt32());
	}

	public static int ReadInt32BigEndian(this BinaryReader reader)
	{
		return (int)reader.ReadUInt32BigEndian();
	}

	public static ushort SwapUInt16(ushort value)
	{
		return (ushort)((value & 255) << 8 | (value & 65280) >> 8);
	}

	public static uint SwapUInt32(uint value)
	{
		return (value & 255u) << 24 | (value & 65280u) << 8 | (value & 16711680u) >> 8 | (value & 4278190080u) >> 24;
	}
}
