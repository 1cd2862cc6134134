public sealed partial class SpriteSheets {
    public sealed partial class AnimationSetCatalog {
        public sealed partial class AnimationGroup01 {
        }
        /// <summary>
        /// One animation set plus two frame arrays, all starting null; the class itself enforces no
        /// link between the arrays' lengths.
        /// </summary>
        public sealed class AnimationGroup02 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
        }
        /// <summary>
        /// Same fields as AnimationGroup02, but a separate type, so one cannot be passed where the
        /// other is expected.
        /// </summary>
        public sealed class AnimationGroup03 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
        }
        /// <summary>
        /// Head and Body are created along with the group, so they are never null on a new
        /// instance, while each one's Animation field starts null.
        /// </summary>
        public sealed class AnimationGroup04 {
            public AnimationGroup04Head Head = new AnimationGroup04Head();
            public AnimationGroup04Body Body = new AnimationGroup04Body();
            public sealed class AnimationGroup04Head {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup04Body {
                public UnitAnimationSet Animation;
            }
        }
        /// <summary>
        /// One animation set with four frame arrays named by direction, all starting null.
        /// </summary>
        public sealed class AnimationGroup05 {
            public UnitAnimationSet Animation;
            public Texture[] FramesNorth;
            public Texture[] FramesEast;
            public Texture[] FramesSouth;
            public Texture[] FramesWest;
        }
        /// <summary>
        /// All five parts, and the four parts inside Weapon, are created eagerly, so a chain such
        /// as Weapon.Grip.Frames reaches its last field without meeting a null part; only the leaf
        /// fields start null.
        /// </summary>
        public sealed class AnimationGroup06 {
            public AnimationGroup06Core Core = new AnimationGroup06Core();
            public AnimationGroup06Weapon Weapon = new AnimationGroup06Weapon();
            public AnimationGroup06Shield Shield = new AnimationGroup06Shield();
            public AnimationGroup06Effects Effects = new AnimationGroup06Effects();
            public AnimationGroup06Shadow Shadow = new AnimationGroup06Shadow();
            /// <summary>
            /// Weapon splits into four parts, each with its own animation set and one frame array.
            /// </summary>
            public sealed class AnimationGroup06Weapon {
                public AnimationGroup06WeaponHead Head = new AnimationGroup06WeaponHead();
                public AnimationGroup06WeaponArm Arm = new AnimationGroup06WeaponArm();
                public AnimationGroup06WeaponHand Hand = new AnimationGroup06WeaponHand();
                public AnimationGroup06WeaponGrip Grip = new AnimationGroup06WeaponGrip();
                public sealed class AnimationGroup06WeaponHead {
                    public UnitAnimationSet Animation;
                    public Texture[] Frames;
                }
                public sealed class AnimationGroup06WeaponHand {
                    public UnitAnimationSet Animation;
                    public Texture[] Frames;
                }
                public sealed class AnimationGroup06WeaponArm {
                    public UnitAnimationSet Animation;
                    public Texture[] Frames;
                }
                public sealed class AnimationGroup06WeaponGrip {
                    public UnitAnimationSet Animation;
                    public Texture[] Frames;
                }
            }
            /// <summary>
            /// Core keeps three frame arrays, named for idle, move and attack, next to its
            /// animation set.
            /// </summary>
            public sealed class AnimationGroup06Core {
                public UnitAnimationSet Animation;
                public Texture[] FramesIdle;
                public Texture[] FramesMove;
                public Texture[] FramesAttack;
            }
            /// <summary>
            /// Shield keeps two frame arrays, named up and down.
            /// </summary>
            public sealed class AnimationGroup06Shield {
                public UnitAnimationSet Animation;
                public Texture[] FramesUp;
                public Texture[] FramesDown;
            }
            public sealed class AnimationGroup06Shadow {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
            public sealed class AnimationGroup06Effects {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
        }
        /// <summary>
        /// Five parts, each holding only an animation set, all created with the group.
        /// </summary>
        public sealed class AnimationGroup07 {
            public AnimationGroup07PartC PartC = new AnimationGroup07PartC();
            public AnimationGroup07PartE PartE = new AnimationGroup07PartE();
            public AnimationGroup07PartA PartA = new AnimationGroup07PartA();
            public AnimationGroup07PartB PartB = new AnimationGroup07PartB();
            public AnimationGroup07PartD PartD = new AnimationGroup07PartD();
            public sealed class AnimationGroup07PartA {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup07PartB {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup07PartC {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup07PartD {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup07PartE {
                public UnitAnimationSet Animation;
            }
        }
        /// <summary>
        /// Animation set plus three numbered frame arrays; AnimationGroup09 has the same fields as
        /// a separate type.
        /// </summary>
        public sealed class AnimationGroup08 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
            public Texture[] Frames3;
        }
        public sealed class AnimationGroup09 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
            public Texture[] Frames3;
        }
        /// <summary>
        /// Animation set plus four numbered frame arrays.
        /// </summary>
        public sealed class AnimationGroup10 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
            public Texture[] Frames3;
            public Texture[] Frames4;
        }
        /// <summary>
        /// The field Queen holds an AnimationGroup11Variant1, so searching for one name will not
        /// find the other.
        /// </summary>
        public sealed class AnimationGroup11 {
            public AnimationGroup11Variant1 Queen = new AnimationGroup11Variant1();
            public AnimationGroup11Variant2 Variant2 = new AnimationGroup11Variant2();
            public sealed class AnimationGroup11Variant2 {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
                public Texture[] Frames3;
            }
            public sealed class AnimationGroup11Variant1 {
                public UnitAnimationSet Animation;
                public Texture[] EatInfantry;
                public Texture[] EatVehicle;
                public Texture[] Frames3;
            }
        }
        /// <summary>
        /// Unlike its eight parts, the group's own Animation field is a single Texture rather than
        /// a UnitAnimationSet.
        /// </summary>
        public sealed class AnimationGroup12 {
            public Texture Animation;
            public AnimationGroup12D SetD = new AnimationGroup12D();
            public AnimationGroup12E SetE = new AnimationGroup12E();
            public AnimationGroup12F SetF = new AnimationGroup12F();
            public AnimationGroup12B SetB = new AnimationGroup12B();
            public AnimationGroup12H SetH = new AnimationGroup12H();
            public AnimationGroup12A SetA = new AnimationGroup12A();
            public AnimationGroup12G SetG = new AnimationGroup12G();
            public AnimationGroup12C SetC = new AnimationGroup12C();
            /// <summary>
            /// Parts A, B and H hold three frame arrays, D, E and F hold two, and C and G hold one.
            /// </summary>
            public sealed class AnimationGroup12A {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
                public Texture[] Frames3;
            }
            public sealed class AnimationGroup12B {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
                public Texture[] Frames3;
            }
            public sealed class AnimationGroup12C {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
            public sealed class AnimationGroup12D {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
            }
            public sealed class AnimationGroup12E {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
            }
            public sealed class AnimationGroup12F {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
            }
            public sealed class AnimationGroup12G {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
            public sealed class AnimationGroup12H {
                public UnitAnimationSet Animation;
                public Texture[] Frames1;
                public Texture[] Frames2;
                public Texture[] Frames3;
            }
        }
        /// <summary>
        /// Animation set plus two frame arrays.
        /// </summary>
        public sealed class AnimationGroup13 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
        }
        /// <summary>
        /// Animation set plus three frame arrays.
        /// </summary>
        public sealed class AnimationGroup14 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
            public Texture[] Frames3;
        }
        /// <summary>
        /// Animation set plus one frame array.
        /// </summary>
        public sealed class AnimationGroup15 {
            public UnitAnimationSet Animation;
            public Texture[] Frames;
        }
        /// <summary>
        /// Main holds an AnimationGroup16C, the only part of this group with a frame array; SetA
        /// and SetB hold only animation sets.
        /// </summary>
        public sealed class AnimationGroup16 {
            public AnimationGroup16C Main = new AnimationGroup16C();
            public AnimationGroup16A SetA = new AnimationGroup16A();
            public AnimationGroup16B SetB = new AnimationGroup16B();
            public sealed class AnimationGroup16A {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup16B {
                public UnitAnimationSet Animation;
            }
            public sealed class AnimationGroup16C {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
        }
        public sealed class AnimationGroup17 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
        }
        /// <summary>
        /// Three parts with identical fields, each created with the group.
        /// </summary>
        public sealed class AnimationGroup18 {
            public AnimationGroup18B SetB = new AnimationGroup18B();
            public AnimationGroup18C SetC = new AnimationGroup18C();
            public AnimationGroup18A SetA = new AnimationGroup18A();
            public sealed class AnimationGroup18A {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
            public sealed class AnimationGroup18B {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
            public sealed class AnimationGroup18C {
                public UnitAnimationSet Animation;
                public Texture[] Frames;
            }
        }
        public sealed class AnimationGroup19 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
        }
        public sealed class AnimationGroup20 {
            public UnitAnimationSet Animation;
            public Texture[] Frames1;
            public Texture[] Frames2;
        }
    }
    /// <summary>
    /// Its members are all Texture fields, grouped into four corner sprites and a tile set; both
    /// groups are created with the instance.
    /// </summary>
    public sealed class AudioState {
        public TileCorners Corners = new TileCorners();
        public TileSet2 TileSet = new TileSet2();
        /// <summary>
        /// Four single sprites, each starting null.
        /// </summary>
        public sealed class TileCorners {
            public Texture Sprite1;
            public Texture Sprite2;
            public Texture Sprite3;
            public Texture Sprite4;
        }
        /// <summary>
        /// Four parts of 96 numbered Texture fields each, created with TileSet2; the frames are
        /// separate fields rather than an array, so code cannot loop over them by index.
        /// </summary>
        public sealed class TileSet2 {
            public TilePartB PartB = new TilePartB();
            public TilePartA PartA = new TilePartA();
            public TilePartC PartC = new TilePartC();
            public TilePartD PartD = new TilePartD();
            public sealed class TilePartA {
                public Texture Frame1;
                public Texture Frame2;
                public Texture Frame3;
                public Texture Frame4;
                public Texture Frame5;
                public Texture Frame6;
                public Texture Frame7;
                public Texture Frame8;
                public Texture Frame9;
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
                public Texture Frame51;
                public Texture Frame52;
                public Texture Frame53;
                public Texture Frame54;
                public Texture Frame55;
                public Texture Frame56;
                public Texture Frame57;
                public Texture Frame58;
                public Texture Frame59;
                public Texture Frame60;
                public Texture Frame61;
                public Texture Frame62;
                public Texture Frame63;
                public Texture Frame64;
                public Texture Frame65;
                public Texture Frame66;
                public Texture Frame67;
                public Texture Frame68;
                public Texture Frame69;
                public Texture Frame70;
                public Texture Frame71;
                public Texture Frame72;
                public Texture Frame73;
                public Texture Frame74;
                public Texture Frame75;
                public Texture Frame76;
                public Texture Frame77;
                public Texture Frame78;
                public Texture Frame79;
                public Texture Frame80;
                public Texture Frame81;
                public Texture Frame82;
                public Texture Frame83;
                public Texture Frame84;
                public Texture Frame85;
                public Texture Frame86;
                public Texture Frame87;
                public Texture Frame88;
                public Texture Frame89;
                public Texture Frame90;
                public Texture Frame91;
                public Texture Frame92;
                public Texture Frame93;
                public Texture Frame94;
                public Texture Frame95;
                public Texture Frame96;
            }
            public sealed class TilePartB {
                public Texture Frame1;
                public Texture Frame2;
                public Texture Frame3;
                public Texture Frame4;
                public Texture Frame5;
                public Texture Frame6;
                public Texture Frame7;
                public Texture Frame8;
                public Texture Frame9;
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
                public Texture Frame51;
                public Texture Frame52;
                public Texture Frame53;
                public Texture Frame54;
                public Texture Frame55;
                public Texture Frame56;
                public Texture Frame57;
                public Texture Frame58;
                public Texture Frame59;
                public Texture Frame60;
                public Texture Frame61;
                public Texture Frame62;
                public Texture Frame63;
                public Texture Frame64;
                public Texture Frame65;
                public Texture Frame66;
                public Texture Frame67;
                public Texture Frame68;
                public Texture Frame69;
                public Texture Frame70;
                public Texture Frame71;
                public Texture Frame72;
                public Texture Frame73;
                public Texture Frame74;
                public Texture Frame75;
                public Texture Frame76;
                public Texture Frame77;
                public Texture Frame78;
                public Texture Frame79;
                public Texture Frame80;
                public Texture Frame81;
                public Texture Frame82;
                public Texture Frame83;
                public Texture Frame84;
                public Texture Frame85;
                public Texture Frame86;
                public Texture Frame87;
                public Texture Frame88;
                public Texture Frame89;
                public Texture Frame90;
                public Texture Frame91;
                public Texture Frame92;
                public Texture Frame93;
                public Texture Frame94;
                public Texture Frame95;
                public Texture Frame96;
            }
            public sealed class TilePartC {
                public Texture Frame1;
                public Texture Frame2;
                public Texture Frame3;
                public Texture Frame4;
                public Texture Frame5;
                public Texture Frame6;
                public Texture Frame7;
                public Texture Frame8;
                public Texture Frame9;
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
                public Texture Frame51;
                public Texture Frame52;
                public Texture Frame53;
                public Texture Frame54;
                public Texture Frame55;
                public Texture Frame56;
                public Texture Frame57;
                public Texture Frame58;
                public Texture Frame59;
                public Texture Frame60;
                public Texture Frame61;
                public Texture Frame62;
                public Texture Frame63;
                public Texture Frame64;
                public Texture Frame65;
                public Texture Frame66;
                public Texture Frame67;
                public Texture Frame68;
                public Texture Frame69;
                public Texture Frame70;
                public Texture Frame71;
                public Texture Frame72;
                public Texture Frame73;
                public Texture Frame74;
                public Texture Frame75;
                public Texture Frame76;
                public Texture Frame77;
                public Texture Frame78;
                public Texture Frame79;
                public Texture Frame80;
                public Texture Frame81;
                public Texture Frame82;
                public Texture Frame83;
                public Texture Frame84;
                public Texture Frame85;
                public Texture Frame86;
                public Texture Frame87;
                public Texture Frame88;
                public Texture Frame89;
                public Texture Frame90;
                public Texture Frame91;
                public Texture Frame92;
                public Texture Frame93;
                public Texture Frame94;
                public Texture Frame95;
                public Texture Frame96;
            }
            public sealed class TilePartD {
                public Texture Frame1;
                public Texture Frame2;
                public Texture Frame3;
                public Texture Frame4;
                public Texture Frame5;
                public Texture Frame6;
                public Texture Frame7;
                public Texture Frame8;
                public Texture Frame9;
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
                public Texture Frame51;
                public Texture Frame52;
                public Texture Frame53;
                public Texture Frame54;
                public Texture Frame55;
                public Texture Frame56;
                public Texture Frame57;
                public Texture Frame58;
                public Texture Frame59;
                public Texture Frame60;
                public Texture Frame61;
                public Texture Frame62;
                public Texture Frame63;
                public Texture Frame64;
                public Texture Frame65;
                public Texture Frame66;
                public Texture Frame67;
                public Texture Frame68;
                public Texture Frame69;
                public Texture Frame70;
                public Texture Frame71;
                public Texture Frame72;
                public Texture Frame73;
                public Texture Frame74;
                public Texture Frame75;
                public Texture Frame76;
                public Texture Frame77;
                public Texture Frame78;
                public Texture Frame79;
                public Texture Frame80;
                public Texture Frame81;
                public Texture Frame82;
                public Texture Frame83;
                public Texture Frame84;
                public Texture Frame85;
                public Texture Frame86;
                public Texture Frame87;
                public Texture Frame88;
                public Texture Frame89;
                public Texture Frame90;
                public Texture Frame91;
                public Texture Frame92;
                public Texture Frame93;
                public Texture Frame94;
                public Texture Frame95;
                public Texture Frame96;
            }
        }
    }
    public sealed class BuildingSprites {
        public Texture ButtonClose;
        public Texture ButtonClosePressed;
        public Texture HeaderBar;
        public Texture UncheckedMarkGrey;
        public Texture UncheckedMarkRed;
        public Texture CheckMarkRed;
        public Texture CheckMarkGrey;
        /// <summary>
        /// Highlighted is a read-only alias that returns the same texture as
        /// DesktopDualFrameHovered, so assigning the field changes both.
        /// </summary>
        public Texture DesktopDualFrameHovered; public Texture Highlighted => DesktopDualFrameHovered;
        /// <summary>
        /// Here the field is Normal and DesktopDualFrameStandard is the read-only alias over it.
        /// </summary>
        public Texture Normal; public Texture DesktopDualFrameStandard => Normal;
    }
    /// <summary>
    /// Sixteen independent textures, all starting null until assigned.
    /// </summary>
    public sealed class ResourceSprites {
        public Texture Background;
        public Texture ListBoxDisabled;
        public Texture SliderKnobHover;
        public Texture Checkmark;
        public Texture FieldBox;
        public Texture HeaderDivider;
        public Texture CloseButtonHover;
        public Texture CloseButton;
        public Texture BackgroundOverlay;
        public Texture ListBox;
        public Texture ListBoxHover;
        public Texture ItemHighlight;
        public Texture SliderBandHover;
        public Texture FieldBoxHover;
        public Texture PopupBackground;
        public Texture SliderKnob;
    }
}
