public sealed partial class SpriteSheets
{
public sealed partial class HeroTextures
{
public sealed partial class SkinTextures
{
public sealed partial class AnimationBanks
{
public sealed partial class ArmorTextures
{
/// <summary>
/// ArmorFrameSet holds three separate frame arrays. None of them is created here, so each stays
/// null until assigned, and code reading Frames1[i] must check the array first. Nesting inside
/// ArmorTextures only scopes the name, so an ArmorTextures object carries no ArmorFrameSet of its
/// own. From outside, the type is reached as
/// SpriteSheets.HeroTextures.SkinTextures.AnimationBanks.ArmorTextures.ArmorFrameSet.
/// </summary>
public sealed class ArmorFrameSet
{
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
}
/// <summary>
/// ShieldFrameSet has the same shape as ArmorFrameSet plus a fourth array. The two types are
/// unrelated, so a ShieldFrameSet cannot be passed where an ArmorFrameSet is expected, even for its
/// first three arrays. All four arrays start null.
/// </summary>
public sealed class ShieldFrameSet
{
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
public Texture[] Frames4;
}
}
/// <summary>
/// The rig has twelve slots, and each number from 1 to 12 is used once. Each slot has its own
/// nested type, even though every one of those types holds only an Animations field. Because the
/// types differ, one slot object cannot be assigned to another slot; copy the Animations reference
/// instead. Field initializers run in declaration order, so Slot3 is built first and Slot10 last,
/// not in numeric order.
/// </summary>
public sealed class SkinAnimationRigI
{
/// <summary>
/// The slot object exists as soon as the rig is constructed, so Slot3 is not null unless it is
/// reassigned. Slot3.Animations is still null until something sets it.
/// </summary>
public WeaponAnimSet3 Slot3 = new WeaponAnimSet3();
public WeaponAnimSet9 Slot9 = new WeaponAnimSet9();
public WeaponAnimSet8 Slot8 = new WeaponAnimSet8();
public WeaponAnimSet11 Slot11 = new WeaponAnimSet11();
public WeaponAnimSet12 Slot12 = new WeaponAnimSet12();
public WeaponAnimSet2 Slot2 = new WeaponAnimSet2();
public WeaponAnimSet6 Slot6 = new WeaponAnimSet6();
public WeaponAnimSet1 Slot1 = new WeaponAnimSet1();
public WeaponAnimSet7 Slot7 = new WeaponAnimSet7();
public WeaponAnimSet5 Slot5 = new WeaponAnimSet5();
public WeaponAnimSet4 Slot4 = new WeaponAnimSet4();
public WeaponAnimSet10 Slot10 = new WeaponAnimSet10();
/// <summary>
/// Each WeaponAnimSetN wraps one UnitAnimationSet reference. Within this rig, it is the type of the
/// field SlotN with the same number.
/// </summary>
public sealed class WeaponAnimSet1
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet2
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet3
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet4
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet5
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet6
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet7
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet8
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet9
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet10
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet11
{
public UnitAnimationSet Animations;
}
public sealed class WeaponAnimSet12
{
public UnitAnimationSet Animations;
}
}
/// <summary>
/// There are seven slots, and each number from 1 to 7 is used once. They are built eagerly in the
/// listed order, and each slot's Animations starts null.
/// </summary>
public sealed class ShieldAnimations
{
public ShieldAnimSet7 Slot7 = new ShieldAnimSet7();
public ShieldAnimSet1 Slot1 = new ShieldAnimSet1();
public ShieldAnimSet3 Slot3 = new ShieldAnimSet3();
public ShieldAnimSet6 Slot6 = new ShieldAnimSet6();
public ShieldAnimSet4 Slot4 = new ShieldAnimSet4();
public ShieldAnimSet2 Slot2 = new ShieldAnimSet2();
public ShieldAnimSet5 Slot5 = new ShieldAnimSet5();
public sealed class ShieldAnimSet1
{
public UnitAnimationSet Animations;
}
public sealed class ShieldAnimSet2
{
public UnitAnimationSet Animations;
}
public sealed class ShieldAnimSet3
{
public UnitAnimationSet Animations;
}
public sealed class ShieldAnimSet4
{
public UnitAnimationSet Animations;
}
public sealed class ShieldAnimSet5
{
public UnitAnimationSet Animations;
}
public sealed class ShieldAnimSet6
{
public UnitAnimationSet Animations;
}
public sealed class ShieldAnimSet7
{
public UnitAnimationSet Animations;
}
}
/// <summary>
/// There are fifteen numbered slots, covering 1 to 15 once each, plus one ExtraAnimations group
/// declared between Slot8 and Slot6. All sixteen objects are created along with the BowAnimations
/// instance.
/// </summary>
public sealed class BowAnimations
{
public BowAnimSet13 Slot13 = new BowAnimSet13();
public BowAnimSet4 Slot4 = new BowAnimSet4();
public BowAnimSet1 Slot1 = new BowAnimSet1();
public BowAnimSet12 Slot12 = new BowAnimSet12();
public BowAnimSet15 Slot15 = new BowAnimSet15();
public BowAnimSet9 Slot9 = new BowAnimSet9();
public BowAnimSet14 Slot14 = new BowAnimSet14();
public BowAnimSet3 Slot3 = new BowAnimSet3();
public BowAnimSet8 Slot8 = new BowAnimSet8();
/// <summary>
/// Unlike the Slot fields, this field holds a group rather than a single set. Its sets are reached
/// one level deeper, as ExtraAnimations.Set1.Animations.
/// </summary>
public ExtraAnimations2 ExtraAnimations = new ExtraAnimations2();
public BowAnimSet6 Slot6 = new BowAnimSet6();
public BowAnimSet2 Slot2 = new BowAnimSet2();
public BowAnimSet11 Slot11 = new BowAnimSet11();
public BowAnimSet7 Slot7 = new BowAnimSet7();
public BowAnimSet5 Slot5 = new BowAnimSet5();
public BowAnimSet10 Slot10 = new BowAnimSet10();
public sealed class BowAnimSet1
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet2
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet3
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet4
{
public UnitAnimationSet Animations;
}
/// <summary>
/// Field numbers and type numbers are crossed here: Set1 holds a BowExtraSet2 and Set2 holds a
/// BowExtraSet1. Code that picks a set by its type name must account for that swap.
/// </summary>
public sealed class ExtraAnimations2
{
public BowExtraSet2 Set1 = new BowExtraSet2();
public BowExtraSet1 Set2 = new BowExtraSet1();
public sealed class BowExtraSet1
{
public UnitAnimationSet Animations;
}
public sealed class BowExtraSet2
{
public UnitAnimationSet Animations;
}
}
public sealed class BowAnimSet5
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet6
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet7
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet8
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet9
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet10
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet11
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet12
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet13
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet14
{
public UnitAnimationSet Animations;
}
public sealed class BowAnimSet15
{
public UnitAnimationSet Animations;
}
}
/// <summary>
/// There are five spear slots, numbered 1 to 5. The nested types are declared in the order 1, 2, 4,
/// 3, 5 and the fields in another order. Only the field order matters, and only for the sequence in
/// which the slots are constructed.
/// </summary>
public sealed class SkinAnimationRigG
{
public SpearAnimSet5 Slot5 = new SpearAnimSet5();
public SpearAnimSet2 Slot2 = new SpearAnimSet2();
public SpearAnimSet4 Slot4 = new SpearAnimSet4();
public SpearAnimSet1 Slot1 = new SpearAnimSet1();
public SpearAnimSet3 Slot3 = new SpearAnimSet3();
public sealed class SpearAnimSet1
{
public UnitAnimationSet Animations;
}
public sealed class SpearAnimSet2
{
public UnitAnimationSet Animations;
}
public sealed class SpearAnimSet4
{
public UnitAnimationSet Animations;
}
public sealed class SpearAnimSet3
{
public UnitAnimationSet Animations;
}
public sealed class SpearAnimSet5
{
public UnitAnimationSet Animations;
}
}
/// <summary>
/// This is the largest slot group, with twenty-three slots and each number from 1 to 23 used once.
/// All of them are allocated with the instance, so every SlotN is non-null while each Animations
/// reference stays null until filled.
/// </summary>
public sealed class MountAnimations
{
public MountAnimSet7 Slot7 = new MountAnimSet7();
public MountAnimSet1 Slot1 = new MountAnimSet1();
public MountAnimSet4 Slot4 = new MountAnimSet4();
public MountAnimSet18 Slot18 = new MountAnimSet18();
public MountAnimSet10 Slot10 = new MountAnimSet10();
public MountAnimSet3 Slot3 = new MountAnimSet3();
public MountAnimSet16 Slot16 = new MountAnimSet16();
public MountAnimSet22 Slot22 = new MountAnimSet22();
public MountAnimSet23 Slot23 = new MountAnimSet23();
public MountAnimSet5 Slot5 = new MountAnimSet5();
public MountAnimSet11 Slot11 = new MountAnimSet11();
public MountAnimSet19 Slot19 = new MountAnimSet19();
public MountAnimSet6 Slot6 = new MountAnimSet6();
public MountAnimSet17 Slot17 = new MountAnimSet17();
public MountAnimSet9 Slot9 = new MountAnimSet9();
public MountAnimSet12 Slot12 = new MountAnimSet12();
public MountAnimSet14 Slot14 = new MountAnimSet14();
public MountAnimSet2 Slot2 = new MountAnimSet2();
public MountAnimSet21 Slot21 = new MountAnimSet21();
public MountAnimSet8 Slot8 = new MountAnimSet8();
public MountAnimSet13 Slot13 = new MountAnimSet13();
public MountAnimSet20 Slot20 = new MountAnimSet20();
public MountAnimSet15 Slot15 = new MountAnimSet15();
public sealed class MountAnimSet1
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet2
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet3
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet4
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet5
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet6
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet7
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet8
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet9
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet10
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet11
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet12
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet13
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet14
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet15
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet16
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet17
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet18
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet19
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet20
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet21
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet22
{
public UnitAnimationSet Animations;
}
public sealed class MountAnimSet23
{
public UnitAnimationSet Animations;
}
}
/// <summary>
/// There are eight slots, and each number from 1 to 8 is used once. They follow the same eager
/// pattern as the other rigs: the slot objects exist and their Animations start null.
/// </summary>
public sealed class ScoutAnimations
{
public ScoutAnimSet7 Slot7 = new ScoutAnimSet7();
public ScoutAnimSet8 Slot8 = new ScoutAnimSet8();
public ScoutAnimSet6 Slot6 = new ScoutAnimSet6();
public ScoutAnimSet2 Slot2 = new ScoutAnimSet2();
public ScoutAnimSet5 Slot5 = new ScoutAnimSet5();
public ScoutAnimSet1 Slot1 = new ScoutAnimSet1();
public ScoutAnimSet3 Slot3 = new ScoutAnimSet3();
public ScoutAnimSet4 Slot4 = new ScoutAnimSet4();
public sealed class ScoutAnimSet1
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet2
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet3
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet4
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet5
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet6
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet7
{
public UnitAnimationSet Animations;
}
public sealed class ScoutAnimSet8
{
public UnitAnimationSet Animations;
}
}
}
}
}
/// <summary>
/// The four texture fields have no initializers, so a new BannerFrames holds four null references.
/// </summary>
public sealed class BannerFrames
{
public Texture dfh;
public Texture dfi;
public Texture dfj;
public Texture dfk;
}
/// <summary>
/// ParticleState mixes single textures, two frame arrays and three nested groups. Only the nested
/// groups are created with the instance; every Texture and Texture[] field starts null.
/// </summary>
public sealed class ParticleState
{
/// <summary>
/// dfl is a read-only alias that reads TreeShade each time it is accessed. Assigning TreeShade
/// changes what dfl returns, and nothing can be written through dfl.
/// </summary>
public Texture TreeShade; public Texture dfl => TreeShade;
public Texture dfm;
public Texture dfn;
public Texture Clouds;
public Texture dfp;
public Texture dfq;
public Texture ForestHexMask;
public Texture HexMask;
public Texture dft;
public Texture dfu;
public Texture dfv;
public Texture dfw;
public Texture Noise;
public Texture dfy;
public Texture dfz;
public Texture dga;
public Texture dgb;
public Texture dgc;
public Texture dgd;
/// <summary>
/// Nothing here sizes RippleFrames or ShoreShadows. Their lengths are whatever the assigned arrays
/// have, so loops over them must use the actual length.
/// </summary>
public Texture[] RippleFrames;
public Texture[] ShoreShadows;
/// <summary>
/// Spawn holds a TowerFramesB, dgf holds a TowerFramesC and Flyovers holds a TowerFramesA, so the
/// field order does not match the letter order of the types.
/// </summary>
public TowerFramesB Spawn = new TowerFramesB();
public TowerFramesC dgf = new TowerFramesC();
public TowerFramesA Flyovers = new TowerFramesA();
public sealed class TowerFramesA
{
public Texture[] A;
public Texture[] B;
public Texture[] C;
}
public sealed class TowerFramesB
{
public Texture[] VariantA;
public Texture[] VariantB;
public Texture[] VariantC;
}
/// <summary>
/// The other two tower groups hold only arrays. This one holds seven single textures and three
/// FlashExportFile references, all null until assigned.
/// </summary>
public sealed class TowerFramesC
{
public Texture dgp;
public Texture dgq;
public Texture dgr;
public Texture dgs;
public Texture dgt;
public Texture dgu;
public Texture dgv;
public FlashExportFile dgw;
public FlashExportFile dgx;
public FlashExportFile dgy;
}
}
/// <summary>
/// CastleTextures has nineteen single textures, one array and four nested groups. The groups are
/// created with the instance; everything else starts null.
/// </summary>
public sealed class CastleTextures
{
public Texture Background;
public Texture OptionSlotBorders;
public Texture RewardSelectedHighlight;
public Texture MainMenuButtonHovered;
public Texture OptionButton;
public Texture StylizedLevelDescriptionIndicator;
public Texture ChapterBackground;
public Texture MainMenuButton;
public Texture LevelDescriptionBackground;
public Texture OptionButtonHovered;
public Texture BackgroundFrame;
public Texture OptionSlotOverlay;
public Texture RewardSelected;
public Texture StylizedLevelDescriptionBackground;
public Texture OptionSlotSegment;
public Texture RewardBackgroundPanel;
public Texture UnlockRectangle;
public Texture UnlockedModeDetailsBackground;
public Texture MapPin;
public Texture[] dhu;
public CastleFramesB ChapterButtons = new CastleFramesB();
public CastleFramesA UnlockedSpecialModes = new CastleFramesA();
/// <summary>
/// Map is a getter over Texts, and MissionObjects on the next line is a getter over Images, so each
/// pair names one object. Replacing Texts also changes what Map returns, and changes made through
/// either name are seen through the other.
/// </summary>
public CastleFramesD Texts = new CastleFramesD(); public CastleFramesD Map => Texts;
public CastleFramesC Images = new CastleFramesC(); public CastleFramesC MissionObjects => Images;
public sealed class CastleFramesA
{
public Texture ConnectDialogueButton;
public Texture SolvedRadioPuzzleButton;
public Texture SolitaireButtonHovered;
public Texture RainRadioPuzzleButtonHovered;
public Texture SolitaireButton;
public Texture SolvedRadioPuzzleButtonHovered;
public Texture ConnectDialogueButtonHovered;
public Texture RainRadioPuzzleButton;
public Texture MixedRadioPuzzleButton;
public Texture MixedRadioPuzzleButtonHovered;
}
/// <summary>
/// There are five named button states plus Texture6. Each is a separate reference, so the same
/// texture can be assigned to several states.
/// </summary>
public sealed class CastleFramesB
{
public Texture ComingSoon;
public Texture Hovered;
public Texture Locked;
public Texture Normal;
public Texture Selected;
public Texture Texture6;
}
public sealed class CastleFramesC
{
/// <summary>
/// Buoy and Kelp are read-only aliases for FeaturedImages and AlternateImages. StandardImages and
/// SelectionHighlights have no alias.
/// </summary>
public Texture[] FeaturedImages; public Texture[] Buoy => FeaturedImages;
public Texture[] AlternateImages; public Texture[] Kelp => AlternateImages;
public Texture[] StandardImages;
public Texture[] SelectionHighlights;
}
/// <summary>
/// CastleFramesD holds one texture and three arrays. Nothing here ties the lengths of the arrays
/// together, so code that indexes them with the same index must check each length.
/// </summary>
public sealed class CastleFramesD
{
public Texture LockedBackground;
public Texture[] DiplomaticIntro1;
public Texture[] DiplomaticIntro2;
public Texture[] DiplomaticIntro3;
}
}
/// <summary>
/// Each of the first two fields has a read-only alias: BombBoxLines reads Frame and DefaultClip
/// reads BombBox. VictoryClip has no alias. To change what DefaultClip returns, assign BombBox.
/// </summary>
public sealed class GateTextures
{
public Texture Frame; public Texture BombBoxLines => Frame;
public FlashExportFile BombBox; public FlashExportFile DefaultClip => BombBox;
public FlashExportFile VictoryClip;
}
/// <summary>
/// RenderState has nine top-level textures and one nested group. Only the group is allocated with
/// the instance.
/// </summary>
public sealed class RenderState
{
public Texture BACKGROUND;
public Texture BACKTOMAP;
public Texture SEMAPBASE;
public Texture BACKTOMAP_HOVERED;
public Texture MAP_TRANSITION_LEFT;
public Texture TAB_ON;
public Texture MAP_TRANSITION;
public Texture BACKTOMAP_OPAQUE;
public Texture BACKTOMAP_FILLED;
/// <summary>
/// UNITMAP is a getter over puzzles, so both names reach the same WallFrames object, even after
/// puzzles is reassigned.
/// </summary>
public WallFrames puzzles = new WallFrames(); public WallFrames UNITMAP => puzzles;
/// <summary>
/// WallFrames has thirty-eight texture fields and no arrays or nested groups. All of them are null
/// until assigned.
/// </summary>
public sealed class WallFrames
{
public Texture BAD_MARKER;
public Texture REFERS_SCORE;
public Texture WATT_APPEAR;
public Texture LIGHT_RED;
public Texture LOGO;
public Texture TILE;
public Texture DIAL_OUT;
public Texture LIGHT_GREEN;
public Texture LAB_ONLINE_BASE;
public Texture MAP_BASE;
public Texture DIAL_APPEAR;
public Texture SMALLDISP;
public Texture X_MARK;
public Texture textureBendUpTop;
public Texture textureAmp;
public Texture textureBendDown;
public Texture textureBendUp;
public Texture textureAntenna;
public Texture textureMixDown;
public Texture textureDTapDownTop;
public Texture textureDTapUpTop;
public Texture textureJoin;
public Texture textureFilterBoth;
public Texture textureBendDownTop;
public Texture textureFilterLow;
public Texture textureDTapUp;
public Texture textureMixUp;
public Texture textureOsci;
public Texture textureDTapDown;
public Texture textureMixDownTop;
public Texture textureOutput;
public Texture textureFilterHigh;
public Texture texturePipe;
public Texture textureShifterD;
public Texture textureShifterU;
public Texture textureSplit;
public Texture textureSplitTop;
public Texture Texture38;
}
}
/// <summary>
/// EffectGraphics has twelve single textures and three arrays, all null at first, plus one
/// RoofFrames group created with the instance.
/// </summary>
public sealed class EffectGraphics
{
public Texture dku;
public Texture dkv;
public Texture dkw;
public Texture dkx;
public Texture HiveBase;
public Texture dkz;
public Texture dla;
public Texture dlb;
public Texture ShoreTexture;
public Texture dld;
public Texture dle;
public Texture dlf;
public Texture[] SpireTextures;
public Texture[] SteamFramesA;
public Texture[] SteamFramesB;
public RoofFrames dlg = new RoofFrames();
/// <summary>
/// RoofFrames has seven textures and one FlashExportFile, all null until assigned.
/// </summary>
public sealed class RoofFrames
{
public Texture dlk;
public Texture dll;
public Texture dlm;
public Texture dln;
public Texture dlo;
public Texture dlp;
public Texture dlq;
public FlashExportFile dlr;
}
}
/// <summary>
/// dmd is the FlagSets holder and dme is FlagFramesA. The letters do not follow any order of the
/// nested classes.
/// </summary>
public sealed class AnimationState
{
/// <summary>
/// Texture1 through Texture11 are eleven independent fields. FlagFramesA declares its own
/// Texture11, reached as dme.Texture11; it is a separate field and not an alias of this one.
/// </summary>
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
public Texture Texture4;
public Texture Texture5;
public Texture Texture6;
public Texture Texture7;
public Texture Texture8;
public Texture Texture9;
public Texture Texture10;
public Texture Texture11;
public FlagSets dmd = new FlagSets();
public FlagFramesA dme = new FlagFramesA();
/// <summary>
/// FlagFramesA holds twenty-four single textures and nothing else, and all of them start null.
/// </summary>
public sealed class FlagFramesA
{
public Texture dmf;
public Texture dmg;
public Texture dmh;
public Texture dmi;
public Texture dmj;
public Texture dmk;
public Texture dml;
public Texture dmm;
public Texture dmn;
public Texture dmo;
public Texture Texture11;
public Texture dmq;
public Texture dmr;
public Texture dms;
public Texture dmt;
public Texture dmu;
public Texture dmv;
public Texture dmw;
public Texture dmx;
public Texture dmy;
public Texture dmz;
public Texture dna;
public Texture dnb;
public Texture dnc;
}
/// <summary>
/// FlagSets holds one texture, dnd, plus forty-seven slot fields, one for each FlagSlot type
/// numbered 1 to 47, all created with the FlagSets instance. Field letters and slot numbers follow
/// no shared order. Part45, for example, holds a FlagSlot4, while the FlagSlot45 is held by dnj.
/// </summary>
public sealed class FlagSets
{
public Texture dnd;
public FlagSlot39 dne = new FlagSlot39();
public FlagSlot32 dnf = new FlagSlot32();
public FlagSlot38 dng = new FlagSlot38();
public FlagSlot25 dnh = new FlagSlot25();
public FlagSlot23 dni = new FlagSlot23();
public FlagSlot45 dnj = new FlagSlot45();
public FlagSlot16 dnk = new FlagSlot16();
public FlagSlot12 dnl = new FlagSlot12();
public FlagSlot44 dnm = new FlagSlot44();
public FlagSlot46 dnn = new FlagSlot46();
public FlagSlot43 dno = new FlagSlot43();
public FlagSlot6 dnp = new FlagSlot6();
public FlagSlot20 dnq = new FlagSlot20();
public FlagSlot1 dnr = new FlagSlot1();
public FlagSlot41 dns = new FlagSlot41();
public FlagSlot36 dnt = new FlagSlot36();
public FlagSlot27 dnu = new FlagSlot27();
public FlagSlot26 dnv = new FlagSlot26();
public FlagSlot19 dnw = new FlagSlot19();
public FlagSlot31 dnx = new FlagSlot31();
public FlagSlot2 dny = new FlagSlot2();
public FlagSlot13 dnz = new FlagSlot13();
public FlagSlot17 doa = new FlagSlot17();
public FlagSlot10 dob = new FlagSlot10();
public FlagSlot35 doc = new FlagSlot35();
public FlagSlot34 dod = new FlagSlot34();
public FlagSlot28 doe = new FlagSlot28();
public FlagSlot3 dof = new FlagSlot3();
public FlagSlot33 dog = new FlagSlot33();
public FlagSlot40 doh = new FlagSlot40();
public FlagSlot42 doi = new FlagSlot42();
public FlagSlot5 doj = new FlagSlot5();
public FlagSlot24 dok = new FlagSlot24();
public FlagSlot22 dol = new FlagSlot22();
public FlagSlot15 dom = new FlagSlot15();
public FlagSlot30 don = new FlagSlot30();
public FlagSlot47 doo = new FlagSlot47();
public FlagSlot7 dop = new FlagSlot7();
public FlagSlot21 doq = new FlagSlot21();
public FlagSlot37 dor = new FlagSlot37();
public FlagSlot14 dos = new FlagSlot14();
public FlagSlot8 dot = new FlagSlot8();
public FlagSlot11 dou = new FlagSlot11();
public FlagSlot29 dov = new FlagSlot29();
/// <summary>
/// The number in the field name differs from the type's number here; the sprite is read as
/// Part45.Clip.
/// </summary>
public FlagSlot4 Part45 = new FlagSlot4();
public FlagSlot18 dox = new FlagSlot18();
public FlagSlot9 doy = new FlagSlot9();
/// <summary>
/// The slots differ in content. Most hold one AnimatedSprite, some pair a FlashExportFile with an
/// AnimatedSprite, some hold a single Texture or a single FlashExportFile, and FlagSlot40 holds two
/// FlashExportFile references. Code that walks the slots therefore cannot treat them all the same
/// way.
/// </summary>
public sealed class FlagSlot1
{
public AnimatedSprite doz;
}
public sealed class FlagSlot2
{
public FlashExportFile dpa;
}
public sealed class FlagSlot3
{
public AnimatedSprite dpb;
public AnimatedSprite dpc;
}
public sealed class FlagSlot4
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot5
{
public AnimatedSprite dpe;
}
public sealed class FlagSlot6
{
public FlashExportFile dpf;
public AnimatedSprite dpg;
}
public sealed class FlagSlot7
{
public FlashExportFile dph;
public AnimatedSprite dpi;
}
public sealed class FlagSlot8
{
public Texture dpj;
}
public sealed class FlagSlot9
{
public AnimatedSprite dpk;
}
public sealed class FlagSlot10
{
public AnimatedSprite dpl;
}
public sealed class FlagSlot11
{
public AnimatedSprite dpm;
}
public sealed class FlagSlot12
{
public AnimatedSprite dpn;
}
public sealed class FlagSlot13
{
public AnimatedSprite dpo;
}
public sealed class FlagSlot14
{
public Texture dpp;
}
public sealed class FlagSlot15
{
public FlashExportFile dpq;
public AnimatedSprite dpr;
}
public sealed class FlagSlot16
{
public Texture dps;
}
public sealed class FlagSlot17
{
public AnimatedSprite dpt;
}
/// <summary>
/// FlagSlot18 pairs a Texture with an AnimatedSprite. It is the only slot here that combines those
/// two kinds; every other slot with a Texture holds nothing else.
/// </summary>
public sealed class FlagSlot18
{
public Texture dpu;
public AnimatedSprite dpv;
}
public sealed class FlagSlot19
{
public AnimatedSprite dpw;
}
public sealed class FlagSlot20
{
public AnimatedSprite dpx;
public AnimatedSprite dpy;
}
public sealed class FlagSlot21
{
public AnimatedSprite dpz;
public AnimatedSprite dqa;
}
public sealed class FlagSlot22
{
public FlashExportFile dqb;
public AnimatedSprite dqc;
}
/// <summary>
/// Here the AnimatedSprite is declared before the FlashExportFile, the reverse of FlagSlot6, 7, 15,
/// 22 and 25. This order has no effect on access by name.
/// </summary>
public sealed class FlagSlot23
{
public AnimatedSprite dqd;
public FlashExportFile dqe;
}
public sealed class FlagSlot24
{
public AnimatedSprite dqf;
}
public sealed class FlagSlot25
{
public FlashExportFile dqg;
public AnimatedSprite dqh;
}
public sealed class FlagSlot26
{
public AnimatedSprite dqi;
}
public sealed class FlagSlot27
{
public AnimatedSprite dqj;
}
public sealed class FlagSlot28
{
public Texture dqk;
}
public sealed class FlagSlot29
{
public AnimatedSprite dql;
}
public sealed class FlagSlot30
{
public AnimatedSprite dqm;
}
public sealed class FlagSlot31
{
public AnimatedSprite dqn;
}
public sealed class FlagSlot32
{
public Texture dqo;
}
public sealed class FlagSlot33
{
public FlashExportFile dqp;
}
public sealed class FlagSlot34
{
public AnimatedSprite dqq;
}
public sealed class FlagSlot35
{
public AnimatedSprite dqr;
}
public sealed class FlagSlot36
{
public AnimatedSprite dqs;
public AnimatedSprite dqt;
}
public sealed class FlagSlot37
{
public Texture dqu;
}
public sealed class FlagSlot38
{
public AnimatedSprite dqv;
}
public sealed class FlagSlot39
{
public AnimatedSprite dqw;
public AnimatedSprite dqx;
}
/// <summary>
/// FlagSlot40 holds two FlashExportFile references and no sprite, so code expecting an
/// AnimatedSprite in every slot will find none here.
/// </summary>
public sealed class FlagSlot40
{
public FlashExportFile dqy;
public FlashExportFile dqz;
}
public sealed class FlagSlot41
{
public AnimatedSprite dra;
}
public sealed class FlagSlot42
{
public Texture drb;
}
public sealed class FlagSlot43
{
public AnimatedSprite drc;
public AnimatedSprite drd;
}
public sealed class FlagSlot44
{
public AnimatedSprite dre;
}
public sealed class FlagSlot45
{
public AnimatedSprite drf;
}
public sealed class FlagSlot46
{
public AnimatedSprite drg;
}
public sealed class FlagSlot47
{
public FlashExportFile drh;
}
}
}
public sealed partial class AnimationSetCatalog
{
/// <summary>
/// These are three independent texture fields with no initializers, so a new AnimationSetCatalog
/// holds three null references until they are assigned.
/// </summary>
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
}
}
