/*
 * Keeps a list of SimTime measurements with summary formatting, and a byte writer that serializes
 * primitives, strings and hex coordinates into a growing buffer. SampleStatistics gathers samples
 * through Add and drops the oldest with TrimOldest. Both Format methods share TryGetStats, which
 * needs at least two samples. ByteWriter appends every value to the end of one list, so a reader
 * must consume values in the order and width they were written.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class SampleStatistics {
    private List<SimTime> measurements = new List<SimTime>();

    public SampleStatistics() {
    }

    public int GetCount() {
        return measurements.Count;
    }

    public void Add(SimTime measurement) {
        measurements.Add(measurement);
    }

    /// <summary>
    /// Keeps the newest N by removing from the front. For example, 10 samples trimmed to 4 drop the
    /// first 6, and 0 clears the list.
    /// </summary>
    public void TrimOldest(int onlyLeaveThisManyMeasurements) {
        var toRemove = measurements.Count - onlyLeaveThisManyMeasurements;
        if (toRemove > 0) {
            measurements.RemoveRange(0, toRemove);
        }
    }

    public string FormatSummary() {
        float min, mean, max, stdDev;
        if (TryGetStats(out min, out mean, out max, out stdDev)) {
            // Expresses the spread as a percentage of the mean. This is float division, so a zero
            // mean gives infinity or NaN rather than an exception.
            float ratio = stdDev / mean;
            return string.Format(Localization.Lookup("DiagnosticsAverageStopwatch@GetMeanStringWithRatio", string.Empty), mean, ratio * 100f);
        }
        else {
            return Localization.Lookup("DiagnosticsAverageStopwatch@GetMeanStringNoData", string.Empty);
        }
    }

    public string FormatDetails() {
        float min, mean, max, stdDev;
        if (TryGetStats(out min, out mean, out max, out stdDev)) {
            return string.Format(Localization.Lookup("DiagnosticsAverageStopwatch@GetStdMeasurements", string.Empty), min, mean, max, stdDev);
        }
        else {
            return Localization.Lookup("DiagnosticsAverageStopwatch@GetMeanStringNoData", string.Empty);
        }
    }

    private bool TryGetStats(out float min, out float mean, out float max, out float stdDev) {
        var n = measurements.Count;
        if (n >= 2) {
            min = measurements.Min().ToMilliseconds();
            max = measurements.Max().ToMilliseconds();

            // Summing raw ticks and then using integer division truncates the mean to a whole
            // tick; for example, ticks 10, 20 and 33 give 63 / 3 = 21.
            ulong sum = 0;
            foreach (var m in measurements) {
                sum += m.Ticks;
            }

            mean = new SimTime(sum / (ulong)n).ToMilliseconds();

            float total = 0f;
            foreach (var m in measurements) {
                var diff = m.ToMilliseconds() - mean;
                total += diff * diff;
            }
            stdDev = (float)System.Math.Sqrt(total / (n - 1)); // n-1 removed d.o.f.

            return true;
        }
        else {
            min = 0f;
            mean = 0f;
            max = 0f;
            stdDev = 0f;
            return false;
        }
    }
}

public sealed class ByteWriter {
    private List<byte> stream;

    public System.Text.Encoding Encoding = System.Text.Encoding.UTF8;

    public ByteWriter() {
        stream = new List<byte>();
    }

    public ByteWriter(byte[] initialValues) {
        stream = new List<byte>(initialValues);
    }

    public int GetLength() {
        return stream.Count;
    }

    public void WriteByte(byte b) {
        stream.Add(b);
    }

    public void WriteBytes(byte[] b) {
        stream.AddRange(b);
    }

    public byte[] ToArray() {
        return stream.ToArray();
    }

    /// <summary>
    /// Bytes go least significant first; for -3, the sign-extended shift yields 0xFD and then 0xFF.
    /// </summary>
    public void WriteShort(short x) {
        stream.Add((byte)(0xff & x));
        stream.Add((byte)(0xff & (x >> 8)));
    }

    public void WriteUShort(ushort x) {
        stream.Add((byte)(0xff & x));
        stream.Add((byte)(0xff & (x >> 8)));
    }

    public void WriteInt(int x) {
        stream.Add((byte)(0xff & x));
        stream.Add((byte)(0xff & (x >> 8)));
        stream.Add((byte)(0xff & (x >> 16)));
        stream.Add((byte)(0xff & (x >> 24)));
    }

    public void WriteUInt(uint x) {
        stream.Add((byte)(0xff & x));
        stream.Add((byte)(0xff & (x >> 8)));
        stream.Add((byte)(0xff & (x >> 16)));
        stream.Add((byte)(0xff & (x >> 24)));
    }

    /// <summary>
    /// BitConverter writes in the machine's byte order, unlike the fixed low-byte-first shifts in
    /// the short and int writers.
    /// </summary>
    public void WriteLong(long x) {
        stream.AddRange(BitConverter.GetBytes(x));
    }

    public void WriteULong(ulong x) {
        stream.AddRange(BitConverter.GetBytes(x));
    }

    public void WriteBool(bool x) {
        WriteByte(x ? (byte)1 : (byte)0);
    }

    public void WriteFloat(float x) {
        stream.AddRange(BitConverter.GetBytes(x));
    }

    /// <summary>
    /// The length prefix counts encoded bytes, not characters, so "é" in UTF-8 gives 2. A reader
    /// must decode with the same Encoding.
    /// </summary>
    public void WriteString(string x) {
        var bytes = Encoding.GetBytes(x);
        WriteInt(bytes.Length);
        stream.AddRange(bytes);
    }

    public void WriteHex(Hex x) {
        WriteInt(x.Q);
        WriteInt(x.R);
    }

    /// <summary>
    /// Uses two bytes per coordinate instead of four; any Q or R outside -32768..32767 throws
    /// before anything is written.
    /// </summary>
    public void WriteHexChecked(Hex x) {
        if (x.Q < short.MinValue || x.Q > short.MaxValue || x.R < short.MinValue || x.R > short.MaxValue) { throw new GameException("Hexagons are out of bounds for sending across the network in short format."); }
        WriteShort((short)x.Q);
        WriteShort((short)x.R);
    }
}
