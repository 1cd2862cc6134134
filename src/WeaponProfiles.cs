using System.Collections.Generic;

#nullable disable
/// <summary>
/// Road shape indices by neighbour mask, and the mission background specs for Low and High detail,
/// one per difficulty.
/// </summary>
public sealed class WeaponProfiles
{
  public Dictionary<int, int> RoadShapeIndices;
  public EffectSpec BackgroundLowEasy;
  public EffectSpec BackgroundLowNormal;
  public EffectSpec BackgroundLowHard;
  public EffectSpec BackgroundLowExpert;
  public EffectSpec BackgroundHighEasy;
  public EffectSpec BackgroundHighNormal;
  public EffectSpec BackgroundHighHard;
  public EffectSpec BackgroundHighExpert;

  /// <summary>
  /// This reads assets from the sprite sheets, the sprite atlas layout and the sound bank, so they
  /// must be loaded first; every field is null until this runs.
  /// </summary>
  public void Initialize()
  {
    // Keys are single powers of two or sums of them, for example 42 = 32 + 8 + 2. A key not
    // listed, such as 3, is absent and the indexer throws for it. Several keys share a value, so
    // the map cannot be inverted.
    this.RoadShapeIndices = new Dictionary<int, int>()
    {
      {
        1,
        0
      },
      {
        2,
        1
      },
      {
        4,
        2
      },
      {
        5,
        4
      },
      {
        8,
        0
      },
      {
        9,
        0
      },
      {
        10,
        8
      },
      {
        16, 
        1
      },
      {
        17,
        5
      },
      {
        18,
        1
      },
      {
        20,
        3
      },
      {
        21,
        10
      },
      {
        32,
        2
      },
      {
        34,
        6
      },
      {
        36,
        2
      },
      {
        40,
        7
      },
      {
        42, 
        9
      }
    };
    // Base Low spec with Kind 0 on Layer 1; the other Low specs are cloned from it.
    this.BackgroundLowEasy = new EffectSpec()
    {
      Kind = 0,
      BodyTexture = GameAccessors.GetSpriteSheets().Terrain.dft,
      ShadowTexture = GameAccessors.GetSpriteSheets().Terrain.dfl,
      Frames = GameAccessors.GetSpriteAtlasLayout().LowForests.ForestSprites,
      EndFrame = GameAccessors.GetSpriteAtlasLayout().LowForests.LightForestSprites[2],
      StartFrame = GameAccessors.GetSpriteAtlasLayout().LowForests.LightForestSprites[0],
      MidFrame = GameAccessors.GetSpriteAtlasLayout().LowForests.LightForestSprites[1],
      GlowTexture = GameAccessors.GetSpriteSheets().Terrain.dfv,
      FlashTexture = GameAccessors.GetSpriteSheets().Terrain.dfw,
      SmokeTexture = GameAccessors.GetSpriteSheets().EmptyTexture,
      TrailTexture = GameAccessors.GetSpriteSheets().Terrain.dgb,
      SparkTexture = GameAccessors.GetSpriteSheets().Terrain.dgd,
      DustTexture = GameAccessors.GetSpriteSheets().Terrain.dgc,
      DebrisTexture = GameAccessors.GetSpriteSheets().Terrain.dfu,
      Layer = 1,
      MainSprite = GameAccessors.GetSpriteAtlasLayout().LowRoads,
      AltSprite = GameAccessors.GetSpriteAtlasLayout().LowRoadShadows,
      ShellTexture = GameAccessors.GetSpriteSheets().Terrain.dfq
    };
    // Normal is an unchanged copy of Easy. Clone is shallow, so Frames and the sprite
    // frames are shared objects.
    this.BackgroundLowNormal = this.BackgroundLowEasy.Clone();
    // Hard starts as a copy of Easy. Fields not overridden below, such as Frames, Trail, Spark and
    // Dust, keep the Easy values.
    this.BackgroundLowHard = this.BackgroundLowEasy.Clone();
    this.BackgroundLowHard.BodyTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgr;
    this.BackgroundLowHard.ShadowTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgp;
    this.BackgroundLowHard.GlowTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgt;
    this.BackgroundLowHard.FlashTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgu;
    this.BackgroundLowHard.DebrisTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgs;
    this.BackgroundLowHard.MainSprite = GameAccessors.GetSpriteAtlasLayout().LowHardRoads;
    this.BackgroundLowHard.ShellTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgq;
    this.BackgroundLowHard.FadeRate = 0.15f;
    this.BackgroundLowHard.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().Terrain.dgf.dgy;
    this.BackgroundLowHard.SoundClip = (Maybe<Sound>) GameAccessors.GetSoundBank().Groups.EffectSounds.EffectSound15;
    // The tint is applied at 40% alpha.
    this.BackgroundLowHard.TintColor = (Maybe<Color>) Color.FromHex(1252891U /*0x13434B*/).WithAlpha(0.4f);
    // Cloned after the Hard overrides on purpose, so Expert inherits the Hard textures,
    // fade, tint and start effect. Moving this line earlier would lose them.
    this.BackgroundLowExpert = this.BackgroundLowHard.Clone();
    this.BackgroundLowExpert.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().Terrain.dgf.dgx;
    this.BackgroundLowExpert.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().Terrain.dgf.dgw;
    // Low Expert plays at half volume, while Low Hard keeps the default of 1.
    this.BackgroundLowExpert.Volume = 0.5f;
    this.BackgroundLowExpert.SoundClip = (Maybe<Sound>) GameAccessors.GetSoundBank().Groups.EffectSounds.EffectSound5;
    this.BackgroundLowExpert.IsBlast = true;
    // Base High spec with Kind 1 on Layer 3. It reuses the Low spark, dust, debris and
    // shell textures.
    this.BackgroundHighEasy = new EffectSpec()
    {
      Kind = (DetailLevel) 1,
      BodyTexture = GameAccessors.GetSpriteSheets().TerrainArt.dkz,
      ShadowTexture = GameAccessors.GetSpriteSheets().TerrainArt.dkw,
      Frames = GameAccessors.GetSpriteAtlasLayout().HighForests.ForestSprites,
      EndFrame = GameAccessors.GetSpriteAtlasLayout().HighForests.LightForestSprites[2],
      StartFrame = GameAccessors.GetSpriteAtlasLayout().HighForests.LightForestSprites[0],
      MidFrame = GameAccessors.GetSpriteAtlasLayout().HighForests.LightForestSprites[1],
      GlowTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlb,
      FlashTexture = GameAccessors.GetSpriteSheets().TerrainArt.dla,
      SmokeTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlf,
      TrailTexture = GameAccessors.GetSpriteSheets().TerrainArt.dle,
      SparkTexture = GameAccessors.GetSpriteSheets().Terrain.dgd,
      DustTexture = GameAccessors.GetSpriteSheets().Terrain.dgc,
      DebrisTexture = GameAccessors.GetSpriteSheets().Terrain.dfu,
      Layer = 3,
      MainSprite = GameAccessors.GetSpriteAtlasLayout().HighRoads,
      AltSprite = GameAccessors.GetSpriteAtlasLayout().HighRoadShadows,
      ShellTexture = GameAccessors.GetSpriteSheets().Terrain.dfq
    };
    this.BackgroundHighNormal = this.BackgroundHighEasy.Clone();
    this.BackgroundHighHard = this.BackgroundHighEasy.Clone();
    this.BackgroundHighHard.BodyTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlm;
    this.BackgroundHighHard.ShadowTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlg.dll;
    this.BackgroundHighHard.GlowTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlp;
    this.BackgroundHighHard.FlashTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlo;
    this.BackgroundHighHard.SmokeTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlq;
    this.BackgroundHighHard.DebrisTexture = GameAccessors.GetSpriteSheets().TerrainArt.dlg.dln;
    this.BackgroundHighHard.MainSprite = GameAccessors.GetSpriteAtlasLayout().HighHardRoads;
    // High Hard borrows the shell texture and start effect from Low Hard.
    this.BackgroundHighHard.ShellTexture = GameAccessors.GetSpriteSheets().Terrain.dgf.dgq;
    this.BackgroundHighHard.FadeRate = 0.15f;
    this.BackgroundHighHard.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().Terrain.dgf.dgy;
    this.BackgroundHighHard.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlr;
    this.BackgroundHighHard.Volume = 0.5f;
    this.BackgroundHighHard.SoundClip = (Maybe<Sound>) GameAccessors.GetSoundBank().Groups.EffectSounds.EffectSound15;
    this.BackgroundHighHard.TintColor = (Maybe<Color>) Color.FromHex(3420696U /*0x344F58*/).WithAlpha(0.4f);
    this.BackgroundHighHard.IsFlashing = true;
    // High Expert inherits IsFlashing, the tint, the fade and the end effect from High Hard; only
    // volume, sound and start effect change.
    this.BackgroundHighExpert = this.BackgroundHighHard.Clone();
    this.BackgroundHighExpert.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().Terrain.dgf.dgx;
    this.BackgroundHighExpert.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlr;
    this.BackgroundHighExpert.Volume = 1f;
    this.BackgroundHighExpert.SoundClip = (Maybe<Sound>) GameAccessors.GetSoundBank().Groups.EffectSounds.EffectSound5;
    this.BackgroundHighExpert.IsBlast = true;
  }
}
