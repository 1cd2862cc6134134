using System;

public static class SpriteBatch
{
	/// <summary>
	/// All state lives in the single RenderBatch reached through GameLogic.Instance.RenderBatch; every method
	/// here reads and writes that one instance.
	/// </summary>
	private static RenderBatch rendering()
	{
		return GameLogic.Instance.RenderBatch;
	}

	/// <summary>
	/// Must run before drawing each frame. The first call creates the mesh with the capacities
	/// CheckCapacity enforces, and later calls reuse it. Each call replaces the texture and sampler
	/// arrays, so the first SetTexture of a frame always counts as a change and commits.
	/// </summary>
	public static void BeginFrame(SaveFileInfo a) {
		// Clip is the shader Flush falls back to in debug mode and the one PushGlyphQuad compares
		// against.
		rendering().Clip = a;
		rendering().Material = rendering().Material ?? RenderBridge.CreateDynamicMesh(131072, 196608);
		rendering().Config.EnableDrawing = true;
		rendering().Config.EnableEvenCoordinateRounding = true;
		rendering().Config.ModelMatrix = Matrix4.Identity();
		rendering().Config.Textures = new Texture[RenderBridge.TextureSlotCount];
		rendering().Config.Samplers = new BlendMode[RenderBridge.TextureSlotCount];
	}

	/// <summary>
	///     Submits all queued rendering operations.
	/// </summary>
	public static void Flush() {
		// Must come before UpdateMesh so the vertices queued since the last state change get their
		// own operation.
		CommitPendingDraw(); // Finalize last Draw operation.
		RenderBridge.UpdateMesh(rendering().Material, rendering().Vertices, rendering().Indices);
		rendering().Vertices.Clear();
		rendering().Indices.Clear();
		rendering().VertexCount = 0;
		rendering().IndexCount = 0;
		// Operations run in the order they were queued, so a clear lands between the draws queued
		// before and after it.
		foreach (DrawState drawing_operation in rendering().Sprites) {
			Color maybeColor;
			// An operation with Highlight is a clear from ClearTarget and carries no geometry; the
			// others draw their index range from the shared mesh.
			if (drawing_operation.Highlight.TryGetValue(out maybeColor)) {
				IRenderable depthTexture = drawing_operation.Config.Target;
				depthTexture.SetTint(maybeColor);
				depthTexture.BeginFrame();
				depthTexture.EndFrame();
			} else {
				SaveFileInfo shader = drawing_operation.Config.Shader;
				// Only with DebugFlags.Enabled, a shader with a zero handle falls back to the
				// shader passed to BeginFrame.
				if (DebugFlags.Enabled && shader.Handle == IntPtr.Zero) { shader = rendering().Clip; }

				// When ShowSubtitles is off, 0 is passed; otherwise slot 0 must hold a texture, since
				// its AnimationSpeed is read.
				int depthTexture = GameLogic.Instance.Settings.ShowSubtitles.Value() ? drawing_operation.Config.Textures[0].AnimationSpeed : 0;
				drawing_operation.Config.Target.Activate();
				RenderBridge.SetProgram(shader);
				RenderBridge.SetTransforms(drawing_operation.Config.ProjectionMatrix, drawing_operation.Config.ViewMatrix);
				RenderBridge.SetViewportBounds(depthTexture, drawing_operation.Config.PerFrameBounds);
				RenderBridge.SetShaderConstants(drawing_operation.Config.ModelMatrix, Color.White);
				RenderBridge.BindTextures(drawing_operation.Config.Textures);
				RenderBridge.BindSamplers(drawing_operation.Config.Samplers);
				RenderBridge.DrawMesh(drawing_operation.Target, drawing_operation.Depth, drawing_operation.Order, drawing_operation.Layer);
			}
		}

		rendering().Sprites.Clear();
	}

	public static void ClearTarget(Color a) {
		if (rendering().Config.EnableDrawing) {
			// Committing first keeps the clear ordered after the geometry queued before it. While
			// drawing is disabled, the clear is dropped.
			CommitPendingDraw();
			rendering().Sprites.Add(new DrawState { Config = rendering().Config.Copy(), Highlight = (Maybe<Color>) a });
		}
	}

	private static void CommitPendingDraw()
	{
		// Depth counts the indices added since the last commit: Indices.Count() minus IndexCount.
		int vertices_since_last_op = rendering().Indices.Count() - rendering().IndexCount;
		// While drawing is disabled, the queued geometry gets no operation, yet the counters below
		// still move past it, so it stays in the buffers until Flush but is never drawn.
		if (rendering().Config.EnableDrawing && vertices_since_last_op > 0) {
			rendering().Sprites.Add(new DrawState {
				Config = rendering().Config.Copy(),
				Target = rendering().Material,
				Layer = rendering().VertexCount,
				Order = rendering().IndexCount,
				Depth = vertices_since_last_op,
			});
		}

		// The operation start moves to the current end even when nothing was added, so the next
		// operation begins where this one left off.
		rendering().VertexCount = rendering().Vertices.Count();
		rendering().IndexCount = rendering().Indices.Count();
	}

	public static DrawScope SaveState() => new DrawScope(rendering().Config.Copy());

	public static void RestoreState(DrawScope state_guard) {
		// Pending vertices are committed under the config they were queued with before it is
		// swapped out.
		CommitPendingDraw();
		rendering().Config = state_guard.Config;
	}

	public static void SetTarget(IRenderable a) => SetTargetScaled(a, Matrix4.Identity());
	public static void SetTargetScaled(IRenderable a, Matrix4 b) {
		// upside_down holds only on the alternate backend when the target's
		// WantsSync() is false.
		bool upside_down = RenderBridge.UsesAltBackend() && !a.WantsSync();
		Matrix4 proj = Matrix4.ScreenProjection(a.GetSize(), upside_down);
		// Per-axis ratio of the two target sizes, with depth left at 1: 1920 by 1080 over 960 by
		// 540 gives (2, 2, 1).
		Vector3 scale = new Vector3(a.SizeAsIndexFloored().X / a.GetSize().X, a.SizeAsIndexFloored().Y / a.GetSize().Y, 1);
		proj = proj * Matrix4.Scale(scale);

		SetTargetMatrices(a, proj, b);
	}

	public static void SetTargetMatrices(IRenderable a, Matrix4 b, Matrix4 c) {
		if (a == null) { throw new GameException(ResourceStrings.DecodeString(604552110)); }
		CommitPendingDraw();
		rendering().Config.Target = a;
		rendering().Config.ProjectionMatrix = b;
		rendering().Config.ViewMatrix = c;
	}

	public static IRenderable GetTarget() {
		return rendering().Config.Target;
	}

	public static void SetShader(SaveFileInfo a) {
		if (a == null) { throw new GameException(ResourceStrings.DecodeString(604552074)); }
		// Setting the same shader again does not split the batch.
		if (rendering().Config.Shader != a) {
			CommitPendingDraw();
			rendering().Config.Shader = a;
		}
	}

	public static void SetClipBounds(Bounds2 b) {
		// Commits unconditionally, so each call starts a new operation even if nothing changed;
		// the same holds for SetSampler, StopDrawing, StartDrawing and SetModelMatrix.
		CommitPendingDraw();
		rendering().Config.PerFrameBounds = b;
	}

	public static void SetTexture(Texture a) => SetTextureSlot(0, a);
	public static void SetTextureSlot(int a, Texture b) {
		// Null or a texture with a zero BackendTextureObject throws; binding the texture already in the slot does
		// not split the batch.
		if (b == null || b.BackendTextureObject == IntPtr.Zero) { throw new GameException(ResourceStrings.DecodeString(604552169)); }
		if (rendering().Config.Textures[a] != b) {
			CommitPendingDraw();
			rendering().Config.Textures[a] = b;
		}

		// No manual exception needed because array access checks for us.
	}

	public static void SetSampler(int a, BlendMode b) {
		CommitPendingDraw();
		rendering().Config.Samplers[a] = b;
	}

	public static void StopDrawing() {
		CommitPendingDraw();
		rendering().Config.EnableDrawing = false;
	}

	public static void StartDrawing() {
		CommitPendingDraw();
		rendering().Config.EnableDrawing = true;
	}

	/// <summary>
	/// Rounding and TexCoord1 are read per vertex as quads are pushed and are not part of an
	/// operation, so these setters need no commit.
	/// </summary>
	public static void DisableEvenCoordinateRounding() => rendering().Config.EnableEvenCoordinateRounding = false;

	public static void EnableEvenCoordinateRounding() => rendering().Config.EnableEvenCoordinateRounding = true;

	public static void SetTexCoord(Vector2 a) => rendering().Config.TexCoord1 = a;

	public static void SetModelMatrix(Matrix4 a) {
		CommitPendingDraw();
		rendering().Config.ModelMatrix = a;
	}

	/// <summary>
	/// Checks that a vertices and b indices fit before anything is written. The limits match the
	/// mesh created in BeginFrame: 131072 vertices and 196608 indices, exactly 32768 quads at 4
	/// vertices and 6 indices each. The first tier rejects a request larger than the whole mesh,
	/// the second one that would overflow what is already queued this frame.
	/// </summary>
	private static void CheckCapacity(int a, int b) {
		if (a > 131072 || b > 196608) {
			throw new GameException(ResourceStrings.DecodeString(604552147));
		} else if (rendering().Vertices.Count() + a > 131072 || rendering().Indices.Count() + b > 196608) {
			throw new GameException(ResourceStrings.DecodeString(604551967));
		} else if (rendering().Vertices.Count() - rendering().VertexCount + a > 64000) {
			// Indices are written relative to VertexCount and cast to ushort in PushQuad, so one
			// operation must stay below 65536 vertices; this tier caps it at 64000, short of the
			// wrap.
			throw new GameException(ResourceStrings.DecodeString(604552055));
		}
	}

	/// <summary>
	///     Submits a quad as two triangles.
	/// </summary>
	public static void PushQuad(Texture a, MeshVertex b, MeshVertex c, MeshVertex d, MeshVertex e) {
		// Changing the slot 0 texture commits the pending operation, so alternating textures
		// between quads splits the batch each time.
		if (a != rendering().Config.Textures[0]) { SetTexture(a); }

		// Runs before any vertex is pushed, so a throw leaves the buffers untouched; the texture
		// change above has already happened by then.
		CheckCapacity(4, 6);
		if (rendering().Config.EnableEvenCoordinateRounding) {
			b.Position = b.Position.FlooredToEven();
			c.Position = c.Position.FlooredToEven();
			d.Position = d.Position.FlooredToEven();
			e.Position = e.Position.FlooredToEven();
		}

		// n is the quad's first vertex counted from the start of the current operation, which the
		// stored indices are relative to; the operation's start vertex goes to DrawMesh as Layer.
		// The six indices form triangles (b, c, d) and (b, d, e), so the four vertices must be
		// given in order around the quad.
		int n = rendering().Vertices.Count() - rendering().VertexCount;
		rendering().Vertices.Add(b);
		rendering().Vertices.Add(c);
		rendering().Vertices.Add(d);
		rendering().Vertices.Add(e);
		rendering().Indices.Add((ushort) n);
		rendering().Indices.Add((ushort) (n + 1));
		rendering().Indices.Add((ushort) (n + 2));
		rendering().Indices.Add((ushort) n);
		rendering().Indices.Add((ushort) (n + 2));
		rendering().Indices.Add((ushort) (n + 3));
	}

	/// <summary>
	///     Submits a quad filled by the given solid color.
	/// </summary>
	public static void DrawColoredQuad(Color a, Vector2 b, Vector2 c, Vector2 d, Vector2 e) {
		PixelColor color = a.WithPremultipliedAlpha().Packed();

		// UV coordinates do not matter here, we draw a solid color. Drawing them all the same helps batching a bit.
		PushQuad(GameAccessors.GetSpriteSheets().WhiteTexture, new MeshVertex(b.ToVector3(0), Vector3.Zero, Vector2.Zero, Vector2.Zero, color), new MeshVertex(c.ToVector3(0), Vector3.Zero, Vector2.Zero, Vector2.Zero, color), new MeshVertex(d.ToVector3(0), Vector3.Zero, Vector2.Zero, Vector2.Zero, color), new MeshVertex(e.ToVector3(0), Vector3.Zero, Vector2.Zero, Vector2.Zero, color));
	}

	public static void DrawTexture(Texture a, Color b, Vector2 c) => DrawTextureRect(a, b, c, a.Size);
	public static void DrawTextureAt(Texture a, Vector2 b) => DrawTextureRect(a, Color.White, b, a.Size);

	public static void DrawTextureTransformed(Texture a, Color b, Matrix4 c) {
		Vector3 corner01 = c.TransformPoint(new Vector3(0, 1, 0));
		Vector3 corner11 = c.TransformPoint(new Vector3(1, 1, 0));
		Vector3 corner10 = c.TransformPoint(new Vector3(1, 0, 0));
		Vector3 corner00 = c.TransformPoint(new Vector3(0, 0, 0));
		Vector3 normal = new Vector3(0, 0, -1);

		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PixelColor color = b.WithPremultipliedAlpha().Packed();
		PushQuad(a, new MeshVertex(corner01, normal, new Vector2(0, 1), texCoord1, color), new MeshVertex(corner11, normal, new Vector2(1, 1), texCoord1, color), new MeshVertex(corner10, normal, new Vector2(1, 0), texCoord1, color), new MeshVertex(corner00, normal, new Vector2(0, 0), texCoord1, color));
	}

	/// <summary>
	///     Submits a quad, with UV coordinates derived from the texture size and the given draw size.
	/// </summary>
	public static void DrawTextureRect(Texture texture, Color color, Vector2 pos, Vector2 size) {
		// V is 0 at pos.Y and 1 at pos.Y plus size.Y, so the whole texture stretches over size.
		float x_left = pos.X;
		float x_right = pos.X + size.X;
		float y_far = pos.Y;
		float y_close = pos.Y + size.Y;
		Vector3 normal = new Vector3(0, 0, -1);

		Vector2 depthTexture = rendering().Config.TexCoord1;
		PixelColor packed = color.WithPremultipliedAlpha().Packed();
		PushQuad(texture, new MeshVertex(new Vector3(x_left, y_close, 0), normal, new Vector2(0, 1), depthTexture, packed), new MeshVertex(new Vector3(x_right, y_close, 0), normal, new Vector2(1, 1), depthTexture, packed), new MeshVertex(new Vector3(x_right, y_far, 0), normal, new Vector2(1, 0), depthTexture, packed), new MeshVertex(new Vector3(x_left, y_far, 0), normal, new Vector2(0, 0), depthTexture, packed));
	}

	/// <summary>
	///     Submits a quad. The width and height provided as arguments are the exact width and height range for what is drawn
	///     from the texture. UV coordinates are adjusted to only draw part of the texture.
	/// </summary>
	public static void DrawTextureSubRect(Texture texture, Color color, Vector2 pos, Vector2 size, Bounds2 UV_rectangle) {
		float x_left = pos.X;
		float x_right = pos.X + size.X;
		float y_far = pos.Y;
		float y_close = pos.Y + size.Y;
		Vector3 normal = new Vector3(0, 0, -1);

		Vector2 depthTexture = rendering().Config.TexCoord1;
		PixelColor packed = color.WithPremultipliedAlpha().Packed();
		PushQuad(texture, new MeshVertex(new Vector3(x_left, y_close, 0), normal, new Vector2(UV_rectangle.Min.X, UV_rectangle.Max.Y), depthTexture, packed), new MeshVertex(new Vector3(x_right, y_close, 0), normal, new Vector2(UV_rectangle.Max.X, UV_rectangle.Max.Y), depthTexture, packed), new MeshVertex(new Vector3(x_right, y_far, 0), normal, new Vector2(UV_rectangle.Max.X, UV_rectangle.Min.Y), depthTexture, packed), new MeshVertex(new Vector3(x_left, y_far, 0), normal, new Vector2(UV_rectangle.Min.X, UV_rectangle.Min.Y), depthTexture, packed));
	}

	public static void DrawTransformedSubTexture(Texture a, Color b, Matrix4 c, Bounds2 d) {
		Vector3 corner01 = c.TransformPoint(new Vector3(0, 1, 0));
		Vector3 corner11 = c.TransformPoint(new Vector3(1, 1, 0));
		Vector3 corner10 = c.TransformPoint(new Vector3(1, 0, 0));
		Vector3 corner00 = c.TransformPoint(new Vector3(0, 0, 0));
		Vector3 normal = new Vector3(0, 0, -1);

		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PixelColor color = b.WithPremultipliedAlpha().Packed();
		PushQuad(a, new MeshVertex(corner01, normal, new Vector2(d.Min.X, d.Max.Y), texCoord1, color), new MeshVertex(corner11, normal, new Vector2(d.Max.X, d.Max.Y), texCoord1, color), new MeshVertex(corner10, normal, new Vector2(d.Max.X, d.Min.Y), texCoord1, color), new MeshVertex(corner00, normal, new Vector2(d.Min.X, d.Min.Y), texCoord1, color));
	}

	/// <summary>
	///     Submits a quad. The <paramref name="d" />bounds give the UV coordinates drawn from the texture.
	/// </summary>
	public static void DrawTransformedBoundsTexture(Texture a, Color b, Bounds2 d, Matrix4 c) {
		Vector3 corner01 = c.TransformPoint(new Vector3(0, 1, 0));
		Vector3 corner11 = c.TransformPoint(new Vector3(1, 1, 0));
		Vector3 corner10 = c.TransformPoint(new Vector3(1, 0, 0));
		Vector3 corner00 = c.TransformPoint(new Vector3(0, 0, 0));
		Vector3 normal = new Vector3(0, 0, -1);

		float topX = d.Min.X;
		float bottomX = d.Max.X;
		float topY = d.Min.Y;
		float bottomY = d.Max.Y;

		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PixelColor color = b.WithPremultipliedAlpha().Packed();
		PushQuad(a, new MeshVertex(corner01, normal, new Vector2(topX, bottomY), texCoord1, color), new MeshVertex(corner11, normal, new Vector2(bottomX, bottomY), texCoord1, color), new MeshVertex(corner10, normal, new Vector2(bottomX, topY), texCoord1, color), new MeshVertex(corner00, normal, new Vector2(topX, topY), texCoord1, color));
	}

	public static void DrawRotatedMirroredRegion(Texture a, Color b, Vector2 c, Vector2 d, Bounds2 e, QuarterRotations f, Mirror g) {
		float x_left = c.X;
		float x_right = c.X + d.X;
		float y_far = c.Y;
		float y_close = c.Y + d.Y;

		// These are initialized with the coordinates for QuarterRotations.None case first, then cyclically shifted to apply the other cases.
		Vector3 normal = new Vector3(0, 0, -1);
		Vector2 depthTexture = rendering().Config.TexCoord1;
		PixelColor packed = b.WithPremultipliedAlpha().Packed();
		// Corner index k maps to unit UV (1 if k is 1 or 2, else 0; 1 if k is 0 or 1, else 0), so
		// 0, 1, 2, 3 give (0,1), (1,1), (1,0), (0,0), matching the vertex order pushed below.
		// Adding the rotation's int value shifts which corner each vertex takes: a value of 1
		// gives the first vertex (1,1) and the last (0,1). The + 4 keeps the result non-negative
		// for values down to -4.
		int i = ((int) f + 4) % 4;
		int i1 = ((int) f + 5) % 4;
		int i2 = ((int) f + 6) % 4;
		int i3 = ((int) f + 7) % 4;
		Vector2 vec = new Vector2(i == 1 || i == 2 ? 1 : 0, i == 0 || i == 1 ? 1 : 0);
		Vector2 vec1 = new Vector2(i1 == 1 || i1 == 2 ? 1 : 0, i1 == 0 || i1 == 1 ? 1 : 0);
		Vector2 vec2 = new Vector2(i2 == 1 || i2 == 2 ? 1 : 0, i2 == 0 || i2 == 1 ? 1 : 0);
		Vector2 vec3 = new Vector2(i3 == 1 || i3 == 2 ? 1 : 0, i3 == 0 || i3 == 1 ? 1 : 0);

		// Potential mirroring
		if ((g & Mirror.X) == Mirror.X) {
			vec.X = 1 - vec.X;
			vec1.X = 1 - vec1.X;
			vec2.X = 1 - vec2.X;
			vec3.X = 1 - vec3.X;
		}

		if ((g & Mirror.Y) == Mirror.Y) {
			vec.Y = 1 - vec.Y;
			vec1.Y = 1 - vec1.Y;
			vec2.Y = 1 - vec2.Y;
			vec3.Y = 1 - vec3.Y;
		}

		vec = Utility.Lerp(e.Min, e.Max, vec);
		vec1 = Utility.Lerp(e.Min, e.Max, vec1);
		vec2 = Utility.Lerp(e.Min, e.Max, vec2);
		vec3 = Utility.Lerp(e.Min, e.Max, vec3);
		PushQuad(a, new MeshVertex(new Vector3(x_left, y_close, 0), normal, vec, depthTexture, packed), new MeshVertex(new Vector3(x_right, y_close, 0), normal, vec1, depthTexture, packed), new MeshVertex(new Vector3(x_right, y_far, 0), normal, vec2, depthTexture, packed), new MeshVertex(new Vector3(x_left, y_far, 0), normal, vec3, depthTexture, packed));
	}

	public static void DrawRotatedTexture(Texture texture, Color color, Vector2 pos, QuarterRotations rot, Mirror mir) {
		Vector2 size = rot == QuarterRotations.Rotate90 || rot == QuarterRotations.Rotate270 ? new Vector2(texture.GetHeight(), texture.GetWidth()) : new Vector2(texture.GetWidth(), texture.GetHeight());
		DrawRotatedMirroredRegion(texture, color, pos, size, Bounds2.WithSize(0, 0, 1, 1), rot, mir);
	}

	public static void DrawTextureClipped(Texture a, Color b, Vector2 d, Bounds2 c) => DrawTextureClippedSized(a, b, d, a.Size, c);

	public static void DrawTextureClippedSized(Texture texture, Color color, Vector2 pos, Vector2 size, Bounds2 rectangle) {
		// Check if the destination rectangle overlaps the texture at all. If not, there's no need to submit any vertices.
		Bounds2 dest = Bounds2.WithSize(pos, size);
		if (dest.Overlaps(rectangle)) {
			// Stretch the source texture across only the overlapping parts of the destination area.
			Bounds2 overlapping_dest_area = Bounds2.WithCorners(new Vector2(Math.Max(dest.Min.X, rectangle.Min.X), Math.Max(dest.Min.Y, rectangle.Min.Y)), new Vector2(Math.Min(dest.Max.X, rectangle.Max.X), Math.Min(dest.Max.Y, rectangle.Max.Y)));
			// Only draw the overlapping part of the source texture.
			Bounds2 overlapping_source_area = Bounds2.WithCorners(new Vector2((overlapping_dest_area.Min.X - dest.Min.X) / dest.Width, (overlapping_dest_area.Min.Y - dest.Min.Y) / dest.Height), new Vector2((overlapping_dest_area.Max.X - dest.Min.X) / dest.Width, (overlapping_dest_area.Max.Y - dest.Min.Y) / dest.Height));

			DrawRotatedMirroredRegion(texture, color, overlapping_dest_area.Min, overlapping_dest_area.Size, overlapping_source_area, QuarterRotations.None, Mirror.None);
		}
	}

	#region OpenGL wrapper util

	/// <summary>
	///     Submits a quad, tiling the texture across the specified area.
	/// </summary>
	public static void DrawTiledTexture(Texture a, Color b, Vector2 c, Vector2 d) {
		// The sampler change commits, so the tiled quad always gets its own operation.
		using (SaveState()) {
			SetSampler(0, BlendMode.Repeat);
			// UVs past 1 repeat under the Repeat sampler: a 300-wide area with a.Size.X of 100
			// gives U from 0 to 3, three copies across.
			Vector2 vec = new Vector2(d.X / a.Size.X, d.Y / a.Size.Y);
			DrawTextureSubRect(a, b, c, d, Bounds2.WithCorners(Vector2.Zero, vec));
		}
	}

	/// <summary>
	///     <see cref="DrawTiledTexture" />
	///     with a custom origin on the texture.
	/// </summary>
	public static void DrawTextureFromSource(Texture a, Color b, Vector2 c, Vector2 d, Vector2 e) {
		float x_left = c.X;
		float x_right = c.X + d.X;
		float y_far = c.Y;
		float y_close = c.Y + d.Y;
		Vector3 normal = new Vector3(0, 0, -1);
		PixelColor color = b.WithPremultipliedAlpha().Packed();

		Vector2 nz = a.Size;
		// e is the texture offset and d the drawn size, both in the units of a.Size: e (32,0), d
		// (64,64) and Size (128,128) give UVs (0.25,0) to (0.75,0.5). Past 1, the result depends on
		// the slot 0 sampler, which is left unchanged.
		Bounds2 bounds = Bounds2.WithSize(e.X / nz.X, e.Y / nz.Y, d.X / nz.X, d.Y / nz.Y);

		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PushQuad(a, new MeshVertex(new Vector3(x_left, y_close, 0), normal, new Vector2(bounds.Min.X, bounds.Max.Y), texCoord1, color), new MeshVertex(new Vector3(x_right, y_close, 0), normal, new Vector2(bounds.Max.X, bounds.Max.Y), texCoord1, color), new MeshVertex(new Vector3(x_right, y_far, 0), normal, new Vector2(bounds.Max.X, bounds.Min.Y), texCoord1, color), new MeshVertex(new Vector3(x_left, y_far, 0), normal, new Vector2(bounds.Min.X, bounds.Min.Y), texCoord1, color));
	}

	public static void DrawTextureSubRegion(Texture a, Color b, Vector2 d, Vector2 c, Vector2 e, Vector2 f) {
		float x_left = d.X;
		float x_right = d.X + c.X;
		float y_far = d.Y;
		float y_close = d.Y + c.Y;
		Vector3 normal = new Vector3(0, 0, -1);
		PixelColor color = b.WithPremultipliedAlpha().Packed();

		Vector2 nz = a.Size;
		// Like DrawTextureFromSource, but the source size f is separate from the drawn size c, so
		// the region is scaled.
		Bounds2 bounds = Bounds2.WithSize(e.X / nz.X, e.Y / nz.Y, f.X / nz.X, f.Y / nz.Y);

		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PushQuad(a, new MeshVertex(new Vector3(x_left, y_close, 0), normal, new Vector2(bounds.Min.X, bounds.Max.Y), texCoord1, color), new MeshVertex(new Vector3(x_right, y_close, 0), normal, new Vector2(bounds.Max.X, bounds.Max.Y), texCoord1, color), new MeshVertex(new Vector3(x_right, y_far, 0), normal, new Vector2(bounds.Max.X, bounds.Min.Y), texCoord1, color), new MeshVertex(new Vector3(x_left, y_far, 0), normal, new Vector2(bounds.Min.X, bounds.Min.Y), texCoord1, color));
	}

	/// <summary>
	///     Submits a nine-sliced texture across the given bounds.
	/// </summary>
	public static void DrawTextureInBounds(Texture a, Color b, Bounds2 c) => DrawNinePatch(a, b, c.Min, c.Size);

	/// <summary>
	/// CullingInPixels marks the stretchable inner rect in texture pixels. Corners keep native size; top and
	/// bottom edges stretch only in X, left and right only in Y, and the center in both. Example: a
	/// 32 by 32 texture with inner 8 to 24, drawn at 100 by 40, gives 8 by 8 corners, a top edge
	/// taking 16 source pixels to 84, and an 84 by 24 center.
	/// </summary>
	public static void DrawNinePatch(Texture a, Color b, Vector2 c, Vector2 d) {
		// Strip off borders to make a nine-sliced inner rect.
		float xInnerStart = a.CullingInPixels.Start.X;
		float xInnerEnd = a.CullingInPixels.End.X;
		float yInnerStart = a.CullingInPixels.Start.Y;
		float yInnerEnd = a.CullingInPixels.End.Y;
		float textureWidth = a.GetWidth();
		float textureHeight = a.GetHeight();

		if (rendering().Config.EnableEvenCoordinateRounding) {
			xInnerStart = Utility.RoundToEven(xInnerStart);
			xInnerEnd = Utility.RoundToEven(xInnerEnd);
			yInnerStart = Utility.RoundToEven(yInnerStart);
			yInnerEnd = Utility.RoundToEven(yInnerEnd);
		}

		// Top left corner
		DrawNinePatchSlice(a, b, 0, 0, xInnerStart, yInnerStart, c.X, c.Y, xInnerStart, yInnerStart);
		// Top right, bottom left and bottom right corners follow, then the top, left, right and
		// bottom edges, then the center.
		DrawNinePatchSlice(a, b, xInnerEnd, 0, textureWidth - xInnerEnd, yInnerStart, c.X + d.X - (textureWidth - xInnerEnd), c.Y, textureWidth - xInnerEnd, yInnerStart);
		DrawNinePatchSlice(a, b, 0, yInnerEnd, xInnerStart, textureHeight - yInnerEnd, c.X, c.Y + d.Y - (textureHeight - yInnerEnd), xInnerStart, textureHeight - yInnerEnd);
		DrawNinePatchSlice(a, b, xInnerEnd, yInnerEnd, textureWidth - xInnerEnd, textureHeight - yInnerEnd, c.X + d.X - (textureWidth - xInnerEnd), c.Y + d.Y - (textureHeight - yInnerEnd), textureWidth - xInnerEnd, textureHeight - yInnerEnd);
		DrawNinePatchSlice(a, b, xInnerStart, 0, xInnerEnd - xInnerStart, yInnerStart, c.X + xInnerStart, c.Y, d.X - xInnerStart - (textureWidth - xInnerEnd), yInnerStart);
		DrawNinePatchSlice(a, b, 0, yInnerStart, xInnerStart, yInnerEnd - yInnerStart, c.X, c.Y + yInnerStart, xInnerStart, d.Y - yInnerStart - (textureHeight - yInnerEnd));
		DrawNinePatchSlice(a, b, xInnerEnd, yInnerStart, textureWidth - xInnerEnd, yInnerEnd - yInnerStart, c.X + d.X - (textureWidth - xInnerEnd), c.Y + yInnerStart, textureWidth - xInnerEnd, d.Y - yInnerStart - (textureHeight - yInnerEnd));
		DrawNinePatchSlice(a, b, xInnerStart, yInnerEnd, xInnerEnd - xInnerStart, textureHeight - yInnerEnd, c.X + xInnerStart, c.Y + d.Y - (textureHeight - yInnerEnd), d.X - xInnerStart - (textureWidth - xInnerEnd), textureHeight - yInnerEnd);
		DrawNinePatchSlice(a, b, xInnerStart, yInnerStart, xInnerEnd - xInnerStart, yInnerEnd - yInnerStart, c.X + xInnerStart, c.Y + yInnerStart, d.X - xInnerStart - (textureWidth - xInnerEnd), d.Y - yInnerStart - (textureHeight - yInnerEnd));
	}

	private static void DrawNinePatchSlice(Texture a, Color b, float c, float d, float e, float f, float g, float h, float i, float j) {
		// Slices with a source width or height of zero or less, such as a border of 0, push
		// nothing.
		if (e <= 0 || f <= 0) {
			return;
		}

		float x_left = g;
		float x_right = g + i;
		float y_far = h;
		float y_close = h + j;
		float txx_left = c / a.GetWidth();
		float txx_right = (c + e) / a.GetWidth();
		float txx_far = d / a.GetHeight();
		float txx_close = (d + f) / a.GetHeight();
		Vector3 normal = new Vector3(0, 0, -1);

		Vector2 depthTexture = rendering().Config.TexCoord1;
		PixelColor packed = b.WithPremultipliedAlpha().Packed();
		PushQuad(a, new MeshVertex(new Vector3(x_left, y_close, 0), normal, new Vector2(txx_left, txx_close), depthTexture, packed), new MeshVertex(new Vector3(x_right, y_close, 0), normal, new Vector2(txx_right, txx_close), depthTexture, packed), new MeshVertex(new Vector3(x_right, y_far, 0), normal, new Vector2(txx_right, txx_far), depthTexture, packed), new MeshVertex(new Vector3(x_left, y_far, 0), normal, new Vector2(txx_left, txx_far), depthTexture, packed));
	}

	/// <summary>
	/// Keeps the texture already in slot 0 unless its nonResidentWindow is set, so a rectangle does not force a
	/// texture switch; slot 0 must therefore already hold a texture. The second texcoord is fixed
	/// at (-1,0) instead of TexCoord1.
	/// </summary>
	public static void DrawRectangle(Color a, float b, float c, float d, float e) {
		float x_left = b;
		float x_right = b + d;
		float y_far = c;
		float y_close = c + e;
		Vector3 normal = new Vector3(0, 0, -1);
		Vector2 tex = new Vector2(-1, 0);
		PixelColor color = a.WithPremultipliedAlpha().Packed();

		Texture texture = rendering().Config.Textures[0];
		if (texture.nonResidentWindow) { texture = GameAccessors.GetSpriteSheets().WhiteTexture; }

		PushQuad(texture, new MeshVertex(new Vector3(x_left, y_close, 0), normal, new Vector2(0, 1), tex, color), new MeshVertex(new Vector3(x_right, y_close, 0), normal, new Vector2(1, 1), tex, color), new MeshVertex(new Vector3(x_right, y_far, 0), normal, new Vector2(1, 0), tex, color), new MeshVertex(new Vector3(x_left, y_far, 0), normal, new Vector2(0, 0), tex, color));
	}

	public static void DrawRectangleVec(Color a, Vector2 b, Vector2 c) => DrawRectangle(a, b.X, b.Y, c.X, c.Y);
	public static void DrawRectangleBounds(Color a, Bounds2 b) => DrawRectangle(a, b.Min.X, b.Min.Y, b.Width, b.Height);

	/// <summary>
	///     Submits four rectangles with the same color that form the outline of the given rectangle. f defines thickness.
	/// </summary>
	/// <param name="a">The color.</param>
	/// <param name="b">Left.</param>
	/// <param name="c">Top.</param>
	/// <param name="d">Width.</param>
	/// <param name="e">Height.</param>
	/// <param name="f">Thickness</param>
	public static void DrawRectangleOutline(Color a, float b, float c, float d, float e, float f) {
		float g = f;
		DrawRectangle(a, b, c, d, g);
		DrawRectangle(a, b, c + e - g, d, g);
		// The side bars span only between the top and bottom bars, so no pixel is covered twice:
		// with 100 by 50 and thickness 2, the sides are 2 by 46 starting 2 below the top.
		DrawRectangle(a, b, c + g, g, e - 2 * g);
		DrawRectangle(a, b + d - g, c + g, g, e - 2 * g);
	}

	public static void DrawRectangleOutlineSized(Color a, Vector2 b, Vector2 c, float d) => DrawRectangleOutline(a, b.X, b.Y, c.X, c.Y, d);
	public static void DrawRectangleOutlineBounds(Color a, Bounds2 b, float c) => DrawRectangleOutline(a, b.Left, b.Bottom, b.Width, b.Height, c);

	/// <summary>
	///     Submits a square with the given radius centered around the given point in the given color.
	/// </summary>
	public static void DrawDot(Color a, Vector2 b, float c) => DrawDotAt(a, b.X, b.Y, c);
	/// <summary>
	/// The square's side is twice d: d of 3 at (10,10) covers (7,7) to (13,13).
	/// </summary>
	public static void DrawDotAt(Color a, float b, float c, float d) => DrawRectangle(a, b - d, c - d, 2 * d, 2 * d);

	/// <summary>
	///     Draws a texture on a parallelogram line between the two points. The texture is repeated multiple times if necessary.
	/// </summary>
	public static void DrawLine(Vector2 a, Vector2 b, float c, Color d) => DrawLineWithTexture(a, b, c, d, GameAccessors.GetSpriteSheets().WhiteTexture);

	public static void DrawLineWithTexture(Vector2 start, Vector2 end, float w, Color col, Texture texture) {
		Vector3 tri_dir = new Vector3(0, 0, 1);
		Vector2 v_dir = end - start;
		float lineLength = v_dir.Length();
		// Crossing with +Z gives a perpendicular as long as the line, so scaling by half of w over
		// lineLength leaves half the width: from (0,0) to (10,0) with w 4, the cross gives (0,-10)
		// and line_w (0,-2).
		Vector2 line_w = 0.5f * (w / lineLength) * Vector3.Cross((end - start).ToVector3(0), tri_dir).XY;
		Vector2 uv_left = new Vector2(0, 0);
		Vector2 uv_right = new Vector2(lineLength / texture.GetWidth(), lineLength / texture.GetWidth());
		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PixelColor color = col.WithPremultipliedAlpha().Packed();
		using (SaveState()) {
			// Repeat makes the U range past 1 tile along the line; the change is made inside the
			// SaveState scope.
			SetSampler(0, BlendMode.Repeat);
			PushQuad(texture, new MeshVertex((start + line_w).ToVector3(0), Vector3.Zero, uv_left, texCoord1, color), new MeshVertex((start - line_w).ToVector3(0), Vector3.Zero, uv_left, texCoord1, color), new MeshVertex((end - line_w).ToVector3(0), Vector3.Zero, uv_right, texCoord1, color), new MeshVertex((end + line_w).ToVector3(0), Vector3.Zero, uv_right, texCoord1, color));
		}
	}

	/// <summary>
	///     Draws a texture on a parallelogram line between the two points. The texture is repeated multiple times if necessary.
	/// </summary>
	public static void DrawStretchedLine(Vector2 a, Vector2 b, Texture c, Color d) {
		Vector3 up = new Vector3(0, 0, 1);
		Vector2 direction = b - a;
		float lineLength = direction.Length();
		// The quad is as thick as the texture's GetHeight(); V runs from 0 to 1 across it.
		Vector2 halfWidth = 0.5f * (c.GetHeight() / lineLength) * Vector3.Cross((b - a).ToVector3(0), up).XY;
		Vector2 texCoord1 = rendering().Config.TexCoord1;
		PixelColor packedColor = d.WithPremultipliedAlpha().Packed();

		// U repeats along the length: 100 long with a GetWidth() of 25 gives U up to 4.
		float texWidthPerDas = lineLength / c.GetWidth();

		using (SaveState()) {
			SetSampler(0, BlendMode.Repeat);
			PushQuad(c, new MeshVertex((a + halfWidth).ToVector3(0), Vector3.Zero, new Vector2(0, 0), texCoord1, packedColor), new MeshVertex((a - halfWidth).ToVector3(0), Vector3.Zero, new Vector2(0, 1), texCoord1, packedColor), new MeshVertex((b - halfWidth).ToVector3(0), Vector3.Zero, new Vector2(texWidthPerDas, 1), texCoord1, packedColor), new MeshVertex((b + halfWidth).ToVector3(0), Vector3.Zero, new Vector2(texWidthPerDas, 0), texCoord1, packedColor));
		}
	}

	/// <summary>
	/// The code point 0x25cf counts as whitespace as well: it ends a word for wrapping and is never
	/// drawn as a glyph.
	/// </summary>
	private static bool IsWhitespace(char a) => a == ' ' || a == '\t' || a == '\n' || a == '\r' || a == 0x25cf;

	/// <summary>
	///     Draws a single glyph from the atlas, with its top left corner at the given position.
	/// </summary>
	/// <param name="c">The char to draw.</param>
	/// <param name="lpos">The top left corner in screen space where the char's bounding box starts to be drawn.</param>
	/// <param name="info">The glyph atlas that holds the char.</param>
	/// <param name="color">The color to draw the char with.</param>
	public static void DrawGlyph(char c, Vector2 lpos, GlyphAtlas info, Color color) {
		Vector2 atlasSize = info.Origin;
		FontGlyphInfo charSpec = info.GetGlyph(c);
		// A glyph of zero width pushes nothing.
		if (charSpec.Width == 0) { return; }

		// Descent is used as padding: the quad and its UVs both grow by it on every side, so the
		// glyph keeps its scale while the surrounding atlas area is included.
		float p = info.Descent;

		float x = lpos.X + charSpec.OffsetX - p;
		float y = lpos.Y + charSpec.OffsetY - p;
		float width = charSpec.Width + 2 * p;
		float height = charSpec.Height + 2 * p;

		float uv0x = (charSpec.X - p) / atlasSize.X;
		float uv0y = (charSpec.Y - p) / atlasSize.Y;
		float uv1x = uv0x + (charSpec.Width + 2 * p) / atlasSize.X;
		float uv1y = uv0y + (charSpec.Height + 2 * p) / atlasSize.Y;

		Vector3 normal = new Vector3(0, 0, -1);
		Vector2 depthTexture = new Vector2(1, 0);
		PixelColor packed = color.WithPremultipliedAlpha().Packed();
		PushQuad(info.Pages[charSpec.TextureIndex], new MeshVertex(new Vector3(x, y + height, 0), normal, new Vector2(uv0x, uv1y), depthTexture, packed), new MeshVertex(new Vector3(x + width, y + height, 0), normal, new Vector2(uv1x, uv1y), depthTexture, packed),
			new MeshVertex(new Vector3(x + width, y, 0), normal, new Vector2(uv1x, uv0y), depthTexture, packed),
			new MeshVertex(new Vector3(x, y, 0), normal, new Vector2(uv0x, uv0y), depthTexture, packed));
	}

	/// <summary>
	/// float.MaxValue is the sentinel for no wrapping and no truncation; DrawText compares
	/// TruncateWidth against it exactly.
	/// </summary>
	private static TextDrawingOptions DefaultTextOptions() => new TextDrawingOptions {
		Alignment = TextAlignment.Left,
		LineSpacing = 1.0f,
		DoubleNewlineSpacing = 0.6f,
		WrapWidth = float.MaxValue,
		TruncateWidth = float.MaxValue,
		ShadowOffset = 0,
		ShadowColor = default(Color),
		RenderCharCount = int.MaxValue,
		Transform = default(Matrix4?),
		AdditionalCharacterSpacing = 0f,
		AlternateColor = default(Color),
		EnableMeasuring = false,
		EnableDrawing = true
	};

	public static TextDrawingOptions CreateTextOptions(string c) {
		var op = DefaultTextOptions();
		op.Text = c;
		return op;
	}

	public static TextDrawingOptions CreateTextOptionsAt(string a, Vector2 d0, FontBounds f0, Color col0)
	{
		var op = DefaultTextOptions();
		op.Text = a;
		op.Position = d0;
		op.Font = f0;
		op.Color = col0;
		return op;
	}

	/// <summary>
	///     Draws a phrase. Accepts newlines, whitespace. Returns the measured bounds.
	/// </summary>
	public static Bounds2 DrawText(TextDrawingOptions aco)
	{
		string phrase = aco.Text;
		Vector2 position = aco.Position;
		FontBounds BaseFont = aco.Font;
		Color color = aco.Color;
		TextAlignment alignment = aco.Alignment;
		float lineScale = aco.LineSpacing;
		float dns = aco.DoubleNewlineSpacing;
		float wrapWidth = aco.WrapWidth;
		float truncateWidth = aco.TruncateWidth;
		int drawShadowOffset = aco.ShadowOffset;
		Color shadowColor = aco.ShadowColor;
		int renderCharCount = aco.RenderCharCount;
		var transform = aco.Transform;
		Color alternateColor = aco.AlternateColor;
		bool enableMeasuring = aco.EnableMeasuring;
		bool enableDrawing = aco.EnableDrawing;

		// This is a hack that fixes the blurry text drawing problems.
		position = position.Rounded();

		// The starting point for the current line. Is updated for each next new line.
		Vector2 cursor = position;

		bool Underlined = false;
		FontStyle CurrentStyle = FontStyle.Regular;
		// The font must have a Regular source. The base page also supplies the line metrics,
		// whichever style is active.
		GlyphAtlas basePage = BaseFont.Sources[FontStyle.Regular];
		GlyphAtlas CurrentPage = basePage;
		GlyphAtlas FallbackFontPage = BaseFont.Fallback == null ? null : BaseFont.Fallback.Sources[FontStyle.Regular];
		Vector2 CurrentGlyphScale = CurrentPage.Origin;

		bool EscapeNext = false; // Track escape sequence for markup characters.
		bool AlternateColored = false;

		float baseHeight = basePage.CellWidth;
		float baseUnderlineHeight = basePage.CellHeight;
		void SetStyle(FontStyle newFont)
		{
			if (newFont != CurrentStyle) {
				CurrentStyle = newFont;
				CurrentPage = BaseFont.Sources[newFont];
				FallbackFontPage = BaseFont.Fallback == null ? null : BaseFont.Fallback.Sources[newFont];
				CurrentGlyphScale = CurrentPage.Origin;
			}
		}

		// Markup characters draw nothing, take no width and are not counted toward
		// RenderCharCount. A backslash makes the next character literal. '*' and '_' replace each
		// other rather than combine: in "*a_b_*" a is bold, b italic, and the last '*' turns bold
		// back on. 0x2017 toggles underline and 0x07F7 the alternate color.
		Func<char, bool> HandleMarkupCharacter = c => {
			if (EscapeNext) {
				EscapeNext = false;
				return false;
			} else if (c == '\\') {
				EscapeNext = true;
				return true;
			} else if (c == '*') {
				SetStyle(CurrentStyle == FontStyle.Bold ? FontStyle.Regular : FontStyle.Bold);
				return true;
			} else if (c == '_') {
				SetStyle(CurrentStyle == FontStyle.Italic ? FontStyle.Regular : FontStyle.Italic);
				return true;
			} else if (c == '\u2017') {
				Underlined = !Underlined;
				return true;
			} else if (c == '\u07F7') {
				AlternateColored = !AlternateColored;
				return true;
			} else { return false; }
		};

		float GetKerning(Maybe<char> previous, char current)
		{
			if (!previous.HasValue() || BaseFont.KerningPairs == null) { return 0; }
			float kerning;
			// Kerning is scaled by the font's LineSpacing over 100: -5 with LineSpacing 40 shifts
			// the glyph by -2. It pairs with the previous glyph on the same line, skipping markup.
			if (BaseFont.KerningPairs.TryGetValue(new KerningPair(previous.GetValue(), current), out kerning)) { return kerning * BaseFont.LineSpacing / 100f; }
			return 0;
		}

		float traile = 0f;
		// traile is the width of the suffix appended to truncated text, measured in the base font.
		if (!(truncateWidth == float.MaxValue)) {
			traile = CreateTextOptionsAt(ResourceStrings.DecodeString(604552017), Vector2.Zero, BaseFont, Color.Black).Measure().Size.X;
		}

		PixelColor packedColor = color.WithPremultipliedAlpha().Packed();
		PixelColor shadowPacked = shadowColor.WithPremultipliedAlpha().Packed();
		PixelColor alternatePacked = alternateColor.WithPremultipliedAlpha().Packed();

		Bounds2 bounds = Bounds2.WithSize(position, Vector2.Zero); // All bounds are relative to the base position.
		int actualRenderedChars = 0;
		bool isFirstLine = true;
		for (int lineLoopHist = 0; lineLoopHist < phrase.Length;) {
			float squeezingBuilder = 0f;
			float dontBreakSplittingBefore = 0f;

			int interword_breakpoint = lineLoopHist;
			bool save_core_hint_loop_redo = true; // Skip the breaking character unless the line was broken inside a word.
			FontStyle recoveryState = CurrentStyle;
			bool recoveryDrawLine = Underlined;
			bool recoveryAlternateColored = AlternateColored;
			Maybe<char> widthCalculationLast = (Maybe<char>) MaybeHelper.None;
			Maybe<string> degradingWouldBeSubstring = (Maybe<string>) MaybeHelper.None;

			// The first pass measures from the line start to find the break point without drawing.
			// It also runs the markup toggles, which is why style and underline are saved above
			// and restored before the drawing pass.
			for (int lineLoopHist1 = lineLoopHist; lineLoopHist1 <= phrase.Length; lineLoopHist1++)
			{
				if (lineLoopHist1 == phrase.Length) {
					interword_breakpoint = lineLoopHist1;
					dontBreakSplittingBefore = squeezingBuilder;
					break;
				}

				char drawChar = phrase[lineLoopHist1];

				if (drawChar == '\n') {
					interword_breakpoint = lineLoopHist1;
					dontBreakSplittingBefore = squeezingBuilder;
					break;
				}

				// Whitespace records a break before itself together with the width up to it, so
				// trailing spaces do not count toward alignment.
				if (IsWhitespace(drawChar)) {
					interword_breakpoint = lineLoopHist1;
					dontBreakSplittingBefore = squeezingBuilder;
				}

				if (!HandleMarkupCharacter(drawChar))
				{
					FontGlyphInfo io;
					if (!CurrentPage.TryGetGlyph(drawChar, out io) && FallbackFontPage != null) {
						FallbackFontPage.TryGetGlyph(drawChar, out io);
					}

					float hk = GetKerning(widthCalculationLast, drawChar);

					widthCalculationLast = (Maybe<char>) drawChar;

					float flag = aco.ApplyAdditionalCharacterSpacingToWhitespace || !IsWhitespace(drawChar) ? aco.AdditionalCharacterSpacing : 0;
					squeezingBuilder += io.AdvanceX + flag + hk;

					// Past the wrap width the line breaks at the last recorded whitespace. With
					// none recorded past the line start, it breaks inside the word, before the
					// current character, which then starts the next line instead of being skipped;
					// a character at the line start itself stays on the line.
					if (squeezingBuilder >= wrapWidth) {
						if (interword_breakpoint != lineLoopHist) {
							break;
						}

						interword_breakpoint = lineLoopHist1 == lineLoopHist ? lineLoopHist1 + 1 : lineLoopHist1;
						dontBreakSplittingBefore = squeezingBuilder;
						save_core_hint_loop_redo = false;
						break;
					}

					// Truncation applies to the first line only, and wrapping is checked first, so
					// a smaller wrap width breaks the line before truncation can trigger. The
					// first time width plus suffix reaches the limit, the text up to here plus the
					// suffix is kept. Once the width alone reaches it, DrawText restarts with that
					// text and truncation off, so it recurses at most once. While traile is not
					// negative, the kept text always exists by then, because the first condition
					// is met no later than the second.
					if (!(truncateWidth == float.MaxValue)) {
						if (lineLoopHist == 0 && squeezingBuilder + traile >= truncateWidth && !degradingWouldBeSubstring.HasValue()) { degradingWouldBeSubstring = (Maybe<string>) (phrase.Substring(0, lineLoopHist1) + ResourceStrings.DecodeString(604552017)); }

						if (lineLoopHist == 0 && squeezingBuilder >= truncateWidth) { return DrawText(aco.WithText(degradingWouldBeSubstring.GetValue()).WithTruncateWidth(float.MaxValue)); }
					}
				}
			}

			Vector2 linePosRedo = cursor;
			// Position is the left edge, the center or the right edge depending on alignment.
			// Center uses Math.Round, which rounds halves to even: a width of 101 gives an offset
			// of 50.
			switch (alignment) {
				case TextAlignment.Center: {
					linePosRedo.X -= (float) Math.Round(dontBreakSplittingBefore / 2f);
					break;
				}
				case TextAlignment.Right: {
					linePosRedo.X -= dontBreakSplittingBefore;
					break;
				}
				case TextAlignment.Left: break;
			}

			// HangingIndent shifts every line after the first, on top of alignment.
			if (!isFirstLine) { linePosRedo.X += aco.HangingIndent; }

			SetStyle(recoveryState);
			Underlined = recoveryDrawLine;
			AlternateColored = recoveryAlternateColored;
			widthCalculationLast = (Maybe<char>) MaybeHelper.None;
			// Even-coordinate rounding is off while glyphs are pushed, so kerning and glyph
			// offsets keep their fractional positions; the scope keeps the change to this line.
			using (SaveState()) {
				DisableEvenCoordinateRounding();
				for (int lineLoopHist2 = lineLoopHist; lineLoopHist2 < interword_breakpoint; lineLoopHist2++) {
					char drawChar = phrase[lineLoopHist2];
					if (!HandleMarkupCharacter(drawChar))
					{
						Vector2 atlasSize = CurrentGlyphScale;
						GlyphAtlas spec = CurrentPage;

						FontGlyphInfo io;

						// The fallback page is used only for glyphs the current style lacks, and
						// its own atlas size and Descent then apply.
						if (!CurrentPage.TryGetGlyph(drawChar, out io) && FallbackFontPage != null) {
							FallbackFontPage.TryGetGlyph(drawChar, out io);

							atlasSize = FallbackFontPage.Origin;
							spec = FallbackFontPage;
						}

						float hk = GetKerning(widthCalculationLast, drawChar);

						widthCalculationLast = (Maybe<char>) drawChar;

						float p = spec.Descent;

						float charOffX = io.OffsetX;
						float charOffY = io.OffsetY;
						float width = io.Width + 2 * p;
						float height = io.Height + 2 * p;

						float x = linePosRedo.X + charOffX - p + hk;
						float y = linePosRedo.Y + charOffY - p;

						float uv0x = (io.X - p) / atlasSize.X;
						float uv0y = (io.Y - p) / atlasSize.Y;
						float uv1x = uv0x + (io.Width + 2 * p) / atlasSize.X;
						float uv1y = uv0y + (io.Height + 2 * p) / atlasSize.Y;

						float wt = aco.ApplyAdditionalCharacterSpacingToWhitespace || !IsWhitespace(drawChar) ? aco.AdditionalCharacterSpacing : 0;
						float dontBreakLenBuilder = io.AdvanceX + wt + hk;

						// Measure the character, if we're measuring.
						if (enableMeasuring) {
							float drawnWidth = width;
							// A space is measured by its advance, since its quad width is not its
							// spacing.
							if (drawChar == ' ') { drawnWidth = dontBreakLenBuilder; }

							Bounds2 dr2 = Bounds2.WithSize(linePosRedo.X + charOffX, linePosRedo.Y + baseUnderlineHeight, drawnWidth, baseHeight - baseUnderlineHeight);

							bounds = bounds.UnionedWith(dr2);
						}

						// Draw the character if we're drawing.
						if (enableDrawing && !IsWhitespace(drawChar) && actualRenderedChars < renderCharCount) {
							Vector3 o4 = new Vector3(x + 0, y + height, 0);
							Vector3 v2 = new Vector3(x + width, y + height, 0);
							Vector3 u3 = new Vector3(x + width, y + 0, 0);
							Vector3 w1 = new Vector3(x + 0, y + 0, 0);
							Vector2 xdr1 = new Vector2(uv0x, uv1y);
							Vector2 vfq3 = new Vector2(uv1x, uv1y);
							Vector2 xfo4 = new Vector2(uv1x, uv0y);
							Vector2 q3 = new Vector2(uv0x, uv0y);

							// The shadow is drawn first, the glyph on top of it.
							if (drawShadowOffset != 0) {
								Vector3 offset = new Vector3(0, drawShadowOffset, 0);
								PushGlyphQuad(spec.Pages[io.TextureIndex], shadowPacked, position, transform, o4 + offset, v2 + offset, u3 + offset, w1 + offset, xdr1, vfq3, xfo4, q3);
							}

							PushGlyphQuad(spec.Pages[io.TextureIndex], AlternateColored ? alternatePacked : packedColor, position, transform, o4, v2, u3, w1, xdr1, vfq3, xfo4, q3);
						}

						// Counted for whitespace and for characters past the limit alike;
						// RenderCharCount only decides which glyphs get quads, while layout and
						// measuring still cover every non-markup character.
						actualRenderedChars++;

						// Draw static underline if requested.
						if (enableDrawing && Underlined) {
							// The underline covers the character's full advance, whitespace
							// included. It uses the base color, sits 5 units below the line, is 2
							// high, and is drawn even past RenderCharCount.
							DrawRectangle(color, linePosRedo.X, linePosRedo.Y - 5, dontBreakLenBuilder, 2);
						}

						linePosRedo.X += dontBreakLenBuilder;
					}
				}
			}

			// Y decreases per line. A line of zero measured width, such as the empty line in
			// "a\n\nb", advances by DoubleNewlineSpacing instead: with Ascent 20 and LineSpacing 1
			// that is 12 rather than 20.
			cursor.Y -= lineScale * basePage.Ascent * (dontBreakSplittingBefore == 0 ? dns : 1);
			cursor = cursor.Rounded();

			// A break at whitespace or a newline skips that character; a break inside a word does
			// not.
			lineLoopHist = interword_breakpoint + (save_core_hint_loop_redo ? 1 : 0);
			isFirstLine = false;
		}

		// Without EnableMeasuring, the bounds stay the zero-size rectangle at the rounded
		// position.
		return bounds;
	}

	private static void PushGlyphQuad(Texture a, PixelColor b, Vector2 c, Matrix4? d, Vector3 e, Vector3 f, Vector3 g, Vector3 h, Vector2 i, Vector2 j, Vector2 k, Vector2 l) {
		Vector3 normal = new Vector3(0, 0, -1);
		Vector2 depthTexture;
		Vector2 depthShadowTexture;
		// With the BeginFrame shader, every vertex gets second texcoord (1,0). Otherwise the two
		// vertices at y + height get X 1 and the other two X 0, all with TexCoord1's Y.
		if (rendering().Config.Shader == rendering().Clip) {
			depthTexture = new Vector2(1, 0);
			depthShadowTexture = new Vector2(1, 0);
		} else {
			depthTexture = new Vector2(0, rendering().Config.TexCoord1.Y);
			depthShadowTexture = new Vector2(1, rendering().Config.TexCoord1.Y);
		}

		// The transform pivots on the text's rounded position, not the coordinate origin, so
		// rotated text turns in place.
		if (d.HasValue) {
			Matrix4 t = d.Value;
			Vector3 origin = c.ToVector3(0);
			e = t.TransformPoint(e - origin) + origin;
			f = t.TransformPoint(f - origin) + origin;
			g = t.TransformPoint(g - origin) + origin;
			h = t.TransformPoint(h - origin) + origin;
		}

		PushQuad(a, new MeshVertex(e, normal, i, depthShadowTexture, b), new MeshVertex(f, normal, j, depthShadowTexture, b), new MeshVertex(g, normal, k, depthTexture, b), new MeshVertex(h, normal, l, depthTexture, b));
	}

	/// <summary>
	///     Use this ONLY to debug the font rendering at 1:1 zoom. Displays the printable ASCII characters of the font
	///     with their glyph boxes, sixteen per row.
	/// </summary>
	public static void DrawFontCharacterMap(Vector2 lpos0, FontBounds chr_atlas) {
		GlyphAtlas spec = chr_atlas.Sources[FontStyle.Regular];
		float ogX = lpos0.X;
		// Covers 0x20 through 0x7e. A row ends after each code whose low four bits are all set, so
		// rows align to code values: the first is 0x20 to 0x2f, and the last holds 15 characters.
		for (char c = ' '; c < 0x7f; c++) {
			FontGlyphInfo info = spec.GetGlyph(c);
			Bounds2 e5 = Bounds2.WithSize(info.OffsetX, info.OffsetY, info.Width, info.Height);

			DrawRectangleBounds(Color.Blue.WithAlpha(0.3f), e5.Translated(lpos0 + chr_atlas.Origin));
			DrawRectangle(Color.Blue, lpos0.X, lpos0.Y + chr_atlas.Origin.Y, chr_atlas.Extent.X, 1);
			DrawRectangleOutlineSized(Color.Red.WithAlpha(0.5f), lpos0, chr_atlas.Extent, 1f);

			DrawCharacter(c, lpos0, chr_atlas, Color.Black);
			if ((c & 0xf) < 0xf) {
				lpos0.X += chr_atlas.Extent.X;
			} else {
				lpos0.X = ogX;
				lpos0.Y -= chr_atlas.Extent.Y;
			}
		}
	}

	/// <summary>
	///     Single-alphabet, no styling or offset, draw a single character from the font atlas.
	/// </summary>
	public static void DrawCharacter(char c, Vector2 lpos, FontBounds chr_atlas, Color color) {
		GlyphAtlas info = chr_atlas.Sources[FontStyle.Regular];
		DrawGlyph(c, lpos + chr_atlas.Origin, info, color);
	}

	/// <summary>
	///     Measures a string drawn in the style of <see cref="DrawCharacter" />. The string must be one line only.
	/// </summary>
	/// <param name="a">The text to measure.</param>
	/// <param name="b">The starting position of the string, representing the top left corner.</param>
	/// <param name="c">The font whose cell size is used.</param>
	public static Bounds2 MeasureMonospaceText(string a, Vector2 b, FontBounds c) => Bounds2.WithSize(b.X, b.Y, c.Extent.X * a.Length, c.Extent.Y);

	/// <summary>
	/// No markup, kerning or line breaks: each character advances exactly one cell.
	/// </summary>
	public static void DrawMonospaceText(string a, Vector2 b, FontBounds c, Color d) {
		for (int e = 0; e < a.Length; e++) {
			DrawCharacter(a[e], b, c, d);
			b.X += c.Extent.X;
		}
	}

	public static QuarterRotations ToQuarterRotations(this Rotation2 t) {
		switch (Utility.Modulo((int) t.GetNumberOfTurns(), 4)) {
			case 0: return QuarterRotations.None;
			case 1: return QuarterRotations.Rotate90;
			case 2: return QuarterRotations.Rotate180;
			case 3: return QuarterRotations.Rotate270;
			// Reached only if Utility.Modulo returns a value outside 0 to 3.
			default: throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// XOR toggles the axis, so flipping twice restores the original.
	/// </summary>
	public static Mirror FlipHorizontal(this Mirror m) => m ^ Mirror.X;

	public static Mirror FlipVertical(this Mirror m) => m ^ Mirror.Y;

	#endregion
}
