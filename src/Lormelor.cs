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
/// Three frame sequences, each null until assigned. Nothing here fixes their lengths or requires
/// the sequences to match in length.
/// </summary>
public sealed class ArmorFrameSet
{
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
}
/// <summary>
/// Four frame sequences, each null until assigned. No length rule is kept here.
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
/// This class holds one wrapper per weapon slot, and each wrapper is created with the rig. A path
/// like rig.Slot3.Animations therefore never hits an unset wrapper, though Animations itself stays
/// at its default until it is filled. Declaration order does not follow slot numbers. The
/// initializers do not depend on each other, so reordering them is harmless.
/// </summary>
public sealed class SkinAnimationRigI
{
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
/// Every wrapper is a distinct type holding a single UnitAnimationSet. Assigning a Slot2 wrapper
/// into Slot1 will not compile, which keeps slots from being swapped by mistake.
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
/// Seven shield slots follow the same pattern: one wrapper per slot, created with the holder, with
/// Animations filled in later.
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
/// Fifteen bow slots, plus one ExtraAnimations group. Slots 1 through 15 each appear exactly once,
/// in an order unrelated to their numbers.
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
/// The extra group is created here, so its own two sets already exist when this holder is
/// constructed.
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
/// Set1 holds a BowExtraSet2 and Set2 holds a BowExtraSet1. The set numbers and type numbers are
/// crossed, so go by the type when wiring data in.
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
/// Five spear slots. SpearAnimSet4 is declared before SpearAnimSet3, and access by name makes that
/// order irrelevant.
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
/// Twenty-three mount slots, covering 1 through 23 each exactly once. They are listed out of
/// numeric order.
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
/// Eight scout slots, each created with the holder. Their Animations are assigned later.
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
/// Four single textures. They stay at their default until the game fills them.
/// </summary>
public sealed class BannerFrames
{
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
public Texture Texture4;
}
/// <summary>
/// Nineteen single textures and two frame sequences, plus three nested tower sets created with this
/// object. The sets exist from construction, while their contents are filled later.
/// </summary>
public sealed class ParticleState
{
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
public Texture Texture12;
public Texture Texture13;
public Texture Texture14;
public Texture Texture15;
public Texture Texture16;
public Texture Texture17;
public Texture Texture18;
public Texture Texture19;
public Texture[] Frames1;
public Texture[] Frames2;
/// <summary>
/// The sets are declared in the order B, C, A. Their initializers are independent, so the order has
/// no effect.
/// </summary>
public TowerFramesB SetB = new TowerFramesB();
public TowerFramesC SetC = new TowerFramesC();
public TowerFramesA SetA = new TowerFramesA();
public sealed class TowerFramesA
{
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
}
public sealed class TowerFramesB
{
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
}
/// <summary>
/// Unlike A and B, this set holds single textures and three exported vector models rather than
/// frame sequences.
/// </summary>
public sealed class TowerFramesC
{
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
public Texture Texture4;
public Texture Texture5;
public Texture Texture6;
public Texture Texture7;
public FlashExportFile Model1;
public FlashExportFile Model2;
public FlashExportFile Model3;
}
}
/// <summary>
/// Nineteen textures, one frame sequence, and four nested sets. The sets are created with this
/// object, but the frame sequence stays null until assigned.
/// </summary>
public sealed class CastleTextures
{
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
public Texture Texture12;
public Texture Texture13;
public Texture Texture14;
public Texture Texture15;
public Texture Texture16;
public Texture Texture17;
public Texture Texture18;
public Texture Texture19;
public Texture[] Frames;
public CastleFramesB SetB = new CastleFramesB();
public CastleFramesA SetA = new CastleFramesA();
public CastleFramesD SetD = new CastleFramesD();
public CastleFramesC SetC = new CastleFramesC();
public sealed class CastleFramesA
{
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
}
public sealed class CastleFramesB
{
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
public Texture Texture4;
public Texture Texture5;
public Texture Texture6;
}
public sealed class CastleFramesC
{
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
public Texture[] Frames4;
}
/// <summary>
/// One lone texture alongside three frame sequences. The sequences stay null until assigned.
/// </summary>
public sealed class CastleFramesD
{
public Texture Texture;
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
}
}
/// <summary>
/// One texture and two exported vector models, all left at their defaults until loaded.
/// </summary>
public sealed class GateTextures
{
public Texture Texture;
public FlashExportFile Model1;
public FlashExportFile Model2;
}
/// <summary>
/// Nine textures plus a WallFrames set of 38 textures. The set is created with this object.
/// </summary>
public sealed class RenderState
{
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
public Texture Texture4;
public Texture Texture5;
public Texture Texture6;
public Texture Texture7;
public Texture Texture8;
public Texture Texture9;
public WallFrames FrameSet = new WallFrames();
public sealed class WallFrames
{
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
public Texture Texture12;
public Texture Texture13;
public Texture Texture14;
public Texture Texture15;
public Texture Texture16;
public Texture Texture17;
public Texture Texture18;
public Texture Texture19;
public Texture Texture20;
public Texture Texture21;
public Texture Texture22;
public Texture Texture23;
public Texture Texture24;
public Texture Texture25;
public Texture Texture26;
public Texture Texture27;
public Texture Texture28;
public Texture Texture29;
public Texture Texture30;
public Texture Texture31;
public Texture Texture32;
public Texture Texture33;
public Texture Texture34;
public Texture Texture35;
public Texture Texture36;
public Texture Texture37;
public Texture Texture38;
}
}
/// <summary>
/// Twelve textures, three frame sequences, and a RoofFrames set. The set is created here and holds
/// seven textures and one exported model.
/// </summary>
public sealed class EffectGraphics
{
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
public Texture Texture12;
public Texture[] Frames1;
public Texture[] Frames2;
public Texture[] Frames3;
public RoofFrames FrameSet = new RoofFrames();
public sealed class RoofFrames
{
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
public Texture Texture4;
public Texture Texture5;
public Texture Texture6;
public Texture Texture7;
public FlashExportFile Model;
}
}
/// <summary>
/// SetB is the FlagSets holder and SetA is FlagFramesA. The letters do not follow any order of the
/// nested classes.
/// </summary>
public sealed class AnimationState
{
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
/// <summary>
/// Both flag holders are created along with this state. Only the textures and clips inside them
/// wait to be assigned.
/// </summary>
public FlagSets SetB = new FlagSets();
public FlagFramesA SetA = new FlagFramesA();
public sealed class FlagFramesA
{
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
public Texture Texture12;
public Texture Texture13;
public Texture Texture14;
public Texture Texture15;
public Texture Texture16;
public Texture Texture17;
public Texture Texture18;
public Texture Texture19;
public Texture Texture20;
public Texture Texture21;
public Texture Texture22;
public Texture Texture23;
public Texture Texture24;
}
/// <summary>
/// Part numbers do not follow FlagSlot numbers. For example, Part1 holds a FlagSlot39 and Part14
/// holds a FlagSlot1. Choose a part by its declared type, not by its index. The 47 parts cover
/// FlagSlot1 through FlagSlot47, each exactly once.
/// </summary>
public sealed class FlagSets
{
/// <summary>
/// This texture belongs to the FlagSets holder itself and is not part of any numbered part.
/// </summary>
public Texture Texture;
public FlagSlot39 Part1 = new FlagSlot39();
public FlagSlot32 Part2 = new FlagSlot32();
public FlagSlot38 Part3 = new FlagSlot38();
public FlagSlot25 Part4 = new FlagSlot25();
public FlagSlot23 Part5 = new FlagSlot23();
public FlagSlot45 Part6 = new FlagSlot45();
public FlagSlot16 Part7 = new FlagSlot16();
public FlagSlot12 Part8 = new FlagSlot12();
public FlagSlot44 Part9 = new FlagSlot44();
public FlagSlot46 Part10 = new FlagSlot46();
public FlagSlot43 Part11 = new FlagSlot43();
public FlagSlot6 Part12 = new FlagSlot6();
public FlagSlot20 Part13 = new FlagSlot20();
public FlagSlot1 Part14 = new FlagSlot1();
public FlagSlot41 Part15 = new FlagSlot41();
public FlagSlot36 Part16 = new FlagSlot36();
public FlagSlot27 Part17 = new FlagSlot27();
public FlagSlot26 Part18 = new FlagSlot26();
public FlagSlot19 Part19 = new FlagSlot19();
public FlagSlot31 Part20 = new FlagSlot31();
public FlagSlot2 Part21 = new FlagSlot2();
public FlagSlot13 Part22 = new FlagSlot13();
public FlagSlot17 Part23 = new FlagSlot17();
public FlagSlot10 Part24 = new FlagSlot10();
public FlagSlot35 Part25 = new FlagSlot35();
public FlagSlot34 Part26 = new FlagSlot34();
public FlagSlot28 Part27 = new FlagSlot28();
public FlagSlot3 Part28 = new FlagSlot3();
public FlagSlot33 Part29 = new FlagSlot33();
public FlagSlot40 Part30 = new FlagSlot40();
public FlagSlot42 Part31 = new FlagSlot42();
public FlagSlot5 Part32 = new FlagSlot5();
public FlagSlot24 Part33 = new FlagSlot24();
public FlagSlot22 Part34 = new FlagSlot22();
public FlagSlot15 Part35 = new FlagSlot15();
public FlagSlot30 Part36 = new FlagSlot30();
public FlagSlot47 Part37 = new FlagSlot47();
public FlagSlot7 Part38 = new FlagSlot7();
public FlagSlot21 Part39 = new FlagSlot21();
public FlagSlot37 Part40 = new FlagSlot37();
public FlagSlot14 Part41 = new FlagSlot14();
public FlagSlot8 Part42 = new FlagSlot8();
public FlagSlot11 Part43 = new FlagSlot11();
public FlagSlot29 Part44 = new FlagSlot29();
public FlagSlot4 Part45 = new FlagSlot4();
public FlagSlot18 Part46 = new FlagSlot18();
public FlagSlot9 Part47 = new FlagSlot9();
/// <summary>
/// The slot types differ in shape. Some hold one clip, some two clips, a model, a texture, or a
/// model with a clip. Because each slot has its own type, the compiler rejects swapping parts
/// between slots.
/// </summary>
public sealed class FlagSlot1
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot2
{
public FlashExportFile Model;
}
public sealed class FlagSlot3
{
public AnimatedSprite Clip1;
public AnimatedSprite Clip2;
}
public sealed class FlagSlot4
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot5
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot6
{
public FlashExportFile Model;
public AnimatedSprite Clip;
}
public sealed class FlagSlot7
{
public FlashExportFile Model;
public AnimatedSprite Clip;
}
public sealed class FlagSlot8
{
public Texture Texture;
}
public sealed class FlagSlot9
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot10
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot11
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot12
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot13
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot14
{
public Texture Texture;
}
public sealed class FlagSlot15
{
public FlashExportFile Model;
public AnimatedSprite Clip;
}
public sealed class FlagSlot16
{
public Texture Texture;
}
public sealed class FlagSlot17
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot18
{
public Texture Texture;
public AnimatedSprite Clip;
}
public sealed class FlagSlot19
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot20
{
public AnimatedSprite Clip1;
public AnimatedSprite Clip2;
}
public sealed class FlagSlot21
{
public AnimatedSprite Clip1;
public AnimatedSprite Clip2;
}
public sealed class FlagSlot22
{
public FlashExportFile Model;
public AnimatedSprite Clip;
}
/// <summary>
/// This slot declares Clip before Model, unlike its siblings. Members are reached by name, so
/// declaration order has no effect.
/// </summary>
public sealed class FlagSlot23
{
public AnimatedSprite Clip;
public FlashExportFile Model;
}
public sealed class FlagSlot24
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot25
{
public FlashExportFile Model;
public AnimatedSprite Clip;
}
public sealed class FlagSlot26
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot27
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot28
{
public Texture Texture;
}
public sealed class FlagSlot29
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot30
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot31
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot32
{
public Texture Texture;
}
public sealed class FlagSlot33
{
public FlashExportFile Model;
}
public sealed class FlagSlot34
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot35
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot36
{
public AnimatedSprite Clip1;
public AnimatedSprite Clip2;
}
public sealed class FlagSlot37
{
public Texture Texture;
}
public sealed class FlagSlot38
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot39
{
public AnimatedSprite Clip1;
public AnimatedSprite Clip2;
}
public sealed class FlagSlot40
{
public FlashExportFile Model1;
public FlashExportFile Model2;
}
public sealed class FlagSlot41
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot42
{
public Texture Texture;
}
public sealed class FlagSlot43
{
public AnimatedSprite Clip1;
public AnimatedSprite Clip2;
}
public sealed class FlagSlot44
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot45
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot46
{
public AnimatedSprite Clip;
}
public sealed class FlagSlot47
{
public FlashExportFile Model;
}
}
}
public sealed partial class AnimationSetCatalog
{
/// <summary>
/// This part of the catalog adds only three textures. Other members may live in other parts of the
/// partial class.
/// </summary>
public Texture Texture1;
public Texture Texture2;
public Texture Texture3;
}
}
