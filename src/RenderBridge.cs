using System;
using System.IO;

/// <summary>
/// The RenderBridge class is a low-level, single-threaded interface to the
/// active renderer. It remembers what is bound so that redundant calls are not
/// forwarded to the renderer.
/// </summary>
public static class RenderBridge {
	/// <summary>
	/// The maximum number of Texture objects that may be bound for rendering.
	/// </summary>
	public static readonly int TextureSlotCount = 8;

#region Contexts
	/// <summary>
	/// Every accessor reads the state from GameLogic.Instance on each call, so all the caches below
	/// belong to whichever game logic is current at that moment.
	/// </summary>
	public static AnimationState GetRenderState() {
		return GameLogic.Instance.RenderState;
	}

	/// <summary>
	/// The underlying renderer object.
	/// </summary>
	public static IRenderer GetNativeApi() {
		return GetRenderState().Target;
	}

	/// <summary>
	/// Responds true if the renderer is not the OpenGL renderer.
	/// </summary>
	public static bool UsesAltBackend() {
		// IsLooping carries the backend choice. SetBackend sets it false for OpenGL and true for
		// every other backend.
		return GetRenderState().IsLooping;
	}

	/// <summary>
	/// Initializes the renderer. Not thread-safe. Must be called before
	/// any other methods.
	/// </summary>
	public static void SetBackend(RendererBackend backend, bool debug) {
		// IsAnimating holds the debug flag. The debug marker and debug group methods do nothing
		// while it is false.
		GetRenderState().IsAnimating = debug;

		if (backend == RendererBackend.OpenGL) {
			GetRenderState().Target = new GlRenderer();
			GetRenderState().IsLooping = false;
		}
		else {
			GetRenderState().Target = new NativeRendererBridge();
			GetRenderState().IsLooping = true;
		}

		// This must run after Target is assigned, since GetNativeApi reads Target.
		GetNativeApi().InitializeRenderer(debug);

		// The caches are cleared last, so the first Set call against the new backend is always
		// forwarded.
		ResetRenderState();
	}

	/// <summary>
	/// Clearing a cache entry makes the next matching Set call reach the backend even when its
	/// argument has not changed. The camera caches (Transform, Model) and viewport caches (Speed,
	/// Bounds) keep their values.
	/// </summary>
	public static void ResetRenderState() {
		GetRenderState().Unit = null;
		GetRenderState().Effect = null;
		GetRenderState().Textures = new Texture[TextureSlotCount];
		GetRenderState().Sprites = new BlendMode[TextureSlotCount];
		GetRenderState().Projection = default(Matrix4);
		GetRenderState().Tint = Color.Black;
		GetRenderState().VertexHandle = IntPtr.Zero;
		GetRenderState().IndexHandle = IntPtr.Zero;
		GetRenderState().ProgramHandle = IntPtr.Zero;
	}

	public static IntPtr QueryNativeHandle(IntPtr window, int width, int height) {
		return GetNativeApi().CreateWindowHandle(window, width, height);
	}

	public static SaveFileInfo RegisterEntry(string name, string path, string version) {
		SaveFileInfo entry = new SaveFileInfo() {
			Handle = IntPtr.Zero,
			Name = name,
			Timestamp = DateTime.MinValue,
			Path = path,
			Version = version
		};
		GetRenderState().Effects.Add(entry);
		GetNativeApi().ReloadShaderIfChanged(entry);
		// Cached bindings are dropped so that the next Set calls are forwarded to the backend
		// again.
		ResetRenderState();
		return entry;
	}

#endregion

#region Core API

	/// <summary>
	/// Create a Texture object from a raw pixel buffer.
	/// </summary>
	public static Texture CreateTextureFromImage(PixelImage bmp) {
		Texture dest = new Texture();
		dest.ImageSizeInPixels = new Index2(bmp.GetWidth(), bmp.GetHeight());
		dest.Size = dest.ImageSizeInPixels.ToVector2();
		dest.BackendTextureObject = GetNativeApi().CreateTexture(
			bmp.Format, bmp.Pixels,
			(uint)bmp.GetWidth(), (uint)bmp.GetHeight());
		// Textures made from images are read-only, so UpdateTexturePixels and CopyTexture reject
		// them as a source.
		dest.writable = false;
		dest.ImageType = bmp.Format;
		return dest;
	}

	public static Texture CreateRenderTarget(int width, int height) {
		Texture dest = new Texture();
		dest.ImageSizeInPixels = new Index2(width, height);
		dest.Size = dest.ImageSizeInPixels.ToVector2();
		dest.BackendTextureObject = GetNativeApi().CreateDynamicTexture((uint)width, (uint)height);
		// Render targets made here are writable and always RGBA, so ReadTexturePixels accepts
		// them.
		dest.writable = true;
		dest.ImageType = PixelFormat.RGBA;
		return dest;
	}

	/// <summary>
	/// Update a region of a writable texture with a raw pixel buffer.
	/// </summary>
	public static void UpdateTexturePixels(Texture texture, int xoffset, int yoffset, int xsize, int ysize, byte[] buffer) {
		if (!texture.writable)
			throw new GameException(ResourceStrings.DecodeString(604507421));
		// The region must end inside the texture. On a 64-pixel-wide texture, xoffset 48 with
		// xsize 16 passes, while xsize 17 throws.
		if (xoffset + xsize > texture.ImageSizeInPixels.X || yoffset + ysize > texture.ImageSizeInPixels.Y)
			throw new GameException(ResourceStrings.DecodeString(604507484));

		GetNativeApi().SetTextureData(
			texture.BackendTextureObject,
			(uint)xoffset, (uint)yoffset,
			(uint)xsize, (uint)ysize,
			buffer);
	}

	/// <summary>
	/// Convert a Texture back into a PixelImage. This maps GPU memory back into
	/// a CPU-readable buffer.
	/// </summary>
	public static PixelImage ReadTexturePixels(Texture texture) {
		if (texture.ImageType != PixelFormat.RGBA)
			throw new GameException(ResourceStrings.DecodeString(604507826));
		// Four bytes per pixel: a 256 x 128 texture needs 131072 bytes.
		byte[] buf = new byte[texture.ImageSizeInPixels.X * texture.ImageSizeInPixels.Y * 4];
		GetNativeApi().GetTextureData(texture.BackendTextureObject, buf);
		// Caches are cleared after the readback so that the following Set calls are forwarded
		// again.
		ResetRenderState();
		return new PixelImage(texture.ImageType, texture.ImageSizeInPixels.X, texture.ImageSizeInPixels.Y, buf);
	}

	public static void CopyTexture(Texture texture, Texture dest) {
		if (!texture.writable)
			throw new GameException(ResourceStrings.DecodeString(604507421));

		GetNativeApi().CopyTextureData(
			texture.BackendTextureObject,
			dest.BackendTextureObject);
	}

	/// <summary>
	/// Free a Texture
	/// </summary>
	public static void DisposeTexture(Texture texture) {
		if (texture.BackendTextureObject != IntPtr.Zero) {
			GetNativeApi().DestroyTexture(texture.BackendTextureObject);
			// Zeroing the handle turns a second call into a no-op.
			texture.BackendTextureObject = IntPtr.Zero;
		}
	}

	/// <summary>
	/// Create a mesh from MeshVertex and ushort index data
	/// </summary>
	public static ScreenLayoutData CreateMesh(MeshVertex[] pVertices, ushort[] pIndices) {
		ScreenLayoutData dest = new ScreenLayoutData();

		GetNativeApi().CreateMesh(
			pVertices, (uint)pVertices.Length,
			pIndices, (uint)pIndices.Length,
			out dest.ThirdPointer, out dest.FirstPointer, out dest.SecondPointer);

		// A static mesh cannot be rewritten, because UpdateMesh throws unless IsActive is set.
		dest.IsActive = false;
		// WidthCells and HeightCells keep the vertex and index capacity. OffsetX and OffsetY keep
		// the counts currently stored, and DrawMesh checks index ranges against OffsetY.
		dest.WidthCells = pVertices.Length;
		dest.HeightCells = pIndices.Length;
		dest.OffsetX = pVertices.Length;
		dest.OffsetY = pIndices.Length;

		return dest;
	}

	/// <summary>
	/// Create a writable mesh for the chosen number of vertices and indices.
	/// </summary>
	public static ScreenLayoutData CreateDynamicMesh(int maxVertexCount, int maxIndexCount) {
		ScreenLayoutData dest = new ScreenLayoutData();

		GetNativeApi().CreateDynamicMesh(
			(uint)maxVertexCount, (uint)maxIndexCount,
			out dest.ThirdPointer, out dest.FirstPointer, out dest.SecondPointer);

		dest.IsActive = true;
		dest.WidthCells = maxVertexCount;
		dest.HeightCells = maxIndexCount;
		// A dynamic mesh starts empty, so DrawMesh(mesh) draws nothing until UpdateMesh stores
		// data.
		dest.OffsetX = 0;
		dest.OffsetY = 0;

		return dest;
	}

	/// <summary>
	/// Write new MeshVertex and ushort index data into a writable mesh
	/// </summary>
	public static void UpdateMesh(ScreenLayoutData buf, MeshVertex[] pVertices, ushort[] pIndices) {
		if (!buf.IsActive)
			throw new GameException(ResourceStrings.DecodeString(604507888));

		GetNativeApi().SetMeshData(
			buf.FirstPointer,
			buf.SecondPointer,
			pVertices, pVertices.Length,
			pIndices, pIndices.Length);

		// The new counts replace the previous ones as the drawable range.
		buf.OffsetX = pVertices.Length;
		buf.OffsetY = pIndices.Length;
	}

	public static void UpdateMesh(ScreenLayoutData buf, GrowableArray<MeshVertex> vertices, GrowableArray<ushort> indices) {
		if (!buf.IsActive)
			throw new GameException(ResourceStrings.DecodeString(604507888));

		GetNativeApi().SetMeshData(
			buf.FirstPointer,
			buf.SecondPointer,
			vertices.GetBuffer(), vertices.Count(),
			indices.GetBuffer(), indices.Count());

		buf.OffsetX = vertices.Count();
		buf.OffsetY = indices.Count();
	}

	public static TextureSprite CreateFontAtlas(int width, int height, float sizeX, float sizeY, bool reliable) {
		if (reliable) {
			throw new NotImplementedException(ResourceStrings.DecodeString(604507697));
		}

		TextureSprite dest = new TextureSprite();
		IntPtr platformTextureHandle;
		dest.Handle = GetNativeApi().CreateRenderTarget(
			(uint)width, (uint)height, reliable, out platformTextureHandle);

		dest.Texture = new Texture();
		dest.Texture.ImageSizeInPixels = new Index2(width, height);
		// Size comes from sizeX and sizeY, not from width and height. SetFontAtlasTarget passes
		// Size to the backend as the target size.
		dest.Texture.Size = new Vector2(sizeX, sizeY);
		dest.Texture.BackendTextureObject = platformTextureHandle;
		dest.Texture.writable = false;
		dest.Texture.ImageType = PixelFormat.RGBA;
		dest.Texture.nonResidentWindow = true;

		return dest;
	}

	/// <summary>
	/// This frees both handles that CreateFontAtlas produced: the texture and the render target.
	/// </summary>
	public static void DisposeFontAtlas(TextureSprite ns) {
		GetNativeApi().DestroyTexture(ns.Texture.BackendTextureObject);
		GetNativeApi().DestroyRenderTarget(ns.Handle);
	}

	public static void SetSpriteTint(GameWindow window, Color flushColor) {
		GetNativeApi().ClearWindow(window.RendererHandle, flushColor);
	}

	public static void SetFontTint(TextureSprite s, Color flushColor) {
		GetNativeApi().ClearRenderTarget(s.Handle, flushColor);
	}

	public static void BeginFontBatch(TextureSprite s) {
		GetNativeApi().ClearDepthBuffer(s.Handle);
	}

	public static void EndFontBatch(TextureSprite s) {
		GetNativeApi().ClearStencilBuffer(s.Handle);
	}

	public static void SetRenderTarget(GameWindow window) {
		// Binding the window that is already current is skipped. Unlike SetFontAtlasTarget, the
		// other caches are kept.
		if (GetRenderState().Unit != window) {
			GetRenderState().Unit = window;
			GetNativeApi().SetRenderTargetToWindow(
				window.RendererHandle,
				window.GetSize().X,
				window.GetSize().Y);
		}
	}

	public static void SetFontAtlasTarget(TextureSprite rt) {
		if (GetRenderState().Unit != rt) {
			// Switching to an atlas target clears every cached binding first, so all later Set
			// calls are forwarded for the new target.
			ResetRenderState();
			GetRenderState().Unit = rt;
			GetNativeApi().SetRenderTarget(
				rt.Handle,
				rt.Texture.Size.X,
				rt.Texture.Size.Y);
		}
	}

	public static void SetBlendEnabled(bool enabled) {
		GetNativeApi().SetBackfaceCullingMode(enabled);
	}

	/// <summary>
	/// Set the depth and stencil mode
	/// </summary>
	public static void SetBlendState(BlendMode2 func) {
		GetNativeApi().SetDepthStencilMode(func);
	}

	/// <summary>
	/// Set the depth transform, for extra parallax scrolling
	/// </summary>
	public static void SetViewportBounds(float inMultiplier, Bounds2 viewport) {
		// Floats are compared exactly, so any difference in the multiplier or in a bound resends
		// the constants.
		if (GetRenderState().Speed != inMultiplier ||
			!BoundsEqual(GetRenderState().Bounds, viewport)) {

			GetRenderState().Speed = inMultiplier;
			GetRenderState().Bounds = viewport;
			// The backend receives the min corner and the size: min (10, 20) with width 300 and
			// height 200 is sent as (10, 20, 300, 200).
			PackedFloat4 r = new PackedFloat4(
				viewport.Min.X, viewport.Min.Y,
				viewport.Width, viewport.Height);
			GetNativeApi().SetPerFrameConstants(inMultiplier,
				r);
		}
	}

	/// <summary>
	/// Set the projection and view matrices
	/// </summary>
	public static void SetTransforms(Matrix4 inProjection, Matrix4 inView) {
		if (GetRenderState().Transform != inProjection ||
			GetRenderState().Model != inView) {

			GetRenderState().Transform = inProjection;
			GetRenderState().Model = inView;
			GetNativeApi().SetPerCameraConstants(
				ref inProjection, ref inView
			);
		}
	}

	/// <summary>
	/// Sets the model matrix and the tint.
	/// </summary>
	public static void SetShaderConstants(Matrix4 inMatrix, Color inTint) {
		// Projection caches the per-mesh matrix here. The camera matrices are cached in Transform
		// and Model.
		if (GetRenderState().Projection != inMatrix ||
			GetRenderState().Tint != inTint) {

			GetRenderState().Projection = inMatrix;
			GetRenderState().Tint = inTint;
			GetNativeApi().SetPerMeshConstants(
				ref inMatrix,
				inTint
			);
		}
	}

	public static void SetProgram(SaveFileInfo program) {
		if (GetRenderState().Effect != program) {
			GetRenderState().Effect = program;
			GetNativeApi().SetShader(program.Handle);
		}
	}

	/// <summary>
	/// tex needs at least TextureSlotCount entries. When any slot differs, all handles are resent,
	/// and every entry must then be non-null because its BackendTextureObject is read.
	/// </summary>
	public static void BindTextures(Texture[] tex) {
		bool changed = false;
		for (int i = 0; i < TextureSlotCount; i++) {
			if (tex[i] != GetRenderState().Textures[i]) {
				GetRenderState().Textures[i] = tex[i];
				changed = true;
			}
		}
		if (changed) {
			IntPtr[] dest = new IntPtr[TextureSlotCount];
			for (int i = 0; i < TextureSlotCount; i++) {
				dest[i] = tex[i].BackendTextureObject;
			}

			GetNativeApi().SetTextures(dest);
		}
	}

	/// <summary>
	/// stip needs at least TextureSlotCount entries. The caller's array itself is handed to the
	/// backend whenever any slot changed.
	/// </summary>
	public static void BindSamplers(BlendMode[] stip) {
		bool changed = false;
		for (int i = 0; i < TextureSlotCount; i++) {
			if (stip[i] != GetRenderState().Sprites[i]) {
				GetRenderState().Sprites[i] = stip[i];
				changed = true;
			}
		}

		if (changed)
		{
			GetNativeApi().SetSamplers(stip);
		}
	}

	/// <summary>
	/// Binds a mesh if needed and draws a range of its indices
	/// </summary>
	public static void DrawMesh(ScreenLayoutData mesh, int numIndices, int startIndex, int baseVertex)
	{
		// A zero count returns before the range check, so an empty draw never throws.
		if (numIndices == 0)
			return;
		// The range is checked against the stored index count. With 36 indices, startIndex 30 with
		// numIndices 12 throws, while numIndices 6 passes.
		if (startIndex + numIndices > mesh.OffsetY)
			throw new GameException(ResourceStrings.DecodeString(604507755));

		// The mesh is rebound only when one of its three handles differs from the cache, and the
		// cache is updated only after SetMesh.
		if (mesh.ThirdPointer != GetRenderState().VertexHandle ||
			mesh.FirstPointer != GetRenderState().IndexHandle ||
			mesh.SecondPointer != GetRenderState().ProgramHandle) {
			GetNativeApi().SetMesh(
				mesh.ThirdPointer,
				mesh.FirstPointer,
				mesh.SecondPointer
			);
			GetRenderState().VertexHandle = mesh.ThirdPointer;
			GetRenderState().IndexHandle = mesh.FirstPointer;
			GetRenderState().ProgramHandle = mesh.SecondPointer;
		}

		GetNativeApi().DrawSubmesh(
			(uint)numIndices,
			(uint)startIndex,
			baseVertex);
	}

	public static void DrawMesh(ScreenLayoutData mesh)
	{
		// Draws every stored index from the start, with no vertex offset.
		DrawMesh(mesh, mesh.OffsetY, 0, 0);
	}

	public static void DrawBatch(GameWindow window, int interval) {
		GetNativeApi().Present(window.WindowHandle, window.RendererHandle, interval);
	}

	public static void DrawSpriteRange(GameWindow window, int width, int height) {
		GetNativeApi().OnWindowResize(window.RendererHandle, width, height);
	}

	public static string EnsureCacheFilePath(string str)
	{
		// Cache files go in a subfolder beside the source file, created on first use. The returned
		// name is the source file name with a suffix appended.
		var root = Path.Combine(
			Path.GetDirectoryName(str),
			ResourceStrings.DecodeString(604507723));
		var name = Path.GetFileName(str);
		if (!Directory.Exists(root)) {
			Directory.CreateDirectory(root);
		}

		return Path.Combine(root, name + ResourceStrings.DecodeString(604508084));
	}

	/// <summary>
	/// Add a debug marker to graphics command captures.
	/// </summary>
	public static void InsertDebugMarker(string str)	{
		if (GetRenderState().IsAnimating) {
			// Queued sprites are flushed first so they are submitted ahead of the marker.
			SpriteBatch.Flush();
			GetNativeApi().InsertDebugMarker(str);
		}
	}

	/// <summary>
	/// Push a debug group to graphics command captures.
	/// </summary>
	public static void PushDebugGroup(string str)  {
		// FrameIndex counts open debug groups and is capped at 100. It only moves while
		// IsAnimating is true.
		if (GetRenderState().FrameIndex >= 100)
			throw new GameException(ResourceStrings.DecodeString(604508073));
		if (GetRenderState().IsAnimating) {
			SpriteBatch.Flush();
			GetNativeApi().BeginDebugRegion(str);
			GetRenderState().FrameIndex++;
		}
	}

	/// <summary>
	/// Pop a debug group to graphics command captures.
	/// </summary>
	public static void PopDebugGroup()  {
		if (GetRenderState().IsAnimating) {
			// With debug on, popping with no open group throws. With debug off, the call does
			// nothing.
			if (GetRenderState().FrameIndex <= 0)
				throw new GameException(ResourceStrings.DecodeString(604508154));
			SpriteBatch.Flush();
			GetNativeApi().EndDebugRegion();
			GetRenderState().FrameIndex--;
		}
	}

	private static bool BoundsEqual(Bounds2 a, Bounds2 b) {
		return a.Min.X == b.Min.X &&
			a.Min.Y == b.Min.Y &&
			a.Max.X == b.Max.X &&
			a.Max.Y == b.Max.Y;
	}
#endregion
}
