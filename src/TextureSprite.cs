/*
 * Wraps a Texture as an IRenderable; activation, tint and frame begin and end each hand this
 * instance to a RenderBridge font call.
 */
using System;

public sealed class TextureSprite : IRenderable {
    public IntPtr Handle;
    public Texture Texture;

    public TextureSprite(){
    }

    bool IRenderable.WantsSync(){
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetSize(){
        return Texture.Size;
    }

    /// <summary>
    /// The uploaded pixel size, which can be half the logical size for downsampled art.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public Index2 SizeAsIndexFloored(){
        return Texture.ImageSizeInPixels;
    }

    void IRenderable.Activate(){
        RenderBridge.SetFontAtlasTarget(this);
    }

    public void SetTint(Color color){
        RenderBridge.SetFontTint(this, color);
    }

    public void BeginFrame(){
        RenderBridge.BeginFontBatch(this);
    }

    public void EndFrame(){
        RenderBridge.EndFontBatch(this);
    }

}
