using UnityEngine;

public class FTaskDebugger : MonoBehaviour {
	
    public int levelID;

	// Use this for initialization
	void Start () {
        // Runs once when the component starts, clearing and rebuilding tasks for the level set in
        // the inspector.
        FTaskManager.ClearAndInitTasksWith(levelID);
	}
}
