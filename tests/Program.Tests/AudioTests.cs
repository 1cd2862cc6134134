/*
 * Encodes a 440 Hz tone with the external oggenc tool and opens it through the vorbisfile
 * bindings. The tests then check what MixInto adds to interleaved 16-bit stereo buffers: decoding
 * accuracy, channel swap, volume scaling with clamping, silence after the end, rewinding, looping
 * and mono duplication. Files go to a per-test temporary folder that Dispose deletes, and each
 * test releases the streams it opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

public class AudioTests : IDisposable
{
    /// <summary>
    /// 4800 frames is 0.1 s at 48000 Hz. Buffers are counted in shorts, two per stereo frame.
    /// </summary>
    private const int Frames = 4800;
    private readonly string dir = Path.Combine(Path.GetTempPath(), "AudioTests-" + Guid.NewGuid().ToString("N"));

    public AudioTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private static short Tone(int frame)
    {
        // The amplitude of 12000 leaves headroom, so the clamp test reaches 32767 only through the
        // 25000 it mixes onto.
        return (short)(12000 * Math.Sin(frame * 2 * Math.PI * 440 / 48000));
    }

    /// <summary>
    /// 0.1 s at 48 kHz encoded by oggenc: the tone on the first channel, silence on the second.
    /// </summary>
    private string MakeOgg(int channels)
    {
        var raw = new byte[Frames * channels * 2];
        for (int i = 0; i < Frames * channels; i++)
        {
            // Samples are interleaved by frame: index i is channel i % channels of frame i /
            // channels. Each sample is stored low byte first.
            short s = i % channels == 0 ? Tone(i / channels) : (short)0;
            raw[2 * i] = (byte)s;
            raw[2 * i + 1] = (byte)(s >> 8);
        }
        string rawPath = Path.Combine(dir, channels + ".raw");
        string ogg = Path.Combine(dir, channels + ".ogg");
        File.WriteAllBytes(rawPath, raw);
        // -r reads raw PCM at rate -R with -C channels, and -Q keeps it quiet. oggenc must be on
        // the path and exit with 0.
        using (Process p = Process.Start(new ProcessStartInfo("oggenc", $"-Q -r -R 48000 -C {channels} -o \"{ogg}\" \"{rawPath}\"")))
        {
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
        return ogg;
    }

    /// <summary>
    /// As SharedMemoryChannel does: its constructor reads channels and rate through ov_info, and
    /// Create opens a fresh decoder handle for each AudioStream.
    /// </summary>
    private static AudioStream Open(string path, out long rate)
    {
        IntPtr handle = VorbisNative.AllocBuffer();
        Assert.Equal(0, VorbisNative.ov_fopen(path, handle));
        VorbisNative.VorbisInfo info = Marshal.PtrToStructure<VorbisNative.VorbisInfo>(VorbisNative.ov_info(handle, -1));
        rate = info.Rate;
        return new AudioStream { StreamHandle = handle, Channels = info.Channels };
    }

    private static AudioStream Open(string path)
    {
        return Open(path, out long _);
    }

    /// <summary>
    /// Calls the mixer's per-sound entry, Renderer.DrawBatch, on the buffer.
    /// </summary>
    private static unsafe short[] Mix(Renderer source, short[] buffer, float volume, bool loop = false, bool swap = false)
    {
        // fixed pins the array so the pointer stays valid while MixInto writes. The length passed
        // counts shorts, not frames.
        fixed (short* samples = buffer)
        {
            source.MixInto(samples, buffer.Length, volume, loop, swap);
        }
        return buffer;
    }

    [Fact]
    public void OggMadeByOggencDecodesAsStereoAtTheMixerRateAndSwapsChannelsOnRequest()
    {
        string ogg = MakeOgg(2);
        AudioStream stream = Open(ogg, out long rate);
        Assert.Equal(2, stream.Channels);
        Assert.Equal(48000L, rate);

        // The 400 shorts past the stream's 9600 must stay zero. The lossy codec may drift by 600
        // on the tone and by 16 on the silent channel.
        short[] decoded = Mix(stream, new short[2 * Frames + 400], 1f);
        for (int i = 0; i < Frames; i++)
        {
            Assert.InRange(decoded[2 * i] - Tone(i), -600, 600);
            Assert.InRange(decoded[2 * i + 1], -16, 16);
        }
        Assert.All(decoded.Skip(2 * Frames), s => Assert.Equal(0, s));
        Assert.True(stream.IsReady());
        stream.Release();

        // A fresh handle decodes the same file from the start, so with swap set each left sample
        // must equal the earlier right one, and the reverse.
        AudioStream swapped = Open(ogg);
        short[] mirrored = Mix(swapped, new short[2 * Frames], 1f, swap: true);
        for (int i = 0; i < 2 * Frames; i += 2)
        {
            Assert.Equal(decoded[i], mirrored[i + 1]);
            Assert.Equal(decoded[i + 1], mirrored[i]);
        }
        swapped.Release();
    }

    [Fact]
    public void StreamAddsItsSamplesScaledByVolumeOntoTheBufferAndClampsTheSum()
    {
        string ogg = MakeOgg(2);
        AudioStream reference = Open(ogg);
        short[] plain = Mix(reference, new short[2 * Frames], 1f);
        reference.Release();

        AudioStream stream = Open(ogg);
        short[] mixed = Mix(stream, Enumerable.Repeat((short)25000, 2 * Frames).ToArray(), 0.75f);
        stream.Release();

        // Each plain sample is scaled by 0.75, truncated, added to 25000 and clamped. A peak of
        // 12000 gives 25000 + 9000 = 34000, stored as 32767, which must appear.
        short[] expected = plain.Select(s => (short)Math.Clamp(25000 + (int)(s * 0.75f), -32768, 32767)).ToArray();
        Assert.Equal(expected, mixed);
        Assert.Contains((short)32767, mixed);
    }

    [Fact]
    public void FinishedStreamLeavesSilenceAndReplaysAfterSeekingWhileALoopingOneWraps()
    {
        string ogg = MakeOgg(2);
        AudioStream once = Open(ogg);
        short[] first = Mix(once, new short[2 * Frames + 2000], 1f);
        Assert.True(once.IsReady());
        Assert.All(first.Skip(2 * Frames), s => Assert.Equal(0, s));

        // Rewinding clears IsReady, and the next 2000 shorts (1000 frames) replay the opening.
        once.SetElapsed(0);
        Assert.False(once.IsReady());
        Assert.Equal(first.Take(2000), Mix(once, new short[2000], 1f));
        once.Release();

        AudioStream looping = Open(ogg);
        // A looping stream never reports ready, and its last 2000 shorts start again from the
        // first sample.
        short[] wrapped = Mix(looping, new short[2 * Frames + 2000], 1f, loop: true);
        Assert.False(looping.IsReady());
        Assert.Equal(first.Take(2 * Frames), wrapped.Take(2 * Frames));
        Assert.Equal(first.Take(2000), wrapped.Skip(2 * Frames));
        looping.Release();
    }

    [Fact]
    public void MonoOggIsWrittenToBothOutputChannels()
    {
        AudioStream stream = Open(MakeOgg(1));
        Assert.Equal(1, stream.Channels);
        short[] decoded = Mix(stream, new short[2 * Frames], 1f);
        for (int i = 0; i < Frames; i++)
        {
            Assert.InRange(decoded[2 * i] - Tone(i), -600, 600);
            // The output stays stereo: each mono sample fills both slots of its frame.
            Assert.Equal(decoded[2 * i], decoded[2 * i + 1]);
        }
        stream.Release();
    }
}
