using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class AvoidRocket : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
}
