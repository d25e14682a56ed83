/*
 * Wraps an ordered list of waypoint objects as a path. Awake caches, for each entry, its FWayPoint
 * component and a position (GetPosition when the component exists, else the transform), so the
 * getters and OnReachedPathNode read arrays built once. Start position and rotation come from the
 * first two cached waypoints, with this object's transform as fallback.
 */
using UnityEngine;

public class FRoute : MonoBehaviour
{
    [Tooltip("乘客的座位方向")]
    public UseSeatType useSeatType;
    [Tooltip("路径的所有点")]
    public GameObject[] waypoints;
    FWayPoint[] pathWayPoints;
    Vector3[] pathPositions;

    public int widgetID = -1;

    /// <summary>
    /// Counts configured entries, nulls included; equals GetPathNodeNum once Awake has run.
    /// </summary>
    public int Length
    {
        get { return waypoints.Length; }
    }

    void Awake()
    {
        if (waypoints != null)
        {
            // Both cache arrays match waypoints in length; a null entry leaves a null FWayPoint
            // and a zero position at its index.
            pathWayPoints = new FWayPoint[waypoints.Length];
            pathPositions = new Vector3[waypoints.Length];
            for (int i = 0; i < waypoints.Length; ++i)
            {
                if (waypoints[i] == null)
                {
                    continue;
                }

                pathWayPoints[i] = waypoints[i].GetComponent<FWayPoint>();
                if (pathWayPoints[i] != null)
                {
                    pathPositions[i] = pathWayPoints[i].GetPosition();
                }
                else
                {
                    pathPositions[i] = waypoints[i].transform.position;
                }
            }
        }
    }

    /// <summary>
    /// Needs Awake to have built the cache from at least one entry; without an FWayPoint on the
    /// first entry this object's own position is returned.
    /// </summary>
    public Vector3 GetStartPosition()
    {
        if (pathWayPoints[0] != null)
        {
            return pathWayPoints[0].GetPosition();
        }
        return transform.position;
    }

    /// <summary>
    /// Faces from the first waypoint toward the second, which needs at least two entries; otherwise
    /// this object's rotation is used.
    /// </summary>
    public Quaternion GetStartRotation()
    {
        if (pathWayPoints[0] != null && pathWayPoints[1] != null)
        {
            return Quaternion.LookRotation(pathWayPoints[1].GetPosition() - pathWayPoints[0].GetPosition());
        }

        return transform.rotation;
    }

    public Vector3[] GetPathPositions()
    {
        return pathPositions;
    }

    public FWayPoint[] GetWaypoints()
    {
        return pathWayPoints;
    }

    /// <summary>
    /// Out-of-range indices and entries without an FWayPoint are ignored.
    /// </summary>
    public void OnReachedPathNode(GameObject sender, int nodeIndex)
    {
        if (nodeIndex >= 0 && nodeIndex < pathWayPoints.Length
            && pathWayPoints[nodeIndex] != null)
        {
            pathWayPoints[nodeIndex].OnReached(sender);
        }
    }

    public FWayPoint GetWaypointByIndex(int idx)
    {
        if (idx >= 0 && idx < pathWayPoints.Length)
        {
            return pathWayPoints[idx];
        }
        return null;
    }

    public int GetPathNodeNum()
    {
        return pathWayPoints.Length;
    }

    /// <summary>
    /// Sums Utility.GetHashCode over each non-null waypoint's live transform position, so
    /// reordering waypoints gives the same value, then adds widgetID times 100000, e.g. widgetID 2
    /// adds 200000.
    /// </summary>
    public uint CalcHashCode()
    {
        uint hashCode = 0;
        if (waypoints != null)
        {
            for (int i = 0; i < waypoints.Length; ++i)
            {
                if (waypoints[i] != null)
                {
                    Vector3 pos = waypoints[i].transform.position;
                    hashCode += Utility.GetHashCode(ref pos);
                }
            }
        }

        return (uint)(widgetID * 100000) + hashCode;
    }
}
