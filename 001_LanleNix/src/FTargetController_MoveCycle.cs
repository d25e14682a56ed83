/*
 * Target controller that cycles through its spawn point's attack position sets. Each SeekBunker
 * call returns the first position of one set, and despawning restarts at set 0.
 */
using UnityEngine;

public class FTargetController_MoveCycle : FTargetController
{
    int lastLevel = 0;

    public override GameObject SeekBunker()
    {
        if (spawnPos != null)
        {
            FSpawnPoint spawnPos_cmpnt = spawnPos.GetComponent<FSpawnPoint>();
            if (spawnPos_cmpnt != null)
            {
                if (spawnPos_cmpnt.attackPosSets.Length > 0 && spawnPos_cmpnt.attackPosSets[lastLevel].attackPositions.Length > 0)
                {
                    GameObject attackStopPos = spawnPos_cmpnt.attackPosSets[lastLevel].attackPositions[0];
                    // With 3 sets, successive calls use sets 0, 1, 2, 0 and so on.
                    lastLevel = (lastLevel + 1) % spawnPos_cmpnt.attackPosSets.Length;
                    return attackStopPos;
                }
            }
        }
        return null;
    }

    protected override void OnDespawned()
    {
        lastLevel = 0;
        base.OnDespawned();
    }
};
