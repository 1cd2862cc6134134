/*
 * Adds a sample table, scaled by volume, into a mix buffer and clamps each sum to the 16-bit
 * range. Cursor counts samples from the start, so seconds and playback position convert through
 * the engine's sample rate.
 */
using System;

public sealed class LoopingSampleReader: Renderer {
		/// sound data to play, respecting volume
		public ShortTable Source;
		/// Where we are in the effect.
		public int Cursor = 0;

		public override unsafe void MixInto(short* samples, int count, float volume, bool looping, bool panning) {
				for (int i = 0; i < count; i++) {
						int n = samples[i];

						int m = Source.Values[Cursor];
						++Cursor;
						if (Cursor >= Source.Values.Length) {
								// Without looping, the loop stops here, leaving Cursor equal to
								// the table length so IsReady turns true; with looping, Cursor
								// wraps to zero.
								if (!looping) {
										break;
								}
								Cursor = 0;
						}
						m = (int)(m * volume);

						n += m;
						samples[i] = (short)Utility.Clamp(n, short.MinValue, short.MaxValue);
				}
		}

		public override bool IsReady() {
				return Cursor >= Source.Values.Length;
		}

		public override void SetElapsed(double seconds) {
				// For example, at a rate of 44100, 0.5 seconds rounds to a cursor of 22050.
				Cursor = (int)Math.Round(seconds * AudioEngine.SampleRate);
		}

		public override double GetPlaybackPosition() {
				return (double)(Cursor / (float)AudioEngine.SampleRate);
		}

		public override void Release() {
				Source = null;
		}
}
