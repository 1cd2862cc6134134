/// <summary>
/// Keeps track of up to three sounds by their mixer ids: music that crossfades when replaced, a
/// repeating sound started by PlayLoop, and a sting that fades the music out. A fourth field times
/// a duck. StartFadeTimer resets it, AdvanceFadeTimer must be fed elapsed seconds to move it on,
/// and GetDuckGain turns it into a gain factor that nothing here applies. Each stop looks its sound
/// up under the mixer lock and fades it out only if the mixer still has it.
/// </summary>
public sealed class SoundController
{
    Maybe<SoundCount> activeMusic = MaybeHelper.None;
    /// <summary>
    /// Seconds since StartFadeTimer, or none when no duck is running.
    /// </summary>
    Maybe<float> muted = MaybeHelper.None;
    Maybe<uint> currentMusicSource = MaybeHelper.None;
    Maybe<uint> mutedMusicSource = MaybeHelper.None;

    const float MusicFadeTime = 2;
    const float MusicFadeInTime = 1;
    const float CrossfadeTime = 2;
    const float DuckInTime = 0.5f;
    const float DuckHoldTime = 2;
    const float DuckOutTime = 2;
    const float DuckVolume = 0.5f;

    public void PlayMusic(Sound music)
    {
        // The check compares clips by reference, so the same clip keeps playing untouched. Once
        // the music has been stopped, activeMusic is none and the same clip starts over.
        if (activeMusic.HasValue() && ReferenceEquals(activeMusic.GetValue().Clip, music))
        {
            // Already playing
            return;
        }

        float fadeInDelay = 0;
        if (activeMusic.HasValue())
        {
            FadeOut();
            // The delay is 2 - 1 = 1 second, so the new track fades in over the last second of the
            // old track's 2-second fade and both fades end together.
            fadeInDelay = CrossfadeTime - MusicFadeInTime;
        }

        activeMusic = new SoundCount(
            music,
            Audio.PlaySound(music, true, MusicFadeInTime, fadeInDelay, false, 1));
    }

    public void FadeOut()
    {
        StopWithFade(MusicFadeTime);
    }

    public void StopWithFade(float fadeTime)
    {
        if (activeMusic.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance musicInstance;
                if (lck.FindSound(activeMusic.GetValue().PlayCount).TryGetValue(out musicInstance))
                {
                    lck.FadeOut(musicInstance, fadeTime);
                }
            }
            // Cleared even when the mixer no longer has the sound, so the next PlayMusic starts
            // with no crossfade delay.
            activeMusic = MaybeHelper.None;
        }
    }

    public void PlaySting(Sound music)
    {
        StopWithFade(0.5f);
        // Cancels any duck in progress.
        muted = MaybeHelper.None;
        mutedMusicSource = Audio.PlaySound(music, false, 0, 0, false, 1);
    }

    public void StopAmbient()
    {
        if (mutedMusicSource.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance musicInstance;
                if (lck.FindSound(mutedMusicSource.GetValue()).TryGetValue(out musicInstance))
                {
                    lck.FadeOut(musicInstance, MusicFadeTime);
                }
            }
            mutedMusicSource = MaybeHelper.None;
        }
    }

    public void StartFadeTimer()
    {
        muted = 0f;
    }

    public void AdvanceFadeTimer(float delta)
    {
        if (muted.HasValue())
        {
            muted = muted.GetValue() + delta;
            // A duck lasts 0.5 + 2 + 2 = 4.5 seconds; past that the timer is dropped and
            // GetDuckGain returns 1.
            if (muted.GetValue() > DuckInTime + DuckHoldTime + DuckOutTime)
            {
                muted = MaybeHelper.None;
            }
        }
    }

    public float GetDuckGain()
    {
        if (muted.HasValue())
        {
            float t = muted.GetValue();
            // At t = 1 the hold branch returns 0.5; at t = 3.5 the last branch interpolates one
            // second into its 2.5 to 4.5 span.
            if (t < DuckInTime)
            {
                return Utility.Interpolate(t, 0, DuckInTime, 1, DuckVolume);
            }
            else if (t < DuckInTime + DuckHoldTime)
            {
                return DuckVolume;
            }
            else
            {
                return Utility.Interpolate(t, DuckInTime + DuckHoldTime, DuckInTime + DuckHoldTime + DuckOutTime, DuckVolume, 1);
            }
        }
        else
        {
            return 1;
        }
    }

    public void PlayLoop(Sound alarm)
    {
        // Always stops first, so playing the same sound again restarts it.
        StopLoop();
        currentMusicSource = Audio.PlaySound(alarm, true, MusicFadeInTime, 0, false, 1);
    }

    public void StopLoop()
    {
        if (currentMusicSource.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance instance;
                if (lck.FindSound(currentMusicSource.GetValue()).TryGetValue(out instance))
                {
                    lck.FadeOut(instance, MusicFadeTime);
                }
            }
            currentMusicSource = MaybeHelper.None;
        }
    }

    public float GetLoopPosition()
    {
        if (currentMusicSource.HasValue())
        {
            using (var lck = AudioEngine.LockMixer())
            {
                SpriteInstance alarm;
                if (lck.FindSound(currentMusicSource.GetValue()).TryGetValue(out alarm))
                {
                    return (float)alarm.Source.GetPlaybackPosition();
                }
            }
        }
        // Also returned when the mixer cannot find the loop, so 0 cannot tell a missing loop from
        // one at its start.
        return 0;
    }
}
