using System.Collections.Generic;

#nullable disable
/// <summary>
/// Effect specs for two weapon families, primary and secondary, each with shot, trail, impact and
/// blast variants.
/// </summary>
public sealed class WeaponProfiles
{
  public Dictionary<int, int> FrameLookup;
  public EffectSpec PrimaryShot;
  public EffectSpec PrimaryTrail;
  public EffectSpec PrimaryImpact;
  public EffectSpec PrimaryBlast;
  public EffectSpec SecondaryShot;
  public EffectSpec SecondaryTrail;
  public EffectSpec SecondaryImpact;
  public EffectSpec SecondaryBlast;

  /// <summary>
  /// This reads assets from the state, mod and audio managers, so they must be loaded first; every
  /// field is null until this runs.
  /// </summary>
  public void Initialize()
  {
    // Keys are single powers of two or sums of them, for example 42 = 32 + 8 + 2. A key not
    // listed, such as 3, is absent and the indexer throws for it. Several keys share a value, so
    // the map cannot be inverted.
    this.FrameLookup = new Dictionary<int, int>()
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
    // Base primary spec with Kind 0 on Layer 1; the other primary variants are cloned from it.
    this.PrimaryShot = new EffectSpec()
    {
      Kind = (DetailLevel) 0,
      BodyTexture = GameAccessors.GetStateManager().cam.dft,
      ShadowTexture = GameAccessors.GetStateManager().cam.dfl,
      Frames = GameAccessors.GetModManager().hps.hqj,
      EndFrame = GameAccessors.GetModManager().hps.hqk[2],
      StartFrame = GameAccessors.GetModManager().hps.hqk[0],
      MidFrame = GameAccessors.GetModManager().hps.hqk[1],
      GlowTexture = GameAccessors.GetStateManager().cam.dfv,
      FlashTexture = GameAccessors.GetStateManager().cam.dfw,
      SmokeTexture = GameAccessors.GetStateManager().cac,
      TrailTexture = GameAccessors.GetStateManager().cam.dgb,
      SparkTexture = GameAccessors.GetStateManager().cam.dgd,
      DustTexture = GameAccessors.GetStateManager().cam.dgc,
      DebrisTexture = GameAccessors.GetStateManager().cam.dfu,
      Layer = 1,
      MainSprite = GameAccessors.GetModManager().hpl,
      AltSprite = GameAccessors.GetModManager().hpn,
      ShellTexture = GameAccessors.GetStateManager().cam.dfq
    };
    // The trail is an unchanged copy of the shot. Clone is shallow, so Frames and the sprite
    // frames are shared objects.
    this.PrimaryTrail = this.PrimaryShot.Clone();
    // The impact starts as a copy of the shot. Fields not overridden below, such as Frames, Trail,
    // Spark and Dust, keep the shot values.
    this.PrimaryImpact = this.PrimaryShot.Clone();
    this.PrimaryImpact.BodyTexture = GameAccessors.GetStateManager().cam.dgf.dgr;
    this.PrimaryImpact.ShadowTexture = GameAccessors.GetStateManager().cam.dgf.dgp;
    this.PrimaryImpact.GlowTexture = GameAccessors.GetStateManager().cam.dgf.dgt;
    this.PrimaryImpact.FlashTexture = GameAccessors.GetStateManager().cam.dgf.dgu;
    this.PrimaryImpact.DebrisTexture = GameAccessors.GetStateManager().cam.dgf.dgs;
    this.PrimaryImpact.MainSprite = GameAccessors.GetModManager().hpm;
    this.PrimaryImpact.ShellTexture = GameAccessors.GetStateManager().cam.dgf.dgq;
    this.PrimaryImpact.FadeRate = 0.15f;
    this.PrimaryImpact.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().cam.dgf.dgy;
    this.PrimaryImpact.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().fva.fvj.fyv;
    // The tint is applied at 40% alpha.
    this.PrimaryImpact.TintColor = (Maybe<Color>) Color.FromHex(1252891U /*0x13434B*/).WithAlpha(0.4f);
    // Cloned after the impact overrides on purpose, so the blast inherits the impact textures,
    // fade, tint and start effect. Moving this line earlier would lose them.
    this.PrimaryBlast = this.PrimaryImpact.Clone();
    this.PrimaryBlast.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().cam.dgf.dgx;
    this.PrimaryBlast.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().cam.dgf.dgw;
    // The primary blast plays at half volume, while the primary impact keeps the default of 1.
    this.PrimaryBlast.Volume = 0.5f;
    this.PrimaryBlast.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().fva.fvj.fyl;
    this.PrimaryBlast.IsBlast = true;
    // Base secondary spec with Kind 1 on Layer 3. It reuses the primary spark, dust, debris and
    // shell textures.
    this.SecondaryShot = new EffectSpec()
    {
      Kind = (DetailLevel) 1,
      BodyTexture = GameAccessors.GetStateManager().can.dkz,
      ShadowTexture = GameAccessors.GetStateManager().can.dkw,
      Frames = GameAccessors.GetModManager().hpu.hpw,
      EndFrame = GameAccessors.GetModManager().hpu.hpx[2],
      StartFrame = GameAccessors.GetModManager().hpu.hpx[0],
      MidFrame = GameAccessors.GetModManager().hpu.hpx[1],
      GlowTexture = GameAccessors.GetStateManager().can.dlb,
      FlashTexture = GameAccessors.GetStateManager().can.dla,
      SmokeTexture = GameAccessors.GetStateManager().can.dlf,
      TrailTexture = GameAccessors.GetStateManager().can.dle,
      SparkTexture = GameAccessors.GetStateManager().cam.dgd,
      DustTexture = GameAccessors.GetStateManager().cam.dgc,
      DebrisTexture = GameAccessors.GetStateManager().cam.dfu,
      Layer = 3,
      MainSprite = GameAccessors.GetModManager().hpo,
      AltSprite = GameAccessors.GetModManager().hpq,
      ShellTexture = GameAccessors.GetStateManager().cam.dfq
    };
    this.SecondaryTrail = this.SecondaryShot.Clone();
    this.SecondaryImpact = this.SecondaryShot.Clone();
    this.SecondaryImpact.BodyTexture = GameAccessors.GetStateManager().can.dlg.dlm;
    this.SecondaryImpact.ShadowTexture = GameAccessors.GetStateManager().can.dlg.dll;
    this.SecondaryImpact.GlowTexture = GameAccessors.GetStateManager().can.dlg.dlp;
    this.SecondaryImpact.FlashTexture = GameAccessors.GetStateManager().can.dlg.dlo;
    this.SecondaryImpact.SmokeTexture = GameAccessors.GetStateManager().can.dlg.dlq;
    this.SecondaryImpact.DebrisTexture = GameAccessors.GetStateManager().can.dlg.dln;
    this.SecondaryImpact.MainSprite = GameAccessors.GetModManager().hpp;
    // The secondary impact borrows the shell texture and start effect from the primary impact set.
    this.SecondaryImpact.ShellTexture = GameAccessors.GetStateManager().cam.dgf.dgq;
    this.SecondaryImpact.FadeRate = 0.15f;
    this.SecondaryImpact.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().cam.dgf.dgy;
    this.SecondaryImpact.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().can.dlg.dlr;
    this.SecondaryImpact.Volume = 0.5f;
    this.SecondaryImpact.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().fva.fvj.fyv;
    this.SecondaryImpact.TintColor = (Maybe<Color>) Color.FromHex(3420696U /*0x344F58*/).WithAlpha(0.4f);
    this.SecondaryImpact.IsFlashing = true;
    // The blast inherits IsFlashing, the tint, the fade and the end effect from the secondary
    // impact; only volume, sound and start effect change.
    this.SecondaryBlast = this.SecondaryImpact.Clone();
    this.SecondaryBlast.StartEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().cam.dgf.dgx;
    this.SecondaryBlast.EndEffect = (Maybe<FlashExportFile>) GameAccessors.GetStateManager().can.dlg.dlr;
    this.SecondaryBlast.Volume = 1f;
    this.SecondaryBlast.SoundClip = (Maybe<Sound>) GameAccessors.GetAudioManager().fva.fvj.fyl;
    this.SecondaryBlast.IsBlast = true;
  }
}
