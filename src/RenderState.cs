/*
 * One level of nested render settings: four flags and a transform, copied from the parent when one
 * is given. Disposing it pops the InputHelper context, which pairs it with the PushContext call
 * that ScrollPanel.Draw gets it from.
 */
using System;

public sealed class RenderState : IDisposable
{
    public readonly RenderState Parent;
    public GameWindow Owner;
    public bool BlendEnabled;
    public bool DepthTestEnabled;
    public bool ClipEnabled;
    public bool StencilEnabled;
    public Matrix4 Transform = Matrix4.Identity();

    public RenderState(RenderState parent, GameWindow owner)
    {
        Parent = parent;
        Owner = owner;

        if (Parent != null)
        {
            BlendEnabled = Parent.BlendEnabled;
            DepthTestEnabled = Parent.DepthTestEnabled;
            ClipEnabled = Parent.ClipEnabled;
            StencilEnabled = Parent.StencilEnabled;
            Transform = Parent.Transform;
        }
    }

    void IDisposable.Dispose()
    {
        InputHelper.PopContext();
    }

    /// <summary>
    /// With enable false every flag becomes true; with enable true each flag copies Parent's, so
    /// Parent must then be non-null.
    /// </summary>
    public void InheritFlags(bool enable)
    {
        BlendEnabled = (!enable) || Parent.BlendEnabled;
        DepthTestEnabled = (!enable) || Parent.DepthTestEnabled;
        ClipEnabled = (!enable) || Parent.ClipEnabled;
        StencilEnabled = (!enable) || Parent.StencilEnabled;
    }

    /// <summary>
    /// The same rule as InheritFlags, but only for the depth test and stencil flags.
    /// </summary>
    public void InheritPartialFlags(bool enable)
    {
        DepthTestEnabled = (!enable) || Parent.DepthTestEnabled;
        StencilEnabled = (!enable) || Parent.StencilEnabled;
    }
}
