public sealed partial class SpriteSheets {
    /// <summary>
    /// Makes 64 calls in one fixed sequence, 17 to LoadModel and 47 to LoadFrames: two on Exports,
    /// five on Intro, 53 under Story.dmd, three under Terrain.dgf and one under TerrainArt.dlg. It
    /// takes no input, returns nothing, checks no result and catches nothing. An exception from any
    /// call, or a null reference met along one of these chains, ends the sequence and skips every
    /// later target. Some parents get both kinds of call; for example, Story.dmd.dnh gets LoadModel
    /// on dqg and then LoadFrames on dqh.
    /// </summary>
    public void RefreshAll(){Exports.BombBox.LoadModel();Exports.VictoryClip.LoadModel();Intro.Aircraft.LoadFrames();Intro.Background.LoadFrames();Intro.Foreground.LoadFrames();Intro.Glow.LoadFrames();Intro.Smoke.LoadFrames();Story.dmd.dne.dqw.LoadFrames();Story.dmd.dne.dqx.LoadFrames();Story.dmd.dng.dqv.LoadFrames();Story.dmd.dnh.dqg.LoadModel();Story.dmd.dnh.dqh.LoadFrames();Story.dmd.dni.dqd.LoadFrames();Story.dmd.dni.dqe.LoadModel();Story.dmd.dnj.drf.LoadFrames();Story.dmd.dnl.dpn.LoadFrames();Story.dmd.dnm.dre.LoadFrames();Story.dmd.dnn.drg.LoadFrames();Story.dmd.dno.drc.LoadFrames();Story.dmd.dno.drd.LoadFrames();Story.dmd.dnp.dpf.LoadModel();Story.dmd.dnp.dpg.LoadFrames();Story.dmd.dnq.dpx.LoadFrames();Story.dmd.dnq.dpy.LoadFrames();Story.dmd.dnr.doz.LoadFrames();Story.dmd.dns.dra.LoadFrames();Story.dmd.dnt.dqs.LoadFrames();Story.dmd.dnt.dqt.LoadFrames();Story.dmd.dnu.dqj.LoadFrames();Story.dmd.dnv.dqi.LoadFrames();Story.dmd.dnw.dpw.LoadFrames();Story.dmd.dnx.dqn.LoadFrames();Story.dmd.dny.dpa.LoadModel();Story.dmd.dnz.dpo.LoadFrames();Story.dmd.doa.dpt.LoadFrames();Story.dmd.dob.dpl.LoadFrames();Story.dmd.doc.dqr.LoadFrames();Story.dmd.dod.dqq.LoadFrames();Story.dmd.dof.dpb.LoadFrames();Story.dmd.dof.dpc.LoadFrames();Story.dmd.dog.dqp.LoadModel();Story.dmd.doh.dqy.LoadModel();Story.dmd.doh.dqz.LoadModel();Story.dmd.doj.dpe.LoadFrames();Story.dmd.dok.dqf.LoadFrames();Story.dmd.dol.dqb.LoadModel();Story.dmd.dol.dqc.LoadFrames();Story.dmd.dom.dpq.LoadModel();Story.dmd.dom.dpr.LoadFrames();Story.dmd.don.dqm.LoadFrames();Story.dmd.doo.drh.LoadModel();Story.dmd.dop.dph.LoadModel();Story.dmd.dop.dpi.LoadFrames();Story.dmd.doq.dpz.LoadFrames();Story.dmd.doq.dqa.LoadFrames();Story.dmd.dou.dpm.LoadFrames();Story.dmd.dov.dql.LoadFrames();Story.dmd.Part45.Clip.LoadFrames();Story.dmd.dox.dpv.LoadFrames();Story.dmd.doy.dpk.LoadFrames();Terrain.dgf.dgw.LoadModel();Terrain.dgf.dgx.LoadModel();Terrain.dgf.dgy.LoadModel();TerrainArt.dlg.dlr.LoadModel();}
    /// <summary>
    /// Holds 29 single frames, four frame arrays and a ccc group. RefreshAll never reaches this
    /// class, so nothing in this file reloads it. ccc is created with the object. The Frame
    /// fields and the four arrays start null and stay null until assigned.
    /// </summary>
    public sealed class CameraState {
        /// <summary>
        /// Nothing in CameraState requires the 29 single textures from caw to cby to be set
        /// together or in any order. A reader that needs, say, cbq must null-check it on its own
        /// even when caw is already assigned.
        /// </summary>
        public Texture caw;
        public Texture cax;
        public Texture cay;
        public Texture caz;
        public Texture cba;
        public Texture cbb;
        public Texture cbc;
        public Texture cbd;
        public Texture cbe;
        public Texture cbf;
        public Texture cbg;
        public Texture cbh;
        public Texture cbi;
        public Texture cbj;
        public Texture cbk;
        public Texture cbl;
        public Texture cbm;
        public Texture cbn;
        public Texture cbo;
        public Texture cbp;
        public Texture cbq;
        public Texture cbr;
        public Texture cbs;
        public Texture cbt;
        public Texture cbu;
        public Texture cbv;
        public Texture cbw;
        public Texture cbx;
        public Texture cby;
        /// <summary>
        /// The four arrays cbz, cca, ccb and ccd are independent, and nothing here fixes their
        /// lengths or ties one to another. Code that walks cbz with a counter taken from cca must
        /// bound it by cbz.Length. An empty array and a null array are different states, and only
        /// the null one fails on .Length.
        /// </summary>
        public Texture[] cbz;
        public Texture[] cca;
        public Texture[] ccb;
        public Texture[] ccd;
        /// <summary>
        /// ccc is public and not readonly, so other code can replace it or set it to null even
        /// though it starts as a fresh UnitTextureExtras. Code that reads ccc.cce should not assume
        /// it sees the same instance it saw earlier.
        /// </summary>
        public SpriteSheets.CameraState.UnitTextureExtras ccc = new SpriteSheets.CameraState.UnitTextureExtras();
        /// <summary>
        /// Holds three textures, cce, ccf and ccg. Being nested and sealed, it is named only as
        /// SpriteSheets.CameraState.UnitTextureExtras and cannot be subclassed.
        /// </summary>
        public sealed class UnitTextureExtras {
            public Texture cce;
            public Texture ccf;
            public Texture ccg;
        }
    }
    /// <summary>
    /// Only the five AnimatedSprite states are reloaded by RefreshAll, in the order Aircraft,
    /// Background, Foreground, Glow, Smoke. Title is a plain Texture and is never reloaded by that
    /// call, so it keeps whatever was last assigned to it.
    /// </summary>
    public sealed class BuildingTextures {
        /// <summary>
        /// Title is the only member of a different type from the rest, so code that walks this
        /// class's fields and treats each one as an AnimatedSprite must handle Title separately.
        /// </summary>
        public Texture Title;
        /// <summary>
        /// None of the five AnimatedSprite fields has an initialiser, unlike the group fields
        /// elsewhere here that are created together with their owner. A new BuildingTextures
        /// therefore has nothing to act on until something assigns them.
        /// </summary>
        public AnimatedSprite Aircraft;
        public AnimatedSprite Background;
        public AnimatedSprite Foreground;
        public AnimatedSprite Glow;
        public AnimatedSprite Smoke;
    }
    public sealed partial class HeroTextures {
        /// <summary>
        /// Portrait, cco, ccp and ccq are the only bare textures on HeroTextures. Each group field
        /// declared alongside them is created together with the HeroTextures instance, so
        /// hero.MissionUI.Close can be read right after construction and yields null instead of
        /// throwing.
        /// </summary>
        public Texture Portrait;
        public Texture cco;
        public Texture ccp;
        public Texture ccq;
        /// <summary>
        /// MissionUI holds an AttributeTextures, the nine-texture group declared further down. Its
        /// field name and its type name differ, so search by the type when tracing where it is
        /// used.
        /// </summary>
        public SpriteSheets.HeroTextures.AttributeTextures MissionUI = new SpriteSheets.HeroTextures.AttributeTextures();
        /// <summary>
        /// redButtonComplete and Tutorial are one object: Tutorial is a getter that re-reads
        /// redButtonComplete on each access. It has no setter, so a new AbilityTextures must be
        /// assigned to redButtonComplete, after which Tutorial returns the new instance as well. If
        /// redButtonComplete is set to null, Tutorial.Backdrop throws too.
        /// </summary>
        public SpriteSheets.HeroTextures.AbilityTextures redButtonComplete = new SpriteSheets.HeroTextures.AbilityTextures(); public SpriteSheets.HeroTextures.AbilityTextures Tutorial => redButtonComplete;
        /// <summary>
        /// cct holds a PassiveTextures, so a full path such as hero.cct.cdu.ceq reaches the last
        /// texture of its state group. Each level is created eagerly, so such a chain throws only
        /// if some code has replaced a level with null.
        /// </summary>
        public SpriteSheets.HeroTextures.PassiveTextures cct = new SpriteSheets.HeroTextures.PassiveTextures();
        /// <summary>
        /// TurnBanner holds an UltimateTextures, which has ten plain fields, no nested groups and
        /// no aliases.
        /// </summary>
        public SpriteSheets.HeroTextures.UltimateTextures TurnBanner = new SpriteSheets.HeroTextures.UltimateTextures();
        /// <summary>
        /// Ability has two read-only aliases, ccv and Mission, and both are getters over the same
        /// field. Worked trace: hero.Mission.Pips.RangePip reads Ability, then its Markers field
        /// through the Pips alias, then Castle through the RangePip alias. It therefore returns the
        /// same reference as hero.Ability.Markers.Castle and hero.ccv.cfg.cgg.
        /// </summary>
        public SpriteSheets.HeroTextures.EmoteTextures Ability = new SpriteSheets.HeroTextures.EmoteTextures(); public SpriteSheets.HeroTextures.EmoteTextures ccv => Ability; public SpriteSheets.HeroTextures.EmoteTextures Mission => Ability;
        /// <summary>
        /// Board holds a MountTextures and can also be read as ccw. Only Board can be assigned, and
        /// ccw returns whatever Board holds at the moment it is read.
        /// </summary>
        public SpriteSheets.HeroTextures.MountTextures Board = new SpriteSheets.HeroTextures.MountTextures(); public SpriteSheets.HeroTextures.MountTextures ccw => Board;
        /// <summary>
        /// ccx holds a TrinketTextures and has no alias.
        /// </summary>
        public SpriteSheets.HeroTextures.TrinketTextures ccx = new SpriteSheets.HeroTextures.TrinketTextures();
        /// <summary>
        /// ObjectivePanel is the field typed MenuTextures, with ccy as its getter alias. It is a
        /// different field from Menu, which holds a CursorTextures, so hero.ObjectivePanel.Frame
        /// and hero.Menu.Background are unrelated textures.
        /// </summary>
        public SpriteSheets.HeroTextures.MenuTextures ObjectivePanel = new SpriteSheets.HeroTextures.MenuTextures(); public SpriteSheets.HeroTextures.MenuTextures ccy => ObjectivePanel;
        /// <summary>
        /// The field name and the type differ here. ccz is typed TooltipTextures, so it exposes
        /// the Lines, Borders and Corners arrays. Menu is typed CursorTextures, so it exposes
        /// Frame01 to Frame17. Code that reads either field must follow the declared type, not the
        /// field name.
        /// </summary>
        public SpriteSheets.HeroTextures.TooltipTextures ccz = new SpriteSheets.HeroTextures.TooltipTextures();
        /// <summary>
        /// Two of the 17 textures in this group can be read under a second name:
        /// hero.Menu.MenuButton returns hero.Menu.Background, and hero.Menu.MenuButtonHover returns
        /// hero.Menu.DividerSimple.
        /// </summary>
        public SpriteSheets.HeroTextures.CursorTextures Menu = new SpriteSheets.HeroTextures.CursorTextures();
        /// <summary>
        /// CommandIcons is typed ProjectileTextures: two frames plus ten two-frame sub-groups.
        /// Ui is typed OverlayTextures and holds three frames. SmallCard is typed
        /// SkinTextures, the largest group in this file. Reach members through these types as
        /// declared.
        /// </summary>
        public SpriteSheets.HeroTextures.ProjectileTextures CommandIcons = new SpriteSheets.HeroTextures.ProjectileTextures(); public SpriteSheets.HeroTextures.ProjectileTextures cdb => CommandIcons;
        /// <summary>
        /// Card holds an AuraTextures, and cdc is its alias. Card and SmallCard are separate
        /// objects even though their types share names such as AttackIcon, Button and
        /// TargetIconsActive. Assigning hero.Card.AttackIcon leaves hero.SmallCard.AttackIcon
        /// unchanged.
        /// </summary>
        public SpriteSheets.HeroTextures.AuraTextures Card = new SpriteSheets.HeroTextures.AuraTextures(); public SpriteSheets.HeroTextures.AuraTextures cdc => Card;
        /// <summary>
        /// Ui has no alias. WallSlanted, Frame02 and Frame03 are the only members its type offers.
        /// </summary>
        public SpriteSheets.HeroTextures.OverlayTextures Ui = new SpriteSheets.HeroTextures.OverlayTextures();
        /// <summary>
        /// SmallCard, also readable as cde, is the deepest branch under HeroTextures. A chain such
        /// as hero.SmallCard.cph.Idle.Cast.Masks passes through SkinTextures, AnimationBanks,
        /// ArmorTextures and CastTextures before it reaches an array that may still be null.
        /// </summary>
        public SpriteSheets.HeroTextures.SkinTextures SmallCard = new SpriteSheets.HeroTextures.SkinTextures(); public SpriteSheets.HeroTextures.SkinTextures cde => SmallCard;
        /// <summary>
        /// Holds eight textures. The first six each have a getter alias, cdf to cdk, that returns
        /// the field's current value, so writes must go through the long names. cdl and cdm have no
        /// alias.
        /// </summary>
        public sealed class MenuTextures {
            public Texture AlternateEnemyMarker; public Texture cdf => AlternateEnemyMarker;
            public Texture AlternateOwnMarker; public Texture cdg => AlternateOwnMarker;
            public Texture AlternateFrame; public Texture cdh => AlternateFrame;
            public Texture EnemyMarker; public Texture cdi => EnemyMarker;
            public Texture Frame; public Texture cdj => Frame;
            public Texture OwnMarker; public Texture cdk => OwnMarker;
            public Texture cdl;
            public Texture cdm;
        }
        /// <summary>
        /// Six own frames plus three nested groups: cdt with 5 frames, cdu with 8 and cdv
        /// with 8. All three are created with the object. Because the counts differ, an index that
        /// is valid for cdv is not always valid for cdt.
        /// </summary>
        public sealed class PassiveTextures {
            /// <summary>
            /// cdn to cds are PassiveTextures' own six textures. They sit beside the sub-groups,
            /// not inside them, so filling cdt does not fill any of them.
            /// </summary>
            public Texture cdn;
            public Texture cdo;
            public Texture cdp;
            public Texture cdq;
            public Texture cdr;
            public Texture cds;
            /// <summary>
            /// cdt holds PassiveIconTextures (cee to cei), cdu holds PassiveStateTextures (cej to
            /// ceq) and cdv holds PassiveLevelTextures (cdw to ced). The nested classes below are
            /// declared in a different order from these fields, which has no effect when the code
            /// runs.
            /// </summary>
            public SpriteSheets.HeroTextures.PassiveTextures.PassiveIconTextures cdt = new SpriteSheets.HeroTextures.PassiveTextures.PassiveIconTextures();
            public SpriteSheets.HeroTextures.PassiveTextures.PassiveStateTextures cdu = new SpriteSheets.HeroTextures.PassiveTextures.PassiveStateTextures();
            public SpriteSheets.HeroTextures.PassiveTextures.PassiveLevelTextures cdv = new SpriteSheets.HeroTextures.PassiveTextures.PassiveLevelTextures();
            /// <summary>
            /// Holds eight textures, cdw to ced, reached as cct.cdv. There is no array, so code
            /// that maps a level number from 1 to 8 onto these fields must do it with explicit
            /// branches.
            /// </summary>
            public sealed class PassiveLevelTextures {
                public Texture cdw;
                public Texture cdx;
                public Texture cdy;
                public Texture cdz;
                public Texture cea;
                public Texture ceb;
                public Texture cec;
                public Texture ced;
            }
            /// <summary>
            /// Holds five textures, cee to cei, reached as cct.cdt. A sixth position has no field
            /// to map to.
            /// </summary>
            public sealed class PassiveIconTextures {
                public Texture cee;
                public Texture cef;
                public Texture ceg;
                public Texture ceh;
                public Texture cei;
            }
            /// <summary>
            /// Holds eight textures, cej to ceq, reached as cct.cdu. It has the same count as
            /// PassiveLevelTextures but none of the same field names, so code that pairs the two
            /// must map names one by one.
            /// </summary>
            public sealed class PassiveStateTextures {
                public Texture cej;
                public Texture cek;
                public Texture cel;
                public Texture cem;
                public Texture cen;
                public Texture ceo;
                public Texture cep;
                public Texture ceq;
            }
        }
        /// <summary>
        /// Ten independent textures with no aliases or nested groups; Frame10 is the tenth one
        /// declared. One field being set says nothing about another; VariantAIcon can be assigned
        /// while DefaultIcon is still null.
        /// </summary>
        public sealed class UltimateTextures {
            public Texture Badge;
            public Texture DefaultIcon;
            public Texture VariantCIcon;
            public Texture Strip;
            public Texture VariantBIcon;
            public Texture VariantDIcon;
            public Texture VariantAIcon;
            public Texture StripCap;
            public Texture EnemyIcon;
            public Texture Frame10;
        }
        /// <summary>
        /// Holds five textures, three of which have getter aliases: iconFail returns Backdrop,
        /// iconSuccess returns Header and KeyIcon returns buttonFrame. button and buttonFrame are
        /// separate fields whose names differ only by a suffix, so check which one a caller means.
        /// </summary>
        public sealed class AbilityTextures {
            public Texture Backdrop; public Texture iconFail => Backdrop;
            public Texture Header; public Texture iconSuccess => Header;
            public Texture buttonFrame; public Texture KeyIcon => buttonFrame;
            public Texture button;
            public Texture uiVbar;
        }
        /// <summary>
        /// Markers holds 21 frames and Frames holds 24, both as named fields. Both sub-groups are
        /// created with the object. Code that pairs them by index has no Markers entry for frames 22
        /// to 24.
        /// </summary>
        public sealed class EmoteTextures {
            /// <summary>
            /// Markers can be read under three names, Markers, cfg and Pips, but only Markers can
            /// be assigned. Assigning a new EmoteSoundTextures to it makes all three names return
            /// the new instance at once.
            /// </summary>
            public SpriteSheets.HeroTextures.EmoteTextures.EmoteSoundTextures Markers = new SpriteSheets.HeroTextures.EmoteTextures.EmoteSoundTextures(); public SpriteSheets.HeroTextures.EmoteTextures.EmoteSoundTextures cfg => Markers; public SpriteSheets.HeroTextures.EmoteTextures.EmoteSoundTextures Pips => Markers;
            /// <summary>
            /// cfh holds the 24-texture EmoteFrameTextures and has no alias.
            /// </summary>
            public SpriteSheets.HeroTextures.EmoteTextures.EmoteFrameTextures cfh = new SpriteSheets.HeroTextures.EmoteTextures.EmoteFrameTextures();
            /// <summary>
            /// Holds twenty-four textures, cfi to cgf, with Frame16 as the sixteenth. There is no
            /// array to index, so code that picks a frame by number must map the number to a field
            /// by hand.
            /// </summary>
            public sealed class EmoteFrameTextures {
                public Texture cfi;
                public Texture cfj;
                public Texture cfk;
                public Texture cfl;
                public Texture cfm;
                public Texture cfn;
                public Texture cfo;
                public Texture cfp;
                public Texture cfq;
                public Texture cfr;
                public Texture cfs;
                public Texture cft;
                public Texture cfu;
                public Texture cfv;
                public Texture cfw;
                public Texture Frame16;
                public Texture cfy;
                public Texture cfz;
                public Texture cga;
                public Texture cgb;
                public Texture cgc;
                public Texture cgd;
                public Texture cge;
                public Texture cgf;
            }
            /// <summary>
            /// Holds twenty-one textures. The first has two aliases, so Castle, cgg and RangePip
            /// all read one field, and RangePipSmall can also be read as cgh. The other nineteen,
            /// cgi to cha, have no alias.
            /// </summary>
            public sealed class EmoteSoundTextures {
                public Texture Castle; public Texture cgg => Castle; public Texture RangePip => Castle;
                public Texture RangePipSmall; public Texture cgh => RangePipSmall;
                public Texture cgi;
                public Texture cgj;
                public Texture cgk;
                public Texture cgl;
                public Texture cgm;
                public Texture cgn;
                public Texture cgo;
                public Texture cgp;
                public Texture cgq;
                public Texture cgr;
                public Texture cgs;
                public Texture cgt;
                public Texture cgu;
                public Texture cgv;
                public Texture cgw;
                public Texture cgx;
                public Texture cgy;
                public Texture cgz;
                public Texture cha;
            }
        }
        /// <summary>
        /// 38 named frames plus a Sprites array with no set length, and three sub-groups created
        /// with the object: Points with 10 frames, Label with 4 and Trap with 2.
        /// </summary>
        public sealed class MountTextures {
            /// <summary>
            /// Fields with related names are not kept together. Selection, SelectionHovered and
            /// SelectionMoving, for example, sit at different places in the list, so a lookup by
            /// state must name each field rather than rely on its position.
            /// </summary>
            public Texture SelectionHovered;
            public Texture ValidMask;
            public Texture ReachEdgeSide;
            public Texture CaptureWarning;
            public Texture EnemyArrow;
            public Texture TargetMask;
            public Texture AbilityTooltip;
            public Texture BlockedArrow;
            public Texture SelectionMoving;
            public Texture ReachEdgeCorner;
            public Texture RulerStart;
            public Texture SourceIcon;
            public Texture FogEdgeSide;
            public Texture InvalidIcon;
            public Texture EnemySourceIcon;
            public Texture Selection;
            public Texture RulerLabel;
            public Texture AbilityArrow;
            public Texture SourceMask;
            public Texture InvalidMask;
            public Texture PathLine;
            public Texture OutOfRangeMask;
            public Texture RadarWarning;
            public Texture AbilitySourceIcon;
            public Texture EnemyTargetIcon;
            public Texture FogEdgeCorner;
            public Texture TargetIcon;
            public Texture ValidIcon;
            public Texture OutOfRangeIcon;
            public Texture ValidSupportIcon;
            public Texture FriendlyArrow;
            public Texture AbilityTooltipFill;
            public Texture InvalidSupportIcon;
            public Texture Frame34;
            public Texture Frame35;
            public Texture Frame36;
            public Texture Frame37;
            public Texture Frame38;
            /// <summary>
            /// Sprites is the only array on MountTextures. It is not filled from the 38 named
            /// fields, nor they from it, so Sprites[0] and SelectionHovered can hold different
            /// textures, or one can be null while the other is set.
            /// </summary>
            public Texture[] Sprites;
            /// <summary>
            /// Points holds a MountSaddleTextures and Label holds a MountHarnessTextures. Both
            /// types have a field named Shadow, so board.Points.Shadow and board.Label.Shadow are
            /// two different textures.
            /// </summary>
            public SpriteSheets.HeroTextures.MountTextures.MountSaddleTextures Points = new SpriteSheets.HeroTextures.MountTextures.MountSaddleTextures();
            public SpriteSheets.HeroTextures.MountTextures.MountHarnessTextures Label = new SpriteSheets.HeroTextures.MountTextures.MountHarnessTextures();
            /// <summary>
            /// Trap and its alias cip return the same group. Inside it, Frame01 can also be read as
            /// cir and Frame02 as cis, so board.cip.cis is the same reference as
            /// board.Trap.Frame02.
            /// </summary>
            public SpriteSheets.HeroTextures.MountTextures.MountTrapTextures Trap = new SpriteSheets.HeroTextures.MountTextures.MountTrapTextures(); public SpriteSheets.HeroTextures.MountTextures.MountTrapTextures cip => Trap;
            public sealed class MountTrapTextures {
                public Texture Frame01; public Texture cir => Frame01;
                public Texture Frame02; public Texture cis => Frame02;
            }
            /// <summary>
            /// Nine of these fields pair Friendly, Enemy or Neutral with a plain, Selected or
            /// Capturable form, and Shadow makes ten. Every one of the nine pairs has a field, but
            /// a lookup by side and state has to name the field, since there is no table behind
            /// them.
            /// </summary>
            public sealed class MountSaddleTextures {
                public Texture NeutralSelected;
                public Texture Shadow;
                public Texture EnemyCapturable;
                public Texture Enemy;
                public Texture FriendlyCapturable;
                public Texture Neutral;
                public Texture Friendly;
                public Texture EnemySelected;
                public Texture NeutralCapturable;
                public Texture FriendlySelected;
            }
            /// <summary>
            /// Reached as board.Label. Its Background field is unrelated to the Background field on
            /// CursorTextures or on MountTextures' other groups.
            /// </summary>
            public sealed class MountHarnessTextures {
                public Texture Arrow;
                public Texture Background;
                public Texture Fill;
                public Texture Shadow;
            }
        }
        /// <summary>
        /// 25 named frames, a ckh array of unset length, and a ckg group of 4 frames created
        /// with the object.
        /// </summary>
        public sealed class TrinketTextures {
            /// <summary>
            /// The FrameNN names here match their positions: Frame02 is second, and Frame15 to
            /// Frame21 are fifteenth to twenty-first. Positions 1, 3 to 14 and 22 to 25 are held by
            /// the short-named fields, so code must find those by name.
            /// </summary>
            public Texture cjh;
            public Texture Frame02;
            public Texture cjj;
            public Texture cjk;
            public Texture cjl;
            public Texture cjm;
            public Texture cjn;
            public Texture cjo;
            public Texture cjp;
            public Texture cjq;
            public Texture cjr;
            public Texture cjs;
            public Texture cjt;
            public Texture cju;
            public Texture Frame15;
            public Texture Frame16;
            public Texture Frame17;
            public Texture Frame18;
            public Texture Frame19;
            public Texture Frame20;
            public Texture Frame21;
            public Texture ckc;
            public Texture ckd;
            public Texture cke;
            public Texture ckf;
            /// <summary>
            /// The array ckh and the group ckg are independent. ckh's length is not tied to the 25
            /// named textures or to ckg's four.
            /// </summary>
            public Texture[] ckh;
            public SpriteSheets.HeroTextures.TrinketTextures.TrinketGlowTextures ckg = new SpriteSheets.HeroTextures.TrinketTextures.TrinketGlowTextures();
            /// <summary>
            /// Holds four textures, cki to ckl, reached as hero.ccx.ckg.
            /// </summary>
            public sealed class TrinketGlowTextures {
                public Texture cki;
                public Texture ckj;
                public Texture ckk;
                public Texture ckl;
            }
        }
        /// <summary>
        /// Reached through the field HeroTextures.Menu. Holds 17 single frames, all null until
        /// assigned.
        /// </summary>
        public sealed class CursorTextures {
            /// <summary>
            /// Background can also be read as MenuButton, and DividerSimple as MenuButtonHover;
            /// these getters return the same references. Setting Background changes what MenuButton
            /// returns. Divider and DividerSimple are separate fields, and so are Begin and
            /// BeginHover.
            /// </summary>
            public Texture Background; public Texture MenuButton => Background;
            public Texture DividerSimple; public Texture MenuButtonHover => DividerSimple;
            public Texture ListItemHighlight;
            public Texture DeckExclamationMark;
            public Texture DeckQuestionMark;
            public Texture TypeButton;
            public Texture BeginHover;
            public Texture CheckMark;
            public Texture BoardEntry;
            public Texture Divider;
            public Texture Begin;
            public Texture Done;
            public Texture ListEntryDown;
            public Texture Plus;
            public Texture GunOverlay;
            public Texture ListEntry;
            public Texture TypeButtonSelected;
        }
        /// <summary>
        /// Reached through the field HeroTextures.ccz. Holds three arrays of unset length that
        /// start null.
        /// </summary>
        public sealed class TooltipTextures {
            /// <summary>
            /// cld, cle and clf are independent arrays, and none is sized from another. A loop over
            /// cld must not index cle with the same counter unless it also checks cle.Length.
            /// </summary>
            public Texture[] cld;
            public Texture[] cle;
            public Texture[] clf;
        }
        /// <summary>
        /// Holds nine textures reached as hero.MissionUI, none of them aliased. Pairs such as Close
        /// and ClosePressed, TryAgain and TryAgainPressed, and ProgressBarHandle and
        /// ProgressBarHandleHover are separate fields, so setting one form of a control does not
        /// set the other.
        /// </summary>
        public sealed class AttributeTextures {
            public Texture Close;
            public Texture ClosePressed;
            public Texture Overlay;
            public Texture ProgressBar;
            public Texture TryAgain;
            public Texture TryAgainPressed;
            public Texture ProgressBarHandleHover;
            public Texture ProgressBarHandle;
            public Texture Frame09;
        }
        /// <summary>
        /// 20 named frames plus TargetIconsActive and TargetIconsInactive arrays. The arrays start
        /// null, and their lengths are not tied to the named frames.
        /// </summary>
        public sealed class AuraTextures {
            /// <summary>
            /// Eleven of the twenty named textures have getter aliases: clp, clq, clt to clx, and
            /// cmd to cmg. The other nine have no second name: TargetButton, ButtonFill,
            /// BonusArrow, Button, RangeIconDimmed, AttackIconDimmed, TargetButtonHover, cmh and
            /// cmi.
            /// </summary>
            public Texture WideButtonFill; public Texture clp => WideButtonFill;
            public Texture BonusArrowDimmed; public Texture clq => BonusArrowDimmed;
            public Texture TargetButton;
            public Texture ButtonFill;
            public Texture KeyFrame; public Texture clt => KeyFrame;
            public Texture RangeIcon; public Texture clu => RangeIcon;
            public Texture AttackIcon; public Texture clv => AttackIcon;
            public Texture ButtonHover; public Texture clw => ButtonHover;
            public Texture TargetButtonPressed; public Texture clx => TargetButtonPressed;
            public Texture BonusArrow;
            public Texture Button;
            public Texture RangeIconDimmed;
            public Texture AttackIconDimmed;
            public Texture TargetButtonHover;
            public Texture ButtonPressed; public Texture cmd => ButtonPressed;
            public Texture WideButtonPressed; public Texture cme => WideButtonPressed;
            public Texture WideButtonHover; public Texture cmf => WideButtonHover;
            public Texture WideButton; public Texture cmg => WideButton;
            public Texture cmh;
            public Texture cmi;
            /// <summary>
            /// TargetIconsActive and TargetIconsInactive are two separate arrays, not two views of
            /// one array. Their lengths can differ, so code that pairs an active icon with an
            /// inactive one by index must check both lengths.
            /// </summary>
            public Texture[] TargetIconsActive;
            public Texture[] TargetIconsInactive;
        }
        /// <summary>
        /// Reached through the field HeroTextures.CommandIcons. Two own frames plus ten sub-groups, each
        /// created with the object and each holding exactly Frame01 and Frame02, so code can treat
        /// all ten alike.
        /// </summary>
        public sealed class ProjectileTextures {
            /// <summary>
            /// cml and cmm are ProjectileTextures' own two textures, kept apart from the Hover and
            /// Normal pairs inside the sub-groups.
            /// </summary>
            public Texture cml;
            public Texture cmm;
            /// <summary>
            /// Every sub-group holds exactly Hover and Normal, but each field has its own type.
            /// AntiSwarm is ProjectileSpawnTextures, Ability ProjectileDebrisTextures, Disabled
            /// ProjectileSparkTextures, Land ProjectileShadowTextures, FreeAbility
            /// ProjectileSmokeTextures, Concealed ProjectileFlashTextures, TakeOff
            /// ProjectileHitTextures, Swarm ProjectileTrailTextures, Inactive
            /// ProjectileBounceTextures and Cooldown ProjectileImpactTextures.
            /// </summary>
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSpawnTextures AntiSwarm = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSpawnTextures();
            /// <summary>
            /// This Ability is a field of ProjectileTextures and is unrelated to
            /// HeroTextures.Ability, which holds an EmoteTextures. hero.CommandIcons.Ability.Hover
            /// and hero.Ability.Markers belong to different branches.
            /// </summary>
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileDebrisTextures Ability = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileDebrisTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSparkTextures Disabled = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSparkTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileShadowTextures Land = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileShadowTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSmokeTextures FreeAbility = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileSmokeTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileFlashTextures Concealed = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileFlashTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileHitTextures TakeOff = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileHitTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileTrailTextures Swarm = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileTrailTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileBounceTextures Inactive = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileBounceTextures();
            public SpriteSheets.HeroTextures.ProjectileTextures.ProjectileImpactTextures Cooldown = new SpriteSheets.HeroTextures.ProjectileTextures.ProjectileImpactTextures();
            /// <summary>
            /// The ten sub-group classes share no base type or interface, so they cannot go into
            /// one typed array or be passed to one method that reads Hover and Normal. Code that
            /// treats them alike must handle each type separately, or first copy out the two
            /// textures.
            /// </summary>
            public sealed class ProjectileTrailTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileImpactTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileSpawnTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileHitTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileBounceTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileFlashTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileSmokeTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileSparkTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileDebrisTextures {
                public Texture Hover;
                public Texture Normal;
            }
            public sealed class ProjectileShadowTextures {
                public Texture Hover;
                public Texture Normal;
            }
        }
        /// <summary>
        /// Reached through the field HeroTextures.Ui. Holds three frames.
        /// </summary>
        public sealed class OverlayTextures {
            /// <summary>
            /// The first field is WallSlanted; Frame02 and Frame03 are the second and third.
            /// </summary>
            public Texture WallSlanted;
            public Texture Frame02;
            public Texture Frame03;
        }
        public sealed partial class SkinTextures {
            /// <summary>
            /// 37 single frames, two arrays (TargetIconsActive, TargetIconsInactive) and three
            /// sub-groups: Head with 50 frames plus a 25-frame Detail group, cpg with 29 frames, and
            /// cph. The arrays and the sub-groups are separate fields. Filling TargetIconsActive does
            /// not fill Head, and filling TargetIconsInactive does not fill cpg, so code must read
            /// whichever one was assigned.
            /// </summary>
            public Texture AttackIcon;
            /// <summary>
            /// AttackIcon, BonusArrow, Button, RangeIcon, TargetButton and WideButton also exist on
            /// AuraTextures. None of these fields is shared or aliased between the two classes, so
            /// each must be filled on its own.
            /// </summary>
            public Texture BonusArrow;
            public Texture Button;
            public Texture RangeIcon;
            public Texture TargetButton;
            public Texture WideButtonHighlighted;
            public Texture WideButton;
            /// <summary>
            /// As on TrinketTextures, the FrameNN names match their positions: Frame08 to Frame11
            /// are eighth to eleventh, and Frame24 to Frame30 are twenty-fourth to thirtieth. The
            /// short-named fields fill positions 12 to 23 and 31 to 37.
            /// </summary>
            public Texture Frame08;
            public Texture Frame09;
            public Texture Frame10;
            public Texture Frame11;
            public Texture cof;
            public Texture cog;
            public Texture coh;
            public Texture coi;
            public Texture coj;
            public Texture cok;
            public Texture col;
            public Texture com;
            public Texture con;
            public Texture coo;
            public Texture cop;
            public Texture coq;
            public Texture Frame24;
            public Texture Frame25;
            public Texture Frame26;
            public Texture Frame27;
            public Texture Frame28;
            public Texture Frame29;
            public Texture Frame30;
            public Texture coy;
            public Texture coz;
            public Texture cpa;
            public Texture cpb;
            public Texture cpc;
            public Texture cpd;
            public Texture cpe;
            /// <summary>
            /// These arrays have the same names as AuraTextures' arrays but belong to this class.
            /// hero.SmallCard.TargetIconsActive and hero.Card.TargetIconsActive are different
            /// fields, and either one can hold a different array or be null.
            /// </summary>
            public Texture[] TargetIconsActive;
            public Texture[] TargetIconsInactive;
            /// <summary>
            /// Head, cpg and cph are all created with the SkinTextures instance. Head.Frame01 and
            /// Head.Detail.Frame01 are different fields, because Detail is a nested
            /// SkinHeadDetailTextures with its own Frame01 to Frame25.
            /// </summary>
            public SpriteSheets.HeroTextures.SkinTextures.SkinHeadTextures Head = new SpriteSheets.HeroTextures.SkinTextures.SkinHeadTextures();
            public SpriteSheets.HeroTextures.SkinTextures.SkinBodyTextures cpg = new SpriteSheets.HeroTextures.SkinTextures.SkinBodyTextures();
            /// <summary>
            /// cph holds AnimationBanks, which has thirteen bank fields.
            /// </summary>
            public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks cph = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks();
            /// <summary>
            /// Holds fifty FrameNN fields plus Detail, with no array. A frame number from 1 to 50
            /// must be mapped to a field explicitly. Number 51 has no field here, and Detail's
            /// numbering starts again at Frame01.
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
                /// <summary>
                /// Holds twenty-five textures, Frame01 to Frame25, reached as
                /// SmallCard.Head.Detail. It has no further groups.
                /// </summary>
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
            /// 29 named frames, kept apart from the TargetIconsInactive array on SkinTextures.
            /// </summary>
            public sealed class SkinBodyTextures {
                /// <summary>
                /// Reached as hero.SmallCard.cpg or hero.cde.cpg. There is no alias and no array,
                /// so each texture must be read by its name.
                /// </summary>
                public Texture csi;
                public Texture csj;
                public Texture csk;
                public Texture csl;
                public Texture csm;
                public Texture csn;
                public Texture cso;
                public Texture csp;
                public Texture csq;
                public Texture csr;
                public Texture css;
                public Texture cst;
                public Texture csu;
                public Texture csv;
                public Texture csw;
                public Texture csx;
                public Texture csy;
                public Texture csz;
                public Texture cta;
                public Texture ctb;
                public Texture ctc;
                public Texture ctd;
                public Texture cte;
                public Texture ctf;
                public Texture ctg;
                public Texture cth;
                public Texture cti;
                public Texture ctj;
                public Texture ctk;
            }
            public sealed partial class AnimationBanks {
                /// <summary>
                /// Each bank's layout is fixed by its type, not by its field name. Walk is RigE
                /// with eight clips. ctm is SkinAnimationTextures with arrays only. cto is RigB
                /// with ten clips. Channel is RigD with six clips. ctt is RigC with three clips
                /// and a glow texture. Idle is ArmorTextures with per-state texture arrays. Summon
                /// is RigA with seventeen clips. Attack, Die, Stand, Spin, Morph and Shields use
                /// the types named on their lines. A member that exists on one bank may not exist
                /// on another, so Walk.Death compiles but ctt.Death does not.
                /// </summary>
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigE();
                /// <summary>
                /// ctm and Idle hold texture arrays, while Walk, cto, Channel, ctt and Summon hold
                /// clip wrappers around UnitAnimationSet values. All thirteen banks are created
                /// with AnimationBanks, so a bank such as cph.Attack is not null right after
                /// construction.
                /// </summary>
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationTextures ctm = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationTextures();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigG Attack = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigG();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB cto = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigB();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.BowAnimations Die = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.BowAnimations();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigI Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigI();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD Channel = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigD();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ScoutAnimations Spin = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ScoutAnimations();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC ctt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC();
                /// <summary>
                /// cph.Idle is an ArmorTextures bank that itself has a field named Idle, so
                /// cph.Idle.Idle.Frames is a valid path. cph.Walk.Idle.Animation, by contrast, goes
                /// through a clip on a rig.
                /// </summary>
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.MountAnimations Morph = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.MountAnimations();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA Summon = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigA();
                public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ShieldAnimations Shields = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ShieldAnimations();
                /// <summary>
                /// Holds seventeen clip wrappers, the most of any rig here. It splits Attack1 to
                /// Attack3 and Spell1 to Spell3, where RigB and RigE each have one Attack and one
                /// Spell. Code that maps an attack number onto a rig must stop at 3 for RigA and at
                /// 1 for RigB and RigE.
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
                    /// <summary>
                    /// Every clip class in this group has the same body: one UnitAnimationSet named
                    /// Animation, which starts null. The wrapper exists after construction, so a
                    /// missing animation shows up as Animation == null, not as a null clip.
                    /// </summary>
                    public sealed class ChannelClip {
                        public UnitAnimationSet Animation;
                    }
                    /// <summary>
                    /// The clips are alike in shape, but each is its own nested type, so a
                    /// SkinAnimationRigA.WalkClip instance cannot be assigned to RigB.Walk or
                    /// RigE.Walk. To share an animation, copy the Animation reference across
                    /// instead.
                    /// </summary>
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
                /// Two arrays, Frames and cvi, with no set length, plus ten clip wrappers. The
                /// wrappers are created with the rig. Each Animation inside them starts null.
                /// </summary>
                public sealed class SkinAnimationRigB {
                    /// <summary>
                    /// cvj and cvi are two texture arrays that sit beside the ten clips. They are
                    /// not derived from the clips' Animation values, and their sizes are not tied
                    /// to the ten clips.
                    /// </summary>
                    public Texture[] cvj;
                    public Texture[] cvi;
                    /// <summary>
                    /// RigB has Walk, Run, Attack, Spell, Death, Hurt, Idle, Cast, Stand and
                    /// Victory. It lacks RigA's Channel, Morph and Birth.
                    /// </summary>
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
                /// Used by the ctm bank. Unlike the rigs it has no clips, only three arrays whose
                /// lengths are not fixed here and need not match each other.
                /// </summary>
                public sealed class SkinAnimationTextures {
                    /// <summary>
                    /// Read as cph.ctm.cwc, cph.ctm.cwd and cph.ctm.cwe.
                    /// </summary>
                    public Texture[] cwc;
                    public Texture[] cwd;
                    public Texture[] cwe;
                }
                /// <summary>
                /// Used by the ctt bank. It has only Idle, Walk and Run clips, so it has no Death
                /// or Attack entry. cwg is a wrapper around a single Texture, not an array.
                /// </summary>
                public sealed class SkinAnimationRigC {
                    /// <summary>
                    /// The fields are declared in the order Idle, cwg, Walk, Run. cwg is created
                    /// with the rig, as the clips are, so cph.ctt.cwg.cwm reads null rather than
                    /// throwing until a texture is assigned.
                    /// </summary>
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.IdleClip Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.IdleClip();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.GlowTextures cwg = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.SkinAnimationRigC.GlowTextures();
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
                    /// <summary>
                    /// Holds one texture, cwm, and no UnitAnimationSet.
                    /// </summary>
                    public sealed class GlowTextures {
                        public Texture cwm;
                    }
                }
                /// <summary>
                /// Holds six clips: Stand, Cast, Channel, Spell, Die and Hurt. It has no Idle, Walk
                /// or Run, and it names its death clip Die where RigA, RigB and RigE use Death. A
                /// shared death lookup must read cph.Channel.Die.Animation for this bank.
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
                /// Holds eight clips: Idle, Walk, Attack, Run, Death, Spell, Hurt and Cast. That is
                /// RigB's set without Stand and Victory. It has no arrays, so cph.Walk has nothing
                /// that matches cph.cto.cvj.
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
                    /// All eleven state groups are created with the bank, but every array inside
                    /// them starts null. Walk, Run and Death offer only Frames, Icons and Previews.
                    /// Idle, Attack, Spell, Victory and Channel add Shadows, and Cast adds Shadows,
                    /// Glow, Trails and Masks.
                    /// </summary>
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.IdleTextures Idle = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.IdleTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.WalkTextures Walk = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.WalkTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.RunTextures Run = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.RunTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.AttackTextures Attack = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.AttackTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.SpellTextures Spell = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.SpellTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.DeathTextures Death = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.DeathTextures();
                    /// <summary>
                    /// Hurt is typed ArmorFrameSet and Stand is typed ShieldFrameSet, not a class
                    /// named after the state as the others are. Code that reads .Frames from every
                    /// state must check that these two types offer it.
                    /// </summary>
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ArmorFrameSet Hurt = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ArmorFrameSet();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.CastTextures Cast = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.CastTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ShieldFrameSet Stand = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ShieldFrameSet();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ChannelTextures Channel = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ChannelTextures();
                    public SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.VictoryTextures Victory = new SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.VictoryTextures();
                    /// <summary>
                    /// Frames, Icons, Previews and Shadows are separate arrays with no tie between
                    /// their lengths. If Frames has 8 entries and Shadows has 4, Shadows[5] throws
                    /// IndexOutOfRangeException, so index each array by its own Length.
                    /// </summary>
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
                    /// <summary>
                    /// Walk has no Shadows array, unlike Idle or Attack, so generic code that reads
                    /// Shadows must skip Walk, Run and Death.
                    /// </summary>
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
                    /// <summary>
                    /// This is the widest state group, with seven arrays. Glow, Trails and Masks
                    /// exist only here, so cph.Idle.Cast.Masks compiles while cph.Idle.Spell.Masks
                    /// does not.
                    /// </summary>
                    public sealed class CastTextures {
                        public Texture[] Frames;
                        public Texture[] Icons;
                        public Texture[] Previews;
                        public Texture[] Shadows;
                        public Texture[] Glow;
                        public Texture[] Trails;
                        public Texture[] Masks;
                    }
                    /// <summary>
                    /// Reached as cph.Idle.Idle, because the bank field and this state field are
                    /// both named Idle.
                    /// </summary>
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
