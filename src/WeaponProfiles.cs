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
  /// This reads assets from the state, mod and audio managers, so they must be loaded first; every
  /// field is null until this runs.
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
      Kind = (DetailLevel) 0,
      BodyTexture = GameAccessors.GetStateManager().Terrain.dft,
      ShadowTexture = GameAccessors.GetStateManager().Terrain.dfl,
      Frames = GameAccessors.GetModManager().LowForests.ForestSprites,
      EndFrame = GameAccessors.GetModManager().LowForests.LightForestSprites[2],
      StartFrame = GameAccessors.GetModManager().LowForests.LightForestSprites[0],
      MidFrame = GameAccessors.GetModManager().LowForests.LightForestSprites[1],
      GlowTexture = GameAccessors.GetStateManager().Terrain.dfv,
      FlashTexture = GameAccessors.GetStateManager().Terrain.dfw,
      SmokeTexture = GameAccessors.GetStateManager().EmptyTexture,
      TrailTexture = GameAccessors.GetStateManager().Terrain.dgb,
      SparkTexture = GameAccessors.GetStateManager().Terrain.dgd,
      DustTexture = GameAccessors.GetStateManager().Terrain.dgc,
      DebrisTexture = GameAccessors.GetStateManager().Terrain.dfu,
      Layer = 1,
      MainSprite = GameAccessors.GetModManager().LowRoads,
      AltSprite = GameAccessors.GetModManager().LowRoadShadows,
      ShellTexture = GameAccessors.GetStateManager().Terrain.dfq
    };
    // Normal is an unchanged copy of Easy. Clone is shallow, so Frames and the sprite
    // frames are shared objects.
    this.BackgroundLowNormal = this.BackgroundLowEasy.Clone();
    // Hard starts as a copy of Easy. Fields not overridden below, such as Frames, Trail, Spark and
    // Dust, keep the Easy values.
    this.BackgroundLowHard = this.BackgroundLowEasy.Clone();
    this.BackgroundLowHard.BodyTexture = GameAccessors.GetStateManager().Terrain.dgf.dgr;
    this.BackgroundLowHard.ShadowTexture = GameAccessors.GetStateManager().Terrain.dgf.dgp;
    this.BackgroundLowHard.GlowTexture = GameAccessors.GetStateManager().Terrain.dgf.dgt;
    this.BackgroundLowHard.FlashTexture = GameAccessors.GetStateManager().Terrain.dgf.dgu;
    this.BackgroundLowHard.DebrisTexture = GameAccessors.GetStateManager().Terrain.dgf.dgs;
    this.BackgroundLowHard.MainSprite = GameAccessors.GetModManager().LowHardRoads;
    this.BackgroundLowHard.ShellTexture = GameAccessors.GetStateManager().Terrain.dgf.dgq;
    this.BackgroundLowHard.FadeRate = 0.15f;
    this.BackgroundLowHard.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().Terrain.dgf.dgy;
    this.BackgroundLowHard.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().Groups.EffectSounds.EffectSound15;
    // The tint is applied at 40% alpha.
    this.BackgroundLowHard.TintColor = (Maybe<Color>) Color.FromHex(1252891U /*0x13434B*/).WithAlpha(0.4f);
    // Cloned after the Hard overrides on purpose, so Expert inherits the Hard textures,
    // fade, tint and start effect. Moving this line earlier would lose them.
    this.BackgroundLowExpert = this.BackgroundLowHard.Clone();
    this.BackgroundLowExpert.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().Terrain.dgf.dgx;
    this.BackgroundLowExpert.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().Terrain.dgf.dgw;
    // Low Expert plays at half volume, while Low Hard keeps the default of 1.
    this.BackgroundLowExpert.Volume = 0.5f;
    this.BackgroundLowExpert.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().Groups.EffectSounds.EffectSound5;
    this.BackgroundLowExpert.IsBlast = true;
    // Base High spec with Kind 1 on Layer 3. It reuses the Low spark, dust, debris and
    // shell textures.
    this.BackgroundHighEasy = new EffectSpec()
    {
      Kind = (DetailLevel) 1,
      BodyTexture = GameAccessors.GetStateManager().TerrainArt.dkz,
      ShadowTexture = GameAccessors.GetStateManager().TerrainArt.dkw,
      Frames = GameAccessors.GetModManager().HighForests.ForestSprites,
      EndFrame = GameAccessors.GetModManager().HighForests.LightForestSprites[2],
      StartFrame = GameAccessors.GetModManager().HighForests.LightForestSprites[0],
      MidFrame = GameAccessors.GetModManager().HighForests.LightForestSprites[1],
      GlowTexture = GameAccessors.GetStateManager().TerrainArt.dlb,
      FlashTexture = GameAccessors.GetStateManager().TerrainArt.dla,
      SmokeTexture = GameAccessors.GetStateManager().TerrainArt.dlf,
      TrailTexture = GameAccessors.GetStateManager().TerrainArt.dle,
      SparkTexture = GameAccessors.GetStateManager().Terrain.dgd,
      DustTexture = GameAccessors.GetStateManager().Terrain.dgc,
      DebrisTexture = GameAccessors.GetStateManager().Terrain.dfu,
      Layer = 3,
      MainSprite = GameAccessors.GetModManager().HighRoads,
      AltSprite = GameAccessors.GetModManager().HighRoadShadows,
      ShellTexture = GameAccessors.GetStateManager().Terrain.dfq
    };
    this.BackgroundHighNormal = this.BackgroundHighEasy.Clone();
    this.BackgroundHighHard = this.BackgroundHighEasy.Clone();
    this.BackgroundHighHard.BodyTexture = GameAccessors.GetStateManager().TerrainArt.dlg.dlm;
    this.BackgroundHighHard.ShadowTexture = GameAccessors.GetStateManager().TerrainArt.dlg.dll;
    this.BackgroundHighHard.GlowTexture = GameAccessors.GetStateManager().TerrainArt.dlg.dlp;
    this.BackgroundHighHard.FlashTexture = GameAccessors.GetStateManager().TerrainArt.dlg.dlo;
    this.BackgroundHighHard.SmokeTexture = GameAccessors.GetStateManager().TerrainArt.dlg.dlq;
    this.BackgroundHighHard.DebrisTexture = GameAccessors.GetStateManager().TerrainArt.dlg.dln;
    this.BackgroundHighHard.MainSprite = GameAccessors.GetModManager().HighHardRoads;
    // High Hard borrows the shell texture and start effect from Low Hard.
    this.BackgroundHighHard.ShellTexture = GameAccessors.GetStateManager().Terrain.dgf.dgq;
    this.BackgroundHighHard.FadeRate = 0.15f;
    this.BackgroundHighHard.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().Terrain.dgf.dgy;
    this.BackgroundHighHard.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().TerrainArt.dlg.dlr;
    this.BackgroundHighHard.Volume = 0.5f;
    this.BackgroundHighHard.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().Groups.EffectSounds.EffectSound15;
    this.BackgroundHighHard.TintColor = (Maybe<Color>) Color.FromHex(3420696U /*0x344F58*/).WithAlpha(0.4f);
    this.BackgroundHighHard.IsFlashing = true;
    // High Expert inherits IsFlashing, the tint, the fade and the end effect from High Hard; only
    // volume, sound and start effect change.
    this.BackgroundHighExpert = this.BackgroundHighHard.Clone();
    this.BackgroundHighExpert.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().Terrain.dgf.dgx;
    this.BackgroundHighExpert.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().TerrainArt.dlg.dlr;
    this.BackgroundHighExpert.Volume = 1f;
    this.BackgroundHighExpert.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().Groups.EffectSounds.EffectSound5;
    this.BackgroundHighExpert.IsBlast = true;
  }
}
