/*
 * Draws a pop-up list of OptionsListItem entries below a given position, repeats the current
 * choice at the top, and puts a checkmark next to it. Each frame, Update highlights the row under
 * the cursor, and a left click on a row runs that row's callback. Any left or right click, or
 * Escape, then closes the pop-up, so picking an item and clicking outside both dismiss it.
 */
using System.Linq;

//============================================================================================================
//	A selectable list screen, for options.
//============================================================================================================
public sealed class OptionsListScreen: IScreen
{
	private Vector2 Position;
	private OptionsListItem[] Items;

	public OptionsListScreen(Vector2 position, OptionsListItem[] items) { Position = position; Items = items; }

	public bool IsFullscreen => false;

	public void OnActivate(bool activatedByPop) { }

	public void OnReload() { }

	public void Update(float dt)
	{
		// Height is 80 plus 50 per item, so 3 items give 230. The background ends 56 above
		// Position and reaches that far downward.
		var menuSize = new Vector2(670, 80 + Items.Length * 50);
		var backgroundBounds = Bounds2.WithSize(Position + new Vector2(0, 56 - menuSize.Y), menuSize);
		SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Ui.PopupBackground, Color.White, backgroundBounds);

		var selectedCaption = Utility.FirstOrNone(Items.Where((i) => i.IsChecked).Select((j) => j.Label));
		// Shows the checked item's label, or nothing when no item is checked.
		var desc = SpriteBatch.CreateTextOptionsAt(selectedCaption.GetValueOrDefault(string.Empty), Position + new Vector2(335, 17), GameAccessors.GetFontSet().BodyFont, Color.FromHex(0x49473D)).WithAdditionalCharacterSpacing(2, true).AlignedCenter();
		desc.Draw();

		for (int i = 0; i < Items.Length; i++)
		{
			// Row 0 starts 58 below Position and each later row is 50 lower, with 49-high rows
			// leaving a 1-pixel gap. Row 0 spans -58 to -9 and row 1 spans -108 to -59.
			var itemBounds = Bounds2.WithSize(Position + new Vector2(4, i * -50 - 58), new Vector2(662, 49));

			if (itemBounds.Contains(InputHelper.GetCursorPosition()))
			{
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Ui.ItemHighlight, itemBounds.Min + new Vector2(4, -6));
				if (InputHelper.IsMouseButtonPressed(MouseButton.Left))
				{
					// Callback must be set. The same click also closes the pop-up in the check
					// below.
					Items[i].Callback.Invoke();
				}
			}

			StyleFactory.PlayHoverSound(itemBounds);

			desc = SpriteBatch.CreateTextOptionsAt(Items[i].Label, itemBounds.Center + new Vector2(0, -13), GameAccessors.GetFontSet().BodyFont, Color.White).WithAdditionalCharacterSpacing(2, true).AlignedCenter();
			var text = desc.DrawAndMeasure();
			if (Items[i].IsChecked)
			{
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Ui.Checkmark, text.BottomRight + new Vector2(8, 10));
			}
		}

		// This check runs after the rows, so a clicked row's callback fires before the screen is
		// popped.
		if (InputHelper.IsMouseButtonPressed(MouseButton.Left) || InputHelper.IsMouseButtonPressed(MouseButton.Right) || InputHelper.IsKeyPressed(Key.ESCAPE))
		{
			ScreenStack.PopScreen();
			Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Menu.Click);
		}
	}
}
