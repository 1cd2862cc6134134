/*
 * P/Invoke bindings to SDL2_image using the cdecl convention. Native functions that take only
 * pointers and integers are public as they stand; those that take a string are private and reached
 * through wrappers that append a null character and encode the string as UTF-8 bytes. Pointer
 * results are returned raw, and callers are responsible for freeing any surface or texture they
 * receive.
 */
using System;
using System.Runtime.InteropServices;

public static partial class SdlImageNative
{
    /// <summary>
    /// String arguments are passed as null-terminated UTF-8 byte arrays, so the native side receives
    /// UTF-8 paths.
    /// </summary>
    private const string NativeLibrary = "SDL2_image.dll";

    /// <summary>
    /// Returns a pointer to a version structure inside the library; GetLinkedVersion reads it.
    /// </summary>
    [DllImport(NativeLibrary, EntryPoint = "IMG_LinkedVersion", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr IMG_LinkedVersion();

    [DllImport(NativeLibrary, EntryPoint = "IMG_Init", CallingConvention = CallingConvention.Cdecl)]
    public static extern int IMG_Init(ImageFormats flags);

    [DllImport(NativeLibrary, EntryPoint = "IMG_Quit", CallingConvention = CallingConvention.Cdecl)]
    public static extern void IMG_Quit();

    [DllImport(NativeLibrary, EntryPoint = "IMG_Load", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr IMG_Load(byte[] file);

    /// <summary>
    /// A nonzero freesrc lets SDL close the source RWops after reading.
    /// </summary>
    [DllImport(NativeLibrary, EntryPoint = "IMG_Load_RW", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr IMG_Load_RW(IntPtr src, int freesrc);

    [DllImport(NativeLibrary, EntryPoint = "IMG_LoadTyped_RW", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr IMG_LoadTyped_RW(IntPtr src, int freesrc, byte[] type);

    [DllImport(NativeLibrary, EntryPoint = "IMG_LoadTexture", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr IMG_LoadTexture(IntPtr renderer, byte[] file);

    [DllImport(NativeLibrary, EntryPoint = "IMG_LoadTexture_RW", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr IMG_LoadTexture_RW(IntPtr renderer, IntPtr src, int freesrc);

    [DllImport(NativeLibrary, EntryPoint = "IMG_LoadTextureTyped_RW", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr IMG_LoadTextureTyped_RW(IntPtr renderer, IntPtr src, int freesrc, byte[] type);

    [DllImport(NativeLibrary, EntryPoint = "IMG_InvertAlpha", CallingConvention = CallingConvention.Cdecl)]
    public static extern int IMG_InvertAlpha(int on);

    /// <summary>
    /// Unlike the byte-array wrappers, the XPM lines are marshalled as ANSI C strings.
    /// </summary>
    [DllImport(NativeLibrary, EntryPoint = "IMG_ReadXPMFromArray", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr IMG_ReadXPMFromArray([In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] xpm);

    [DllImport(NativeLibrary, EntryPoint = "IMG_SavePNG", CallingConvention = CallingConvention.Cdecl)]
    private static extern int IMG_SavePNG(IntPtr surface, byte[] file);

    [DllImport(NativeLibrary, EntryPoint = "IMG_SavePNG_RW", CallingConvention = CallingConvention.Cdecl)]
    public static extern int IMG_SavePNG_RW(IntPtr surface, IntPtr dst, int freedst);

    [DllImport(NativeLibrary, EntryPoint = "IMG_SaveJPG", CallingConvention = CallingConvention.Cdecl)]
    private static extern int IMG_SaveJPG(IntPtr surface, byte[] file, int quality);

    [DllImport(NativeLibrary, EntryPoint = "IMG_SaveJPG_RW", CallingConvention = CallingConvention.Cdecl)]
    public static extern int IMG_SaveJPG_RW(IntPtr surface, IntPtr dst, int freedst, int quality);

    /// <summary>
    /// Fills a fixed 2.0.2 instead of asking the library; GetLinkedVersion reports what is actually
    /// loaded.
    /// </summary>
    public static void GetCompiledVersion(out SDL2.SDL.SDL_version version)
    {
        version.major = 2;
        version.minor = 0;
        version.patch = 2;
    }

    public static SDL2.SDL.SDL_version GetLinkedVersion()
    {
        // Marshal.PtrToStructure copies the structure out of native memory into a managed value.
        return (SDL2.SDL.SDL_version)Marshal.PtrToStructure(IMG_LinkedVersion(), typeof(SDL2.SDL.SDL_version));
    }

    /// <summary>
    /// Returns IntPtr.Zero when loading fails; SDL_GetError then holds the reason.
    /// </summary>
    public static IntPtr Load(string file)
    {
        return IMG_Load(System.Text.Encoding.UTF8.GetBytes(file + "\0"));
    }

    public static IntPtr LoadTyped(IntPtr src, int freesrc, string type)
    {
        return IMG_LoadTyped_RW(src, freesrc, System.Text.Encoding.UTF8.GetBytes(type + "\0"));
    }

    public static IntPtr LoadTexture(IntPtr renderer, string file)
    {
        return IMG_LoadTexture(renderer, System.Text.Encoding.UTF8.GetBytes(file + "\0"));
    }

    public static IntPtr LoadTextureTyped(IntPtr renderer, IntPtr src, int freesrc, string type)
    {
        return IMG_LoadTextureTyped_RW(renderer, src, freesrc, System.Text.Encoding.UTF8.GetBytes(type + "\0"));
    }

    /// <summary>
    /// Returns SDL_image's integer status unchanged: 0 on success, negative on failure.
    /// </summary>
    public static int SavePng(IntPtr surface, string file)
    {
        return IMG_SavePNG(surface, System.Text.Encoding.UTF8.GetBytes(file + "\0"));
    }

    /// <summary>
    /// quality is passed through unchecked.
    /// </summary>
    public static int SaveJpg(IntPtr surface, string file, int quality)
    {
        return IMG_SaveJPG(surface, System.Text.Encoding.UTF8.GetBytes(file + "\0"), quality);
    }
}
