/*
 * Drives an OpenGL 3.3 core context created through SDL. InitializeRenderer sets the context
 * attributes and the shader header paths. CreateWindowHandle creates the one context, loads the GL
 * functions and builds the shared uniform buffers and samplers. The remaining methods create
 * textures, meshes, render targets and shader programs, and set per-draw state. GL object names
 * travel as IntPtr values, widened through long and narrowed back through int to uint.
 * currentFramebuffer holds the target chosen by the last SetRenderTarget* call, and each method
 * that binds another framebuffer binds it again before returning normally.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using SDL2;
#pragma warning disable 169

public sealed class GlRenderer : IRenderer
{
	#region Fields

	/// <summary>
	/// Set by the first CreateWindowHandle call, so every later call skips context creation.
	/// </summary>
	bool contextCreated;
	/// <summary>
	/// Copied from InitializeRenderer's argument; the debug output setup in CreateWindowHandle is
	/// keyed off DebugFlags.GlDebugOutput instead.
	/// </summary>
	bool debugContext;

	/// <summary>
	/// Buffer names bound to uniform binding points 0, 1 and 2 in CreateWindowHandle and refilled
	/// by the SetPer*Constants methods.
	/// </summary>
	uint frameUniformBuffer;
	uint matrixUniformBuffer;
	uint objectUniformBuffer;

	/// <summary>
	/// Sampler objects made once per context; GetSampler maps each BlendMode value to one of them.
	/// </summary>
	uint nearestClampSampler;
	uint nearestRepeatSampler;
	uint linearClampSampler;
	uint linearRepeatSampler;

	/// <summary>
	/// Last interval passed to Present; it starts at 0, and SDL is only called when a caller passes
	/// a different value.
	/// </summary>
	int swapInterval;
	/// <summary>
	/// Framebuffer name of the current render target, with 0 meaning the window.
	/// </summary>
	uint currentFramebuffer = 0;


	/// <summary>
	/// Paths of the header sources that CompileShader places before every vertex or fragment
	/// shader; InitializeRenderer must set them before any shader is built.
	/// </summary>
	string vertexHeaderPath;
	string fragmentHeaderPath;

	#endregion

	/// <summary>
	/// SDL reads these attributes when it creates the context, so this must run before
	/// CreateWindowHandle. It requests an OpenGL 3.3 core profile with double buffering, plus a
	/// debug context when debug is true.
	/// </summary>
	public void InitializeRenderer(bool debug)
	{
		debugContext = debug;
		SDL.SDL_GL_SetAttribute(SDL.SDL_GLattr.SDL_GL_CONTEXT_MAJOR_VERSION, 3);
		SDL.SDL_GL_SetAttribute(SDL.SDL_GLattr.SDL_GL_CONTEXT_MINOR_VERSION, 3);
		SDL.SDL_GL_SetAttribute(SDL.SDL_GLattr.SDL_GL_CONTEXT_PROFILE_MASK, (int)SDL.SDL_GLprofile.SDL_GL_CONTEXT_PROFILE_CORE);
		SDL.SDL_GL_SetAttribute(SDL.SDL_GLattr.SDL_GL_DOUBLEBUFFER, 1);
		if(debug) SDL.SDL_GL_SetAttribute(SDL.SDL_GLattr.SDL_GL_CONTEXT_FLAGS, (int)SDL.SDL_GLcontext.SDL_GL_CONTEXT_DEBUG_FLAG);
		// Both headers sit in the same content folder as the shader sources that
		// ReloadShaderIfChanged builds, using the same folder string.
		vertexHeaderPath = Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604545162), ResourceStrings.DecodeString(604516502));
		fragmentHeaderPath = Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604545162), ResourceStrings.DecodeString(604516482));
	}

	/// <summary>
	/// SDL_GL_CreateContext makes the new context current, and GlLoader.Load needs that before it
	/// can resolve any function.
	/// </summary>
	public IntPtr CreateWindowHandle(IntPtr window, int width, int height)
	{
		if(!contextCreated)
		{
			contextCreated = true;

			var context = SDL.SDL_GL_CreateContext(window);

			GlLoader.Load();
			var vendor = Marshal.PtrToStringAnsi(GlLoader.GetString(GlLoader.StringName.GL_VENDOR));
			var renderer = Marshal.PtrToStringAnsi(GlLoader.GetString(GlLoader.StringName.GL_RENDERER));
			var version = Marshal.PtrToStringAnsi(GlLoader.GetString(GlLoader.StringName.GL_VERSION));
			GameEnvironment.SecondaryFileName = string.Format(ResourceStrings.DecodeString(604516590), vendor, renderer, version);

			// Synchronous output delivers each message during the call that caused it. The first
			// filter turns every message on, and the next two turn low and notification severity
			// off again; later filters override earlier ones, so this order matters.
			if(DebugFlags.GlDebugOutput)
			{
				GlLoader.Enable(GlLoader.Capability.GL_DEBUG_OUTPUT_SYNCHRONOUS);
				GlLoader.DebugMessageControl(
					GlLoader.GlEnum.GL_DONT_CARE, 
					GlLoader.GlEnum.GL_DONT_CARE,
					GlLoader.GlEnum.GL_DONT_CARE,
					0,
					null,
					true);
				GlLoader.DebugMessageControl(
					GlLoader.GlEnum.GL_DONT_CARE,
					GlLoader.GlEnum.GL_DONT_CARE,
					GlLoader.GlEnum.GL_DEBUG_SEVERITY_LOW_ARB,
					0,
					null,
					false);
				GlLoader.DebugMessageControl(
					GlLoader.GlEnum.GL_DONT_CARE,
					GlLoader.GlEnum.GL_DONT_CARE,
					GlLoader.GlEnum.GL_DEBUG_SEVERITY_NOTIFICATION_ARB,
					0,
					null,
					false);
				GlLoader.DebugMessageCallback(NativeStrings.AnsiReader, IntPtr.Zero);
			}

			// Colour is blended as src*1 + dst*(1 - srcAlpha), the usual over operator for colours
			// premultiplied by alpha. Alpha values are added, so a source alpha of 0.5 over 0.5
			// gives 1.
			GlLoader.Enable(GlLoader.Capability.GL_BLEND);
			GlLoader.BlendEquation(GlLoader.GlEnum.GL_FUNC_ADD);
			GlLoader.BlendFuncSeparate(GlLoader.GlEnum.GL_ONE, GlLoader.GlEnum.GL_ONE_MINUS_SRC_ALPHA, GlLoader.GlEnum.GL_ONE, GlLoader.GlEnum.GL_ONE);
			// Culling starts off until SetBackfaceCullingMode turns it on.
			GlLoader.Disable(GlLoader.Capability.GL_CULL_FACE);

			// Each buffer is sized from the marshalled size of its struct, so adding a field to a
			// struct grows its buffer with it.
			frameUniformBuffer = CreateUniformBuffer(Marshal.SizeOf<FrameUniforms>(), 0);
			matrixUniformBuffer = CreateUniformBuffer(Marshal.SizeOf<MatrixUniforms>(), 1);
			objectUniformBuffer = CreateUniformBuffer(Marshal.SizeOf<ObjectUniforms>(), 2);

			// These are bound per unit in SetSamplers and override the filter and wrap set on each
			// texture.
			nearestClampSampler = CreateSampler(GlLoader.GlEnum.GL_NEAREST, GlLoader.GlEnum.GL_CLAMP_TO_EDGE);
			nearestRepeatSampler = CreateSampler(GlLoader.GlEnum.GL_NEAREST, GlLoader.GlEnum.GL_REPEAT);
			linearClampSampler = CreateSampler(GlLoader.GlEnum.GL_LINEAR, GlLoader.GlEnum.GL_CLAMP_TO_EDGE);
			linearRepeatSampler = CreateSampler(GlLoader.GlEnum.GL_LINEAR, GlLoader.GlEnum.GL_REPEAT);
			
			return context;
		}
		else
		{
			return IntPtr.Zero; // We only support a single window
		}
	}

	/// <summary>
	/// Allocates size bytes with no initial data and attaches the whole buffer to the given binding
	/// point. The buffer is left bound to GL_UNIFORM_BUFFER.
	/// </summary>
	private static uint CreateUniformBuffer(
		int           size, 
		uint a_bindingPoint)
	{
		uint buf;
		GlLoader.GenBuffers(1, out buf);

		GlLoader.BindBuffer(GlLoader.GlEnum.GL_UNIFORM_BUFFER, buf);
		GlLoader.BufferData(GlLoader.GlEnum.GL_UNIFORM_BUFFER, size, IntPtr.Zero, GlLoader.GlEnum.GL_STREAM_DRAW);

		GlLoader.BindBufferBase(GlLoader.GlEnum.GL_UNIFORM_BUFFER, a_bindingPoint, buf);
		return buf;
	}

	/// <summary>
	/// Minification and magnification share one filter, and neither GL_NEAREST nor GL_LINEAR
	/// minification reads mipmap levels. Only the S and T wrap modes are set, which is all a 2D
	/// texture uses.
	/// </summary>
	private static uint CreateSampler(
		GlLoader.GlEnum filter, 
		GlLoader.GlEnum wrap)
	{
		uint samp;
		GlLoader.GenSamplers(1, out samp);

		GlLoader.SamplerParameteri(samp, GlLoader.GlEnum.GL_TEXTURE_MIN_FILTER, (int)filter);
		GlLoader.SamplerParameteri(samp, GlLoader.GlEnum.GL_TEXTURE_MAG_FILTER, (int)filter);
		GlLoader.SamplerParameteri(samp, GlLoader.GlEnum.GL_TEXTURE_WRAP_S, (int)wrap);
		GlLoader.SamplerParameteri(samp, GlLoader.GlEnum.GL_TEXTURE_WRAP_T, (int)wrap);

		return samp;
	}

	/// <summary>
	/// The vertex source path comes from shader.Path and the fragment path from shader.Version,
	/// each with the same suffix, in the shader folder. The newer of the two write times is
	/// compared with shader.Timestamp. File.GetLastWriteTime returns a fixed early date for a
	/// missing file instead of throwing.
	/// </summary>
	public bool ReloadShaderIfChanged(
		SaveFileInfo shader)
	{
		var vertexPath = Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604545162), shader.Path + ResourceStrings.DecodeString(604516392));
		var fragmentPath = Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604545162), shader.Version + ResourceStrings.DecodeString(604516392));
		var lastWrite = new DateTime(Math.Max(File.GetLastWriteTime(vertexPath).Ticks, File.GetLastWriteTime(fragmentPath).Ticks));

		// The timestamp is stored before building, so a program that fails is not retried until
		// one of the files is written again. True is returned whenever the files are newer, even
		// when the build fails, and in that case the old Handle stays in place.
		if(lastWrite > shader.Timestamp)
		{
			shader.Timestamp = lastWrite;

			var program = BuildProgram(vertexPath, fragmentPath);
			if(program != 0)
			{
				if(shader.Handle != IntPtr.Zero)
					DestroyShader(shader.Handle);
				// The program name goes into Handle widened through long; DestroyShader and
				// SetShader narrow it back.
				shader.Handle = (IntPtr)(long)program;
			}

			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Returns a linked program name, or 0 if either shader fails to compile or the link fails,
	/// after deleting the objects it created along the way.
	/// </summary>
	private uint BuildProgram(
		string vertexPath, 
		string fragmentPath)
	{
		uint vertexShader = CompileShader(GlLoader.ShaderType.GL_VERTEX_SHADER, vertexPath);
		uint fragmentShader = CompileShader(GlLoader.ShaderType.GL_FRAGMENT_SHADER, fragmentPath);

		if(vertexShader == 0 || fragmentShader == 0) 
		{
			// One of these names may be 0, which glDeleteShader ignores, so both can always be
			// passed.
			GlLoader.DeleteShader(vertexShader); 
			GlLoader.DeleteShader(fragmentShader);
			return 0;
		}

		uint prog = GlLoader.CreateProgram();
		GlLoader.AttachShader(prog, vertexShader); 
		GlLoader.AttachShader(prog, fragmentShader);

		// Attribute locations are fixed before linking so they match indices 0 to 4 in
		// UploadMesh's VertexAttribPointer calls, which use the same name strings.
		GlLoader.BindAttribLocation(prog, 0, ResourceStrings.DecodeString(604516380));
		GlLoader.BindAttribLocation(prog, 1, ResourceStrings.DecodeString(604516365));
		GlLoader.BindAttribLocation(prog, 2, ResourceStrings.DecodeString(604516352));
		GlLoader.BindAttribLocation(prog, 3, ResourceStrings.DecodeString(604516464));
		GlLoader.BindAttribLocation(prog, 4, ResourceStrings.DecodeString(604516448));

		GlLoader.LinkProgram(prog);

		// Deleting the shaders after linking only flags them; GL keeps them while they are
		// attached, so they are freed together with the program.
		GlLoader.DeleteShader(vertexShader);
		GlLoader.DeleteShader(fragmentShader);

		int linked;
		GlLoader.GetProgramiv(prog, GlLoader.GlEnum.GL_LINK_STATUS, out linked); bool success = linked == 1;

		// The link log is written through EnsureCacheFilePath(fragmentPath), the same call
		// CompileShader makes for the fragment shader's log.
		if(DebugFlags.ShaderLog)
		{
			int len;
			GlLoader.GetProgramiv(prog, GlLoader.GlEnum.GL_INFO_LOG_LENGTH, out len);
			var infoLog = new StringBuilder(len);
			GlLoader.GetProgramInfoLog(prog, len, out len, infoLog);
			var s = infoLog.ToString();

			// An empty log from a successful step is replaced by a fixed resource string, so the
			// file is never left empty.
			if(success && infoLog.Length == 0)
				s = ResourceStrings.DecodeString(604534356);
			
			File.WriteAllText(RenderBridge.EnsureCacheFilePath(fragmentPath), s);
		}

		if(!success)
		{
			GlLoader.DeleteProgram(prog); 
			return 0; 
		}

		// The program is made current first because glUniform1i writes to the program in use.
		GlLoader.UseProgram(prog);

		// Sampler uniform i is tied to texture unit i, matching the unit loop in SetTextures.
		for(int i = 0; i < RenderBridge.TextureSlotCount; ++i)
		{
			// Each sampler uniform is named by a fixed prefix plus its unit number. GL ignores
			// location -1, so a shader that leaves out a unit still builds.
			int location = GlLoader.GetUniformLocation(prog, ResourceStrings.DecodeString(604516436) + i); 
			GlLoader.Uniform1i(location, i);
		}

		// Blocks 0, 1 and 2 pair with the frame, matrix and object uniform buffers created in
		// CreateWindowHandle.
		uint blockIndex;
		blockIndex = GlLoader.GetUniformBlockIndex(prog, ResourceStrings.DecodeString(604516426)); 
		GlLoader.UniformBlockBinding(prog, blockIndex, 0);

		blockIndex = GlLoader.GetUniformBlockIndex(prog, ResourceStrings.DecodeString(604516795));
		GlLoader.UniformBlockBinding(prog, blockIndex, 1);

		blockIndex = GlLoader.GetUniformBlockIndex(prog, ResourceStrings.DecodeString(604516779));
		GlLoader.UniformBlockBinding(prog, blockIndex, 2);

		return prog;
	}

	/// <summary>
	/// Compiles the stage's shared header followed by the file at path, passed as two source
	/// strings, and returns the shader name or 0.
	/// </summary>
	private uint CompileShader(
		GlLoader.ShaderType type, 
		string          path)
	{
		// A missing source writes a note naming the path to its log file and returns 0 before any
		// shader is created. The header is read only after this check, and a missing header makes
		// File.ReadAllText throw.
		if(!File.Exists(path)) 
		{ 
			File.WriteAllText(RenderBridge.EnsureCacheFilePath(path), ResourceStrings.DecodeString(604516761) + path); 
			return 0; 
		}

		var src = type == GlLoader.ShaderType.GL_VERTEX_SHADER ? File.ReadAllText(vertexHeaderPath) : File.ReadAllText(fragmentHeaderPath);
		var src2 = File.ReadAllText(path);

		uint shader = GlLoader.CreateShader(type);
		var srcs = new string[]{ src, src2 };
		// Lengths are passed explicitly, so the strings need no terminating character.
		var lens = new int[] { src.Length, src2.Length };
		GlLoader.ShaderSource(shader, srcs.Length, srcs, lens);
		GlLoader.CompileShader(shader);

		int compiled;
		GlLoader.GetShaderiv(shader, GlLoader.GlEnum.GL_COMPILE_STATUS, out compiled); bool success = compiled == 1;

		if(DebugFlags.ShaderLog)
		{
			int len;
			GlLoader.GetShaderiv(shader, GlLoader.GlEnum.GL_INFO_LOG_LENGTH, out len);
			var infoLog = new StringBuilder(len);
			GlLoader.GetShaderInfoLog(shader, len, out len, infoLog);
			var s = infoLog.ToString();

			if(success && infoLog.Length == 0)
				s = ResourceStrings.DecodeString(604534356);

			File.WriteAllText(RenderBridge.EnsureCacheFilePath(path), s);
		}

		// A failed compile deletes its shader, so a caller only ever has to handle 0.
		if(!success)
		{
			GlLoader.DeleteShader(shader); 
			return 0;
		}

		return shader; 
	}

	/// <summary>
	/// handle must hold a program name from BuildProgram, as ReloadShaderIfChanged stores it.
	/// </summary>
	public void DestroyShader(
		IntPtr handle)
	{
		GlLoader.DeleteProgram((uint)(int)handle);
	}

	/// <summary>
	/// R maps to one-channel GL_R8 and RGBA to GL_RGBA8. Any other format throws
	/// UnsupportedShapeException before any GL object exists.
	/// </summary>
	public unsafe IntPtr CreateTexture(
		PixelFormat          format, 
		byte[]               data, 
		uint     a_width, 
		uint     a_height)
	{
		GlLoader.GlEnum internalFormat;
		GlLoader.PixelFormat glFormat;
		switch(format)
		{
			case PixelFormat.R:
				internalFormat = GlLoader.GlEnum.GL_R8;
				glFormat = GlLoader.PixelFormat.GL_RED;
				break;

			case PixelFormat.RGBA:
				internalFormat = GlLoader.GlEnum.GL_RGBA8;
				glFormat = GlLoader.PixelFormat.GL_RGBA;
				break;

			default:
				throw new UnsupportedShapeException();
		}


		// The new texture is left bound to the active unit. Its own nearest and clamp parameters
		// only apply where no sampler object is bound to the unit.
		uint tex;
		GlLoader.GenTextures(1, out tex);

		GlLoader.BindTexture(GlLoader.TextureTarget.GL_TEXTURE_2D, tex);
		GlLoader.TexParameteri(GlLoader.TextureTarget.GL_TEXTURE_2D, GlLoader.TextureParameter.GL_TEXTURE_MIN_FILTER, (int)GlLoader.GlEnum.GL_NEAREST);
		GlLoader.TexParameteri(GlLoader.TextureTarget.GL_TEXTURE_2D, GlLoader.TextureParameter.GL_TEXTURE_MAG_FILTER, (int)GlLoader.GlEnum.GL_NEAREST);
		GlLoader.TexParameteri(GlLoader.TextureTarget.GL_TEXTURE_2D, GlLoader.TextureParameter.GL_TEXTURE_WRAP_S, (int)GlLoader.GlEnum.GL_CLAMP_TO_EDGE);
		GlLoader.TexParameteri(GlLoader.TextureTarget.GL_TEXTURE_2D, GlLoader.TextureParameter.GL_TEXTURE_WRAP_T, (int)GlLoader.GlEnum.GL_CLAMP_TO_EDGE);
		// Single-byte rows are tightly packed, so rows are read without the default 4-byte padding.
		GlLoader.PixelStorei(GlLoader.PixelStoreParameter.GL_UNPACK_ALIGNMENT, 1);
		// A null array pins to a null pointer, and glTexImage2D then allocates the texture without
		// filling it; CreateDynamicTexture and CreateRenderTarget rely on this. Otherwise data
		// must hold width*height bytes for R, or width*height*4 for RGBA, so 64 by 32 RGBA needs
		// 8192 bytes. The unpack alignment of 1 stays set for later uploads.
		fixed(byte* pinnedData = data) { GlLoader.TexImage2D(GlLoader.TextureTarget.GL_TEXTURE_2D, 0, (int)internalFormat, (int)a_width, (int)a_height, 0, glFormat, GlLoader.PixelType.GL_UNSIGNED_BYTE, (IntPtr)pinnedData); }
		return (IntPtr)(long)tex;
	}

	/// <summary>
	/// RGBA texture with undefined contents, to be filled later through SetTextureData.
	/// </summary>
	public IntPtr CreateDynamicTexture(
		uint  a_width, 
		uint a_height)
	{
		return CreateTexture(PixelFormat.RGBA, null, a_width, a_height);
	}

	/// <summary>
	/// Writes a width by height block at (x, y) of level 0. a_data is read as RGBA bytes, so a 16
	/// by 8 block needs 512 bytes. The texture is left bound to the active unit.
	/// </summary>
	public unsafe void SetTextureData(
		IntPtr handle, 
		uint a_x, 
		uint a_y, 
		uint  a_width, 
		uint a_height, 
		byte[]      a_data)
	{
		GlLoader.BindTexture(GlLoader.TextureTarget.GL_TEXTURE_2D, (uint)(int)handle);
		fixed (byte* pinnedData = a_data)
		{
			GlLoader.TexSubImage2D(GlLoader.TextureTarget.GL_TEXTURE_2D, 0, (int)a_x, (int)a_y, (int)a_width, (int)a_height, GlLoader.PixelFormat.GL_RGBA, GlLoader.PixelType.GL_UNSIGNED_BYTE, (IntPtr)pinnedData); 
		}
	}

	/// <summary>
	/// Reads all of level 0 as RGBA bytes, so data must hold width*height*4 bytes for the whole
	/// texture; 256 by 256 needs 262144.
	/// </summary>
	public unsafe void GetTextureData(
		IntPtr handle, 
		byte[]      data)
	{
		GlLoader.BindTexture(GlLoader.TextureTarget.GL_TEXTURE_2D, (uint)(int)handle);
		fixed (byte* pinnedData = data)
		{
			GlLoader.GetTexImage(GlLoader.TextureTarget.GL_TEXTURE_2D, 0, GlLoader.PixelFormat.GL_RGBA, GlLoader.PixelType.GL_UNSIGNED_BYTE, (IntPtr)pinnedData); 
		}
	}

	/// <summary>
	/// Copies level 0 of texture into destination through a temporary framebuffer, so destination
	/// must be at least as large. The target last chosen by a SetRenderTarget* call is bound again
	/// afterwards.
	/// </summary>
	public void CopyTextureData(
		IntPtr texture, 
		IntPtr destination)
	{
		int width, height;
		// The source is bound here only so its level-0 size can be read.
		GlLoader.BindTexture(GlLoader.TextureTarget.GL_TEXTURE_2D, (uint)(int)texture);
		GlLoader.GetTexLevelParameteriv(GlLoader.TextureTarget.GL_TEXTURE_2D, 0, GlLoader.GetTextureParameter.GL_TEXTURE_WIDTH, out width);
		GlLoader.GetTexLevelParameteriv(GlLoader.TextureTarget.GL_TEXTURE_2D, 0, GlLoader.GetTextureParameter.GL_TEXTURE_HEIGHT, out height);

		uint f;
		GlLoader.GenFramebuffers(1, out f);
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, f);
		// Binding to GL_FRAMEBUFFER sets both the read and draw framebuffer, so CopyTexSubImage2D
		// reads the source attachment into the destination starting at (0, 0).
		GlLoader.FramebufferTexture2D(GlLoader.GlEnum.GL_FRAMEBUFFER, GlLoader.GlEnum.GL_COLOR_ATTACHMENT0, GlLoader.GlEnum.GL_TEXTURE_2D, (uint)(int)texture, 0);
		GlLoader.BindTexture(GlLoader.TextureTarget.GL_TEXTURE_2D, (uint)(int)destination);
		GlLoader.CopyTexSubImage2D(GlLoader.TextureTarget.GL_TEXTURE_2D, 0, 0, 0, 0, 0, width, height);

		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, currentFramebuffer);
		GlLoader.DeleteFramebuffers(1, new uint[]{ f });
	}

	/// <summary>
	/// DestroyRenderTarget deletes only the framebuffer, so a render target's colour texture has to
	/// be released here.
	/// </summary>
	public void DestroyTexture(
		IntPtr handle)
	{
		uint[] ws = new uint[]{ (uint)(int)handle };
		GlLoader.DeleteTextures(1, ws);
	}

	/// <summary>
	/// Both arrays stay pinned only for the upload. The counts, not the array lengths, set how many
	/// bytes are copied, so each array must hold at least its count.
	/// </summary>
	public unsafe void CreateMesh(
		MeshVertex[]             vertices, 
		uint          a_numVertices, 
		ushort[]              indices, 
		uint     a_numIndices, 
		out    IntPtr a_vao,  
		out    IntPtr a_vbo,  
		out    IntPtr a_ebo)  
	{
		fixed (MeshVertex* pinnedVs = vertices) 
		fixed (ushort* pinnedIs = indices)
		{
			UploadMesh(pinnedVs, a_numVertices, pinnedIs, a_numIndices, false, out a_vao, out a_vbo, out a_ebo);
		}
	}

	/// <summary>
	/// Allocates storage for the given counts without data, using stream usage for later
	/// SetMeshData calls.
	/// </summary>
	public unsafe void CreateDynamicMesh(
		uint          vertexCount, 
		uint           indexCount, 
		out    IntPtr outVertexArray, 
		out    IntPtr  outVertexBuffer, 
		out    IntPtr  outIndexBuffer)
	{
		UploadMesh(null, vertexCount, null, indexCount, true, out outVertexArray, out outVertexBuffer, out outIndexBuffer);
	}

	/// <summary>
	/// Creates a vertex array, a vertex buffer and a 16-bit index buffer, fills the buffers from
	/// the pointers, and records the five attribute layouts in the vertex array. Null pointers only
	/// allocate storage.
	/// </summary>
	public unsafe void UploadMesh(
		MeshVertex*            vs, 
		uint     a_numVertices, 
		ushort*                indices, 
		uint      a_numIndices, 
		bool              isDyn, 
		out    IntPtr a_vao,  
		out    IntPtr a_vbo,  
		out    IntPtr a_ebo)  
	{
		int        stride = Marshal.SizeOf<MeshVertex>();
		GlLoader.GlEnum usage = isDyn ? GlLoader.GlEnum.GL_STREAM_DRAW : GlLoader.GlEnum.GL_STATIC_DRAW;

		uint vao;
		GlLoader.GenVertexArrays(1, out vao);
		// The vertex array is bound first so that the element buffer binding and the attribute
		// pointers below are stored in it. It is still bound when the method returns.
		GlLoader.BindVertexArray(vao);


		uint vbo;
		{
			// Byte size is count times the marshalled MeshVertex size; with a 40-byte vertex, 100
			// vertices take 4000 bytes.
			int byteSize = (int)a_numVertices * stride;

			GlLoader.GenBuffers(1, out vbo);

			GlLoader.BindBuffer(GlLoader.GlEnum.GL_ARRAY_BUFFER, vbo);
			GlLoader.BufferData(GlLoader.GlEnum.GL_ARRAY_BUFFER, byteSize, (IntPtr)vs, usage);
		}



		uint ebo;
		{
			// Indices are ushort at two bytes each, so 36 indices take 72 bytes. An index can
			// reach at most 65535 above the base vertex given to DrawSubmesh.
			int byteSize = (int)a_numIndices * 2;

			GlLoader.GenBuffers(1, out ebo);

			GlLoader.BindBuffer(GlLoader.GlEnum.GL_ELEMENT_ARRAY_BUFFER, ebo);
			GlLoader.BufferData(GlLoader.GlEnum.GL_ELEMENT_ARRAY_BUFFER, byteSize, (IntPtr)indices, usage);
		}


		// Each attribute reads from the buffer bound to GL_ARRAY_BUFFER at this call, still vbo,
		// because binding the element buffer does not change it. Offsets come from the MeshVertex
		// fields with the names BuildProgram binds. Locations 0 to 3 hold 3, 3, 2 and 2 floats.
		// Location 4 holds four unsigned bytes scaled to 0..1, so 255 reads as 1.0.
		GlLoader.VertexAttribPointer(0, 3, GlLoader.GlEnum.GL_FLOAT         , false, stride, Marshal.OffsetOf<MeshVertex>(ResourceStrings.DecodeString(604516380)));
		GlLoader.VertexAttribPointer(1, 3, GlLoader.GlEnum.GL_FLOAT         , false, stride, Marshal.OffsetOf<MeshVertex>(ResourceStrings.DecodeString(604516365)));
		GlLoader.VertexAttribPointer(2, 2, GlLoader.GlEnum.GL_FLOAT         , false, stride, Marshal.OffsetOf<MeshVertex>(ResourceStrings.DecodeString(604516352)));
		GlLoader.VertexAttribPointer(3, 2, GlLoader.GlEnum.GL_FLOAT         , false, stride, Marshal.OffsetOf<MeshVertex>(ResourceStrings.DecodeString(604516464)));
		GlLoader.VertexAttribPointer(4, 4, GlLoader.GlEnum.GL_UNSIGNED_BYTE , true , stride, Marshal.OffsetOf<MeshVertex>(ResourceStrings.DecodeString(604516448)));

		GlLoader.EnableVertexAttribArray(0);
		GlLoader.EnableVertexAttribArray(1);
		GlLoader.EnableVertexAttribArray(2);
		GlLoader.EnableVertexAttribArray(3);
		GlLoader.EnableVertexAttribArray(4);

		a_vao = (IntPtr)(long)vao;
		a_vbo = (IntPtr)(long)vbo;
		a_ebo = (IntPtr)(long)ebo;
	}

	/// <summary>
	/// Replaces the whole contents of both buffers with glBufferData, which reallocates their
	/// storage, so the counts may differ from those given at creation.
	/// </summary>
	public unsafe void SetMeshData(
		IntPtr       vertexBuffer, 
		IntPtr        indexBuffer, 
		MeshVertex[]  vertex, 
		int     vertexCount, 
		ushort[]      index, 
		int     indexCount)
	{
		int stride = Marshal.SizeOf<MeshVertex>();

		GlLoader.BindBuffer(GlLoader.GlEnum.GL_ARRAY_BUFFER, (uint)(int)vertexBuffer);
		GlLoader.BindBuffer(GlLoader.GlEnum.GL_ELEMENT_ARRAY_BUFFER, (uint)(int)indexBuffer);
		
		fixed(MeshVertex* pinnedVertex = vertex)
		{
			GlLoader.BufferData(GlLoader.GlEnum.GL_ARRAY_BUFFER, vertexCount * stride, (IntPtr)pinnedVertex, GlLoader.GlEnum.GL_STREAM_DRAW);
		}

		fixed(ushort* pinnedIndex = index)
		{
			GlLoader.BufferData(GlLoader.GlEnum.GL_ELEMENT_ARRAY_BUFFER, indexCount * 2, (IntPtr)pinnedIndex, GlLoader.GlEnum.GL_STREAM_DRAW);
		}
	}

	/// <summary>
	/// Creates an RGBA8 colour texture and, if requested, a depth-24/stencil-8 renderbuffer, which
	/// the stencil modes in SetDepthStencilMode need. Throws GameException if the framebuffer is
	/// incomplete.
	/// </summary>
	public IntPtr CreateRenderTarget(
		uint  a_width, 
		uint a_height, 
		bool createDepth, 
		out  IntPtr a_targetTex)
	{
		// The colour texture is created first and returned through a_targetTex; the framebuffer
		// name is the return value.
		a_targetTex = CreateTexture(PixelFormat.RGBA, null, a_width, a_height);

		uint f;
		GlLoader.GenFramebuffers(1, out f);
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, f);
		GlLoader.FramebufferTexture2D(GlLoader.GlEnum.GL_FRAMEBUFFER, GlLoader.GlEnum.GL_COLOR_ATTACHMENT0, GlLoader.GlEnum.GL_TEXTURE_2D, (uint)(int)a_targetTex, 0);

		uint renderbuffer = 0;
		if(createDepth)
		{
			GlLoader.GenRenderbuffers(1, out renderbuffer);
			GlLoader.BindRenderbuffer(GlLoader.GlEnum.GL_RENDERBUFFER, renderbuffer);
			GlLoader.RenderbufferStorage(GlLoader.GlEnum.GL_RENDERBUFFER, GlLoader.GlEnum.GL_DEPTH24_STENCIL8, (int)a_width, (int)a_height);
			GlLoader.FramebufferRenderbuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, GlLoader.GlEnum.GL_DEPTH_STENCIL_ATTACHMENT, GlLoader.GlEnum.GL_RENDERBUFFER, renderbuffer);
		}

		if(GlLoader.CheckFramebufferStatus(GlLoader.GlEnum.GL_FRAMEBUFFER) != GlLoader.GlEnum.GL_FRAMEBUFFER_COMPLETE)
			throw new GameException(ResourceStrings.DecodeString(604516851));

		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, currentFramebuffer); // Restore the previously bound target

		return (IntPtr)(long)f;
	}

	public void DestroyRenderTarget(
		IntPtr handle)
	{
		uint[] ws = new uint[]{ (uint)(int)handle };
		GlLoader.DeleteFramebuffers(1, ws);
	}

	/// <summary>
	/// Always clears the window's default framebuffer (name 0), then rebinds the target last chosen
	/// by a SetRenderTarget* call.
	/// </summary>
	public void ClearWindow(
		IntPtr a_handle, 
		Color          a_clearCol)
	{
		uint b = 0;

		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, b);
		GlLoader.ClearColor(a_clearCol.R, a_clearCol.G, a_clearCol.B, a_clearCol.A);
		GlLoader.Clear(GlLoader.GlEnum.GL_COLOR_BUFFER_BIT);

		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, currentFramebuffer);
	}

	/// <summary>
	/// Clears only the colour of the given framebuffer; depth and stencil each have their own clear
	/// method.
	/// </summary>
	public void ClearRenderTarget(
		IntPtr a_handle, 
		Color          a_clearCol)
	{
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, (uint)(int)a_handle);
		GlLoader.ClearColor(a_clearCol.R, a_clearCol.G, a_clearCol.B, a_clearCol.A);
		GlLoader.Clear(GlLoader.GlEnum.GL_COLOR_BUFFER_BIT);

		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, currentFramebuffer);
	}

	/// <summary>
	/// glClear honours the current depth write mask, so this clear writes nothing while
	/// SetDepthStencilMode's depth-mask mode has depth writes off.
	/// </summary>
	public void ClearDepthBuffer(
		IntPtr a_handle)
	{
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, (uint)(int)a_handle);
		// Depth is cleared to GL's default of 1.
		GlLoader.ClearDepth(1d);
		GlLoader.Clear(GlLoader.GlEnum.GL_DEPTH_BUFFER_BIT);
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, currentFramebuffer);
	}

	/// <summary>
	/// Stencil is cleared to 0, so the stencil-test mode in SetDepthStencilMode rejects every pixel
	/// until the write mode marks some with 0xFF.
	/// </summary>
	public void ClearStencilBuffer(
		IntPtr a_handle)
	{
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, (uint)(int)a_handle);
		GlLoader.ClearStencil(0);
		GlLoader.Clear(GlLoader.GlEnum.GL_STENCIL_BUFFER_BIT);
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, currentFramebuffer);
	}

	/// <summary>
	/// currentFramebuffer records this binding, and the clears and CreateRenderTarget restore it
	/// afterwards. Sizes are truncated, so 799.9 becomes 799.
	/// </summary>
	public void SetRenderTargetToWindow(IntPtr a_handle, float  a_width, float a_height)
	{
		uint target = 0;

		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, target);
		GlLoader.Viewport(0, 0, (int)a_width, (int)a_height);
		currentFramebuffer = target;
	}

	/// <summary>
	/// a_handle must be a framebuffer name from CreateRenderTarget. The viewport size is truncated
	/// as in SetRenderTargetToWindow.
	/// </summary>
	public void SetRenderTarget(IntPtr a_handle, float  a_width, float a_height)
	{
		GlLoader.BindFramebuffer(GlLoader.GlEnum.GL_FRAMEBUFFER, (uint)(int)a_handle);
		GlLoader.Viewport(0, 0, (int)a_width, (int)a_height);
		currentFramebuffer = (uint)(int)a_handle;
	}

	public void SetBackfaceCullingMode(
		bool enabled)
	{
		if(enabled)
			GlLoader.Enable(GlLoader.Capability.GL_CULL_FACE);
		else
			GlLoader.Disable(GlLoader.Capability.GL_CULL_FACE);
	}

	/// <summary>
	/// Sets depth and stencil state only; blending stays as CreateWindowHandle left it. Unknown
	/// values throw.
	/// </summary>
	public void SetDepthStencilMode(
		BlendMode2 enabled_test)
	{
		switch(enabled_test)
		{
			// The depth write mask is not touched in this case, so it stays as the last depth mode
			// set it.
			case BlendMode2.Disable:
				GlLoader.Disable(GlLoader.Capability.GL_DEPTH_TEST);
				GlLoader.Disable(GlLoader.Capability.GL_STENCIL_TEST);
				break;

			case BlendMode2.DisableStencilTestEnableDepthTestWriteDepth:
				GlLoader.Enable(GlLoader.Capability.GL_DEPTH_TEST);
				GlLoader.DepthMask(true);
				GlLoader.Disable(GlLoader.Capability.GL_STENCIL_TEST);
				break;

			// Depth is tested but not written, so these draws are hidden by earlier geometry but
			// do not hide later geometry.
			case BlendMode2.DisableStencilTestEnableDepthTestDepthMask:
				GlLoader.Enable(GlLoader.Capability.GL_DEPTH_TEST);
				GlLoader.DepthMask(false);
				GlLoader.Disable(GlLoader.Capability.GL_STENCIL_TEST);
				break;

			// GL_NEVER fails the stencil test for every fragment, so nothing reaches colour or
			// depth. The fail operation GL_REPLACE writes the reference 0xFF wherever a fragment
			// lands, which builds the mask.
			case BlendMode2.DisableDepthTestEnableWriteStencilTest:
				GlLoader.Disable(GlLoader.Capability.GL_DEPTH_TEST);
				GlLoader.Enable(GlLoader.Capability.GL_STENCIL_TEST);
				GlLoader.StencilMask(0xFF);
				GlLoader.StencilOp(GlLoader.StencilOperation.GL_REPLACE, GlLoader.StencilOperation.GL_KEEP, GlLoader.StencilOperation.GL_KEEP);
				GlLoader.StencilFunc(GlLoader.CompareFunction.GL_NEVER, 0xFF, 0xFF);
				break;

			// Fragments pass only where the stencil equals 0xFF, that is where the write mode
			// drew. GL_KEEP leaves the mask unchanged for further draws.
			case BlendMode2.DisableDepthTestEnaleTestStencilTest:
				GlLoader.Disable(GlLoader.Capability.GL_DEPTH_TEST);
				GlLoader.Enable(GlLoader.Capability.GL_STENCIL_TEST);
				GlLoader.StencilMask(0xFF);
				GlLoader.StencilOp(GlLoader.StencilOperation.GL_KEEP, GlLoader.StencilOperation.GL_KEEP, GlLoader.StencilOperation.GL_KEEP);
				GlLoader.StencilFunc(GlLoader.CompareFunction.GL_EQUAL, 0xFF, 0xFF);
				break;

			default:
				throw new UnsupportedShapeException();
		}
	}

	/// <summary>
	/// a_handle is a program name stored by ReloadShaderIfChanged; 0 unbinds any program.
	/// </summary>
	public void SetShader(IntPtr a_handle)
	{
		GlLoader.UseProgram((uint)(int)a_handle);
	}

	/// <summary>
	/// textures needs at least RenderBridge.TextureSlotCount entries, one per unit, and a 0 entry
	/// leaves that unit without a texture. The active unit stays at the last slot, so a later
	/// BindTexture, such as the one in CreateTexture, replaces that slot's binding.
	/// </summary>
	public void SetTextures(
		nint[] textures)
	{
		for(int unit = 0; unit < RenderBridge.TextureSlotCount; ++unit)
		{
			GlLoader.GlEnum glUnit = (GlLoader.GlEnum)( (uint)GlLoader.GlEnum.GL_TEXTURE0 + (uint)unit );
			GlLoader.ActiveTexture(glUnit);
			GlLoader.BindTexture(GlLoader.TextureTarget.GL_TEXTURE_2D, (uint)(int)textures[ unit ]);
		}
	}

	/// <summary>
	/// samplers also needs one entry per slot. A value GetSampler does not know throws partway
	/// through, after earlier units have already been changed.
	/// </summary>
	public void SetSamplers(
		BlendMode[] samplers)
	{
		for(int unit = 0; unit < RenderBridge.TextureSlotCount; ++unit)
		{
			GlLoader.BindSampler((uint)unit, GetSampler(samplers[ unit ]));
		}
	}

	/// <summary>
	/// Two values select the nearest samplers and two the linear ones, each in a clamp and a repeat
	/// form.
	/// </summary>
	private uint GetSampler(
		BlendMode sampler)
	{
		switch(sampler)
		{
			case BlendMode.ClampMinMag: return nearestClampSampler;
			case BlendMode.RepeatMinMag: return nearestRepeatSampler;
			case BlendMode.ClampMinMag_LinrMip: return linearClampSampler;
			case BlendMode.RepeatMinMag_LinrMip: return linearRepeatSampler;
			default:
				throw new GameException(ResourceStrings.DecodeString(604516820));
		}
	}

	/// <summary>
	/// Pack = 1 lays the fields back to back with no padding, so Time is at byte 0 and
	/// CameraPosition starts at byte 4. The uniform block bound to point 0 must read the same
	/// offsets.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] 
	private struct FrameUniforms
	{
		public float    Time;
		public Vector3 CameraPosition;
		public PackedFloat4         Light;
	}

	/// <summary>
	/// View comes first, then Projection, each as its Matrix4 marshals, and the struct goes to
	/// binding point 1.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] 
	private struct MatrixUniforms
	{
		public Matrix4 View;
		public Matrix4 Projection;
	}

	/// <summary>
	/// Model, then Tint, sent to binding point 2 once per mesh.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] 
	private struct ObjectUniforms
	{
		public Matrix4 Model;
		public Color    Tint;
	}

	/// <summary>
	/// glBufferData copies the bytes during the call, so pointing at a local struct is enough. The
	/// buffer stays attached to point 0, because that binding names the buffer and not its storage.
	/// </summary>
	public unsafe void SetPerFrameConstants(
		float time, 
		PackedFloat4           light)
	{
		var perFrame = new FrameUniforms
		{
			Time             = time,
			Light            = light
		};

		GlLoader.BindBuffer(GlLoader.GlEnum.GL_UNIFORM_BUFFER, frameUniformBuffer);
		GlLoader.BufferData(GlLoader.GlEnum.GL_UNIFORM_BUFFER, Marshal.SizeOf(perFrame), (IntPtr)(&perFrame), GlLoader.GlEnum.GL_STREAM_DRAW);
	}

	/// <summary>
	/// Both matrices are uploaded transposed, so the shader receives the transpose of each Matrix4
	/// as stored. The refs are only read.
	/// </summary>
	public unsafe void SetPerCameraConstants(
		ref Matrix4 view, 
		ref Matrix4 projection)
	{
		var perMesh = new MatrixUniforms
		{
			View = view.Transposed(),
			Projection =  projection.Transposed()
		}; 

		GlLoader.BindBuffer(GlLoader.GlEnum.GL_UNIFORM_BUFFER, matrixUniformBuffer);
		GlLoader.BufferData(GlLoader.GlEnum.GL_UNIFORM_BUFFER, Marshal.SizeOf(perMesh), (IntPtr)(&perMesh), GlLoader.GlEnum.GL_STREAM_DRAW);
	}

	/// <summary>
	/// The model matrix is transposed the same way, and Tint is copied unchanged.
	/// </summary>
	public unsafe void SetPerMeshConstants(
		ref Matrix4 model, 
		Color tint)
	{
		var perMaterial = new ObjectUniforms
		{
			Model = model.Transposed(),
			Tint = tint,
		};

		GlLoader.BindBuffer(GlLoader.GlEnum.GL_UNIFORM_BUFFER, objectUniformBuffer);
		GlLoader.BufferData(GlLoader.GlEnum.GL_UNIFORM_BUFFER, Marshal.SizeOf(perMaterial), (IntPtr)(&perMaterial), GlLoader.GlEnum.GL_STREAM_DRAW);
	}

	/// <summary>
	/// Binding the vertex array restores the vertex buffer and attribute layout that UploadMesh
	/// recorded, and the index buffer is then bound into it again.
	/// </summary>
	public void SetMesh(
		IntPtr vao, 
		IntPtr a_vBuffer, 
		IntPtr a_iBuffer)
	{
		GlLoader.BindVertexArray((uint)(int)vao);
		GlLoader.BindBuffer(GlLoader.GlEnum.GL_ELEMENT_ARRAY_BUFFER, (uint)(int)a_iBuffer);
	}

	/// <summary>
	/// first counts indices, so its byte offset is first*2; a first of 30 starts at byte 60.
	/// baseVertex is added to each fetched index, so index 5 with a baseVertex of 100 draws vertex
	/// 105. SetMesh must have bound the mesh.
	/// </summary>
	public unsafe void DrawSubmesh(
		uint indexCount, 
		uint        first, 
		int         baseVertex)
	{
		GlLoader.DrawElementsBaseVertex(GlLoader.PrimitiveType.GL_TRIANGLES, (int)indexCount, GlLoader.GlEnum.GL_UNSIGNED_SHORT, (IntPtr)(long)(first * 2u), baseVertex);
	}

	/// <summary>
	/// Changes the swap interval only when it differs from the last value passed, then swaps the
	/// window.
	/// </summary>
	public void Present(
		nint   window, 
		nint   context, 
		int    interval)
	{
		if(interval != swapInterval)
		{
			if(interval == 1) // -1 requests adaptive vsync
			{
				// SDL returns -1 when adaptive sync is refused, and plain vsync is then requested;
				// either way the stored value is 1.
				if(SDL.SDL_GL_SetSwapInterval(-1) == -1)
					SDL.SDL_GL_SetSwapInterval(1);
			}
			else
			{
				SDL.SDL_GL_SetSwapInterval(interval);
			}
			swapInterval = interval;
		}
		SDL.SDL_GL_SwapWindow(window);
	}

	public void OnWindowResize(
		nint window, 
		int width, 
		int         height)
	{

	}
	public void SetTextureDebugName(
		nint       window, 
		string     loadingText)
	{

	}

	public void InsertDebugMarker(string message)
	{
		_ = debugContext;
	}

	public void BeginDebugRegion(string message)
	{
		_ = debugContext;
	}

	public void EndDebugRegion()
	{
		_ = debugContext;
	}
}
