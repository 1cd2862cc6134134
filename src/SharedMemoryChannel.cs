/*
 * Describes a Vorbis file that is played as a stream. The constructor opens the file once under
 * the mixer lock to check it. It records the channel count, rejects anything that is not mono or
 * stereo or not at the engine's sample rate, and then clears and frees that handle. Create opens a
 * fresh handle on each call and passes it, with the stored channel count, to a new AudioStream.
 */
using System;
using System.Runtime.InteropServices;
using SDL2;

public sealed class SharedMemoryChannel: BaseFactory {
		public string MemoryName;
		private int channels;

		public SharedMemoryChannel(string filename, string zip_file):
				base(filename) {
				MemoryName = zip_file;

				using (AudioEngine.LockMixer()) {
						// Open the file with the Vorbis decoder.
						IntPtr rwops = VorbisNative.AllocBuffer();
						// A nonzero result from ov_fopen means the file could not be opened; the
						// exception message ends with the file name.
						if (VorbisNative.ov_fopen(MemoryName, rwops) != 0) {
								throw new GameException(ResourceStrings.DecodeString(604557952) + MemoryName);
						}
						VorbisNative.ov_streams(rwops);

						// Read the stream information.
						IntPtr ptr = VorbisNative.ov_info(rwops, -1);
						if (ptr == System.IntPtr.Zero) {
								throw new GameException(ResourceStrings.DecodeString(604558041));
						}
						// The native info struct is copied into managed memory here, before the
						// handle is cleared.
						var entry = Marshal.PtrToStructure<VorbisNative.VorbisInfo>(ptr);

						// Record its channel count.
						this.channels = entry.Channels;
						if (entry.Channels != (1 ) && entry.Channels != (2 )) {
								throw new GameException(string.Concat(ResourceStrings.DecodeString(604557880), entry.Channels));
						} if (entry.Rate != AudioEngine.SampleRate) {
								throw new GameException(string.Concat(ResourceStrings.DecodeString(604557836), entry.Rate));
						}

						VorbisNative.ov_clear(rwops);
						Marshal.FreeHGlobal(rwops);
				}
		}

		public override Renderer Create() {
				IntPtr rwops = VorbisNative.AllocBuffer();
				if (VorbisNative.ov_fopen(MemoryName, rwops) != 0) {
						throw new GameException(ResourceStrings.DecodeString(604557931) + MemoryName);
				}

				// The new handle is not freed here; it is passed to the returned stream.
				return new AudioStream() {
					StreamHandle = rwops,
							Channels = this.channels};
		}
}
