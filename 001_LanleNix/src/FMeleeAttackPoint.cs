/*
 * Attack position that, during Awake, registers itself as a melee attack point with the FBunker on
 * bundlePlayerBunker, if that object has one.
 */
using UnityEngine;

public class FMeleeAttackPoint : FAIAttackPosition
{
    public GameObject bundlePlayerBunker;

    void Awake()
    {
        if(bundlePlayerBunker != null)
        {
            FBunker bunker = bundlePlayerBunker.GetComponent<FBunker>();
            if(bunker != null)
            {
                bunker.AddMeleeAttackPoint(this);
            }
        }
    }
}
