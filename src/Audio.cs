/*
 * Plays sounds through the locked audio mixer and keeps one-shot and looping bookkeeping between
 * resets. PlayOnce plays a sound at most once between calls to ResetPlayback. PlayLoop starts a
 * looping voice, or for one already playing only refreshes its volume, and marks it active.
 * ResetPlayback stops and forgets every loop not marked active since the previous reset and then
 * clears the marks, so a loop survives a reset only if PlayLoop ran since the one before.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class Audio
{
	public static void ResetPlayback()
	{
		Audio.playedSounds.Clear();
		using (SoundQueue queue = AudioEngine.LockMixer())
		{
			// ToArray snapshots the inactive entries, so removing them from the dictionary does
			// not disturb the enumeration.
			foreach (KeyValuePair<Sound, Audio.LoopingSound> keyValuePair in (from entry in Audio.loopingSounds
			where !entry.Value.IsActive
			select entry).ToArray<KeyValuePair<Sound, Audio.LoopingSound>>())
			{
				SpriteInstance instance;
				// The voice may already be gone from the mixer; the entry is dropped either way.
				if (queue.FindSound(keyValuePair.Value.VoiceHandle).TryGetValue(out instance))
				{
					queue.RemoveSound(instance);
				}
				Audio.loopingSounds.Remove(keyValuePair.Key);
			}
		}
		foreach (Audio.LoopingSound loopingSound in Audio.loopingSounds.Values)
		{
			loopingSound.IsActive = false;
		}
	}

	private static float GetVolume(Sound sound, float volume)
	{
		// Scales by a per-asset multiplier looked up by asset name, defaulting to 1; a multiplier
		// of 0.5 with volume 0.8 gives 0.4.
		return NamedFloats.Values.GetMaybe(sound.GetAssetName()).GetValueOrDefault(1f) * volume;
	}

	public static void PlayOnce(this Sound sound)
	{
		if (Audio.playedSounds.Contains(sound))
		{
			return;
		}
		Audio.playedSounds.Add(sound);
		sound.PlaySound(false, 0f, 0f, false, 1f);
	}

	public static uint PlaySound(this Sound sound, bool loop, float fadeInTime, float delay, bool swapChannels, float volume)
	{
		float scaledVolume = Audio.GetVolume(sound, volume);
		uint result;
		using (SoundQueue queue = AudioEngine.LockMixer())
		{
			// The handle is returned even when FindSound finds no instance, and then fade, delay
			// and channel swap are not applied.
			uint handle = queue.PlaySound(sound.Asset, scaledVolume, sound.Config, loop);
			SpriteInstance instance;
			if (queue.FindSound(handle).TryGetValue(out instance))
			{
				// Fade-in and delay are applied only when positive.
				if (fadeInTime > 0f)
				{
					queue.FadeIn(instance, fadeInTime);
				}
				if (delay > 0f)
				{
					instance.Delay = delay;
				}
				instance.SwapsChannels = swapChannels;
			}
			result = handle;
		}
		return result;
	}

	public static void PlayLoop(this Sound sound, float volume)
	{
		Audio.LoopingSound loopingSound;
		// An existing loop is not restarted; only its volume is updated, and it is marked active
		// for the next ResetPlayback.
		if (Audio.loopingSounds.TryGetValue(sound, out loopingSound))
		{
			Audio.VolumeSetter volumeSetter = new Audio.VolumeSetter();
			loopingSound.IsActive = true;
			volumeSetter.Volume = Audio.GetVolume(sound, volume);
			using (SoundQueue queue = AudioEngine.LockMixer())
			{
				queue.FindSound(loopingSound.VoiceHandle).IfPresent(new Action<SpriteInstance>(volumeSetter.ApplyVolume));
			}
			return;
		}
		// New loops go through PlaySound, which applies the same GetVolume scaling as the
		// existing-loop branch.
		loopingSound = new Audio.LoopingSound
		{
			VoiceHandle = sound.PlaySound(true, 0f, 0f, false, volume),
			IsActive = true
		};
		Audio.loopingSounds.Add(sound, loopingSound);
	}

	private static HashSet<Sound> playedSounds = new HashSet<Sound>();

	private static Dictionary<Sound, Audio.LoopingSound> loopingSounds = new Dictionary<Sound, Audio.LoopingSound>();

	private sealed class VolumeSetter
	{
		internal void ApplyVolume(SpriteInstance instance)
		{
			instance.Volume = this.Volume;
		}

		public float Volume;
	}

	private sealed class LoopingSound
	{
		public uint VoiceHandle;

		public bool IsActive;
	}
}
