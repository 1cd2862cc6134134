/// <summary>
/// Tracks one unit's animation: its facing, timing values, optional sub-states for transition,
/// fade, blink, sequence, target lock, frame cycle, slide and shake, and optional numeric slots.
/// The Start and Reset methods each write one slot with a fresh value and replace whatever was
/// there; StartShake does so only for a positive move count. No method here clears a slot or
/// advances any Elapsed. IsIdle reads five of the slots. Sequence playback is read back through
/// GetCurrentFrame and TryGetFrameBlend, which turn the sequence's Elapsed into frame indices.
/// </summary>
public sealed class UnitAnimationState
{
    public Mirror Facing;
    public bool IsLooping;
    public float Progress, Duration, Elapsed;
    /// <summary>
    /// This runs per instance as a field initializer, before the constructor body, so building a
    /// state reads GameEnvironment.CurrentSession at that moment.
    /// </summary>
    public float Clock = GameEnvironment.CurrentSession.Linear(0.0f, GameConstants.ScrollMargin);
    public Maybe<Unit> Occupant = MaybeHelper.None;
    public Maybe<TextureTransition> Transition = MaybeHelper.None;
    public Maybe<FadeState> Fade = MaybeHelper.None;
    public Maybe<BlinkState> Blink = MaybeHelper.None;
    public Maybe<SequenceState> Sequence = MaybeHelper.None;
    public Maybe<TargetLock> Target = MaybeHelper.None;
    public Maybe<FrameCycleState> FrameCycle = MaybeHelper.None;
    public Maybe<SlideState> Slide = MaybeHelper.None;
    public Maybe<ShakeState> Shake = MaybeHelper.None;
    public Maybe<float> WaitTime = MaybeHelper.None;
    public Maybe<float> Rate = MaybeHelper.None;
    public Maybe<float> Angle = MaybeHelper.None;
    public Maybe<float> Weight = MaybeHelper.None;
    public Maybe<float> Cooldown = MaybeHelper.None;
    public Maybe<float> Hold = MaybeHelper.None;

    public UnitAnimationState(Mirror Facing)
    {
        this.Facing = Facing;
    }

    public bool IsIdle()
    {
        // Target, FrameCycle, Slide, Shake and the other optional numbers are not checked, so a
        // unit with only a shake or a target lock still counts as idle.
        return !Blink.HasValue() && !Sequence.HasValue() && !Transition.HasValue() && !Fade.HasValue() && !Hold.HasValue();
    }

    public float GetNormalizedProgress()
    {
        return Utility.Remap(Elapsed, 0.5f, 1.0f, 0.0f, 1.0f);
    }

    public void StartTransition(Texture[] fadeInTextures, Texture[] fadeOutTextures, float startElapsed)
    {
        // Facing is copied in as it stands at this call, and HoldLastFrame is left false.
        Transition = new TextureTransition
        {
            Elapsed = startElapsed,
            Frames = fadeInTextures,
            ShadowFrames = fadeOutTextures,
            Facing = Facing,
        };
    }

    public void StartFade(float duration)
    {
        Fade = new FadeState
        {
            Elapsed = 0.0f,
            Duration = duration,
        };
    }

    public void StartBlink(float startElapsed)
    {
        Blink = new BlinkState
        {
            Elapsed = startElapsed,
            ShowsWreck = true,
            ShowsBody = true,
            IsEaten = false,
            LeavesCorpse = true,
        };
    }

    public void StartSequence(UnitSequenceFrame[] frames)
    {
        Sequence = new SequenceState
        {
            Elapsed = 0.0f,
            Frames = frames,
        };
    }

    public void StartTargetLock(Unit targetUnit, float duration)
    {
        Target = new TargetLock
        {
            Elapsed = 0.0f,
            Duration = duration,
            TargetUnit = targetUnit,
        };
    }

    public void StartShake(float offsetX, float offsetY, int movesTowardsTarget, bool resetToIdleAfter)
    {
        // With a zero or negative count nothing is written, and any Shake already set stays in
        // place.
        if (movesTowardsTarget > 0)
        {
            // Both offsets are stored negated: offsetX 3 and offsetY 2 give ohm -3 and Elapsed -2.
            Shake = new ShakeState
            {
                ohm = -offsetX,
                Elapsed = -offsetY,
                oho = movesTowardsTarget,
                ohp = resetToIdleAfter,
            };
        }
    }

    public void StartFrameCycle(Texture[] targetIdleTextures)
    {
        FrameCycle = new FrameCycleState
        {
            Frames = targetIdleTextures,
            Elapsed = 0.0f,
        };
    }

    public void ResetCooldown()
    {
        // Assigns 0 through Maybe<float>'s conversion from float rather than MaybeHelper.None.
        // ResetHold does the same for Hold, which is one of the slots IsIdle tests.
        Cooldown = 0.0f;
    }

    public void ResetHold()
    {
        Hold = 0.0f;
    }

    public void StartSlide(float offset)
    {
        // The offset is stored negated in EndElapsed. oif is not set, so Time reads its default of
        // zero.
        Slide = new SlideState
        {
            EndElapsed = -offset,
            IsIntro = false,
            IsEnding = true,
        };
    }

    public Maybe<UnitSequenceFrame> GetCurrentFrame()
    {
        if (Sequence.HasValue())
        {
            // The frame index is Elapsed times GameConstants.SequenceFrameRate, clamped into the
            // array. Frames must not be empty.
            int i = Utility.Clamp((int)(Sequence.GetValue().Elapsed * GameConstants.SequenceFrameRate), 0, Sequence.GetValue().Frames.Length - 1);
            // When Elapsed times the rate is 3.7, the index is 3; a negative product truncates
            // toward zero and clamps to 0.
            return Sequence.GetValue().Frames[i];
        }

        return MaybeHelper.None;
    }

    public bool TryGetFrameBlend(out UnitSequenceFrame f1, out UnitSequenceFrame f2, out float progress)
    {
        if (Sequence.HasValue())
        {
            int i1 = Utility.Clamp((int)(Sequence.GetValue().Elapsed * GameConstants.SequenceFrameRate) + 0, 0, Sequence.GetValue().Frames.Length - 1);
            // i2 is the next frame, clamped so that it repeats the last frame at the end. With
            // three frames and a product of 1.4, the pair is 1 and 2 with progress 0.4; at 2.6
            // both are frame 2 with progress 0.6.
            int i2 = Utility.Clamp((int)(Sequence.GetValue().Elapsed * GameConstants.SequenceFrameRate) + 1, 0, Sequence.GetValue().Frames.Length - 1);

            f1 = Sequence.GetValue().Frames[i1];
            f2 = Sequence.GetValue().Frames[i2];
            // Progress subtracts the clamped i1, so it is not held within 0..1: past the end, a
            // product of 5.0 with three frames gives 3.0.
            progress = (Sequence.GetValue().Elapsed * GameConstants.SequenceFrameRate - i1);

            return true;
        }

        f1 = null;
        f2 = null;
        progress = 0.0f;

        return false;
    }

    public sealed class TextureTransition
    {
        public float Elapsed;
        public Texture[] Frames, ShadowFrames;
        public Mirror Facing;
        public bool HoldLastFrame;
    }

    public sealed class FadeState
    {
        public float Elapsed;
        public float Duration;
    }

    public sealed class BlinkState
    {
        public float Elapsed;
        public bool ShowsWreck, ShowsBody, IsEaten, LeavesCorpse;
    }

    public sealed class TargetLock
    {
        public float Elapsed;
        public float Duration;
        public Unit TargetUnit;
    }

    public sealed class ShakeState
    {
        public float ohm;
        public float Elapsed;
        public int oho;
        public bool ohp;
    }

    public sealed class FrameCycleState
    {
        public Texture[] Frames;
        public float Elapsed;
    }

    public sealed class SequenceState
    {
        public float Elapsed;
        public UnitSequenceFrame[] Frames;
    }

    public sealed class SlideState
    {
        /// <summary>
        /// Time is a read-only view of oif.
        /// </summary>
        public float oif; public float Time => oif;
        public float EndElapsed;
        public bool IsIntro;
        public bool IsEnding;
    }
}
