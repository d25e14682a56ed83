/*
 * Drives a camera that rides along with the bullet during bullet time. StartBulletTime slows
 * Time.timeScale, activates the camera and hides the player UI. FBulletTimeObject then calls
 * InitPostion, which parents the camera to the bullet. Update slides the camera between two local
 * offsets, following the bullet's slow and fast phase timers. When the flight ends, BulletTimeEnd
 * moves the camera beside the target pawn, aimed at its Hips. RealEnd then deactivates it and
 * shows the UI again.
 */
using UnityEngine;


public class FBulletCameraController : MonoBehaviour,IEventListener 
{
	public FBulletTimeObject bullet;
	public float bulletModeTimeScale = 0.1f;
	public GameObject bulletObject;
	public Transform defaultParent;
	public float endHorizontalOffset = 0.2f;
	public float endDistanceOffset = 0.2f;
	public float endVerticalOffset = 0.2f;
	public bool isSlowState = false;
	public FPawn targetPawn;
	public bool isLookatTargetPawn = false;
	public Transform targetHip;
	public Vector3[] toBulletPostionoffset;
	
	uint[] eventKeyArray = new uint[]{
		FEventDefine.BULLET_TIME_START,
		FEventDefine.BULLET_GOTO,
		FEventDefine.BULLET_END,
	};
	
	void Awake()
	{
		// Registering in Awake keeps the listener in place after Start deactivates the object.
		// OnDestroy removes it.
		AttachEvent();
	}
	
	// Use this for initialization
	void Start () 
	{
		// Links this controller to the player controller and the bullet, then hides the camera
		// until StartBulletTime.
		FPlayerController.Instance.bulletCameraController = this;
		bullet.bulletCameraController = this;
		gameObject.SetActive(false);
	}	

	void OnDestroy()
	{
		DetachEvent();
	}
	
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key) 
		{
		case FEventDefine.BULLET_TIME_START:
			{
				
			}
			break;
		case FEventDefine.BULLET_GOTO:
			{
				
			}
			break;
		case FEventDefine.BULLET_END:
			{
				
			}
			break;
		default:	break;
		}
		return false;
	}
	
	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}
	
	public void AttachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; ++i)
			FGameRoot.rootEventDispatcher.AttachListenerNow(this, eventKeyArray[i]);
	}
	
	public void DetachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; ++i)
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
	}
	
	public void StartBulletTime(object tpoint,object targetpawn1)
	{
		if (tpoint == null) {
			FDebug.LogError("the target is null in StartBulletTime in FBulletCameraController");
			return;
		}
		if (targetpawn1 == null) {
			FDebug.LogError("the targetPawn is null in StartBulletTime in FBulletCameraController");
			return;
		}
		targetPawn = targetpawn1 as FPawn;
		Time.timeScale = bulletModeTimeScale;
		isLookatTargetPawn = false;
		gameObject.SetActive(true);
		FGameRoot.rootEventDispatcher.FireSynchorEvent (GameLogicEventDefs.PLAYER_SHOW_UI,new PlayerShowUIEvent (false));
	}

	public void RealEnd()
	{
		gameObject.SetActive(false);
		FGameRoot.rootEventDispatcher.FireSynchorEvent (GameLogicEventDefs.PLAYER_SHOW_UI,new PlayerShowUIEvent (true));
		gameObject.transform.parent = defaultParent;
	}

	public void BulletTimeEnd()
	{
		isLookatTargetPawn = true;
		// targetHip is the aim point for Update while isLookatTargetPawn is set.
		targetHip = targetPawn.gameObject.transform.FindChild ("Hips");
		gameObject.transform.parent = defaultParent;
		// Offsets are taken along the pawn's own forward, right and up axes, so the framing
		// follows the pawn's facing.
		gameObject.transform.position = targetPawn.gameObject.transform.position;
		gameObject.transform.position += targetPawn.gameObject.transform.forward * endDistanceOffset;
		gameObject.transform.position += targetPawn.gameObject.transform.right * endHorizontalOffset;
		gameObject.transform.position += targetPawn.gameObject.transform.up * endVerticalOffset;
		// Invoke counts scaled time. FBulletTimeObject sets timeScale back to 1 right after
		// calling this, so RealEnd runs about two seconds later.
		Invoke ("RealEnd",2);
	}
	

	void Update () 
	{
		if (isLookatTargetPawn) {
			gameObject.transform.LookAt (targetHip);
		} else {
			if (isSlowState) {
				// toBulletPostionoffset needs at least two entries. In the slow phase, the
				// fraction (slowTime - slowLeaveTime) / slowTime goes from 0 to 1 and moves the
				// camera from offset 0 to offset 1. For example, slowTime 0.3 with 0.15 left
				// places it halfway.
				Vector3 dir = toBulletPostionoffset [1] - toBulletPostionoffset [0];
				gameObject.transform.localPosition = toBulletPostionoffset [0] + (bullet.slowTime - bullet.slowLeaveTime) / bullet.slowTime * dir;
			}
			else
			{
				// The fast phase runs the same interpolation in reverse, from offset 1 back to
				// offset 0.
				Vector3 dir = toBulletPostionoffset [0] - toBulletPostionoffset [1];
				gameObject.transform.localPosition = toBulletPostionoffset [1] + (bullet.fastTime - bullet.fastLeaveTime) / bullet.fastTime *dir;
			}
			gameObject.transform.LookAt (bulletObject.transform);
		}
	}

	public void InitPostion()
	{
		gameObject.transform.parent = bullet.gameObject.transform;
		isSlowState = true;
		// Starts at offset 0 in slow state, matching the start of Update's slow interpolation.
		gameObject.transform.localPosition = toBulletPostionoffset [0];
	}
}
