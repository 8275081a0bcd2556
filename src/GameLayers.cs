/// <summary>
/// The project's physics layers by number. Layers 8, 9, 12 and 13 are used by number in other
/// scripts (9 terrain heightmap, 13 aircraft), so these keep clear of them.
/// </summary>
public enum GameLayers
{
	DefauleLayer = 0,
	LogicAircraftColliders = 10,
	AircraftTerrain = 11,
	IgnoreAll = 14,
	DebrisProjectile = 15,
	IgnoreProjectile = 16,
	IgnoreA2GProjectile = 17,
	IgnoreA2AProjectile = 18,
	ShellCasingColliders = 19,
	MunitionColliders = 20,
	IgnoreSam = 21
}
