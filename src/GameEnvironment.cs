/*
 * Holds process-wide settings and handles as public static fields shared by the whole program. The
 * file names are resolved and the SDL timer frequency is read once, when the type initializes.
 */
using System.IO;
using SDL2;

public static class GameEnvironment
{
	public static bool StartupFlag;

	public static string DataDirectory;

	public static Platform PlatformKind = Platform.Unknown;

	public static string PrimaryFileName = ResourceStrings.DecodeString(604523923);

	public static string SecondaryFileName = ResourceStrings.DecodeString(604524014);

	public static ulong PerformanceFrequency = SDL.SDL_GetPerformanceFrequency();

	public static Xorshift128Plus CurrentSession;

	public static RobustFileWriter LogWriter = new RobustFileWriter();

	public static bool HasPendingReset = false;

	public static bool IsOffline = false;

	public static bool IsHeadless = false;

	public static bool IsFullscreen = false;

	/// <summary>
	/// DataDirectory must be set first, because Path.Combine throws on a null path.
	/// </summary>
	public static string GetDataFilePath()
	{
		return Path.Combine(DataDirectory, ResourceStrings.DecodeString(604523971));
	}
}
