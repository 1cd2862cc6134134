/// <summary>
/// The depth and stencil state for the draws that follow. The value goes to the backend as is.
/// </summary>
public enum BlendMode2
{
    Disable = 0,
    DisableStencilTestEnableDepthTestWriteDepth = 1,
    DisableStencilTestEnableDepthTestDepthMask = 2,
    DisableDepthTestEnableWriteStencilTest = 3,
    DisableDepthTestEnaleTestStencilTest = 4
}
