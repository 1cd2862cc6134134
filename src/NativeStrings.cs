using System;
using System.Runtime.InteropServices;

/// <summary>
/// Keeps a debug callback delegate in a static field so it stays reachable; the handler reads
/// length characters from message.
/// </summary>
public static class NativeStrings
{
	public static readonly GlLoader.DebugCallback AnsiReader = OnDebugMessage;

	private static void OnDebugMessage (GlLoader.GlEnum source, GlLoader.GlEnum type, uint id, GlLoader.GlEnum severity, int length, IntPtr message, IntPtr userParam)
	{
		Marshal.PtrToStringAnsi (message, length);
	}
}
