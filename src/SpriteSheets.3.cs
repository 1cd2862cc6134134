public sealed partial class SpriteSheets {
    /// <summary>
    /// The five top-level groups have no initializer, unlike the nested groups further down, so
    /// they start null and stay null until something assigns them. RefreshAll dereferences all five
    /// on every call.
    /// </summary>
    public SpriteSheets.GateTextures Layout;
    public SpriteSheets.BuildingTextures Buildings;
    public SpriteSheets.AnimationState Animation;
    public SpriteSheets.ParticleState Particles;
    public SpriteSheets.EffectGraphics Effects;
    public void RefreshAll(){Layout.Model1.LoadModel();Layout.Model2.LoadModel();Buildings.Construction.LoadFrames();Buildings.Idle.LoadFrames();Buildings.Damaged.LoadFrames();Buildings.Destroyed.LoadFrames();Buildings.Rubble.LoadFrames();Animation.SetB.Part1.Clip1.LoadFrames();Animation.SetB.Part1.Clip2.LoadFrames();Animation.SetB.Part3.Clip.LoadFrames();Animation.SetB.Part4.Model.LoadModel();Animation.SetB.Part4.Clip.LoadFrames();Animation.SetB.Part5.Clip.LoadFrames();Animation.SetB.Part5.Model.LoadModel();Animation.SetB.Part6.Clip.LoadFrames();Animation.SetB.Part8.Clip.LoadFrames();Animation.SetB.Part9.Clip.LoadFrames();Animation.SetB.Part10.Clip.LoadFrames();Animation.SetB.Part11.Clip1.LoadFrames();Animation.SetB.Part11.Clip2.LoadFrames();Animation.SetB.Part12.Model.LoadModel();Animation.SetB.Part12.Clip.LoadFrames();Animation.SetB.Part13.Clip1.LoadFrames();Animation.SetB.Part13.Clip2.LoadFrames();Animation.SetB.Part14.Clip.LoadFrames();Animation.SetB.Part15.Clip.LoadFrames();Animation.SetB.Part16.Clip1.LoadFrames();Animation.SetB.Part16.Clip2.LoadFrames();Animation.SetB.Part17.Clip.LoadFrames();Animation.SetB.Part18.Clip.LoadFrames();Animation.SetB.Part19.Clip.LoadFrames();Animation.SetB.Part20.Clip.LoadFrames();Animation.SetB.Part21.Model.LoadModel();Animation.SetB.Part22.Clip.LoadFrames();Animation.SetB.Part23.Clip.LoadFrames();Animation.SetB.Part24.Clip.LoadFrames();Animation.SetB.Part25.Clip.LoadFrames();Animation.SetB.Part26.Clip.LoadFrames();Animation.SetB.Part28.Clip1.LoadFrames();Animation.SetB.Part28.Clip2.LoadFrames();Animation.SetB.Part29.Model.LoadModel();Animation.SetB.Part30.Model1.LoadModel();Animation.SetB.Part30.Model2.LoadModel();Animation.SetB.Part32.Clip.LoadFrames();Animation.SetB.Part33.Clip.LoadFrames();Animation.SetB.Part34.Model.LoadModel();Animation.SetB.Part34.Clip.LoadFrames();Animation.SetB.Part35.Model.LoadModel();Animation.SetB.Part35.Clip.LoadFrames();Animation.SetB.Part36.Clip.LoadFrames();Animation.SetB.Part37.Model.LoadModel();Animation.SetB.Part38.Model.LoadModel();Animation.SetB.Part38.Clip.LoadFrames();Animation.SetB.Part39.Clip1.LoadFrames();Animation.SetB.Part39.Clip2.LoadFrames();Animation.SetB.Part43.Clip.LoadFrames();Animation.SetB.Part44.Clip.LoadFrames();Animation.SetB.Part45.Clip.LoadFrames();Animation.SetB.Part46.Clip.LoadFrames();Animation.SetB.Part47.Clip.LoadFrames();Particles.SetC.Model1.LoadModel();Particles.SetC.Model2.LoadModel();Particles.SetC.Model3.LoadModel();Effects.FrameSet.Model.LoadModel();}
    /// <summary>
    /// Holds 29 single frames, four frame arrays and an Extras group. RefreshAll never reaches this
    /// class, so nothing in this file reloads it. Extras is created with the object. The Frame
    /// fields and the four arrays start null and stay null until assigned.
    /// </summary>
    public sealed class CameraState {
        public Texture Frame01;
        public Texture Frame02;
        public Texture Frame03;
        public Texture Frame04;
        public Texture Frame05;
        public Texture Frame06;
        public Texture Frame07;
        public Texture Frame08;
        public Texture Frame09;
        public Texture Frame10;
        public Texture Frame11;
        public Texture Frame12;
        public Texture Frame13;
        public Texture Frame14;
        public Texture Frame15;
        public Texture Frame16;
        public Texture Frame17;
        public Texture Frame18;
        public Texture Frame19;
        public Texture Frame20;
        public Texture Frame21;
        public Texture Frame22;
        public Texture Frame23;
        public Texture Frame24;
        public Texture Frame25;
        public Texture Frame26;
        public Texture Frame27;
        public Texture Frame28;
        public Texture Frame29;
        /// <summary>
        /// No array length is set here, and none is tied to the 29 named frames, so a reader must
        /// check each array for null and for length before indexing. Walk, attack, death and cast
        /// arrays are independent and may differ in length.
        /// </summary>
        public Texture[] WalkFrames;
        public Texture[] AttackFrames;
        public Texture[] DeathFrames;
        public Texture[] CastFrames;
        public SpriteSheets.CameraState.UnitTextureExtras Extras = new SpriteSheets.CameraState.UnitTextureExtras();
        public sealed class UnitTextureExtras {
            public Texture Preview;
            public Texture Thumbnail;
            public Texture Shadow;
        }
    }
    /// <summary>
    /// Only the five AnimatedSprite states are reloaded by RefreshAll, in the order Construction,
    /// Idle, Damaged, Destroyed, Rubble. Banner is a plain Texture and is never reloaded by that
    /// call, so it keeps whatever was last assigned to it.
    /// </summary>
    public sealed class BuildingTextures {
        public Texture Banner;
        public AnimatedSprite Construction;
        public AnimatedSprite Idle;
        public AnimatedSprite Damaged;
        public AnimatedSprite Destroyed;
        public AnimatedSprite Rubble;
    }
    public sealed partial class HeroTextures {
        /// <summary>
        /// Four single textures come first, followed by fourteen sub-groups created at construction
        /// time. RefreshAll reaches none of them, so these references change only by direct
        /// assignment.
        /// </summary>
        public Texture Portrait;
        public Texture Icon;
        public Texture Badge;
        public Texture Glow;
        /// <summary>
        /// Every sub-group is created together with its HeroTextures, so a new instance never has a
        /// null sub-group unless a field is later reassigned to null. Only the Texture fields and
        /// Texture arrays inside the sub-groups start null.
        /// </summary>
        public SpriteSheets.HeroTextures.AttributeTextures Attributes = new SpriteSheets.HeroTextures.AttributeTextures();
        public SpriteSheets.HeroTextures.AbilityTextures Abilities = new SpriteSheets.HeroTextures.AbilityTextures();
        public SpriteSheets.HeroTextures.PassiveTextures Passives = new SpriteSheets.HeroTextures.PassiveTextures();
        public SpriteSheets.HeroTextures.UltimateTextures Ultimates = new SpriteSheets.HeroTextures.UltimateTextures();
        public SpriteSheets.HeroTextures.EmoteTextures Emotes = new SpriteSheets.HeroTextures.EmoteTextures();
        public SpriteSheets.HeroTextures.MountTextures Mounts = new SpriteSheets.HeroTextures.MountTextures();
        public SpriteSheets.HeroTextures.TrinketTextures Trinkets = new SpriteSheets.HeroTextures.TrinketTextures();
        public SpriteSheets.HeroTextures.MenuTextures Menus = new SpriteSheets.HeroTextures.MenuTextures();
        /// <summary>
        /// The field name and the type differ here. Cursors is typed TooltipTextures, so it exposes
        /// the Lines, Borders and Corners arrays. Tooltips is typed CursorTextures, so it exposes
        /// Frame01 to Frame17. Code that reads either field must follow the declared type, not the
        /// field name.
        /// </summary>
        public SpriteSheets.HeroTextures.TooltipTextures Cursors = new SpriteSheets.HeroTextures.TooltipTextures();
        public SpriteSheets.HeroTextures.CursorTextures Tooltips = new SpriteSheets.HeroTextures.CursorTextures();
        /// <summary>
        /// Banners is typed ProjectileTextures: two frames plus ten two-frame sub-groups.
        /// Projectiles is typed OverlayTextures and holds three frames. Overlays is typed
        /// SkinTextures, the largest group in this file. Reach members through these types as
        /// declared.
        /// </summary>
        public SpriteSheets.HeroTextures.ProjectileTextures Banners = new SpriteSheets.HeroTextures.ProjectileTextures();
        public SpriteSheets.HeroTextures.AuraTextures Auras = new SpriteSheets.HeroTextures.AuraTextures();
        public SpriteSheets.HeroTextures.OverlayTextures Projectiles = new SpriteSheets.HeroTextures.OverlayTextures();
        public SpriteSheets.HeroTextures.SkinTextures Overlays = new SpriteSheets.HeroTextures.SkinTextures();
        public sealed class MenuTextures {
            public Texture Button01;
            public Texture Button02;
            public Texture Button03;
            public Texture Button04;
            public Texture Button05;
            public Texture Button06;
            public Texture Button07;
            public Texture Button08;
        }
        /// <summary>
        /// Six own frames plus three nested groups: Icons with 5 frames, States with 8 and Levels
        /// with 8. All three are created with the object. Because the counts differ, an index that
        /// is valid for Levels is not always valid for Icons.
        /// </summary>
        public sealed class PassiveTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public SpriteSheets.HeroTextures.PassiveTextures.PassiveIconTextures Icons = new SpriteSheets.HeroTextures.PassiveTextures.PassiveIconTextures();
            public SpriteSheets.HeroTextures.PassiveTextures.PassiveStateTextures States = new SpriteSheets.HeroTextures.PassiveTextures.PassiveStateTextures();
            public SpriteSheets.HeroTextures.PassiveTextures.PassiveLevelTextures Levels = new SpriteSheets.HeroTextures.PassiveTextures.PassiveLevelTextures();
            public sealed class PassiveLevelTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
            }
            public sealed class PassiveIconTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
            }
            public sealed class PassiveStateTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
            }
        }
        public sealed class UltimateTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
        }
        public sealed class AbilityTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
        }
        /// <summary>
        /// Sounds holds 21 frames and Frames holds 24, both as named fields. Both sub-groups are
        /// created with the object. Code that pairs them by index has no Sounds entry for frames 22
        /// to 24.
        /// </summary>
        public sealed class EmoteTextures {
            public SpriteSheets.HeroTextures.EmoteTextures.EmoteSoundTextures Sounds = new SpriteSheets.HeroTextures.EmoteTextures.EmoteSoundTextures();
            public SpriteSheets.HeroTextures.EmoteTextures.EmoteFrameTextures Frames = new SpriteSheets.HeroTextures.EmoteTextures.EmoteFrameTextures();
            public sealed class EmoteFrameTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
                public Texture Frame09;
                public Texture Frame10;
                public Texture Frame11;
                public Texture Frame12;
                public Texture Frame13;
                public Texture Frame14;
                public Texture Frame15;
                public Texture Frame16;
                public Texture Frame17;
                public Texture Frame18;
                public Texture Frame19;
                public Texture Frame20;
                public Texture Frame21;
                public Texture Frame22;
                public Texture Frame23;
                public Texture Frame24;
            }
            public sealed class EmoteSoundTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
                public Texture Frame09;
                public Texture Frame10;
                public Texture Frame11;
                public Texture Frame12;
                public Texture Frame13;
                public Texture Frame14;
                public Texture Frame15;
                public Texture Frame16;
                public Texture Frame17;
                public Texture Frame18;
                public Texture Frame19;
                public Texture Frame20;
                public Texture Frame21;
            }
        }
        /// <summary>
        /// 38 named frames plus a Sprites array with no set length, and three sub-groups created
        /// with the object: Saddle with 10 frames, Harness with 4 and Trap with 2.
        /// </summary>
        public sealed class MountTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
            public Texture Frame11;
            public Texture Frame12;
            public Texture Frame13;
            public Texture Frame14;
            public Texture Frame15;
            public Texture Frame16;
            public Texture Frame17;
            public Texture Frame18;
            public Texture Frame19;
            public Texture Frame20;
            public Texture Frame21;
            public Texture Frame22;
            public Texture Frame23;
            public Texture Frame24;
            public Texture Frame25;
            public Texture Frame26;
            public Texture Frame27;
            public Texture Frame28;
            public Texture Frame29;
            public Texture Frame30;
            public Texture Frame31;
            public Texture Frame32;
            public Texture Frame33;
            public Texture Frame34;
            public Texture Frame35;
            public Texture Frame36;
            public Texture Frame37;
            public Texture Frame38;
            /// <summary>
            /// No length is set, and nothing here ties the array to Frame01 to Frame38. Both may be
            /// filled independently.
            /// </summary>
            public Texture[] Sprites;
            public SpriteSheets.HeroTextures.MountTextures.MountSaddleTextures Saddle = new SpriteSheets.HeroTextures.MountTextures.MountSaddleTextures();
            public SpriteSheets.HeroTextures.MountTextures.MountHarnessTextures Harness = new SpriteSheets.HeroTextures.MountTextures.MountHarnessTextures();
            public SpriteSheets.HeroTextures.MountTextures.MountTrapTextures Trap = new SpriteSheets.HeroTextures.MountTextures.MountTrapTextures();
            public sealed class MountTrapTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class MountSaddleTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
                public Texture Frame09;
                public Texture Frame10;
            }
            public sealed class MountHarnessTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
            }
        }
        /// <summary>
        /// 25 named frames, a Sprites array of unset length, and a Glow group of 4 frames created
        /// with the object.
        /// </summary>
        public sealed class TrinketTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
            public Texture Frame11;
            public Texture Frame12;
            public Texture Frame13;
            public Texture Frame14;
            public Texture Frame15;
            public Texture Frame16;
            public Texture Frame17;
            public Texture Frame18;
            public Texture Frame19;
            public Texture Frame20;
            public Texture Frame21;
            public Texture Frame22;
            public Texture Frame23;
            public Texture Frame24;
            public Texture Frame25;
            public Texture[] Sprites;
            public SpriteSheets.HeroTextures.TrinketTextures.TrinketGlowTextures Glow = new SpriteSheets.HeroTextures.TrinketTextures.TrinketGlowTextures();
            public sealed class TrinketGlowTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
            }
        }
        /// <summary>
        /// Reached through the field HeroTextures.Tooltips. Holds 17 single frames, all null until
        /// assigned.
        /// </summary>
        public sealed class CursorTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
            public Texture Frame11;
            public Texture Frame12;
            public Texture Frame13;
            public Texture Frame14;
            public Texture Frame15;
            public Texture Frame16;
            public Texture Frame17;
        }
        /// <summary>
        /// Reached through the field HeroTextures.Cursors. Holds three arrays of unset length that
        /// start null.
        /// </summary>
        public sealed class TooltipTextures {
            public Texture[] Lines;
            public Texture[] Borders;
            public Texture[] Corners;
        }
        public sealed class AttributeTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
        }
        /// <summary>
        /// 20 named frames plus Pulses and Halos arrays. The arrays start null, and their lengths
        /// are not tied to the named frames.
        /// </summary>
        public sealed class AuraTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
            public Texture Frame11;
            public Texture Frame12;
            public Texture Frame13;
            public Texture Frame14;
            public Texture Frame15;
            public Texture Frame16;
            public Texture Frame17;
            public Texture Frame18;
            public Texture Frame19;
            public Texture Frame20;
            public Texture[] Pulses;
            public Texture[] Halos;
        }
        /// <summary>
        /// Reached through the field HeroTextures.Banners. Two own frames plus ten sub-groups, each
        /// created with the object and each holding exactly Frame01 and Frame02, so code can treat
        /// all ten alike.
        /// </summary>
        public sealed class ProjectileTextures {
            public Texture Frame01;
            public Texture Frame02;
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSpawnTextures Spawn = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSpawnTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileDebrisTextures Debris = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileDebrisTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSparkTextures Spark = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSparkTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileShadowTextures Shadow = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileShadowTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSmokeTextures Smoke = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSmokeTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileFlashTextures Flash = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileFlashTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileHitTextures Hit = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileHitTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileTrailTextures Trail = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileTrailTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileBounceTextures Bounce = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileBounceTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileImpactTextures Impact = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileImpactTextures();
            public sealed class ProjectileTrailTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileImpactTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileSpawnTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileHitTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileBounceTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileFlashTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileSmokeTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileSparkTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileDebrisTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
            public sealed class ProjectileShadowTextures {
                public Texture Frame01;
                public Texture Frame02;
            }
        }
        /// <summary>
        /// Reached through the field HeroTextures.Projectiles. Holds three frames.
        /// </summary>
        public sealed class OverlayTextures {
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
        }
        public sealed partial class SkinTextures {
            /// <summary>
            /// 37 single frames, two arrays (Heads, Bodies) and three sub-groups: Head with 50
            /// frames plus a 25-frame Detail group, Body with 29 frames, and Animations. The arrays
            /// and the sub-groups are separate fields. Filling Heads does not fill Head, and
            /// filling Bodies does not fill Body, so code must read whichever one was assigned.
            /// </summary>
            public Texture Frame01;
            public Texture Frame02;
            public Texture Frame03;
            public Texture Frame04;
            public Texture Frame05;
            public Texture Frame06;
            public Texture Frame07;
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
            public Texture Frame11;
            public Texture Frame12;
            public Texture Frame13;
            public Texture Frame14;
            public Texture Frame15;
            public Texture Frame16;
            public Texture Frame17;
            public Texture Frame18;
            public Texture Frame19;
            public Texture Frame20;
            public Texture Frame21;
            public Texture Frame22;
            public Texture Frame23;
            public Texture Frame24;
            public Texture Frame25;
            public Texture Frame26;
            public Texture Frame27;
            public Texture Frame28;
            public Texture Frame29;
            public Texture Frame30;
            public Texture Frame31;
            public Texture Frame32;
            public Texture Frame33;
            public Texture Frame34;
            public Texture Frame35;
            public Texture Frame36;
            public Texture Frame37;
            public Texture[] Heads;
            public Texture[] Bodies;
            public SpriteSheets.HeroTextures.SkinTextures.SkinHeadTextures Head = new SpriteSheets.HeroTextures.SkinTextures.SkinHeadTextures();
            public SpriteSheets.HeroTextures.SkinTextures.SkinBodyTextures Body = new SpriteSheets.HeroTextures.SkinTextures.SkinBodyTextures();
            public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks Animations = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks();
            /// <summary>
            /// Frames 01 to 50 are single fields, and Detail holds another 25. Detail is created
            /// with this object, so Head.Detail is never null after construction.
            /// </summary>
            public sealed class SkinHeadTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
                public Texture Frame09;
                public Texture Frame10;
                public Texture Frame11;
                public Texture Frame12;
                public Texture Frame13;
                public Texture Frame14;
                public Texture Frame15;
                public Texture Frame16;
                public Texture Frame17;
                public Texture Frame18;
                public Texture Frame19;
                public Texture Frame20;
                public Texture Frame21;
                public Texture Frame22;
                public Texture Frame23;
                public Texture Frame24;
                public Texture Frame25;
                public Texture Frame26;
                public Texture Frame27;
                public Texture Frame28;
                public Texture Frame29;
                public Texture Frame30;
                public Texture Frame31;
                public Texture Frame32;
                public Texture Frame33;
                public Texture Frame34;
                public Texture Frame35;
                public Texture Frame36;
                public Texture Frame37;
                public Texture Frame38;
                public Texture Frame39;
                public Texture Frame40;
                public Texture Frame41;
                public Texture Frame42;
                public Texture Frame43;
                public Texture Frame44;
                public Texture Frame45;
                public Texture Frame46;
                public Texture Frame47;
                public Texture Frame48;
                public Texture Frame49;
                public Texture Frame50;
                public SpriteSheets.HeroTextures.SkinTextures.SkinHeadTextures.SkinHeadDetailTextures Detail = new SpriteSheets.HeroTextures.SkinTextures.SkinHeadTextures.SkinHeadDetailTextures();
                public sealed class SkinHeadDetailTextures {
                    public Texture Frame01;
                    public Texture Frame02;
                    public Texture Frame03;
                    public Texture Frame04;
                    public Texture Frame05;
                    public Texture Frame06;
                    public Texture Frame07;
                    public Texture Frame08;
                    public Texture Frame09;
                    public Texture Frame10;
                    public Texture Frame11;
                    public Texture Frame12;
                    public Texture Frame13;
                    public Texture Frame14;
                    public Texture Frame15;
                    public Texture Frame16;
                    public Texture Frame17;
                    public Texture Frame18;
                    public Texture Frame19;
                    public Texture Frame20;
                    public Texture Frame21;
                    public Texture Frame22;
                    public Texture Frame23;
                    public Texture Frame24;
                    public Texture Frame25;
                }
            }
            /// <summary>
            /// 29 named frames, kept apart from the Bodies array on SkinTextures.
            /// </summary>
            public sealed class SkinBodyTextures {
                public Texture Frame01;
                public Texture Frame02;
                public Texture Frame03;
                public Texture Frame04;
                public Texture Frame05;
                public Texture Frame06;
                public Texture Frame07;
                public Texture Frame08;
                public Texture Frame09;
                public Texture Frame10;
                public Texture Frame11;
                public Texture Frame12;
                public Texture Frame13;
                public Texture Frame14;
                public Texture Frame15;
                public Texture Frame16;
                public Texture Frame17;
                public Texture Frame18;
                public Texture Frame19;
                public Texture Frame20;
                public Texture Frame21;
                public Texture Frame22;
                public Texture Frame23;
                public Texture Frame24;
                public Texture Frame25;
                public Texture Frame26;
                public Texture Frame27;
                public Texture Frame28;
                public Texture Frame29;
            }
            public sealed partial class AnimationBanks {
                /// <summary>
                /// Each bank's layout is fixed by its type, not by its field name. Walk is RigE
                /// with eight clips. Run is SkinAnimationTextures with arrays only. Cast is RigB
                /// with ten clips. Channel is RigD with six clips. Hurt is RigC with three clips
                /// and a glow texture. Idle is ArmorTextures with per-state texture arrays. Summon
                /// is RigA with seventeen clips. Attack, Die, Stand, Spin, Morph and Shields use
                /// the types named on their lines. A member that exists on one bank may not exist
                /// on another, so Walk.Death compiles but Hurt.Death does not.
                /// </summary>
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationTextures Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationTextures();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigG Attack = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigG();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.BowAnimations Die = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.BowAnimations();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigI Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigI();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD Channel = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ScoutAnimations Spin = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ScoutAnimations();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.MountAnimations Morph = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.MountAnimations();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA Summon = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ShieldAnimations Shields = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ShieldAnimations();
                /// <summary>
                /// Seventeen clip wrappers, each allocated with the rig, so Summon.Death and its
                /// siblings are never null. Each wrapper holds a single UnitAnimationSet named
                /// Animation that starts null, so a clip can exist while having nothing to play.
                /// The nested classes are declared in a different order from the fields. C# field
                /// access does not depend on declaration order.
                /// </summary>
                public sealed class SkinAnimationRigA {
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.IdleClip Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.IdleClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.WalkClip Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.WalkClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.RunClip Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.RunClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Attack1Clip Attack1 = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Attack1Clip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Attack2Clip Attack2 = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Attack2Clip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Attack3Clip Attack3 = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Attack3Clip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Spell1Clip Spell1 = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Spell1Clip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Spell2Clip Spell2 = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Spell2Clip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Spell3Clip Spell3 = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.Spell3Clip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.DeathClip Death = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.DeathClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.HurtClip Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.HurtClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.StandClip Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.StandClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.MorphClip Morph = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.MorphClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.ChannelClip Channel = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.ChannelClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.CastClip Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.CastClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.VictoryClip Victory = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.VictoryClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.BirthClip Birth = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA.BirthClip();
                    public sealed class ChannelClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class Attack1Clip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class BirthClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class DeathClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class WalkClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class Attack3Clip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class IdleClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class StandClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class Spell2Clip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class Spell3Clip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class HurtClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class MorphClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class VictoryClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class RunClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class CastClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class Attack2Clip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class Spell1Clip {
                        public UnitAnimationSet Animation;
                    }
                }
                /// <summary>
                /// Two arrays, Frames and Icons, with no set length, plus ten clip wrappers. The
                /// wrappers are created with the rig. Each Animation inside them starts null.
                /// </summary>
                public sealed class SkinAnimationRigB {
                    public Texture[] Frames;
                    public Texture[] Icons;
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.WalkClip Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.WalkClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.RunClip Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.RunClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.AttackClip Attack = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.AttackClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.SpellClip Spell = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.SpellClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.DeathClip Death = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.DeathClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.HurtClip Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.HurtClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.IdleClip Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.IdleClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.CastClip Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.CastClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.StandClip Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.StandClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.VictoryClip Victory = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB.VictoryClip();
                    public sealed class WalkClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class RunClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class IdleClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class VictoryClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class AttackClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class StandClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class SpellClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class DeathClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class HurtClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class CastClip {
                        public UnitAnimationSet Animation;
                    }
                }
                /// <summary>
                /// Used by the Run bank. Unlike the rigs it has no clips, only three arrays whose
                /// lengths are not fixed here and need not match each other.
                /// </summary>
                public sealed class SkinAnimationTextures {
                    public Texture[] Frames;
                    public Texture[] Icons;
                    public Texture[] Previews;
                }
                /// <summary>
                /// Used by the Hurt bank. It has only Idle, Walk and Run clips, so it has no Death
                /// or Attack entry. Glow is a wrapper around a single Texture, not an array.
                /// </summary>
                public sealed class SkinAnimationRigC {
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.IdleClip Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.IdleClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.GlowTextures Glow = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.GlowTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.WalkClip Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.WalkClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.RunClip Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.RunClip();
                    public sealed class WalkClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class RunClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class IdleClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class GlowTextures {
                        public Texture Frame;
                    }
                }
                /// <summary>
                /// Used by the Channel bank. Six clips are created with the rig. Its death clip is
                /// named Die, not Death, unlike RigA, RigB and RigE.
                /// </summary>
                public sealed class SkinAnimationRigD {
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.StandClip Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.StandClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.CastClip Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.CastClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.ChannelClip Channel = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.ChannelClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.SpellClip Spell = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.SpellClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.DieClip Die = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.DieClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.HurtClip Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD.HurtClip();
                    public sealed class SpellClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class StandClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class HurtClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class DieClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class CastClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class ChannelClip {
                        public UnitAnimationSet Animation;
                    }
                }
                /// <summary>
                /// Used by the Walk bank. Eight clip wrappers are created with the rig, and each
                /// Animation starts null.
                /// </summary>
                public sealed class SkinAnimationRigE {
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.IdleClip Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.IdleClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.WalkClip Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.WalkClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.AttackClip Attack = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.AttackClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.RunClip Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.RunClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.DeathClip Death = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.DeathClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.SpellClip Spell = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.SpellClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.HurtClip Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.HurtClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.CastClip Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE.CastClip();
                    public sealed class CastClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class IdleClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class RunClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class WalkClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class SpellClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class AttackClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class DeathClip {
                        public UnitAnimationSet Animation;
                    }
                    public sealed class HurtClip {
                        public UnitAnimationSet Animation;
                    }
                }
                public sealed partial class ArmorTextures {
                    /// <summary>
                    /// Eleven per-state entries. Hurt is an ArmorFrameSet and Stand is a
                    /// ShieldFrameSet, so those two do not share the array layout of the other
                    /// nine. Walk, Run and Death carry three arrays with no Shadows. Idle, Attack,
                    /// Spell, Channel and Victory carry four, adding Shadows. Cast carries seven,
                    /// adding Glow, Trails and Masks. Code that loops over states and reads Shadows
                    /// or Glow must limit itself to the types that declare them.
                    /// </summary>
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.IdleTextures Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.IdleTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.WalkTextures Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.WalkTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.RunTextures Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.RunTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.AttackTextures Attack = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.AttackTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.SpellTextures Spell = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.SpellTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.DeathTextures Death = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.DeathTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ArmorFrameSet Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ArmorFrameSet();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.CastTextures Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.CastTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ShieldFrameSet Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ShieldFrameSet();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ChannelTextures Channel = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ChannelTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.VictoryTextures Victory = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.VictoryTextures();
                    public sealed class SpellTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                    }
                    public sealed class AttackTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                    }
                    public sealed class WalkTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                    }
                    public sealed class RunTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                    }
                    public sealed class VictoryTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                    }
                    public sealed class DeathTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                    }
                    public sealed class ChannelTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                    }
                    public sealed class CastTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                        public Texture[] Glow;
                        public Texture[] Trails;
                        public Texture[] Masks;
                    }
                    public sealed class IdleTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                    }
                }
            }
        }
    }
}
