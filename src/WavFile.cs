/*
 * Reads and writes WAV files. Load checks the header, skips chunks up to the format chunk and
 * requires consistent 16-bit fields at AudioEngine.SampleRate. It then skips to the data chunk and
 * keeps its bytes raw for SoundLoader. Save writes a stereo 16-bit file from interleaved samples.
 */
using System;
using System.IO;
using System.Text;

#nullable disable
public sealed class WavFile
{
  public uint Channels;
  public uint SampleRate;
  public uint BitsPerSample;
  public byte[] Data;

  public WavFile()
  {
  }

  public int GetFrameCount()
  {
    // Bytes per frame are Channels × BitsPerSample / 8. For example, 192000 bytes of 16-bit stereo
    // is 48000 frames, which GetDuration turns into 1 s at 48000 Hz.
    return this.Data.Length / ((int) this.Channels * (int) (this.BitsPerSample / 8L));
  }

  public float GetDuration() => this.GetFrameCount() / (float) this.SampleRate;

  public void PrintInfo(string a)
  {
    Console.WriteLine(ResourceStrings.DecodeString(605389797), a, this.Channels == 1U ? ResourceStrings.DecodeString(605389587) : ResourceStrings.DecodeString(605389596), this.BitsPerSample, this.SampleRate, this.GetFrameCount(), this.GetDuration());
  }

  public static WavFile Load(string a)
  {
    WavFile wav = new WavFile();
    using (FileStream input = new FileStream(a, FileMode.Open, FileAccess.Read))
    {
      using (BinaryReader binaryReader = new BinaryReader(input))
      {
        WavFile.Require(Encoding.ASCII.GetString(binaryReader.ReadBytes(4)) == ResourceStrings.DecodeString(605389572), ResourceStrings.DecodeString(605389689));
        // The overall RIFF size is read and ignored.
        binaryReader.ReadUInt32();
        WavFile.Require(Encoding.ASCII.GetString(binaryReader.ReadBytes(4)) == ResourceStrings.DecodeString(605389655), ResourceStrings.DecodeString(605389640));
        // Earlier chunks are skipped by their size. If the stream ends first, ReadUInt32 throws
        // EndOfStreamException.
        while (Encoding.ASCII.GetString(binaryReader.ReadBytes(4)) != ResourceStrings.DecodeString(605389989))
        {
          uint chunkSize = binaryReader.ReadUInt32();
          binaryReader.ReadBytes((int) chunkSize);
        }
        // The format chunk must be exactly 16 bytes long and have format code 1.
        WavFile.Require(binaryReader.ReadUInt32() == 16U, ResourceStrings.DecodeString(605389982));
        WavFile.Require(binaryReader.ReadUInt16() == 1, ResourceStrings.DecodeString(605390065));
        wav.Channels = binaryReader.ReadUInt16();
        WavFile.Require(wav.Channels >= 1U && wav.Channels <= 2U, ResourceStrings.DecodeString(605389875));
        wav.SampleRate = binaryReader.ReadUInt32();
        uint byteRate = binaryReader.ReadUInt32();
        ushort blockAlign = binaryReader.ReadUInt16();
        wav.BitsPerSample = binaryReader.ReadUInt16();
        // Byte rate and block align must agree with the other fields; 48000 Hz 16-bit stereo needs
        // 192000 and 4.
        WavFile.Require(byteRate == wav.SampleRate * wav.Channels * (wav.BitsPerSample / 8U), ResourceStrings.DecodeString(605389938));
        WavFile.Require(blockAlign == ((int) wav.Channels * (int) (wav.BitsPerSample / 8L)), ResourceStrings.DecodeString(605389902));
        // Only files at the mixer's sample rate and 16 bits load; no resampling happens here.
        if (wav.SampleRate != AudioEngine.SampleRate)
          throw new GameException(ResourceStrings.DecodeString(605390240) + wav.SampleRate);
        if (wav.BitsPerSample != 16U /*0x10*/)
          throw new GameException(ResourceStrings.DecodeString(605390334) + wav.BitsPerSample);
        while (Encoding.ASCII.GetString(binaryReader.ReadBytes(4)) != ResourceStrings.DecodeString(605390297))
        {
          uint chunkSize = binaryReader.ReadUInt32();
          binaryReader.ReadBytes((int) chunkSize);
        }
        // The data size is cast to int and read in one call; ReadBytes returns fewer bytes if the
        // file is shorter.
        int count = (int) binaryReader.ReadUInt32();
        wav.Data = binaryReader.ReadBytes(count);
      }
    }
    return wav;
  }

  public static void Save(string a, int b, short[] c)
  {
    // c holds interleaved left and right samples, so its length must be even.
    if (c.Length % 2 != 0)
      throw new GameException(ResourceStrings.DecodeString(605390290));
    using (BinaryWriter binaryWriter = new BinaryWriter(new FileStream(a, FileMode.Create, FileAccess.Write), Encoding.ASCII))
    {
      int length = c.Length * 2;
      // The RIFF size is 36 header bytes plus the data, so 4096 samples give 8192 data bytes and a
      // size of 8228.
      int num1 = 36 + length;
      short num2 = 1;
      short num3 = 2;
      short num4 = 16 /*0x10*/;
      // Byte rate is b × 2 × 16 / 8 and block align is 4, so 48000 Hz gives 192000.
      int num5 = b * num3 * num4 / 8;
      short num6 = (short) (num3 * num4 / 8);
      binaryWriter.Write(WavFile.ToAscii(ResourceStrings.DecodeString(605389572)));
      binaryWriter.Write(num1);
      binaryWriter.Write(WavFile.ToAscii(ResourceStrings.DecodeString(605389655)));
      binaryWriter.Write(WavFile.ToAscii(ResourceStrings.DecodeString(605389989)));
      binaryWriter.Write(16 /*0x10*/);
      binaryWriter.Write(num2);
      binaryWriter.Write(num3);
      binaryWriter.Write(b);
      binaryWriter.Write(num5);
      binaryWriter.Write(num6);
      binaryWriter.Write(num4);
      binaryWriter.Write(WavFile.ToAscii(ResourceStrings.DecodeString(605390297)));
      binaryWriter.Write(length);
      foreach (short num7 in c)
        binaryWriter.Write(num7);
    }
  }

  private static byte[] ToAscii(string a) => Encoding.ASCII.GetBytes(a);

  private static void Require(bool a, string b)
  {
    if (!a)
      throw new GameException(b);
  }
}
