// The terrain of a hex is also read as a TerrainType, where None is plain flat ground.
global using TerrainType = Terrain;
