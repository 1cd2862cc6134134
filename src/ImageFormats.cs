/// <summary>
/// The SDL_image IMG_Init flags: which optional decoders to load.
/// </summary>
[System.Flags]
public enum ImageFormats
{
}
