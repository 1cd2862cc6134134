/*
 * Gathers samples that pair a timestamp from the native RDTSCP entry point with an ID, and writes
 * them to a numbered binary file. Record appends whether or not recording is on. SaveRecording
 * writes only after StartRecording and only if there are samples, and in every case it bumps the
 * index, clears the samples and turns recording off. File layout: label count, then labels as
 * length-prefixed strings, then sample count, then an 8-byte timestamp and a 4-byte ID for each
 * sample.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

public static class Profiler
{
  [DllImport("Renderer_D3D11", EntryPoint = "RDTSCP", CallingConvention = CallingConvention.Cdecl)]
  public static extern ulong RDTSCP();

  private static long recordingIndex = 0L;
  /// <summary>
  /// Space for 1,048,576 samples is reserved up front, so the list need not grow during typical
  /// captures.
  /// </summary>
  private static List<Profiler.Sample> samples = new List<Profiler.Sample>(1048576);
  private static bool recording = false;
  public static List<string> Labels = new List<string>();

  public static void Record(int id)
  {
    samples.Add(new Profiler.Sample() { Timestamp = RDTSCP(), Id = id });
  }

  public static void StartRecording()
  {
    recording = true;
  }

  public static void SaveRecording()
  {
    if (recording && samples.Count > 0)
    {
      Directory.CreateDirectory(ResourceStrings.DecodeString(605415853));
      using (FileStream stream = new FileStream(string.Format(ResourceStrings.DecodeString(605415840), recordingIndex), FileMode.Create))
      using (BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII))
      {
        writer.Write(Labels.Count);
        foreach (string label in Labels)
          writer.Write(label);
        writer.Write(samples.Count);
        foreach (Profiler.Sample sample in samples)
        {
          writer.Write(sample.Timestamp);
          writer.Write(sample.Id);
        }
      }
    }
    // The index rises even when nothing was written, so file numbers can have gaps.
    recordingIndex++;
    samples.Clear();
    recording = false;
  }

  private struct Sample
  {
    public ulong Timestamp;
    public int Id;
  }
}
