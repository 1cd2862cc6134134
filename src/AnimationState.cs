using System;
using System.Collections.Generic;

/// <summary>
/// A mutable bag of animation render data with no behaviour. NewTextureLoadingTasks,
/// TextureLoadingTasks and Effects start empty; Sequence starts null.
/// </summary>
public sealed class AnimationState
{
	public IRenderable Unit;

	public SaveFileInfo Effect;

	public Texture[] Textures;

	public BlendMode[] Sprites;

	public float Speed;

	public Bounds2 Bounds;

	public Matrix4 Transform;

	public Matrix4 Model;

	public Matrix4 Projection;

	public Color Tint;

	public nint VertexHandle;

	public nint IndexHandle;

	public nint ProgramHandle;

	public IRenderer Target;

	public bool IsAnimating;

	public bool IsLooping;

	public int FrameIndex;

	public List<SpriteAnimation> Sequence;

	public List<SpriteAnimation> NewTextureLoadingTasks = new List<SpriteAnimation>();

	public List<SpriteAnimation> TextureLoadingTasks = new List<SpriteAnimation>();

	public List<SaveFileInfo> Effects = new List<SaveFileInfo>();
}
