/// <summary>
/// The volume category of a sound, taken from its file path by SoundLoader. The mixer uses
/// 0, 1 and 2 to pick SoundQueue.MusicVolume, EffectsVolume or VoiceVolume as the category
/// volume; no other value is valid.
/// </summary>
public enum SoundOptions
{
}
