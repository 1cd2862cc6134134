/*
 * Mutable per-batch drawing data: config, material, clip, sprite states, and vertex and ushort
 * index buffers presized to 4096 and 6144.
 */
using System.Collections.Generic;

public sealed class RenderBatch
{
    public DrawConfig Config = new DrawConfig();
    public ScreenLayoutData Material;
    public int VertexCount;
    public int IndexCount;
    public SaveFileInfo Clip;
    public List<DrawState> Sprites = new List<DrawState>();
    public GrowableArray<MeshVertex> Vertices = new GrowableArray<MeshVertex>(4096);
    public GrowableArray<ushort> Indices = new GrowableArray<ushort>(6144);
}
