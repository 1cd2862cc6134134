using System;
using System.Collections.Generic;
using SDL2;

/// <summary>
/// SpriteInstance fields carry sound state: Seed is the id, ScaleX the volume and IsVisible the
/// loop flag.
/// </summary>
public sealed class SoundQueue : IDisposable
{
	public readonly List<SpriteInstance> ActiveSounds = new List<SpriteInstance>();
	public List<short> SampleBuffer = new List<short>();

	private uint nextSoundId = 1000;

	public float ListenerX;
	public float ListenerY;
	public float ListenerZ;


	/// <summary>
	/// Releases a lock on AudioEngine.DeviceId that must already be held, since SDL lock and unlock
	/// calls must pair.
	/// </summary>
	void IDisposable.Dispose()
	{
		SDL.SDL_UnlockAudioDevice(AudioEngine.DeviceId);
	}

	public void SetListenerPosition(float x, float y, float z)
	{
		ListenerX = x;
		ListenerY = y;
		ListenerZ = z;
	}

	public uint PlaySound(BaseFactory factory, float volume, SoundOptions options, bool loop)
	{
		var voice     = new SpriteInstance();
		voice.Seed  = nextSoundId++;
		voice.ScaleX   = volume;
		voice.Owner     = options;
		voice.IsVisible = loop;

		// With no device the voice gets a silent source and is not listed, so FindSound never
		// finds its id.
		if(AudioEngine.DeviceId > 0)
		{
			voice.Renderer = factory.Create();
			ActiveSounds.Add(voice);
		}
		else
		{
			voice.Renderer = AudioEngine.SilentSource.Create();
		}

		return voice.Seed;
	}

	public Maybe<SpriteInstance> FindSound(uint id)
	{
		return Utility.Find<SpriteInstance>(ActiveSounds, v => v.Seed == id);
	}

	public void SetSource(SpriteInstance sound, Renderer source)
	{
		sound.Renderer.Release();
		sound.Renderer = source;
	}

	public void SetVolume(SpriteInstance sound, double value)
	{
		sound.Renderer.SetElapsed(value);
	}

	public bool IsActive(SpriteInstance sound)
	{
		var one  = !sound.IsVisible && sound.Renderer.IsReady();
		var two  = sound.Alpha < 0f && sound.ScaleY == 0f;

		return !one && !two;
	}

	public bool IsLooping(SpriteInstance sound)
	{
		return sound.IsVisible;
	}

	public void FadeIn(SpriteInstance sound, float duration)
	{
		sound.ScaleY = 0f;
		// Alpha is a rate: a duration of 0.5 gives 2.
		sound.Alpha = 1f / duration;
	}

	public void FadeOut(SpriteInstance sound, float duration)
	{
		sound.Alpha = -1f / duration;
	}

	public void RemoveSound(SpriteInstance sound)
	{
		ActiveSounds.Remove(sound);
	}
}
