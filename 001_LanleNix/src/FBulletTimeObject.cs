/*
 * Flies a bullet object from the current weapon's fire socket toward a target point in two phases,
 * advanced by RealTime.deltaTime. The slow phase lasts slowTime seconds at slowSpeed. The fast
 * phase lasts fastTime seconds, at a speed worked out to cover the remaining distance.
 * BULLET_TIME_START supplies the target point and pawn. The object tells the camera controller
 * when each phase ends. At the end it restores timeScale, fires BULLET_GOTO, hides itself and
 * kills the target pawn.
 */
using UnityEngine;
public class FBulletTimeObject : MonoBehaviour,IEventListener 
{
	public FBulletCameraController bulletCameraController;
	public float fastSpeed = 10f;
	public float fastTime = 2f;
	public float slowSpeed = 1f;
	public float slowTime = 0.3f;
	public float fastLeaveTime = 0f;
	public float slowLeaveTime = 0f;
	public float fullDis;
	public float startOffset = 0.1f;
	public float endOffset = 0.1f;
	public Vector3 sourcepos;
	public Vector3 targetpos;
	public FPawn targetpawn;
	uint[] eventKeyArray = new uint[]{
		FEventDefine.BULLET_TIME_START,
	};

	void Awake()
	{
		// Hidden at once but still registered, so BULLET_TIME_START can reactivate it through
		// StartBulletTime.
		gameObject.SetActive(false);
		AttachEvent();
	}

	// Use this for initialization
	void Start () 
	{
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
				StartBulletTime(param1,param2);       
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

	// Update is called once per frame
	void Update () 
	{
		// A positive slowLeaveTime selects the slow phase. Once it reaches zero or below, every
		// frame runs the fast phase.
		if (slowLeaveTime > 0) {
			UpdateSlowMove();      
		} else {
			UpdateFastMove();
		}
	}

	public void UpdateSlowMove()
	{
		Vector3 mypos = gameObject.transform.position;
		mypos += gameObject.transform.forward* slowSpeed* RealTime.deltaTime;
		gameObject.transform.position = mypos;
		slowLeaveTime -= RealTime.deltaTime;
		if (slowLeaveTime <= 0) {
			// Switches the camera's interpolation to the fast-phase path.
			bulletCameraController.isSlowState = false;
		}
	}

	public void UpdateFastMove()
	{
		Vector3 mypos = gameObject.transform.position;
		mypos += gameObject.transform.forward* fastSpeed* RealTime.deltaTime;
		gameObject.transform.position = mypos;
		fastLeaveTime -= RealTime.deltaTime;
		if (fastLeaveTime <= 0) {
			bulletCameraController.BulletTimeEnd();
			Time.timeScale = 1;
			mypos = targetpos;
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BULLET_GOTO);
			gameObject.SetActive (false);
			// The pawn dies with its own dieDamageType, only after the flight completes.
			targetpawn.Died (targetpawn.dieDamageType);
		}
	}
	
	public void StartBulletTime(object target,object targetpawn1)
	{
		if (target == null) {
			FDebug.LogError("the target is null in StartBulletTime in FbulletTimeObject");
			return;
		}
		if (targetpawn1 == null) {
			FDebug.LogError("the targetpawn is null in StartBulletTime in FbulletTimeObject");
			return;
		}
		gameObject.SetActive (true);
		FWeapon currentweapon =  FPlayerController.Instance.MyWeaponManager.currentWeapon;
		if (currentweapon != null) {
			// Without a current weapon, sourcepos keeps its value from the previous shot.
			sourcepos = currentweapon.fireSocket.position;	
		}
		// param1 must be a boxed Vector3, or this unboxing cast throws.
		targetpos = (Vector3)target;
		targetpawn = targetpawn1 as FPawn;
		Vector3 dir = (targetpos - sourcepos).normalized;
		gameObject.transform.forward = dir;
		// fullDis is measured after the startOffset shift. For example, with fullDis 10.3,
		// slowSpeed 1, slowTime 0.3 and endOffset 0.1, backlen is 9.9 and fastSpeed is 9.9 / 2 =
		// 4.95. The bullet stops endOffset short of the target, and the inspector's fastSpeed is
		// overwritten.
		sourcepos = sourcepos + dir * startOffset;
		gameObject.transform.position = sourcepos;
		fullDis = (targetpos - sourcepos).magnitude;
		float frontlen = slowSpeed * slowTime;
		float backlen = fullDis - frontlen - endOffset;
		fastSpeed = backlen / fastTime;
		slowLeaveTime = slowTime;
		fastLeaveTime = fastTime;
		// Runs after the bullet is placed, because the camera is parented to it and uses local
		// offsets.
		bulletCameraController.InitPostion ();
	}
}
