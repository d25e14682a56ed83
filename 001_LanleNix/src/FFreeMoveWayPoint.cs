/*
 * Free-move waypoint that adds a point type, neighbouring waypoints, its key target area and watch
 * points.
 */
using UnityEngine;

public class FFreeMoveWayPoint : FWayPoint {

    // 该路点的特殊类型

    public PointType CurPointType;
    public enum PointType
    {
        None,
        SpawnPoint,
        LowBunker,
        HighBunker,
        WaitEnemy
    }


    public FFreeMoveWayPoint[] NearByMoveWayPoints;

    public FKeyTargetArea InArea;

    public GameObject[] WatchPoints;
}
