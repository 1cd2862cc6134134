/// <summary>
/// FNV-1a hash over each UTF-16 char, wrapping on overflow; null yields 0.
/// </summary>
internal sealed class Fnv1aHasher
{
  internal static uint Fnv1aHash(string text)
  {
    uint hash = 0;
    if (text != null)
    {
      hash = 2166136261u;
      for (int i = 0; i < text.Length; i++)
        hash = (text[i] ^ hash) * 16777619u;
    }
    return hash;
  }
}
