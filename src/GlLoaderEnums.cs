/// <summary>
/// OpenGL enumerants used by the entry point signatures and their callers. Every value is the
/// one from the OpenGL registry, because it is passed straight through to the driver. The enums
/// that only appear in signatures have no members; a call passes a cast value there.
/// </summary>
public static partial class GlLoader
{
    public enum GlEnum
    {
        GL_DEPTH_BUFFER_BIT = 0x0100,
        GL_STENCIL_BUFFER_BIT = 0x0400,
        GL_COLOR_BUFFER_BIT = 0x4000,
        GL_ONE = 1,
        GL_ONE_MINUS_SRC_ALPHA = 0x0303,
        GL_TEXTURE_2D = 0x0DE1,
        GL_DONT_CARE = 0x1100,
        GL_UNSIGNED_BYTE = 0x1401,
        GL_UNSIGNED_SHORT = 0x1403,
        GL_FLOAT = 0x1406,
        GL_NEAREST = 0x2600,
        GL_LINEAR = 0x2601,
        GL_TEXTURE_MAG_FILTER = 0x2800,
        GL_TEXTURE_MIN_FILTER = 0x2801,
        GL_TEXTURE_WRAP_S = 0x2802,
        GL_TEXTURE_WRAP_T = 0x2803,
        GL_REPEAT = 0x2901,
        GL_FUNC_ADD = 0x8006,
        GL_RGBA8 = 0x8058,
        GL_CLAMP_TO_EDGE = 0x812F,
        GL_DEPTH_STENCIL_ATTACHMENT = 0x821A,
        GL_R8 = 0x8229,
        GL_DEBUG_SEVERITY_NOTIFICATION_ARB = 0x826B,
        GL_TEXTURE0 = 0x84C0,
        GL_ARRAY_BUFFER = 0x8892,
        GL_ELEMENT_ARRAY_BUFFER = 0x8893,
        GL_STREAM_DRAW = 0x88E0,
        GL_STATIC_DRAW = 0x88E4,
        GL_DEPTH24_STENCIL8 = 0x88F0,
        GL_UNIFORM_BUFFER = 0x8A11,
        GL_COMPILE_STATUS = 0x8B81,
        GL_LINK_STATUS = 0x8B82,
        GL_INFO_LOG_LENGTH = 0x8B84,
        GL_FRAMEBUFFER_COMPLETE = 0x8CD5,
        GL_COLOR_ATTACHMENT0 = 0x8CE0,
        GL_FRAMEBUFFER = 0x8D40,
        GL_RENDERBUFFER = 0x8D41,
        GL_DEBUG_SEVERITY_LOW_ARB = 0x9148
    }

    public enum Capability
    {
        GL_CULL_FACE = 0x0B44,
        GL_DEPTH_TEST = 0x0B71,
        GL_STENCIL_TEST = 0x0B90,
        GL_BLEND = 0x0BE2,
        GL_DEBUG_OUTPUT_SYNCHRONOUS = 0x8242
    }

    public enum TextureTarget
    {
        GL_TEXTURE_2D = 0x0DE1
    }

    public enum TextureParameter
    {
        GL_TEXTURE_MAG_FILTER = 0x2800,
        GL_TEXTURE_MIN_FILTER = 0x2801,
        GL_TEXTURE_WRAP_S = 0x2802,
        GL_TEXTURE_WRAP_T = 0x2803
    }

    public enum StringName
    {
        GL_VENDOR = 0x1F00,
        GL_RENDERER = 0x1F01,
        GL_VERSION = 0x1F02
    }

    public enum ShaderType
    {
        GL_FRAGMENT_SHADER = 0x8B30,
        GL_VERTEX_SHADER = 0x8B31
    }

    public enum PixelFormat
    {
        GL_RED = 0x1903,
        GL_RGBA = 0x1908
    }

    public enum PixelType
    {
        GL_UNSIGNED_BYTE = 0x1401
    }

    public enum PrimitiveType
    {
        GL_TRIANGLES = 0x0004
    }

    /// <summary>
    /// The stencil fail, depth fail and pass actions of glStencilOp and glStencilOpSeparate.
    /// </summary>
    public enum StencilOperation
    {
        GL_KEEP = 0x1E00,
        GL_REPLACE = 0x1E01
    }

    /// <summary>
    /// The comparison of glStencilFunc, glStencilFuncSeparate and glDepthFunc.
    /// </summary>
    public enum CompareFunction
    {
        GL_NEVER = 0x0200,
        GL_EQUAL = 0x0202
    }

    public enum PolygonMode
    {
    }

    public enum LogicOp
    {
    }

    public enum GetTextureParameter
    {
        GL_TEXTURE_WIDTH = 0x1000,
        GL_TEXTURE_HEIGHT = 0x1001
    }

    public enum GetPName
    {
    }

    public enum PixelStoreParameter
    {
        GL_UNPACK_ALIGNMENT = 0x0CF5
    }

    public enum BlendEquationMode
    {
    }

    public enum DrawBufferMode
    {
    }

    public enum ReadBufferMode
    {
    }

    public enum MaterialFace
    {
    }

    public enum CullFaceMode
    {
    }

    public enum GetPointervPName
    {
    }

    public enum HintTarget
    {
    }

    public enum HintMode
    {
    }

    /// <summary>
    /// What glGetError returns; 0 is GL_NO_ERROR.
    /// </summary>
    public enum ErrorCode
    {
    }

    public enum FrontFaceDirection
    {
    }

    public enum BlendingFactorSrc
    {
    }

    public enum BlendingFactorDest
    {
    }
}
