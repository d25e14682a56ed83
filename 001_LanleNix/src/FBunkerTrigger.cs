/*
 * When the character controller hits an FBunker, moves the main camera along its local z to minus
 * that bunker's CameraDistanceOffset.
 */
using UnityEngine;

public class FBunkerTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		FBunker bunker = (FBunker)hit.gameObject.GetComponent("FBunker");
		if(bunker != null)
		{
			Transform trans = Camera.main.transform;
			Vector3 position = trans.localPosition;
			position.z = -1 * bunker.CameraDistanceOffset;
			trans.localPosition = position;
		}
	}
}
