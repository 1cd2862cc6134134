using System;

/// <summary>
/// The SDL_image IMG_Init flags: which optional decoders to load. The values are those of
/// IMG_INIT_JPG, IMG_INIT_PNG, IMG_INIT_TIF and IMG_INIT_WEBP.
/// </summary>
[Flags]
public enum ImageFormats
{
    Jpg = 0x1,
    Png = 0x2,
    Tif = 0x4,
    Webp = 0x8
}
