/*
 * Pairs a sound with a uint count. The implicit conversion turns a KeyValuePair<Sound, uint>, such
 * as a dictionary entry, into an instance, and ToString labels the count as age.
 */
using System.Collections.Generic;

public sealed class SoundCount {
    public Sound Clip;
    public uint PlayCount;

    public SoundCount() {
    }

    public SoundCount(Sound sound, uint age) {
        Clip = sound;
        PlayCount = age;
    }

    public static implicit operator SoundCount(KeyValuePair<Sound, uint> p) {
        return new SoundCount(p.Key, p.Value);
    }

    private string ToStringPrivate() {
        return string.Format("{{ sound: {0} age: {1} }}", Clip, PlayCount);
    }

    public override string ToString() {
        return ToStringPrivate();
    }
}
