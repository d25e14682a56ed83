/*
 * Key area of the level with a type and neighbouring areas. On Awake it collects the free-move
 * waypoints on itself and its children.
 */
using UnityEngine;

public class FKeyTargetArea : MonoBehaviour {

    public KeyAreaType CurKeyAreaType;

    // Area 里存放的路点
    public FFreeMoveWayPoint[] AreaWayPoints { get; private set; }

    public enum KeyAreaType
    { 
        None,
        Team0Base,
        Team1Base,
        HealthArea,
        PickupArea
    }

    public FKeyTargetArea[] NearAreas;

	private void Awake () {
        AreaWayPoints = GetComponentsInChildren<FFreeMoveWayPoint>();
	}
}
