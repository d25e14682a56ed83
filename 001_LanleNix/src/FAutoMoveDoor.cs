using UnityEngine;

/// <summary>
/// The door opens once closeDuration has passed since the last close and closes again openDuration
/// later, timed on match time.
/// </summary>
public class FAutoMoveDoor : MonoBehaviour
{
	// first close the door,
	// after closeDuration seconds, start opening the door
	// after OpenDuration seconds, first close the door again
	// and loop
	
	private float lastCloseTime;
	
	public AudioClip switchDoorSound;
	
	public float firstOpenTime = 5.0f;
	public float closeDuration = 5.0f;
	public float openDuration = 2.25f;
	
	private Animator animator;
	
	private bool isOpen;
	
	public bool isEnabled = true;
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		SetDoorAnim(false); // close the door
		// float.MinValue marks that the match clock has not started; the first Update with a
		// running clock sets it to 0.
		lastCloseTime = float.MinValue;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!isEnabled)
		{
			return;
		}
		if (FMatchTimerMgr.Instance.GetGameTime() < 0.1f)
		{
			return;
		}
		if (lastCloseTime <= float.MinValue)
		{
			lastCloseTime = 0;
		}
		float currTime = FMatchTimerMgr.Instance.GetGameTime();
		
		if (currTime >= lastCloseTime+closeDuration && !isOpen)
		{
			SetDoorAnim(true); // open the door
		}
		
		if (currTime >= lastCloseTime+openDuration+closeDuration && isOpen)
		{
			lastCloseTime = currTime;
			SetDoorAnim(false); // close the door
		}
	}
	
	
	private void CloseDoor()
	{
		SetDoorAnim(false);
	}
	
	private void SetDoorAnim(bool bOpen)
	{
		isOpen = bOpen;
		if (animator!=null)
		{
			animator.SetBool("DoorSwitch", bOpen);
		}
		
		if (audio != null)
		{
			audio.PlayOneShot(switchDoorSound, 1f);
		}
		
	}
	
	/// <summary>
	/// Resyncs the door phase to the current match time by taking it modulo one full cycle of
	/// closeDuration + openDuration.
	/// </summary>
	public void UpdateStateByNowTime()
	{
		float nowTime=FMatchTimerMgr.Instance.GetGameTime();
		float oldNowTime=nowTime;
		// Subtracts whole cycles, e.g. with 5 + 2.25 = 7.25 and time 20, the remainder is 5.5, so
		// the door is open and lastCloseTime is 14.5.
		for (;(nowTime-closeDuration-openDuration)>0.01f;nowTime=nowTime-closeDuration-openDuration)
		{
		}
		this.lastCloseTime=oldNowTime-nowTime;
		if (nowTime>closeDuration)
		{
			nowTime-=this.closeDuration;
			SetDoorAnim(true);
		}
		else
		{
			SetDoorAnim(false);
		}
	}
}
