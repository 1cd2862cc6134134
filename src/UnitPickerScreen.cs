/*
 * Acts as a non-fullscreen overlay that redraws a white panel on each Update and lays out one
 * labeled button per unit type, passing every clicked type to the callback. It pops itself
 * whenever the backquote key is not held.
 */
using System;
using System.Linq;

/// <summary>
/// UnitPickerScreen: lists every unit type as a button and reports the chosen one
/// </summary>
public sealed class UnitPickerScreen : IScreen {
	private Action<UnitType> onUnitSelected;

	public UnitPickerScreen(Action<UnitType> onUnitSelected) {
		this.onUnitSelected = onUnitSelected;
	}

	public bool IsFullscreen { get { return false; } }
	public void OnActivate(bool paint) { }
	public void OnReload() { }

	public void Update(float deltaTime) {
		var panelBounds = Bounds2.WithSize(830f, 155f, 2977f, 2098f);

		SpriteBatch.DrawRectangleBounds(Color.White, panelBounds);
		SpriteBatch.DrawRectangleOutlineBounds(Color.Black, panelBounds, 2.0f);

		Vector2 buttonSize = new Vector2(345, 90);
		UnitType[] availableTypes = UnitTypes.AllUnitTypes().ToArray();
		for(int i = 0; i < availableTypes.Length; i++) {
			// Buttons fill columns of 19 from the bottom upward. For example, i = 20 lands in
			// column 1 at x 1231 and row 1 at y 2017.
			Button unitButton = Drawing.CreateLabeled(
				UnitTypes.GetDefinition(availableTypes[i]).GetName(),
				new Vector2(866f + i / 19 * (buttonSize.X + 20f), 2124 - i % 19 * 107),
				buttonSize);
			if(unitButton.UpdateAndCheckClick(true, true, null, true))
				onUnitSelected(availableTypes[i]);
		}

		// The screen stays open only while the key is held down.
		if (!InputHelper.IsKeyDown(Key.BACKQUOTE))
			ScreenStack.PopScreen();
	}
}
