/*
 * Plays a cutscene for the pawn under this object once delayTime has passed since start, by firing
 * a camera event on the root dispatcher. Update waits out the delay, skips non-fixed cutscenes on
 * levels with a recorded high score, and calls Play. Play chooses a dead close-up, a spawn
 * introduction, or the general trace-player event built by RealPlay. Boss introductions are shown
 * once per boss, tracked by bits in saved user settings. With forceEndCutscene, the component
 * stays enabled until the total time passes on RealTime, then fires a cutscene-end event.
 */
using UnityEngine;
using protocol;

public class FLevelCutsceneEventTrigger : FLevelEventTrigger {
    public bool isFixedCutscene = false;
	public ELevelCutsceneType levelCutsceneType;
    public  UnityEngine.Object cameraAnimationData;
    public float delayTime = 1.0f;
    public float blendInTime = 1.0f;
    public float cutscenesDuration = 5.0f;
    public float cutscenesFov = 15.0f;
    public float blendOutTime = 1.0f;
	
    public bool isPlayTipSound = false;
    public AudioClip tipSound;
    public float tipSoundDelayTime=1.0f;
    public float tipSoundDuration=1.0f; 
    public float backgroundSoundScale = 0.01f;
    
    public bool isDisplayTipText = false;
    public string tipText;
    public float tipTextDuiation=1.0f; 

    public float gameEventTimeScale = 0.5f;

    public float distanceScale = 0.3f;
    public float minCutscenesEndFov=45;
    public float minDistance = 3.0f;
	public float maxFov = 80.0f;
	public float fovModules = 0.7f;
	public float cameraSpeed = 4.0f;

    public bool forceEndCutscene = false;
    public float disableDamageDelay = 1.0f;
    protected float startTime=0.0f;

	public bool isBossIntroduce = false;

    protected float startRealTime=0.0f;
    protected float totalTime=0.0f;
    public bool bPlayed;
    public FPawn myPawn;
	public float bossFOV=10.0f;

    public string nameTexPath = string.Empty;
    public string namebgTexPath = string.Empty;

    /********************
     * Event
     *******************/
    uint[] eventKeyArray = { FEventDefine.IGE_ForceKillAll
                           };

    protected override void Start()
    {
        if (tipSound != null)
        {
            // The tip lasts as long as its clip, overriding the inspector value.
            tipSoundDuration = tipSound.length;
        }
        myPawn = gameObject.GetComponentInChildren<FPawn>();
        // startTime is set one frame ahead, so the delay is counted from the next frame; Update
        // also requires startTime to be above zero.
        startTime = Time.time + Time.deltaTime;
        startRealTime = RealTime.time + RealTime.deltaTime;

        // Full cutscene length: with the defaults, 1 + 1 + 5 + 1 gives 8 seconds.
        totalTime = delayTime + blendInTime + cutscenesDuration + blendOutTime;
    }
    /// <summary>
    /// Re-arms the trigger with fresh start times, so Update plays it again after the delay if the
    /// component is enabled.
    /// </summary>
    public void StartPlay()
    {
        bPlayed = false;
        startTime = Time.time + Time.deltaTime;
        startRealTime = RealTime.time + RealTime.deltaTime;
        totalTime = delayTime + blendInTime + cutscenesDuration + blendOutTime;
    }
    protected override void Awake()
    {
        bPlayed = false;
    }

    void OnDestroy()
    {
        DetachEvent();
    }
    #region IEventListener implementation
    public override void AttachEvent()
    {
        // 逐个注册关注的消息
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }
    
    public override void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    
    /// <summary>
    /// 接收消息的源头(通常注册在这一个地方就可以了)
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.IGE_ForceKillAll:
                // Restarts the delay from now, which postpones a cutscene that has not played yet.
                startTime = Time.time;
            break;
            default:
                FDebug.Log("OnFireEvent, unknown msg:" + key);
                break;
        }
        return true;
    }
    #endregion

    void Update()
    {
        if ( !bPlayed&&startTime > 0.0f && Time.time - startTime > delayTime )
        {
            if(isFixedCutscene ==false)
            {
                protocol.LevelScore score = FGameRoot.Instance.levelMgr.GetLevelScore(FGlobalMiscData.ProgressInfo.CurLevelID);
                // With a high score above zero on the current level, a non-fixed cutscene is
                // marked played without being shown; fixed cutscenes skip this check.
                if (score != null && score.iHighScore > 0)
                {
                    bPlayed = true;
                    return;
                }
            }
            Play();           
        }
        // Runs whether or not the cutscene played. The end event fires only if it did, and the
        // component is disabled either way; with totalTime 8, this happens about 8 RealTime
        // seconds after the start stamp.
        if (forceEndCutscene && startRealTime > 0.0f && RealTime.time - startRealTime  > totalTime)
        {
            if (bPlayed)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_CutsceneEnd, myPawn, null);
            }           
            enabled = false; 
        }
    }

    private void Play()
    {
        // When the type is dead close-up but IsBulletkill is false, control falls to the final
        // else and RealPlay runs instead.
        if (levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_DeadCloseUp && FPlayerController.Instance.IsBulletkill())
        {         
            bPlayed = true;
            FCutScenCameraEvent eventArg = new FCutScenCameraEvent();
            eventArg.targetpawn = myPawn;
            eventArg.trigger = this;
            // Clears the bullet-kill flag so a later death does not reuse it.
            FPlayerController.Instance.isBulletKill = false;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_DeadCloseUp, eventArg, null);
            
        }
        else if (levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_SpawnIntroduceNew)
        {
            bPlayed = true;
            FCutScenCameraEvent eventArg = new FCutScenCameraEvent();
            eventArg.targetpawn = myPawn;
            eventArg.trigger = this;
            // Passes the time left after the delay (blend in, duration and blend out), which is 7
            // seconds with the defaults.
            eventArg.totalTime = totalTime - delayTime;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_SpawnIntroduceNew, eventArg, null);
            // Disabled here regardless of forceEndCutscene, so this trigger fires no cutscene-end
            // event for this type.
            enabled = false; 
        }
        else
        {
            RealPlay();
        }
    }

	public void RealPlay()
	{
        if (isBossIntroduce)
        {
            tdrStruct.ResBossIntroInfoCfg info = FTableMgr.Instance.bossIntroInfoCfg.FindRecord(myPawn.npcResId);

            // A boss with no intro record is marked played and the component disabled, with
            // nothing shown.
            if (info == null)
            {
                bPlayed = true;
                enabled = false;
                return;
            }

            int index = info.iBossIndex;
            // Bit index of BossIntroFlags records whether this boss was introduced. For example,
            // index 3 with flags 0b0001 reads 0, so the intro plays.
            bool isIntroed = ((FGlobalMiscData.Instance.BossIntroFlags >> index) & 1) == 1;
            if (isIntroed)
            {
                bPlayed = true;
                enabled = false;
                return;
            }
            ulong tempflags = 1;
            tempflags <<= index;

            // The bit is known to be clear here, so adding 1 << index sets it: 0b0001 + 8 gives
            // 0b1001. The flags are then uploaded, so the check above skips this boss next time.
            FGlobalMiscData.Instance.BossIntroFlags += tempflags;
            FGlobalMiscData.Instance.UploadUserSetting();
        }


        PlayerCutscenesNormalEvent condEvent = new PlayerCutscenesNormalEvent(CutscenesType.CutscenesType_Event, myPawn);
        condEvent.blendInTime = blendInTime;
        condEvent.cutscenesDuration = cutscenesDuration;
        condEvent.cutscenesFov = cutscenesFov;
        condEvent.blendOutTime = blendOutTime;
        condEvent.isPlayTipSound = isPlayTipSound;
        condEvent.tipSound = tipSound;
        condEvent.tipSoundDuration = tipSoundDuration;
        condEvent.tipSoundDelayTime = tipSoundDelayTime;
        condEvent.backgroundSoundScale = backgroundSoundScale;
        condEvent.isDisplayTipText = isDisplayTipText;
        condEvent.tipText = tipText;
        condEvent.tipTextDuiation = tipTextDuiation;
        condEvent.gameEventTimeScale = gameEventTimeScale;
        condEvent.distanceScale = distanceScale;
        condEvent.minDistance = minDistance;
        condEvent.minCutscenesEndFov = minCutscenesEndFov;
        condEvent.fovModules = fovModules;
        condEvent.cameraSpeed = cameraSpeed;
        condEvent.disableDamageDelay = disableDamageDelay;
        condEvent.maxFov = maxFov;
        condEvent.isBossIntroduce = isBossIntroduce;
        condEvent.bossFOV = bossFOV;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGE_StartTracePlayerEvent, condEvent, null);
		
        bPlayed = true;
        // With forceEndCutscene, the component stays enabled so Update can fire the end event
        // after totalTime.
        if (!forceEndCutscene)
        {
            enabled = false;
        }
	}
}
