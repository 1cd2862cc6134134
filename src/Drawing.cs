/// <summary>
/// Draws simple boxed and labelled UI elements and builds Buttons for them. Each Button factory
/// stores its inputs in a small drawer object and binds two of that object's methods as the
/// Button's BoundsGetter and Renderer delegates. The captured text, position or rectangle is then
/// read again each time the button is measured or drawn. DrawLabel, FillRect and DrawBox draw at
/// once instead of building a Button.
/// </summary>
public static class Drawing
{
	public static Button CreateLabeledAt(string text, float x, float y, float width, float height)
	{
		return Drawing.CreateLabeled(text, new Vector2(x, y), new Vector2(width, height));
	}

	public static void DrawLabel(string text, float x, float y, float width, float height)
	{
		// Draws a 6-thick black outline with the text centred on both axes inside it.
		Bounds2 bounds = Bounds2.WithSize(x, y, width, height);
		Color color = Color.Black;
		SpriteBatch.DrawRectangleOutlineBounds(color, bounds, 6f);
		TextDrawingOptions textDrawingOptions = SpriteBatch.CreateTextOptionsAt(text, bounds.Center, GameAccessors.GetFontSet().Font1, color);
		textDrawingOptions = textDrawingOptions.AlignedCenter();
		textDrawingOptions = textDrawingOptions.AlignedCenterVertically();
		textDrawingOptions.Draw();
	}

	public static Button CreateText(string text, Vector2 position)
	{
		Drawing.TextDrawer drawer = new Drawing.TextDrawer();
		drawer.Text = text;
		drawer.Position = position;
		return new Button
		{
			BoundsGetter = new Button.BoundsProvider(drawer.Measure),
			Renderer = new Button.ButtonRenderer(drawer.DrawText)
		};
	}

	public static void FillRect(Color color, float x, float y, float width, float height)
	{
		Drawing.DrawBox(color, Bounds2.WithSize(x, y, width, height));
	}

	public static void DrawBox(Color color, Bounds2 bounds)
	{
		// A white fill, a 2-thick outline and both diagonals make a crossed box.
		SpriteBatch.DrawRectangleBounds(Color.White, bounds);
		SpriteBatch.DrawRectangleOutlineBounds(color, bounds, 2f);
		SpriteBatch.DrawLine(bounds.BottomLeft, bounds.TopRight, 2f, color);
		SpriteBatch.DrawLine(bounds.BottomRight, bounds.TopLeft, 2f, color);
	}

	public static Button CreateFromBounds(Bounds2 bounds)
	{
		// Passes Min and Size, which CreateFromCorners treats as a corner and a size.
		return Drawing.CreateFromCorners(bounds.Min, bounds.Size);
	}

	public static Button CreateFromCorners(Vector2 min, Vector2 size)
	{
		Drawing.RectDrawer drawer = new Drawing.RectDrawer();
		drawer.Min = min;
		// Max receives the size argument, and ComputeBounds hands it to Bounds2.WithSize as the
		// size.
		drawer.Max = size;
		return new Button
		{
			BoundsGetter = new Button.BoundsProvider(drawer.ComputeBounds),
			Renderer = new Button.ButtonRenderer(drawer.DrawRect)
		};
	}

	public static Button CreateLabeled(string text, Vector2 min, Vector2 size)
	{
		Drawing.LabeledRectDrawer drawer = new Drawing.LabeledRectDrawer();
		drawer.Min = min;
		drawer.Max = size;
		drawer.Text = text;
		return new Button
		{
			BoundsGetter = new Button.BoundsProvider(drawer.ComputeBounds),
			Renderer = new Button.ButtonRenderer(drawer.DrawLabeledRect)
		};
	}

	private sealed class TextDrawer
	{
		internal Bounds2 Measure()
		{
			TextDrawingOptions textDrawingOptions = SpriteBatch.CreateTextOptionsAt(this.Text, this.Position, GameAccessors.GetFontSet().Font1, Color.Black);
			textDrawingOptions = textDrawingOptions.AlignedCenter();
			// Pads the centred text's bounds by 8 on three sides and 0 on the fourth to form the
			// hit area.
			return textDrawingOptions.Measure().Expanded(8f, 8f, 8f, 0f);
		}

		internal void DrawText(Bounds2 bounds, bool isHighlighted, bool isEnabled)
		{
			// Disabled text is black at 30% alpha whatever the highlight; enabled text is red when
			// highlighted, otherwise black.
			Color color = isEnabled ? (isHighlighted ? Color.Red : Color.Black) : Color.Black.WithAlpha(0.3f);
			TextDrawingOptions textDrawingOptions = SpriteBatch.CreateTextOptionsAt(this.Text, this.Position, GameAccessors.GetFontSet().Font1, color);
			textDrawingOptions = textDrawingOptions.AlignedCenter();
			textDrawingOptions.Draw();
		}

		public string Text;

		public Vector2 Position;
	}

	private sealed class RectDrawer
	{
		internal Bounds2 ComputeBounds()
		{
			// The hit bounds are the rectangle shrunk by 1.
			return Bounds2.WithSize(this.Min, this.Max).Expanded(-1f, -1f);
		}

		internal void DrawRect(Bounds2 bounds, bool isHighlighted, bool isEnabled)
		{
			SpriteBatch.DrawRectangleBounds(Color.White, bounds);
			// A disabled button gets a 70% white overlay and returns before the highlight check,
			// so it never shows the shade.
			if (!isEnabled)
			{
				SpriteBatch.DrawRectangleVec(Color.White.WithAlpha(0.7f), this.Min, this.Max);
				return;
			}
			if (isHighlighted)
			{
				SpriteBatch.DrawRectangleVec(GameConstants.ShadeColor, this.Min, this.Max);
			}
		}

		public Vector2 Min;

		public Vector2 Max;
	}

	private sealed class LabeledRectDrawer
	{
		internal Bounds2 ComputeBounds()
		{
			return Bounds2.WithSize(this.Min, this.Max).Expanded(-1f, -1f);
		}

		internal void DrawLabeledRect(Bounds2 bounds, bool isHighlighted, bool isEnabled)
		{
			// The disabled state only lowers the alpha of the outline and text to 0.2.
			Color color = new Color(0f, 0f, 0f, isEnabled ? 1f : 0.2f);
			// Grows the bounds by the same 1 that ComputeBounds shrinks them by.
			bounds = bounds.Expanded(1f, 1f);
			SpriteBatch.DrawRectangleBounds(Color.White, bounds);
			SpriteBatch.DrawRectangleOutlineBounds(color, bounds, 2f);
			TextDrawingOptions textDrawingOptions = SpriteBatch.CreateTextOptionsAt(this.Text, bounds.Center, GameAccessors.GetFontSet().Font1, color);
			textDrawingOptions = textDrawingOptions.AlignedCenter();
			textDrawingOptions = textDrawingOptions.AlignedCenterVertically();
			textDrawingOptions.Draw();
			// The shade is drawn last, over the label, and also when disabled.
			if (isHighlighted)
			{
				SpriteBatch.DrawRectangleVec(GameConstants.ShadeColor, this.Min, this.Max);
			}
		}

		public Vector2 Min;

		public Vector2 Max;

		public string Text;
	}
}
