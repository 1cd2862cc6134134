/*
 * Holds one set of textures, sprites, effects, sound, volume and tint settings. Read-only alias
 * properties give extra names to the same fields. Clone makes a field-by-field copy that later
 * code can change without touching the source.
 */
#nullable disable
public sealed class EffectSpec : Cloneable<EffectSpec>
{
  /// <summary>
  /// Detail and AmbientEffect only read Kind. Aliases can't be assigned, so every write goes
  /// through the field.
  /// </summary>
  public DetailLevel Kind; public DetailLevel Detail => Kind; public DetailLevel AmbientEffect => Kind;
  public Texture BodyTexture; public Texture Backdrop => BodyTexture;
  /// <summary>
  /// HexMask and MarkTexture both return ShadowTexture, so changing that one field changes both.
  /// </summary>
  public Texture ShadowTexture; public Texture HexMask => ShadowTexture; public Texture MarkTexture => ShadowTexture;
  public SpriteInfo[] Frames; public SpriteInfo[] ForestSprites => Frames;
  public SpriteInfo EndFrame; public SpriteInfo LightForestPlain => EndFrame;
  public SpriteInfo StartFrame; public SpriteInfo LightForestHorizontal => StartFrame;
  public SpriteInfo MidFrame; public SpriteInfo LightForestVertical => MidFrame;
  public Texture GlowTexture; public Texture LightTexture => GlowTexture;
  public Texture FlashTexture; public Texture WaterNoise => FlashTexture;
  public Texture SmokeTexture; public Texture WaterEdge => SmokeTexture;
  public Texture TrailTexture; public Texture WaterSurface => TrailTexture;
  public Texture SparkTexture; public Texture WaterMask => SparkTexture;
  public Texture DustTexture; public Texture WaterGradient => DustTexture;
  public Texture DebrisTexture; public Texture WaterDetail => DebrisTexture;
  public int Layer; public int RoadVariantCount => Layer;
  public SpriteFrame MainSprite; public SpriteFrame Roads => MainSprite;
  public SpriteFrame AltSprite; public SpriteFrame RoadShadows => AltSprite;
  public Texture ShellTexture; public Texture RoadNoise => ShellTexture;
  /// <summary>
  /// GlowStrength is the same number as FadeRate, which stays 0 unless it is set.
  /// </summary>
  public float FadeRate; public float GlowStrength => FadeRate;
  /// <summary>
  /// The Maybe fields start as None, so a spec with no effect, sound, tint or hint set reports None
  /// rather than null.
  /// </summary>
  public Maybe<FlashExportFile> StartEffect = (Maybe<FlashExportFile>) MaybeHelper.None; public Maybe<FlashExportFile> Highlight => StartEffect;
  public Maybe<FlashExportFile> EndEffect = (Maybe<FlashExportFile>) MaybeHelper.None; public Maybe<FlashExportFile> Overlay => EndEffect; public Maybe<FlashExportFile> WeatherOverride => EndEffect;
  /// <summary>
  /// Volume defaults to 1, and HighlightAlpha reads that same value.
  /// </summary>
  public float Volume = 1f; public float HighlightAlpha => Volume;
  public Maybe<Sound> SoundClip = (Maybe<Sound>) MaybeHelper.None;
  public bool IsBlast;
  public Maybe<Color> TintColor = (Maybe<Color>) MaybeHelper.None;
  public bool IsFlashing; public bool BeatFlash => IsFlashing;
  public ShoreStyle ShoreStyle;
  public Maybe<string> StartHint = (Maybe<string>) MaybeHelper.None;

  public EffectSpec()
  {
  }

  public EffectSpec Clone()
  {
    // Copies all 28 fields. The copy is shallow: the Frames array and any reference-typed value
    // are shared with the source, so only a reassigned field keeps a clone apart from its source.
    // A new field must be added here, or clones lose it.
    return new EffectSpec()
    {
      Kind = this.Kind,
      BodyTexture = this.BodyTexture,
      ShadowTexture = this.ShadowTexture,
      Frames = this.Frames,
      EndFrame = this.EndFrame,
      StartFrame = this.StartFrame,
      MidFrame = this.MidFrame,
      GlowTexture = this.GlowTexture,
      FlashTexture = this.FlashTexture,
      SmokeTexture = this.SmokeTexture,
      TrailTexture = this.TrailTexture,
      SparkTexture = this.SparkTexture,
      DustTexture = this.DustTexture,
      DebrisTexture = this.DebrisTexture,
      Layer = this.Layer,
      MainSprite = this.MainSprite,
      AltSprite = this.AltSprite,
      ShellTexture = this.ShellTexture,
      FadeRate = this.FadeRate,
      StartEffect = this.StartEffect,
      EndEffect = this.EndEffect,
      Volume = this.Volume,
      SoundClip = this.SoundClip,
      IsBlast = this.IsBlast,
      TintColor = this.TintColor,
      IsFlashing = this.IsFlashing,
      ShoreStyle = this.ShoreStyle,
      StartHint = this.StartHint
    };
  }
}
