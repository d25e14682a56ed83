using UnityEngine;

public class FUIAutoRotate : MonoBehaviour {

	public float rotateSpeed = 360f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 vec = this.transform.localEulerAngles;
		// Subtracting makes the object turn clockwise. RealTime keeps it turning while time scale
		// is 0.
		vec.z -= rotateSpeed * RealTime.deltaTime;
		this.transform.localEulerAngles = vec;
	}
}
