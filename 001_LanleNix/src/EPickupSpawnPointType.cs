/// <summary>Where a PVP pickup spawns.</summary>
public enum EPickupSpawnPointType
{
    SPAWN_POINT_TYPE_SOURCE = 0,
    SPAWN_POINT_TYPE_TARGET_BIG_BARREL = 1,
    SPAWN_POINT_TYPE_TARGET_SMALL_BARREL = 2,
    SPAWN_POINT_TYPE_SELF = 3,
}
