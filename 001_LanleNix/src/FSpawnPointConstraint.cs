/*
 * Groups attack positions into ordered sets and finds in which set and slot a given position sits.
 * FSpawnPointConstraint adds a scene gizmo and a helper that drops the object onto the surface
 * below it.
 */
using UnityEngine;

[System.Serializable]
public class AttackPosSet
{
    public int level;
    public GameObject[] attackPositions;

    /// <summary>
    /// Matches by reference and returns the first slot, or -1 for null or an absent object.
    /// </summary>
    public int FindAttackPosIndex(GameObject ap)
    {
        if (ap == null)
        {
            return -1;
        }

        for (int i = 0; i < attackPositions.Length; ++i)
        {
            if (attackPositions[i] == ap)
            {
                return i;
            }
        }
        return -1;
    }
}

public class FSpawnPointConstraint : MonoBehaviour
{
    public AttackPosSet[] attackPosSets;
    public int maxAliveSoldier = 4;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Same search as FSpawnPoint.FindAttackPointLevel: level is the array index of the first set
    /// containing ap.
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

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.5f, 0.5f, 1);
        Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
    }

    /// <summary>
    /// Casts straight down from the current position with no distance limit and snaps to the hit
    /// point; with no hit the position is unchanged.
    /// </summary>
    public void DropToSurface()
    {
        RaycastHit result;
        Ray ray = new Ray();
        ray.origin = transform.position;
        ray.direction = Vector3.down;
        if (Physics.Raycast(ray, out result))
        {
            transform.position = result.point;
        }
    }
}
