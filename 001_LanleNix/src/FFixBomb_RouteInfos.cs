/*
 * Inspector data that ties each route and each fix-bomb position to its player bunker objects; it
 * has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class FRouteInfo
{
	public GameObject route;
	public GameObject[] playerBunkers;
}

[System.Serializable]
public class FFixBombPosInfo
{
	public GameObject fixBombPos;
	public GameObject[] playerBunkers;
}


public class FFixBomb_RouteInfos : MonoBehaviour {
	
	public FRouteInfo[] routeInfos;
	public FFixBombPosInfo[] fixBombPosInfos;
}
