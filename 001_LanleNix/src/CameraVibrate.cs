/*
 * Passes this component's inspector-tuned shake settings to the FCameraController on the object
 * tagged MainCamera. That controller is looked up once, in Start.
 */
using UnityEngine;

public class CameraVibrate : MonoBehaviour
{
	private FCameraController cameraController;
	public float MaxVibrateCameraPitch = 50f;
	public float MinVibrateCameraPitch = 1f;
    public int VibrateCameraFrequency = 10;
	public float VibrateCamaerFadeFactor = 0.8f;
    public float VibrateCameraRange = 30f;
	
	void Start ()
    {
		cameraController = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FCameraController>();
	}
	
	public void CameraShake()
    {
        // Shaking is skipped when the MainCamera object had no FCameraController at Start.
        if (cameraController == null)
        {
            return;
        }

        cameraController.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
    }
}
