/*
 * Builds the scenery list (trees, shrubs, rocks, ground cover and water plants) for a battle map,
 * and keeps per-unit animation bookkeeping for the mission screen. CreateTreePlacements works in
 * stages. It scatters and fixes tree positions on forest and light-forest hexes, then picks
 * sprites by detail level, then swaps trees that spill out of their hex. After that it rings each
 * hive with trees and shrubs, adds extras weighted by distance to hives and forests, and finally
 * sorts everything by Y. Every random draw comes from the one session generator, so adding,
 * removing or reordering a draw shifts all later placements. The animation helpers share the
 * UnitAnimations dictionary and the DirtyUnits and DirtyPoints lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class MissionScreen : IScreen
{
	public static List<Tree> CreateTreePlacements( BattleState state )
	{
		// Grid cells are 60 wide with rows about 38.3 apart. The bounds grow by 20 on each side so
		// trees near the screen edges still get rows.
		Vector2 spacing = new Vector2( 60f, 38.333332f );
		Bounds2 bounds = InputHelper.GetFullBounds().Expanded( 20f, 20f );
		Xorshift128Plus random = GameEnvironment.CurrentSession;
		List<Vector2> hivePositions = CollectHiveHexes( state ).Select( ( hiveHex )=>HexToScreen( hiveHex ) ).ToList();
		// Screen centers of all forest hexes, used only by the distance weighting near the end.
		List<Vector2> forestPositions = GameConstants.FallbackBounds.Where( ( forestHex )=>state[forestHex] == Terrain.Forest ).ToList().Select( ( forestHex )=>HexToScreen( forestHex ) ).ToList();
		List<Tree> trees = new List<Tree>();
		float y = bounds.Bottom;
		while ( y < bounds.Top )
		{
			// Each row is shifted by up to half a cell (±30), so columns don't line up; a draw of
			// 0.25 gives a shift of 15.
			float rowShift = (float)random.NextFloatRange( -0.5f, 0.5f ) * spacing.X;
			float x = bounds.Left;
			while ( x < bounds.Right )
			{
				Vector2 position = new Vector2( x + rowShift, y ) + RandomOffset( random, 7f );
				Hex hex = ScreenToHex( position );
				// A grid point is kept only if it lands on a forest hex and its Y exceeds that hex
				// center's Y minus 40.
				if ( state[hex] == Terrain.Forest && position.Y > HexToScreen( hex ).Y - 40f )
				{
					trees.Add( new Tree { Position = position } );
				}

				x += spacing.X;
			}

			y += spacing.Y;
		}

		// Each forest hex also gets three fixed trees at these offsets from its center, jittered
		// by ±4.
		Vector2[] forestTopOffsets = new Vector2[] { new Vector2( 40f, -40f ), new Vector2( 0f, -60f ), new Vector2( -40f, -40f ) };
		foreach ( Hex forestHex in GameConstants.FallbackBounds.Where( ( candidate )=>state[candidate] == Terrain.Forest ) )
		{
			Vector2 center = HexToScreen( forestHex );
			foreach ( Vector2 offset in forestTopOffsets )
			{
				Vector2 position = center + offset + RandomOffset( random, 4f );
				trees.Add( new Tree { Position = position } );
			}
		}

		Vector2[] lightForestOffsets = new Vector2[]
		{
			new Vector2( 36f, 36f ),
			new Vector2( 0f, 50f ),
			new Vector2( -36f, 36f ),
			new Vector2( 36f, -40f ),
			new Vector2( 0f, -55f ),
			new Vector2( -36f, -40f ),
		};
		foreach ( Hex lightHex in GameConstants.FallbackBounds.Where( ( candidate )=>state[candidate] == Terrain.LightForest ) )
		{
			// The six light-forest offsets turn to follow the road shape: 0 for horizontal, +60°
			// (1.047 rad) for ascending, and -60° for anything else.
			Orientation orientation = GetRoadShape( state, lightHex );
			float angle;
			if ( orientation == Orientation.Horizontal )
			{
				angle = 0f;
			}
			else if ( orientation == Orientation.Ascending )
			{
				angle = 1.0471976f;
			}
			else
			{
				angle = -1.0471976f;
			}

			Vector2 center = HexToScreen( lightHex );
			foreach ( Vector2 offset in lightForestOffsets )
			{
				Vector2 position = center + offset.Rotated( angle ) + RandomOffset( random, 4f );
				trees.Add( new Tree { Position = position } );
			}
		}

		// Low detail draws from AlternateTrees; High detail uses Trees. For any other level no
		// sprite is picked in these branches.
		if ( GetRules().Detail == DetailLevel.Low )
		{
			// There are two sets of four points. Nearness to a clusterCenters point raises the
			// chance of a Clustered sprite, and nearness to a sparseCenters point sets the floor
			// that chance falls to.
			Vector2[] clusterCenters = MapGenerator.ClusterPoints( 4, InputHelper.GetFullBounds() ).Select( ( index )=>index.ToVector2() ).ToArray();
			Vector2[] sparseCenters = MapGenerator.ClusterPoints( 4, InputHelper.GetFullBounds() ).Select( ( index )=>index.ToVector2() ).ToArray();
			foreach ( Tree tree in trees )
			{
				Hex hex = ScreenToHex( tree.Position );
				// Light-forest trees whose Y is below their hex center's Y always get a Sparse
				// sprite.
				if ( state[hex] == Terrain.LightForest && tree.Position.Y < HexToScreen( hex ).Y )
				{
					tree.Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().AlternateTrees.Sparse );
				}
				else
				{
					float minimum = Utility.Remap( sparseCenters.Select( ( point )=>Vector2.Distance( tree.Position, point ) ).Min(), 100f, 300f, 0f, 0.2f );
					// A tree 100 from its nearest cluster point maps to chance 1, and one 300 away
					// maps to minimum. minimum itself runs from 0 to 0.2 over the same distances
					// to the sparse points.
					float clusterChance = Utility.Remap( clusterCenters.Select( ( point )=>Vector2.Distance( tree.Position, point ) ).Min(), 100f, 300f, 1f, minimum );
					if ( random.NextChance( clusterChance ) )
					{
						tree.Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().AlternateTrees.Clustered );
					}
					else
					{
						tree.Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().AlternateTrees.Primary );
					}
				}
			}
		}
		else if ( GetRules().Detail == DetailLevel.High )
		{
			foreach ( Tree tree in trees )
			{
				Hex hex = ScreenToHex( tree.Position );
				if ( state[hex] == Terrain.LightForest )
				{
					if ( tree.Position.Y < HexToScreen( hex ).Y )
					{
						tree.Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.LightForestBack );
					}
					else
					{
						tree.Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.Common );
					}
				}
				else
				{
					SpriteInfo[] pool = null;
					// The roll gives Rare below 0.01 (1%), Uncommon from 0.01 to 0.1 (9%), and
					// Common otherwise (90%).
					float roll = (float)random.NextFloatRange( 0f, 1f );
					if ( roll < 0.01f )
					{
						pool = GameAccessors.GetSpriteAtlasLayout().Trees.Rare;
					}
					else if ( roll < 0.1f )
					{
						pool = GameAccessors.GetSpriteAtlasLayout().Trees.Uncommon;
					}
					else
					{
						pool = GameAccessors.GetSpriteAtlasLayout().Trees.Common;
					}

					tree.Element = random.PickRandom( pool );
				}
			}
		}

		foreach ( Tree tree in trees )
		{
			Hex hex = ScreenToHex( tree.Position );
			// The foot is the position moved by the sprite's origin Y minus 512, plus any sprite
			// height beyond 40. A forest tree whose foot lands in another hex overhangs its hex.
			Vector2 foot = tree.Position + new Vector2( 0f, tree.Element.Origin.Y - 512f + Math.Max( 0f, tree.Element.Size.Y - 40f ) );
			if ( state[hex] == Terrain.Forest && ScreenToHex( foot ) != hex )
			{
				// An overhanging tree is re-rolled only if it sits on the side facing a non-forest
				// neighbor, at (-1,1) for the left or (0,1) for the right.
				bool openLeft = state[hex + new Hex( -1, 1 )] != Terrain.Forest && tree.Position.X < HexToScreen( hex ).X;
				bool openRight = state[hex + new Hex( 0, 1 )] != Terrain.Forest && tree.Position.X > HexToScreen( hex ).X;
				if ( openLeft || openRight )
				{
					SpriteInfo[] pool = GetRules().Detail == DetailLevel.Low ? GameAccessors.GetSpriteAtlasLayout().AlternateTrees.Sparse : GameAccessors.GetSpriteAtlasLayout().Trees.Common;
					tree.Element = random.PickRandom( pool );
				}
			}
		}

		foreach ( Vector2 hivePosition in hivePositions )
		{
			// Seven ring trees take distinct sprites from a shuffled HiveTrees, so that pool must
			// hold at least seven entries.
			SpriteInfo[] ringTrees = GameAccessors.GetSpriteAtlasLayout().Trees.HiveTrees.Shuffled( random ).ToArray();
			for ( int index = 0; index < 7; index++ )
			{
				// Ring angles step 51° with ±20° jitter, at radius 60–90; index 3, for example,
				// lands between 133° and 173°.
				float angle = ( index * 51 + 20 * (float)random.NextFloatRange( -1f, 1f ) ) * 0.017453292f;
				float distance = (float)random.NextFloatRange( 60f, 90f );
				trees.Add(
					new Tree
					{
						Position = hivePosition + new Vector2( distance, 0 ).Rotated( angle ),
						Element = ringTrees[index],
					} );
			}

			// This picks 13 of the 18 outer slots. Slot index 3 is always skipped, so each hive
			// gets 12 or 13 outer plants, depending on whether 3 was chosen.
			int[] chosenSlots = Enumerable.Range( 0, 18 ).Shuffled( random ).Take( 13 ).ToArray();
			for ( int side = 0; side < 6; side++ )
			{
				for ( int slot = 0; slot < 3; slot++ )
				{
					int slotIndex = side * 3 + slot;
					if ( slotIndex != 3 && chosenSlots.Contains( slotIndex ) )
					{
						float degrees = 0f;
						float radius = 0f;
						// Slot 0 sits at radius 140 at side*60+30. Slots 1 and 2 sit at radius
						// 190, at +49 and +11. For side 2 that gives 150°, 169° and 131°.
						switch ( slot )
						{
						case 0:
							degrees = ( side * 60 + 30 );
							radius = 140f;
							break;

						case 1:
							degrees = ( side * 60 + 49 );
							radius = 190f;
							break;

						case 2:
							degrees = ( side * 60 + 11 );
							radius = 190f;
							break;
						}

						trees.Add(
							new Tree
							{
								Position = hivePosition + new Vector2( radius, 0 ).Rotated( degrees * 0.017453292f ) + RandomOffset( random, 10f ),
								Element = random.NextChance( 0.2f ) ? random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.HiveAccents ) : random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.Shrubs ),
							} );
					}
				}
			}
		}

		// Hive weight falls from 1 at distance 300 to 0 at 1400. Forest weight falls from 0.6 at
		// 200 to 0 at 1000. Each hex uses the larger of the two.
		if ( hivePositions.Count > 0 || forestPositions.Count > 0 )
		{
			foreach ( Hex hex in GameConstants.FallbackBounds )
			{
				Terrain terrain = state[hex];
				if ( terrain == Terrain.Forest || terrain == Terrain.Plains )
				{
					float hiveWeight = 0f;
					if ( hivePositions.Count > 0 )
					{
						hiveWeight = Utility.Remap( hivePositions.Select( ( point )=>Vector2.Distance( HexToScreen( hex ), point ) ).Min(), 300f, 1400f, 1f, 0f );
					}

					float forestWeight = 0f;
					if ( forestPositions.Count > 0 )
					{
						forestWeight = Utility.Remap( forestPositions.Select( ( point )=>Vector2.Distance( HexToScreen( hex ), point ) ).Min(), 200f, 1000f, 0.6f, 0f );
					}

					float weight = Math.Max( hiveWeight, forestWeight );
					float roll = (float)random.NextFloatRange( 0f, 1f );
					if ( terrain == Terrain.Forest )
					{
						// For a forest hex with weight 0.6, a roll below 0.2 adds a hive tree, a
						// roll from 0.2 to 0.4 adds a shrub, and anything higher adds nothing.
						if ( weight > 3f * roll )
						{
							trees.Add(
								new Tree
								{
									Position = HexToScreen( hex ) + RandomOffset( random, 50f ),
									Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.HiveTrees ),
								} );
						}
						else if ( weight > 1.5f * roll )
						{
							trees.Add(
								new Tree
								{
									Position = HexToScreen( hex ) + RandomOffset( random, 50f ),
									Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.Shrubs ),
								} );
						}
					}
					else if ( terrain == Terrain.Plains && weight - 0.5f > 2f * roll )
					{
						if ( random.NextChance( 0.5f ) )
						{
							trees.Add(
								new Tree
								{
									Position = HexToScreen( hex ) + new Vector2( 70f, 0 ).Rotated( ( 30 + random.NextInt( 0, 6 ) * 60 ) * 0.017453292f ) + RandomOffset( random, 10f ),
									Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.Rocks ),
								} );
						}
						else
						{
							trees.Add(
								new Tree
								{
									Position = HexToScreen( hex ) + RandomOffset( random, 60f ),
									Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.GroundCover ),
									Layer = SortingLayer.GroundDetails,
								} );
						}
					}
				}
			}
		}

		if ( GetRules().Detail == DetailLevel.High )
		{
			foreach ( Hex hex in GameConstants.FallbackBounds )
			{
				Vector2 center = HexToScreen( hex );
				// The && chain short-circuits, so the 50% draw is made only for water hexes whose
				// (1,0) and (0,1) neighbors are also water and that lie 200–500 from a hive.
				if ( TerrainExtensions.IsWater( state[hex] ) && TerrainExtensions.IsWater( state[hex + new Hex( 1, 0 )] ) && TerrainExtensions.IsWater( state[hex + new Hex( 0, 1 )] ) && hivePositions.Any( ( point )=>Vector2.Distance( center, point ) < 500f && Vector2.Distance( center, point ) > 200f ) && random.NextChance( 0.5f ) )
				{
					// The plant is placed around a point moved (70,36) from the hex center, 15–40
					// away in a random direction.
					center += new Vector2( 70, 36f );
					float distance = (float)random.NextFloatRange( 15f, 40f );
					float angle = (float)random.NextFloatRange( 0f, 2f * (float)Math.PI );
					trees.Add(
						new Tree
						{
							Position = center + new Vector2( distance, 0f ).Rotated( angle ),
							Element = random.PickRandom( GameAccessors.GetSpriteAtlasLayout().Trees.WaterPlants ),
						} );
				}
			}
		}

		// Trees end up in descending Y. OrderBy is stable, so trees with equal Y keep their
		// insertion order.
		trees = trees.OrderBy( ( placed )=>-placed.Position.Y ).ToList();
		return trees;
	}

	private static Vector2 RandomOffset( Xorshift128Plus random, float range )
	{
		// Each axis is drawn on its own, X first, so the offset falls in a square of half-width
		// range, not a circle.
		return new Vector2( (float)random.NextFloatRange( -range, range ), (float)random.NextFloatRange( -range, range ) );
	}

	private static List<Hex> CollectHiveHexes( BattleState state )
	{
		List<Hex> hexes = new List<Hex>();
		foreach ( Team team in GameConstants.Teams )
		{
			HexUnitTypeMap units = state[team];
			// Both intact and destroyed hives from every team count as hive positions.
			hexes.AddRange( units.UnitTypesByHex.Where( ( pair )=>pair.Value == UnitType.Myriad_Hive || pair.Value == UnitType.Myriad_Hive_Destroyed ).Select( ( pair )=>pair.Key ) );
		}

		return hexes;
	}

	private UnitAnimationState RetireUnitAnimation( Unit unit )
	{
		// The state is fetched, or created, before it is removed. The returned state then lives
		// only in the DirtyUnits entry, and a later lookup for this id builds a fresh one.
		UnitAnimationState animationState = GetOrCreateAnimationState( unit );
		UnitAnimations.Remove( unit.Id );
		DirtyUnits.Add( new UnitAnimationEntry( unit, animationState ) );
		return animationState;
	}

	private RenderSnapshot CreateSingleHexEffect( SortingLayer layer, SortingSubLayer subLayer, Vector2 position, Mirror mirror, Texture[] frames, float depth )
	{
		// The effect covers just the hex under its position. Depth is stored negated, and the
		// snapshot is queued in DirtyPoints.
		RenderSnapshot snapshot = new RenderSnapshot( layer, position, subLayer, position, mirror, frames, -depth, new Hex[] { ScreenToHex( position ) }, false );
		DirtyPoints.Add( snapshot );
		return snapshot;
	}

	private RenderSnapshot CreateHexEffect( SortingLayer layer, SortingSubLayer subLayer, Vector2 position, Mirror mirror, Texture[] frames, float depth, Hex[] hexes )
	{
		RenderSnapshot snapshot = new RenderSnapshot( layer, position, subLayer, position, mirror, frames, -depth, hexes, false );
		DirtyPoints.Add( snapshot );
		return snapshot;
	}

	private UnitAnimationSet GetAnimationSet( Unit unit )
	{
		int variant = PickAnimationVariant( unit );
		return UnitTypes.GetDefinition( unit.Type ).Animations[variant];
	}

	private int PickAnimationVariant( Unit unit )
	{
		// Only unit types with more than one animation set use variants. The first child's
		// entrench level minus 1 is clamped to 1–3, so level 1 gives 1 and level 5 gives 3. A
		// child already queued in DirtyUnits is ignored, and variant 0 is used instead.
		if ( UnitTypes.GetDefinition( unit.Type ).Animations.Length > 1 )
		{
			if ( unit.ChildUnits.FirstOrNone().TryGetValue( out Unit child ) && !DirtyUnits.Any( ( entry )=>entry.Target.Id == child.Id ) )
			{
				return Utility.Clamp( UnitTypes.GetDefinition( child.Type ).GetEntrenchLevel() - 1, 1, 3 );
			}
		}

		return 0;
	}

	private UnitAnimationState GetOrCreateAnimationState( Unit unit )
	{
		// A new state is created lazily, mirrored for the unit's team, and stored so later calls
		// get the same instance.
		if ( !UnitAnimations.TryGetValue( unit.Id, out UnitAnimationState animationState ) )
		{
			animationState = new UnitAnimationState( GetMirrorForTeam( unit.Owner ) );
			UnitAnimations[unit.Id] = animationState;
		}

		return animationState;
	}

	private bool IsUnitAnimating( Unit unit )
	{
		// A unit counts as animating while it has a command aura, or while its stored state has a
		// cooldown set.
		if ( unit.HasCommandAura )
		{
			return true;
		}

		if ( UnitAnimations.TryGetValue( unit.Id, out UnitAnimationState animationState ) && animationState.Cooldown.HasValue() )
		{
			return true;
		}

		return false;
	}

	private Maybe<AnimationBinding> GetUnitIcon( Unit unit, Maybe<Unit> carried )
	{
		UnitTypeDefinition definition = UnitTypes.GetDefinition( unit.Type );
		// If no carried unit is passed, the first child is used. This applies only for a priced,
		// unarmored type whose first child is not queued in DirtyUnits.
		if ( !carried.HasValue() && definition.Price > 0 && !definition.IsArmored && unit.ChildUnits.Count > 0 && !DirtyUnits.Any( ( entry )=>entry.Target.Id == unit.ChildUnits[0].Id ) )
		{
			carried = unit.ChildUnits[0];
		}

		if ( carried.HasValue() )
		{
			UnitTypeDefinition carriedDefinition = UnitTypes.GetDefinition( carried.GetValue().Type );
			int component;
			// These two team types always map to component 3. Others map to entrench level minus
			// 2, clamped to 0–2, so level 3 gives 1.
			if ( carriedDefinition.Type == UnitType.Enemy_Infantry_AssaultTeam || carriedDefinition.Type == UnitType.USSR_Infantry_ParatrooperTeam )
			{
				component = 3;
			}
			else
			{
				component = Utility.Clamp( carriedDefinition.GetEntrenchLevel() - 2, 0, 2 );
			}

			// If the definition has fewer components than the chosen index, no icon is returned.
			if ( component < definition.Components.Length )
			{
				return definition.Components[component];
			}
		}

		return MaybeHelper.None;
	}
}
