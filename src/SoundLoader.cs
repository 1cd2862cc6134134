/*
 * Loads Sound objects from files under the content root. LoadSound picks the file and a category
 * from the path, and CreateAudioSource decodes the file by its extension.
 */
using System.IO;
using System.Linq;

#nullable disable
public static class SoundLoader
{
  public static Sound LoadSound(string a)
  {
    string path = Path.Combine(ResourceStrings.DecodeString(604558225), a) + ResourceStrings.DecodeString(604558215);
    // Falls back to the second extension when the first file is missing. The fallback path is used
    // without checking that it exists.
    if (!File.Exists(path))
      path = Path.ChangeExtension(path, ResourceStrings.DecodeString(604558328));
    a = Path.GetFileNameWithoutExtension(path);
    // The path substrings are tested in order for category 2, then 1, then 0; a path that matches
    // none throws.
    return new Sound()
    {
      Asset = SoundLoader.CreateAudioSource(a, path),
      Config = path.Contains(ResourceStrings.DecodeString(604558317)) ? (SoundOptions) 2 : (path.Contains(ResourceStrings.DecodeString(604558311)) ? (SoundOptions) 1 : (path.Contains(ResourceStrings.DecodeString(604558298)) ? (SoundOptions) 0 : throw new UnsupportedShapeException()))
    };
  }

  public static Sound[] LoadSounds(System.Action a, string[] b)
  {
    Sound[] soundArray = new Sound[b.Length];
    for (int index = 0; index < b.Length; ++index)
    {
      soundArray[index] = SoundLoader.LoadSound(b[index]);
      a();
    }
    return soundArray;
  }

  public static BaseFactory CreateAudioSource(string a, string b)
  {
    if (b.EndsWith(ResourceStrings.DecodeString(604558215)))
    {
      ShortTable table = new ShortTable(a);
      WavFile wav = WavFile.Load(b);
      if (wav.Channels == 1U)
      {
        table.Values = new short[wav.Data.Length];
        // Mono: each little-endian 16-bit sample, read from bytes index and index+1, is written to
        // both slots index and index+1. The result is interleaved stereo with as many shorts as
        // Data has bytes.
        for (int index = 0; index < wav.Data.Length; index += 2)
        {
          short num = (short) (wav.Data[index] | wav.Data[index + 1] << 8);
          table.Values[index] = num;
          table.Values[index + 1] = num;
        }
      }
      else
      {
        if (wav.Channels != 2U)
          throw new UnsupportedShapeException();
        // Stereo data is already interleaved, so each byte pair becomes one short; for example, 4
        // bytes give 2 samples.
        table.Values = new short[wav.Data.Length / 2];
        for (int index = 0; index < wav.Data.Length; index += 2)
          table.Values[index / 2] = (short) (wav.Data[index] | wav.Data[index + 1] << 8);
      }
      return table;
    }
    return b.EndsWith(ResourceStrings.DecodeString(604558328)) ? (BaseFactory) new SharedMemoryChannel(a, b) : throw new GameException(ResourceStrings.DecodeString(604558284) + b);
  }
}
