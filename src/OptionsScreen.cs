/*
 * Draws the full-screen options menu every frame as immediate-mode widgets: captions, list boxes
 * that open an OptionsListScreen, volume sliders, and key fields that open a KeyWaitScreen. Update
 * places rows using a running y that drops by a fixed step per row, plus an extra gap between
 * groups, so inserting a row shifts every row below it. Each item callback, slider drag or key
 * screen writes its choice back at once through ConfigValue settings. The only state kept between
 * frames is the slider drag flags, the last preview sound handle and the sample index.
 */
using System.Collections.Generic;
using System.Linq;

//============================================================================================================
//	The options menu.
//============================================================================================================
public sealed class OptionsScreen: IScreen
{
	/// <summary>
	/// Each slider has its own flag, passed by ref to SliderTypeList so a drag lasts across frames.
	/// </summary>
	private bool DraggingMusic;
	private bool DraggingSfx;
	private bool DraggingButton;
	private bool DraggingAmbience;

	/// <summary>
	/// Handle of the last voice preview; a new preview waits until that one has stopped.
	/// </summary>
	private Maybe<uint> PreviousSound { get; set; } = MaybeHelper.None;
	/// <summary>
	/// Index of the next sample to preview, wrapping around RandomSounds.
	/// </summary>
	private int SoundIndex { get; set; }

	private Sound[] RandomSounds { get; set; }

	public OptionsScreen()
	{
		RandomSounds = new[]{ GameAccessors.GetSoundBank().Samples.SampleA, GameAccessors.GetSoundBank().Samples.SampleB };
	}

	public bool IsFullscreen => true;
	
	public void OnActivate(bool activatedByPop)
	{
	}

	public void OnReload()
	{
	}

	public void Update(float dt)
	{
		SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Ui.Background, Vector2.Zero);
		SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Ui.BackgroundOverlay, Color.White, Vector2.Zero, new Vector2(InputHelper.ScreenWidth, InputHelper.FullScreenHeight));

		// Runs before any rows are drawn, so Escape pops this screen whatever is hovered.
		CloseOptionsIfPressedOnX();

		// Layout runs downward: each row lowers y by 90 and each group break by another 40.
		// Starting from 2036, the divider lands at 1992 and the first row at 1874 (1992 - 78 -
		// 40).
		float y            = 2036;
		float step         = -90;
		float gap          = -40;
		float headerOffset = -78;

		HeaderText(ResourceStrings.DecodeString(604511200), y);
		y -= 44;

		LowerCenteredHeaderImage(y);
		y += headerOffset - 40;

		// The fullscreen row is greyed out and cannot open while no window exists to switch.
		var fullscreenEditable = GameLogic.Instance.CanChangeFullscreen();
		Caption(y, fullscreenEditable, ResourceStrings.DecodeString(604511190));
		ListOptions(y,
			fullscreenEditable,
			new OptionsListItem(ResourceStrings.DecodeString(604511171), GameLogic.Instance.Settings.Fullscreen.Value(), () => { GameLogic.Instance.SetFullscreen(true); }),
			new OptionsListItem(ResourceStrings.DecodeString(604511026), !GameLogic.Instance.Settings.Fullscreen.Value(), () => { GameLogic.Instance.SetFullscreen(false); })
			);
		y += step;

		var sizeOptions = new List<OptionsListItem>();
		foreach (var size in GameLogic.WindowSizes)
		{
			// foreach gives each lambda its own size, so each item saves its own resolution and
			// then raises WindowSizeChanged.
			sizeOptions.Add(new OptionsListItem(string.Format(ResourceStrings.DecodeString(604511011), size.X, size.Y), GameLogic.Instance.Settings.GetResolution() == size, () =>
			{
				GameLogic.Instance.Settings.SetResolution(size);
				GameLogic.Instance.WindowSizeChanged = true;
			}));
		}
		// The window size can be changed only while fullscreen is off.
		var sizeEditable = !GameLogic.Instance.Settings.Fullscreen.Value();
		Caption(y, sizeEditable, ResourceStrings.DecodeString(604510995));
		ListOptions(y, sizeEditable, sizeOptions.ToArray());
		y += step;

		var enhanced = GameLogic.Instance.Settings.EnhancedGraphics.Value();
		// When enhanced graphics are unsupported, the list is disabled and shows the enhanced
		// choice as checked whatever is stored. With enhancedEditable false, the first item
		// evaluates to false and the second to true.
		var enhancedEditable = GameLogic.Instance.SupportsEnhanced();
		Caption(y, enhancedEditable, ResourceStrings.DecodeString(604511101));
		ListOptions(y,
			enhancedEditable,
			new OptionsListItem(ResourceStrings.DecodeString(604511083), !enhanced & enhancedEditable, () => { GameLogic.Instance.SetEnhanced(false); }),
			new OptionsListItem(ResourceStrings.DecodeString(604511067), enhanced || !enhancedEditable, () => { GameLogic.Instance.SetEnhanced(true); })
			);
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511048));
		ListOptions(y,
			true,
			ValueOption(ResourceStrings.DecodeString(604511414), GameLogic.Instance.Settings.ShowFps, true),
			ValueOption(ResourceStrings.DecodeString(604511396), GameLogic.Instance.Settings.ShowFps, false)
			);
		y += step;
		y += gap;

		Caption(y, true, ResourceStrings.DecodeString(604535060));
		SliderTypeList(y, GameLogic.Instance.Settings.MusicVolume, ref DraggingMusic);
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511381));
		// SliderTypeList returns true only on the frame a drag ends, so the slide sound plays once
		// per adjustment, at the new volume.
		if (SliderTypeList(y, GameLogic.Instance.Settings.SfxVolume, ref DraggingSfx))
		{
			Audio.PlaySound(GameAccessors.GetSoundBank().Effects.Menu.Slide, false, 0, 0, false, 1);
		}
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511361));
		if (SliderTypeList(y, GameLogic.Instance.Settings.VoiceVolume, ref DraggingButton))
		{
			// Plays the samples in turn; with two samples, index 1 wraps to 0. PlayPreviewSound
			// plays nothing while the previous preview is still running, but the index advances
			// anyway.
			PlayPreviewSound(RandomSounds[SoundIndex]);
			SoundIndex = Utility.Modulo(SoundIndex + 1, RandomSounds.Length);
		}
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604535043));
		SliderTypeList(y, GameLogic.Instance.Settings.MasterVolume, ref DraggingAmbience);
		y += step;
		y += gap;

		Caption(y, true, ResourceStrings.DecodeString(604511474));
		ListOptions(y,
			true,
			ValueOption(ResourceStrings.DecodeString(604511451), GameLogic.Instance.Settings.VSync, true),
			ValueOption(ResourceStrings.DecodeString(604511436), GameLogic.Instance.Settings.VSync, false)
			);
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511425));
		ListOptions(y,
			true,
			ValueOption(ResourceStrings.DecodeString(604511282), GameLogic.Instance.Settings.ShowSubtitles, false),
			ValueOption(ResourceStrings.DecodeString(604511267), GameLogic.Instance.Settings.ShowSubtitles, true)
			);
		y += step;
		y += gap;

		Caption(y, true, ResourceStrings.DecodeString(604511248));
		// Three-wide rows use 203-wide fields at x 0, 233 and 467. Two-wide rows use 320-wide
		// fields at 0 and 350. Both layouts end at 670.
		EditKey(new Vector2(0, y), 203, GameLogic.Instance.Settings.MoveLeftKey, MaybeHelper.None);
		EditKey(new Vector2(233, y), 203, GameLogic.Instance.Settings.MoveDownKey, MaybeHelper.None);
		EditKey(new Vector2(467, y), 203, GameLogic.Instance.Settings.MoveRightKey, MaybeHelper.None);
		y += step;

		EditKey(new Vector2(0, y), 320, GameLogic.Instance.Settings.MoveUpKey, ResourceStrings.DecodeString(604511358));
		EditKey(new Vector2(350, y), 320, GameLogic.Instance.Settings.InteractKey, ResourceStrings.DecodeString(604511347));
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511334));
		EditKey(new Vector2(0, y), 203, GameLogic.Instance.Settings.Slot1Key, MaybeHelper.None);
		EditKey(new Vector2(233, y), 203, GameLogic.Instance.Settings.Slot2Key, MaybeHelper.None);
		EditKey(new Vector2(467, y), 203, GameLogic.Instance.Settings.Slot3Key, MaybeHelper.None);
		y += step;

		EditKey(new Vector2(0, y), 203, GameLogic.Instance.Settings.Slot4Key, MaybeHelper.None);
		EditKey(new Vector2(233, y), 203, GameLogic.Instance.Settings.Slot5Key, MaybeHelper.None);
		EditKey(new Vector2(467, y), 203, GameLogic.Instance.Settings.Slot6Key, MaybeHelper.None);
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511310));
		EditKey(new Vector2(0, y), 320, GameLogic.Instance.Settings.ReloadKey, ResourceStrings.DecodeString(604511674));
		EditKey(new Vector2(350, y), 320, GameLogic.Instance.Settings.JumpKey, ResourceStrings.DecodeString(604511662));
		y += step;

		Caption(y, true, ResourceStrings.DecodeString(604511648));
		// Resets every bound key to its default and saves each one. The caption and the button
		// share the same text.
		EditOtherKey(y, ResourceStrings.DecodeString(604511648), () => 
		{ 
			GameLogic.Instance.Settings.MoveUpKey.SetAndSave(Key.w);
			GameLogic.Instance.Settings.InteractKey.SetAndSave(Key.e);
			GameLogic.Instance.Settings.ReloadKey.SetAndSave(Key.r);
			GameLogic.Instance.Settings.JumpKey.SetAndSave(Key.SPACE);
			GameLogic.Instance.Settings.MoveLeftKey.SetAndSave(Key.a);
			GameLogic.Instance.Settings.MoveDownKey.SetAndSave(Key.s);
			GameLogic.Instance.Settings.MoveRightKey.SetAndSave(Key.d);
			GameLogic.Instance.Settings.Slot1Key.SetAndSave(Key.NR_1);
			GameLogic.Instance.Settings.Slot2Key.SetAndSave(Key.NR_2);
			GameLogic.Instance.Settings.Slot3Key.SetAndSave(Key.NR_3);
			GameLogic.Instance.Settings.Slot4Key.SetAndSave(Key.NR_4);
			GameLogic.Instance.Settings.Slot5Key.SetAndSave(Key.NR_5);
			GameLogic.Instance.Settings.Slot6Key.SetAndSave(Key.NR_6);
		});

		y += step;
		// Together these two lines lower y by 92 before the closing divider: -90, then -2.
		y += headerOffset - step - 14;

		LowerCenteredHeaderImage(y);
	}

	private void CloseOptionsIfPressedOnX()
	{
		// Placed from the top-right corner of the bottom bounds. The clickable region is a 140
		// square that starts 20 left of and below the drawn position.
		var closeButton = StyleFactory.MakeButtonInBounds(GameAccessors.GetSpriteSheets().Ui.CloseButton, GameAccessors.GetSpriteSheets().Ui.CloseButtonHover, null, InputHelper.GetBottomBounds().TopRight + new Vector2(-85, -82), Bounds2.WithSize(-20, -20, 140, 140));
		if (closeButton.UpdateAndCheckClick(true, true, null, true) || InputHelper.IsKeyPressed(Key.ESCAPE))
		{
			ScreenStack.PopScreen();
			Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Menu.Back);
		}
	}

	private void PlayPreviewSound(Sound sound)
	{
		bool stillPlaying = false;

		if (PreviousSound.HasValue())
		{
			// The mixer lock is released when the using block ends, before any new sound starts.
			using (var queue = AudioEngine.LockMixer())
			{
				SpriteInstance instance;
				if (queue.FindSound(PreviousSound.GetValue()).TryGetValue(out instance))
				{
					// If the handle no longer maps to a sound, stillPlaying stays false and a new
					// preview starts.
					stillPlaying = queue.IsActive(instance);
				}
			}
		}

		if (!stillPlaying)
		{
			PreviousSound = Audio.PlaySound(sound, false, 0, 0, false, 1);
		}
	}
	
	private void EditKey(Vector2 position, int width, ConfigValue<Key> key, Maybe<string> name)
	{
		// The field stays highlighted and shows the waiting text while a KeyWaitScreen for this
		// same key is on top of the stack.
		var alreadyEditing = ScreenStack.GetTopScreen().GetValue() is KeyWaitScreen editScreen && editScreen.KeyTarget == key;
		// x is the row offset plus 1944 - 12, so a field at 233 starts at 2165. Height follows the
		// field box texture.
		var textBounds = Bounds2.WithSize(1944 + position.X - 12, position.Y - 12, width, GameAccessors.GetSpriteSheets().Ui.FieldBox.GetHeight());

		var cursorStep = textBounds.Contains(InputHelper.GetCursorPosition());
		var hovered    = cursorStep | alreadyEditing;

		if (cursorStep && InputHelper.IsMouseButtonPressed(MouseButton.Left))
		{
			ScreenStack.PushScreen(new KeyWaitScreen(key));
			Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Menu.Click);
		}

		SpriteBatch.DrawTextureInBounds(hovered ? GameAccessors.GetSpriteSheets().Ui.FieldBoxHover : GameAccessors.GetSpriteSheets().Ui.FieldBox, Color.White, textBounds);
		var color = hovered ? Color.White : Color.FromHex(0xD0CDC3);
		// The format string is chosen by whether a name is given. The key appears as its
		// upper-cased SDL key name, which works only if Key values match SDL keycodes.
		var desc = SpriteBatch.CreateTextOptionsAt(string.Format(name.HasValue() ? ResourceStrings.DecodeString(604511733) : ResourceStrings.DecodeString(604511617), name.GetValueOrDefault(string.Empty), alreadyEditing ? ResourceStrings.DecodeString(604511719) : SDL2.SDL.SDL_GetKeyName((SDL2.SDL.SDL_Keycode)key.Value()).ToUpper()), textBounds.Center + new Vector2(0, -11), GameAccessors.GetFontSet().BodyFont, color).WithAdditionalCharacterSpacing(2, true).AlignedCenter();
		desc.Draw();
	}

	private void LowerCenteredHeaderImage(float startY)
	{
		// Centers the divider horizontally at (ScreenWidth - texture width) / 2.
		SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Ui.HeaderDivider, new Vector2((InputHelper.ScreenWidth - GameAccessors.GetSpriteSheets().Ui.HeaderDivider.GetWidth()) / 2f, startY));
	}

	private void HeaderText(string text, float y)
	{
		var desc = SpriteBatch.CreateTextOptionsAt(text, new Vector2(1226, y), GameAccessors.GetFontSet().HeaderFont, Color.FromHex(0xAEA251)).WithAdditionalCharacterSpacing(4, true);
		desc.Draw();
	}

	private void Caption(float y, bool isEditable, string text)
	{
		var pos   = new Vector2(1236, y);
		// Non-editable captions use the same dim color as disabled list boxes.
		var color = isEditable ? Color.FromHex(0xD0CDC3) : Color.FromHex(0x49473D);
		var desc = SpriteBatch.CreateTextOptionsAt(string.Format(ResourceStrings.DecodeString(604511628), text), pos, GameAccessors.GetFontSet().CaptionFont, color).WithAdditionalCharacterSpacing(2, true);
		desc.Draw();
	}

	private void ListOptions(float y, bool editable, params OptionsListItem[] options)
	{
		// The box sits at x 1932 and 12 below the row's y. The pop-up opens at this same point.
		var pos    = new Vector2(1932, y - 12);
		var bounds = Bounds2.WithSize(pos, GameAccessors.GetSpriteSheets().Ui.ListBox.Size);
		// A disabled box never highlights, plays no hover sound and ignores clicks.
		var hovered = editable && bounds.Contains(InputHelper.GetCursorPosition());

		// Label of the first checked option, or empty when none is checked.
		var selectedCaption = Utility.FirstOrNone(options.Where((k) => k.IsChecked).Select((l) => l.Label)).GetValueOrDefault(string.Empty);

		if (editable)
		{
			StyleFactory.PlayHoverSound(bounds);
		}

		Color color;
		Texture assetColorSet;
		if (editable)
		{
			color = hovered ? Color.White : Color.FromHex(0xD0CDC3);
			assetColorSet = hovered ? GameAccessors.GetSpriteSheets().Ui.ListBoxHover : GameAccessors.GetSpriteSheets().Ui.ListBox;
		}
		else
		{
			color = Color.FromHex(0x49473D);
			assetColorSet = GameAccessors.GetSpriteSheets().Ui.ListBoxDisabled;
		}

		SpriteBatch.DrawTextureAt(assetColorSet, pos);
		{
			var desc = SpriteBatch.CreateTextOptionsAt(selectedCaption, bounds.Center + new Vector2(0, -11), GameAccessors.GetFontSet().BodyFont, color).WithAdditionalCharacterSpacing(2, true).AlignedCenter();
			desc.Draw();

			if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
			{
				ScreenStack.PushScreen(new OptionsListScreen(pos, options));
				Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Menu.Click);
			}
		}
	}

	private static OptionsListItem ValueOption<T>(string label, ConfigValue<T> source, T value)
	{
		// Checked when the setting equals value under the default comparer. Picking the item saves
		// value.
		return new OptionsListItem(label, EqualityComparer<T>.Default.Equals(source.Value(), value), () => { source.SetAndSave(value); });
	}

	private bool SliderTypeList(float y, ConfigValue<float> value, ref bool dragging)
	{
		var pos            = new Vector2(1944, y - 12);
		var wasDragging    = dragging;
		// Letting go of the button anywhere ends a drag, before the press check runs.
		var released       = !InputHelper.IsMouseButtonDown(MouseButton.Left);
		if (released) { dragging = false; }

		const int width = 646;
		const int bandHeight = 56;
		const int selectHeight = 96;

		var bandBounds     = Bounds2.WithSize(pos, new Vector2(width, bandHeight)).Expanded(12, 0);
		// The knob travels width minus knob width, which is 550, so a value of 0.5 puts the knob
		// 275 right of pos.
		var sliderBounds   = Bounds2.WithSize(pos + new Vector2((width - selectHeight) * value.Value(), 0), new Vector2(selectHeight, bandHeight));
		// Stays hovered while dragging, even when the cursor is outside the band.
		var hovered        = dragging || bandBounds.Contains(InputHelper.GetCursorPosition());

		if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
		{
			dragging = true;
			Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Menu.Click);
		}

		StyleFactory.PlayHoverSound(bandBounds);
		if (dragging)
		{
			// The inverse of the knob placement, centered on the cursor. A cursor 323 right of pos
			// gives (323 - 48) / 550 = 0.5, clamped to 0..1.
			var newX = Utility.Clamp01((InputHelper.GetCursorPosition().X - pos.X - sliderBounds.Width / 2f) / (width - selectHeight));
			value.SetAndSave(newX);
		}

		SpriteBatch.DrawTextureAt(hovered ? GameAccessors.GetSpriteSheets().Ui.SliderBandHover : GameAccessors.GetSpriteSheets().Ui.FieldBox, bandBounds.Min);
		SpriteBatch.DrawTextureAt(hovered ? GameAccessors.GetSpriteSheets().Ui.SliderKnobHover : GameAccessors.GetSpriteSheets().Ui.SliderKnob, sliderBounds.Min + new Vector2(0, 12));

		// True only on the frame a drag ends.
		return wasDragging && !dragging;
	}

	private void EditOtherKey(float y, string name, System.Action action)
	{
		// A full-width button in the list box's position. A click runs action once and plays the
		// click sound.
		var textBounds = Bounds2.WithSize(1932, y - 12, 670, GameAccessors.GetSpriteSheets().Ui.FieldBox.GetHeight());

		var cursorStep = textBounds.Contains(InputHelper.GetCursorPosition());
		if (cursorStep && InputHelper.IsMouseButtonPressed(MouseButton.Left))
		{
			action();
			Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Menu.Click);
		}

		SpriteBatch.DrawTextureInBounds(cursorStep ? GameAccessors.GetSpriteSheets().Ui.FieldBoxHover : GameAccessors.GetSpriteSheets().Ui.FieldBox, Color.White, textBounds);
		var color = cursorStep ? Color.White : Color.FromHex(0xD0CDC3);
		var desc  = SpriteBatch.CreateTextOptionsAt(name, textBounds.Center + new Vector2(0, -11), GameAccessors.GetFontSet().BodyFont, color).WithAdditionalCharacterSpacing(2, true).AlignedCenter();
		desc.Draw();
	}
}
