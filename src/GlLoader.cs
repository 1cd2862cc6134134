/*
 * Binds native OpenGL entry points to managed delegates at run time and exposes them as static
 * members. Load asks SDL for the address of each function, using a name that
 * ResourceStrings.DecodeString returns for an integer key. It wraps each nonzero address in a
 * delegate type from the nested Delegates class and stores it in the matching public static field.
 * The wrapper methods, and any other caller, then invoke those fields directly, so Load has to
 * complete before anything calls through them. The fields are the only state, shared by the whole
 * process with no locking, and each call goes through whatever delegate a field holds at that
 * moment.
 */
using System.Runtime.InteropServices;
using System.Text;

public static partial class GlLoader {
    /// <summary>
    /// Each field holds one callable entry point. All are null until Load runs, and any
    /// whose lookup found nothing stays null after it. Code that uses a function the context may
    /// lack has to test for null first, because invoking a null field throws
    /// NullReferenceException. The fields are public and writable, so any code can replace one.
    /// </summary>
    public static Delegates.CullFace glCullFace;
    /// <summary>
    /// These early fields take typed enums such as CullFaceMode, FrontFaceDirection and HintTarget
    /// rather than GlEnum, so the compiler limits the names callers can write. An enum is
    /// marshalled as its underlying integer, though, so a value cast into one of these enums still
    /// reaches the native call unchecked and is rejected only by the driver's error state.
    /// </summary>
    public static Delegates.FrontFace glFrontFace;
    public static Delegates.Hint glHint;
    public static Delegates.LineWidth glLineWidth;
    public static Delegates.PointSize glPointSize;
    public static Delegates.PolygonMode glPolygonMode;
    public static Delegates.Scissor glScissor;
    /// <summary>
    /// The four texture-parameter fields differ only in how the value is passed. The f and i forms
    /// take one scalar. The fv and iv forms take an array that is pinned and handed over as a plain
    /// pointer, so the array must hold as many elements as the named parameter reads: four floats
    /// for a border color, for example, and one for a filter mode.
    /// </summary>
    public static Delegates.TexParameterf glTexParameterf;
    public static Delegates.TexParameterfv glTexParameterfv;
    public static Delegates.TexParameteri glTexParameteri;
    public static Delegates.TexParameteriv glTexParameteriv;
    /// <summary>
    /// The image-upload fields pass pixel data as a raw nint address. A zero address becomes a null
    /// pointer, which under OpenGL rules allocates the level's storage without copying any data.
    /// While a pixel unpack buffer is bound, the same nint is read as a byte offset into that
    /// buffer instead of as an address.
    /// </summary>
    public static Delegates.TexImage1D glTexImage1D;
    public static Delegates.TexImage2D glTexImage2D;
    public static Delegates.DrawBuffer glDrawBuffer;
    /// <summary>
    /// glClear takes a GlEnum, so the mask is a bitwise OR of buffer-bit values cast to GlEnum.
    /// Combining the color and depth bits, for example, clears both buffers in one call. Each
    /// buffer is filled with the value set earlier through the matching glClearColor, glClearDepth
    /// or glClearStencil call.
    /// </summary>
    public static Delegates.Clear glClear;
    public static Delegates.ClearColor glClearColor;
    public static Delegates.ClearStencil glClearStencil;
    /// <summary>
    /// glClearDepth takes a double, matching the native double-precision entry point. glDepthRange
    /// is declared the same way with two doubles, the near and far values that window depth is
    /// mapped onto.
    /// </summary>
    public static Delegates.ClearDepth glClearDepth;
    public static Delegates.StencilMask glStencilMask;
    public static Delegates.ColorMask glColorMask;
    public static Delegates.DepthMask glDepthMask;
    public static Delegates.Disable glDisable;
    public static Delegates.Enable glEnable;
    /// <summary>
    /// glFinish and glFlush take no arguments. glFinish blocks the calling thread until all earlier
    /// commands have completed on the GPU. glFlush only submits them and returns at once, so only
    /// glFinish makes results such as a rendered frame observable afterwards without further
    /// synchronisation.
    /// </summary>
    public static Delegates.Finish glFinish;
    public static Delegates.Flush glFlush;
    public static Delegates.BlendFunc glBlendFunc;
    public static Delegates.LogicOp glLogicOp;
    public static Delegates.StencilFunc glStencilFunc;
    public static Delegates.StencilOp glStencilOp;
    public static Delegates.DepthFunc glDepthFunc;
    /// <summary>
    /// Pixel-store settings change how later uploads and readbacks lay out memory. With an unpack
    /// alignment of 4 and a row of 5 pixels at 3 bytes each, the 15-byte row is padded to 16 bytes.
    /// Any pixel address passed to a later upload must therefore follow that padded layout, or rows
    /// shift by one byte each.
    /// </summary>
    public static Delegates.PixelStoref glPixelStoref;
    public static Delegates.PixelStorei glPixelStorei;
    public static Delegates.ReadBuffer glReadBuffer;
    /// <summary>
    /// glReadPixels writes into whatever nint address it is given. The caller must supply memory of
    /// at least width times height times bytes per pixel, plus any pack-alignment padding, that
    /// stays fixed for the call. While a pixel pack buffer is bound, the nint is a byte offset into
    /// that buffer instead.
    /// </summary>
    public static Delegates.ReadPixels glReadPixels;
    /// <summary>
    /// The Get*v query fields declare their result as a single out value, which gives the native
    /// side room for exactly one element. Only query names that produce one value suit these
    /// signatures. A name that yields several values, such as the four viewport integers, needs
    /// more space than the out slot provides.
    /// </summary>
    public static Delegates.GetBooleanv glGetBooleanv;
    public static Delegates.GetDoublev glGetDoublev;
    /// <summary>
    /// glGetError returns the ErrorCode enum. The driver keeps each error flag until it is read,
    /// and each call returns and clears one of them. Calling it in a loop until it returns the
    /// no-error code therefore drains every pending error, and a single call after a burst of
    /// commands may report only the first one.
    /// </summary>
    public static Delegates.GetError glGetError;
    public static Delegates.GetFloatv glGetFloatv;
    public static Delegates.GetIntegerv glGetIntegerv;
    /// <summary>
    /// glGetString returns the address of a driver-owned, null-terminated string, not a managed
    /// string. Callers convert it with one of the Marshal.PtrToString methods and must not free it.
    /// A zero result means the query failed, for example because the name is not accepted by the
    /// context.
    /// </summary>
    public static Delegates.GetString glGetString;
    public static Delegates.GetTexImage glGetTexImage;
    public static Delegates.GetTexParameterfv glGetTexParameterfv;
    public static Delegates.GetTexParameteriv glGetTexParameteriv;
    /// <summary>
    /// The level-parameter queries read properties of one mip level, such as its width or internal
    /// format. The int before the parameter name selects the level, and the single out value
    /// receives the answer.
    /// </summary>
    public static Delegates.GetTexLevelParameterfv glGetTexLevelParameterfv;
    public static Delegates.GetTexLevelParameteriv glGetTexLevelParameteriv;
    public static Delegates.IsEnabled glIsEnabled;
    public static Delegates.DepthRange glDepthRange;
    public static Delegates.Viewport glViewport;
    /// <summary>
    /// The draw fields take vertex counts as int. glDrawElements and its relatives take the index
    /// type as a GlEnum and the indices as an nint. While an element array buffer is bound, that
    /// nint is a byte offset into it, so starting at index 10 of a 16-bit index list means passing
    /// 20.
    /// </summary>
    public static Delegates.DrawArrays glDrawArrays;
    public static Delegates.DrawElements glDrawElements;
    public static Delegates.PolygonOffset glPolygonOffset;
    /// <summary>
    /// The copy-texture fields read from the current read framebuffer and its read buffer, not from
    /// client memory. Their int arguments give the target level, the source rectangle and, for the
    /// sub-image forms, where the copied texels land inside an existing level.
    /// </summary>
    public static Delegates.CopyTexImage1D glCopyTexImage1D;
    public static Delegates.CopyTexImage2D glCopyTexImage2D;
    public static Delegates.CopyTexSubImage1D glCopyTexSubImage1D;
    public static Delegates.CopyTexSubImage2D glCopyTexSubImage2D;
    public static Delegates.TexSubImage1D glTexSubImage1D;
    public static Delegates.TexSubImage2D glTexSubImage2D;
    /// <summary>
    /// glBindTexture takes a TextureTarget enum. Once a texture name has been bound to one target,
    /// binding it to a different target is rejected by the driver with an error that only
    /// glGetError reports.
    /// </summary>
    public static Delegates.BindTexture glBindTexture;
    /// <summary>
    /// The delete fields take a count and a uint array. The array is pinned and passed as a plain
    /// pointer with no length check, so the count must not exceed the array's length. OpenGL
    /// silently ignores zero and names that are not in use, so deleting the same name twice is
    /// harmless.
    /// </summary>
    public static Delegates.DeleteTextures glDeleteTextures;
    /// <summary>
    /// Unlike the delete fields, the Gen* delegates receive their output through a single out uint.
    /// The count passed must therefore be 1. GenTextures with a count of 1 fills the out variable,
    /// while a count of 2 would have the driver write a second name past that slot.
    /// </summary>
    public static Delegates.GenTextures glGenTextures;
    /// <summary>
    /// The Is* fields return true only for names that have been generated and bound at least once,
    /// or created by a Create* call. A name returned by a Gen* call that has never been bound still
    /// reports false.
    /// </summary>
    public static Delegates.IsTexture glIsTexture;
    public static Delegates.DrawRangeElements glDrawRangeElements;
    public static Delegates.TexImage3D glTexImage3D;
    public static Delegates.TexSubImage3D glTexSubImage3D;
    public static Delegates.CopyTexSubImage3D glCopyTexSubImage3D;
    /// <summary>
    /// glActiveTexture takes the unit as a GlEnum equal to the first texture-unit constant plus the
    /// unit index, not the bare index. Selecting unit 3 means passing that base constant plus 3.
    /// Later bind and texture-parameter calls then act on that unit.
    /// </summary>
    public static Delegates.ActiveTexture glActiveTexture;
    public static Delegates.SampleCoverage glSampleCoverage;
    /// <summary>
    /// Compressed uploads take an explicit byte count, the int just before the data address,
    /// because block-compressed layouts cannot be derived from width and height alone. The GlEnum
    /// after the level names the compressed internal format, and the data address follows the same
    /// unpack-buffer rule as the uncompressed uploads.
    /// </summary>
    public static Delegates.CompressedTexImage3D glCompressedTexImage3D;
    public static Delegates.CompressedTexImage2D glCompressedTexImage2D;
    public static Delegates.CompressedTexImage1D glCompressedTexImage1D;
    public static Delegates.CompressedTexSubImage3D glCompressedTexSubImage3D;
    public static Delegates.CompressedTexSubImage2D glCompressedTexSubImage2D;
    public static Delegates.CompressedTexSubImage1D glCompressedTexSubImage1D;
    /// <summary>
    /// glGetCompressedTexImage writes the raw compressed bytes of one level to the nint address it
    /// is given. The caller learns the needed size first through a level-parameter query for the
    /// compressed image size, then allocates at least that many bytes.
    /// </summary>
    public static Delegates.GetCompressedTexImage glGetCompressedTexImage;
    public static Delegates.BlendFuncSeparate glBlendFuncSeparate;
    /// <summary>
    /// glMultiDrawArrays takes parallel first and count arrays plus a draw count, and both arrays
    /// must hold at least that many entries. glMultiDrawElements takes its indices as one nint,
    /// which native code reads as an array of per-draw offsets or pointers. That array has to be
    /// built in memory that does not move during the call.
    /// </summary>
    public static Delegates.MultiDrawArrays glMultiDrawArrays;
    public static Delegates.MultiDrawElements glMultiDrawElements;
    public static Delegates.PointParameterf glPointParameterf;
    public static Delegates.PointParameterfv glPointParameterfv;
    public static Delegates.PointParameteri glPointParameteri;
    public static Delegates.PointParameteriv glPointParameteriv;
    public static Delegates.BlendColor glBlendColor;
    public static Delegates.BlendEquation glBlendEquation;
    /// <summary>
    /// Query objects follow the same pattern as textures. Generate them one at a time, because of
    /// the single out uint, and bracket work with glBeginQuery and glEndQuery on a GlEnum target.
    /// Then read the result with glGetQueryObjectiv or glGetQueryObjectuiv. Asking for the result
    /// before the availability flag reports true blocks the calling thread until the GPU finishes.
    /// </summary>
    public static Delegates.GenQueries glGenQueries;
    public static Delegates.DeleteQueries glDeleteQueries;
    public static Delegates.IsQuery glIsQuery;
    public static Delegates.BeginQuery glBeginQuery;
    public static Delegates.EndQuery glEndQuery;
    public static Delegates.GetQueryiv glGetQueryiv;
    public static Delegates.GetQueryObjectiv glGetQueryObjectiv;
    public static Delegates.GetQueryObjectuiv glGetQueryObjectuiv;
    /// <summary>
    /// The buffer fields describe sizes and offsets as nint, so ranges over 2 GB fit in a 64-bit
    /// process. glBufferData with a zero data address reserves storage without filling it.
    /// glBufferSubData then writes part of that storage: an offset of 64 with a size of 16 replaces
    /// bytes 64 through 79.
    /// </summary>
    public static Delegates.BindBuffer glBindBuffer;
    public static Delegates.DeleteBuffers glDeleteBuffers;
    public static Delegates.GenBuffers glGenBuffers;
    public static Delegates.IsBuffer glIsBuffer;
    public static Delegates.BufferData glBufferData;
    public static Delegates.BufferSubData glBufferSubData;
    public static Delegates.GetBufferSubData glGetBufferSubData;
    /// <summary>
    /// glMapBuffer and glMapBufferRange return a raw address that is valid only until
    /// glUnmapBuffer. glUnmapBuffer returns false if the store's contents became corrupt while
    /// mapped. Those contents are then undefined and have to be uploaded again.
    /// </summary>
    public static Delegates.MapBuffer glMapBuffer;
    public static Delegates.UnmapBuffer glUnmapBuffer;
    public static Delegates.GetBufferParameteriv glGetBufferParameteriv;
    /// <summary>
    /// glGetBufferPointerv takes an nint that the driver writes a pointer into. The caller passes
    /// the address of an nint-sized slot it owns, not a managed variable, and reads the mapped
    /// pointer from that slot afterwards.
    /// </summary>
    public static Delegates.GetBufferPointerv glGetBufferPointerv;
    public static Delegates.BlendEquationSeparate glBlendEquationSeparate;
    /// <summary>
    /// glDrawBuffers takes its array as a raw nint, so the caller must supply pinned or unmanaged
    /// memory holding the given count of four-byte GlEnum values. Entry i routes fragment output i
    /// to the buffer it names.
    /// </summary>
    public static Delegates.DrawBuffers glDrawBuffers;
    /// <summary>
    /// The Separate stencil forms take a face GlEnum first, front, back or both, so front- and
    /// back-facing polygons can use different stencil state. The non-separate glStencilFunc,
    /// glStencilOp and glStencilMask set both faces at once.
    /// </summary>
    public static Delegates.StencilOpSeparate glStencilOpSeparate;
    public static Delegates.StencilFuncSeparate glStencilFuncSeparate;
    public static Delegates.StencilMaskSeparate glStencilMaskSeparate;
    /// <summary>
    /// Shader objects go through a fixed order. Create a shader, set its source, compile it and
    /// check the compile status with glGetShaderiv. Then attach it to a program, link, check the
    /// link status with glGetProgramiv, and select the program with glUseProgram. After a
    /// successful link the shaders can be detached and deleted without affecting the program.
    /// </summary>
    public static Delegates.AttachShader glAttachShader;
    /// <summary>
    /// glBindAttribLocation takes effect only at the next glLinkProgram, so it has to come before
    /// linking. The string argument is marshalled as a null-terminated 8-bit string for the
    /// duration of the call.
    /// </summary>
    public static Delegates.BindAttribLocation glBindAttribLocation;
    public static Delegates.CompileShader glCompileShader;
    public static Delegates.CreateProgram glCreateProgram;
    public static Delegates.CreateShader glCreateShader;
    public static Delegates.DeleteProgram glDeleteProgram;
    public static Delegates.DeleteShader glDeleteShader;
    public static Delegates.DetachShader glDetachShader;
    public static Delegates.DisableVertexAttribArray glDisableVertexAttribArray;
    public static Delegates.EnableVertexAttribArray glEnableVertexAttribArray;
    /// <summary>
    /// glGetActiveAttrib and glGetActiveUniform return the written name length and the array size
    /// through the two out ints. The type slot, second to last, is a raw nint, so the type is
    /// written to whatever address the caller supplies. The name goes into the StringBuilder, whose
    /// capacity must be at least the bufSize passed.
    /// </summary>
    public static Delegates.GetActiveAttrib glGetActiveAttrib;
    public static Delegates.GetActiveUniform glGetActiveUniform;
    /// <summary>
    /// glGetAttachedShaders receives the shader names through a single out uint, so the maximum
    /// count passed must be 1. With several attached shaders, only the first is returned through
    /// this signature.
    /// </summary>
    public static Delegates.GetAttachedShaders glGetAttachedShaders;
    /// <summary>
    /// glGetAttribLocation returns -1 when the name is not an active attribute of the linked
    /// program. That includes an attribute the shader declares but never uses, because the linker
    /// can drop it.
    /// </summary>
    public static Delegates.GetAttribLocation glGetAttribLocation;
    public static Delegates.GetProgramiv glGetProgramiv;
    /// <summary>
    /// The info-log fields write text into the StringBuilder. First read the log length with
    /// glGetShaderiv or glGetProgramiv, then create a StringBuilder with at least that capacity and
    /// pass that length as bufSize. The length query counts the terminating null and the out length
    /// does not, so a 120-character log reports 121 and then 120.
    /// </summary>
    public static Delegates.GetProgramInfoLog glGetProgramInfoLog;
    public static Delegates.GetShaderiv glGetShaderiv;
    public static Delegates.GetShaderInfoLog glGetShaderInfoLog;
    public static Delegates.GetShaderSource glGetShaderSource;
    /// <summary>
    /// glGetUniformLocation returns -1 when the name is not an active uniform. glUniform* calls
    /// given location -1 are silently ignored, so a misspelled or optimised-away uniform causes no
    /// error anywhere.
    /// </summary>
    public static Delegates.GetUniformLocation glGetUniformLocation;
    public static Delegates.GetUniformfv glGetUniformfv;
    public static Delegates.GetUniformiv glGetUniformiv;
    public static Delegates.GetVertexAttribdv glGetVertexAttribdv;
    public static Delegates.GetVertexAttribfv glGetVertexAttribfv;
    public static Delegates.GetVertexAttribiv glGetVertexAttribiv;
    public static Delegates.GetVertexAttribPointerv glGetVertexAttribPointerv;
    public static Delegates.IsProgram glIsProgram;
    public static Delegates.IsShader glIsShader;
    public static Delegates.LinkProgram glLinkProgram;
    /// <summary>
    /// glShaderSource takes a string array and a parallel lengths array. Passing null for the
    /// lengths makes each string be read up to its terminating null. The driver copies the source
    /// during the call, so the managed strings need not outlive it.
    /// </summary>
    public static Delegates.ShaderSource glShaderSource;
    public static Delegates.UseProgram glUseProgram;
    /// <summary>
    /// The glUniform* fields set values on the program currently selected with glUseProgram, so
    /// that program must be in use first. The vector forms take a location, an element count and an
    /// array, where the count is in uniform elements, not scalars: Uniform3fv with a count of 2
    /// reads 6 floats.
    /// </summary>
    public static Delegates.Uniform1f glUniform1f;
    public static Delegates.Uniform2f glUniform2f;
    public static Delegates.Uniform3f glUniform3f;
    public static Delegates.Uniform4f glUniform4f;
    public static Delegates.Uniform1i glUniform1i;
    public static Delegates.Uniform2i glUniform2i;
    public static Delegates.Uniform3i glUniform3i;
    public static Delegates.Uniform4i glUniform4i;
    public static Delegates.Uniform1fv glUniform1fv;
    public static Delegates.Uniform2fv glUniform2fv;
    public static Delegates.Uniform3fv glUniform3fv;
    public static Delegates.Uniform4fv glUniform4fv;
    public static Delegates.Uniform1iv glUniform1iv;
    public static Delegates.Uniform2iv glUniform2iv;
    public static Delegates.Uniform3iv glUniform3iv;
    public static Delegates.Uniform4iv glUniform4iv;
    /// <summary>
    /// The matrix forms add a transpose flag before the data. With the flag false, the float array
    /// is read column by column, so a 4x4 matrix with a count of 1 needs 16 floats in column-major
    /// order.
    /// </summary>
    public static Delegates.UniformMatrix2fv glUniformMatrix2fv;
    public static Delegates.UniformMatrix3fv glUniformMatrix3fv;
    public static Delegates.UniformMatrix4fv glUniformMatrix4fv;
    /// <summary>
    /// glValidateProgram checks whether the program could run with the current state. Its result is
    /// read back with glGetProgramiv and the validate-status name, and the reason is read from the
    /// program info log.
    /// </summary>
    public static Delegates.ValidateProgram glValidateProgram;
    /// <summary>
    /// The glVertexAttrib* fields set a constant value that a generic attribute uses while its
    /// array is disabled. The digit gives the component count and the suffix gives the type, and
    /// the v forms read that many elements from the array. Components left out default to 0 for y
    /// and z and 1 for w.
    /// </summary>
    public static Delegates.VertexAttrib1d glVertexAttrib1d;
    public static Delegates.VertexAttrib1dv glVertexAttrib1dv;
    public static Delegates.VertexAttrib1f glVertexAttrib1f;
    public static Delegates.VertexAttrib1fv glVertexAttrib1fv;
    public static Delegates.VertexAttrib1s glVertexAttrib1s;
    public static Delegates.VertexAttrib1sv glVertexAttrib1sv;
    public static Delegates.VertexAttrib2d glVertexAttrib2d;
    public static Delegates.VertexAttrib2dv glVertexAttrib2dv;
    public static Delegates.VertexAttrib2f glVertexAttrib2f;
    public static Delegates.VertexAttrib2fv glVertexAttrib2fv;
    public static Delegates.VertexAttrib2s glVertexAttrib2s;
    public static Delegates.VertexAttrib2sv glVertexAttrib2sv;
    public static Delegates.VertexAttrib3d glVertexAttrib3d;
    public static Delegates.VertexAttrib3dv glVertexAttrib3dv;
    public static Delegates.VertexAttrib3f glVertexAttrib3f;
    public static Delegates.VertexAttrib3fv glVertexAttrib3fv;
    public static Delegates.VertexAttrib3s glVertexAttrib3s;
    public static Delegates.VertexAttrib3sv glVertexAttrib3sv;
    /// <summary>
    /// The N forms normalise integers into floats, mapping unsigned values to 0 through 1 and
    /// signed values to -1 through 1. A byte of 255 passed to glVertexAttrib4Nub becomes 1.0, and
    /// 128 becomes about 0.502.
    /// </summary>
    public static Delegates.VertexAttrib4Nbv glVertexAttrib4Nbv;
    public static Delegates.VertexAttrib4Niv glVertexAttrib4Niv;
    public static Delegates.VertexAttrib4Nsv glVertexAttrib4Nsv;
    public static Delegates.VertexAttrib4Nub glVertexAttrib4Nub;
    public static Delegates.VertexAttrib4Nubv glVertexAttrib4Nubv;
    public static Delegates.VertexAttrib4Nuiv glVertexAttrib4Nuiv;
    public static Delegates.VertexAttrib4Nusv glVertexAttrib4Nusv;
    public static Delegates.VertexAttrib4bv glVertexAttrib4bv;
    public static Delegates.VertexAttrib4d glVertexAttrib4d;
    public static Delegates.VertexAttrib4dv glVertexAttrib4dv;
    public static Delegates.VertexAttrib4f glVertexAttrib4f;
    public static Delegates.VertexAttrib4fv glVertexAttrib4fv;
    public static Delegates.VertexAttrib4iv glVertexAttrib4iv;
    public static Delegates.VertexAttrib4s glVertexAttrib4s;
    public static Delegates.VertexAttrib4sv glVertexAttrib4sv;
    public static Delegates.VertexAttrib4ubv glVertexAttrib4ubv;
    public static Delegates.VertexAttrib4uiv glVertexAttrib4uiv;
    public static Delegates.VertexAttrib4usv glVertexAttrib4usv;
    /// <summary>
    /// glVertexAttribPointer describes an attribute array stored in the buffer bound to the
    /// array-buffer target at the time of the call. The final nint is a byte offset into that
    /// buffer. With a 20-byte stride holding three floats and then two, the second attribute uses
    /// an offset of 12.
    /// </summary>
    public static Delegates.VertexAttribPointer glVertexAttribPointer;
    /// <summary>
    /// In the non-square matrix forms, the first digit gives the columns and the second the rows.
    /// UniformMatrix2x3fv with a count of 1 reads 6 floats, and 4x3 reads 12.
    /// </summary>
    public static Delegates.UniformMatrix2x3fv glUniformMatrix2x3fv;
    public static Delegates.UniformMatrix3x2fv glUniformMatrix3x2fv;
    public static Delegates.UniformMatrix2x4fv glUniformMatrix2x4fv;
    public static Delegates.UniformMatrix4x2fv glUniformMatrix4x2fv;
    public static Delegates.UniformMatrix3x4fv glUniformMatrix3x4fv;
    public static Delegates.UniformMatrix4x3fv glUniformMatrix4x3fv;
    /// <summary>
    /// The indexed forms act on one draw buffer or one indexed capability, chosen by the uint
    /// index. For example, glColorMaski masks channels for a single colour attachment, while
    /// glColorMask sets the same mask for all of them.
    /// </summary>
    public static Delegates.ColorMaski glColorMaski;
    public static Delegates.GetBooleani_v glGetBooleani_v;
    public static Delegates.GetIntegeri_v glGetIntegeri_v;
    public static Delegates.Enablei glEnablei;
    public static Delegates.Disablei glDisablei;
    public static Delegates.IsEnabledi glIsEnabledi;
    /// <summary>
    /// glTransformFeedbackVaryings names the outputs to capture and only takes effect at the next
    /// link. glBeginTransformFeedback and glEndTransformFeedback bracket the draws whose outputs
    /// are written to the buffers bound with glBindBufferBase or glBindBufferRange.
    /// </summary>
    public static Delegates.BeginTransformFeedback glBeginTransformFeedback;
    public static Delegates.EndTransformFeedback glEndTransformFeedback;
    public static Delegates.BindBufferRange glBindBufferRange;
    public static Delegates.BindBufferBase glBindBufferBase;
    public static Delegates.TransformFeedbackVaryings glTransformFeedbackVaryings;
    public static Delegates.GetTransformFeedbackVarying glGetTransformFeedbackVarying;
    /// <summary>
    /// Conditional rendering takes the name of an occlusion query and a wait mode. Draws between
    /// the begin and end calls are skipped when that query recorded no samples. glClampColor sets
    /// colour clamping for a GlEnum target.
    /// </summary>
    public static Delegates.ClampColor glClampColor;
    public static Delegates.BeginConditionalRender glBeginConditionalRender;
    public static Delegates.EndConditionalRender glEndConditionalRender;
    /// <summary>
    /// glVertexAttribIPointer feeds integer attributes without converting them to float, so it has
    /// no normalise flag. Its final nint follows the same byte-offset rule as
    /// glVertexAttribPointer.
    /// </summary>
    public static Delegates.VertexAttribIPointer glVertexAttribIPointer;
    public static Delegates.GetVertexAttribIiv glGetVertexAttribIiv;
    public static Delegates.GetVertexAttribIuiv glGetVertexAttribIuiv;
    public static Delegates.VertexAttribI1i glVertexAttribI1i;
    public static Delegates.VertexAttribI2i glVertexAttribI2i;
    public static Delegates.VertexAttribI3i glVertexAttribI3i;
    public static Delegates.VertexAttribI4i glVertexAttribI4i;
    public static Delegates.VertexAttribI1ui glVertexAttribI1ui;
    public static Delegates.VertexAttribI2ui glVertexAttribI2ui;
    public static Delegates.VertexAttribI3ui glVertexAttribI3ui;
    public static Delegates.VertexAttribI4ui glVertexAttribI4ui;
    public static Delegates.VertexAttribI1iv glVertexAttribI1iv;
    public static Delegates.VertexAttribI2iv glVertexAttribI2iv;
    public static Delegates.VertexAttribI3iv glVertexAttribI3iv;
    public static Delegates.VertexAttribI4iv glVertexAttribI4iv;
    public static Delegates.VertexAttribI1uiv glVertexAttribI1uiv;
    public static Delegates.VertexAttribI2uiv glVertexAttribI2uiv;
    public static Delegates.VertexAttribI3uiv glVertexAttribI3uiv;
    public static Delegates.VertexAttribI4uiv glVertexAttribI4uiv;
    public static Delegates.VertexAttribI4bv glVertexAttribI4bv;
    public static Delegates.VertexAttribI4sv glVertexAttribI4sv;
    public static Delegates.VertexAttribI4ubv glVertexAttribI4ubv;
    public static Delegates.VertexAttribI4usv glVertexAttribI4usv;
    /// <summary>
    /// glGetUniformuiv, like the other glGetUniform fields, returns through a single out value. It
    /// therefore suits only scalar uniforms, or the first element of a vector uniform.
    /// </summary>
    public static Delegates.GetUniformuiv glGetUniformuiv;
    /// <summary>
    /// glBindFragDataLocation, like glBindAttribLocation, only applies at the next link.
    /// glGetFragDataLocation returns -1 for a name that is not an active fragment output.
    /// </summary>
    public static Delegates.BindFragDataLocation glBindFragDataLocation;
    public static Delegates.GetFragDataLocation glGetFragDataLocation;
    public static Delegates.Uniform1ui glUniform1ui;
    public static Delegates.Uniform2ui glUniform2ui;
    public static Delegates.Uniform3ui glUniform3ui;
    public static Delegates.Uniform4ui glUniform4ui;
    public static Delegates.Uniform1uiv glUniform1uiv;
    public static Delegates.Uniform2uiv glUniform2uiv;
    public static Delegates.Uniform3uiv glUniform3uiv;
    public static Delegates.Uniform4uiv glUniform4uiv;
    public static Delegates.TexParameterIiv glTexParameterIiv;
    public static Delegates.TexParameterIuiv glTexParameterIuiv;
    public static Delegates.GetTexParameterIiv glGetTexParameterIiv;
    public static Delegates.GetTexParameterIuiv glGetTexParameterIuiv;
    /// <summary>
    /// The ClearBuffer* fields clear one buffer chosen by the GlEnum and the int draw-buffer index.
    /// The array must match that buffer: four values for a colour buffer, one for depth or stencil.
    /// glClearBufferfi clears depth and stencil together from a float and an int.
    /// </summary>
    public static Delegates.ClearBufferiv glClearBufferiv;
    public static Delegates.ClearBufferuiv glClearBufferuiv;
    public static Delegates.ClearBufferfv glClearBufferfv;
    public static Delegates.ClearBufferfi glClearBufferfi;
    /// <summary>
    /// glGetStringi returns one indexed string, such as an extension name, as a driver-owned
    /// address. Valid indices run from 0 to one less than the count reported by the matching
    /// integer query.
    /// </summary>
    public static Delegates.GetStringi glGetStringi;
    /// <summary>
    /// Renderbuffers follow the object pattern. Generate one name per call, bind it, give it
    /// storage with glRenderbufferStorage, then attach it to a framebuffer with
    /// glFramebufferRenderbuffer.
    /// </summary>
    public static Delegates.IsRenderbuffer glIsRenderbuffer;
    public static Delegates.BindRenderbuffer glBindRenderbuffer;
    public static Delegates.DeleteRenderbuffers glDeleteRenderbuffers;
    public static Delegates.GenRenderbuffers glGenRenderbuffers;
    public static Delegates.RenderbufferStorage glRenderbufferStorage;
    public static Delegates.GetRenderbufferParameteriv glGetRenderbufferParameteriv;
    /// <summary>
    /// glCheckFramebufferStatus returns a GlEnum that must equal the complete-status value before
    /// rendering into the bound framebuffer. Any other value names the missing or mismatched
    /// attachment.
    /// </summary>
    public static Delegates.IsFramebuffer glIsFramebuffer;
    public static Delegates.BindFramebuffer glBindFramebuffer;
    public static Delegates.DeleteFramebuffers glDeleteFramebuffers;
    public static Delegates.GenFramebuffers glGenFramebuffers;
    public static Delegates.CheckFramebufferStatus glCheckFramebufferStatus;
    public static Delegates.FramebufferTexture1D glFramebufferTexture1D;
    public static Delegates.FramebufferTexture2D glFramebufferTexture2D;
    public static Delegates.FramebufferTexture3D glFramebufferTexture3D;
    public static Delegates.FramebufferRenderbuffer glFramebufferRenderbuffer;
    public static Delegates.GetFramebufferAttachmentParameteriv glGetFramebufferAttachmentParameteriv;
    public static Delegates.GenerateMipmap glGenerateMipmap;
    /// <summary>
    /// glBlitFramebuffer copies a rectangle from the read framebuffer to the draw framebuffer:
    /// source x0, y0, x1, y1, then destination, then mask and filter. A source of 0,0,800,600 sent
    /// to 0,0,400,300 halves the image, and swapping the destination y values flips it.
    /// </summary>
    public static Delegates.BlitFramebuffer glBlitFramebuffer;
    /// <summary>
    /// glRenderbufferStorageMultisample adds a sample count before the format. A renderbuffer with
    /// more than one sample cannot be sampled directly and is resolved into a single-sample target
    /// with glBlitFramebuffer.
    /// </summary>
    public static Delegates.RenderbufferStorageMultisample glRenderbufferStorageMultisample;
    public static Delegates.FramebufferTextureLayer glFramebufferTextureLayer;
    /// <summary>
    /// glMapBufferRange takes an nint offset and length plus access bits as a GlEnum. When explicit
    /// flushing is requested, glFlushMappedBufferRange takes offsets relative to the start of the
    /// mapped range, not of the buffer.
    /// </summary>
    public static Delegates.MapBufferRange glMapBufferRange;
    public static Delegates.FlushMappedBufferRange glFlushMappedBufferRange;
    /// <summary>
    /// A vertex array object records attribute pointers, enabled flags and the element buffer
    /// binding. Setup done while one is bound is restored simply by binding it again, and binding 0
    /// leaves no object bound.
    /// </summary>
    public static Delegates.BindVertexArray glBindVertexArray;
    public static Delegates.DeleteVertexArrays glDeleteVertexArrays;
    public static Delegates.GenVertexArrays glGenVertexArrays;
    public static Delegates.IsVertexArray glIsVertexArray;
    /// <summary>
    /// The instanced draw forms add an instance count as their last int. How attributes advance
    /// across instances is set per attribute with glVertexAttribDivisor.
    /// </summary>
    public static Delegates.DrawArraysInstanced glDrawArraysInstanced;
    public static Delegates.DrawElementsInstanced glDrawElementsInstanced;
    /// <summary>
    /// glTexBuffer makes the bound texture read its texels from a buffer object in the given GlEnum
    /// format. glPrimitiveRestartIndex sets the index value that starts a new primitive when
    /// restart is enabled.
    /// </summary>
    public static Delegates.TexBuffer glTexBuffer;
    public static Delegates.PrimitiveRestartIndex glPrimitiveRestartIndex;
    /// <summary>
    /// glCopyBufferSubData copies bytes between the buffers bound to two targets, using nint read
    /// offset, write offset and size. Both ranges must lie inside their buffers.
    /// </summary>
    public static Delegates.CopyBufferSubData glCopyBufferSubData;
    /// <summary>
    /// glGetUniformIndices and glGetActiveUniformsiv return through a single out value, so the
    /// count passed must be 1. With that count, one uniform name maps to one index, and one index
    /// to one property value.
    /// </summary>
    public static Delegates.GetUniformIndices glGetUniformIndices;
    public static Delegates.GetActiveUniformsiv glGetActiveUniformsiv;
    public static Delegates.GetActiveUniformName glGetActiveUniformName;
    /// <summary>
    /// glGetUniformBlockIndex returns the invalid-index constant, all bits set, when the block name
    /// is not active. glUniformBlockBinding then ties a valid block index to a binding point that
    /// glBindBufferBase fills.
    /// </summary>
    public static Delegates.GetUniformBlockIndex glGetUniformBlockIndex;
    public static Delegates.GetActiveUniformBlockiv glGetActiveUniformBlockiv;
    public static Delegates.GetActiveUniformBlockName glGetActiveUniformBlockName;
    public static Delegates.UniformBlockBinding glUniformBlockBinding;
    /// <summary>
    /// The BaseVertex draw forms add the base vertex to each index read before fetching the vertex.
    /// Index 5 with a base vertex of 100 fetches vertex 105, which lets several meshes share one
    /// index list.
    /// </summary>
    public static Delegates.DrawElementsBaseVertex glDrawElementsBaseVertex;
    public static Delegates.DrawRangeElementsBaseVertex glDrawRangeElementsBaseVertex;
    public static Delegates.DrawElementsInstancedBaseVertex glDrawElementsInstancedBaseVertex;
    public static Delegates.MultiDrawElementsBaseVertex glMultiDrawElementsBaseVertex;
    public static Delegates.ProvokingVertex glProvokingVertex;
    /// <summary>
    /// glFenceSync returns an nint handle that stays valid until glDeleteSync. glClientWaitSync
    /// blocks the calling thread for up to a timeout in nanoseconds, so 1,000,000 waits at most one
    /// millisecond. glWaitSync only makes the GPU wait.
    /// </summary>
    public static Delegates.FenceSync glFenceSync;
    public static Delegates.IsSync glIsSync;
    public static Delegates.DeleteSync glDeleteSync;
    public static Delegates.ClientWaitSync glClientWaitSync;
    public static Delegates.WaitSync glWaitSync;
    /// <summary>
    /// The 64-bit getters use out long so values such as buffer sizes or timestamps that exceed the
    /// int range come back whole.
    /// </summary>
    public static Delegates.GetInteger64v glGetInteger64v;
    public static Delegates.GetSynciv glGetSynciv;
    public static Delegates.GetInteger64i_v glGetInteger64i_v;
    public static Delegates.GetBufferParameteri64v glGetBufferParameteri64v;
    public static Delegates.FramebufferTexture glFramebufferTexture;
    /// <summary>
    /// The multisample texture forms take a sample count and a fixed-sample-locations flag. Such
    /// textures have a single level and no filtering, so they are read per sample in shaders.
    /// </summary>
    public static Delegates.TexImage2DMultisample glTexImage2DMultisample;
    public static Delegates.TexImage3DMultisample glTexImage3DMultisample;
    public static Delegates.GetMultisamplefv glGetMultisamplefv;
    public static Delegates.SampleMaski glSampleMaski;
    /// <summary>
    /// glBindFragDataLocationIndexed adds an index for dual-source blending and, like the other
    /// binding calls, only applies at the next link.
    /// </summary>
    public static Delegates.BindFragDataLocationIndexed glBindFragDataLocationIndexed;
    public static Delegates.GetFragDataIndex glGetFragDataIndex;
    /// <summary>
    /// Sampler objects override the sampling parameters of whatever texture is on the unit they are
    /// bound to with glBindSampler. Binding 0 to that unit restores the texture's own parameters.
    /// </summary>
    public static Delegates.GenSamplers glGenSamplers;
    public static Delegates.DeleteSamplers glDeleteSamplers;
    public static Delegates.IsSampler glIsSampler;
    public static Delegates.BindSampler glBindSampler;
    public static Delegates.SamplerParameteri glSamplerParameteri;
    public static Delegates.SamplerParameteriv glSamplerParameteriv;
    public static Delegates.SamplerParameterf glSamplerParameterf;
    public static Delegates.SamplerParameterfv glSamplerParameterfv;
    public static Delegates.SamplerParameterIiv glSamplerParameterIiv;
    public static Delegates.SamplerParameterIuiv glSamplerParameterIuiv;
    public static Delegates.GetSamplerParameteriv glGetSamplerParameteriv;
    public static Delegates.GetSamplerParameterIiv glGetSamplerParameterIiv;
    public static Delegates.GetSamplerParameterfv glGetSamplerParameterfv;
    public static Delegates.GetSamplerParameterIuiv glGetSamplerParameterIuiv;
    /// <summary>
    /// glQueryCounter records a GPU timestamp in nanoseconds. Results are read with the 64-bit
    /// getters, because a 32-bit value wraps after about 4.3 seconds of nanoseconds.
    /// </summary>
    public static Delegates.QueryCounter glQueryCounter;
    public static Delegates.GetQueryObjecti64v glGetQueryObjecti64v;
    public static Delegates.GetQueryObjectui64v glGetQueryObjectui64v;
    /// <summary>
    /// glVertexAttribDivisor sets how often an attribute advances. A divisor of 0 advances per
    /// vertex. A divisor of 2 advances once every two instances, so instances 0 and 1 read element
    /// 0 and instances 2 and 3 read element 1.
    /// </summary>
    public static Delegates.VertexAttribDivisor glVertexAttribDivisor;
    /// <summary>
    /// The P forms take packed 32-bit values whose layout, such as 10-10-10-2, is chosen by the
    /// GlEnum type. The bool selects normalisation, and the uiv forms read the packed word from the
    /// array.
    /// </summary>
    public static Delegates.VertexAttribP1ui glVertexAttribP1ui;
    public static Delegates.VertexAttribP1uiv glVertexAttribP1uiv;
    public static Delegates.VertexAttribP2ui glVertexAttribP2ui;
    public static Delegates.VertexAttribP2uiv glVertexAttribP2uiv;
    public static Delegates.VertexAttribP3ui glVertexAttribP3ui;
    public static Delegates.VertexAttribP3uiv glVertexAttribP3uiv;
    public static Delegates.VertexAttribP4ui glVertexAttribP4ui;
    public static Delegates.VertexAttribP4uiv glVertexAttribP4uiv;
    /// <summary>
    /// The packed vertex, texture-coordinate, normal and colour forms belong to fixed-function
    /// vertex input. A core-profile context may not offer them, so their fields are the ones most
    /// likely to be empty after Load.
    /// </summary>
    public static Delegates.VertexP2ui glVertexP2ui;
    public static Delegates.VertexP2uiv glVertexP2uiv;
    public static Delegates.VertexP3ui glVertexP3ui;
    public static Delegates.VertexP3uiv glVertexP3uiv;
    public static Delegates.VertexP4ui glVertexP4ui;
    public static Delegates.VertexP4uiv glVertexP4uiv;
    public static Delegates.TexCoordP1ui glTexCoordP1ui;
    public static Delegates.TexCoordP1uiv glTexCoordP1uiv;
    public static Delegates.TexCoordP2ui glTexCoordP2ui;
    public static Delegates.TexCoordP2uiv glTexCoordP2uiv;
    public static Delegates.TexCoordP3ui glTexCoordP3ui;
    public static Delegates.TexCoordP3uiv glTexCoordP3uiv;
    public static Delegates.TexCoordP4ui glTexCoordP4ui;
    public static Delegates.TexCoordP4uiv glTexCoordP4uiv;
    public static Delegates.MultiTexCoordP1ui glMultiTexCoordP1ui;
    public static Delegates.MultiTexCoordP1uiv glMultiTexCoordP1uiv;
    public static Delegates.MultiTexCoordP2ui glMultiTexCoordP2ui;
    public static Delegates.MultiTexCoordP2uiv glMultiTexCoordP2uiv;
    public static Delegates.MultiTexCoordP3ui glMultiTexCoordP3ui;
    public static Delegates.MultiTexCoordP3uiv glMultiTexCoordP3uiv;
    public static Delegates.MultiTexCoordP4ui glMultiTexCoordP4ui;
    public static Delegates.MultiTexCoordP4uiv glMultiTexCoordP4uiv;
    public static Delegates.NormalP3ui glNormalP3ui;
    public static Delegates.NormalP3uiv glNormalP3uiv;
    public static Delegates.ColorP3ui glColorP3ui;
    public static Delegates.ColorP3uiv glColorP3uiv;
    public static Delegates.ColorP4ui glColorP4ui;
    public static Delegates.ColorP4uiv glColorP4uiv;
    public static Delegates.SecondaryColorP3ui glSecondaryColorP3ui;
    public static Delegates.SecondaryColorP3uiv glSecondaryColorP3uiv;
    /// <summary>
    /// glDebugMessageControl enables or disables messages that match a source, type and severity.
    /// With a count of 0, the id array is ignored and the setting applies to every id that matches.
    /// </summary>
    public static Delegates.DebugMessageControl glDebugMessageControl;
    public static Delegates.DebugMessageInsert glDebugMessageInsert;
    /// <summary>
    /// glDebugMessageCallback installs a delegate that the driver calls for each debug message. The
    /// delegate object must stay referenced for as long as it is installed.
    /// </summary>
    public static Delegates.DebugMessageCallback glDebugMessageCallback;
    /// <summary>
    /// glGetDebugMessageLog takes the source, type and severity arrays as raw nint addresses, but
    /// receives ids and lengths through single out values. The message count passed must therefore
    /// be 1.
    /// </summary>
    public static Delegates.GetDebugMessageLog glGetDebugMessageLog;
    /// <summary>
    /// glPushDebugGroup and glPopDebugGroup must be paired. Popping with no group pushed is an
    /// error that glGetError reports.
    /// </summary>
    public static Delegates.PushDebugGroup glPushDebugGroup;
    public static Delegates.PopDebugGroup glPopDebugGroup;
    /// <summary>
    /// The label fields attach a readable name to an object for debug output. A negative length
    /// makes the label be read up to its terminating null.
    /// </summary>
    public static Delegates.ObjectLabel glObjectLabel;
    public static Delegates.GetObjectLabel glGetObjectLabel;
    public static Delegates.ObjectPtrLabel glObjectPtrLabel;
    public static Delegates.GetObjectPtrLabel glGetObjectPtrLabel;
    /// <summary>
    /// glGetPointerv writes a pointer to the nint address it is given, so the caller passes the
    /// address of a slot it owns.
    /// </summary>
    public static Delegates.GetPointerv glGetPointerv;

    /// <summary>
    /// Returns a delegate of type T for one named entry point, or null when SDL reports no address.
    /// The class constraint lets any reference type compile. Marshal.GetDelegateForFunctionPointer
    /// accepts only non-generic delegate types, so any other T throws at run time.
    /// </summary>
    private static T LoadFunction<T>(string name) where T : class {
        // SDL_GL_GetProcAddress resolves the name through the platform's GL loader and returns
        // zero when it finds nothing. On some platforms it returns an address for any name, so a
        // non-null result does not by itself prove the context supports the function.
        nint address = SDL2.SDL.SDL_GL_GetProcAddress(name);
        // Zero is turned into null here because GetDelegateForFunctionPointer throws on a zero
        // pointer. A missing function therefore never stops the rest of Load.
        if (address == 0) {
            return default;
        }
        // The delegate calls the address using T's signature. The marshaller cannot check that
        // signature against the native function, so a mismatched delegate type corrupts arguments
        // or the stack when it is called, not here.
        return Marshal.GetDelegateForFunctionPointer<T>(address);
    }
    /// <summary>
    /// Fills the fields in one pass with no check between lookups, so a failed lookup leaves only
    /// its own field null. Calling Load again replaces each field with a fresh lookup. Some
    /// platforms return addresses only while a context is current, so Load belongs after SDL has
    /// created a GL context and made it current.
    /// </summary>
    public static void Load() {
        // Each line names its entry point with the text ResourceStrings.DecodeString returns for
        // an integer key, and passes the field's own delegate type as T. The type argument and the
        // decoded name must describe the same native function, because nothing here compares them.
        glCullFace = LoadFunction<Delegates.CullFace>(ResourceStrings.DecodeString(604547374));
        glFrontFace = LoadFunction<Delegates.FrontFace>(ResourceStrings.DecodeString(604547353));
        glHint = LoadFunction<Delegates.Hint>(ResourceStrings.DecodeString(604547339));
        glLineWidth = LoadFunction<Delegates.LineWidth>(ResourceStrings.DecodeString(604547454));
        glPointSize = LoadFunction<Delegates.PointSize>(ResourceStrings.DecodeString(604547432));
        glPolygonMode = LoadFunction<Delegates.PolygonMode>(ResourceStrings.DecodeString(604547418));
        glScissor = LoadFunction<Delegates.Scissor>(ResourceStrings.DecodeString(604547398));
        glTexParameterf = LoadFunction<Delegates.TexParameterf>(ResourceStrings.DecodeString(604547766));
        glTexParameterfv = LoadFunction<Delegates.TexParameterfv>(ResourceStrings.DecodeString(604547740));
        glTexParameteri = LoadFunction<Delegates.TexParameteri>(ResourceStrings.DecodeString(604547717));
        glTexParameteriv = LoadFunction<Delegates.TexParameteriv>(ResourceStrings.DecodeString(604547827));
        glTexImage1D = LoadFunction<Delegates.TexImage1D>(ResourceStrings.DecodeString(604547800));
        glTexImage2D = LoadFunction<Delegates.TexImage2D>(ResourceStrings.DecodeString(604547781));
        glDrawBuffer = LoadFunction<Delegates.DrawBuffer>(ResourceStrings.DecodeString(604547638));
        glClear = LoadFunction<Delegates.Clear>(ResourceStrings.DecodeString(604547619));
        glClearColor = LoadFunction<Delegates.ClearColor>(ResourceStrings.DecodeString(604547601));
        glClearStencil = LoadFunction<Delegates.ClearStencil>(ResourceStrings.DecodeString(604547586));
        glClearDepth = LoadFunction<Delegates.ClearDepth>(ResourceStrings.DecodeString(604547689));
        glStencilMask = LoadFunction<Delegates.StencilMask>(ResourceStrings.DecodeString(604547674));
        glColorMask = LoadFunction<Delegates.ColorMask>(ResourceStrings.DecodeString(604547654));
        glDepthMask = LoadFunction<Delegates.DepthMask>(ResourceStrings.DecodeString(604548016));
        glDisable = LoadFunction<Delegates.Disable>(ResourceStrings.DecodeString(604548002));
        glEnable = LoadFunction<Delegates.Enable>(ResourceStrings.DecodeString(604547986));
        glFinish = LoadFunction<Delegates.Finish>(ResourceStrings.DecodeString(604547971));
        glFlush = LoadFunction<Delegates.Flush>(ResourceStrings.DecodeString(604548080));
        glBlendFunc = LoadFunction<Delegates.BlendFunc>(ResourceStrings.DecodeString(604548070));
        glLogicOp = LoadFunction<Delegates.LogicOp>(ResourceStrings.DecodeString(604548048));
        glStencilFunc = LoadFunction<Delegates.StencilFunc>(ResourceStrings.DecodeString(604548032));
        glStencilOp = LoadFunction<Delegates.StencilOp>(ResourceStrings.DecodeString(604547884));
        glDepthFunc = LoadFunction<Delegates.DepthFunc>(ResourceStrings.DecodeString(604547870));
        glPixelStoref = LoadFunction<Delegates.PixelStoref>(ResourceStrings.DecodeString(604547848));
        glPixelStorei = LoadFunction<Delegates.PixelStorei>(ResourceStrings.DecodeString(604547956));
        glReadBuffer = LoadFunction<Delegates.ReadBuffer>(ResourceStrings.DecodeString(604547936));
        glReadPixels = LoadFunction<Delegates.ReadPixels>(ResourceStrings.DecodeString(604547917));
        glGetBooleanv = LoadFunction<Delegates.GetBooleanv>(ResourceStrings.DecodeString(604548286));
        glGetDoublev = LoadFunction<Delegates.GetDoublev>(ResourceStrings.DecodeString(604548266));
        // glGetError is looked up like every other entry point, and nothing in Load calls it. A
        // failed lookup here shows only as a null field, so any error-checking helper has to allow
        // for that before calling through it.
        glGetError = LoadFunction<Delegates.GetError>(ResourceStrings.DecodeString(604548247));
        glGetFloatv = LoadFunction<Delegates.GetFloatv>(ResourceStrings.DecodeString(604548230));
        glGetIntegerv = LoadFunction<Delegates.GetIntegerv>(ResourceStrings.DecodeString(604548336));
        glGetString = LoadFunction<Delegates.GetString>(ResourceStrings.DecodeString(604548316));
        glGetTexImage = LoadFunction<Delegates.GetTexImage>(ResourceStrings.DecodeString(604548302));
        glGetTexParameterfv = LoadFunction<Delegates.GetTexParameterfv>(ResourceStrings.DecodeString(604548154));
        glGetTexParameteriv = LoadFunction<Delegates.GetTexParameteriv>(ResourceStrings.DecodeString(604548124));
        glGetTexLevelParameterfv = LoadFunction<Delegates.GetTexLevelParameterfv>(ResourceStrings.DecodeString(604548102));
        glGetTexLevelParameteriv = LoadFunction<Delegates.GetTexLevelParameteriv>(ResourceStrings.DecodeString(604548199));
        glIsEnabled = LoadFunction<Delegates.IsEnabled>(ResourceStrings.DecodeString(604548164));
        glDepthRange = LoadFunction<Delegates.DepthRange>(ResourceStrings.DecodeString(604548534));
        glViewport = LoadFunction<Delegates.Viewport>(ResourceStrings.DecodeString(604548515));
        glDrawArrays = LoadFunction<Delegates.DrawArrays>(ResourceStrings.DecodeString(604548498));
        glDrawElements = LoadFunction<Delegates.DrawElements>(ResourceStrings.DecodeString(604548607));
        glPolygonOffset = LoadFunction<Delegates.PolygonOffset>(ResourceStrings.DecodeString(604548586));
        glCopyTexImage1D = LoadFunction<Delegates.CopyTexImage1D>(ResourceStrings.DecodeString(604548560));
        glCopyTexImage2D = LoadFunction<Delegates.CopyTexImage2D>(ResourceStrings.DecodeString(604548409));
        glCopyTexSubImage1D = LoadFunction<Delegates.CopyTexSubImage1D>(ResourceStrings.DecodeString(604548390));
        glCopyTexSubImage2D = LoadFunction<Delegates.CopyTexSubImage2D>(ResourceStrings.DecodeString(604548360));
        glTexSubImage1D = LoadFunction<Delegates.TexSubImage1D>(ResourceStrings.DecodeString(604548466));
        glTexSubImage2D = LoadFunction<Delegates.TexSubImage2D>(ResourceStrings.DecodeString(604548440));
        glBindTexture = LoadFunction<Delegates.BindTexture>(ResourceStrings.DecodeString(604548422));
        glDeleteTextures = LoadFunction<Delegates.DeleteTextures>(ResourceStrings.DecodeString(604548786));
        glGenTextures = LoadFunction<Delegates.GenTextures>(ResourceStrings.DecodeString(604548763));
        glIsTexture = LoadFunction<Delegates.IsTexture>(ResourceStrings.DecodeString(604548743));
        glDrawRangeElements = LoadFunction<Delegates.DrawRangeElements>(ResourceStrings.DecodeString(604548849));
        glTexImage3D = LoadFunction<Delegates.TexImage3D>(ResourceStrings.DecodeString(604548827));
        glTexSubImage3D = LoadFunction<Delegates.TexSubImage3D>(ResourceStrings.DecodeString(604548804));
        glCopyTexSubImage3D = LoadFunction<Delegates.CopyTexSubImage3D>(ResourceStrings.DecodeString(604548658));
        glActiveTexture = LoadFunction<Delegates.ActiveTexture>(ResourceStrings.DecodeString(604548628));
        glSampleCoverage = LoadFunction<Delegates.SampleCoverage>(ResourceStrings.DecodeString(604548610));
        glCompressedTexImage3D = LoadFunction<Delegates.CompressedTexImage3D>(ResourceStrings.DecodeString(604548715));
        glCompressedTexImage2D = LoadFunction<Delegates.CompressedTexImage2D>(ResourceStrings.DecodeString(604548686));
        glCompressedTexImage1D = LoadFunction<Delegates.CompressedTexImage1D>(ResourceStrings.DecodeString(604549037));
        glCompressedTexSubImage3D = LoadFunction<Delegates.CompressedTexSubImage3D>(ResourceStrings.DecodeString(604549008));
        glCompressedTexSubImage2D = LoadFunction<Delegates.CompressedTexSubImage2D>(ResourceStrings.DecodeString(604549104));
        glCompressedTexSubImage1D = LoadFunction<Delegates.CompressedTexSubImage1D>(ResourceStrings.DecodeString(604549072));
        glGetCompressedTexImage = LoadFunction<Delegates.GetCompressedTexImage>(ResourceStrings.DecodeString(604548912));
        glBlendFuncSeparate = LoadFunction<Delegates.BlendFuncSeparate>(ResourceStrings.DecodeString(604548886));
        glMultiDrawArrays = LoadFunction<Delegates.MultiDrawArrays>(ResourceStrings.DecodeString(604548984));
        glMultiDrawElements = LoadFunction<Delegates.MultiDrawElements>(ResourceStrings.DecodeString(604548960));
        glPointParameterf = LoadFunction<Delegates.PointParameterf>(ResourceStrings.DecodeString(604548938));
        glPointParameterfv = LoadFunction<Delegates.PointParameterfv>(ResourceStrings.DecodeString(604524722));
        glPointParameteri = LoadFunction<Delegates.PointParameteri>(ResourceStrings.DecodeString(604524693));
        glPointParameteriv = LoadFunction<Delegates.PointParameteriv>(ResourceStrings.DecodeString(604524797));
        glBlendColor = LoadFunction<Delegates.BlendColor>(ResourceStrings.DecodeString(604524772));
        glBlendEquation = LoadFunction<Delegates.BlendEquation>(ResourceStrings.DecodeString(604524753));
        glGenQueries = LoadFunction<Delegates.GenQueries>(ResourceStrings.DecodeString(604524607));
        glDeleteQueries = LoadFunction<Delegates.DeleteQueries>(ResourceStrings.DecodeString(604524584));
        glIsQuery = LoadFunction<Delegates.IsQuery>(ResourceStrings.DecodeString(604524566));
        glBeginQuery = LoadFunction<Delegates.BeginQuery>(ResourceStrings.DecodeString(604524550));
        glEndQuery = LoadFunction<Delegates.EndQuery>(ResourceStrings.DecodeString(604524659));
        glGetQueryiv = LoadFunction<Delegates.GetQueryiv>(ResourceStrings.DecodeString(604524642));
        glGetQueryObjectiv = LoadFunction<Delegates.GetQueryObjectiv>(ResourceStrings.DecodeString(604524623));
        glGetQueryObjectuiv = LoadFunction<Delegates.GetQueryObjectuiv>(ResourceStrings.DecodeString(604524982));
        glBindBuffer = LoadFunction<Delegates.BindBuffer>(ResourceStrings.DecodeString(604524952));
        glDeleteBuffers = LoadFunction<Delegates.DeleteBuffers>(ResourceStrings.DecodeString(604524933));
        glGenBuffers = LoadFunction<Delegates.GenBuffers>(ResourceStrings.DecodeString(604525043));
        glIsBuffer = LoadFunction<Delegates.IsBuffer>(ResourceStrings.DecodeString(604525020));
        glBufferData = LoadFunction<Delegates.BufferData>(ResourceStrings.DecodeString(604525007));
        glBufferSubData = LoadFunction<Delegates.BufferSubData>(ResourceStrings.DecodeString(604524856));
        glGetBufferSubData = LoadFunction<Delegates.GetBufferSubData>(ResourceStrings.DecodeString(604524838));
        glMapBuffer = LoadFunction<Delegates.MapBuffer>(ResourceStrings.DecodeString(604524809));
        glUnmapBuffer = LoadFunction<Delegates.UnmapBuffer>(ResourceStrings.DecodeString(604524923));
        glGetBufferParameteriv = LoadFunction<Delegates.GetBufferParameteriv>(ResourceStrings.DecodeString(604524903));
        glGetBufferPointerv = LoadFunction<Delegates.GetBufferPointerv>(ResourceStrings.DecodeString(604524874));
        glBlendEquationSeparate = LoadFunction<Delegates.BlendEquationSeparate>(ResourceStrings.DecodeString(604525228));
        glDrawBuffers = LoadFunction<Delegates.DrawBuffers>(ResourceStrings.DecodeString(604525202));
        glStencilOpSeparate = LoadFunction<Delegates.StencilOpSeparate>(ResourceStrings.DecodeString(604525310));
        glStencilFuncSeparate = LoadFunction<Delegates.StencilFuncSeparate>(ResourceStrings.DecodeString(604525280));
        glStencilMaskSeparate = LoadFunction<Delegates.StencilMaskSeparate>(ResourceStrings.DecodeString(604525252));
        // Shader and program entry points are fetched the same way as the core ones. No assignment
        // depends on another, so the order of lines in Load can change without effect.
        glAttachShader = LoadFunction<Delegates.AttachShader>(ResourceStrings.DecodeString(604525096));
        glBindAttribLocation = LoadFunction<Delegates.BindAttribLocation>(ResourceStrings.DecodeString(604525079));
        glCompileShader = LoadFunction<Delegates.CompileShader>(ResourceStrings.DecodeString(604525176));
        glCreateProgram = LoadFunction<Delegates.CreateProgram>(ResourceStrings.DecodeString(604525158));
        glCreateShader = LoadFunction<Delegates.CreateShader>(ResourceStrings.DecodeString(604525132));
        glDeleteProgram = LoadFunction<Delegates.DeleteProgram>(ResourceStrings.DecodeString(604525499));
        glDeleteShader = LoadFunction<Delegates.DeleteShader>(ResourceStrings.DecodeString(604525473));
        glDetachShader = LoadFunction<Delegates.DetachShader>(ResourceStrings.DecodeString(604525452));
        glDisableVertexAttribArray = LoadFunction<Delegates.DisableVertexAttribArray>(ResourceStrings.DecodeString(604525563));
        glEnableVertexAttribArray = LoadFunction<Delegates.EnableVertexAttribArray>(ResourceStrings.DecodeString(604525530));
        glGetActiveAttrib = LoadFunction<Delegates.GetActiveAttrib>(ResourceStrings.DecodeString(604525370));
        glGetActiveUniform = LoadFunction<Delegates.GetActiveUniform>(ResourceStrings.DecodeString(604525346));
        glGetAttachedShaders = LoadFunction<Delegates.GetAttachedShaders>(ResourceStrings.DecodeString(604525317));
        glGetAttribLocation = LoadFunction<Delegates.GetAttribLocation>(ResourceStrings.DecodeString(604525422));
        glGetProgramiv = LoadFunction<Delegates.GetProgramiv>(ResourceStrings.DecodeString(604525392));
        glGetProgramInfoLog = LoadFunction<Delegates.GetProgramInfoLog>(ResourceStrings.DecodeString(604525759));
        glGetShaderiv = LoadFunction<Delegates.GetShaderiv>(ResourceStrings.DecodeString(604525729));
        glGetShaderInfoLog = LoadFunction<Delegates.GetShaderInfoLog>(ResourceStrings.DecodeString(604525709));
        glGetShaderSource = LoadFunction<Delegates.GetShaderSource>(ResourceStrings.DecodeString(604525812));
        glGetUniformLocation = LoadFunction<Delegates.GetUniformLocation>(ResourceStrings.DecodeString(604525788));
        glGetUniformfv = LoadFunction<Delegates.GetUniformfv>(ResourceStrings.DecodeString(604525761));
        glGetUniformiv = LoadFunction<Delegates.GetUniformiv>(ResourceStrings.DecodeString(604525612));
        glGetVertexAttribdv = LoadFunction<Delegates.GetVertexAttribdv>(ResourceStrings.DecodeString(604525595));
        glGetVertexAttribfv = LoadFunction<Delegates.GetVertexAttribfv>(ResourceStrings.DecodeString(604525693));
        glGetVertexAttribiv = LoadFunction<Delegates.GetVertexAttribiv>(ResourceStrings.DecodeString(604525671));
        glGetVertexAttribPointerv = LoadFunction<Delegates.GetVertexAttribPointerv>(ResourceStrings.DecodeString(604525641));
        glIsProgram = LoadFunction<Delegates.IsProgram>(ResourceStrings.DecodeString(604525993));
        glIsShader = LoadFunction<Delegates.IsShader>(ResourceStrings.DecodeString(604525979));
        glLinkProgram = LoadFunction<Delegates.LinkProgram>(ResourceStrings.DecodeString(604525962));
        glShaderSource = LoadFunction<Delegates.ShaderSource>(ResourceStrings.DecodeString(604526070));
        glUseProgram = LoadFunction<Delegates.UseProgram>(ResourceStrings.DecodeString(604526045));
        glUniform1f = LoadFunction<Delegates.Uniform1f>(ResourceStrings.DecodeString(604526030));
        glUniform2f = LoadFunction<Delegates.Uniform2f>(ResourceStrings.DecodeString(604525880));
        glUniform3f = LoadFunction<Delegates.Uniform3f>(ResourceStrings.DecodeString(604525866));
        glUniform4f = LoadFunction<Delegates.Uniform4f>(ResourceStrings.DecodeString(604525844));
        glUniform1i = LoadFunction<Delegates.Uniform1i>(ResourceStrings.DecodeString(604525830));
        glUniform2i = LoadFunction<Delegates.Uniform2i>(ResourceStrings.DecodeString(604525936));
        glUniform3i = LoadFunction<Delegates.Uniform3i>(ResourceStrings.DecodeString(604525922));
        glUniform4i = LoadFunction<Delegates.Uniform4i>(ResourceStrings.DecodeString(604525900));
        glUniform1fv = LoadFunction<Delegates.Uniform1fv>(ResourceStrings.DecodeString(604526270));
        glUniform2fv = LoadFunction<Delegates.Uniform2fv>(ResourceStrings.DecodeString(604526251));
        glUniform3fv = LoadFunction<Delegates.Uniform3fv>(ResourceStrings.DecodeString(604526228));
        glUniform4fv = LoadFunction<Delegates.Uniform4fv>(ResourceStrings.DecodeString(604526209));
        glUniform1iv = LoadFunction<Delegates.Uniform1iv>(ResourceStrings.DecodeString(604526322));
        glUniform2iv = LoadFunction<Delegates.Uniform2iv>(ResourceStrings.DecodeString(604526303));
        glUniform3iv = LoadFunction<Delegates.Uniform3iv>(ResourceStrings.DecodeString(604526280));
        glUniform4iv = LoadFunction<Delegates.Uniform4iv>(ResourceStrings.DecodeString(604526133));
        glUniformMatrix2fv = LoadFunction<Delegates.UniformMatrix2fv>(ResourceStrings.DecodeString(604526118));
        glUniformMatrix3fv = LoadFunction<Delegates.UniformMatrix3fv>(ResourceStrings.DecodeString(604526089));
        glUniformMatrix4fv = LoadFunction<Delegates.UniformMatrix4fv>(ResourceStrings.DecodeString(604526192));
        glValidateProgram = LoadFunction<Delegates.ValidateProgram>(ResourceStrings.DecodeString(604526171));
        glVertexAttrib1d = LoadFunction<Delegates.VertexAttrib1d>(ResourceStrings.DecodeString(604526147));
        glVertexAttrib1dv = LoadFunction<Delegates.VertexAttrib1dv>(ResourceStrings.DecodeString(604526504));
        glVertexAttrib1f = LoadFunction<Delegates.VertexAttrib1f>(ResourceStrings.DecodeString(604526480));
        glVertexAttrib1fv = LoadFunction<Delegates.VertexAttrib1fv>(ResourceStrings.DecodeString(604526585));
        glVertexAttrib1s = LoadFunction<Delegates.VertexAttrib1s>(ResourceStrings.DecodeString(604526561));
        glVertexAttrib1sv = LoadFunction<Delegates.VertexAttrib1sv>(ResourceStrings.DecodeString(604526542));
        glVertexAttrib2d = LoadFunction<Delegates.VertexAttrib2d>(ResourceStrings.DecodeString(604526390));
        glVertexAttrib2dv = LoadFunction<Delegates.VertexAttrib2dv>(ResourceStrings.DecodeString(604526367));
        glVertexAttrib2f = LoadFunction<Delegates.VertexAttrib2f>(ResourceStrings.DecodeString(604526343));
        glVertexAttrib2fv = LoadFunction<Delegates.VertexAttrib2fv>(ResourceStrings.DecodeString(604526444));
        glVertexAttrib2s = LoadFunction<Delegates.VertexAttrib2s>(ResourceStrings.DecodeString(604526420));
        glVertexAttrib2sv = LoadFunction<Delegates.VertexAttrib2sv>(ResourceStrings.DecodeString(604526781));
        glVertexAttrib3d = LoadFunction<Delegates.VertexAttrib3d>(ResourceStrings.DecodeString(604526757));
        glVertexAttrib3dv = LoadFunction<Delegates.VertexAttrib3dv>(ResourceStrings.DecodeString(604526738));
        glVertexAttrib3f = LoadFunction<Delegates.VertexAttrib3f>(ResourceStrings.DecodeString(604526842));
        glVertexAttrib3fv = LoadFunction<Delegates.VertexAttrib3fv>(ResourceStrings.DecodeString(604526819));
        glVertexAttrib3s = LoadFunction<Delegates.VertexAttrib3s>(ResourceStrings.DecodeString(604526795));
        glVertexAttrib3sv = LoadFunction<Delegates.VertexAttrib3sv>(ResourceStrings.DecodeString(604526640));
        glVertexAttrib4Nbv = LoadFunction<Delegates.VertexAttrib4Nbv>(ResourceStrings.DecodeString(604526616));
        glVertexAttrib4Niv = LoadFunction<Delegates.VertexAttrib4Niv>(ResourceStrings.DecodeString(604526595));
        glVertexAttrib4Nsv = LoadFunction<Delegates.VertexAttrib4Nsv>(ResourceStrings.DecodeString(604526698));
        glVertexAttrib4Nub = LoadFunction<Delegates.VertexAttrib4Nub>(ResourceStrings.DecodeString(604526669));
        glVertexAttrib4Nubv = LoadFunction<Delegates.VertexAttrib4Nubv>(ResourceStrings.DecodeString(604527028));
        glVertexAttrib4Nuiv = LoadFunction<Delegates.VertexAttrib4Nuiv>(ResourceStrings.DecodeString(604527006));
        glVertexAttrib4Nusv = LoadFunction<Delegates.VertexAttrib4Nusv>(ResourceStrings.DecodeString(604526976));
        glVertexAttrib4bv = LoadFunction<Delegates.VertexAttrib4bv>(ResourceStrings.DecodeString(604527082));
        glVertexAttrib4d = LoadFunction<Delegates.VertexAttrib4d>(ResourceStrings.DecodeString(604527058));
        glVertexAttrib4dv = LoadFunction<Delegates.VertexAttrib4dv>(ResourceStrings.DecodeString(604526907));
        glVertexAttrib4f = LoadFunction<Delegates.VertexAttrib4f>(ResourceStrings.DecodeString(604526883));
        glVertexAttrib4fv = LoadFunction<Delegates.VertexAttrib4fv>(ResourceStrings.DecodeString(604526856));
        glVertexAttrib4iv = LoadFunction<Delegates.VertexAttrib4iv>(ResourceStrings.DecodeString(604526960));
        glVertexAttrib4s = LoadFunction<Delegates.VertexAttrib4s>(ResourceStrings.DecodeString(604526936));
        glVertexAttrib4sv = LoadFunction<Delegates.VertexAttrib4sv>(ResourceStrings.DecodeString(604526913));
        glVertexAttrib4ubv = LoadFunction<Delegates.VertexAttrib4ubv>(ResourceStrings.DecodeString(604527273));
        glVertexAttrib4uiv = LoadFunction<Delegates.VertexAttrib4uiv>(ResourceStrings.DecodeString(604527248));
        glVertexAttrib4usv = LoadFunction<Delegates.VertexAttrib4usv>(ResourceStrings.DecodeString(604527355));
        glVertexAttribPointer = LoadFunction<Delegates.VertexAttribPointer>(ResourceStrings.DecodeString(604527330));
        glUniformMatrix2x3fv = LoadFunction<Delegates.UniformMatrix2x3fv>(ResourceStrings.DecodeString(604527302));
        glUniformMatrix3x2fv = LoadFunction<Delegates.UniformMatrix3x2fv>(ResourceStrings.DecodeString(604527147));
        glUniformMatrix2x4fv = LoadFunction<Delegates.UniformMatrix2x4fv>(ResourceStrings.DecodeString(604527116));
        glUniformMatrix4x2fv = LoadFunction<Delegates.UniformMatrix4x2fv>(ResourceStrings.DecodeString(604527217));
        glUniformMatrix3x4fv = LoadFunction<Delegates.UniformMatrix3x4fv>(ResourceStrings.DecodeString(604527194));
        glUniformMatrix4x3fv = LoadFunction<Delegates.UniformMatrix4x3fv>(ResourceStrings.DecodeString(604527551));
        glColorMaski = LoadFunction<Delegates.ColorMaski>(ResourceStrings.DecodeString(604527520));
        glGetBooleani_v = LoadFunction<Delegates.GetBooleani_v>(ResourceStrings.DecodeString(604527501));
        glGetIntegeri_v = LoadFunction<Delegates.GetIntegeri_v>(ResourceStrings.DecodeString(604527611));
        glEnablei = LoadFunction<Delegates.Enablei>(ResourceStrings.DecodeString(604527585));
        glDisablei = LoadFunction<Delegates.Disablei>(ResourceStrings.DecodeString(604527569));
        glIsEnabledi = LoadFunction<Delegates.IsEnabledi>(ResourceStrings.DecodeString(604527552));
        glBeginTransformFeedback = LoadFunction<Delegates.BeginTransformFeedback>(ResourceStrings.DecodeString(604527405));
        glEndTransformFeedback = LoadFunction<Delegates.EndTransformFeedback>(ResourceStrings.DecodeString(604527378));
        glBindBufferRange = LoadFunction<Delegates.BindBufferRange>(ResourceStrings.DecodeString(604527473));
        glBindBufferBase = LoadFunction<Delegates.BindBufferBase>(ResourceStrings.DecodeString(604527449));
        glTransformFeedbackVaryings = LoadFunction<Delegates.TransformFeedbackVaryings>(ResourceStrings.DecodeString(604527430));
        glGetTransformFeedbackVarying = LoadFunction<Delegates.GetTransformFeedbackVarying>(ResourceStrings.DecodeString(604527776));
        glClampColor = LoadFunction<Delegates.ClampColor>(ResourceStrings.DecodeString(604527868));
        glBeginConditionalRender = LoadFunction<Delegates.BeginConditionalRender>(ResourceStrings.DecodeString(604527849));
        glEndConditionalRender = LoadFunction<Delegates.EndConditionalRender>(ResourceStrings.DecodeString(604527822));
        glVertexAttribIPointer = LoadFunction<Delegates.VertexAttribIPointer>(ResourceStrings.DecodeString(604527661));
        glGetVertexAttribIiv = LoadFunction<Delegates.GetVertexAttribIiv>(ResourceStrings.DecodeString(604527632));
        glGetVertexAttribIuiv = LoadFunction<Delegates.GetVertexAttribIuiv>(ResourceStrings.DecodeString(604527733));
        glVertexAttribI1i = LoadFunction<Delegates.VertexAttribI1i>(ResourceStrings.DecodeString(604527705));
        glVertexAttribI2i = LoadFunction<Delegates.VertexAttribI2i>(ResourceStrings.DecodeString(604527681));
        glVertexAttribI3i = LoadFunction<Delegates.VertexAttribI3i>(ResourceStrings.DecodeString(604528041));
        glVertexAttribI4i = LoadFunction<Delegates.VertexAttribI4i>(ResourceStrings.DecodeString(604528017));
        glVertexAttribI1ui = LoadFunction<Delegates.VertexAttribI1ui>(ResourceStrings.DecodeString(604528121));
        glVertexAttribI2ui = LoadFunction<Delegates.VertexAttribI2ui>(ResourceStrings.DecodeString(604528096));
        glVertexAttribI3ui = LoadFunction<Delegates.VertexAttribI3ui>(ResourceStrings.DecodeString(604528075));
        glVertexAttribI4ui = LoadFunction<Delegates.VertexAttribI4ui>(ResourceStrings.DecodeString(604527922));
        glVertexAttribI1iv = LoadFunction<Delegates.VertexAttribI1iv>(ResourceStrings.DecodeString(604527893));
        glVertexAttribI2iv = LoadFunction<Delegates.VertexAttribI2iv>(ResourceStrings.DecodeString(604527996));
        glVertexAttribI3iv = LoadFunction<Delegates.VertexAttribI3iv>(ResourceStrings.DecodeString(604527975));
        glVertexAttribI4iv = LoadFunction<Delegates.VertexAttribI4iv>(ResourceStrings.DecodeString(604527950));
        glVertexAttribI1uiv = LoadFunction<Delegates.VertexAttribI1uiv>(ResourceStrings.DecodeString(604528305));
        glVertexAttribI2uiv = LoadFunction<Delegates.VertexAttribI2uiv>(ResourceStrings.DecodeString(604528283));
        glVertexAttribI3uiv = LoadFunction<Delegates.VertexAttribI3uiv>(ResourceStrings.DecodeString(604528381));
        glVertexAttribI4uiv = LoadFunction<Delegates.VertexAttribI4uiv>(ResourceStrings.DecodeString(604528359));
        glVertexAttribI4bv = LoadFunction<Delegates.VertexAttribI4bv>(ResourceStrings.DecodeString(604528329));
        glVertexAttribI4sv = LoadFunction<Delegates.VertexAttribI4sv>(ResourceStrings.DecodeString(604528176));
        glVertexAttribI4ubv = LoadFunction<Delegates.VertexAttribI4ubv>(ResourceStrings.DecodeString(604528155));
        glVertexAttribI4usv = LoadFunction<Delegates.VertexAttribI4usv>(ResourceStrings.DecodeString(604528253));
        glGetUniformuiv = LoadFunction<Delegates.GetUniformuiv>(ResourceStrings.DecodeString(604528231));
        glBindFragDataLocation = LoadFunction<Delegates.BindFragDataLocation>(ResourceStrings.DecodeString(604528205));
        glGetFragDataLocation = LoadFunction<Delegates.GetFragDataLocation>(ResourceStrings.DecodeString(604528560));
        glUniform1ui = LoadFunction<Delegates.Uniform1ui>(ResourceStrings.DecodeString(604528532));
        glUniform2ui = LoadFunction<Delegates.Uniform2ui>(ResourceStrings.DecodeString(604528513));
        glUniform3ui = LoadFunction<Delegates.Uniform3ui>(ResourceStrings.DecodeString(604528626));
        glUniform4ui = LoadFunction<Delegates.Uniform4ui>(ResourceStrings.DecodeString(604528607));
        glUniform1uiv = LoadFunction<Delegates.Uniform1uiv>(ResourceStrings.DecodeString(604528584));
        glUniform2uiv = LoadFunction<Delegates.Uniform2uiv>(ResourceStrings.DecodeString(604528436));
        glUniform3uiv = LoadFunction<Delegates.Uniform3uiv>(ResourceStrings.DecodeString(604528416));
        glUniform4uiv = LoadFunction<Delegates.Uniform4uiv>(ResourceStrings.DecodeString(604528396));
        glTexParameterIiv = LoadFunction<Delegates.TexParameterIiv>(ResourceStrings.DecodeString(604528504));
        glTexParameterIuiv = LoadFunction<Delegates.TexParameterIuiv>(ResourceStrings.DecodeString(604528480));
        glGetTexParameterIiv = LoadFunction<Delegates.GetTexParameterIiv>(ResourceStrings.DecodeString(604528459));
        glGetTexParameterIuiv = LoadFunction<Delegates.GetTexParameterIuiv>(ResourceStrings.DecodeString(604520620));
        glClearBufferiv = LoadFunction<Delegates.ClearBufferiv>(ResourceStrings.DecodeString(604520592));
        glClearBufferuiv = LoadFunction<Delegates.ClearBufferuiv>(ResourceStrings.DecodeString(604520702));
        glClearBufferfv = LoadFunction<Delegates.ClearBufferfv>(ResourceStrings.DecodeString(604520679));
        glClearBufferfi = LoadFunction<Delegates.ClearBufferfi>(ResourceStrings.DecodeString(604520653));
        // glGetStringi is the indexed query that core-profile contexts accept for listing
        // extensions, since those contexts do not accept the extensions name in glGetString.
        glGetStringi = LoadFunction<Delegates.GetStringi>(ResourceStrings.DecodeString(604520507));
        glIsRenderbuffer = LoadFunction<Delegates.IsRenderbuffer>(ResourceStrings.DecodeString(604520484));
        glBindRenderbuffer = LoadFunction<Delegates.BindRenderbuffer>(ResourceStrings.DecodeString(604520461));
        glDeleteRenderbuffers = LoadFunction<Delegates.DeleteRenderbuffers>(ResourceStrings.DecodeString(604520564));
        glGenRenderbuffers = LoadFunction<Delegates.GenRenderbuffers>(ResourceStrings.DecodeString(604520536));
        glRenderbufferStorage = LoadFunction<Delegates.RenderbufferStorage>(ResourceStrings.DecodeString(604520515));
        glGetRenderbufferParameteriv = LoadFunction<Delegates.GetRenderbufferParameteriv>(ResourceStrings.DecodeString(604520871));
        glIsFramebuffer = LoadFunction<Delegates.IsFramebuffer>(ResourceStrings.DecodeString(604520832));
        glBindFramebuffer = LoadFunction<Delegates.BindFramebuffer>(ResourceStrings.DecodeString(604520942));
        glDeleteFramebuffers = LoadFunction<Delegates.DeleteFramebuffers>(ResourceStrings.DecodeString(604520918));
        glGenFramebuffers = LoadFunction<Delegates.GenFramebuffers>(ResourceStrings.DecodeString(604520763));
        glCheckFramebufferStatus = LoadFunction<Delegates.CheckFramebufferStatus>(ResourceStrings.DecodeString(604520739));
        glFramebufferTexture1D = LoadFunction<Delegates.FramebufferTexture1D>(ResourceStrings.DecodeString(604520704));
        glFramebufferTexture2D = LoadFunction<Delegates.FramebufferTexture2D>(ResourceStrings.DecodeString(604520807));
        glFramebufferTexture3D = LoadFunction<Delegates.FramebufferTexture3D>(ResourceStrings.DecodeString(604520778));
        glFramebufferRenderbuffer = LoadFunction<Delegates.FramebufferRenderbuffer>(ResourceStrings.DecodeString(604521129));
        glGetFramebufferAttachmentParameteriv = LoadFunction<Delegates.GetFramebufferAttachmentParameteriv>(ResourceStrings.DecodeString(604521097));
        glGenerateMipmap = LoadFunction<Delegates.GenerateMipmap>(ResourceStrings.DecodeString(604521181));
        glBlitFramebuffer = LoadFunction<Delegates.BlitFramebuffer>(ResourceStrings.DecodeString(604521162));
        glRenderbufferStorageMultisample = LoadFunction<Delegates.RenderbufferStorageMultisample>(ResourceStrings.DecodeString(604521010));
        glFramebufferTextureLayer = LoadFunction<Delegates.FramebufferTextureLayer>(ResourceStrings.DecodeString(604520971));
        glMapBufferRange = LoadFunction<Delegates.MapBufferRange>(ResourceStrings.DecodeString(604521067));
        glFlushMappedBufferRange = LoadFunction<Delegates.FlushMappedBufferRange>(ResourceStrings.DecodeString(604521040));
        glBindVertexArray = LoadFunction<Delegates.BindVertexArray>(ResourceStrings.DecodeString(604521393));
        glDeleteVertexArrays = LoadFunction<Delegates.DeleteVertexArrays>(ResourceStrings.DecodeString(604521369));
        glGenVertexArrays = LoadFunction<Delegates.GenVertexArrays>(ResourceStrings.DecodeString(604521346));
        glIsVertexArray = LoadFunction<Delegates.IsVertexArray>(ResourceStrings.DecodeString(604521450));
        glDrawArraysInstanced = LoadFunction<Delegates.DrawArraysInstanced>(ResourceStrings.DecodeString(604521424));
        glDrawElementsInstanced = LoadFunction<Delegates.DrawElementsInstanced>(ResourceStrings.DecodeString(604521268));
        glTexBuffer = LoadFunction<Delegates.TexBuffer>(ResourceStrings.DecodeString(604521242));
        glPrimitiveRestartIndex = LoadFunction<Delegates.PrimitiveRestartIndex>(ResourceStrings.DecodeString(604521220));
        glCopyBufferSubData = LoadFunction<Delegates.CopyBufferSubData>(ResourceStrings.DecodeString(604521322));
        glGetUniformIndices = LoadFunction<Delegates.GetUniformIndices>(ResourceStrings.DecodeString(604521292));
        glGetActiveUniformsiv = LoadFunction<Delegates.GetActiveUniformsiv>(ResourceStrings.DecodeString(604521654));
        glGetActiveUniformName = LoadFunction<Delegates.GetActiveUniformName>(ResourceStrings.DecodeString(604521626));
        glGetUniformBlockIndex = LoadFunction<Delegates.GetUniformBlockIndex>(ResourceStrings.DecodeString(604521721));
        glGetActiveUniformBlockiv = LoadFunction<Delegates.GetActiveUniformBlockiv>(ResourceStrings.DecodeString(604521692));
        glGetActiveUniformBlockName = LoadFunction<Delegates.GetActiveUniformBlockName>(ResourceStrings.DecodeString(604521532));
        glUniformBlockBinding = LoadFunction<Delegates.UniformBlockBinding>(ResourceStrings.DecodeString(604521502));
        glDrawElementsBaseVertex = LoadFunction<Delegates.DrawElementsBaseVertex>(ResourceStrings.DecodeString(604521474));
        glDrawRangeElementsBaseVertex = LoadFunction<Delegates.DrawRangeElementsBaseVertex>(ResourceStrings.DecodeString(604521571));
        glDrawElementsInstancedBaseVertex = LoadFunction<Delegates.DrawElementsInstancedBaseVertex>(ResourceStrings.DecodeString(604521919));
        glMultiDrawElementsBaseVertex = LoadFunction<Delegates.MultiDrawElementsBaseVertex>(ResourceStrings.DecodeString(604521879));
        glProvokingVertex = LoadFunction<Delegates.ProvokingVertex>(ResourceStrings.DecodeString(604521971));
        glFenceSync = LoadFunction<Delegates.FenceSync>(ResourceStrings.DecodeString(604521947));
        glIsSync = LoadFunction<Delegates.IsSync>(ResourceStrings.DecodeString(604521925));
        glDeleteSync = LoadFunction<Delegates.DeleteSync>(ResourceStrings.DecodeString(604521786));
        glClientWaitSync = LoadFunction<Delegates.ClientWaitSync>(ResourceStrings.DecodeString(604521767));
        glWaitSync = LoadFunction<Delegates.WaitSync>(ResourceStrings.DecodeString(604521740));
        glGetInteger64v = LoadFunction<Delegates.GetInteger64v>(ResourceStrings.DecodeString(604521855));
        glGetSynciv = LoadFunction<Delegates.GetSynciv>(ResourceStrings.DecodeString(604521829));
        glGetInteger64i_v = LoadFunction<Delegates.GetInteger64i_v>(ResourceStrings.DecodeString(604521815));
        glGetBufferParameteri64v = LoadFunction<Delegates.GetBufferParameteri64v>(ResourceStrings.DecodeString(604522175));
        glFramebufferTexture = LoadFunction<Delegates.FramebufferTexture>(ResourceStrings.DecodeString(604522140));
        glTexImage2DMultisample = LoadFunction<Delegates.TexImage2DMultisample>(ResourceStrings.DecodeString(604522113));
        glTexImage3DMultisample = LoadFunction<Delegates.TexImage3DMultisample>(ResourceStrings.DecodeString(604522215));
        glGetMultisamplefv = LoadFunction<Delegates.GetMultisamplefv>(ResourceStrings.DecodeString(604522181));
        glSampleMaski = LoadFunction<Delegates.SampleMaski>(ResourceStrings.DecodeString(604522028));
        glBindFragDataLocationIndexed = LoadFunction<Delegates.BindFragDataLocationIndexed>(ResourceStrings.DecodeString(604522008));
        glGetFragDataIndex = LoadFunction<Delegates.GetFragDataIndex>(ResourceStrings.DecodeString(604522100));
        glGenSamplers = LoadFunction<Delegates.GenSamplers>(ResourceStrings.DecodeString(604522079));
        glDeleteSamplers = LoadFunction<Delegates.DeleteSamplers>(ResourceStrings.DecodeString(604522059));
        glIsSampler = LoadFunction<Delegates.IsSampler>(ResourceStrings.DecodeString(604522416));
        glBindSampler = LoadFunction<Delegates.BindSampler>(ResourceStrings.DecodeString(604522402));
        glSamplerParameteri = LoadFunction<Delegates.SamplerParameteri>(ResourceStrings.DecodeString(604522382));
        glSamplerParameteriv = LoadFunction<Delegates.SamplerParameteriv>(ResourceStrings.DecodeString(604522480));
        glSamplerParameterf = LoadFunction<Delegates.SamplerParameterf>(ResourceStrings.DecodeString(604522453));
        glSamplerParameterfv = LoadFunction<Delegates.SamplerParameterfv>(ResourceStrings.DecodeString(604522303));
        glSamplerParameterIiv = LoadFunction<Delegates.SamplerParameterIiv>(ResourceStrings.DecodeString(604522272));
        glSamplerParameterIuiv = LoadFunction<Delegates.SamplerParameterIuiv>(ResourceStrings.DecodeString(604522244));
        glGetSamplerParameteriv = LoadFunction<Delegates.GetSamplerParameteriv>(ResourceStrings.DecodeString(604522347));
        glGetSamplerParameterIiv = LoadFunction<Delegates.GetSamplerParameterIiv>(ResourceStrings.DecodeString(604522313));
        glGetSamplerParameterfv = LoadFunction<Delegates.GetSamplerParameterfv>(ResourceStrings.DecodeString(604522670));
        glGetSamplerParameterIuiv = LoadFunction<Delegates.GetSamplerParameterIuiv>(ResourceStrings.DecodeString(604522636));
        glQueryCounter = LoadFunction<Delegates.QueryCounter>(ResourceStrings.DecodeString(604522732));
        glGetQueryObjecti64v = LoadFunction<Delegates.GetQueryObjecti64v>(ResourceStrings.DecodeString(604522715));
        glGetQueryObjectui64v = LoadFunction<Delegates.GetQueryObjectui64v>(ResourceStrings.DecodeString(604522556));
        glVertexAttribDivisor = LoadFunction<Delegates.VertexAttribDivisor>(ResourceStrings.DecodeString(604522528));
        glVertexAttribP1ui = LoadFunction<Delegates.VertexAttribP1ui>(ResourceStrings.DecodeString(604522500));
        glVertexAttribP1uiv = LoadFunction<Delegates.VertexAttribP1uiv>(ResourceStrings.DecodeString(604522607));
        glVertexAttribP2ui = LoadFunction<Delegates.VertexAttribP2ui>(ResourceStrings.DecodeString(604522577));
        glVertexAttribP2uiv = LoadFunction<Delegates.VertexAttribP2uiv>(ResourceStrings.DecodeString(604522936));
        glVertexAttribP3ui = LoadFunction<Delegates.VertexAttribP3ui>(ResourceStrings.DecodeString(604522914));
        glVertexAttribP3uiv = LoadFunction<Delegates.VertexAttribP3uiv>(ResourceStrings.DecodeString(604522885));
        glVertexAttribP4ui = LoadFunction<Delegates.VertexAttribP4ui>(ResourceStrings.DecodeString(604522991));
        glVertexAttribP4uiv = LoadFunction<Delegates.VertexAttribP4uiv>(ResourceStrings.DecodeString(604522966));
        glVertexP2ui = LoadFunction<Delegates.VertexP2ui>(ResourceStrings.DecodeString(604522808));
        glVertexP2uiv = LoadFunction<Delegates.VertexP2uiv>(ResourceStrings.DecodeString(604522789));
        glVertexP3ui = LoadFunction<Delegates.VertexP3ui>(ResourceStrings.DecodeString(604522769));
        glVertexP3uiv = LoadFunction<Delegates.VertexP3uiv>(ResourceStrings.DecodeString(604522754));
        glVertexP4ui = LoadFunction<Delegates.VertexP4ui>(ResourceStrings.DecodeString(604522862));
        glVertexP4uiv = LoadFunction<Delegates.VertexP4uiv>(ResourceStrings.DecodeString(604522843));
        glTexCoordP1ui = LoadFunction<Delegates.TexCoordP1ui>(ResourceStrings.DecodeString(604522823));
        glTexCoordP1uiv = LoadFunction<Delegates.TexCoordP1uiv>(ResourceStrings.DecodeString(604523186));
        glTexCoordP2ui = LoadFunction<Delegates.TexCoordP2ui>(ResourceStrings.DecodeString(604523160));
        glTexCoordP2uiv = LoadFunction<Delegates.TexCoordP2uiv>(ResourceStrings.DecodeString(604523143));
        glTexCoordP3ui = LoadFunction<Delegates.TexCoordP3ui>(ResourceStrings.DecodeString(604523245));
        glTexCoordP3uiv = LoadFunction<Delegates.TexCoordP3uiv>(ResourceStrings.DecodeString(604523224));
        glTexCoordP4ui = LoadFunction<Delegates.TexCoordP4ui>(ResourceStrings.DecodeString(604523206));
        glTexCoordP4uiv = LoadFunction<Delegates.TexCoordP4uiv>(ResourceStrings.DecodeString(604523053));
        glMultiTexCoordP1ui = LoadFunction<Delegates.MultiTexCoordP1ui>(ResourceStrings.DecodeString(604523035));
        glMultiTexCoordP1uiv = LoadFunction<Delegates.MultiTexCoordP1uiv>(ResourceStrings.DecodeString(604523133));
        glMultiTexCoordP2ui = LoadFunction<Delegates.MultiTexCoordP2ui>(ResourceStrings.DecodeString(604523110));
        glMultiTexCoordP2uiv = LoadFunction<Delegates.MultiTexCoordP2uiv>(ResourceStrings.DecodeString(604523080));
        glMultiTexCoordP3ui = LoadFunction<Delegates.MultiTexCoordP3ui>(ResourceStrings.DecodeString(604523437));
        glMultiTexCoordP3uiv = LoadFunction<Delegates.MultiTexCoordP3uiv>(ResourceStrings.DecodeString(604523415));
        glMultiTexCoordP4ui = LoadFunction<Delegates.MultiTexCoordP4ui>(ResourceStrings.DecodeString(604523512));
        glMultiTexCoordP4uiv = LoadFunction<Delegates.MultiTexCoordP4uiv>(ResourceStrings.DecodeString(604523490));
        glNormalP3ui = LoadFunction<Delegates.NormalP3ui>(ResourceStrings.DecodeString(604523463));
        glNormalP3uiv = LoadFunction<Delegates.NormalP3uiv>(ResourceStrings.DecodeString(604523312));
        glColorP3ui = LoadFunction<Delegates.ColorP3ui>(ResourceStrings.DecodeString(604523292));
        glColorP3uiv = LoadFunction<Delegates.ColorP3uiv>(ResourceStrings.DecodeString(604523278));
        glColorP4ui = LoadFunction<Delegates.ColorP4ui>(ResourceStrings.DecodeString(604523387));
        glColorP4uiv = LoadFunction<Delegates.ColorP4uiv>(ResourceStrings.DecodeString(604523365));
        glSecondaryColorP3ui = LoadFunction<Delegates.SecondaryColorP3ui>(ResourceStrings.DecodeString(604523350));
        glSecondaryColorP3uiv = LoadFunction<Delegates.SecondaryColorP3uiv>(ResourceStrings.DecodeString(604523707));
        // The debug-output entry points come last. On contexts without debug support their lookups
        // can find nothing, leaving these fields null while the earlier ones are set.
        glDebugMessageControl = LoadFunction<Delegates.DebugMessageControl>(ResourceStrings.DecodeString(604523679));
        glDebugMessageInsert = LoadFunction<Delegates.DebugMessageInsert>(ResourceStrings.DecodeString(604523651));
        glDebugMessageCallback = LoadFunction<Delegates.DebugMessageCallback>(ResourceStrings.DecodeString(604523748));
        glGetDebugMessageLog = LoadFunction<Delegates.GetDebugMessageLog>(ResourceStrings.DecodeString(604523723));
        glPushDebugGroup = LoadFunction<Delegates.PushDebugGroup>(ResourceStrings.DecodeString(604523564));
        glPopDebugGroup = LoadFunction<Delegates.PopDebugGroup>(ResourceStrings.DecodeString(604523541));
        glObjectLabel = LoadFunction<Delegates.ObjectLabel>(ResourceStrings.DecodeString(604523523));
        glGetObjectLabel = LoadFunction<Delegates.GetObjectLabel>(ResourceStrings.DecodeString(604523631));
        glObjectPtrLabel = LoadFunction<Delegates.ObjectPtrLabel>(ResourceStrings.DecodeString(604523604));
        glGetObjectPtrLabel = LoadFunction<Delegates.GetObjectPtrLabel>(ResourceStrings.DecodeString(604523965));
        // After this final assignment Load returns without reporting which lookups failed. Code
        // that needs a summary has to test the fields itself.
        glGetPointerv = LoadFunction<Delegates.GetPointerv>(ResourceStrings.DecodeString(604523943));
    }

    // Wrappers under the entry point names, each calling the field loaded for it.
    public static void ActiveTexture(GlEnum texture) => glActiveTexture(texture);
    /// <summary>
    /// Attaching a shader that is already attached, or passing an unknown name, raises a GL error
    /// readable through glGetError, not a managed exception.
    /// </summary>
    public static void AttachShader(uint program, uint shader) => glAttachShader(program, shader);
    /// <summary>
    /// The binding applies at the program's next LinkProgram. Calling this on an already linked
    /// program changes nothing until it is linked again.
    /// </summary>
    public static void BindAttribLocation(uint program, uint index, string name) => glBindAttribLocation(program, index, name);
    public static void BindBuffer(GlEnum target, uint buffer) => glBindBuffer(target, buffer);
    public static void BindBufferBase(GlEnum target, uint index, uint buffer) => glBindBufferBase(target, index, buffer);
    public static void BindFramebuffer(GlEnum target, uint framebuffer) => glBindFramebuffer(target, framebuffer);
    public static void BindRenderbuffer(GlEnum target, uint renderbuffer) => glBindRenderbuffer(target, renderbuffer);
    public static void BindSampler(uint unit, uint sampler) => glBindSampler(unit, sampler);
    public static void BindTexture(TextureTarget target, uint texture) => glBindTexture(target, texture);
    public static void BindVertexArray(uint array) => glBindVertexArray(array);
    public static void BlendEquation(GlEnum mode) => glBlendEquation(mode);
    public static void BlendFuncSeparate(GlEnum srcRgb, GlEnum dstRgb, GlEnum srcAlpha, GlEnum dstAlpha) => glBlendFuncSeparate(srcRgb, dstRgb, srcAlpha, dstAlpha);
    /// <summary>
    /// size is in bytes and data is an address. Passing 0 for data reserves size bytes without
    /// initialising them, and a later BufferData on the same target replaces the whole store. usage
    /// is only a hint about how often the contents change.
    /// </summary>
    public static void BufferData(GlEnum target, nint size, nint data, GlEnum usage) => glBufferData(target, size, data, usage);
    /// <summary>
    /// Returns the status as a GlEnum rather than a bool, so callers compare it with the
    /// complete-status constant. A zero return means the check itself raised an error, for example
    /// an invalid target.
    /// </summary>
    public static GlEnum CheckFramebufferStatus(GlEnum target) => glCheckFramebufferStatus(target);
    public static void Clear(GlEnum mask) => glClear(mask);
    /// <summary>
    /// The colour is kept in context state until changed and is used by every later Clear that
    /// includes the colour bit, so setting it once before a render loop is enough.
    /// </summary>
    public static void ClearColor(float red, float green, float blue, float alpha) => glClearColor(red, green, blue, alpha);
    /// <summary>
    /// Sets the value written by later depth clears. With a less-than depth test, 1.0 places the
    /// cleared depth at the far plane so that any drawn fragment passes.
    /// </summary>
    public static void ClearDepth(double depth) => glClearDepth(depth);
    public static void ClearStencil(int stencil) => glClearStencil(stencil);
    /// <summary>
    /// A compile failure does not throw. The result is read with GetShaderiv and the compile-status
    /// name, and the messages with GetShaderInfoLog.
    /// </summary>
    public static void CompileShader(uint shader) => glCompileShader(shader);
    /// <summary>
    /// Copies from the current read framebuffer. x, y, width and height give the source rectangle,
    /// and xOffset and yOffset give where it lands in an existing level. An offset of 10,10 with a
    /// width of 50 needs a level at least 60 texels wide.
    /// </summary>
    public static void CopyTexSubImage2D(TextureTarget target, int level, int xOffset, int yOffset, int x, int y, int width, int height) => glCopyTexSubImage2D(target, level, xOffset, yOffset, x, y, width, height);
    /// <summary>
    /// A return of 0 means creation failed. Valid program names are nonzero, so 0 can be checked
    /// right away.
    /// </summary>
    public static uint CreateProgram() => glCreateProgram();
    /// <summary>
    /// Returns 0 on failure, for example for a shader type the context does not support. Otherwise
    /// it returns a new shader name for ShaderSource and CompileShader.
    /// </summary>
    public static uint CreateShader(ShaderType type) => glCreateShader(type);
    /// <summary>
    /// The callback is converted to a native function pointer for this call, and nothing here keeps
    /// a reference to it. The caller must hold the delegate, for example in a static field, while
    /// it is installed, or the garbage collector may free it while the driver still calls it.
    /// </summary>
    public static void DebugMessageCallback(DebugCallback callback, nint userParam) => glDebugMessageCallback(callback, userParam);
    /// <summary>
    /// With count 0, ids may be null and the setting covers every id that matches source, type and
    /// severity. Otherwise count must not exceed the array's length.
    /// </summary>
    public static void DebugMessageControl(GlEnum source, GlEnum type, GlEnum severity, int count, uint[] ids, bool enabled) => glDebugMessageControl(source, type, severity, count, ids, enabled);
    /// <summary>
    /// Deleting the framebuffer that is currently bound resets that binding to 0, the default
    /// framebuffer, so later draws go to the window.
    /// </summary>
    public static void DeleteFramebuffers(int n, uint[] framebuffers) => glDeleteFramebuffers(n, framebuffers);
    public static void DeleteProgram(uint program) => glDeleteProgram(program);
    public static void DeleteShader(uint shader) => glDeleteShader(shader);
    /// <summary>
    /// Deleting a texture that is bound on any unit resets that unit's binding for its target to 0.
    /// </summary>
    public static void DeleteTextures(int n, uint[] textures) => glDeleteTextures(n, textures);
    /// <summary>
    /// false stops depth writes while depth testing continues. Clearing the depth buffer also obeys
    /// this mask, so DepthMask(true) is needed before a depth clear takes effect.
    /// </summary>
    public static void DepthMask(bool flag) => glDepthMask(flag);
    /// <summary>
    /// Disable and Enable take the Capability enum, and the setting persists in context state until
    /// changed.
    /// </summary>
    public static void Disable(Capability cap) => glDisable(cap);
    /// <summary>
    /// indices is a byte offset into the bound element buffer. baseVertex is added to each index
    /// fetched, so the same index list can address a mesh stored later in a shared vertex buffer.
    /// </summary>
    public static void DrawElementsBaseVertex(PrimitiveType mode, int count, GlEnum type, nint indices, int baseVertex) => glDrawElementsBaseVertex(mode, count, type, indices, baseVertex);
    public static void Enable(Capability cap) => glEnable(cap);
    /// <summary>
    /// The enabled flag is stored in the bound vertex array object. While an attribute is disabled,
    /// it reads the constant set through the VertexAttrib* fields instead.
    /// </summary>
    public static void EnableVertexAttribArray(uint index) => glEnableVertexAttribArray(index);
    /// <summary>
    /// Attaches a renderbuffer to one attachment point of the framebuffer bound to target. Passing
    /// 0 as the renderbuffer detaches whatever was there.
    /// </summary>
    public static void FramebufferRenderbuffer(GlEnum target, GlEnum attachment, GlEnum renderbufferTarget, uint renderbuffer) => glFramebufferRenderbuffer(target, attachment, renderbufferTarget, renderbuffer);
    /// <summary>
    /// level selects which mip level is rendered into. Attaching level 1 of a 256-texel-wide
    /// texture gives a 128-texel-wide render area.
    /// </summary>
    public static void FramebufferTexture2D(GlEnum target, GlEnum attachment, GlEnum textureTarget, uint texture, int level) => glFramebufferTexture2D(target, attachment, textureTarget, texture, level);
    /// <summary>
    /// The single out uint means n must be 1. The same holds for the other Gen wrappers below,
    /// which each return one name.
    /// </summary>
    public static void GenBuffers(int n, out uint buffer) => glGenBuffers(n, out buffer);
    public static void GenFramebuffers(int n, out uint framebuffer) => glGenFramebuffers(n, out framebuffer);
    public static void GenRenderbuffers(int n, out uint renderbuffer) => glGenRenderbuffers(n, out renderbuffer);
    public static void GenSamplers(int n, out uint sampler) => glGenSamplers(n, out sampler);
    public static void GenTextures(int n, out uint texture) => glGenTextures(n, out texture);
    public static void GenVertexArrays(int n, out uint array) => glGenVertexArrays(n, out array);
    /// <summary>
    /// bufSize must not exceed infoLog's capacity, because the native side writes up to bufSize
    /// characters into a buffer sized from that capacity. length then holds the number written,
    /// excluding the null.
    /// </summary>
    public static void GetProgramInfoLog(uint program, int bufSize, out int length, StringBuilder infoLog) => glGetProgramInfoLog(program, bufSize, out length, infoLog);
    /// <summary>
    /// param receives one value, so pname must name a single-valued property such as link status or
    /// info-log length.
    /// </summary>
    public static void GetProgramiv(uint program, GlEnum pname, out int param) => glGetProgramiv(program, pname, out param);
    public static void GetShaderInfoLog(uint shader, int bufSize, out int length, StringBuilder infoLog) => glGetShaderInfoLog(shader, bufSize, out length, infoLog);
    public static void GetShaderiv(uint shader, GlEnum pname, out int param) => glGetShaderiv(shader, pname, out param);
    /// <summary>
    /// Returns the driver's string address, not text. Convert it with a Marshal.PtrToString method
    /// and do not free it. A zero result means the name was not accepted.
    /// </summary>
    public static nint GetString(StringName name) => glGetString(name);
    /// <summary>
    /// Reads a property of one level. Level 2 of a texture 256 texels wide reports a width of 64,
    /// since each level halves the previous size.
    /// </summary>
    public static void GetTexLevelParameteriv(TextureTarget target, int level, GetTextureParameter pname, out int param) => glGetTexLevelParameteriv(target, level, pname, out param);
    /// <summary>
    /// pixels must point to memory large enough for the whole level in the requested format and
    /// type. While a pixel pack buffer is bound, pixels is a byte offset into it.
    /// </summary>
    public static void GetTexImage(TextureTarget target, int level, PixelFormat format, PixelType type, nint pixels) => glGetTexImage(target, level, format, type, pixels);
    /// <summary>
    /// Returns the invalid-index constant, all bits set, when the name is not an active uniform
    /// block, and that value must not be passed to UniformBlockBinding.
    /// </summary>
    public static uint GetUniformBlockIndex(uint program, string name) => glGetUniformBlockIndex(program, name);
    /// <summary>
    /// Returns -1 for a name that is not an active uniform. Uniform calls given -1 do nothing, so
    /// that result needs no special case beyond detection.
    /// </summary>
    public static int GetUniformLocation(uint program, string name) => glGetUniformLocation(program, name);
    /// <summary>
    /// Link failure does not throw. Read the link status with GetProgramiv and the messages with
    /// GetProgramInfoLog before calling UseProgram.
    /// </summary>
    public static void LinkProgram(uint program) => glLinkProgram(program);
    /// <summary>
    /// The setting persists and affects every later upload or readback that uses the same pack or
    /// unpack state, not only the next call.
    /// </summary>
    public static void PixelStorei(PixelStoreParameter pname, int param) => glPixelStorei(pname, param);
    /// <summary>
    /// Allocates the bound renderbuffer's storage. Calling it again replaces the storage, leaving
    /// any framebuffer attachment pointing at the new storage.
    /// </summary>
    public static void RenderbufferStorage(GlEnum target, GlEnum internalFormat, int width, int height) => glRenderbufferStorage(target, internalFormat, width, height);
    /// <summary>
    /// The parameter applies to every texture sampled on units where this sampler is bound,
    /// overriding those textures' own settings.
    /// </summary>
    public static void SamplerParameteri(uint sampler, GlEnum pname, int param) => glSamplerParameteri(sampler, pname, param);
    /// <summary>
    /// Pass null for lengths when each source string should be read up to its terminating null. The
    /// driver copies the text, so the array can be discarded afterwards.
    /// </summary>
    public static void ShaderSource(uint shader, int count, string[] sources, int[] lengths) => glShaderSource(shader, count, sources, lengths);
    /// <summary>
    /// The test compares reference AND mask with the stored stencil value AND mask. With a
    /// reference of 1, a mask of 255 and the equal function, only pixels whose stencil is 1 pass.
    /// </summary>
    public static void StencilFunc(CompareFunction func, int reference, uint mask) => glStencilFunc(func, reference, mask);
    /// <summary>
    /// Only the stencil bits set in mask can be written, by drawing and by stencil clears. A mask
    /// of 0 freezes the stencil buffer.
    /// </summary>
    public static void StencilMask(uint mask) => glStencilMask(mask);
    /// <summary>
    /// The three operations apply when the stencil test fails, when it passes but the depth test
    /// fails, and when both pass.
    /// </summary>
    public static void StencilOp(StencilOperation stencilFail, StencilOperation depthFail, StencilOperation pass) => glStencilOp(stencilFail, depthFail, pass);
    /// <summary>
    /// internalFormat is a plain int, so format enums must be cast to int. border must be 0, and a
    /// zero pixels address allocates the level without data.
    /// </summary>
    public static void TexImage2D(TextureTarget target, int level, int internalFormat, int width, int height, int border, PixelFormat format, PixelType type, nint pixels) => glTexImage2D(target, level, internalFormat, width, height, border, format, type, pixels);
    /// <summary>
    /// Acts on the texture bound to target on the active unit, so ActiveTexture and BindTexture
    /// have to come first.
    /// </summary>
    public static void TexParameteri(TextureTarget target, TextureParameter pname, int param) => glTexParameteri(target, pname, param);
    /// <summary>
    /// The rectangle from xOffset and yOffset with the given width and height must fit inside a
    /// level that already has storage, such as one created by TexImage2D.
    /// </summary>
    public static void TexSubImage2D(TextureTarget target, int level, int xOffset, int yOffset, int width, int height, PixelFormat format, PixelType type, nint pixels) => glTexSubImage2D(target, level, xOffset, yOffset, width, height, format, type, pixels);
    /// <summary>
    /// For sampler uniforms the value is the bare unit index. A sampler reading unit 3 gets 3 here,
    /// unlike ActiveTexture, which takes the unit constant plus 3.
    /// </summary>
    public static void Uniform1i(int location, int value) => glUniform1i(location, value);
    /// <summary>
    /// Ties a uniform block to a binding point. The buffer bound at that point with BindBufferBase
    /// then supplies the block's data for every draw with this program.
    /// </summary>
    public static void UniformBlockBinding(uint program, uint blockIndex, uint binding) => glUniformBlockBinding(program, blockIndex, binding);
    /// <summary>
    /// Passing 0 leaves no program in use. Later draws then have no shaders to run, and uniform
    /// calls have no target.
    /// </summary>
    public static void UseProgram(uint program) => glUseProgram(program);
    /// <summary>
    /// A stride of 0 means the attributes are tightly packed. pointer is a byte offset into the
    /// buffer bound to the array-buffer target when the call is made.
    /// </summary>
    public static void VertexAttribPointer(uint index, int size, GlEnum type, bool normalized, int stride, nint pointer) => glVertexAttribPointer(index, size, type, normalized, stride, pointer);
    /// <summary>
    /// Maps normalised device coordinates to window pixels. With x 0 and width 800, an x of -1
    /// lands at pixel 0 and +1 at pixel 800.
    /// </summary>
    public static void Viewport(int x, int y, int width, int height) => glViewport(x, y, width, height);
    /// <summary>
    /// Each delegate mirrors one native signature, with parameters named only by position. None
    /// carries an UnmanagedFunctionPointer attribute, so the platform default calling convention
    /// and the default character set for string marshalling apply. Arrays are pinned and passed as
    /// pointers, and out parameters give the native side room for one value.
    /// </summary>
    public static class Delegates {
        public delegate void GetTexImage(TextureTarget p0, int p1, PixelFormat p2, PixelType p3, nint p4);
        public delegate void Uniform4uiv(int p0, int p1, uint[] p2);
        public delegate void DeleteVertexArrays(int p0, uint[] p1);
        public delegate void TexImage3DMultisample(GlEnum p0, int p1, GlEnum p2, int p3, int p4, int p5, bool p6);
        public delegate void VertexAttrib2fv(uint p0, float[] p1);
        public delegate void FramebufferTextureLayer(GlEnum p0, GlEnum p1, uint p2, int p3, int p4);
        /// <summary>
        /// The string is marshalled as a temporary null-terminated 8-bit copy that is freed after
        /// the call, so native code must not keep the pointer.
        /// </summary>
        public delegate void BindFragDataLocation(uint p0, uint p1, string p2);
        public delegate void GetVertexAttribiv(uint p0, GlEnum p1, out int p2);
        public delegate void TexBuffer(TextureTarget p0, GlEnum p1, uint p2);
        public delegate void StencilMaskSeparate(GlEnum p0, uint p1);
        public delegate void AttachShader(uint p0, uint p1);
        public delegate void Uniform2i(int p0, int p1, int p2);
        public delegate void TexCoordP1ui(GlEnum p0, uint p1);
        public delegate void BeginQuery(GlEnum p0, uint p1);
        /// <summary>
        /// The StringBuilder receives the block name. The int before the out length is the buffer
        /// size, and it must not exceed the StringBuilder's capacity.
        /// </summary>
        public delegate void GetActiveUniformBlockName(uint p0, uint p1, int p2, out int p3, StringBuilder p4);
        /// <summary>
        /// out uint gives room for exactly one query name, so the count argument must be 1.
        /// </summary>
        public delegate void GenQueries(int p0, out uint p1);
        public delegate void MultiTexCoordP1ui(GlEnum p0, GlEnum p1, uint p2);
        public delegate void EndTransformFeedback();
        public delegate void CompressedTexImage3D(TextureTarget p0, int p1, GlEnum p2, int p3, int p4, int p5, int p6, int p7, nint p8);
        public delegate void Uniform3fv(int p0, int p1, float[] p2);
        /// <summary>
        /// The return attribute reads the native result as a single byte, and any nonzero byte
        /// becomes true. The other Is* delegates carry the same attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsTexture(uint p0);
        public delegate void QueryCounter(uint p0, GlEnum p1);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsShader(uint p0);
        public delegate void GenTextures(int p0, out uint p1);
        public delegate void GetTexLevelParameterfv(TextureTarget p0, int p1, GetTextureParameter p2, out float p3);
        public delegate void TexParameteriv(TextureTarget p0, TextureParameter p1, int[] p2);
        public delegate void PixelStoref(PixelStoreParameter p0, float p1);
        public delegate void VertexAttribI3ui(uint p0, uint p1, uint p2, uint p3);
        /// <summary>
        /// The returned nint is an opaque sync handle, not a managed object. It has to be released
        /// with glDeleteSync, or it stays allocated in the driver.
        /// </summary>
        public delegate nint FenceSync(GlEnum p0, GlEnum p1);
        public delegate void DrawElementsBaseVertex(PrimitiveType p0, int p1, GlEnum p2, nint p3, int p4);
        public delegate void ColorP4uiv(GlEnum p0, uint[] p1);
        public delegate void Uniform2ui(int p0, uint p1, uint p2);
        public delegate void VertexAttribI3i(uint p0, int p1, int p2, int p3);
        public delegate void CopyTexImage2D(TextureTarget p0, int p1, GlEnum p2, int p3, int p4, int p5, int p6, int p7);
        public delegate void VertexAttrib3f(uint p0, float p1, float p2, float p3);
        public delegate void TexParameterf(TextureTarget p0, TextureParameter p1, float p2);
        public delegate void SamplerParameteriv(uint p0, GlEnum p1, int[] p2);
        public delegate void TexCoordP1uiv(GlEnum p0, uint[] p1);
        public delegate void VertexAttrib2dv(uint p0, double[] p1);
        public delegate void UniformMatrix3x4fv(int p0, int p1, bool p2, float[] p3);
        public delegate void CopyTexSubImage3D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8);
        public delegate void Uniform2fv(int p0, int p1, float[] p2);
        public delegate void CopyTexImage1D(TextureTarget p0, int p1, GlEnum p2, int p3, int p4, int p5, int p6);
        public delegate void DepthFunc(CompareFunction p0);
        public delegate void PopDebugGroup();
        public delegate void VertexAttribP1ui(uint p0, GlEnum p1, bool p2, uint p3);
        public delegate void VertexAttrib4Niv(uint p0, int[] p1);
        public delegate void VertexAttribI4sv(uint p0, short[] p1);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsQuery(uint p0);
        public delegate void VertexAttrib4bv(uint p0, sbyte[] p1);
        public delegate void Scissor(int p0, int p1, int p2, int p3);
        public delegate void ClearBufferfv(GlEnum p0, int p1, float[] p2);
        public delegate void GetUniformuiv(uint p0, int p1, out uint p2);
        public delegate void CompressedTexSubImage1D(TextureTarget p0, int p1, int p2, int p3, PixelFormat p4, int p5, nint p6);
        public delegate void VertexAttrib2s(uint p0, short p1, short p2);
        public delegate void DrawBuffer(DrawBufferMode p0);
        public delegate void VertexAttrib3d(uint p0, double p1, double p2, double p3);
        public delegate void Uniform3f(int p0, float p1, float p2, float p3);
        public delegate void MultiDrawArrays(PrimitiveType p0, int[] p1, int[] p2, int p3);
        public delegate void DeleteFramebuffers(int p0, uint[] p1);
        public delegate void PolygonOffset(float p0, float p1);
        public delegate void ClearBufferuiv(GlEnum p0, int p1, uint[] p2);
        public delegate void GetTexParameterIuiv(TextureTarget p0, GetTextureParameter p1, out uint p2);
        public delegate void VertexP3ui(GlEnum p0, uint p1);
        public delegate void PointParameteri(GlEnum p0, int p1);
        public delegate void GenBuffers(int p0, out uint p1);
        /// <summary>
        /// The second parameter is a raw address rather than an array, so the caller must pin or
        /// allocate the GlEnum list and keep it in place for the call.
        /// </summary>
        public delegate void DrawBuffers(int p0, nint p1);
        public delegate void GetActiveUniformName(uint p0, uint p1, int p2, out int p3, StringBuilder p4);
        public delegate void RenderbufferStorage(GlEnum p0, GlEnum p1, int p2, int p3);
        public delegate void ColorMaski(uint p0, bool p1, bool p2, bool p3, bool p4);
        public delegate void ClearDepth(double p0);
        public delegate void ValidateProgram(uint p0);
        public delegate void PointParameterf(GlEnum p0, float p1);
        public delegate void DrawRangeElementsBaseVertex(PrimitiveType p0, uint p1, uint p2, int p3, GlEnum p4, nint p5, int p6);
        public delegate void DepthRange(double p0, double p1);
        public delegate void VertexAttrib4f(uint p0, float p1, float p2, float p3, float p4);
        public delegate void ReadBuffer(ReadBufferMode p0);
        public delegate void TexCoordP4uiv(GlEnum p0, uint[] p1);
        public delegate void VertexAttrib2f(uint p0, float p1, float p2);
        public delegate void DrawElementsInstanced(PrimitiveType p0, int p1, GlEnum p2, nint p3, int p4);
        public delegate void BlendFuncSeparate(GlEnum p0, GlEnum p1, GlEnum p2, GlEnum p3);
        /// <summary>
        /// Both results are single out ints, so the buffer size passed must be 1. The first out
        /// receives the number of values written.
        /// </summary>
        public delegate void GetSynciv(nint p0, GlEnum p1, int p2, out int p3, out int p4);
        public delegate void TexCoordP2ui(GlEnum p0, uint p1);
        public delegate void VertexP3uiv(GlEnum p0, uint[] p1);
        public delegate void VertexAttrib4sv(uint p0, short[] p1);
        /// <summary>
        /// The qualified GlLoader.PolygonMode selects the GlLoader member of that name. Written
        /// unqualified inside Delegates, the name would resolve to this delegate itself.
        /// </summary>
        public delegate void PolygonMode(MaterialFace p0, GlLoader.PolygonMode p1);
        public delegate void GetQueryObjectui64v(uint p0, GlEnum p1, out ulong p2);
        public delegate void EndConditionalRender();
        public delegate void Uniform4i(int p0, int p1, int p2, int p3, int p4);
        public delegate void PointParameterfv(GlEnum p0, float[] p1);
        public delegate void TexCoordP3uiv(GlEnum p0, uint[] p1);
        public delegate void MultiDrawElements(PrimitiveType p0, int[] p1, GlEnum p2, nint p3, int p4);
        /// <summary>
        /// The block name is marshalled as a null-terminated string. The result is a uint index,
        /// with all bits set meaning not found.
        /// </summary>
        public delegate uint GetUniformBlockIndex(uint p0, string p1);
        /// <summary>
        /// The returned address is valid only until glUnmapBuffer on the same target, and writes
        /// through it must stay within the mapped length.
        /// </summary>
        public delegate nint MapBufferRange(GlEnum p0, nint p1, nint p2, GlEnum p3);
        public delegate void TexSubImage1D(TextureTarget p0, int p1, int p2, int p3, PixelFormat p4, PixelType p5, nint p6);
        public delegate void Uniform3ui(int p0, uint p1, uint p2, uint p3);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsSync(nint p0);
        public delegate void WaitSync(nint p0, GlEnum p1, ulong p2);
        public delegate void VertexAttribIPointer(uint p0, int p1, GlEnum p2, int p3, nint p4);
        public delegate void VertexAttrib4Nubv(uint p0, byte[] p1);
        public delegate void TexSubImage2D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, PixelFormat p6, PixelType p7, nint p8);
        public delegate void CullFace(CullFaceMode p0);
        public delegate void SampleMaski(uint p0, GlEnum p1);
        public delegate void GetBufferParameteriv(GlEnum p0, GlEnum p1, out int p2);
        public delegate void GetObjectPtrLabel(nint p0, int p1, out int p2, StringBuilder p3);
        public delegate void UniformMatrix4x2fv(int p0, int p1, bool p2, float[] p3);
        public delegate void GetUniformfv(uint p0, int p1, out float p2);
        public delegate void ActiveTexture(GlEnum p0);
        public delegate void DrawArrays(PrimitiveType p0, int p1, int p2);
        public delegate void EnableVertexAttribArray(uint p0);
        public delegate void EndQuery(GlEnum p0);
        public delegate void FramebufferTexture(GlEnum p0, GlEnum p1, uint p2, int p3);
        public delegate void GetBooleani_v(GlEnum p0, uint p1, out bool p2);
        public delegate void VertexAttribP1uiv(uint p0, GlEnum p1, bool p2, uint[] p3);
        public delegate void PointSize(float p0);
        /// <summary>
        /// The second parameter is where the driver writes a pointer, so it must be the address of
        /// a writable nint-sized slot.
        /// </summary>
        public delegate void GetPointerv(GetPointervPName p0, nint p1);
        public delegate void ColorP3uiv(GlEnum p0, uint[] p1);
        /// <summary>
        /// The count, the first uint, must be 1 because ids and lengths are single out values. The
        /// return value is the number of messages actually fetched and removed from the log.
        /// </summary>
        public delegate uint GetDebugMessageLog(uint p0, int p1, nint p2, nint p3, out uint p4, nint p5, out int p6, StringBuilder p7);
        public delegate void VertexAttrib1sv(uint p0, short[] p1);
        public delegate void VertexAttrib1d(uint p0, double p1);
        public delegate void BindAttribLocation(uint p0, uint p1, string p2);
        public delegate void VertexAttrib4d(uint p0, double p1, double p2, double p3, double p4);
        public delegate void ReadPixels(int p0, int p1, int p2, int p3, PixelFormat p4, PixelType p5, nint p6);
        public delegate void Hint(HintTarget p0, HintMode p1);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsBuffer(uint p0);
        public delegate void VertexAttribDivisor(uint p0, uint p1);
        public delegate void BindBuffer(GlEnum p0, uint p1);
        public delegate void GetTexParameterfv(TextureTarget p0, GetTextureParameter p1, out float p2);
        public delegate void VertexAttribP4ui(uint p0, GlEnum p1, bool p2, uint p3);
        public delegate void GetBufferParameteri64v(GlEnum p0, GlEnum p1, out long p2);
        /// <summary>
        /// The qualified GlLoader.LogicOp selects the GlLoader member of that name. Unqualified, it
        /// would resolve to this delegate type.
        /// </summary>
        public delegate void LogicOp(GlLoader.LogicOp p0);
        public delegate void VertexAttrib4s(uint p0, short p1, short p2, short p3, short p4);
        public delegate void VertexAttribP3uiv(uint p0, GlEnum p1, bool p2, uint[] p3);
        public delegate void GetSamplerParameterIuiv(uint p0, GlEnum p1, out uint p2);
        public delegate void GetQueryObjectiv(uint p0, GlEnum p1, out int p2);
        public delegate void PixelStorei(PixelStoreParameter p0, int p1);
        public delegate void MultiTexCoordP3uiv(GlEnum p0, GlEnum p1, uint[] p2);
        /// <summary>
        /// Returns a GlEnum status rather than a bool, so the wrapper can pass the exact
        /// incompleteness reason to callers.
        /// </summary>
        public delegate GlEnum CheckFramebufferStatus(GlEnum p0);
        public delegate void Uniform1fv(int p0, int p1, float[] p2);
        public delegate void Uniform1uiv(int p0, int p1, uint[] p2);
        public delegate void VertexP2ui(GlEnum p0, uint p1);
        public delegate void TexImage1D(TextureTarget p0, int p1, int p2, int p3, int p4, PixelFormat p5, PixelType p6, nint p7);
        public delegate void GetIntegerv(GetPName p0, out int p1);
        public delegate void Enable(Capability p0);
        public delegate uint CreateProgram();
        public delegate void ClearStencil(int p0);
        public delegate void FramebufferTexture1D(GlEnum p0, GlEnum p1, GlEnum p2, uint p3, int p4);
        public delegate void SampleCoverage(float p0, bool p1);
        /// <summary>
        /// The uint array holds uniform indices, but the result is a single out int, so the count
        /// passed must be 1.
        /// </summary>
        public delegate void GetActiveUniformsiv(uint p0, int p1, uint[] p2, GlEnum p3, out int p4);
        public delegate void VertexAttrib4usv(uint p0, ushort[] p1);
        public delegate int GetUniformLocation(uint p0, string p1);
        public delegate int GetFragDataIndex(uint p0, string p1);
        /// <summary>
        /// The ulong timeout is in nanoseconds. The returned GlEnum tells whether the sync was
        /// already signalled, became signalled, timed out or failed.
        /// </summary>
        public delegate GlEnum ClientWaitSync(nint p0, GlEnum p1, ulong p2);
        public delegate void GetBooleanv(GetPName p0, out bool p1);
        public delegate void VertexAttrib4Nub(uint p0, byte p1, byte p2, byte p3, byte p4);
        /// <summary>
        /// The string array is marshalled as an array of pointers to temporary null-terminated
        /// copies. The int array may be null when every string is null-terminated.
        /// </summary>
        public delegate void ShaderSource(uint p0, int p1, string[] p2, int[] p3);
        public delegate void LinkProgram(uint p0);
        public delegate void VertexAttrib4fv(uint p0, float[] p1);
        public delegate void BindRenderbuffer(GlEnum p0, uint p1);
        public delegate void VertexAttrib4iv(uint p0, int[] p1);
        public delegate void PushDebugGroup(GlEnum p0, uint p1, int p2, string p3);
        public delegate void ColorMask(bool p0, bool p1, bool p2, bool p3);
        public delegate void LineWidth(float p0);
        public delegate void VertexAttribI2uiv(uint p0, uint[] p1);
        public delegate void VertexAttribI4usv(uint p0, ushort[] p1);
        public delegate void VertexAttribI1iv(uint p0, int[] p1);
        public delegate nint GetStringi(GlEnum p0, uint p1);
        public delegate void UniformBlockBinding(uint p0, uint p1, uint p2);
        public delegate void VertexAttrib4ubv(uint p0, byte[] p1);
        public delegate void VertexAttribI2i(uint p0, int p1, int p2);
        public delegate void NormalP3ui(GlEnum p0, uint p1);
        public delegate void TexParameterIuiv(TextureTarget p0, TextureParameter p1, uint[] p2);
        public delegate void Uniform1f(int p0, float p1);
        public delegate void BlendEquationSeparate(BlendEquationMode p0, BlendEquationMode p1);
        public delegate void StencilFunc(CompareFunction p0, int p1, uint p2);
        public delegate void RenderbufferStorageMultisample(GlEnum p0, int p1, GlEnum p2, int p3, int p4);
        public delegate void DebugMessageInsert(GlEnum p0, GlEnum p1, uint p2, GlEnum p3, int p4, string p5);
        public delegate void DeleteQueries(int p0, uint[] p1);
        public delegate void Clear(GlEnum p0);
        public delegate void DeleteProgram(uint p0);
        public delegate void BindVertexArray(uint p0);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsRenderbuffer(uint p0);
        public delegate void Uniform1ui(int p0, uint p1);
        public delegate void VertexAttribI4i(uint p0, int p1, int p2, int p3, int p4);
        public delegate void GetVertexAttribIuiv(uint p0, GlEnum p1, out uint p2);
        public delegate void ClampColor(GlEnum p0, GlEnum p1);
        public delegate void GetMultisamplefv(GlEnum p0, uint p1, out float p2);
        public delegate void TexCoordP2uiv(GlEnum p0, uint[] p1);
        public delegate void GetQueryObjecti64v(uint p0, GlEnum p1, out long p2);
        public delegate void BindFramebuffer(GlEnum p0, uint p1);
        public delegate void VertexAttrib1fv(uint p0, float[] p1);
        public delegate void FramebufferTexture3D(GlEnum p0, GlEnum p1, GlEnum p2, uint p3, int p4, int p5);
        public delegate void BlendColor(float p0, float p1, float p2, float p3);
        public delegate void VertexAttribI3uiv(uint p0, uint[] p1);
        public delegate void GetActiveUniformBlockiv(uint p0, uint p1, GlEnum p2, out int p3);
        /// <summary>
        /// The nint before the StringBuilder receives the type, written to the address the caller
        /// supplies, while the two out ints receive the name length and the array size.
        /// </summary>
        public delegate void GetActiveUniform(uint p0, uint p1, int p2, out int p3, out int p4, nint p5, StringBuilder p6);
        public delegate void CompressedTexSubImage3D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, PixelFormat p8, int p9, nint p10);
        public delegate void UniformMatrix2fv(int p0, int p1, bool p2, float[] p3);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool UnmapBuffer(GlEnum p0);
        public delegate void GetVertexAttribPointerv(uint p0, GlEnum p1, nint p2);
        public delegate void Viewport(int p0, int p1, int p2, int p3);
        public delegate void MultiTexCoordP4uiv(GlEnum p0, GlEnum p1, uint[] p2);
        public delegate void DrawRangeElements(PrimitiveType p0, uint p1, uint p2, int p3, GlEnum p4, nint p5);
        public delegate void GetBufferPointerv(GlEnum p0, GlEnum p1, nint p2);
        public delegate void ClearBufferiv(GlEnum p0, int p1, int[] p2);
        public delegate void Uniform4ui(int p0, uint p1, uint p2, uint p3, uint p4);
        public delegate void DeleteSamplers(int p0, uint[] p1);
        public delegate void SamplerParameteri(uint p0, GlEnum p1, int p2);
        /// <summary>
        /// Returns the ErrorCode enum directly. Each call clears the flag it returns, so a second
        /// call can report a different, older error.
        /// </summary>
        public delegate ErrorCode GetError();
        public delegate void VertexAttrib3s(uint p0, short p1, short p2, short p3);
        public delegate void Uniform1iv(int p0, int p1, int[] p2);
        public delegate void VertexAttrib3sv(uint p0, short[] p1);
        public delegate void GetSamplerParameterfv(uint p0, GlEnum p1, out float p2);
        public delegate void GenSamplers(int p0, out uint p1);
        public delegate void FramebufferRenderbuffer(GlEnum p0, GlEnum p1, GlEnum p2, uint p3);
        public delegate void ColorP3ui(GlEnum p0, uint p1);
        public delegate void PointParameteriv(GlEnum p0, int[] p1);
        public delegate void BlitFramebuffer(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, GlEnum p8, GlEnum p9);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsEnabledi(GlEnum p0, uint p1);
        public delegate void GetBufferSubData(GlEnum p0, nint p1, nint p2, nint p3);
        public delegate void DrawArraysInstanced(PrimitiveType p0, int p1, int p2, int p3);
        public delegate void GetDoublev(GetPName p0, out double p1);
        public delegate void MultiDrawElementsBaseVertex(GlEnum p0, int[] p1, GlEnum p2, nint p3, int p4, int[] p5);
        public delegate void SamplerParameterf(uint p0, GlEnum p1, float p2);
        public delegate void GetActiveAttrib(uint p0, uint p1, int p2, out int p3, out int p4, nint p5, StringBuilder p6);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsFramebuffer(uint p0);
        public delegate void TransformFeedbackVaryings(uint p0, int p1, string[] p2, GlEnum p3);
        public delegate void VertexAttribI4uiv(uint p0, uint[] p1);
        public delegate void VertexP4ui(GlEnum p0, uint p1);
        public delegate void Flush();
        public delegate void VertexAttrib1f(uint p0, float p1);
        public delegate void GetTexParameterIiv(TextureTarget p0, GetTextureParameter p1, out int p2);
        public delegate void VertexAttribI2iv(uint p0, int[] p1);
        public delegate void DisableVertexAttribArray(uint p0);
        public delegate void VertexAttrib4Nsv(uint p0, short[] p1);
        public delegate void DeleteBuffers(int p0, uint[] p1);
        public delegate void DeleteShader(uint p0);
        public delegate void PrimitiveRestartIndex(uint p0);
        /// <summary>
        /// StencilOperation is written fully qualified here, the same GlLoader member that the
        /// StencilOp wrapper names without qualification.
        /// </summary>
        public delegate void StencilOp(GlLoader.StencilOperation p0, GlLoader.StencilOperation p1, GlLoader.StencilOperation p2);
        public delegate void TexSubImage3D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, PixelFormat p8, PixelType p9, nint p10);
        public delegate void TexCoordP3ui(GlEnum p0, uint p1);
        public delegate void Uniform2f(int p0, float p1, float p2);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsSampler(uint p0);
        public delegate void CopyTexSubImage2D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7);
        public delegate void TexParameterIiv(TextureTarget p0, TextureParameter p1, int[] p2);
        public delegate void FramebufferTexture2D(GlEnum p0, GlEnum p1, GlEnum p2, uint p3, int p4);
        public delegate void VertexAttrib3dv(uint p0, double[] p1);
        public delegate void GetSamplerParameteriv(uint p0, GlEnum p1, out int p2);
        public delegate void TexParameteri(TextureTarget p0, TextureParameter p1, int p2);
        public delegate void VertexP2uiv(GlEnum p0, uint[] p1);
        public delegate void DrawElementsInstancedBaseVertex(PrimitiveType p0, int p1, GlEnum p2, nint p3, int p4, int p5);
        public delegate void MultiTexCoordP1uiv(GlEnum p0, GlEnum p1, uint[] p2);
        public delegate void DeleteRenderbuffers(int p0, uint[] p1);
        public delegate void GetTexLevelParameteriv(TextureTarget p0, int p1, GetTextureParameter p2, out int p3);
        public delegate void Disable(Capability p0);
        public delegate void TexImage2D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, PixelFormat p6, PixelType p7, nint p8);
        public delegate void FrontFace(FrontFaceDirection p0);
        public delegate void DebugMessageControl(GlEnum p0, GlEnum p1, GlEnum p2, int p3, uint[] p4, bool p5);
        public delegate void VertexAttribI4ui(uint p0, uint p1, uint p2, uint p3, uint p4);
        public delegate void Uniform3iv(int p0, int p1, int[] p2);
        public delegate void StencilFuncSeparate(GlEnum p0, CompareFunction p1, int p2, uint p3);
        public delegate void UniformMatrix4x3fv(int p0, int p1, bool p2, float[] p3);
        public delegate void Uniform4iv(int p0, int p1, int[] p2);
        public delegate void BindFragDataLocationIndexed(uint p0, uint p1, uint p2, string p3);
        public delegate int GetAttribLocation(uint p0, string p1);
        public delegate void UniformMatrix3x2fv(int p0, int p1, bool p2, float[] p3);
        public delegate void SecondaryColorP3ui(GlEnum p0, uint p1);
        public delegate void GetProgramiv(uint p0, GlEnum p1, out int p2);
        public delegate void ClearBufferfi(GlEnum p0, int p1, float p2, int p3);
        public delegate void VertexAttribI4iv(uint p0, int[] p1);
        public delegate void SamplerParameterIiv(uint p0, GlEnum p1, int[] p2);
        public delegate void GenVertexArrays(int p0, out uint p1);
        public delegate void DetachShader(uint p0, uint p1);
        public delegate void GetTexParameteriv(TextureTarget p0, GetTextureParameter p1, out int p2);
        public delegate void VertexAttribI1ui(uint p0, uint p1);
        public delegate void GetFramebufferAttachmentParameteriv(GlEnum p0, GlEnum p1, GlEnum p2, out int p3);
        public delegate void CompressedTexImage1D(TextureTarget p0, int p1, GlEnum p2, int p3, int p4, int p5, nint p6);
        /// <summary>
        /// Returns an nint because the string belongs to the driver. Copying it through Marshal
        /// leaves the original untouched.
        /// </summary>
        public delegate nint GetString(StringName p0);
        public delegate void GetVertexAttribIiv(uint p0, GlEnum p1, out int p2);
        public delegate void VertexAttribP4uiv(uint p0, GlEnum p1, bool p2, uint[] p3);
        public delegate void BindBufferBase(GlEnum p0, uint p1, uint p2);
        public delegate void DeleteTextures(int p0, uint[] p1);
        public delegate void UniformMatrix2x4fv(int p0, int p1, bool p2, float[] p3);
        public delegate void BufferData(GlEnum p0, nint p1, nint p2, GlEnum p3);
        public delegate void GetShaderInfoLog(uint p0, int p1, out int p2, StringBuilder p3);
        public delegate void DrawElements(PrimitiveType p0, int p1, GlEnum p2, nint p3);
        public delegate void UniformMatrix2x3fv(int p0, int p1, bool p2, float[] p3);
        public delegate void TexImage3D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, int p6, PixelFormat p7, PixelType p8, nint p9);
        public delegate void MultiTexCoordP3ui(GlEnum p0, GlEnum p1, uint p2);
        public delegate void GetShaderiv(uint p0, GlEnum p1, out int p2);
        public delegate void GenRenderbuffers(int p0, out uint p1);
        public delegate void VertexAttribI4bv(uint p0, sbyte[] p1);
        public delegate void Enablei(GlEnum p0, uint p1);
        public delegate void ObjectPtrLabel(nint p0, int p1, string p2);
        public delegate void VertexAttrib2sv(uint p0, short[] p1);
        public delegate void GetUniformiv(uint p0, int p1, out int p2);
        public delegate void VertexAttrib2d(uint p0, double p1, double p2);
        public delegate void VertexAttribI1uiv(uint p0, uint[] p1);
        public delegate void CompileShader(uint p0);
        public delegate nint MapBuffer(GlEnum p0, GlEnum p1);
        public delegate void CompressedTexImage2D(TextureTarget p0, int p1, GlEnum p2, int p3, int p4, int p5, int p6, nint p7);
        public delegate void DeleteSync(nint p0);
        public delegate void SamplerParameterIuiv(uint p0, GlEnum p1, uint[] p2);
        public delegate void Uniform4f(int p0, float p1, float p2, float p3, float p4);
        public delegate void MultiTexCoordP4ui(GlEnum p0, GlEnum p1, uint p2);
        public delegate void GetTransformFeedbackVarying(uint p0, uint p1, int p2, out int p3, out int p4, nint p5, StringBuilder p6);
        public delegate void GetInteger64i_v(GlEnum p0, uint p1, out long p2);
        public delegate void GetIntegeri_v(GlEnum p0, uint p1, out int p2);
        public delegate void VertexAttrib4Nusv(uint p0, ushort[] p1);
        public delegate void GenFramebuffers(int p0, out uint p1);
        public delegate uint CreateShader(ShaderType p0);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsProgram(uint p0);
        public delegate void GetVertexAttribfv(uint p0, GlEnum p1, out float p2);
        public delegate void GenerateMipmap(GlEnum p0);
        public delegate void BufferSubData(GlEnum p0, nint p1, nint p2, nint p3);
        public delegate void VertexAttribPointer(uint p0, int p1, GlEnum p2, bool p3, int p4, nint p5);
        public delegate void VertexAttribI2ui(uint p0, uint p1, uint p2);
        public delegate void MultiTexCoordP2ui(GlEnum p0, GlEnum p1, uint p2);
        public delegate void BindSampler(uint p0, uint p1);
        public delegate void UniformMatrix3fv(int p0, int p1, bool p2, float[] p3);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsVertexArray(uint p0);
        public delegate void TexCoordP4ui(GlEnum p0, uint p1);
        public delegate void VertexAttrib4uiv(uint p0, uint[] p1);
        public delegate int GetFragDataLocation(uint p0, string p1);
        public delegate void ObjectLabel(GlEnum p0, uint p1, int p2, string p3);
        public delegate void GetShaderSource(uint p0, int p1, out int p2, StringBuilder p3);
        public delegate void BeginTransformFeedback(GlEnum p0);
        public delegate void VertexAttrib1s(uint p0, short p1);
        /// <summary>
        /// The string array is marshalled as pointers to temporary null-terminated copies, but only
        /// one index fits the out uint, so the count must be 1.
        /// </summary>
        public delegate void GetUniformIndices(uint p0, int p1, string[] p2, out uint p3);
        public delegate void VertexAttrib3fv(uint p0, float[] p1);
        public delegate void CompressedTexSubImage2D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5, PixelFormat p6, int p7, nint p8);
        public delegate void GetFloatv(GetPName p0, out float p1);
        public delegate void GetQueryiv(GlEnum p0, GlEnum p1, out int p2);
        public delegate void VertexAttrib4Nbv(uint p0, sbyte[] p1);
        public delegate void BeginConditionalRender(uint p0, GlEnum p1);
        public delegate void Uniform3uiv(int p0, int p1, uint[] p2);
        public delegate void GetQueryObjectuiv(uint p0, GlEnum p1, out uint p2);
        public delegate void TexParameterfv(TextureTarget p0, TextureParameter p1, float[] p2);
        public delegate void BindBufferRange(GlEnum p0, uint p1, uint p2, nint p3, nint p4);
        public delegate void VertexAttribI4ubv(uint p0, byte[] p1);
        public delegate void NormalP3uiv(GlEnum p0, uint[] p1);
        public delegate void VertexAttribP3ui(uint p0, GlEnum p1, bool p2, uint p3);
        public delegate void SamplerParameterfv(uint p0, GlEnum p1, float[] p2);
        public delegate void BlendFunc(BlendingFactorSrc p0, BlendingFactorDest p1);
        public delegate void SecondaryColorP3uiv(GlEnum p0, uint[] p1);
        public delegate void Uniform2uiv(int p0, int p1, uint[] p2);
        /// <summary>
        /// The names arrive in one out uint, so the maximum count passed must be 1. The out int
        /// reports how many were written.
        /// </summary>
        public delegate void GetAttachedShaders(uint p0, int p1, out int p2, out uint p3);
        public delegate void CopyBufferSubData(GlEnum p0, GlEnum p1, nint p2, nint p3, nint p4);
        public delegate void VertexAttrib4dv(uint p0, double[] p1);
        public delegate void GetVertexAttribdv(uint p0, GlEnum p1, out double p2);
        /// <summary>
        /// The FunctionPtr marshalling turns the managed delegate into a native callback pointer
        /// for the call. The pointer stays valid only while the delegate object is reachable.
        /// </summary>
        public delegate void DebugMessageCallback([MarshalAs(UnmanagedType.FunctionPtr)] DebugCallback p0, nint p1);
        public delegate void GetProgramInfoLog(uint p0, int p1, out int p2, StringBuilder p3);
        public delegate void ColorP4ui(GlEnum p0, uint p1);
        public delegate void Finish();
        public delegate void GetInteger64v(GlEnum p0, out long p1);
        public delegate void ProvokingVertex(GlEnum p0);
        public delegate void UseProgram(uint p0);
        public delegate void Disablei(GlEnum p0, uint p1);
        public delegate void Uniform3i(int p0, int p1, int p2, int p3);
        public delegate void GetCompressedTexImage(TextureTarget p0, int p1, nint p2);
        public delegate void StencilMask(uint p0);
        public delegate void GetObjectLabel(GlEnum p0, uint p1, int p2, out int p3, StringBuilder p4);
        public delegate void GetRenderbufferParameteriv(GlEnum p0, GlEnum p1, out int p2);
        public delegate void CopyTexSubImage1D(TextureTarget p0, int p1, int p2, int p3, int p4, int p5);
        public delegate void DepthMask(bool p0);
        public delegate void ClearColor(float p0, float p1, float p2, float p3);
        public delegate void StencilOpSeparate(GlEnum p0, GlLoader.StencilOperation p1, GlLoader.StencilOperation p2, GlLoader.StencilOperation p3);
        public delegate void VertexAttrib1dv(uint p0, double[] p1);
        public delegate void MultiTexCoordP2uiv(GlEnum p0, GlEnum p1, uint[] p2);
        public delegate void Uniform1i(int p0, int p1);
        public delegate void VertexAttribP2ui(uint p0, GlEnum p1, bool p2, uint p3);
        public delegate void BindTexture(TextureTarget p0, uint p1);
        public delegate void VertexAttribI3iv(uint p0, int[] p1);
        public delegate void GetSamplerParameterIiv(uint p0, GlEnum p1, out int p2);
        public delegate void VertexP4uiv(GlEnum p0, uint[] p1);
        public delegate void TexImage2DMultisample(GlEnum p0, int p1, GlEnum p2, int p3, int p4, bool p5);
        public delegate void Uniform4fv(int p0, int p1, float[] p2);
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsEnabled(Capability p0);
        public delegate void VertexAttribI1i(uint p0, int p1);
        public delegate void VertexAttribP2uiv(uint p0, GlEnum p1, bool p2, uint[] p3);
        public delegate void Uniform2iv(int p0, int p1, int[] p2);
        public delegate void FlushMappedBufferRange(GlEnum p0, nint p1, nint p2);
        public delegate void UniformMatrix4fv(int p0, int p1, bool p2, float[] p3);
        public delegate void VertexAttrib4Nuiv(uint p0, uint[] p1);
        public delegate void BlendEquation(GlEnum p0);
    }
    /// <summary>
    /// The driver calls DebugCallback for each message with source, type, id, severity, message
    /// length, message address and the user value given at installation. The message is driver
    /// memory that is valid only during the call, so it is copied out with a Marshal.PtrToString
    /// method using that length.
    /// </summary>
    public delegate void DebugCallback(GlEnum p0, GlEnum p1, uint p2, GlEnum p3, int p4, nint p5, nint p6);
}
