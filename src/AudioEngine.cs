using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Static mixer that owns one SDL audio device at 48 kHz stereo and mixes every active sound into
/// the device buffer.
/// </summary>
public static class AudioEngine
{
  public static uint DeviceId;
  private static SoundQueue soundQueue;
  /// <summary>
  /// The delegate is kept in a static field so it stays reachable while SDL holds the native
  /// callback pointer; a collected delegate would crash the audio thread.
  /// </summary>
  private static SDL2.SDL.SDL_AudioCallback audioCallback;
  public static readonly int SampleRate = 48000;
  private static readonly ushort BufferSamples = (ushort) 2048U;
  public static readonly BaseFactory SilentSource = new DefaultScreen();

  public static void OpenAudio()
  {
    AudioEngine.soundQueue = new SoundQueue();
    AudioEngine.audioCallback = new SDL2.SDL.SDL_AudioCallback(AudioEngine.MixAudio);
    SDL2.SDL.SDL_AudioSpec desired = new SDL2.SDL.SDL_AudioSpec();
    desired.freq = AudioEngine.SampleRate;
    // MixAudio treats the buffer as 16-bit samples, so this format has to stay a 16-bit sample
    // format.
    desired.format = 32784;
    desired.channels = 2;
    desired.samples = AudioEngine.BufferSamples;
    desired.callback = AudioEngine.audioCallback;
    desired.userdata = new nint();
    // The obtained spec is discarded. With allowed changes of 0, SDL converts to the requested
    // spec, so the mixer can rely on these values.
    AudioEngine.DeviceId = SDL2.SDL.SDL_OpenAudioDevice(null, 0, ref desired, out SDL2.SDL.SDL_AudioSpec _, 0);
    // Unpausing starts the callbacks; until then MixAudio is never called.
    SDL2.SDL.SDL_PauseAudioDevice(AudioEngine.DeviceId, 0);
  }

  /// <summary>
  /// Runs on the SDL audio thread. The length is in bytes, so with a 2048-frame stereo buffer it is
  /// 2048 × 2 × 2 = 8192 bytes, or 4096 shorts.
  /// </summary>
  private static unsafe void MixAudio(nint userData, nint stream, int length)
  {
    SoundQueue queue = AudioEngine.soundQueue;
    short* samples = (short*) stream;
    int inSamples = length / 2;
    // Sounds are added on top of what is already in the buffer, so it starts silent. With no
    // active sounds the output stays silence.
    for (int index = 0; index < inSamples; ++index)
      samples[index] = 0;
    // Iterates over a snapshot because finished sounds are removed from the list inside the loop.
    foreach (SpriteInstance sound in queue.ActiveSounds.ToArray())
    {
      // A positive Delay is in seconds. Each callback takes off 2048 / 48000 ≈ 0.043 s,
      // and the sound plays once it reaches zero or below.
      if (sound.Delay > 0.0)
      {
        sound.Delay -= AudioEngine.BufferSamples / (float) AudioEngine.SampleRate;
      }
      else
      {
        if (sound.FadeRate != 0.0)
        {
          // inSamples / 2 is the frame count, for example 4096 / 2 = 2048 frames, which gives
          // 0.043 s. FadeRate is a change per second applied to FadeGain.
          float elapsed = (inSamples / 2) / (float) AudioEngine.SampleRate;
          sound.FadeGain += sound.FadeRate * elapsed;
          sound.FadeGain = Utility.Clamp01(sound.FadeGain);
        }
        float listenerVolume;
        // Category picks which category volume applies. Any value other than 0, 1 or 2 throws on the
        // audio thread.
        switch (sound.Category)
        {
          case 0:
            listenerVolume = queue.MusicVolume;
            break;
          case (SoundOptions) 1:
            listenerVolume = queue.EffectsVolume;
            break;
          case (SoundOptions) 2:
            listenerVolume = queue.VoiceVolume;
            break;
          default:
            throw new UnsupportedShapeException();
        }
        // The final gain is the product of the category volume, Volume and FadeGain.
        sound.Source.MixInto(samples, inSamples, listenerVolume * sound.Volume * sound.FadeGain, sound.IsLooping, sound.SwapsChannels);
        // A sound the queue no longer reports as active has its source released and leaves the
        // list.
        if (!queue.IsActive(sound))
        {
          sound.Source.Release();
          queue.ActiveSounds.Remove(sound);
        }
      }
    }
    // Only with DebugFlags.RecordAudioOutput is a copy of the final mix appended to SampleBuffer,
    // once per callback.
    if (!DebugFlags.RecordAudioOutput)
      return;
    for (int index = 0; index < inSamples; ++index)
      queue.SampleBuffer.Add(samples[index]);
  }

  /// <summary>
  /// Returns with the device locked, so the callback cannot run while the queue is changed. The
  /// caller must unlock the device, or audio stops.
  /// </summary>
  public static SoundQueue LockMixer()
  {
    SDL2.SDL.SDL_LockAudioDevice(AudioEngine.DeviceId);
    return AudioEngine.soundQueue;
  }
}
