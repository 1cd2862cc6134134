/*
 * Implements IRenderer by forwarding calls to exported functions of the native Renderer_D3D11
 * library, declared in the nested NativeRenderer class. InitializeRenderer must run first. It
 * starts the native side, records the debug flag that later gates the marker and region calls, and
 * builds a text listing of graphics adapters. Shader reloading checks a source file's write time
 * and, when a debug flag allows, runs an external compiler through CompileShader. It then reads
 * the compiled vertex and pixel files and hands their bytes to native code. Most other methods
 * pass handles and arrays straight through, adapting only types such as bool to int or arrays to
 * fixed pointers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using SDL2;

public sealed class NativeRendererBridge : IRenderer
{
    /// <summary>
    /// Set by InitializeRenderer and false until then, so InsertDebugMarker, BeginDebugRegion and
    /// EndDebugRegion do nothing before initialization or when debugging is off.
    /// </summary>
    bool debugMode;

    public void InitializeRenderer(bool debugMode)
    {
        this.debugMode = debugMode;
        NativeRenderer.Initialize(debugMode);
        var adapters = new StringBuilder();
        uint adapter = 0;
        while (true)
        {
            // Adapters are probed by index from 0. PtrToStringAnsi returns null for a zero
            // pointer, which ends the loop. With two adapters, indexes 0 and 1 yield text and
            // index 2 stops the loop, leaving two entries.
            string info = Marshal.PtrToStringAnsi(NativeRenderer.GetAdapterInfo(adapter));
            if (info == null)
            {
                break;
            }
            // Each entry is a prefix formatted with the index, then the adapter text and a
            // separator, both taken from decoded resource strings.
            adapters.Append(string.Format(ResourceStrings.DecodeString(604508106), adapter));
            adapters.Append(info + ResourceStrings.DecodeString(604567283));
            adapter++;
        }
        // The whole listing is stored in GameEnvironment.SecondaryFileName; if no adapter text is
        // returned it is an empty string.
        GameEnvironment.SecondaryFileName = adapters.ToString();
    }

    public IntPtr CreateWindowHandle(IntPtr window, int width, int height)
    {
        // SDL fills this struct with platform window data, and its win.window member, the Win32
        // window handle, goes to the native InitializeWindow with the size; the pointer that comes
        // back is returned to the caller.
        var wmInfo = default(SDL.SDL_SysWMinfo);
        SDL.SDL_GetWindowWMInfo(window, ref wmInfo);
        return NativeRenderer.InitializeWindow(wmInfo.info.win.window, width, height);
    }

    public bool ReloadShaderIfChanged(SaveFileInfo shader)
    {
        // Only a write time strictly newer than the recorded Timestamp causes a reload; otherwise
        // nothing is touched and false is returned.
        DateTime lastWrite = File.GetLastWriteTime(shader.Name);
        if (lastWrite > shader.Timestamp)
        {
            if (shader.Handle != IntPtr.Zero)
            {
                NativeRenderer.DestroyShader(shader.Handle);
                // The handle is cleared before anything that can throw. If compiling or reading
                // then fails, the shader holds IntPtr.Zero rather than a destroyed handle, and
                // because Timestamp is only updated at the end, the next call tries again.
                shader.Handle = IntPtr.Zero;
            }
            string directory = Path.GetDirectoryName(shader.Name);
            // Compiled outputs sit beside the source file, named from shader.Path and
            // shader.Version plus the same decoded suffix; those same fields are passed to
            // CompileShader as its target argument.
            string vertexShaderPath = Path.Combine(directory, shader.Path + ResourceStrings.DecodeString(604507945));
            string pixelShaderPath = Path.Combine(directory, shader.Version + ResourceStrings.DecodeString(604507945));
            // Without the CompileShaders flag the compiled files must already exist, or
            // ReadAllBytes throws.
            if (DebugFlags.CompileShaders)
            {
                CompileShader(shader.Name, ResourceStrings.DecodeString(604507938), shader.Path, vertexShaderPath);
                CompileShader(shader.Name, ResourceStrings.DecodeString(604507921), shader.Version, pixelShaderPath);
            }
            byte[] vertexShader = File.ReadAllBytes(vertexShaderPath);
            byte[] pixelShader = File.ReadAllBytes(pixelShaderPath);
            // Byte lengths are passed separately because native code receives only pointers to the
            // array data.
            shader.Handle = NativeRenderer.CreateShader(vertexShader, vertexShader.Length, pixelShader, pixelShader.Length);
            // Storing the file's own write time, not the current time, keeps the next comparison
            // against the exact value seen here.
            shader.Timestamp = lastWrite;
            return true;
        }
        return false;
    }

    public void DestroyShader(IntPtr shader)
    {
        NativeRenderer.DestroyShader(shader);
    }

    public IntPtr CreateTexture(PixelFormat format, byte[] data, uint width, uint height)
    {
        return NativeRenderer.CreateTexture(format, data, width, height);
    }

    public IntPtr CreateDynamicTexture(uint width, uint height)
    {
        return NativeRenderer.CreateDynamicTexture(width, height);
    }

    public void SetTextureData(IntPtr texture, uint x, uint y, uint width, uint height, byte[] data)
    {
        NativeRenderer.SetTextureData(texture, x, y, width, height, data);
    }

    /// <summary>
    /// Native code writes into the caller's array, and no length goes with it, so the caller must
    /// size the array for the texture's data.
    /// </summary>
    public void GetTextureData(IntPtr texture, byte[] data)
    {
        NativeRenderer.GetTextureData(texture, data);
    }

    /// <summary>
    /// Unlike GetTextureData, the destination is a raw pointer, which the caller must keep valid
    /// for the duration of the call.
    /// </summary>
    public void CopyTextureData(IntPtr texture, IntPtr data)
    {
        NativeRenderer.CopyTextureData(texture, data);
    }

    public void DestroyTexture(IntPtr texture)
    {
        NativeRenderer.DestroyTexture(texture);
    }

    public void CreateMesh(MeshVertex[] vertices, uint numVertices, ushort[] indexes, uint numIndexes, out IntPtr meshHandle, out IntPtr vertexBuffer, out IntPtr indexBuffer)
    {
        // All three out handles come back from native code; SetMesh later takes meshHandle and
        // vertexBuffer, and SetMeshData takes the same pair.
        NativeRenderer.CreateMesh(vertices, numVertices, indexes, numIndexes, out meshHandle, out vertexBuffer, out indexBuffer);
    }

    public void CreateDynamicMesh(uint maxVertices, uint maxIndices, out IntPtr meshHandle, out IntPtr vertexBuffer, out IntPtr indexBuffer)
    {
        // Only capacities are given here, with no data; contents are supplied later through
        // SetMeshData using the returned handles.
        NativeRenderer.CreateDynamicMesh(maxVertices, maxIndices, out meshHandle, out vertexBuffer, out indexBuffer);
    }

    public unsafe void SetMeshData(IntPtr meshHandle, IntPtr vertexBuffer, MeshVertex[] vertices, int numVertices, ushort[] indices, int numIndices)
    {
        // fixed pins both arrays so the garbage collector cannot move them while native code reads
        // through the pointers; a null or empty array gives a null pointer. Counts are passed
        // separately, so they, not the array lengths, tell native code how many elements to read.
        fixed (MeshVertex* vertexData = vertices)
        {
            fixed (ushort* indexData = indices)
            {
                NativeRenderer.SetMeshData(meshHandle, vertexBuffer, vertexData, numVertices, indexData, numIndices);
            }
        }
    }

    public IntPtr CreateRenderTarget(uint width, uint height, bool enableAntialiasing, out IntPtr textureHandle)
    {
        // The native function takes an int flag, so true becomes 1 and false becomes 0.
        return NativeRenderer.CreateRenderTarget(width, height, enableAntialiasing ? 1 : 0, out textureHandle);
    }

    public void DestroyRenderTarget(IntPtr handle)
    {
        NativeRenderer.DestroyRenderTarget(handle);
    }

    public void ClearWindow(IntPtr window, Color color)
    {
        // Color goes by ref so native code receives an address; that address is this method's
        // parameter copy, so the caller's value is untouched.
        NativeRenderer.ClearWindow(window, ref color);
    }

    public void ClearRenderTarget(IntPtr renderTarget, Color color)
    {
        NativeRenderer.ClearRenderTarget(renderTarget, ref color);
    }

    public void ClearDepthBuffer(IntPtr renderTarget)
    {
        NativeRenderer.ClearDepthBuffer(renderTarget);
    }

    public void ClearStencilBuffer(IntPtr renderTarget)
    {
        NativeRenderer.ClearStencilBuffer(renderTarget);
    }

    public void SetRenderTargetToWindow(IntPtr window, float x, float y)
    {
        NativeRenderer.SetRenderTargetToWindow(window, x, y);
    }

    public void SetRenderTarget(IntPtr renderTarget, float x, float y)
    {
        NativeRenderer.SetRenderTarget(renderTarget, x, y);
    }

    public void SetBackfaceCullingMode(bool enabled)
    {
        NativeRenderer.SetBackfaceCullingMode(enabled);
    }

    public void SetDepthStencilMode(BlendMode2 mode)
    {
        NativeRenderer.SetDepthStencilMode(mode);
    }

    public void SetShader(IntPtr shader)
    {
        NativeRenderer.SetShader(shader);
    }

    public void SetTextures(IntPtr[] textureHandles)
    {
        NativeRenderer.SetTextures(textureHandles);
    }

    public void SetSamplers(BlendMode[] samplers)
    {
        NativeRenderer.SetSamplers(samplers);
    }

    public void SetPerFrameConstants(float time, PackedFloat4 frameState)
    {
        NativeRenderer.SetPerFrameConstants(time, frameState);
    }

    public void SetPerCameraConstants(ref Matrix4 worldToCameraMatrix, ref Matrix4 cameraToClipMatrix)
    {
        NativeRenderer.SetPerCameraConstants(ref worldToCameraMatrix, ref cameraToClipMatrix);
    }

    public void SetPerMeshConstants(ref Matrix4 meshToWorldMatrix, Color materialColor)
    {
        NativeRenderer.SetPerMeshConstants(ref meshToWorldMatrix, ref materialColor);
    }

    public void SetMesh(IntPtr mesh, IntPtr meshHandle, IntPtr vertexBuffer)
    {
        NativeRenderer.SetMesh(meshHandle, vertexBuffer);
    }

    public void DrawSubmesh(uint firstTriangle, uint numTriangles, int baseVertex)
    {
        NativeRenderer.DrawSubmesh(firstTriangle, numTriangles, baseVertex);
    }

    public void Present(IntPtr renderer, IntPtr window, int vsyncInterval)
    {
        // The int interval is converted to uint for the native call, so 0 and 1 pass unchanged,
        // while -1 would arrive as 4294967295.
        NativeRenderer.Present(window, (uint)vsyncInterval);
    }

    public void OnWindowResize(IntPtr window, int width, int height)
    {
        NativeRenderer.OnWindowResize(window, width, height);
    }

    public void SetTextureDebugName(IntPtr texture, string name)
    {
        NativeRenderer.SetTextureDebugName(texture, name);
    }

    public void InsertDebugMarker(string name)
    {
        // Markers and regions are skipped entirely unless InitializeRenderer received true.
        if (debugMode)
        {
            NativeRenderer.InsertDebugMarker(name);
        }
    }

    public void BeginDebugRegion(string name)
    {
        if (debugMode)
        {
            NativeRenderer.BeginDebugRegion(name);
        }
    }

    /// <summary>
    /// BeginDebugRegion and EndDebugRegion check the same flag, so begin and end calls stay paired
    /// as long as debugMode does not change between them.
    /// </summary>
    public void EndDebugRegion()
    {
        if (debugMode)
        {
            NativeRenderer.EndDebugRegion();
        }
    }

    /// <summary>
    /// Runs an external compiler on one source file with an entry point and target. It writes the
    /// compiler's combined output to a log at the cache path derived from outputPath and reports
    /// success by a zero exit code.
    /// </summary>
    static bool CompileShader(string sourcePath, string entryPoint, string target, string outputPath)
    {
        var startInfo = new ProcessStartInfo();
        startInfo.FileName = ResourceStrings.DecodeString(604507908);
        // The template receives outputPath twice, filling two separate placeholders.
        startInfo.Arguments = string.Format(ResourceStrings.DecodeString(604516542), sourcePath, entryPoint, target, outputPath, outputPath);
        // Redirecting the streams requires UseShellExecute to be false; CreateNoWindow keeps a
        // console window from opening.
        startInfo.UseShellExecute = false;
        startInfo.RedirectStandardOutput = true;
        startInfo.RedirectStandardError = true;
        startInfo.CreateNoWindow = true;
        var process = Process.Start(startInfo);
        var output = new StringBuilder();
        // Stdout is read a line at a time until end of stream while stderr is read in the
        // background. The log holds both in one text.
        var errorText = process.StandardError.ReadToEndAsync();
        // Reading stderr concurrently keeps the compiler from stalling on a full stderr pipe while
        // this thread waits on stdout. EndOfStream blocks until a line arrives or the pipe closes.
        do
        {
            if (!process.StandardOutput.EndOfStream)
            {
                output.Append(process.StandardOutput.ReadLine());
                output.Append('\n');
            }
        } while (!process.StandardOutput.EndOfStream);
        // Result waits for stderr to finish, so the log holds every stdout line first and then all
        // of stderr, not interleaved.
        output.Append(errorText.Result);
        process.WaitForExit();
        // The log is written whether or not compilation succeeded, before the exit code is
        // checked.
        File.WriteAllText(RenderBridge.EnsureCacheFilePath(outputPath), output.ToString());
        return process.ExitCode == 0;
    }

    /// <summary>
    /// Declares the Renderer_D3D11 exports, each with the Cdecl convention. Parameters of type bool
    /// use default marshalling as a 4-byte Win32 BOOL, and byte arrays are pinned for the length of
    /// each call.
    /// </summary>
    static class NativeRenderer
    {
        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Initialize(bool debugMode);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr InitializeWindow(IntPtr window, int width, int height);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetAdapterInfo(uint adapter);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreateShader(byte[] vertexShader, int vertexShaderSize, byte[] pixelShader, int pixelShaderSize);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DestroyShader(IntPtr shader);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreateTexture(PixelFormat format, byte[] data, uint width, uint height);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreateDynamicTexture(uint width, uint height);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTextureData(IntPtr texture, uint x, uint y, uint width, uint height, byte[] data);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetTextureData(IntPtr texture, byte[] data);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CopyTextureData(IntPtr texture, IntPtr data);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DestroyTexture(IntPtr texture);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateMesh(MeshVertex[] vertices, uint numVertices, ushort[] indexes, uint numIndexes, out IntPtr meshHandle, out IntPtr vertexBuffer, out IntPtr indexBuffer);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateDynamicMesh(uint maxVertices, uint maxIndices, out IntPtr meshHandle, out IntPtr vertexBuffer, out IntPtr indexBuffer);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public unsafe static extern void SetMeshData(IntPtr meshHandle, IntPtr vertexBuffer, MeshVertex* vertices, int numVertices, ushort* indices, int numIndices);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreateRenderTarget(uint width, uint height, int enableAntialiasing, out IntPtr textureHandle);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DestroyRenderTarget(IntPtr handle);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClearWindow(IntPtr window, ref Color color);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClearRenderTarget(IntPtr renderTarget, ref Color color);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClearDepthBuffer(IntPtr renderTarget);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClearStencilBuffer(IntPtr renderTarget);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRenderTargetToWindow(IntPtr window, float x, float y);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRenderTarget(IntPtr renderTarget, float x, float y);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBackfaceCullingMode(bool enabled);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDepthStencilMode(BlendMode2 mode);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetShader(IntPtr shader);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTextures(IntPtr[] textureHandles);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSamplers(BlendMode[] samplers);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPerFrameConstants(float time, PackedFloat4 frameState);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPerCameraConstants(ref Matrix4 worldToCameraMatrix, ref Matrix4 cameraToClipMatrix);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPerMeshConstants(ref Matrix4 meshToWorldMatrix, ref Color materialColor);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMesh(IntPtr meshHandle, IntPtr vertexBuffer);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DrawSubmesh(uint firstTriangle, uint numTriangles, int baseVertex);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Present(IntPtr window, uint vsyncInterval);

        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void OnWindowResize(IntPtr window, int width, int height);

        /// <summary>
        /// The texture name is marshalled as an ANSI string, while the marker and region names
        /// below are sent as UTF-16 wide strings.
        /// </summary>
        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTextureDebugName(IntPtr texture, [MarshalAs(UnmanagedType.LPStr)] string name);
        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void InsertDebugMarker([MarshalAs(UnmanagedType.LPWStr)] string name);
        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void BeginDebugRegion([MarshalAs(UnmanagedType.LPWStr)] string name);
        [DllImport("Renderer_D3D11", CallingConvention = CallingConvention.Cdecl)]
        public static extern void EndDebugRegion();
    }
}
