/*
 * Runs a scripted machine-gun tutorial as a state machine over MachineGunUsagePhase and a coarse
 * UsagePhaseStatus. Update finds the player, HUD root and level when they become available, runs
 * the timed steps (first setup, the auto-aim countdown, the end delay) and keeps two arrows pinned
 * over the current target. Callbacks from the player (fire, crouch, stand), the level (spawn,
 * death), dialogs and UI widgets drive the other transitions. The usual path is HELLO,
 * CROSSHAIR_TIPS, MOVE_CROSSHAIR, CROSSHAIR_FIND, GUN_FIRE, CROUCHDOWN_TIPS, FREE_FIRESTEP,
 * FREE_FIRESTEP2, PHASE_END. A kill counter, a camera-lock flag and a pause flag are shared across
 * steps.
 */
using Object = UnityEngine.Object;
using System;
using UnityEngine;


public class FTutorialMachineGun : FTutorialPhase
{
    // Human moves camera and make crosshair into target to damage magnet
    MachineGunUsagePhase mCurrentPhase = MachineGunUsagePhase.HELLO;
    /// <summary>
    /// IDLE makes Update run the one-time ReadyTutorial setup, PROCESSING lets Update drive the
    /// phases, and DONE (set by EndTutorial) stops every Update branch so the end dialog stays
    /// idle.
    /// </summary>
    UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.IDLE;
    FGameUICtrl mGameUICtrl = null;
    FPlayerController mPlayer = null;
    FTaskLevel mGameLevel = null;

    /// <summary>
    /// Finger-drag hint shown while the player must turn the camera; created once in StartTutorial,
    /// reactivated on later calls, hidden in FireTutorial.
    /// </summary>
    GameObject mFingerTips = null;

    public float mutiKillInterval = 7.0f;

    /// <summary>
    /// World-space offsets added to the target's position before projecting to the screen, so the
    /// arrows sit slightly left and right of the target at about head height; only their horizontal
    /// sign differs.
    /// </summary>
    private Vector3 mTargetOffsetLeft;

    private Vector3 mTargetOffsetRight;

    /// <summary>
    /// Both arrows are instantiated lazily on the first spawn and reused afterwards; they are
    /// hidden on each death and re-shown only when the top tips finish drawing their link lines.
    /// </summary>
    private GameObject mTargetArrowLeft = null;

    private GameObject mTargetArrowRight = null;

    /// <summary>
    /// The most recently spawned unit; cleared on death so Update stops repositioning the arrows
    /// until the next spawn.
    /// </summary>
    private GameObject mTargetObject = null;

    private bool firstFire = true;

    /// <summary>
    /// Counts every OnUnitDead since Start, in any phase; the free-fire phases compare it with
    /// absolute totals (2, 3, 4) rather than per-phase counts.
    /// </summary>
    private int mTargetDiedCount = 0;

    /// <summary>
    /// Accumulates seconds spent in PHASE_END; Update calls EndTutorial once it passes 1.5.
    /// </summary>
    private float mTutorialEndTime = 0.0f;

    /// <summary>
    /// Mirrors whether LockTutorialScene last locked the camera, so repeated lock or unlock
    /// requests do nothing; direct LockCamera calls elsewhere do not update it.
    /// </summary>
    private bool mCurLockScene = false;

    FTutorialCrosshairTips mCrosshairTips = null;

    /// <summary>
    /// Set only while ShowCrouchDownBtnArrow has paused the game, so OnFireEvent and
    /// HideCrouchDownBtnArrow resume only a pause this class started.
    /// </summary>
    bool mIsPauseCurrent = false;
    /// <summary>
    /// Text IDs handed to the tips, paopao and dialog widgets; each constant is used by exactly one
    /// step of the flow.
    /// </summary>
    private const int mTipsStrNewStartID = 300002;
    private const int mTipsStrStartID = 300003;
    private const int mTipsStrFireID = 300004;
    private const int mTipsStrFreeFireID = 300005;
    private const int mTipsStrFreeFire2ID = 300006;
    private const int string_show_TipsBtnDownID = 300007;
    private const int mTipsStrBeginID = 300001;
    private const int mTipsStrEndID = 300008;

    /// <summary>
    /// Seconds left before FireTutorial, derived in MOVE_CROSSHAIR from the angle to the target and
    /// counted down in CROSSHAIR_FIND.
    /// </summary>
    float mAutoMoveCameraTime = 0.0f;

    GameObject mTargetArrowPrefab = null;

    /// <summary>
    /// Guards OnSkipGunTutorial so a second click cannot enter the next level twice.
    /// </summary>
    private bool skipGunTutorialBtnClicked = false;

    /// <summary>
    /// Resets per-run state, so a reused instance starts again at zero kills, an unlocked scene
    /// flag and no pause. It then sets the player's auto-aim offsets and registers with the level
    /// for spawn and death callbacks. Anything missing here (player, level, HUD) is retried in
    /// Update.
    /// </summary>
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);
        mTargetArrowLeft = null;
        mTargetArrowRight = null;
        mTargetOffsetLeft = new Vector3(-0.2416008f, 1.57836f, 0f);
        mTargetOffsetRight = new Vector3(0.2416008f, 1.57836f, 0f);
        mTargetDiedCount = 0;
        mTutorialEndTime = 0.0f;
        mCurLockScene = false;
        mIsPauseCurrent = false;

        mPlayer = FPlayerController.Instance;
        if (mPlayer)
        {
            mPlayer.mTutorialPhase = this;
            mPlayer.AutoAimAngleOffset = 0.0f;
            mPlayer.AutoAimHeightOffset = 1.6f;
            mPlayer.enableAutoAim = true;
            // Auto-aim needs attack positions; they are gathered by tag only when the player has
            // none, so an existing list is kept.
            if (mPlayer.AIPositions.Length == 0)
            {
                mPlayer.AIPositions = GameObject.FindGameObjectsWithTag("AIAttackPosition");
            }
        }

        if (mGameLevel == null)
        {
            mGameLevel = FTaskLevel.Instance;
            if (mGameLevel)
                mGameLevel.AddEventListener(this);
        }

        if (mGameUICtrl == null && mPlayer != null && mPlayer.myHUD != null)
        {
            mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
        }

        // Only the prefab is loaded here; the arrow instances are created in OnUnitSpawn once a
        // target exists.
        mTargetArrowPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
    }

    /// <summary>
    /// Each frame first resolves missing dependencies and returns early until the HUD root, player
    /// and level all exist, so no phase code runs against null references. It then dispatches on
    /// the phase; transitions driven by events live in the callbacks instead.
    /// </summary>
    public override void Update()
    {
        base.Update();

        // When the player exists but the HUD root cannot be found yet, the whole frame is skipped.
        if (mGameUICtrl == null && mPlayer != null)
        {
            if (mPlayer.myHUD != null)
            { 
                mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
            }

            if (mGameUICtrl == null)
            {
                return;
            }
        }
        if (mPlayer == null)
        {
            mPlayer = FPlayerController.Instance;
            if (mPlayer == null)
                return;
        }
        if (mGameLevel == null)
        {
            mGameLevel = FTaskLevel.Instance;
            if (mGameLevel)
                mGameLevel.AddEventListener(this);
            else
                return;
        }

        // The first frame with dependencies runs the setup once; ReadyTutorial switches the status
        // to PROCESSING, so this branch is not taken again.
        if (mCurrentPhase == MachineGunUsagePhase.HELLO && mCurPhaseStatus == UsagePhaseStatus.IDLE)
        {
            ReadyTutorial();
            return;
        } // end if
        else if (mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
        {
            // While still in HELLO the HUD widgets are hidden again every frame, which catches any
            // widget that other code reactivates before the player answers the opening dialog.
            if (mCurrentPhase == MachineGunUsagePhase.HELLO)
            {
                // Hide top right corner UI
                if (mGameUICtrl != null)
                {
                    if (mGameUICtrl.ButtonFire)
                    {
                        mGameUICtrl.ButtonFire.gameObject.SetActive(false);
                    }
                    if (mGameUICtrl.ButtonSwitchWeapon)
                    {
                        mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
                    }
                    if (mGameUICtrl.ButtonSnipAiming)
                    {
                        mGameUICtrl.ButtonSnipAiming.gameObject.SetActive(false);
                    }

                    if (mGameUICtrl.ButtonCrouchDown)
                    {
                        mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(false);
                    }

                    if (mGameUICtrl.ButtonPrevBunker)
                    {
                        mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(false);
                    }
                    if (mGameUICtrl.ButtonNextBunker)
                    {
                        mGameUICtrl.ButtonNextBunker.gameObject.SetActive(false);
                    }
                    if (mGameUICtrl.ButtonPause)
                    {
                        mGameUICtrl.ButtonPause.gameObject.SetActive(false);
                    }

                    if (mGameUICtrl.PanelWeaponInfo)
                    {
                        mGameUICtrl.PanelWeaponInfo.SetActive(false);
                    }
                    if (mGameUICtrl.PanelPlayerInfo)
                    {
                        mGameUICtrl.PanelPlayerInfo.SetActive(false);
                    }

                    if (mGameUICtrl.TeammateMenu)
                    {
                        mGameUICtrl.TeammateMenu.gameObject.SetActive(false);
                    }

                    if (mGameUICtrl.PanelGameTime)
                    {
                        mGameUICtrl.PanelGameTime.SetActive(false);
                    }
                    if (mGameUICtrl.btnSwitchWeapon_IPad)
                    {
                        mGameUICtrl.btnSwitchWeapon_IPad.SetActive(false);
                    }
                }
                return;
            } // end if   State.HELLO
            else if (mCurrentPhase == MachineGunUsagePhase.MOVE_CROSSHAIR)
            {
                // The phase waits until the player's aim picks up a target pawn, which can only
                // happen after StartTutorial has spawned a wave.
                FPawn aimedPawn = mPlayer.targetPawn;
                if (aimedPawn)
                {
                    // Player open auto aim
                    mPlayer.enableSmoothTouch = false;
                    mPlayer.enableAutoAim = true;
                    // Auto-aim is run for indices 0 through 3 in one frame; smooth touch stays off
                    // so player input does not fight the auto turn.
                    mPlayer.AutoAim(0);
                    mPlayer.AutoAim(1);
                    mPlayer.AutoAim(2);
                    mPlayer.AutoAim(3);

                    Vector3 vCurForward = mPlayer.CameraObject.transform.forward;
                    Vector3 vAimedTarget = aimedPawn.transform.position - mPlayer.CameraObject.transform.position;

                    // The countdown is the angle divided by the rotation rate. For example, a 30
                    // degree gap with a rate of 60 gives 0.5 seconds before the fire step starts,
                    // roughly the time the camera needs to swing onto the target.
                    float angle = Vector3.Angle(vCurForward, vAimedTarget);
                    float rotateRate = mPlayer.SwitchBunkerSlideRotationRate;
                    mAutoMoveCameraTime = Mathf.Abs(angle) / rotateRate;
                    mCurrentPhase = MachineGunUsagePhase.CROSSHAIR_FIND;
                    FPlayerReportMgr.SendPlayerReport(2001);  // Report: 新手引导_机枪: 新手引导进行中_视角选中目标_成功
                }
            }
            else if (mCurrentPhase == MachineGunUsagePhase.PHASE_END)
            {
                // Wait for end time early out, so player won't rush cause instant state changed
                mTutorialEndTime += Time.deltaTime;
                if (mTutorialEndTime > 1.5f)
                {
                    EndTutorial();
                }
            } // end if   State.PHASE_END
            else if (mCurrentPhase == MachineGunUsagePhase.CROSSHAIR_FIND)
            {
                mAutoMoveCameraTime -= Time.deltaTime;
                // Compared against a small threshold rather than zero; a pawn found already
                // dead-ahead gives an angle of 0 and fires on the next frame.
                if (mAutoMoveCameraTime < 0.001f)
                {
                    FireTutorial();
                }
            }


            // Runs after the phase branch in every PROCESSING phase, so the arrows follow the
            // target while the camera or target moves.
            if (mTargetObject != null)
            {
                if (mTargetArrowLeft && mTargetArrowLeft.activeSelf)
                {
                    // The target's world point is projected with the main camera, depth is zeroed,
                    // and the result is unprojected through the NGUI camera so the arrow lands at
                    // the same screen spot in UI space.
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(mTargetObject.transform.position + mTargetOffsetLeft);
                    screenPos.z = 0.0f;
                    if (UICamera.currentCamera != null)
                    {
                        screenPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                    }
                    else if (UICamera.mainCamera != null)
                    {
                        screenPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
                    }
                    else
                    {
                        // With no UI camera the left arrow is hidden and Update returns, which
                        // also skips the right arrow for that frame.
                        mTargetArrowLeft.SetActive(false);
                        return;
                    }
                    mTargetArrowLeft.transform.position = screenPos;
                }

                if (mTargetArrowRight && mTargetArrowRight.activeSelf)
                {
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(mTargetObject.transform.position + mTargetOffsetRight);
                    screenPos.z = 0.0f;
                    if (UICamera.currentCamera != null)
                    {
                        screenPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                    }
                    else if (UICamera.mainCamera != null)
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
        } // end else if  UsagePhaseStatus.PROCESSING
    }  // end override Update

    /// <summary>
    /// Releases the UI objects this phase created before the base cleanup; the arrow prefab is only
    /// dereferenced, since it is a loaded asset and not a scene instance.
    /// </summary>
    public override void OnDestroy()
    {
        if (mTargetArrowPrefab) { mTargetArrowPrefab = null; }
        //Destroy crosshair tips
        if (mCrosshairTips)
        {
            Object.DestroyObject(mCrosshairTips);
            mCrosshairTips = null;
        }
        if (mTargetArrowLeft)
        {
            Object.DestroyObject(mTargetArrowLeft);
            mTargetArrowLeft = null;
        }
        if (mTargetArrowRight)
        {
            Object.DestroyObject(mTargetArrowRight);
            mTargetArrowRight = null;
        }
        if (mFingerTips)
        {
            Object.DestroyObject(mFingerTips);
            mFingerTips = null;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// The crouch guide event and the in-game-done event are subscribed only so OnFireEvent can
    /// lift the crouch-step pause.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GUIDE_OP_MACHINEGUN_CROUCHDOWN);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GAME_LEVEL_INGAME_DONE);

        base.AttachEvent();
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GUIDE_OP_MACHINEGUN_CROUCHDOWN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GAME_LEVEL_INGAME_DONE);

        base.DetachEvent();
    }

    /// <summary>
    /// Either event resumes the game only if this phase paused it, then clears the flag so a later
    /// HideCrouchDownBtnArrow does not resume twice from this class's view; the event is always
    /// passed to the base.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.GAME_LEVEL_INGAME_DONE:
            case FEventDefine.GUIDE_OP_MACHINEGUN_CROUCHDOWN:
                if (mIsPauseCurrent)
                { FGameRoot.ResumeGame(0); mIsPauseCurrent = false; }
                break;
        }

        return base.OnFireEvent(key, param1, param2);
    }

    /// <summary>
    /// Reacts only during GUN_FIRE: the first shot sends a one-time report, then the finger,
    /// balloon and mask that point at the fire button are removed and widget depths restored. Later
    /// shots repeat the hiding, which is harmless.
    /// </summary>
    public override void OnStartFire(FWeapon curWeapon)
    {
        if (mCurrentPhase == MachineGunUsagePhase.GUN_FIRE)
        {
            if (firstFire)
            {
                firstFire = false;
                FPlayerReportMgr.SendPlayerReport(2002);  // Report: 新手引导_机枪: 新手引导进行中_开火_成功（1/2）
            }
            if (mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }

            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.HidePaopao();
            }

            RestoreUIWidget();
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
        }
    }

    /// <summary>
    /// While the fire lesson runs, standing up re-locks the camera, and auto-aim is turned off once
    /// a target is aimed so the player keeps aiming manually.
    /// </summary>
    public override void OnStandUp()
    {
        if (mCurrentPhase == MachineGunUsagePhase.GUN_FIRE)
        {
            if (mPlayer)
            {
                mPlayer.CameraController.LockCamera(true);
            }

            FPawn aimedPawn = mPlayer.targetPawn;
            if (aimedPawn)
            {
                //player close auto aim
                mPlayer.enableAutoAim = false;
            }
        }

    }

    /// <summary>
    /// Drops the level's listeners so the old run stops receiving callbacks, points the progress
    /// record back at the tutorial level and reloads it.
    /// </summary>
    private void RestartTutorial()
    {
        if (mGameLevel)
            mGameLevel.ClearAllEventListener();

        FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
        FGlobalMiscData.ProgressInfo.CurLevelID = 1000001;

        FGlobalMiscData.Instance.EnterGameInner(true);
    }

    // Show balloon tips and gray all UI except mask
    private void ReadyTutorial()
    {
        if (mTopTips == null)
        {
            CreateTutorialTopTips();
            if (mTopTips)
            {
                mTopTips.transform.localPosition = new Vector3(0, -100, 0);
                mTopTips.gameObject.SetActive(false);
            }
        }

        if (mMaskPanel == null)
        {
            // The mask and dialog are parented under the HUD root; Update guarantees mGameUICtrl
            // is set before this runs.
            CreateMaskPanel(mGameUICtrl.gameObject);
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(mGameUICtrl.gameObject, true);
            if (mAssisterDialog)
            {
                mAssisterDialog.CloseDialog();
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

        mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
        // push event
        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);

        if (mGameUICtrl != null)
        {
            if (mGameUICtrl.ButtonFire)
            {
                mGameUICtrl.ButtonFire.gameObject.SetActive(false);
            }
            if (mGameUICtrl.ButtonSwitchWeapon)
            {
                mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
            }
            if (mGameUICtrl.ButtonSnipAiming)
            {
                mGameUICtrl.ButtonSnipAiming.gameObject.SetActive(false);
            }

            if (mGameUICtrl.ButtonCrouchDown)
            {
                mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(false);
            }

            if (mGameUICtrl.ButtonPrevBunker)
            {
                mGameUICtrl.ButtonPrevBunker.gameObject.SetActive(false);
            }
            if (mGameUICtrl.ButtonNextBunker)
            {
                mGameUICtrl.ButtonNextBunker.gameObject.SetActive(false);
            }
            if (mGameUICtrl.ButtonPause)
            {
                mGameUICtrl.ButtonPause.gameObject.SetActive(false);
            }

            if (mGameUICtrl.PanelWeaponInfo)
            {
                mGameUICtrl.PanelWeaponInfo.SetActive(false);
            }
            if (mGameUICtrl.PanelPlayerInfo)
            {
                mGameUICtrl.PanelPlayerInfo.SetActive(false);
            }

            if (mGameUICtrl.TeammateMenu)
            {
                mGameUICtrl.TeammateMenu.gameObject.SetActive(false);
            }

            if (mGameUICtrl.PanelGameTime)
            {
                mGameUICtrl.PanelGameTime.SetActive(false);
            }
            if (mGameUICtrl.btnSwitchWeapon_IPad)
            {
                mGameUICtrl.btnSwitchWeapon_IPad.SetActive(false);
            }
        }

        LockTutorialScene(true);
        TimeOutFunction(0.6f, ShowAssistantTips, true);
    }

    // Show balloon tips and hollow out crosshair
    private void NewStartTutorial()
    {
        // Generate a crosshair tips
        if (mCrosshairTips == null)
        {
            GameObject crosshairTipsPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialCrosshairTips"));
            GameObject go = NGUITools.AddChild(mGameUICtrl.gameObject, crosshairTipsPrefab);

            if (go != null)
            {
                mCrosshairTips = go.GetComponent<FTutorialCrosshairTips>();
                mCrosshairTips.onContinue = OnNewTutorialClickContinue;
            }
        }

        if (mCrosshairTips)
        {
            mCrosshairTips.gameObject.SetActive(true);
        }

        if (mTopTips)
        {
            // "新手训练_准星提示"
            mTopTips.ShowTips(mTipsStrNewStartID);
            // The top tips draw a line from their right side to the crosshair tip's anchor; when
            // the line finishes, OnCrosshairLineFinshed plays the crosshair animation.
            mTopTips.mLinePointBegin = FUITutorialTopTips.LineBeginPoint.TIPS_BP_RIGHT;
            mTopTips.AttachTargetLine(mCrosshairTips.AttackLinePoint.gameObject, null);
            mTopTips.onLinkAttackFinished = OnCrosshairLineFinshed;
        }

        mCurrentPhase = MachineGunUsagePhase.CROSSHAIR_TIPS;
    }

    // Show assistant finger and show balloon message
    private void StartTutorial()
    {
        // push event
        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);

        LockTutorialScene(false);

        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrStartID);
        }

        if (mFingerTips == null)
        {
            GameObject fingerPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialFingerMove"));
            if (fingerPrefab)
            {
                mFingerTips = NGUITools.AddChild(mGameUICtrl.gameObject, fingerPrefab);
            }
        }
        else
        {
            mFingerTips.gameObject.SetActive(true);
        }

        // The spawned unit arrives through OnUnitSpawn, where MOVE_CROSSHAIR makes it the arrow
        // target.
        GenerateTargetPawn();

        mCurrentPhase = MachineGunUsagePhase.MOVE_CROSSHAIR;
    }

    // Show hollow out button arrow
    private void FireTutorial()
    {
        if (mFingerTips)
        {
            mFingerTips.gameObject.SetActive(false);
        }

        if (mGameUICtrl != null)
        {
            mGameUICtrl.ButtonFire.gameObject.SetActive(true);

            CreateUIFingerClick(mGameUICtrl.ButtonFire.gameObject);
            if (mUIFingerClick)
            {
                mUIFingerClick.Show();
            }
        }

        if (mPlayer)
        {
            mPlayer.CameraController.LockCamera(true);
        }

        if (mTopTips)
        {
            mTopTips.CloseTips();
        }

        if (mMaskPanel)
        {
            HighlightUIWidget(mGameUICtrl.ButtonFire.transform);
            UIWidget widget = mGameUICtrl.ButtonFire.GetComponent<UIWidget>();
            Vector3[] corners = widget.GetSides(mMaskPanel.transform);
            // The mask hole is the button's side points padded by 30 UI units. For example, a left
            // side at x 100 and a top side at y 200 give a left edge of 70 and a top edge of 230.
            int left = Mathf.RoundToInt(corners[0].x - 30.0f);
            int up = Mathf.RoundToInt(corners[1].y + 30.0f);
            int right = Mathf.RoundToInt(corners[2].x + 30.0f);
            int down = Mathf.RoundToInt(corners[3].y - 30.0f);
            mMaskPanel.SetMaskCircular(left, up, right, down);
        }

        // Show balloon tips
        if (mUIPaopaoTips)
        {
            Vector3 buttonTrans = mGameUICtrl.ButtonFire.transform.localPosition;
            // The balloon is anchored at its bottom right just left of and above the button: a
            // button at (500, -300) places it at (420, -280).
            mUIPaopaoTips.ShowPaopao(mTipsStrFireID, FUITutorialPaopao.Pivot.RightBottom,
                new Vector3(buttonTrans.x - 80.0f, buttonTrans.y + 20.0f, 0.0f));
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mGameUICtrl.ButtonFire.gameObject);
        }

        mCurrentPhase = MachineGunUsagePhase.GUN_FIRE;
    }

    // Show free fire balance tips
    private void FreeFireTutorial()
    {
        // Entered from OnCrouchDown. It removes the finger, turns smooth touch back on, shows the
        // free-fire tip and spawns the next target; the kill count is 1 here, so the next death
        // makes it 2 and advances.
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mPlayer)
        {
            mPlayer.enableSmoothTouch = true;
        }

        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFreeFireID);
        }

        GenerateTargetPawn();

        mCurrentPhase = MachineGunUsagePhase.FREE_FIRESTEP;
    }

    private void StepCrouchDownTutorial()
    {
        // OnUnitDead schedules this 1 second after the first kill; it pauses the game and waits
        // for OnCrouchDown while in CROUCHDOWN_TIPS.
        ShowCrouchDownBtnArrow();

        mCurrentPhase = MachineGunUsagePhase.CROUCHDOWN_TIPS;
    }

    // Show free fire balance tips when player remain 2 pawn left
    private void FreeFireTutorial2()
    {
        // Runs when the count reaches 2. The next kill makes it 3 and spawns one more target, and
        // the kill after that, at 4, ends the exercise.
        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFreeFire2ID);
        }

        GenerateTargetPawn();

        mCurrentPhase = MachineGunUsagePhase.FREE_FIRESTEP2;
    }

    /// <summary>
    /// Called from Update after the 1.5 second PHASE_END delay. It locks the camera, hides the
    /// remaining combat buttons and opens the end dialog through ShowAssistantTips; status DONE
    /// then halts Update's phase logic.
    /// </summary>
    private void EndTutorial()
    {
        LockTutorialScene(true);

        if (mGameUICtrl != null)
        {
            mGameUICtrl.ButtonFire.gameObject.SetActive(false);
            mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(false);
            mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
        }

        if (mTopTips)
        {
            mTopTips.CloseTips();
        }

        ShowAssistantTips();
        mCurPhaseStatus = UsagePhaseStatus.DONE;
    }

    /// <summary>
    /// Spawning is delegated to the level; this phase only learns of the unit through OnUnitSpawn.
    /// </summary>
    private void GenerateTargetPawn()
    {
        if (mGameLevel)
            mGameLevel.NotifySpawnNextTutorialWave();
    }

    /// <summary>
    /// Reached by declining the greeting dialog; it restores the player's selected chapter and map
    /// as progress, marks the tutorial finished and disabled, and leaves the level.
    /// </summary>
    private void OnEndTutorial()
    {
        FGlobalMiscData.ProgressInfo.CurChapterID = FGlobalMiscData.CurChapterID;
        FGlobalMiscData.ProgressInfo.CurLevelID = FGlobalMiscData.CurSelectedMapID;

        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.None);
    }

    private void OnSkipGunTutorial()
    {
        if (skipGunTutorialBtnClicked)
            return;

        if (mGameLevel)
            mGameLevel.ClearAllEventListener();

        FGlobalMiscData.TutorialPhase = TutorialPhase.GUNCOMBAT_USAGE;
        skipGunTutorialBtnClicked = true;

        // Progress is pointed at the next tutorial level before re-entering, paired with
        // TutorialPhase GUNCOMBAT_USAGE.
        FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
        FGlobalMiscData.ProgressInfo.CurLevelID = 1000002;

        FGlobalMiscData.Instance.EnterGameInner(true);
    }

    /// <summary>
    /// Used as delegate
    /// </summary>
    public void OnDialogClickContinue()
    {
        if (mCurrentPhase == MachineGunUsagePhase.HELLO)
        {
            NewStartTutorial();
        }
        else if (mCurrentPhase == MachineGunUsagePhase.PHASE_END)
        {
            FPlayerReportMgr.SendPlayerReport(2008);  // Report: 新手引导_机枪: 成功任务_点击继续
            OnSkipGunTutorial();
        }

        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }

    /// <summary>
    /// Used as delegate
    /// </summary>
    public void OnDialogClickRetry()
    {
        if (mCurrentPhase == MachineGunUsagePhase.HELLO)
        {
            OnEndTutorial();
        }
        else if (mCurrentPhase == MachineGunUsagePhase.PHASE_END)
        {
            RestartTutorial();
        }

        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }

    /// <summary>
    /// Mirrors the dialog callbacks for button events: the left button takes the retry path and the
    /// right button the continue path, but without the report or closing the dialog.
    /// </summary>
    public void HandleEvent(GuidTipListenerType type)
    {
        if (type == GuidTipListenerType.LEFT_BUTTON_CLICKED)
        {
            if (mCurrentPhase == MachineGunUsagePhase.HELLO)
            {
                OnEndTutorial();
            }
            else if (mCurrentPhase == MachineGunUsagePhase.PHASE_END)
            {
                RestartTutorial();
            }
        }
        else if (type == GuidTipListenerType.RIGHT_BUTTON_CLICKED)
        {
            if (mCurrentPhase == MachineGunUsagePhase.HELLO)
            {
                NewStartTutorial();
            }
            else if (mCurrentPhase == MachineGunUsagePhase.PHASE_END)
            {
                OnSkipGunTutorial();
            }
        }
    }

    /// <summary>
    /// Every spawn becomes the arrow target. Both branches then bind the unit's controller to the
    /// first attack position of its spawn point's first set and occupy it with the pawn found in
    /// the unit's children; a missing controller logs and returns before any arrows or tips are set
    /// up. Finally the arrows are created if needed and the top tips link lines to them.
    /// </summary>
    public override void OnUnitSpawn(GameObject sender, EventArgs e)
    {
        UnitSpawnEventArgs eventargs = e as UnitSpawnEventArgs;
        mTargetObject = eventargs.spawnUnit;

        if (mCurrentPhase == MachineGunUsagePhase.MOVE_CROSSHAIR)
        {
            mTargetObject = eventargs.spawnUnit;
            if (mTargetObject)
            {
                FTargetController tc = mTargetObject.GetComponent<FTargetController>();
                if (tc == null)
                {
                    FDebug.LogError("[TutorialMachineGun]:OnUnitSpawn TargetObject FTargetController is null.");
                    return;
                }

                FAIAttackPosition attackPosition = null;
                if (tc.spawnPos)
                {
                    FSpawnPoint spawnPoint = tc.spawnPos.GetComponent<FSpawnPoint>();
                    // Both arrays must be non-empty before index 0 is read, otherwise the unit
                    // gets no attack position and only an error is logged.
                    if (spawnPoint && spawnPoint.attackPosSets.Length > 0
                        && spawnPoint.attackPosSets[0].attackPositions.Length > 0)
                    {
                        GameObject attackPosGO = spawnPoint.attackPosSets[0].attackPositions[0];
                        if (attackPosGO)
                        {
                            attackPosition = attackPosGO.GetComponent<FAIAttackPosition>();
                        }
                    }
                }

                if (attackPosition != null)
                {
                    tc.currentAttackPosition = attackPosition;
                    tc.currentAttackPosition.Occupy(mTargetObject.GetComponentInChildren<FPawn>());
                }
                else
                {
                    FDebug.LogError("[TutorialMachineGun]:OnUnitSpawn TargetObject'FAIAttackPosition is null.");
                }
            }
        } // end if
        else
        {
            GameObject targetObject = eventargs.spawnUnit;
            if (targetObject)
            {
                FTargetController tc = targetObject.GetComponent<FTargetController>();
                if (tc == null)
                {
                    FDebug.LogError("[TutorialMachineGun]:OnUnitSpawn TargetObject FTargetController is null.");
                    return;
                }

                FAIAttackPosition attackPosition = null;
                if (tc.spawnPos)
                {
                    FSpawnPoint spawnPoint = tc.spawnPos.GetComponent<FSpawnPoint>();
                    if (spawnPoint && spawnPoint.attackPosSets.Length > 0
                        && spawnPoint.attackPosSets[0].attackPositions.Length > 0)
                    {
                        GameObject attackPosGO = spawnPoint.attackPosSets[0].attackPositions[0];
                        if (attackPosGO)
                        {
                            attackPosition = attackPosGO.GetComponent<FAIAttackPosition>();
                        }
                    }
                }

                if (attackPosition != null)
                {
                    tc.currentAttackPosition = attackPosition;
                    tc.currentAttackPosition.Occupy(targetObject.GetComponentInChildren<FPawn>());
                }
                else
                {
                    FDebug.LogError("[TutorialMachineGun]:OnUnitSpawn TargetObject'FAIAttackPosition is null.");
                }
            }
        } // end else

        if (mTargetArrowLeft == null)
        {
            if (mGameUICtrl.GameMainPanel != null)
            {
                // Arrows go under the main game panel when present so they render with the HUD,
                // otherwise under the HUD root.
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
            // The right arrow is the same prefab turned 180 degrees about the vertical axis so it
            // mirrors the left one.
            mTargetArrowRight.transform.Rotate(Vector3.up, 180.0f);
        }

        if (mTopTips)
        {
            mTopTips.ShowTips(mTipsStrFreeFireID);
            // Each arrow prefab must contain a child named AttackLinePoint; the top tips draw
            // lines to both, and OnPawnLineFinshed shows the arrows when drawing ends.
            Transform leftArrowLine = mTargetArrowLeft.transform.FindChild("AttackLinePoint");
            Transform rightArrowLine = mTargetArrowRight.transform.FindChild("AttackLinePoint");
            mTopTips.AttachTargetLine(leftArrowLine.gameObject, rightArrowLine.gameObject);
            mTopTips.onLinkAttackFinished = OnPawnLineFinshed;
        }
    }

    /// <summary>
    /// Every death counts and clears the arrow target. What follows depends on the phase: the first
    /// kill in GUN_FIRE schedules the crouch step after 1 second, and the free-fire phases compare
    /// the running total with 2, 3 and 4. Deaths in other phases only increment the count.
    /// </summary>
    public override void OnUnitDead(GameObject sender, EventArgs e)
    {
        ++mTargetDiedCount;
        mTargetObject = null;

        if (mTargetArrowLeft)
        {
            mTargetArrowLeft.SetActive(false);
        }
        if (mTargetArrowRight)
        {
            mTargetArrowRight.SetActive(false);
        }
        if (mTopTips)
        {
            mTopTips.CloseTips();
        }

        if (mCurrentPhase == MachineGunUsagePhase.GUN_FIRE)
        {
            FPlayerReportMgr.SendPlayerReport(2003);  // Report: 新手引导_机枪: 新手引导进行中_击杀一人_成功
            TimeOutFunction(1.0f, StepCrouchDownTutorial, true);
        }
        else if (mCurrentPhase == MachineGunUsagePhase.FREE_FIRESTEP)
        {
            if (mTargetDiedCount >= 2)
            {
                FPlayerReportMgr.SendPlayerReport(2005);  // Report: 新手引导_机枪: 新手引导进行中_连续击杀2人_成功
                FreeFireTutorial2();
            }
        }
        else if (mCurrentPhase == MachineGunUsagePhase.FREE_FIRESTEP2)
        {
            // At exactly 3 one more target is spawned; at 4 or more PHASE_END starts, and Update
            // ends the tutorial after its delay.
            if (mTargetDiedCount == 3)
            {
                FPlayerReportMgr.SendPlayerReport(2006);  // Report: 新手引导_机枪: 新手引导进行中_连续击杀3人_成功
                GenerateTargetPawn();
            }
            else if (mTargetDiedCount >= 4)
            {
                FPlayerReportMgr.SendPlayerReport(2007);  // Report: 新手引导_机枪: 新手引导进行中_连续击杀4人_成功
                mCurrentPhase = MachineGunUsagePhase.PHASE_END;
            }
        }
    }

    /// <summary>
    /// Only the crouch step reacts. The camera is unlocked when the controller reports it locked,
    /// the next free-fire step starts, and the crouch hints, pause and disabled buttons are undone.
    /// </summary>
    public override void OnCrouchDown()
    {
        if (mCurrentPhase == MachineGunUsagePhase.CROUCHDOWN_TIPS)
        {
            //恢复锁定镜头
            if (mPlayer && mPlayer.CameraController.IsLockCamera())
            {
                mPlayer.CameraController.UnlockCamera();
            }
            FPlayerReportMgr.SendPlayerReport(2004);  // Report: 新手引导_机枪: 新手引导进行中_下蹲_成功
            FreeFireTutorial();
            HideCrouchDownBtnArrow();
        }

    }

    /// <summary>
    /// Crosshair tips continue button callback: hides the tips and starts the camera-turning step.
    /// </summary>
    public void OnNewTutorialClickContinue()
    {
        if (mCrosshairTips)
        {
            mCrosshairTips.gameObject.SetActive(false);
        }

        StartTutorial();
    }

    /// <summary>
    /// Used both for the greeting (after ReadyTutorial's delay) and at the end. It creates any
    /// missing widgets, then in HELLO shows the begin dialog with only a continue action; in any
    /// other phase it stops firing, hides the player HUD and shows the end dialog with continue and
    /// retry.
    /// </summary>
    private void ShowAssistantTips()
    {
        if (mTopTips == null)
        {
            CreateTutorialTopTips();
            if (mTopTips)
            {
                mTopTips.transform.localPosition = new Vector3(0, -100, 0);
                mTopTips.gameObject.SetActive(false);
            }
        }

        if (mMaskPanel == null)
        {
            CreateMaskPanel(mGameUICtrl.gameObject);
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(mGameUICtrl.gameObject, true);
        }

        if (mCurrentPhase == MachineGunUsagePhase.HELLO)
        {
            if (mAssisterDialog)
            {
                mAssisterDialog.ShowDialog(mTipsStrBeginID, OnDialogClickContinue, null);
            }
        }
        else
        {
            if (mPlayer)
            {
                mPlayer.StopFire();
            }

            // push event
            FGameRoot.rootEventDispatcher.FireSynchorEvent(
                GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);

            if (mAssisterDialog)
            {
                mAssisterDialog.ShowDialog(mTipsStrEndID, OnDialogClickContinue, OnDialogClickRetry);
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
    }

    /// <summary>
    /// Changes the camera lock only when the requested state differs from mCurLockScene, so
    /// repeated calls in either direction are no-ops.
    /// </summary>
    private void LockTutorialScene(bool isLock)
    {
        if (isLock == true)
        {
            if (mCurLockScene)
                return;

            mCurLockScene = isLock;

            if (mPlayer)
            {
                mPlayer.CameraController.LockCamera(true);
            }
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
        }
    }

    /// <summary>
    /// Runs after the first kill. It shows the crouch button, locks the camera, stops firing,
    /// disables the colliders of the fire and weapon-switch buttons so taps do nothing, pauses the
    /// game and highlights the crouch button with the same 30-unit mask padding as the fire step.
    /// </summary>
    private void ShowCrouchDownBtnArrow()
    {
        mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(true);

        //禁止镜头移动
        LockTutorialScene(true);

        //禁止开火
        if (mPlayer)
        {
            mPlayer.StopFire();
        }

        //禁止切换武器
        if (mGameUICtrl.ButtonFire)
        {
            BoxCollider buttoncollider = mGameUICtrl.ButtonFire.GetComponent<BoxCollider>();
            if (buttoncollider)
            {
                buttoncollider.enabled = false;
            }
        }
        if (mGameUICtrl.ButtonSwitchWeapon)
        {
            BoxCollider buttoncollider = mGameUICtrl.ButtonSwitchWeapon.GetComponent<BoxCollider>();
            if (buttoncollider)
            {
                buttoncollider.enabled = false;
            }
        }

        //暂停游戏
        FGameRoot.PauseGame(0);
        mIsPauseCurrent = true;

        if (mMaskPanel)
        {
            //显示Mask
            HighlightUIWidget(mGameUICtrl.ButtonCrouchDown.transform);

            UIWidget widget = mGameUICtrl.ButtonCrouchDown.GetComponent<UIWidget>();
            Vector3[] corners = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corners[0].x - 30.0f);
            int up = Mathf.RoundToInt(corners[1].y + 30.0f);
            int right = Mathf.RoundToInt(corners[2].x + 30.0f);
            int down = Mathf.RoundToInt(corners[3].y - 30.0f);
            mMaskPanel.SetMaskCircular(left, up, right, down);
        }

        if (mUIPaopaoTips)
        {
            //显示气泡
            Vector3 buttonTrans = mGameUICtrl.ButtonCrouchDown.transform.localPosition;
            // The balloon is anchored at its bottom right just right of and above the button: a
            // button at (500, -300) places it at (540, -240).
            mUIPaopaoTips.ShowPaopao(string_show_TipsBtnDownID,
                FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(buttonTrans.x + 40.0f, buttonTrans.y + 60.0f, 0.0f));
        }

        if (mUIFingerClick)
        {
            //显示手动画
            mUIFingerClick.Show(mGameUICtrl.ButtonCrouchDown.gameObject);
        }
    }

    /// <summary>
    /// Undoes every step of ShowCrouchDownBtnArrow: unlocks the camera, re-enables both button
    /// colliders, resumes the game, clears the pause flag, hides the hints and mask, and restores
    /// widget depths.
    /// </summary>
    private void HideCrouchDownBtnArrow()
    {
        //恢复镜头移动
        LockTutorialScene(false);

        if (mGameUICtrl.ButtonFire)
        {
            BoxCollider buttoncollider = mGameUICtrl.ButtonFire.GetComponent<BoxCollider>();
            if (buttoncollider)
            {
                buttoncollider.enabled = true;
            }
        }
        if (mGameUICtrl.ButtonSwitchWeapon)
        {
            BoxCollider buttoncollider = mGameUICtrl.ButtonSwitchWeapon.GetComponent<BoxCollider>();
            if (buttoncollider)
            {
                buttoncollider.enabled = true;
            }
        }

        //恢复游戏
        FGameRoot.ResumeGame(0);
        mIsPauseCurrent = false;

        //隐藏手指
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }

        //隐藏气泡提示
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }

        //恢复UIwidget的depth
        RestoreUIWidget();

        //隐藏Mask
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
    }

    /// <summary>
    /// Callback from the top tips once their line reaches the crosshair tip; starts the crosshair
    /// animation if that widget still exists.
    /// </summary>
    public void OnCrosshairLineFinshed(GameObject go)
    {
        if (mCrosshairTips != null)
        {
            mCrosshairTips.PlayAnimation();
        }
    }

    /// <summary>
    /// Callback from the top tips after their lines reach the arrow anchors; it reactivates both
    /// arrows, which OnUnitDead hid, and Update then resumes moving them.
    /// </summary>
    public void OnPawnLineFinshed(GameObject go)
    {
        if (mTargetArrowLeft != null)
        {
            mTargetArrowLeft.gameObject.SetActive(true);
        }
        if (mTargetArrowRight != null)
        {
            mTargetArrowRight.gameObject.SetActive(true);
        }
    }
}
