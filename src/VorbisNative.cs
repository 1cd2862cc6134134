/*
 * Declares P/Invoke entry points into libvorbisfile using the C calling convention, plus a managed
 * mirror of its vorbis_info struct. Each call takes a native file handle pointer, which is passed
 * first to ov_fopen and last to ov_clear.
 */
using System.Runtime.InteropServices;

public static class VorbisNative
{
	public struct VorbisInfo
	{
		public int Version;

		public int Channels;

		public long Rate;

		public long BitrateUpper;

		public long BitrateNominal;

		public long BitrateLower;

		public long BitrateWindow;

		public nint CodecSetup;
	}

	[DllImport("libvorbisfile.dll", EntryPoint = "ov_fopen", CallingConvention = CallingConvention.Cdecl)]
	public static extern int ov_fopen(string path, nint file);

	[DllImport("libvorbisfile.dll", EntryPoint = "ov_clear", CallingConvention = CallingConvention.Cdecl)]
	public static extern int ov_clear(nint file);

	/// <summary>
	/// Returns 4096 bytes of uninitialised unmanaged memory. The caller owns it and must free it
	/// with Marshal.FreeHGlobal.
	/// </summary>
	public static nint AllocBuffer()
	{
		return Marshal.AllocHGlobal(4096);
	}

	[DllImport("libvorbisfile.dll", EntryPoint = "ov_streams", CallingConvention = CallingConvention.Cdecl)]
	public static extern int ov_streams(nint file);

	[DllImport("libvorbisfile.dll", EntryPoint = "ov_info", CallingConvention = CallingConvention.Cdecl)]
	public static extern nint ov_info(nint file, int link);

	/// <summary>
	/// Returns the bytes written into buffer, 0 at end of stream, or a negative error code.
	/// bitstream receives the current logical stream index.
	/// </summary>
	[DllImport("libvorbisfile.dll", EntryPoint = "ov_read", CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe int ov_read(nint file, byte* buffer, int length, int bigEndian, int wordSize, int signed, out int bitstream);

	[DllImport("libvorbisfile.dll", EntryPoint = "ov_time_seek", CallingConvention = CallingConvention.Cdecl)]
	public static extern int ov_time_seek(nint file, double seconds);

	[DllImport("libvorbisfile.dll", EntryPoint = "ov_time_tell", CallingConvention = CallingConvention.Cdecl)]
	public static extern double ov_time_tell(nint file);
}
