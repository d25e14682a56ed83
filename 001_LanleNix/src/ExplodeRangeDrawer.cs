/*
 * Places a pooled marker at a blast point, choosing the friendly or enemy prefab by the shooter's
 * side. Both overloads size any child Projector to 1.2 times a radius. The projectile overload
 * falls back to the projectile's explosionRadius when the given radius is below 0.1, and stores
 * the spawned marker on the projectile. A failed spawn returns null in both overloads, and no
 * projectile is touched then.
 */
using UnityEngine;

public abstract class ExplodeRangeDrawer : MonoBehaviour
{
    public abstract GameObject DrawRange(FProjectile projectile, ref Vector3 destPosition, bool isFromFriendly,float radius = 0.0f);

    public abstract GameObject DrawRange(Vector3 destPosition, bool isFromFriendly, float radius);
}

public class FGrenadeExplodeRangeDrawer : ExplodeRangeDrawer
{
    public GameObject FriendBombRange;
    public GameObject EnemyBombRange;

    public override GameObject DrawRange(FProjectile projectile, ref Vector3 destPosition, bool isFromFriendly,float radius = 0.0f)
    {
        GameObject bombRange = FPoolUtils.Spawn(isFromFriendly ? FriendBombRange : EnemyBombRange, destPosition, Quaternion.identity, EPoolType.Effect);
        if (bombRange == null)
        {
            return null;
        }

        Projector projector = bombRange.GetComponentInChildren<Projector>();
        if (null != projector)
        {
            // A radius below 0.1 counts as unset; e.g. radius 0 with explosionRadius 3 gives a
            // size of 3.6, while radius 5 gives 6. Without a projectile, even a tiny radius is
            // used as given.
            if (radius < 0.1f && projectile != null)
            {
                projector.orthoGraphicSize = projectile.explosionRadius * 1.2f;
            }else
            {
                projector.orthoGraphicSize = radius * 1.2f;
            }
        }

        if (projectile)
        {
            // The projectile keeps a reference to its marker, so its own code can reach the
            // spawned object later.
            projectile.RangeDrawer = bombRange;
        }

        return bombRange;
    }

    public override GameObject DrawRange(Vector3 destPosition, bool isFromFriendly, float radius)
    {
        GameObject bombRange = FPoolUtils.Spawn(isFromFriendly ? FriendBombRange : EnemyBombRange, destPosition, Quaternion.identity, EPoolType.Effect);
        if (bombRange == null)
        {
            return null;
        }

        Projector projector = bombRange.GetComponentInChildren<Projector>();
        if (null != projector)
        {
            // This overload has no fallback, so a radius of 0 yields a zero-size projection.
            projector.orthoGraphicSize = radius * 1.2f;
        }

        return bombRange;
    }
}
