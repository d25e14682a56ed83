using UnityEngine;

/// <summary>
/// StartBunker is the first bunker of this group.
/// </summary>
public class FBunkerGroup : MonoBehaviour {

    public GameObject StartBunker;
	// Use this for initialization
	void Start () {
	
	}
}
