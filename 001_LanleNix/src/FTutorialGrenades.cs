/*
 * Runs an in-game tutorial that walks the player through using a grenade skill. It works as a
 * phase object driven by Update ticks and dispatcher events. Start binds the player, HUD and
 * level, and ends at once if no usable skill item is equipped. Update finishes those bindings
 * lazily, builds the hidden overlay widgets once, and later keeps two arrow markers over an enemy.
 * Event handlers move mCurrentPhase from boarding a vehicle, to leaving it (game paused, skill
 * slot spotlighted), to using the skill (fire button spotlighted), to stopping fire, and then into
 * a repeating timed hint cycle. EndTutorial tears everything down and marks the status DONE, after
 * which Update returns immediately.
 */
using System;
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

/// <summary>
/// 无尽挑战Tip10:战地手雷攻击教学
/// </summary>
public class FTutorialGrenades : FTutorialPhase
{
    //--------------------------------------------------------------------------------

    //战地手雷攻击教学阶段
    private enum GrenadesUsagePhase
    {
        /// <summary>
        /// Phases run in declaration order: START → WAITING (set by ReadyTutorial) → VEHICLE
        /// (player boards) → FORCEUSE (player leaves the vehicle) → FORCEUSE_FIRE (grenade used) →
        /// TIPSUSE (fire stopped) → END.
        /// </summary>
        PHASE_START = 0,
        PHASE_WAITING,
        PHASE_VEHICLE,
        PHASE_FORCEUSE,
        PHASE_FORCEUSE_FIRE,
        PHASE_FORCEUSE_Finish,
        PHASE_TIPSUSE,
        PHASE_END
    }

    /// <summary>
    /// Message IDs shared by the paopao bubble, which takes the ID directly, and the top tips,
    /// which resolve it through FTableMgr.GetPopMsgStr.
    /// </summary>
    private const int mTipsStrVehicleEnterID    = 300043;           //上车教学提示ID
    private const int mTipsStrUseGrenadesID     = 300044;           //首次战地手雷使用提示ID
    private const int mTipsStrUseGrenadesEndID  = 300045;           //第3次战地手雷使用提示ID
    private const int mTipsStrAttackTargetID    = 300046;           //提示攻击敌人提示ID
    private const int mTipsStrLastGrenadesID    = 300047;           //最后使用攻击手雷提示ID

    //--------------------------------------------------------------------------------

    private GrenadesUsagePhase  mCurrentPhase   = GrenadesUsagePhase.PHASE_START;
    /// <summary>
    /// Turns DONE only in EndTutorial; from then on Update skips all work.
    /// </summary>
    private UsagePhaseStatus    mCurPhaseStatus = UsagePhaseStatus.START;

    private FPlayerController   mPlayer         = null;
    private FGameUICtrl         mGameUICtrl     = null;
    private FTaskLevel          mGameLevel      = null;
    /// <summary>
    /// Enemy root that the two arrows track during TIPSUSE; it is cleared when that unit dies or
    /// the tutorial ends.
    /// </summary>
    private GameObject          mLockTipTargetPawn  = null;
    private GameObject          mTargetArrowLeft    = null;
    private GameObject          mTargetArrowRight   = null;
    /// <summary>
    /// The left and right offsets are x-mirrored and share the same height, so the two arrows sit
    /// symmetrically around the target.
    /// </summary>
    private Vector3             mTargetOffsetLeft   = Vector3.zero;
    private Vector3             mTargetOffsetRight  = Vector3.zero;
    /// <summary>
    /// Counts grenade uses only in FORCEUSE and TIPSUSE, not in FORCEUSE_FIRE. The first use, in
    /// FORCEUSE, makes it 1. Two more in TIPSUSE make it 3, which ends the tutorial.
    /// </summary>
    private int                 mUseSkillCount      = 0;
    /// <summary>
    /// While false, the next attack hint shows the third-use text (300045) and then sets this flag.
    /// StepTipsUseGrenades also sets it when no enemy is found, so that text is then skipped.
    /// </summary>
    private bool                mIsShowForceEndTips = false;                //是否显示最后一次攻击提示
    /// <summary>
    /// True only while this tutorial holds the game paused; the resume handlers read it to pause
    /// the game again.
    /// </summary>
    private bool                mIsPauseCurrent     = false;                //当前是否暂停
    /// <summary>
    /// The teammate skill slot picked by LockSkillIcon. If it is null, StepForceUseGrenades ends
    /// the tutorial.
    /// </summary>
    private FTeamateUI          mLockSlot           = null;                 //锁定技能Slot

    //--------------------------------------------------------------------------------

    //启动战地手雷攻击教学
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        // The base class is started first; CreateTutorialTopTips and the other overlay factories
        // used later come from it.
        base.Start(gameLevelPrefab, tutorial);

        mPlayer     = FPlayerController.Instance;
        if (mPlayer)
        {
            mPlayer.mTutorialPhase = this;
        }
        // The HUD root may not exist yet at this point; CheckInitParamFinished retries the binding
        // on each Update.
        if (null == mGameUICtrl && null != mPlayer && null != mPlayer.myHUD)
        {
            mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
        }
        if ( null == mGameLevel )
        {
            mGameLevel = FTaskLevel.Instance;
            if (mGameLevel)
            {
                // The level notifies this phase of unit events; OnUnitDead relies on this
                // registration.
                mGameLevel.AddEventListener(this);
            }
        }
        mTargetOffsetLeft   = new Vector3(-0.2416008f, 1.078360f, 0.0f);
        mTargetOffsetRight  = new Vector3(0.2416008f, 1.078360f, 0.0f);

        //检查是否有战地手雷
        if (!CheckPlayerSkill())
        {
            //结束教程
            EndTutorial();
        }
        // Cleared after the skill check, so it stays false here even when EndTutorial has already
        // run.
        mIsPauseCurrent = false;
    }

    //战地手雷攻击教学引导更新
    public override void Update()
    {
        // After EndTutorial nothing runs, not even base.Update.
        if (UsagePhaseStatus.DONE == mCurPhaseStatus)
        {
            return;
        }
        base.Update();

        // ReadyTutorial uses mGameUICtrl without a null check, so all three bindings must exist
        // before any phase work runs.
        if (!CheckInitParamFinished())
        {
            return;
        }

        if (GrenadesUsagePhase.PHASE_START == mCurrentPhase && UsagePhaseStatus.START == mCurPhaseStatus)
        {
            ReadyTutorial();
        }
        else if (UsagePhaseStatus.PROCESSING == mCurPhaseStatus && GrenadesUsagePhase.PHASE_TIPSUSE == mCurrentPhase)
        {
            //攻击目标箭头位置更新
            if (null != mLockTipTargetPawn)
            {
                if (mTargetArrowLeft)
                {
                    // The point is projected from world space through the main camera into screen
                    // pixels. Depth is zeroed, and it is then mapped back through the UI camera
                    // into UI world space so the arrow overlays the enemy.
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(mLockTipTargetPawn.transform.position + mTargetOffsetLeft);
                    screenPos.z = 0;
                    if (null != UICamera.currentCamera)
                    {
                        screenPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                    }
                    else if (null != UICamera.mainCamera)
                    {
                        screenPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
                    }
                    else 
                    {
                        mTargetArrowLeft.SetActive(false);
                        // With no UI camera the left arrow is hidden and the frame ends here, so
                        // the right arrow is not updated either.
                        return;
                    }
                    mTargetArrowLeft.transform.position = screenPos;
                }
                if (mTargetArrowRight)
                {
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(mLockTipTargetPawn.transform.position + mTargetOffsetRight);
                    screenPos.z = 0;
                    if (null != UICamera.currentCamera)
                    {
                        screenPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                    }
                    else if (null != UICamera.mainCamera)
                    {
                        screenPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
                    }
                    else 
                    {
                        mTargetArrowRight.SetActive(false);
                        return;
                    }
                    mTargetArrowRight.transform.position = screenPos;
                }
            }
        }
    }

    //销毁
    public override void OnDestroy()
    {
        // Clearing the flag first stops the resume handlers from pausing the game again after this
        // phase is gone.
        mIsPauseCurrent = false;
        base.OnDestroy();
    }

    //声明关心的事件
    public override void AttachEvent()
    {
        base.AttachEvent();
        // Every event attached here is detached in DetachEvent; a new event must be added to both
        // methods.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGoOnVehicle);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGoOffVehicle);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SKILL_USED_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SKILL_ENDED_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EActorJoinGame);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ON_FIRE_STOP);
        // The two resume events are attached through AttachListenerNow, while the rest use
        // AttachListenerNext.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LogicCoreEventDefs.Game_Resume_Event);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.JalvoLiaPauseResume);
    }

    //消除事件声明
    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGoOnVehicle);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGoOffVehicle);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SKILL_USED_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SKILL_ENDED_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EActorJoinGame);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ON_FIRE_STOP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.Game_Resume_Event);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.JalvoLiaPauseResume);
    }

    //事件处理
    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
        case FEventDefine.EGoOnVehicle:     //玩家上车
            {
                // Boarding counts only while in WAITING, so boarding again later does not restart
                // the vehicle step.
                if (GrenadesUsagePhase.PHASE_WAITING == mCurrentPhase)
                {
                    //驾驶车辆阶段
                    StepVehicleEnterTips();
                }
            }
            break;
        case FEventDefine.EGoOffVehicle:    //玩家下车
            {
                // Leaving the vehicle starts the forced-use step only from VEHICLE. The scene is
                // locked first so the pause below finds the buttons and camera already frozen.
                if (GrenadesUsagePhase.PHASE_VEHICLE == mCurrentPhase)         //按技能使用提示开始
                {
                    //暂停游戏 阻止玩家攻击
                    LockGameScene();

                    StepForceUseGrenades();
                }
            }
            break;
        case FEventDefine.SKILL_USED_SUCCESS:  //技能使用成功
            {
                // param1 carries the skill ID as a boxed int. Any skill that IsCheckGrenadesSkill
                // rejects is ignored without touching the counter.
                int skillID = (int)param1;
                if (!IsCheckGrenadesSkill(skillID))
                {
                    break;
                }
                if (GrenadesUsagePhase.PHASE_FORCEUSE == mCurrentPhase)
                {
                    //通知服务器
                    FPlayerReportMgr.SendPlayerReport((int)ReportReason.REASON_TP_GRENADES_1);

                    StepForceUseGrenadesFire();
                    // The step call runs before the increment. mUseSkillCount is therefore still 0
                    // while StepForceUseGrenadesFire runs, and 1 afterwards.
                    ++mUseSkillCount;
                }
                else if (GrenadesUsagePhase.PHASE_TIPSUSE == mCurrentPhase)
                {
                    ++mUseSkillCount;
                }
                //使用3次后结束教程
                if (mUseSkillCount >= 3)
                {
                    EndTutorial();
                }
            }
            break;
        case FEventDefine.SKILL_ENDED_SUCCESS:
            {
                // Both branches call EndTutorial, so any successful skill end finishes the
                // tutorial whatever the phase.
                if (GrenadesUsagePhase.PHASE_TIPSUSE == mCurrentPhase)
                {   
                    EndTutorial();
                }
                else
                {
                    EndTutorial();
                }
            }
            break;
        case FEventDefine.EActorJoinGame:
            {
                // While driving, a newly joined actor leads to the buttons and camera being locked
                // again.
                if (GrenadesUsagePhase.PHASE_VEHICLE == mCurrentPhase)  //在开车中 需要主角进入游戏 连接解除
                {
                    LockGameScene();
                }
            }
            break;
        case FEventDefine.ON_FIRE_STOP:
            {
                // Stopping fire counts only after the forced grenade use, in FORCEUSE_FIRE.
                if (GrenadesUsagePhase.PHASE_FORCEUSE_FIRE == mCurrentPhase)
                {
                    StepForceUseGrenadesEnd();
                }
            }
            break;
        case FEventDefine.JalvoLiaPauseResume:
        case LogicCoreEventDefs.Game_Resume_Event:
            {
                // The game is paused again whenever something resumes it while this tutorial holds
                // the pause.
                if (mIsPauseCurrent)
                {
                    FGameRoot.PauseGame(0);
                }
            }
            break;
        default:
            break;
        }

        // The base handler still receives every event, including the ones handled above.
        return base.OnFireEvent(key, param1, param2);
    }

    public override void OnUnitDead(GameObject sender, EventArgs e)
    {
        //战斗场景之切换过程中会删除老的包括正在瞄准的敌人
        if (GrenadesUsagePhase.PHASE_TIPSUSE == mCurrentPhase)        //待提示使用技能阶段
        {
            UnitDeadEventArgs args = e as UnitDeadEventArgs;
            // Only the tracked target matters. Once it is cleared, StepTipsUseGrenades picks a new
            // living "Bot" the next time it runs.
            if (null != args.deadUnit && args.deadUnit == mLockTipTargetPawn)
            {
                mLockTipTargetPawn = null;
                if (mTopTips)
                {
                    mTopTips.CloseTips();
                }
            }
        }
    }

    //--------------------------------------------------------------------------------

    //初始化阶段-完成面板的搭建 完成数据 参数的验证 
    private void ReadyTutorial()
    {
        //上来就要锁定战地手雷技能图标按钮
        LockSkillIcon();
        //设置新手指引提示
        if (null == mTopTips)
        {
            // The top tips widget is created once, moved 100 units down and kept hidden until
            // ShowAttackTargetTips uses it.
            CreateTutorialTopTips();
            if (mTopTips)
            {
                mTopTips.transform.localPosition = new Vector3(0, -100, 0);
                mTopTips.gameObject.SetActive(false);
            }
        }
        //Mask面板
        if (null == mMaskPanel)
        {
            // Requires mGameUICtrl, which Update has guaranteed through CheckInitParamFinished.
            CreateMaskPanel(mGameUICtrl.gameObject);
        }
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        //泡泡提示
        if (null == mUIPaopaoTips)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.transform.localPosition = new Vector3(0, -100, 0);
            mUIPaopaoTips.HidePaopao();
        }
        //手指点击动画
        if (null == mUIFingerClick)
        {
            CreateUIFingerClick(mGameUICtrl.gameObject);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }

        //开始锁定场景交互
        if (null != mGameUICtrl)
        {   
            // Disables the same five buttons as LockGameScene but leaves the camera alone; the
            // player can still drive and look around.
            if (mGameUICtrl.ButtonFire)
            {   
                mGameUICtrl.ButtonFire.isEnabled = false;
            }
            if (mGameUICtrl.ButtonNextBunker)
            {   
                mGameUICtrl.ButtonNextBunker.isEnabled = false;
            }
            if (mGameUICtrl.ButtonPrevBunker)
            {   
                mGameUICtrl.ButtonPrevBunker.isEnabled = false;
            }
            if (mGameUICtrl.ButtonPause)
            {
                mGameUICtrl.ButtonPause.isEnabled = false;
            }
            if (mGameUICtrl.ButtonSwitchWeapon)
            {
                mGameUICtrl.ButtonSwitchWeapon.isEnabled = false;
            }
        }
        //设置提示阶段
        mCurrentPhase   = GrenadesUsagePhase.PHASE_WAITING;
        mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
    }

    //进入驾驶车辆阶段的提示
    private void StepVehicleEnterTips()
    {
        if (null != mLockSlot && null != mLockSlot.slotButton)
        {
            // The grenade slot stays disabled while driving so the skill cannot be used before the
            // guided step.
            mLockSlot.slotButton.isEnabled = false;
        }

        if (mPlayer)
        {
            mPlayer.StopFire();
        }
        mCurrentPhase = GrenadesUsagePhase.PHASE_VEHICLE;
    }

    //逃离车辆阶段
    private void StepForceUseGrenades()
    {
        //屏蔽所有教程以外的按钮和触控操作
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGETSNIPER;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialDisabled = true;

        //出车后直接暂停游戏
        if (null == mLockSlot)
        {
            FDebug.Log("[FTutorialGrenades]::StepForceUseGrenades Grenades slot is null.");
            //结束教程
            EndTutorial();
            return;
        }
        // Pausing happens only after mLockSlot is confirmed, so an early EndTutorial never leaves
        // the game paused.
        FGameRoot.PauseGame(0);
        mIsPauseCurrent = true;
        //将技能按钮设置到顶层组件
        if (!HighlightUIWidget(mLockSlot.transform))
        {
            FDebug.Log("[FTutorialGrenades]::StepForceUseGrenades Grenades slot is null.");
            //结束教程
            EndTutorial();
            return;
        }
        if (mMaskPanel && null != mLockSlot)
        {
            Vector3 tempPos = mLockSlot.transform.localPosition;
            // The hole is 140 units wide and 140 tall, shifted 20 units down from the slot centre.
            // Example: a slot at (100, -200) gives left 30, top -150, right 170, bottom -290.
            mMaskPanel.SetMaskCircular(tempPos.x - 70, tempPos.y + 50, tempPos.x + 70, tempPos.y - 90);
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.ShowPaopao(mTipsStrUseGrenadesID, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(tempPos.x, tempPos.y + 40, 0));
            }
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mLockSlot.gameObject);
            mUIFingerClick.transform.localPosition += new Vector3(0, -20, 0);
        }
        if (null != mLockSlot && null != mLockSlot.slotButton)
        {
            // The slot button is re-enabled only now, so the highlighted slot is the one control
            // the player can press.
            mLockSlot.slotButton.isEnabled = true;
        }
        mCurrentPhase   = GrenadesUsagePhase.PHASE_FORCEUSE;
    }

    //结束强制使用战地手雷阶段
    private void StepEndForceUseGrenades()
    {
        //恢复原来的坐标和层级
        RestoreUIWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        FGameRoot.ResumeGame(0);
        mIsPauseCurrent = false;
        //解除场景和UI交互锁定
        UnLockGameScene();
        //下一阶段
        mCurrentPhase = GrenadesUsagePhase.PHASE_TIPSUSE;
        TimeOutFunction(5.0f, StepTipsUseGrenades, true);     //5秒后提示玩家使用战地手雷

        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGETSNIPER;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialDisabled = true;
    }

    //玩家开始开枪阶段
    private void StepForceUseGrenadesFire()
    {
        //恢复原来的坐标和层级
        RestoreUIWidget();
        // The game resumes so the grenade can actually be thrown; RestoreUIWidget first returns
        // the slot to its own layer.
        FGameRoot.ResumeGame(0);
        mIsPauseCurrent = false;

        mCurrentPhase = GrenadesUsagePhase.PHASE_FORCEUSE_FIRE;

        {
            //开炮按钮解除禁用
            BoxCollider boxCollider = mGameUICtrl.ButtonFire.GetComponent<BoxCollider>();
            if (null != boxCollider)
            {
                boxCollider.enabled = true;
            }
        }
        if (!HighlightUIWidget(mGameUICtrl.ButtonFire.transform))
        {
            FDebug.Log("[FTutorialGrenades]::StepForceUseGrenadesFire ButtonFire is null.");
            //结束教程
            EndTutorial();
            return;
        }
        if (mMaskPanel)
        {
            //设置Mask
            UIWidget widget = mGameUICtrl.ButtonFire.GetComponent<UIWidget>();
            // GetSides returns left, top, right and bottom in mask-panel space. Each side is
            // pushed 30 units outward and rounded. Example: left -50, top 20, right 50, bottom -20
            // become -80, 50, 80, -50.
            Vector3[] v = widget.GetSides(mMaskPanel.transform);
            int leftBorder      = Mathf.RoundToInt(v[0].x - 30);
            int topBorder       = Mathf.RoundToInt(v[1].y + 30);
            int rightBorder     = Mathf.RoundToInt(v[2].x + 30);
            int bottomBorder    = Mathf.RoundToInt(v[3].y - 30);
            mMaskPanel.SetMaskCircular(leftBorder, topBorder, rightBorder, bottomBorder);
        }
        if (mUIPaopaoTips)
        {
            Vector3 tempPos = mGameUICtrl.ButtonFire.transform.localPosition;
            // The bubble is anchored 80 units left of and 20 units above the fire button's local
            // position.
            mUIPaopaoTips.ShowPaopao(300099, FUITutorialPaopao.Pivot.RightBottom, new Vector3(tempPos.x - 80, tempPos.y + 20, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mGameUICtrl.ButtonFire.gameObject);
        }

        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGETSNIPER;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialDisabled = true;
    }

    //最后停火阶段
    private void StepForceUseGrenadesEnd()
    {
        //恢复原来的坐标和层级
        RestoreUIWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        //解除场景和UI交互锁定
        UnLockGameScene();

        mCurrentPhase = GrenadesUsagePhase.PHASE_TIPSUSE;
        // Two seconds later the first target hint appears; the cycle then repeats through
        // OnCloseTipsTimeFinished.
        TimeOutFunction(2.0f, StepTipsUseGrenades, true);     //XX秒后提示玩家使用战地手雷
    }

    //提示玩家使用战地手雷阶段
    private void StepTipsUseGrenades()
    {
        if (null != mLockTipTargetPawn)
        {
            // A remembered target is reused while it is alive, so repeated hints keep pointing at
            // the same enemy.
            FPawn pawn = mLockTipTargetPawn.GetComponentInChildren<FPawn>();
            if (pawn && !pawn.isDead)
            {
                ShowAttackTargetTips();
                return;
            }
        }

        // Otherwise the first living pawn found under a "Bot"-tagged object becomes the target.
        GameObject[] arrayMonsters = GameObject.FindGameObjectsWithTag("Bot");
        for (int i = 0; i < arrayMonsters.Length; i++)
        {
            FPawn pawn = arrayMonsters[i].GetComponentInChildren<FPawn>();
            if (pawn && !pawn.isDead)
            {
                mLockTipTargetPawn = arrayMonsters[i];
                break;
            }
        }

        if (null != mLockTipTargetPawn)
        {
            ShowAttackTargetTips();
        }
        else
        {
            // With no enemy no hint is shown and no timer is set; the hint cycle stops here until
            // a skill event ends the tutorial.
            mIsShowForceEndTips = true;
        }
    }

    //结束战地手雷使用阶段
    private void EndTutorial()
    {
        mLockTipTargetPawn = null;
        // Teardown is ordered so the widget goes back to its layer and any pause this tutorial
        // holds is lifted before the overlays are hidden.
        RestoreUIWidget();
        if (mIsPauseCurrent)
        {
            FGameRoot.ResumeGame(0);
            mIsPauseCurrent = false;
        }
        //关闭攻击目标箭头
        if (mTargetArrowLeft)
        {
            mTargetArrowLeft.SetActive(false);
        }
        if (mTargetArrowRight)
        {
            mTargetArrowRight.SetActive(false);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mTopTips)
        {
            mTopTips.CloseTips();
        }
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }

        //结束阶段
        mCurrentPhase = GrenadesUsagePhase.PHASE_END;
        // Setting DONE makes Update return early from then on. Events still arrive until
        // DetachEvent runs, but their phase checks no longer match END.
        mCurPhaseStatus = UsagePhaseStatus.DONE;

        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGETSNIPER;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialDisabled = true;
    }

    //检查初始化参数是否完成配置
    private bool CheckInitParamFinished()
    {
        // Each binding is fetched again only while it is still null; false means Update should try
        // again next frame.
        if (null == mPlayer)
        {
            mPlayer = FPlayerController.Instance;
            if (mPlayer)
            {
                mPlayer.mTutorialPhase = this;
            }
            else 
            {
                return false;
            }
        }
        if (null == mGameUICtrl)
        {
            // If the player has no HUD yet, mGameUICtrl stays null and the method returns false.
            if (null != mPlayer && null != mPlayer.myHUD)
            {
                mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
            }
            if (null == mGameUICtrl)
            {
                return false;
            }
        }
        if (null == mGameLevel)
        {
            mGameLevel = FTaskLevel.Instance;
            if (mGameLevel)
            {
                // The listener is registered only when the level is first found, so it is never
                // added twice from here.
                mGameLevel.AddEventListener(this);
            }
            else 
            {
                return false;
            }
        }
        return true;
    }

    //检查玩家角色装备技能
    private bool CheckPlayerSkill()
    {
        //是否装备相应的技能手雷 几率
        List<int> mEquipSkillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        // Returns true on the first equipped pass-level item of subtype SKILL that the player owns
        // at least one of. An empty list returns false, which makes Start end the tutorial.
        for (int i = 0; i < mEquipSkillItems.Count; ++i)
        {
            ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(mEquipSkillItems[i]);
            if (null != resItemInfo)
            {   
                if ((int)ItemSubType.EItemSubType_SKILL == resItemInfo.iSubType)      //检查技能类型
                {
                    FBaseProp itemProp = StorageModule.Instance.GetBasePropInfoByResID(resItemInfo.iItemResId);
                    if (null != itemProp && itemProp.count >= 1)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //--------------------------------------------------------------------------

    //锁定场景和UI交互
    private void LockGameScene()
    {
        if (mPlayer)
        {   
            // The camera is locked first, then the same five buttons that ReadyTutorial disables
            // are disabled again.
            mPlayer.CameraController.LockCamera(false);
        }
        //开始锁定场景交互
        if (null != mGameUICtrl)
        {   
            if (mGameUICtrl.ButtonFire)
            {   
                mGameUICtrl.ButtonFire.isEnabled = false;
            }
            if (mGameUICtrl.ButtonNextBunker)
            {   
                mGameUICtrl.ButtonNextBunker.isEnabled = false;
            }
            if (mGameUICtrl.ButtonPrevBunker)
            {   
                mGameUICtrl.ButtonPrevBunker.isEnabled = false;
            }
            if (mGameUICtrl.ButtonPause)
            {
                mGameUICtrl.ButtonPause.isEnabled = false;
            }
            if (mGameUICtrl.ButtonSwitchWeapon)
            {
                mGameUICtrl.ButtonSwitchWeapon.isEnabled = false;
            }
        }
    }

    //解除场景和UI交互锁定
    private void UnLockGameScene()
    {
        if (mPlayer)
        {   
            // UnLockGameScene reverses LockGameScene: it unlocks the camera and re-enables the
            // same five buttons.
            mPlayer.CameraController.UnlockCamera();
        }
        //解除场景交互锁定
        if (null != mGameUICtrl)
        {   
            if (mGameUICtrl.ButtonFire)
            {   
                mGameUICtrl.ButtonFire.isEnabled = true;
            }
            if (mGameUICtrl.ButtonNextBunker)
            {   
                mGameUICtrl.ButtonNextBunker.isEnabled = true;
            }
            if (mGameUICtrl.ButtonPrevBunker)
            {   
                mGameUICtrl.ButtonPrevBunker.isEnabled = true;
            }
            if (mGameUICtrl.ButtonPause)
            {
                mGameUICtrl.ButtonPause.isEnabled = true;
            }
            if (mGameUICtrl.ButtonSwitchWeapon)
            {
                mGameUICtrl.ButtonSwitchWeapon.isEnabled = true;
            }
        }
    }

    //展示攻击目标提示
    private void ShowAttackTargetTips()
    {
        if (null != mLockTipTargetPawn)
        {
            if (null == mTargetArrowLeft)
            {
                // Each arrow is created once from the prefab named by the "UITutorialTargetArrow"
                // setting. It is parented to GameMainPanel when that exists, otherwise to the UI
                // root.
                GameObject go = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
                if(null!=mGameUICtrl.GameMainPanel)
                    mTargetArrowLeft = NGUITools.AddChild(mGameUICtrl.GameMainPanel.gameObject, go);
                else
                     mTargetArrowLeft = NGUITools.AddChild(mGameUICtrl.gameObject, go);
            }
            if (null == mTargetArrowRight)
            {
                GameObject go = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
                if(null!=mGameUICtrl.GameMainPanel)
                    mTargetArrowRight = NGUITools.AddChild(mGameUICtrl.GameMainPanel.gameObject, go);
                else
                    mTargetArrowRight = NGUITools.AddChild(mGameUICtrl.gameObject, go);

                // The right arrow is rotated 180° around the up axis so it mirrors the left one.
                mTargetArrowRight.transform.Rotate(Vector3.up, 180);
            }
        }
        if (null != mTopTips)
        {
            if (null != mTargetArrowLeft && null != mTargetArrowRight)
            {
                mTargetArrowLeft.gameObject.SetActive(true);
                mTargetArrowRight.gameObject.SetActive(true);

                // The top tips line is drawn between the "AttackLinePoint" children of the two
                // arrows.
                Transform leftTarget    = mTargetArrowLeft.transform.FindChild("AttackLinePoint");
                Transform rightTarget   = mTargetArrowRight.transform.FindChild("AttackLinePoint");
                if (!mIsShowForceEndTips)
                {   //提示最后一次攻击
                    // Order of hints: the first call shows 300045. Later calls show 300047 when
                    // exactly two grenades have been counted, otherwise 300046. Each stays for 6
                    // seconds and then calls OnCloseTipsTimeFinished.
                    mTopTips.ShowAssisterTips(FTableMgr.Instance.GetPopMsgStr(mTipsStrUseGrenadesEndID), 6.0f, OnCloseTipsTimeFinished);
                    mTopTips.AttachTargetLine(leftTarget.gameObject, rightTarget.gameObject);

                    mIsShowForceEndTips = true;
                }
                else if (2 == mUseSkillCount)
                {   //提示使用最后手雷
                    mTopTips.ShowAssisterTips(FTableMgr.Instance.GetPopMsgStr(mTipsStrLastGrenadesID), 6.0f, OnCloseTipsTimeFinished);
                    mTopTips.AttachTargetLine(leftTarget.gameObject, rightTarget.gameObject);
                }
                else
                {
                    //提示攻击图标
                    mTopTips.ShowAssisterTips(FTableMgr.Instance.GetPopMsgStr(mTipsStrAttackTargetID), 6.0f, OnCloseTipsTimeFinished);
                    mTopTips.AttachTargetLine(leftTarget.gameObject, rightTarget.gameObject);
                }
                //手指点击动画
                if (null != mUIFingerClick && null != mLockSlot)
                {
                    // The finger animation points at the grenade slot alongside the hint.
                    mUIFingerClick.Show(mLockSlot.gameObject);
                }
            }
            else 
            {
                // Without both arrows only the attack text is shown, with no target line and no
                // finger animation.
                mTopTips.ShowAssisterTips(FTableMgr.Instance.GetPopMsgStr(mTipsStrAttackTargetID), 6.0f, OnCloseTipsTimeFinished);
            }
        }
    }

    //攻击目标提示结束
    public void OnCloseTipsTimeFinished()
    {
        // Runs only in TIPSUSE, so a tip closing after EndTutorial does not start another timer.
        if (GrenadesUsagePhase.PHASE_TIPSUSE == mCurrentPhase)        //待提示使用技能阶段
        {
            if (null != mTargetArrowLeft)
            {
                mTargetArrowLeft.SetActive(false);
            }
            if (null != mTargetArrowRight)
            {
                mTargetArrowRight.SetActive(false);
            }
            if (null != mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }

            // The 6-second hint plus this 10-second wait give one hint cycle about every 16
            // seconds until the tutorial ends.
            TimeOutFunction(10.0f, StepTipsUseGrenades, true);    //10秒后检查敌人 检查技能
        }
    }

    //----------------------------------------------------------

    //锁定需要提示的技能图标按钮
    private void LockSkillIcon()
    {
        // The first SKILL-subtype item with a skill definition sets skillID. If none is found,
        // skillID stays 0.
        int skillID = 0;
        //是否装备相应的技能手雷 几率
        List<int> mEquipSkillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < mEquipSkillItems.Count; ++i)
        {
            ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(mEquipSkillItems[i]);
            if (null != resItemInfo)
            {   
                if ((int)ItemSubType.EItemSubType_SKILL == resItemInfo.iSubType)      //检查技能类型
                {
                    ResSkillBase resSkillBase = FRoleManager.GetSkillByItemResId(resItemInfo.iItemResId);
                    if (null != resSkillBase)
                    {
                        skillID = resSkillBase.iSkillId;
                        break;
                    }
                }
            }
        }
        //提示玩家使用技能手雷
        for (int i = 0; i < mEquipSkillItems.Count; ++i)
        {
            // Teammate UI slots are scanned by index up to the number of equipped items. The first
            // slot whose SkillResID equals skillID is locked; if none matches, mLockSlot stays
            // null.
            FTeamateUI slot = mGameUICtrl.TeammateMenu.GetTeammateUI(i);
            if (slot && slot.SkillResID == skillID)
            {
                mLockSlot = slot;
                if (null != mLockSlot && null != mLockSlot.slotButton)
                {
                    mLockSlot.slotButton.isEnabled = false;
                }
                break;
            }
        }
    }

    //检查是否是使用的战地手雷技能
    private bool IsCheckGrenadesSkill(int skillResID)
    {
        //是否装备相应的技能手雷 几率
        List<int> mEquipSkillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < mEquipSkillItems.Count; ++i)
        {
            ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(mEquipSkillItems[i]);
            if (null != resItemInfo)
            {
                ResSkillBase resSkillBase = FRoleManager.GetSkillByItemResId(resItemInfo.iItemResId);
                // The first equipped item whose skill ID matches decides the result: true only
                // when that item is of subtype SKILL.
                if (null != resSkillBase && resSkillBase.iSkillId == skillResID)
                {   
                    if ((int)ItemSubType.EItemSubType_SKILL == resItemInfo.iSubType)      //检查技能类型
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        return false;
    }
}
