/*
 * Tracks playing sounds and the volume of each category. PlaySound gives each sound a new id and,
 * when an audio device is open, adds it to ActiveSounds. FindSound looks a sound up by that id,
 * and the other methods act on the instance it returns.
 */
using System;
using System.Collections.Generic;
using SDL2;

/// <summary>
/// Each playing sound is a SpriteInstance in ActiveSounds, found by its Id.
/// </summary>
public sealed class SoundQueue : IDisposable
{
	public readonly List<SpriteInstance> ActiveSounds = new List<SpriteInstance>();
	public List<short> SampleBuffer = new List<short>();

	/// <summary>
	/// The first id handed out is 1000, and each PlaySound call takes the next one.
	/// </summary>
	private uint nextSoundId = 1000;

	public float MusicVolume;
	public float EffectsVolume;
	public float VoiceVolume;


	void IDisposable.Dispose()
	{
		SDL.SDL_UnlockAudioDevice(AudioEngine.DeviceId);
	}

	public void SetCategoryVolumes(float music, float effects, float voice)
	{
		MusicVolume = music;
		EffectsVolume = effects;
		VoiceVolume = voice;
	}

	public uint PlaySound(BaseFactory factory, float volume, SoundOptions options, bool loop)
	{
		var voice     = new SpriteInstance();
		voice.Id  = nextSoundId++;
		voice.Volume   = volume;
		voice.Category     = options;
		voice.IsLooping = loop;

		// With DeviceId 0 the sound gets a silent source and is never added to ActiveSounds, so
		// FindSound with its id finds nothing.
		if(AudioEngine.DeviceId > 0)
		{
			voice.Source = factory.Create();
			ActiveSounds.Add(voice);
		}
		else
		{
			voice.Source = AudioEngine.SilentSource.Create();
		}

		return voice.Id;
	}

	public Maybe<SpriteInstance> FindSound(uint id)
	{
		return Utility.Find<SpriteInstance>(ActiveSounds, v => v.Id == id);
	}

	public void SetSource(SpriteInstance sound, Renderer source)
	{
		sound.Source.Release();
		sound.Source = source;
	}

	public void Seek(SpriteInstance sound, double value)
	{
		sound.Source.SetElapsed(value);
	}

	/// <summary>
	/// A sound counts as inactive once a non-looping source reports ready, or once a fade-out,
	/// marked by a negative rate, has brought FadeGain to exactly 0.
	/// </summary>
	public bool IsActive(SpriteInstance sound)
	{
		var one  = !sound.IsLooping && sound.Source.IsReady();
		var two  = sound.FadeRate < 0f && sound.FadeGain == 0f;

		return !one && !two;
	}

	public bool IsLooping(SpriteInstance sound)
	{
		return sound.IsLooping;
	}

	/// <summary>
	/// A duration of 0 gives an infinite rate, because float division by zero does not throw.
	/// </summary>
	public void FadeIn(SpriteInstance sound, float duration)
	{
		sound.FadeGain = 0f;
		// FadeRate is a rate: a duration of 0.5 gives 2.
		sound.FadeRate = 1f / duration;
	}

	/// <summary>
	/// FadeGain is left unchanged, so the fade-out starts from the current gain.
	/// </summary>
	public void FadeOut(SpriteInstance sound, float duration)
	{
		sound.FadeRate = -1f / duration;
	}

	public void RemoveSound(SpriteInstance sound)
	{
		ActiveSounds.Remove(sound);
	}
}
