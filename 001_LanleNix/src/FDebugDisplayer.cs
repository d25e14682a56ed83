/*
 * Shows a debug message on a UILabel registered with the HUD, hiding it once displayDuration
 * seconds have passed.
 */
using UnityEngine;

public class FDebugDisplayer : MonoBehaviour 
{
	private UILabel label;
	private float startDisplayTime = 0f;
	public float displayDuration = 2f;
	
	// Use this for initialization
	void Start () 
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.debugDisplayer = this;
		}
		
		label = GetComponent<UILabel>();
		label.enabled = false;
	}
	
	void Update()
	{
		// A startDisplayTime of 0 means nothing is shown; each ShowDebugInfo call restarts the
		// timer.
		if (startDisplayTime > 0f && Time.time > (startDisplayTime + displayDuration))
		{
			label.enabled = false;
			startDisplayTime = 0f;
		}
	}
	
	public void ShowDebugInfo(string msg)
	{
		if (label != null)
		{
			label.enabled = true;
			label.text = msg;
			startDisplayTime = Time.time;
		}
	}
}
