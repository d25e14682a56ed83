/*
 * Plays an AudioSource once delay seconds have elapsed, counting either real or scaled time. type
 * decides whether Reset restarts the countdown on every enable or only once at Start. Update
 * advances the countdown only while FGlobalMiscData.IsPlaySound is true.
 */
using UnityEngine;

public class FSoundDelay : MonoBehaviour {

	public enum EPlayType
	{
		PlayOnce,
		PlayOnEnable,
	}
	
	public EPlayType type = EPlayType.PlayOnEnable;
	public AudioSource src;
	public bool ignoreTimeScale = true;
	public float delay;
    private float time = 0;
    private bool played = false;

	void OnEnable () { if (enabled && type == EPlayType.PlayOnEnable) Reset(); }
	
	void Start () { if (enabled && type == EPlayType.PlayOnce) Reset(); }

	public void Reset ()
	{
        time = 0;
        played = false;
		if (src != null)
		{
			src.Stop();
			enabled = true;
		}
	}

	public void Stop ()
	{
		if (src != null) 
		{
			src.Stop();
			enabled = false;
		}
	}
	
	void Update () 
	{
		if ( FGlobalMiscData.IsPlaySound == false)
			return;
		
		if (!played)
		{
			// Example: delay 0.5 with 0.03-second frames reaches 0.48 after 16 frames and 0.51
			// after 17, so play starts on the 17th counted frame.
			time += ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;

            played = time >= delay;
            if (played && src != null && src.enabled)
				src.Play();
		}
	}
}
