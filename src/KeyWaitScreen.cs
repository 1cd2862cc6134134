/*
 * A non-fullscreen prompt that waits for one key and stores it in the setting it was given. Each
 * update, a left or right click or Escape cancels the prompt. Otherwise the first pressed scancode
 * in SDL's keyboard state is turned into a key, saved, and the prompt closes itself.
 */
using System;
using System.Runtime.InteropServices;
using SDL2;

public sealed class KeyWaitScreen: IScreen {
		/// Place to store pressed keys.
		public ConfigValue<Key> KeyTarget;

		public KeyWaitScreen(ConfigValue<Key> pressed) {
				this.KeyTarget = pressed;
		}

		public bool IsFullscreen {
				get {
						return false;
				}
		}

		public void OnActivate(bool to_screen) {
		}

		public void OnReload() {
		}

		public void Update(float dt) {
				// This check runs before the scan, so Escape cancels the prompt instead of being
				// saved as the key.
				if (InputHelper.IsMouseButtonPressed(MouseButton.Left) || InputHelper.IsMouseButtonPressed(MouseButton.Right) || InputHelper.IsKeyPressed(Key.ESCAPE)) {
						// Cancel.
						Close();
						return;
				}

				// Pull the pressed key out of the keyboard state.
				int cnt;
				IntPtr states = SDL.SDL_GetKeyboardState(out cnt);
				byte[] arr = new byte[cnt];

				Marshal.Copy(states, arr, 0, cnt);
				// Scancodes are scanned in ascending order, so if several keys are held, the
				// lowest scancode is the one saved.
				for (int i = 0; i < cnt; i++) {
						if (arr[i] > 0) {
								KeyTarget.SetAndSave((Key)SDL.SDL_GetKeyFromScancode((SDL.SDL_Scancode)i));
								Close();
								return;
						}
				}
		}

		/// Helper function to exit the prompt.
		private void Close() {
				// Both the cancel path and the save path close through here, so the screen is
				// popped and the click sound plays either way.
				ScreenStack.PopScreen();
				Audio.PlayOnce(GameAccessors.GetSoundBank().Groups.InterfaceSounds.ClickSound);
		}
}
