/*
 * A spawn point carrying attack-position sets ordered by level, a route and named behavior
 * properties. Callers look up a property by key, ask whether any attack position exists, find
 * which set holds a given attack position, or draw a random alternative one. CalcHashCode gives a
 * number from widgetID and position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One named entry with a slot for each value kind, with pType stored alongside.
/// </summary>
[System.Serializable]
public class FSpawnBehaviorProperty
{
    public string keyName;
    public FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE pType;
    public GameObject pObject;
    public int pInt;
    public bool pbool;
    public float pfloat;
}

public class FSpawnPoint : FWayPoint
{
    public AttackPosSet[] attackPosSets;
    [HideInInspector]
    public int maxAliveBots = 4;

    public FRoute path;
    public FAttackPoint[] attackPoints;
    public FSpawnBehaviorProperty[] behaviorPropertys;

    public int widgetID = -1;

    public int id = -1;

    /// <summary>
    /// Linear search returning the first entry whose key matches, so later duplicates are never
    /// found; null when none match.
    /// </summary>
    public FSpawnBehaviorProperty GetSpawnBehaviorProperty(string keyName)
    {
        for (int i = 0; i < behaviorPropertys.Length; ++i)
        {
            if (behaviorPropertys[i].keyName == keyName)
            {
                return behaviorPropertys[i];
            }
        }
        return null;
    }

    public bool HasAttackPoint()
    {
        if (attackPosSets.Length <= 0)
        {
            return false;
        }

        for (int i = 0; i < attackPosSets.Length; ++i)
        {
            if (attackPosSets[i].attackPositions.Length > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// level is the index in attackPosSets, not the set's own level field; e.g. ap found in the
    /// last of 3 sets gives level 2 and isLastLevel true. On a miss levelIndex stays -1 from the
    /// last search.
    /// </summary>
    public bool FindAttackPointLevel(GameObject ap, out int level, out int levelIndex, out bool isLastLevel)
    {
        level = -1;
        levelIndex = -1;
        isLastLevel = false;

        for (int i = 0; i < attackPosSets.Length; ++i)
        {
            levelIndex = attackPosSets[i].FindAttackPosIndex(ap); 
            if (levelIndex >= 0)
            {
                level = i;
                isLastLevel = i == attackPosSets.Length - 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pools every non-null position of all sets except currentAttackPoint and picks one uniformly;
    /// null when nothing is left.
    /// </summary>
    public GameObject RandomGeneratorAttackPoint(GameObject currentAttackPoint)
    {
        if (attackPosSets.Length > 0)
        {
            List<GameObject> ap = new List<GameObject>();
            for (int i = 0; i < attackPosSets.Length; ++i)
            {
                for (int j = 0; j < attackPosSets[i].attackPositions.Length; ++j)
                {
                    if (attackPosSets[i].attackPositions[j] != null
                        && attackPosSets[i].attackPositions[j] != currentAttackPoint)
                    {
                        ap.Add(attackPosSets[i].attackPositions[j]);
                    }
                }
            }

            if (ap.Count > 0)
            {
                int randomIndex = Random.Range(0, ap.Count);
                return ap[randomIndex];
            }
        }
        return null;
    }

    /// <summary>
    /// Same formula as FRoute.CalcHashCode, with this object's position alone.
    /// </summary>
    public uint CalcHashCode()
    {
        Vector3 pos = transform.position;
        return (uint)(widgetID * 100000) + Utility.GetHashCode(ref pos);
    }
}
