public sealed partial class SpriteSheets
{
	public sealed partial class AnimationSetCatalog
	{
		/// <summary>
		/// Every field in this catalog is given a fresh object by its initializer when a catalog is
		/// constructed. A new catalog therefore has no null group until a caller assigns one, which
		/// is possible because the fields are public and writable. Each catalog instance gets its
		/// own tree of group objects, not shared with any other instance.
		/// </summary>
		public AnimationGroup14 Group14 = new AnimationGroup14();

		/// <summary>
		/// Holds one UnitAnimationSet and two Texture arrays. The object itself exists from
		/// construction, but Animation, IdleFrames and AttackFrames all start null and must be
		/// assigned before they are read or indexed.
		/// </summary>
		public BasicUnitAnimations BasicUnit = new BasicUnitAnimations();

		/// <summary>
		/// What a field offers is set by its declared type, not by its name. Airstrike holds a
		/// ChariotAnimations, so it exposes Animation and an Explosion array and nothing else.
		/// </summary>
		public ChariotAnimations Airstrike = new ChariotAnimations();

		public AnimationGroup08 Group08 = new AnimationGroup08();

		public BasicInfantryAnimations BasicInfantry = new BasicInfantryAnimations();

		public SpearAnimations Spear = new SpearAnimations();

		public AnimationGroup18 Group18 = new AnimationGroup18();

		public SiegeAnimations Siege = new SiegeAnimations();

		public BannerAnimations Banner = new BannerAnimations();

		public PriestAnimations Priest = new PriestAnimations();

		/// <summary>
		/// drv is a get-only property that returns Effects on every read, so both names reach the
		/// same object. If Effects is later replaced with a new instance, drv returns the new one.
		/// drv has no setter, so writes must go through Effects.
		/// </summary>
		public SiegeEngineAnimations Effects = new SiegeEngineAnimations(); public SiegeEngineAnimations drv => Effects;

		public AnimationGroup12 Group12 = new AnimationGroup12();

		public AnimationGroup07 Group07 = new AnimationGroup07();

		public ShieldAnimations Shield = new ShieldAnimations();

		public AnimationGroup04 Group04 = new AnimationGroup04();

		public ArchersAnimations Archers = new ArchersAnimations();

		public ScoutCartAnimations ScoutCart = new ScoutCartAnimations();

		/// <summary>
		/// Myriad is typed AnimationGroup11, so its members are those of that type, whatever the
		/// field name suggests.
		/// </summary>
		public AnimationGroup11 Myriad = new AnimationGroup11();

		public SpecialistAnimations Specialist = new SpecialistAnimations();

		public RamAnimations Ram = new RamAnimations();

		public WorkerAnimations Worker = new WorkerAnimations();

		public PikemanAnimations Pikeman = new PikemanAnimations();

		public AnimationGroup20 Group20 = new AnimationGroup20();

		public MilitiaAnimations Militia = new MilitiaAnimations();

		public CartAnimations Cart = new CartAnimations();

		public WallAnimations Wall = new WallAnimations();

		public AnimationGroup15 Group15 = new AnimationGroup15();

		public WagonAnimations Wagon = new WagonAnimations();

		public AnimationGroup13 Group13 = new AnimationGroup13();

		public AnimationGroup06 Group06 = new AnimationGroup06();

		public ScoutAnimations Scout = new ScoutAnimations();

		public AnimationGroup01 Group01 = new AnimationGroup01();

		public KnightAnimations Knight = new KnightAnimations();

		public GateAnimations Gate = new GateAnimations();

		public AnimationGroup03 Group03 = new AnimationGroup03();

		public SpearmanAnimations Spearman = new SpearmanAnimations();

		public AnimationGroup05 Group05 = new AnimationGroup05();

		public GuardAnimations Guard = new GuardAnimations();

		public FlagAnimations Flag = new FlagAnimations();

		public HorseArcherAnimations HorseArcher = new HorseArcherAnimations();

		public AnimationGroup19 Group19 = new AnimationGroup19();

		public AnimationGroup10 Group10 = new AnimationGroup10();

		public WarlordAnimations Warlord = new WarlordAnimations();

		public LadderAnimations Ladder = new LadderAnimations();

		public AnimationGroup02 Group02 = new AnimationGroup02();

		/// <summary>
		/// Single holds a SingleAnimationSet, the smallest shape in the catalog: one Animation and
		/// no frame arrays.
		/// </summary>
		public SingleAnimationSet Single = new SingleAnimationSet();

		public AnimationGroup16 Group16 = new AnimationGroup16();

		public AnimationGroup09 Group09 = new AnimationGroup09();

		/// <summary>
		/// Markers is typed SettlerAnimations, so it reaches the Work and Pulse sub-objects
		/// declared in that class.
		/// </summary>
		public SettlerAnimations Markers = new SettlerAnimations();

		/// <summary>
		/// dtj is typed SupportAnimations. Its five sub-objects (Idle, ehk, Buff, ehm, Death) are
		/// created eagerly with it.
		/// </summary>
		public SupportAnimations dtj = new SupportAnimations();

		public OxcartAnimations Oxcart = new OxcartAnimations();

		/// <summary>
		/// Mines is typed MedicAnimations, so it exposes Placement and Heal, each with an Animation
		/// and a Frames array.
		/// </summary>
		public MedicAnimations Mines = new MedicAnimations();

		public TrainingAnimations Training = new TrainingAnimations();

		public CatapultAnimations Catapult = new CatapultAnimations();

		public TowerAnimations Tower = new TowerAnimations();

		public TrebuchetAnimations Trebuchet = new TrebuchetAnimations();

		public AnimationGroup17 Group17 = new AnimationGroup17();

		public BannermanAnimations Bannerman = new BannermanAnimations();

		public ArcherAnimations Archer = new ArcherAnimations();

		public DrummerAnimations Drummer = new DrummerAnimations();

		public HeroAnimations Hero = new HeroAnimations();

		/// <summary>
		/// ExtendedUnit is the deepest tree here, and every intermediate level is built by field
		/// initializers. A path such as ExtendedUnit.Cavalry.Lance.Couch.Animation can be walked
		/// without null checks on the way down, unless a caller has replaced a level with null.
		/// Only the final Animation starts null.
		/// </summary>
		public ExtendedUnitAnimations ExtendedUnit = new ExtendedUnitAnimations();

		/// <summary>
		/// DualVariant bundles two variant objects, each created eagerly when the
		/// DualVariantAnimations is constructed.
		/// </summary>
		public DualVariantAnimations DualVariant = new DualVariantAnimations();

		public MountedAnimations Mounted = new MountedAnimations();

		public sealed class SingleAnimationSet
		{
			/// <summary>
			/// Null until assigned, like every UnitAnimationSet field in this catalog.
			/// </summary>
			public UnitAnimationSet Animation;
		}

		/// <summary>
		/// The two variants share Animation, IdleFrames and AttackFrames, but only VariantTwo
		/// declares DeathFrames. They are separate types with no common base, so code that handles
		/// both must treat them separately.
		/// </summary>
		public sealed class DualVariantAnimations
		{
			public sealed class VariantOneAnimations
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] AttackFrames;
			}

			public sealed class VariantTwoAnimations
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] AttackFrames;

				public Texture[] DeathFrames;
			}

			public VariantOneAnimations VariantOne = new VariantOneAnimations();

			public VariantTwoAnimations VariantTwo = new VariantTwoAnimations();
		}

		/// <summary>
		/// Several groups share this exact member set: BasicUnit, Spearman, Archer, Archers,
		/// HorseArcher and Spear. Each is a separate sealed class with no shared base or interface,
		/// so a method typed for one cannot accept another without overloads or copying.
		/// </summary>
		public sealed class BasicUnitAnimations
		{
			public UnitAnimationSet Animation;

			/// <summary>
			/// Indexing a frame array that is still null throws NullReferenceException. An assigned
			/// array of length 6 accepts indices 0 to 5, and index 6 throws
			/// IndexOutOfRangeException. An empty array is valid but has no frame 0.
			/// </summary>
			public Texture[] IdleFrames;

			public Texture[] AttackFrames;
		}

		/// <summary>
		/// Every leaf class under ExtendedUnitAnimations holds a single UnitAnimationSet and no
		/// Texture arrays. Frame data for these states must therefore come through Animation.
		/// </summary>
		public sealed class ExtendedUnitAnimations
		{
			public sealed class InfantryAnimations
			{
				public sealed class RangedAnimations
				{
					public sealed class ReloadAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class LooseAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class DrawAnimation
					{
						public UnitAnimationSet Animation;
					}

					/// <summary>
					/// Nested type names repeat across parents; LoadAnimation, for example, is
					/// declared separately under Mortar, Cannon and Crew. These are distinct types,
					/// so code outside must qualify them, as in
					/// ArtilleryAnimations.MortarAnimations.LoadAnimation.
					/// </summary>
					public ReloadAnimation Reload = new ReloadAnimation();

					public LooseAnimation Loose = new LooseAnimation();

					public DrawAnimation Draw = new DrawAnimation();
				}

				public sealed class MeleeAnimations
				{
					public sealed class GuardAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class ThrustAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class SlashAnimation
					{
						public UnitAnimationSet Animation;
					}

					public GuardAnimation Guard = new GuardAnimation();

					public ThrustAnimation Thrust = new ThrustAnimation();

					public SlashAnimation Slash = new SlashAnimation();
				}

				/// <summary>
				/// Melee and Ranged are both built when an InfantryAnimations is constructed. Their
				/// three leaf objects each are built in turn by their own initializers.
				/// </summary>
				public MeleeAnimations Melee = new MeleeAnimations();

				public RangedAnimations Ranged = new RangedAnimations();
			}

			public sealed class CavalryAnimations
			{
				public sealed class LanceAnimations
				{
					public sealed class CouchAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class RecoverAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class ThrustLanceAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class SweepAnimation
					{
						public UnitAnimationSet Animation;
					}

					/// <summary>
					/// Thrust here is a ThrustLanceAnimation, a different type from
					/// MeleeAnimations.ThrustAnimation, though both carry only an Animation field.
					/// </summary>
					public ThrustLanceAnimation Thrust = new ThrustLanceAnimation();

					public CouchAnimation Couch = new CouchAnimation();

					public SweepAnimation Sweep = new SweepAnimation();

					public RecoverAnimation Recover = new RecoverAnimation();
				}

				public sealed class RetreatAnimations
				{
					public sealed class StopAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class StartAnimation
					{
						public UnitAnimationSet Animation;
					}

					/// <summary>
					/// LoopAnimation2 has the same single Animation member as its siblings. The
					/// field that holds it is named Loop.
					/// </summary>
					public sealed class LoopAnimation2
					{
						public UnitAnimationSet Animation;
					}

					public sealed class TurnAnimation
					{
						public UnitAnimationSet Animation;
					}

					public StartAnimation Start = new StartAnimation();

					public LoopAnimation2 Loop = new LoopAnimation2();

					public StopAnimation Stop = new StopAnimation();

					public TurnAnimation Turn = new TurnAnimation();
				}

				public sealed class ChargeAnimations
				{
					public sealed class IdleAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class WindupAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class ImpactAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class FollowAnimation
					{
						public UnitAnimationSet Animation;
					}

					public WindupAnimation Windup = new WindupAnimation();

					public ImpactAnimation Impact = new ImpactAnimation();

					public FollowAnimation Follow = new FollowAnimation();

					public IdleAnimation Idle = new IdleAnimation();
				}

				public sealed class WheelAnimations
				{
					public sealed class ForwardAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class BackwardAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class LeftAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class RightAnimation
					{
						public UnitAnimationSet Animation;
					}

					/// <summary>
					/// All four wheel types carry only an Animation field. Any of them could
					/// therefore sit in any of these slots, and the runtime type of each slot
					/// follows its initializer.
					/// </summary>
					public LeftAnimation Left = new LeftAnimation();

					/// <summary>
					/// Right is initialized with a BackwardAnimation, and Backward further down
					/// with a RightAnimation. Code that tests or casts by type sees those types,
					/// not the ones the field names suggest.
					/// </summary>
					public BackwardAnimation Right = new BackwardAnimation();

					public ForwardAnimation Forward = new ForwardAnimation();

					public RightAnimation Backward = new RightAnimation();
				}

				/// <summary>
				/// The four cavalry sub-groups are constructed in declaration order. None reads
				/// another, so that order does not matter.
				/// </summary>
				public ChargeAnimations Charge = new ChargeAnimations();

				public WheelAnimations Wheel = new WheelAnimations();

				public LanceAnimations Lance = new LanceAnimations();

				public RetreatAnimations Retreat = new RetreatAnimations();
			}

			public sealed class ArtilleryAnimations
			{
				public sealed class MortarAnimations
				{
					public sealed class LoadAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class FireAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class IdleAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class ElevateAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class AimAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class RecoilAnimation
					{
						public UnitAnimationSet Animation;
					}

					/// <summary>
					/// The mortar holds six eager state objects and the cannon below holds four.
					/// Aim, Load, Fire and Recoil appear in both but are unrelated types.
					/// </summary>
					public LoadAnimation Load = new LoadAnimation();

					public FireAnimation Fire = new FireAnimation();

					public RecoilAnimation Recoil = new RecoilAnimation();

					public AimAnimation Aim = new AimAnimation();

					public ElevateAnimation Elevate = new ElevateAnimation();

					public IdleAnimation Idle = new IdleAnimation();
				}

				public sealed class CannonAnimations
				{
					public sealed class FireAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class LoadAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class RecoilAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class AimAnimation
					{
						public UnitAnimationSet Animation;
					}

					public LoadAnimation Load = new LoadAnimation();

					public FireAnimation Fire = new FireAnimation();

					public AimAnimation Aim = new AimAnimation();

					public RecoilAnimation Recoil = new RecoilAnimation();
				}

				public sealed class CrewAnimations
				{
					public sealed class SpongeAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class LoadAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class RestAnimation
					{
						public UnitAnimationSet Animation;
					}

					public sealed class RamAnimation
					{
						public UnitAnimationSet Animation;
					}

					public LoadAnimation Load = new LoadAnimation();

					public SpongeAnimation Sponge = new SpongeAnimation();

					public RamAnimation Ram = new RamAnimation();

					public RestAnimation Rest = new RestAnimation();
				}

				/// <summary>
				/// CrewAnimations here is nested in ArtilleryAnimations and is a different type
				/// from SiegeEngineAnimations.CrewAnimations, which holds Texture arrays instead of
				/// an Animation.
				/// </summary>
				public CrewAnimations Crew = new CrewAnimations();

				public CannonAnimations Cannon = new CannonAnimations();

				public MortarAnimations Mortar = new MortarAnimations();
			}

			/// <summary>
			/// Commander is typed ArtilleryAnimations, so it reaches the Crew, Cannon and Mortar
			/// trees.
			/// </summary>
			public ArtilleryAnimations Commander = new ArtilleryAnimations();

			public InfantryAnimations Infantry = new InfantryAnimations();

			public CavalryAnimations Cavalry = new CavalryAnimations();
		}

		/// <summary>
		/// Differs from the Spearman and Archer shape only by the extra WalkFrames array.
		/// </summary>
		public sealed class BasicInfantryAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;
		}

		public sealed class SpearmanAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] AttackFrames;
		}

		public sealed class ArcherAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] AttackFrames;
		}

		/// <summary>
		/// HeroAnimations has the widest flat set in the catalog: one Animation plus six frame
		/// arrays, all null until assigned.
		/// </summary>
		public sealed class HeroAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] RunFrames;

			public Texture[] AttackFrames;

			public Texture[] SkillFrames;

			public Texture[] DeathFrames;
		}

		public sealed class ScoutAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;
		}

		/// <summary>
		/// Siege, Pikeman, Priest, Ram, Wall and Gate share this shape: one Animation and one
		/// IdleFrames array.
		/// </summary>
		public sealed class SiegeAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;
		}

		public sealed class PikemanAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;
		}

		/// <summary>
		/// Shield, Flag, Banner, Training and Tower carry only an Animation. Any frame data they
		/// need must come through that set.
		/// </summary>
		public sealed class ShieldAnimations
		{
			public UnitAnimationSet Animation;
		}

		public sealed class FlagAnimations
		{
			public UnitAnimationSet Animation;
		}

		public sealed class BannerAnimations
		{
			public UnitAnimationSet Animation;
		}

		public sealed class PriestAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;
		}

		/// <summary>
		/// Knight, Warlord, Bannerman and Wagon share the same five members: Animation plus idle,
		/// walk, attack and death arrays.
		/// </summary>
		public sealed class KnightAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;

			public Texture[] DeathFrames;
		}

		public sealed class WarlordAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;

			public Texture[] DeathFrames;
		}

		/// <summary>
		/// Mounted splits one unit into Rider and Mount objects built together. Only Mount declares
		/// WalkFrames, so walking frames for the pair come from Mount.
		/// </summary>
		public sealed class MountedAnimations
		{
			public sealed class MountAnimations
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;

				public Texture[] AttackFrames;
			}

			public sealed class RiderAnimations
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] AttackFrames;
			}

			public RiderAnimations Rider = new RiderAnimations();

			public MountAnimations Mount = new MountAnimations();
		}

		public sealed class MilitiaAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;
		}

		public sealed class ArchersAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] AttackFrames;
		}

		public sealed class TrainingAnimations
		{
			public UnitAnimationSet Animation;
		}

		/// <summary>
		/// Specialist builds eight sub-objects eagerly. Their shapes vary: some carry IdleFrames
		/// and WalkFrames, and some only a single Frames array.
		/// </summary>
		public sealed class SpecialistAnimations
		{
			public sealed class HitAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;

				public Texture[] AttackFrames;
			}

			public sealed class BlockAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;
			}

			public sealed class AttackAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;

				public Texture[] AttackFrames;
			}

			public sealed class CastAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public sealed class TauntAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public sealed class WalkAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;

				public Texture[] RunFrames;
			}

			public sealed class RestAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public sealed class DodgeAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public RestAnimation Rest = new RestAnimation();

			public WalkAnimation Walk = new WalkAnimation();

			public AttackAnimation Attack = new AttackAnimation();

			/// <summary>
			/// Cast is initialized with a DodgeAnimation and Dodge below with a CastAnimation. Both
			/// types expose Animation and Frames, so reads compile the same way, but the objects'
			/// runtime types follow these initializers.
			/// </summary>
			public DodgeAnimation Cast = new DodgeAnimation();

			public CastAnimation Dodge = new CastAnimation();

			public BlockAnimation Block = new BlockAnimation();

			public HitAnimation Hit = new HitAnimation();

			public TauntAnimation Taunt = new TauntAnimation();
		}

		public sealed class GuardAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;
		}

		public sealed class HorseArcherAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] AttackFrames;
		}

		/// <summary>
		/// This Explosion array belongs to ChariotAnimations only. It is separate from
		/// SiegeEngineAnimations.Explosion, and each must be assigned on its own.
		/// </summary>
		public sealed class ChariotAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] Explosion;
		}

		/// <summary>
		/// SiegeEngineAnimations holds no UnitAnimationSet at any level. Everything in it is raw
		/// Texture arrays, reached either directly or through the Dust and Engine sub-objects.
		/// </summary>
		public sealed class SiegeEngineAnimations
		{
			public sealed class CrewAnimations
			{
				/// <summary>
				/// The six crew arrays are independent references. Assigning one array object to
				/// two of them makes both fields share it, so a change to that array's elements
				/// shows through both.
				/// </summary>
				public Texture[] ArriveDown;

				public Texture[] ArriveUp;

				public Texture[] DepartDown;

				public Texture[] DepartLevel;

				public Texture[] DepartUp;

				public Texture[] LoadFrames;
			}

			/// <summary>
			/// Of the engine state types, only Move, Aim, Fire, Smoke, Damage, Destroy, Spin,
			/// Wheel, Pack and Unpack declare ShadowFrames. The rest have only Frames.
			/// </summary>
			public sealed class EngineAnimations
			{
				public sealed class DeployAnimation
				{
					public Texture[] Frames;
				}

				public sealed class IdleAnimation
				{
					public Texture[] Frames;
				}

				public sealed class MoveAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class AimAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class FireAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class ReloadAnimation
				{
					public Texture[] Frames;
				}

				public sealed class TraverseAnimation
				{
					public Texture[] Frames;
				}

				public sealed class FireEffectAnimation
				{
					public Texture[] Frames;
				}

				public sealed class SmokeAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class DamageAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class DestroyAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class SpinAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class WheelAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class GlowAnimation
				{
					public Texture[] Frames;
				}

				public sealed class PackAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class FlashAnimation
				{
					public Texture[] Frames;
				}

				public sealed class UnpackAnimation
				{
					public Texture[] Frames;

					public Texture[] ShadowFrames;
				}

				public sealed class SparksAnimation
				{
					public Texture[] Frames;
				}

				public IdleAnimation Idle = new IdleAnimation();

				/// <summary>
				/// The slot named Move holds a FireEffectAnimation, which has no ShadowFrames.
				/// Which slots offer shadow frames follows each slot's type, not the slot's name.
				/// </summary>
				public FireEffectAnimation Move = new FireEffectAnimation();

				public SpinAnimation Fire = new SpinAnimation();

				public WheelAnimation Reload = new WheelAnimation();

				public SmokeAnimation Aim = new SmokeAnimation();

				/// <summary>
				/// Traverse holds a MoveAnimation, so unlike the type named TraverseAnimation it
				/// carries ShadowFrames.
				/// </summary>
				public MoveAnimation Traverse = new MoveAnimation();

				public PackAnimation Smoke = new PackAnimation();

				public FireAnimation Damage = new FireAnimation();

				public AimAnimation Destroy = new AimAnimation();

				public DamageAnimation Recoil = new DamageAnimation();

				public DeployAnimation Deploy = new DeployAnimation();

				public SparksAnimation Pack = new SparksAnimation();

				public GlowAnimation Unpack = new GlowAnimation();

				public DestroyAnimation Spin = new DestroyAnimation();

				public UnpackAnimation Sparks = new UnpackAnimation();

				public ReloadAnimation Wheel = new ReloadAnimation();

				public FlashAnimation Glow = new FlashAnimation();

				/// <summary>
				/// Flash holds a TraverseAnimation and Glow above holds a FlashAnimation. Each has
				/// only a Frames array.
				/// </summary>
				public TraverseAnimation Flash = new TraverseAnimation();
			}

			/// <summary>
			/// Each of these four fields has a get-only property alias that returns the field's
			/// current array on every read, so both names always see the same reference. The
			/// aliases have no setters, so assignments must target the field itself.
			/// </summary>
			public Texture[] ArmorHit; public Texture[] TrackEndBack => ArmorHit;

			public Texture[] TrackEndFront; public Texture[] HeavyBlood => TrackEndFront;

			public Texture[] Ricochet; public Texture[] SlideLoop => Ricochet;

			public Texture[] CloakBreak; public Texture[] TrackStartFront => CloakBreak;

			public Texture[] Explosion;

			/// <summary>
			/// ebm and the other short-named arrays here are plain Texture arrays with no aliases.
			/// They are null until assigned.
			/// </summary>
			public Texture[] ebm;

			public Texture[] ebn;

			public Texture[] ebo;

			public Texture[] ForestImpact;

			public Texture[] HeavyArmorHit;

			public Texture[] Blood;

			public Texture[] ebs;

			public Texture[] ebt;

			public Texture[] ebu;

			public Texture[] GroundImpact;

			public Texture[] HeavyCoverHit;

			public Texture[] LaserHit;

			public Texture[] MissileHit;

			public Texture[] ReconMissileHit;

			public Texture[] Burn;

			public Texture[] ecb;

			public Texture[] ecc;

			public Texture[] ecd;

			public Texture[] ReconExplosion;

			public Texture[] ShellHit;

			public Texture[] ecg;

			public Texture[] ech;

			public Texture[] eci;

			public Texture[] ecj;

			public Texture[] SlideStart;

			public Texture[] TrackStartBack;

			/// <summary>
			/// Dust and Engine are created eagerly, like the catalog's own groups. Their arrays
			/// stay null until assigned.
			/// </summary>
			public CrewAnimations Dust = new CrewAnimations();

			/// <summary>
			/// Replacing Engine with another EngineAnimations swaps the whole subtree at once.
			/// Anything still holding the old instance keeps seeing the old arrays.
			/// </summary>
			public EngineAnimations Engine = new EngineAnimations();
		}

		public sealed class SpearAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] AttackFrames;
		}

		/// <summary>
		/// Damage, Load and Fire each carry three numbered arrays, Reset carries two, and Crew
		/// carries none. Callers must not assume a Frames3 exists on every catapult state.
		/// </summary>
		public sealed class CatapultAnimations
		{
			public sealed class MoveAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;
			}

			public sealed class IdleAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] IdleFrames;

				public Texture[] WalkFrames;
			}

			public sealed class CrewAnimation
			{
				public UnitAnimationSet Animation;
			}

			public sealed class DamageAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public sealed class LoadAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public sealed class FireAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public sealed class ResetAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;
			}

			public DamageAnimation Damage = new DamageAnimation();

			public IdleAnimation Idle = new IdleAnimation();

			public MoveAnimation Move = new MoveAnimation();

			public CrewAnimation Crew = new CrewAnimation();

			public LoadAnimation Load = new LoadAnimation();

			public FireAnimation Fire = new FireAnimation();

			public ResetAnimation Reset = new ResetAnimation();
		}

		public sealed class RamAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;
		}

		public sealed class TowerAnimations
		{
			public UnitAnimationSet Animation;
		}

		public sealed class WallAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;
		}

		public sealed class GateAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;
		}

		/// <summary>
		/// The ladder keeps four numbered frame arrays beside its Animation. Nothing here ties an
		/// index to a particular array.
		/// </summary>
		public sealed class LadderAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] Frames1;

			public Texture[] Frames2;

			public Texture[] Frames3;

			public Texture[] Frames4;
		}

		/// <summary>
		/// Load, Reset and Release carry three numbered arrays each, while Windup and Idle carry
		/// two.
		/// </summary>
		public sealed class TrebuchetAnimations
		{
			public sealed class WindupAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;
			}

			public sealed class LoadAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public sealed class ResetAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public sealed class IdleAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;
			}

			public sealed class ReleaseAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public WindupAnimation Windup = new WindupAnimation();

			public LoadAnimation Load = new LoadAnimation();

			public ReleaseAnimation Release = new ReleaseAnimation();

			public ResetAnimation Reset = new ResetAnimation();

			public IdleAnimation Idle = new IdleAnimation();
		}

		/// <summary>
		/// Oxcart uses three numbered arrays, while ScoutCart below uses two and Cart a single
		/// Frames.
		/// </summary>
		public sealed class OxcartAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] Frames1;

			public Texture[] Frames2;

			public Texture[] Frames3;
		}

		public sealed class CartAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] Frames;
		}

		/// <summary>
		/// SupportAnimations builds all five of its sub-objects eagerly. As elsewhere, a slot's
		/// contents are set by its type rather than its name.
		/// </summary>
		public sealed class SupportAnimations
		{
			public sealed class HealAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;
			}

			public sealed class BuffAnimation
			{
				public UnitAnimationSet Animation;
			}

			/// <summary>
			/// ehu and eht are single Texture values, not frame arrays, so they are never
			/// indexed. Both are null until assigned.
			/// </summary>
			public sealed class PortraitAnimation
			{
				public Texture ehu;

				public Texture eht;
			}

			public sealed class IdleAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] ehx;

				public Texture[] ehw;
			}

			public sealed class DeathAnimation
			{
				public UnitAnimationSet Animation;
			}

			/// <summary>
			/// The slot named Idle holds a HealAnimation (Animation, Frames1, Frames2). The
			/// IdleAnimation type is held instead by ehk.
			/// </summary>
			public HealAnimation Idle = new HealAnimation();

			/// <summary>
			/// ehk is typed IdleAnimation, so it carries an Animation plus the ehx and ehw arrays.
			/// </summary>
			public IdleAnimation ehk = new IdleAnimation();

			public BuffAnimation Buff = new BuffAnimation();

			/// <summary>
			/// ehm is typed PortraitAnimation and so holds two single Texture references rather
			/// than arrays.
			/// </summary>
			public PortraitAnimation ehm = new PortraitAnimation();

			public DeathAnimation Death = new DeathAnimation();
		}

		/// <summary>
		/// Placement and heal each pair a set with one Frames array, and both are created eagerly.
		/// </summary>
		public sealed class MedicAnimations
		{
			public sealed class IdleAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public sealed class HealAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public IdleAnimation Placement = new IdleAnimation();

			public HealAnimation Heal = new HealAnimation();
		}

		public sealed class ScoutCartAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] Frames1;

			public Texture[] Frames2;
		}

		/// <summary>
		/// Worker builds Idle, Build and Gather eagerly. Build in turn builds its four step
		/// objects, each with an Animation and one Frames array.
		/// </summary>
		public sealed class WorkerAnimations
		{
			public sealed class GatherAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public sealed class BuildAnimations
			{
				public sealed class SawAnimation
				{
					public UnitAnimationSet Animation;

					public Texture[] Frames;
				}

				public sealed class CarryAnimation
				{
					public UnitAnimationSet Animation;

					public Texture[] Frames;
				}

				public sealed class PlaceAnimation
				{
					public UnitAnimationSet Animation;

					public Texture[] Frames;
				}

				public sealed class HammerAnimation
				{
					public UnitAnimationSet Animation;

					public Texture[] Frames;
				}

				public HammerAnimation Hammer = new HammerAnimation();

				public SawAnimation Saw = new SawAnimation();

				public CarryAnimation Carry = new CarryAnimation();

				public PlaceAnimation Place = new PlaceAnimation();
			}

			public sealed class IdleAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;
			}

			public IdleAnimation Idle = new IdleAnimation();

			public BuildAnimations Build = new BuildAnimations();

			public GatherAnimation Gather = new GatherAnimation();
		}

		public sealed class BannermanAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;

			public Texture[] DeathFrames;
		}

		public sealed class DrummerAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;
		}

		public sealed class WagonAnimations
		{
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;

			public Texture[] AttackFrames;

			public Texture[] DeathFrames;
		}

		/// <summary>
		/// In IdleAnimation the first array is named Frames, not Frames1, while WorkAnimation
		/// numbers all three arrays from 1.
		/// </summary>
		public sealed class SettlerAnimations
		{
			public sealed class IdleAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames;

				public Texture[] Frames2;
			}

			public sealed class WorkAnimation
			{
				public UnitAnimationSet Animation;

				public Texture[] Frames1;

				public Texture[] Frames2;

				public Texture[] Frames3;
			}

			public WorkAnimation Work = new WorkAnimation();

			/// <summary>
			/// Pulse is typed IdleAnimation, so it exposes Animation, Frames and Frames2.
			/// </summary>
			public IdleAnimation Pulse = new IdleAnimation();
		}

		public sealed partial class AnimationGroup01
		{
			/// <summary>
			/// AnimationGroup01 is declared partial. The members shown here (Animation, IdleFrames,
			/// WalkFrames) are null until assigned.
			/// </summary>
			public UnitAnimationSet Animation;

			public Texture[] IdleFrames;

			public Texture[] WalkFrames;
		}
	}
}
