/*
 * Plays two cutscene camera modes driven by dispatcher events. Bullet time passes a target pawn
 * and a trigger to a bullet animation that is updated every frame. Animation mode installs a copy
 * of the trigger's animator controller and starts a countdown of totalTime. When the countdown
 * ends, Update fires the animation-end event, which arrives back at AnimaterEnd to hide the object
 * and restore the camera's parent. Both modes hide the player UI on entry and show it on exit.
 */
using UnityEngine;

using protocol;

public class FCutSceneCamera : MonoBehaviour, IEventListener {
    /// <summary>
    /// Attached in Awake and detached in OnDestroy.
    /// </summary>
    public uint[] attachkeylist = new uint[] {
        (uint)protocol.GameEvent.EID_CutScenCameraAnimation,
        (uint)protocol.GameEvent.EID_CutScenCameraAnimationEnd,
        (uint)protocol.GameEvent.EID_CutScenCameraBulletTime,
        (uint)protocol.GameEvent.EID_CutScenCameraBulletTimeEnd
        };
    public FCutSceneCameraController cutcontroller;
    public FCutSceneAnimationBase nowCameraAnimation;
    public FCutSceneBulletAnimation bulletAnimation;
    /// <summary>
    /// Listeners are attached before the object deactivates itself, so later events can turn it
    /// back on.
    /// </summary>
    void Awake () {
		AttachEvent ();
		bulletAnimation.Leave();
        gameObject.SetActive( false );
        IsinBulletTime = false;
        actionLeaveTime = -1;
        // Clears the name paths that ShowNameEffect will send until an animation sets them.
        cutcontroller.nameTexPath = string.Empty;
        cutcontroller.namebgTextpath = string.Empty;
    }
    
	void Start () {
	 
	}
    public bool IsinBulletTime;
	void OnDestroy(){
		DetachEvent ();
	}
    public Animator myAnimator;
    public GameObject cameraObject;
    /// <summary>
    /// Start events with a missing payload are ignored; end events need no payload. Every branch
    /// returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.EID_CutScenCameraBulletTime)
        {
            FCutScenCameraEvent e = param1 as FCutScenCameraEvent;
            if(e != null)
            {
                StartBulletTime(e);
            }
            
            return false;
        }
        else if (key == FEventDefine.EID_CutScenCameraBulletTimeEnd)
        {
            BulletTimeEnd();
            return false;
        }
        else if (key == FEventDefine.EID_CutScenCameraAnimation)
        {
            FCutScenCameraEvent e = param1 as FCutScenCameraEvent;
            if (e != null)
            {
                this.EnterAnimter(e);
            }
            return false;
        }
        //转场动画播放完毕
        else if (key == FEventDefine.EID_CutScenCameraAnimationEnd)
        {
            AnimaterEnd(0);
            return false;
        }
        return false;
    }
	public int GetListenerPriority(uint eventKey){
	   // Every key uses the same priority.
	   return -1;
	}
	public void AttachEvent(){
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, attachkeylist[i]);
        }
	}
	public void DetachEvent(){
		for (int i = 0; i < attachkeylist.Length; i++) {
			FGameRoot.rootEventDispatcher.DetachListenerNow (this, attachkeylist[i]);
		}
	}
    /// <summary>
    /// Seconds left of the camera animation; -1 or any value at or below zero means no countdown is
    /// running.
    /// </summary>
    public float actionLeaveTime =-1;
    void Update()
    {
        if (IsinBulletTime)
        {
            bulletAnimation.Update(RealTime.deltaTime);
        }
        // Example: totalTime 3 counts down for about 3 seconds, then fires the end event once,
        // because the value is no longer above zero.
        if (actionLeaveTime > 0)
        {
            this.actionLeaveTime -= RealTime.deltaTime;
            if (this.actionLeaveTime <= 0)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EID_CutScenCameraAnimationEnd, null, null);
            }
        }
    }

    public void StartBulletTime(FCutScenCameraEvent cameraEvent)
    {
        // The animator is disabled so it does not drive the camera while the bullet animation
        // runs.
        myAnimator.enabled = false;
        IsinBulletTime = true;
        gameObject.SetActive( true );
        bulletAnimation.targetPawn = cameraEvent.targetpawn;
        bulletAnimation.trigger = cameraEvent.trigger;
        bulletAnimation.Enter();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
    }

    public void BulletTimeEnd()
    {
        IsinBulletTime = false;
        gameObject.SetActive( false );
        bulletAnimation.Leave();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);
    }
    public void EnterAnimter(FCutScenCameraEvent cameraEvent)
    {
        // Each failed check still ends through AnimaterEnd, so the player UI is shown again.
        if (cameraEvent == null)
        {
            FDebug.LogError("FCutScenCameraEvent is null");
            AnimaterEnd(0);
            return;
        }
        if (cameraEvent.trigger == null)
        {
            FDebug.LogError("FLevelCutsceneEventTrigger is null");
            AnimaterEnd(0);
            return;
        }
        if (cameraEvent.trigger.cameraAnimationData == null)
        {
            FDebug.LogError("cameraAnimationData is null");
            AnimaterEnd(0);
            return;
        }
        // Without an animator the animation is skipped and ended at once.
        if (myAnimator != null)
        {
            cameraObject.SetActive(true);
            myAnimator.enabled = true;
            // A copy of the trigger's controller is installed, and Rebind makes the animator pick
            // it up from the start.
            myAnimator.runtimeAnimatorController = Object.Instantiate(cameraEvent.trigger.cameraAnimationData) as RuntimeAnimatorController;
            myAnimator.Rebind();
            actionLeaveTime = cameraEvent.totalTime;
            cutcontroller.nameTexPath = cameraEvent.trigger.nameTexPath;
            cutcontroller.namebgTextpath = cameraEvent.trigger.namebgTexPath;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
            gameObject.SetActive(true);
            // The camera is moved under the trigger pawn's parent while it plays; AnimaterEnd puts
            // it back under this object.
            cameraObject.transform.parent = cameraEvent.trigger.myPawn.gameObject.transform.parent;
        }
        else
        {

            AnimaterEnd(0);
        }
    }
    public void AnimaterEnd(int code)
    {
        gameObject.SetActive(false);
        // Restores the parent that EnterAnimter changed.
        cameraObject.transform.parent = gameObject.transform;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EID_HIDE_EFFECT, null, null);
        // Stops any countdown, so Update does not fire the end event again.
        actionLeaveTime = -1;
    }

}
