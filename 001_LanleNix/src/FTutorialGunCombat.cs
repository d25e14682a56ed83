/*
 * Runs the gun-combat tutorial level as a chain of phases. Start and the first Update frames fetch
 * the player controller, the task level and the HUD root, and register this object as a level
 * listener. Update then loads the tutorial widgets, spawns the first wave and runs per-phase
 * timers. Deaths reported through OnUnitDead move the phase from FREE_SHOOT to RELOAD_TIPS,
 * FREE_SHOOT2, SWITCH_BUNKER, SWITCH_BUNKER2, FREE_SHOOT3 and PHASE_END, and the reload and bunker
 * callbacks resume the paused game at each step. The mIsPauseCurrent flag lets resume events pause
 * the game again while a prompt is waiting, and the closing dialog either finishes the tutorial or
 * reloads the level.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Security;

/// <summary>
/// 枪战技巧新手引导功能类
/// </summary>
public class FTutorialGunCombat : FTutorialPhase
{
    /// <summary>
    /// 卡死按钮使用常量
    /// "在敌人控制范围下一次只能侦查点射，进入敌人区域不能射击！（后面的可以挡子弹，但是无法看见敌人）"
    /// </summary>
    const int mTipsStrWarningRightID = 300009;
    /// <summary>
    /// 卡死按钮使用常量
    ///"你不能撤回到敌人后面，进入敌人区域不能射击！"
    /// </summary>
    const int mTipsStrWarningLeftID = 300010;
    /// <summary>
    /// 自由射击提示
    /// "清理所有敌人\n试试活用自己的前后站位！"
    /// </summary>
    const int mTipsStrFreeFireID = 300011;
    /// <summary>
    /// 自由射击提示
    ///"清理所有敌人！"
    /// </summary>
    const int mTipsStrFireID = 300012;
    /// <summary>
    /// 自由射击提示
    ///" 枪战！开始！"
    /// </summary>
    const int mTipsStrAssistantID = 300013;
    /// <summary>
    /// 重新装弹提示
    ///" 换弹夹，按左侧按钮可以更换弹夹。"
    /// </summary>
    const int mTipsStrReload = 300094;
    
    /// <summary>
    /// 新手引导阶段
    /// </summary>
    private GunCombatUsagePhase mCurrentPhase = GunCombatUsagePhase.PHASE_UNKNOWN;
    /// <summary>
    /// 新手引导阶段状态
    /// </summary>
    private UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.UNKNOWN;
    /// <summary>
    /// 游戏主UI控件
    /// </summary>
    private FGameUICtrl mGameUICtrl = null;
    /// <summary>
    /// 玩家控制类
    /// </summary>
    private FPlayerController mPlayer;
    /// <summary>
    /// 关卡控制器
    /// </summary>
    private FTaskLevel mGameLevel = null;

    /// <summary>
    /// 击杀敌人数量
    /// </summary>
    private int mTargetDiedCount = 0;
    /// <summary>
    /// 本阶段引导结束后的显示结束时间
    /// </summary>
    private float mTutorialEndTime = 0;

    /// <summary>
    /// The first two pawns spawned during SWITCH_BUNKER or SWITCH_BUNKER2, made invincible in
    /// OnUnitSpawn; OnNextBunker releases the first, and OnPrevBunker releases both.
    /// </summary>
    private FPawn mGrenadesPawn1 = null;
    private FPawn mGrenadesPawn2 = null;
    
    /// <summary>
    /// 玩家Pawn
    /// </summary>
    private FPawn mPlayerPawn = null;

    /// <summary>
    /// 当前新手引导镜头控制是否开启
    /// </summary>
    private bool mCurLockScene = false;
    /// <summary>
    /// 镜头推进目标对象 
    /// </summary>
    private GameObject mLookAtTarget = null;
    /// <summary>
    /// Set by OnTargetCloseup and cleared by UpdateTargetCloseup once mLookAtTime passes 3 seconds.
    /// </summary>
    private bool mIsLookAt = false;
    /// <summary>
    /// Field of view that UpdateTargetCloseup restores when the close-up ends; OnTargetCloseup sets
    /// it to 65.
    /// </summary>
    private float mLookAtFOV = 0.0f;
    /// <summary>
    /// Time accumulated since the close-up began, compared against 3 seconds in
    /// UpdateTargetCloseup.
    /// </summary>
    private float mLookAtTime = 0.0f;

    /// <summary>
    /// 锁定提示左边按钮
    /// </summary>
    private GameObject mTargetArrowLeft = null;
    /// <summary>
    /// 锁定提示右边按钮
    /// </summary>
    private GameObject mTargetArrowRight = null;
    /// <summary>
    /// 锁定提示左边按钮偏移量
    /// </summary>
    private Vector3 mTargetOffsetLeft;
    /// <summary>
    /// 锁定提示右边按钮偏移量
    /// </summary>
    private Vector3 mTargetOffsetRight;
    /// <summary>
    /// 锁定提示目标对象
    /// </summary>
    private GameObject mLockTipTargetPawn = null;

    /// <summary>
    /// 是否已经开启上一堆显示
    /// </summary>
    private bool mIsShowPrevBunker = false;
    /// <summary>
    /// 当前阶段是否需要暂停
    /// </summary>
    private bool mIsPauseCurrent = false;
    /// <summary>
    /// 锁定提示按钮Prefab
    /// </summary>
    private GameObject mTargetArrowPrefab = null;

    /// <summary>
    /// 点射教学连续击杀目标间隔超时时间
    /// </summary>
    public float mutiKillInterval = 7.0f;

    /// <summary>
    /// 是否向右切换掩体等待
    /// </summary>
    private bool mIsRightSwitchBunkerWait = false;
    /// <summary>
    /// 是否向左切换掩体等待
    /// </summary>
    private bool mIsLeftSwitchBunkerWait = false;
    /// <summary>
    /// 切换掩体等待时间
    /// </summary>
    private float mSwitchBunkerWaitTime = 0.0f;
    /// <summary>
    /// 是否需要等待后显示自由枪战教学
    /// </summary>
    private bool mIsFreeShoot3TipsWait = false;
    /// <summary>
    /// 等待时间
    /// </summary>
    private float mFreeShoot3WaitTime = 0.0f;
    /// <summary>
    /// 敌方手雷兵行为阶段
    /// </summary>
    private enum EGrenadeBotPhase
    {
        GREBOT_PHASE_NONE = 0,              //无效
        GREBOT_PHASE_MOVEING = 1,           //移动阶段
        GREBOT_PHASE_STANDBY = 2,           //待命阶段
        GREBOT_PHASE_THROW = 3,             //攻击阶段
        GREBOT_PHASE_END = 4,               //攻击完成
    }
    
    /// <summary>
    /// 进入阶段
    /// </summary>
    /// <param name="gameLevelPrefab"></param>
    /// <param name="tutorial"></param>
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        // Per-run state is reset after the base start. mTargetDiedCount must begin at zero because
        // the phase thresholds in OnUnitDead (1, 3 and 5) are cumulative.
        base.Start(gameLevelPrefab, tutorial);
        mTargetDiedCount = 0;
        mTutorialEndTime = 0.0f;
        mCurLockScene = false;
        // Left and right arrow offsets are mirrored on x at the same height above the target's
        // position; Update adds them to the target each frame before projecting to the screen.
        mTargetOffsetLeft = new Vector3(-0.2416008f, 1.07836f, 0);
        mTargetOffsetRight = new Vector3(0.2416008f, 1.07836f, 0);
        mIsPauseCurrent = false;
        // The player may not exist yet; Update fetches it again while mPlayer is null.
        mPlayer = FPlayerController.Instance;
        if (mPlayer)
        {
            //得到玩家Pawn对象，添加代理
            mPlayerPawn = mPlayer.gameObject.GetComponentInChildren<FPawn>();
            // The player controller gets a back-reference to this phase, and its auto-aim angle
            // offset is zeroed for the tutorial.
            mPlayer.mTutorialPhase = this;
            mPlayer.AutoAimAngleOffset = 0.0f;
            // The spawn-point lookup only runs when the player has no AIPositions, so positions
            // already set on the player are kept.
            if (mPlayer.AIPositions.Length == 0)
            {
                //这个tag在GunCombat.prefab的敌人刷新点的标签里可以查到
                mPlayer.AIPositions = GameObject.FindGameObjectsWithTag("AIAttackPosition");
            }
        }
        //添加角色事件
        if (mGameLevel == null)
        {
            // The null guard keeps the listener from being added twice; Update performs the same
            // fetch-and-register if the level was not ready here.
            mGameLevel = FTaskLevel.Instance;
            if (mGameLevel)
            {
                // After this registration, the override handlers in the callback region below
                // drive the phase changes.
                mGameLevel.AddEventListener(this);
            }
        }
        //添加游戏UI根对象代理
        if (mGameUICtrl == null && mPlayer != null && mPlayer.myHUD != null)
        {
            // The HUD root may not exist yet at Start; Update retries and returns early until it
            // does.
            mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
        }

        // Loaded once here; OnUnitSpawn instantiates it twice, once for each side arrow.
        mTargetArrowPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
    }

    /// <summary>
    /// 更新逻辑
    /// </summary>
    public override void Update()
    {
        // Until the UI root, the player and the level are all found, each check below returns, so
        // no tutorial logic runs on those frames.
        base.Update();
        //添加游戏UI根对象代理
        if (mGameUICtrl == null && mPlayer != null)
        {
            if (mPlayer.myHUD != null)
            {
                mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
            }
            if (mGameUICtrl == null)
                return;
        }
        if (mPlayer == null)
        {
            mPlayer = FPlayerController.Instance;
            if (mPlayer)
            {
                //得到玩家Pawn对象，添加代理
                mPlayerPawn = mPlayer.gameObject.GetComponentInChildren<FPawn>();
            }
            else
                return;
        }
        if (mGameLevel == null)
        {
            //添加关卡代理
            mGameLevel = FTaskLevel.Instance;
            if (mGameLevel)
            {
                mGameLevel.AddEventListener(this);
            }
            else
                return;
        }
        //开始教学
        if (mCurrentPhase == GunCombatUsagePhase.PHASE_UNKNOWN && mCurPhaseStatus == UsagePhaseStatus.UNKNOWN)
        {
            // Both values UNKNOWN means the tutorial has not begun. ReadyTutorial sets the status
            // to PROCESSING, so this branch runs once, and the early return delays the phase logic
            // to the next frame.
            ReadyTutorial();
            return;
        }
        //执行教学
        if (mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
        {
            // During FREE_SHOOT these HUD elements are set inactive on every frame, not just once,
            // so they stay hidden even if something else enables them in between.
            if (mCurrentPhase == GunCombatUsagePhase.FREE_SHOOT)
            {
                if (mGameUICtrl != null)
                {
                    //隐藏狙击开火按钮
                    if (mGameUICtrl.ButtonSnipAiming)
                    {
                        mGameUICtrl.ButtonSnipAiming.gameObject.SetActive(false);
                    }
                    //隐藏左右切换掩体按钮
                    if (mGameUICtrl.ButtonPrevBunker)
                        mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(false);
                    if (mGameUICtrl.ButtonNextBunker)
                        mGameUICtrl.ButtonNextBunker.gameObject.SetActive(false);
                    //暂停游戏按钮隐藏掉
                    if (mGameUICtrl.ButtonPause)
                        mGameUICtrl.ButtonPause.gameObject.SetActive(false);
                    if (mGameUICtrl.PanelWeaponInfo)
                        mGameUICtrl.PanelWeaponInfo.SetActive(false);
                    if (mGameUICtrl.PanelPlayerInfo)
                        mGameUICtrl.PanelPlayerInfo.SetActive(false);
                    if (mGameUICtrl.TeammateMenu)
                        mGameUICtrl.TeammateMenu.gameObject.SetActive(false);
                    if (mGameUICtrl.PanelGameTime)
                        mGameUICtrl.PanelGameTime.SetActive(false);
                    if (mGameUICtrl.btnSwitchWeapon_IPad)
                        mGameUICtrl.btnSwitchWeapon_IPad.SetActive(false);
                }
            }
            //枪战技巧教学最后阶段
            if (mCurrentPhase == GunCombatUsagePhase.PHASE_END)
            {
                // Scaled frame time accumulates after PHASE_END. Once it passes 1.5 seconds,
                // EndTutorial sets the status to DONE, which stops this whole block, so
                // EndTutorial runs only once.
                mTutorialEndTime += Time.deltaTime;
                if (mTutorialEndTime > 1.5f)
                {
                    EndTutorial();
                }
            }
            //补充血量
            if (mPlayerPawn)
            {
                // Heals to full when the missing health exceeds 40% of max. With maxHealth 100 and
                // Health 59, 41 > 40, so health resets to 100. With Health 60, 40 is not > 40, so
                // it is unchanged.
                if ((mPlayerPawn.maxHealth - mPlayerPawn.Health) > mPlayerPawn.maxHealth * 0.4f)
                {
                    mPlayerPawn.Health = mPlayerPawn.maxHealth;
                }
            }
            //锁定目标按钮位置刷新
            if (mLockTipTargetPawn != null)
            {
                // Each arrow follows the target by projecting its offset world point to screen
                // space, zeroing z, and converting back through the UI camera into NGUI world
                // space.
                if (mTargetArrowLeft)
                {
                    Vector3 pos = Camera.main.WorldToScreenPoint(mLockTipTargetPawn.transform.position + mTargetOffsetLeft);
                    pos.z = 0;
                    pos = UICamera.mainCamera.ScreenToWorldPoint(pos);
                    mTargetArrowLeft.transform.position = pos;
                }
                if (mTargetArrowRight)
                {
                    Vector3 pos = Camera.main.WorldToScreenPoint(mLockTipTargetPawn.transform.position + mTargetOffsetRight);
                    pos.z = 0;
                    pos = UICamera.mainCamera.ScreenToWorldPoint(pos);
                    mTargetArrowRight.transform.position = pos;
                }
            }
            //切换掩体教学阶段-向右切换掩体
            if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER)
            {
                // The one-second delay started by OnLockWarning counts down with NGUI's
                // RealTime.deltaTime rather than the scaled Time.deltaTime used for the end delay.
                // When it runs out, the right-hand bunker prompt is shown once.
                if (mIsRightSwitchBunkerWait)
                {
                    mSwitchBunkerWaitTime -= RealTime.deltaTime;
                    if (mSwitchBunkerWaitTime <= 0.0f)
                    {
                        // ShowRightBunkerTips pauses the game and sets mIsPauseCurrent;
                        // OnNextBunker undoes both.
                        ShowRightBunkerTips();
                        mIsRightSwitchBunkerWait = false;
                        mSwitchBunkerWaitTime = 0.0f;
                    }
                }
            }
            //切换掩体教学阶段-向左切换掩体
            if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER2)
            {
                // Same countdown as the right-hand case. It reuses mSwitchBunkerWaitTime, because
                // only one of the two bunker phases is active at a time.
                if (mIsLeftSwitchBunkerWait)
                {
                    mSwitchBunkerWaitTime -= RealTime.deltaTime;
                    if (mSwitchBunkerWaitTime <= 0.0f)
                    {
                        ShowLeftBunkerTips();
                        mIsLeftSwitchBunkerWait = false;
                        mSwitchBunkerWaitTime = 0.0f;
                    }
                }
            }
            //隐藏向左切换掩体提示
            if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER2 && mIsShowPrevBunker)
            {
                // OnNextBunker sets mIsShowPrevBunker, which keeps the previous-bunker button
                // hidden every frame until ShowLeftBunkerTips clears the flag and shows the
                // button.
                mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(false);
            }
            //自由射击教学阶段-第三阶段
            if (mCurrentPhase == GunCombatUsagePhase.FREE_SHOOT3)
            {
                // The 1.5-second delay set in OnPrevBunker, after which the free-fire tip and the
                // target line are shown.
                if (mIsFreeShoot3TipsWait)
                {
                    mFreeShoot3WaitTime -= RealTime.deltaTime;
                    if (mFreeShoot3WaitTime <= 0.0f)
                    {
                        ShowFreeShootTips();
                        mIsFreeShoot3TipsWait = false;
                        mFreeShoot3WaitTime = 0.0f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 离开阶段
    /// </summary>
    public override void OnDestroy()
    {
        // Only the reference to the loaded prefab is released; the two instantiated arrows are
        // destroyed.
        if (mTargetArrowPrefab)
        {
            mTargetArrowPrefab = null;
        }
        if (mTargetArrowLeft)
        {
            GameObject.DestroyObject(mTargetArrowLeft);
            mTargetArrowLeft = null;
        }
        if (mTargetArrowRight)
        {
            GameObject.DestroyObject(mTargetArrowRight);
            mTargetArrowRight = null;
        }
        // Cleared before leaving, so a late resume event handled by OnFireEvent does not pause the
        // game again.
        mIsPauseCurrent = false;
        base.OnDestroy();
    }

	public override void AttachEvent()
	{
		// Both resume events go to OnFireEvent, where they may pause the game again.
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, TutorialEventDefs.Tutorial_LevelSetting_ResumeGame);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, LogicCoreEventDefs.APPLICATION_RESUME);
		base.AttachEvent();
	}

	public override void DetachEvent()
	{
		// Mirrors AttachEvent, so the two listeners are removed with the base ones.
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_LevelSetting_ResumeGame);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.APPLICATION_RESUME);
		base.DetachEvent();
	}
	public override bool OnFireEvent (uint key, object param1, object param2)
	{
		switch(key) {
		case LogicCoreEventDefs.APPLICATION_RESUME:
		case TutorialEventDefs.Tutorial_LevelSetting_ResumeGame:
			// If a tutorial prompt had the game paused, resuming the application or leaving the
			// level settings would lift that pause. This puts it back, so the player still has to
			// press the highlighted button.
			if(mIsPauseCurrent) 
                FGameRoot.PauseGame(EPauseType.PAUSE_TUTORIAL);
			break;
		}
		// All keys, handled or not, are passed on to the base handler.
		return base.OnFireEvent (key, param1, param2);
	}

    /// <summary>
    /// 对话回调-完成教学
    /// </summary>
    public void OnDialogClickContinue()
    {
        // Reports 3001 to 3006 are sent at successive steps of this tutorial; 3006 marks the
        // continue choice in the final dialog.
        FPlayerReportMgr.SendPlayerReport(3006);
        //清理事件监听
        if (mGameLevel)
        {
            // Listeners are cleared before exiting, so the level stops calling this phase's
            // handlers.
            mGameLevel.ClearAllEventListener();
        }
        FGlobalMiscData.TutorialPhase = TutorialPhase.UIGETDIAMOND_USAGE;
        FGlobalMiscData.Instance.ExitGameInner();

        //教学已完成，此教学更改为不可显示
        if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID > 0)
        {
            FGlobalMiscData.TutorialDisabled = true;
            FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }

    /// <summary>
    /// 对话回调-重新教学
    /// </summary>
    public void OnDialogClickRetry()
    {
        // The retry button reloads the tutorial level through RestartTutorial.
        RestartTutorial();
    }

    #region  FGameLevelUsageDelegate回调函数
    public override void OnUnitSpawn(GameObject sender, EventArgs e)
    {
        // The spawned unit is read from UnitSpawnEventArgs.
        UnitSpawnEventArgs args = e as UnitSpawnEventArgs;
        FDebug.Log("call OnUnitSpawn " + args.spawnUnit.name);
        //锁定提示
        if (mLockTipTargetPawn == null)
        {
            mLockTipTargetPawn = args.spawnUnit.gameObject;
            if (mTargetArrowLeft == null)
            {
                //设置左侧锁定提示按钮
                if (mGameUICtrl.GameMainPanel != null)
                {
                    // Arrows are parented under GameMainPanel when it exists, and otherwise
                    // directly under the UI root.
                    mTargetArrowLeft = NGUITools.AddChild(mGameUICtrl.GameMainPanel.gameObject, mTargetArrowPrefab);
                }
                else
                {
                    mTargetArrowLeft = NGUITools.AddChild(mGameUICtrl.gameObject, mTargetArrowPrefab);
                }
            }
            if (mTargetArrowRight == null)
            {
                if (mGameUICtrl.GameMainPanel != null)
                {
                    mTargetArrowRight = NGUITools.AddChild(mGameUICtrl.GameMainPanel.gameObject, mTargetArrowPrefab);
                }
                else
                {
                    mTargetArrowRight = NGUITools.AddChild(mGameUICtrl.gameObject, mTargetArrowPrefab);
                }
                if (mTargetArrowRight != null)
                {
                    // The right arrow is turned 180 degrees about the y axis so it mirrors the
                    // left one.
                    mTargetArrowRight.transform.Rotate(Vector3.up, 180);
                }
            }
            if (mTargetArrowLeft != null && mTargetArrowRight != null)
            {
                // Arrows start hidden. The top tip draws a line to each arrow's AttackLinePoint
                // child, and OnLockTipsLineFinshed shows the arrows when that line finishes.
                mTargetArrowLeft.gameObject.SetActive(false);
                mTargetArrowRight.gameObject.SetActive(false);
                if (mTopTips)
                {
                    mTopTips.ShowTips(mTipsStrFireID);
                    Transform leftLine = mTargetArrowLeft.transform.FindChild("AttackLinePoint");
                    Transform rightLine = mTargetArrowRight.transform.FindChild("AttackLinePoint");
                    mTopTips.AttachTargetLine(leftLine.gameObject, rightLine.gameObject);
                    mTopTips.onLinkAttackFinished = OnLockTipsLineFinshed;
                }
            }
        }
        //掩体切换阶段手雷兵设为无敌
        if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER || mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER2)
        {
            FPawn bornPawn = args.spawnUnit.GetComponentInChildren<FPawn>();
            if (bornPawn)
            {
                if (mGrenadesPawn1 == null)
                {
                    mGrenadesPawn1 = bornPawn;
                    mGrenadesPawn1.SetInvincible(true, 100.0f, EInvincibleReason.INVINCIBLE_REASON_GAME);
                }
                else if (mGrenadesPawn2 == null)
                {
                    mGrenadesPawn2 = bornPawn;
                    mGrenadesPawn2.SetInvincible(true, 100.0f, EInvincibleReason.INVINCIBLE_REASON_GAME);
                }
            }
        }
    }

    public override void OnUnitDead(GameObject sender, EventArgs e)
    {
        // The dead unit is read from UnitDeadEventArgs.
        UnitDeadEventArgs args = e as UnitDeadEventArgs;
        FDebug.Log("call OnUnitDead " + args.deadUnit.name);
        // Every reported death counts, across all phases; the counter is reset only in Start.
        mTargetDiedCount++;
        //锁定提示
        mLockTipTargetPawn = null;
        // The lock-tip target moves to the first Bot-tagged object whose child FPawn is alive. If
        // none remain, the tip closes and both arrows are hidden.
        GameObject[] tagGos = GameObject.FindGameObjectsWithTag("Bot");
        for (int i = 0; i < tagGos.Length; ++i)
        {
            FPawn pawn = tagGos[i].GetComponentInChildren<FPawn>();
            if (pawn && !pawn.isDead)
            {
                mLockTipTargetPawn = tagGos[i];
                break;
            }
        }
        if (mLockTipTargetPawn == null)
        {
            if (mTopTips)
            {
                mTopTips.CloseTips();
            }
            if (mTargetArrowLeft != null)
            {
                mTargetArrowLeft.gameObject.SetActive(false);
            }
            if (mTargetArrowRight != null)
            {
                mTargetArrowRight.gameObject.SetActive(false);
            }
        }
        else
        {
            // The target line is attached again, so the tip's line effect runs once more for the
            // new target.
            if (mTopTips && mTargetArrowLeft != null && mTargetArrowRight != null)
            {
                Transform leftLine = mTargetArrowLeft.transform.FindChild("AttackLinePoint");
                Transform rightLine = mTargetArrowRight.transform.FindChild("AttackLinePoint");
                mTopTips.AttachTargetLine(leftLine.gameObject, rightLine.gameObject);
                mTopTips.onLinkAttackFinished = OnLockTipsLineFinshed;
            }
        }
        //自由射击阶段1
        if (mCurrentPhase == GunCombatUsagePhase.FREE_SHOOT)
        {
            // One kill ends the first free-fire stage. Firing stops, report 3001 is sent, and
            // after a 0.6-second timeout StepReloadTutorial pauses the game on the reload prompt.
            if (mTargetDiedCount >= 1)
            {
                if (mPlayer)
                {
                    mPlayer.StopFire();
                }
                FPlayerReportMgr.SendPlayerReport(3001);
                //继续教学-重新装填子弹
                TimeOutFunction(0.6f, StepReloadTutorial, true);
            }
        }
        //自由射击阶段2
        else if (mCurrentPhase == GunCombatUsagePhase.FREE_SHOOT2)
        {
            // The threshold of 3 is cumulative. After the single kill from the first wave, the
            // second wave needs two more kills before the bunker-switch wave is spawned.
            if (mTargetDiedCount >= 3)
            {
                FPlayerReportMgr.SendPlayerReport(3003);
                //继续教学-切换掩体
                SwitchBunkerTutorial();
            }
        }
        //自由射击阶段3
        else if (mCurrentPhase == GunCombatUsagePhase.FREE_SHOOT3)
        {
            // The threshold of 5 is cumulative, and deaths during the bunker phases also count. If
            // the count is already 4 when FREE_SHOOT3 begins, one more kill reaches PHASE_END,
            // which Update turns into EndTutorial after 1.5 seconds.
            if (mTargetDiedCount >= 5)
            {
                //调正最后阶段
                mCurrentPhase = GunCombatUsagePhase.PHASE_END;
            }
        }
    }

    /// <summary>
    /// The warning only starts a one-second delay; Update shows the matching bunker prompt when it
    /// runs out.
    /// </summary>
    public override void OnLockWarning()
    {
        //显示向右切换教学
        if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER)
        {
            mIsRightSwitchBunkerWait = true;
            mSwitchBunkerWaitTime = 1.0f;
        }
        //显示向左切换教学
        else if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER2)
        {
            mIsLeftSwitchBunkerWait = true;
            mSwitchBunkerWaitTime = 1.0f;
        }
    }

    public override void OnNextBunker()
    {
        // Acts only in SWITCH_BUNKER. It unlocks crouch, fire and weapon-switch, lifts the
        // tutorial pause, and moves on to SWITCH_BUNKER2.
        if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER)
        {
            FPlayerReportMgr.SendPlayerReport(3004);
            //解除武器切换
            UnLockUIWidget(mGameUICtrl.ButtonCrouchDown.gameObject);
            UnLockUIWidget(mGameUICtrl.ButtonFire.gameObject);
            UnLockUIWidget(mGameUICtrl.ButtonSwitchWeapon.gameObject);
            FGameRoot.ResumeGame(EPauseType.PAUSE_TUTORIAL);
            mIsPauseCurrent = false;
            mCurrentPhase = GunCombatUsagePhase.SWITCH_BUNKER2;
            // Makes Update keep the previous-bunker button hidden until the left-switch prompt
            // appears.
            mIsShowPrevBunker = true;
            //隐藏手指点击
            if (mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }
            //隐藏字幕显示
            if (mTopTips)
            {
                mTopTips.CloseTips();
            }
            //隐藏对话
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.HidePaopao();
            }
            // Only the first grenade pawn becomes vulnerable here; the second stays invincible
            // until OnPrevBunker.
            if (mGrenadesPawn1 != null)
            {
                mGrenadesPawn1.SetInvincible(false, 100.0f, EInvincibleReason.INVINCIBLE_REASON_GAME);
            }
            RestoreUIWidget();
        }
        // The mask panel is hidden on any next-bunker action, whatever the phase.
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
    }

    public override void OnPrevBunker()
    {
        // Acts only in SWITCH_BUNKER2. It unlocks the controls, resumes the game and moves on to
        // FREE_SHOOT3.
        if (mCurrentPhase == GunCombatUsagePhase.SWITCH_BUNKER2)
        {
            FPlayerReportMgr.SendPlayerReport(3005);
            //解除武器切换
            UnLockUIWidget(mGameUICtrl.ButtonCrouchDown.gameObject);
            UnLockUIWidget(mGameUICtrl.ButtonFire.gameObject);
            UnLockUIWidget(mGameUICtrl.ButtonSwitchWeapon.gameObject);
            FGameRoot.ResumeGame(EPauseType.PAUSE_TUTORIAL);
            mIsPauseCurrent = false;
            mCurrentPhase = GunCombatUsagePhase.FREE_SHOOT3;
            //隐藏手指点击
            if (mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }
            //隐藏字幕显示
            if (mTopTips)
            {
                mTopTips.CloseTips();
            }
            //隐藏对话
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.HidePaopao();
            }
            // Starts the 1.5-second wait that Update counts down before calling ShowFreeShootTips.
            mIsFreeShoot3TipsWait = true;
            mFreeShoot3WaitTime = 1.5f;
            if (mGrenadesPawn1 != null)
            {
                mGrenadesPawn1.SetInvincible(false, 100.0f, EInvincibleReason.INVINCIBLE_REASON_GAME);
            }
            if (mGrenadesPawn2 != null)
            {
                mGrenadesPawn2.SetInvincible(false, 100.0f, EInvincibleReason.INVINCIBLE_REASON_GAME);
            }
            RestoreUIWidget();
        }
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
    }

    public override void OnDoReload()
    {
        // Acts only in RELOAD_TIPS, which StepReloadTutorial sets. It lifts the pause, clears the
        // mask, the bubble and the finger, then spawns the next wave through FreeFireTutorial1.
        if (mCurrentPhase == GunCombatUsagePhase.RELOAD_TIPS)
        {
            FPlayerReportMgr.SendPlayerReport(3002);
            FGameRoot.ResumeGame(EPauseType.PAUSE_TUTORIAL);
            mIsPauseCurrent = false;
            RestoreUIWidget();
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.HidePaopao();
            }
            if (mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }
            //开始第一个点射教学
            FreeFireTutorial1();
        }
    }
    #endregion

    /// <summary>
    /// 枪战技巧教学重新教学
    /// </summary>
    private void RestartTutorial()
    {
        //清理事件监听
        if (mGameLevel)
        {
            // Listeners are cleared before re-entering, so the current phase gets no more
            // callbacks. The progress chapter and level IDs are then set to fixed values and the
            // game is entered again.
            mGameLevel.ClearAllEventListener();
        }
        FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
        FGlobalMiscData.ProgressInfo.CurLevelID = 1000002;
        FGlobalMiscData.Instance.EnterGameInner(true);
    }

    /// <summary>
    /// 阶段引导准备
    /// </summary>
    private void ReadyTutorial()
    {
        // LoadDynamicUIWidget returns true in every path, so the status becomes PROCESSING on the
        // first frame that reaches this point.
        if (LoadDynamicUIWidget())
        {
            // The status changes before the HUD is hidden and the first wave is spawned, so
            // Update's UNKNOWN check cannot call this again.
            mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
            if (mGameUICtrl != null)
            {
                //隐藏更换武器按钮
                if (mGameUICtrl.ButtonSwitchWeapon)
                {
                    mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
                }
                //隐藏狙击开火按钮
                if (mGameUICtrl.ButtonSnipAiming)
                {
                    mGameUICtrl.ButtonSnipAiming.gameObject.SetActive(false);
                }
                //隐藏左右切换掩体按钮
                if (mGameUICtrl.ButtonPrevBunker)
                    mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(false);
                if (mGameUICtrl.ButtonNextBunker)
                    mGameUICtrl.ButtonNextBunker.gameObject.SetActive(false);
                //暂停游戏按钮隐藏掉
                if (mGameUICtrl.ButtonPause)
                    mGameUICtrl.ButtonPause.gameObject.SetActive(false);
                if (mGameUICtrl.PanelWeaponInfo)
                    mGameUICtrl.PanelWeaponInfo.SetActive(false);
                if (mGameUICtrl.PanelPlayerInfo)
                    mGameUICtrl.PanelPlayerInfo.SetActive(false);
                if (mGameUICtrl.TeammateMenu)
                    mGameUICtrl.TeammateMenu.gameObject.SetActive(false);
                if (mGameUICtrl.PanelGameTime)
                    mGameUICtrl.PanelGameTime.SetActive(false);
                if (mGameUICtrl.btnSwitchWeapon_IPad)
                    mGameUICtrl.btnSwitchWeapon_IPad.SetActive(false);
            }
            // Shows the fire tip, requests the first wave and sets FREE_SHOOT.
            StartTutorial();
        }
    }

    /// <summary>
    /// 枪战技巧教学开始
    /// </summary>
    private void StartTutorial()
    {
        // The phase is set after the spawn request; OnUnitDead compares against it when the wave's
        // units die.
        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFireID);
        }
        //场景刷新敌人开始战斗
        if (mGameLevel)
        {
            mGameLevel.NotifySpawnNextTutorialWave();
        }
        mCurrentPhase = GunCombatUsagePhase.FREE_SHOOT;
    }

    /// <summary>
    /// 枪战技巧自由射击-教学重新装填
    /// </summary>
    private void StepReloadTutorial()
    {
        // The reload prompt makes the weapon-switch button visible and pauses the game. If
        // highlighting fails, the method logs and returns before the phase changes.
        mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(true);
        FGameRoot.PauseGame(EPauseType.PAUSE_TUTORIAL);
        if (!HighlightUIWidget(mGameUICtrl.ButtonSwitchWeapon.transform))
        {
            FDebug.LogError("FTutorialGunCombat::StepReloadTutorial ButtonSwitchWeapon is null.");
            return;
        }
        Vector3 btnLoceal = mGameUICtrl.ButtonSwitchWeapon.transform.localPosition;
        if (mMaskPanel)
        {
            UIWidget w = mGameUICtrl.ButtonSwitchWeapon.GetComponent<UIWidget>();
            Vector3[] sides = w.GetSides(mMaskPanel.transform);
            
            // GetSides returns the left, top, right and bottom edge points in the mask's space,
            // and each edge is pushed out by 30. For edges at x -400 and -320 and y -200 and -280,
            // the circle bounds become left -430, top -170, right -290 and bottom -310.
            Int32 left = Mathf.RoundToInt(sides[0].x - 30.0f);
            Int32 top = Mathf.RoundToInt(sides[1].y + 30.0f);
            Int32 right = Mathf.RoundToInt(sides[2].x + 30.0f);
            Int32 bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskCircular(left, top, right, bottom);
        }
        //显示手指点击按钮
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mGameUICtrl.ButtonSwitchWeapon.gameObject);
        }
        //显示对话
        if (mUIPaopaoTips)
        {
            // The bubble sits 35 to the right of and 60 above the button's local position,
            // anchored at its bottom-right corner.
            mUIPaopaoTips.ShowPaopao(mTipsStrReload, FUITutorialPaopao.Pivot.BottomRight, new Vector3(btnLoceal.x + 35, btnLoceal.y + 60, 0f));
        }
        // RELOAD_TIPS is the only phase in which OnDoReload acts.
        mCurrentPhase = GunCombatUsagePhase.RELOAD_TIPS;
    }

    /// <summary>
    /// 枪战技巧自由射击-教学第一阶段
    /// </summary>
    private void FreeFireTutorial1()
    {
        // Second wave. The kill count is not reset, so OnUnitDead's FREE_SHOOT2 branch waits for a
        // running total of 3.
        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFireID);
        }
        //场景刷新敌人开始战斗
        if (mGameLevel)
        {
            mGameLevel.NotifySpawnNextTutorialWave();
        }
        mCurrentPhase = GunCombatUsagePhase.FREE_SHOOT2;
    }
    
    /// <summary>
    /// 枪战技巧自由射击-教学-切换掩体-教学第一阶段
    /// </summary>
    private void SwitchBunkerTutorial()
    {
        // Spawns the bunker wave and sets SWITCH_BUNKER, so OnUnitSpawn makes its first two pawns
        // invincible and OnLockWarning starts the right-switch delay.
        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFireID);
        }
        //场景刷新敌人开始战斗
        if (mGameLevel)
        {
            mGameLevel.NotifySpawnNextTutorialWave();
        }
        mCurrentPhase = GunCombatUsagePhase.SWITCH_BUNKER;
    }

    /// <summary>
    /// 枪站技巧教学结束
    /// </summary>
    private void EndTutorial()
    {
        // Locking the scene hides fire, crouch, weapon-switch and the player info panel. The
        // PLAYER_SHOW_UI event with false is then fired, and the dialog's continue and retry
        // buttons call OnDialogClickContinue and OnDialogClickRetry.
        LockTutorialScene(true);
        mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(false);
        mGameUICtrl.ButtonNextBunker.gameObject.SetActive(false);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
        if (mTopTips)
        {
            mTopTips.CloseTips();
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog(mTipsStrAssistantID, OnDialogClickContinue, OnDialogClickRetry);
        }
        // DONE ends Update's PROCESSING block, so the end timer and the health refill stop.
        mCurPhaseStatus = UsagePhaseStatus.DONE;
    }

    /// <summary>
    /// 加载动态UI控件
    /// </summary>
    /// <returns></returns>
    private bool LoadDynamicUIWidget()
    {
        // Each widget is created only when its field is null, then hidden straight away, so
        // repeated calls do not create duplicates.
        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(mGameUICtrl.gameObject);
            if (mAssisterDialog)
            {
                mAssisterDialog.CloseDialog();
            }
        }
        if (mUIFingerClick == null)
        {
            CreateUIFingerClick();
            if (mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }
        }
        if (mTopTips == null)
        {
            CreateTutorialTopTips();
            if (mTopTips)
            {
                // The top tips sit 100 units below centre and stay inactive until ShowTips is
                // called.
                mTopTips.transform.localPosition = new Vector3(0, -100, 0);
                mTopTips.gameObject.SetActive(false);
            }
        }
        if (mMaskPanel == null)
        {
            //启动遮罩事件层
            CreateMaskPanel(mGameUICtrl.gameObject);
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
        }
        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.transform.localPosition = new Vector3(0, -100, 0);
                mUIPaopaoTips.HidePaopao();
            }
        }
        return true;
    }

    /// <summary>
    /// 锁定教学镜头
    /// </summary>
    /// <param name="isLock"></param>
    private void LockTutorialScene(bool isLock)
    {
        // mCurLockScene makes repeated lock or unlock calls no-ops; each branch only runs when the
        // state actually flips.
        if (isLock)
        {          
            if (mCurLockScene)
                return;
            mCurLockScene = isLock;
            if (mPlayer)
            {
                mPlayer.CameraController.LockCamera(false);
            }
            mGameUICtrl.ButtonFire.gameObject.SetActive(false);
            mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(false);
            mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
            mGameUICtrl.PanelPlayerInfo.SetActive(false);
        }
        else
        {
            if (!mCurLockScene)
                return;
            mCurLockScene = isLock;
            if (mPlayer)
            {
                mPlayer.CameraController.UnlockCamera();
            }

            mGameUICtrl.ButtonFire.gameObject.SetActive(true);
            mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(true);
            mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(true);
            mGameUICtrl.PanelPlayerInfo.SetActive(true);
        }
    }

    /// <summary>
    /// 禁用按钮触发
    /// </summary>
    /// <param name="widget"></param>
    private void LockUIWidget(GameObject widget)
    {
        // A null widget, or one without a BoxCollider, is left alone.
        if (widget == null)
            return;
        BoxCollider box = widget.GetComponent<BoxCollider>();
        if (box)
        {
            box.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 解除按钮交互
    /// </summary>
    /// <param name="widget"></param>
    private void UnLockUIWidget(GameObject widget)
    {
        // Reverses LockUIWidget on the same BoxCollider lookup; OnNextBunker and OnPrevBunker use
        // it for crouch, fire and weapon-switch.
        if (widget == null)
            return;
        BoxCollider box = widget.GetComponent<BoxCollider>();
        if (box)
        {
            box.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 当镜头对准目标时开启镜头推进
    /// </summary>
    private void OnTargetCloseup(GameObject target)
    {
        // Locks the camera, stops firing, crouches, and narrows the FOV to 10 over 0.5. mLookAtFOV
        // holds the value of 65 that UpdateTargetCloseup restores.
        mLookAtTarget = target;
        if (mPlayer)
        {
            //锁定镜头，锁定玩家输入
            mPlayer.CameraController.LockCamera(false);
            //停止开火
            mPlayer.StopFire();
            //进入蹲下状态
            mPlayer.OnClickCrouchButton();
            mIsLookAt = true;
            mPlayer.CameraController.SetViewTarget(target);
            mLookAtFOV = 65.0f;
            mPlayer.CameraController.SetFOVParams(10.0f, 0.5f, 0);
        }
    }

    /// <summary>
    /// 更新镜头推进
    /// </summary>
    private void UpdateTargetCloseup()
    {
        // While active, time accumulates. After 3 seconds, the FOV returns to mLookAtFOV over 3
        // and the flag clears. The view target is reapplied only on the first call, because
        // mLookAtTarget is cleared afterwards.
        if (mIsLookAt)
        {
            mLookAtTime += Time.deltaTime;
            if (mLookAtTime > 3.0f)
            {
                if (mPlayer && mPlayer.CameraController)
                {
                    mPlayer.CameraController.SetFOVParams(mLookAtFOV, 3.0f, 0);
                    mIsLookAt = false;
                }
            }
            if (mPlayer && mLookAtTarget)
            {
                mPlayer.CameraController.SetViewTarget(mLookAtTarget);
            }
            mLookAtTarget = null;
        }
    }

    /// <summary>
    /// 字幕连线效果完成回调
    /// </summary>
    /// <param name="go"></param>
    public void OnLockTipsLineFinshed(GameObject go)
    {
        // Called when the top tip's line to the arrows' AttackLinePoint children finishes; only
        // then do the arrows appear.
        if (mTargetArrowLeft)
        {
            mTargetArrowLeft.gameObject.SetActive(true);
        }
        if (mTargetArrowRight)
        {
            mTargetArrowRight.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示向右切换锁定对话
    /// </summary>
    private void ShowRightBunkerTips()
    {
        //停止开火
        mPlayer.StopFire();
        // Stops fire and shortens the stand-up time to 0.1, so the player switches cover quickly
        // once the prompt is answered.
        mPlayer.standUpNeedTime = 0.1f;      //设置玩家快速切换动作
        //隐藏顶部提示
        if (mTopTips)
        {
            mTopTips.CloseTips();
        }
        //显示下一个掩体
        mGameUICtrl.ButtonNextBunker.gameObject.SetActive(true);
        //禁用切换上一个掩体
        LockUIWidget(mGameUICtrl.ButtonPrevBunker.gameObject);
        //显示手指点击
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(mGameUICtrl.ButtonNextBunker.gameObject);
        }
        //遮罩
        if (mMaskPanel)
        {
            HighlightUIWidget(mGameUICtrl.ButtonNextBunker.transform);
            UIWidget w = mGameUICtrl.ButtonNextBunker.GetComponent<UIWidget>();
            Vector3[] sides = w.GetSides(mMaskPanel.transform);
            // The rectangle mask gets a 15-unit margin on the left, top and bottom, and none on
            // the right. With a left edge at 300 and a top edge at -200, it starts at 285 and
            // -185.
            Int32 left = Mathf.RoundToInt(sides[0].x - 15);
            Int32 top = Mathf.RoundToInt(sides[1].y + 15);
            Int32 right = Mathf.RoundToInt(sides[2].x);
            Int32 bottom = Mathf.RoundToInt(sides[3].y - 15);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
            //显示对话
            if (mUIPaopaoTips)
            {
                // The bubble is anchored at its right side, 20 left of and 20 above the button's
                // left edge point.
                mUIPaopaoTips.ShowPaopao(mTipsStrWarningRightID, FUITutorialPaopao.Pivot.Right, new Vector3(sides[0].x-20, sides[0].y+20, 0));
            }
        }
        // The game pauses only after the prompt is set up. mIsPauseCurrent lets resume events
        // pause it again until OnNextBunker clears the flag.
        FGameRoot.PauseGame(EPauseType.PAUSE_TUTORIAL);
        mIsPauseCurrent = true;
    }

    /// <summary>
    /// 显示向左切换锁定对话
    /// </summary>
    private void ShowLeftBunkerTips()
    {
        //停止开火
        mPlayer.StopFire();
        mPlayer.standUpNeedTime = 0.1f;      //设置玩家快速切换动作
        //隐藏顶部提示
        if (mTopTips)
        {
            mTopTips.CloseTips();
        }
        //显示上一个堡垒按钮
        mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(true);
        //停止隐藏上一个掩体按钮
        mIsShowPrevBunker = false;
        //显示手指点击
        if (mUIFingerClick != null)
        {
            // Here the pause comes before the mask and bubble are set up, unlike the right-hand
            // prompt; OnPrevBunker lifts it.
            mUIFingerClick.Show(mGameUICtrl.ButtonPrevBunker.gameObject);
        }
        FGameRoot.PauseGame(EPauseType.PAUSE_TUTORIAL);
        mIsPauseCurrent = true;
        //遮罩
        if (mMaskPanel)
        {
            HighlightUIWidget(mGameUICtrl.ButtonPrevBunker.transform);
            UIWidget w = mGameUICtrl.ButtonPrevBunker.GetComponent<UIWidget>();
            Vector3[] sides = w.GetSides(mMaskPanel.transform);
            // Mirrors the right-hand mask: no margin on the left, and 15 units on the right, top
            // and bottom.
            Int32 left = Mathf.RoundToInt(sides[0].x);
            Int32 top = Mathf.RoundToInt(sides[1].y + 15);
            Int32 right = Mathf.RoundToInt(sides[2].x + 15);
            Int32 bottom = Mathf.RoundToInt(sides[3].y - 15);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 btnLoceal = mGameUICtrl.ButtonPrevBunker.transform.localPosition;
            // The bubble is anchored at its left side, 70 to the right of and 90 above the
            // button's local position.
            mUIPaopaoTips.ShowPaopao(mTipsStrWarningLeftID, FUITutorialPaopao.Pivot.Left, new Vector3(btnLoceal.x + 70, btnLoceal.y + 90, 0f));
        }
    }

    /// <summary>
    /// 显示自由射击教学
    /// </summary>
    private void ShowFreeShootTips()
    {
        // Shows the final free-fire tip. The target line is attached only when both arrows exist,
        // so the arrows reappear after the line finishes.
        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFreeFireID);
            if (mTargetArrowLeft != null && mTargetArrowRight != null)
            {
                Transform leftLine = mTargetArrowLeft.transform.FindChild("AttackLinePoint");
                Transform rightLine = mTargetArrowRight.transform.FindChild("AttackLinePoint");
                mTopTips.AttachTargetLine(leftLine.gameObject, rightLine.gameObject);
                mTopTips.onLinkAttackFinished = OnLockTipsLineFinshed;
            }
        }
    }
}
