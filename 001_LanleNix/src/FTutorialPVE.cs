/*
 * Drives the PVE tutorial as a phase machine that is driven by events and timers, guiding the
 * player from the lobby to a first PVE match. Start picks one of two entry points from the global
 * tutorial phase. Each step ends by setting mCurrentPhase and scheduling the next step through
 * TimeOutFunction. OnFireEvent advances a step only when an event arrives while its expected phase
 * is current. Every step first clears the mask, bubble, finger and highlight through
 * ResetUIPanelWidget. Any missing or inactive UI target ends the tutorial through
 * Tutorial_ErrorClose, which marks it finished and unlocked.
 */
using UnityEngine;

public class FTutorialPVE : FTutorialPhase
{
    /// <summary>
    /// Text IDs cast to int and passed to the assistant dialog or the bubble tips; each step uses
    /// one of them.
    /// </summary>
    private enum TutorialTipsID
    {
        ID_TipsStart        = 401001,
        ID_TipsInnerStart   = 401002,
        ID_TipsEnterPVE     = 401004,
        ID_TipsMAP          = 401005,
        ID_TipsChooseLv     = 401006,
        ID_TipsChooseMatch  = 401007,
        ID_TipsChooseNum    = 401008,
        ID_TipsBuyReLive    = 401009,
        ID_TipsBeginMatch   = 401010,
    }
    
    /// <summary>
    /// Local progress of this phase object, separate from FGlobalMiscData.TutorialPhase.
    /// OnFireEvent compares against these values to decide whether an incoming event belongs to the
    /// current step.
    /// </summary>
    private enum PVEUsagePhase
    {
        PHASE_START,
        PHASE_STARTWAIT,
        PHASE_TipsStart,
        PHASE_InnerTipsStart,
        PHASE_WaitUIAction,
        PHASE_EnterPVE,
        PHASE_MAP,
        PHASE_LevelMap,
        PHASE_ChooseMatch,
        PHASE_ChooseNum,
        PHASE_BuyReLive,
        PHASE_BeginMatch,
        PHASE_END,
    };
    
    
    /// <summary>
    /// Once PHASE_END is set, OnFireEvent forwards every event to the base class and skips all of
    /// its own handling.
    /// </summary>
    private PVEUsagePhase mCurrentPhase;
    
    /// <summary>
    /// Cached from FFrontEndHUD.Instance in Tutoriral_Ready. Later steps read its panels without a
    /// null check, so they depend on Ready having succeeded first.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD;

    /// <summary>
    /// The scroll view disabled while the first level icon is highlighted. It is kept so
    /// RestoreLockedScrollView can re-enable it on reset or destroy.
    /// </summary>
    private UIScrollView mLockedScrollView;
    
    public FTutorialPVE() : base()
    {
    }
    
    /// <summary>
    /// The outer branch starts the tutorial from the lobby. The PVEINNERWAIT branch only waits in
    /// PHASE_STARTWAIT until a lobby click event arrives, and it defers the UI setup in
    /// Tutoriral_Ready until then.
    /// </summary>
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);

        //判断进度点 是起点开始 还是关内开始
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVE)
        {
            // Ready may already have called Tutorial_ErrorClose when no HUD exists. The following
            // return then keeps the phase at PHASE_END instead of restarting it.
            Tutoriral_Ready();
            if (mFrontEndHUD == null)
            {
                return;
            }
            mCurrentPhase = PVEUsagePhase.PHASE_START;
            // The one-second delay before the first dialog appears.
            TimeOutFunction(1f, Tutorial_TipsStart, true);
        }
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVEINNERWAIT)
        {
            //点击进度到pve关卡里面点击选择关卡时候开始

            //以防万一:如果还未通过 暂时处理手段：清除当前进度到等待 让玩家自己做
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < 4001001)
            {
                // Moving the global phase to HARDWAIT while this object still waits in STARTWAIT
                // lets the player carry on without the guided steps.
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
            }
            mCurrentPhase = PVEUsagePhase.PHASE_STARTWAIT;
        }
    }
    
    /// <summary>
    /// Lazily creates the base class's bubble, mask, finger and assistant dialog, then puts each
    /// into its hidden or empty state. It can safely run again, as it does from OnFireEvent. The
    /// finger is parented to the mask panel, so the mask must exist first.
    /// </summary>
    private void Tutoriral_Ready()
    {
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }
        if (mFrontEndHUD == null)
        {
            // Without a HUD no step can find its targets, so the tutorial ends at once.
            Tutorial_ErrorClose();
            return;
        }
        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }
        if (mUIFingerClick == null)
        {
            CreateUIFingerClick(mMaskPanel.gameObject);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        //助手
        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }
    /// <summary>
    /// Shows the opening dialog and forces the team-challenge button into its locked look.
    /// Tutorial_PlayUnLockAction can then visibly unlock it after the player presses continue.
    /// </summary>
    private void Tutorial_TipsStart()
    {
        //生成助手
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_TipsStart, OnDialogClickContinue, null);
        }

        //被锁定
        if ((mFrontEndHUD.mainPagePanel != null) && (mFrontEndHUD.mainPagePanel.ButtonTeamChlg != null))
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockTeamChlg)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockTeamChlg.gameObject.SetActive(true);
            }
            if (mFrontEndHUD.mainPagePanel.EffectTeamChlg)
            {
                mFrontEndHUD.mainPagePanel.EffectTeamChlg.SetActive(false);
            }
            // Both null checks in the condition guard this call. The lock sprite and effect are
            // each optional and toggled only when present.
            mFrontEndHUD.mainPagePanel.LockMainButton(mFrontEndHUD.mainPagePanel.ButtonTeamChlg);
        }

        mCurrentPhase = PVEUsagePhase.PHASE_TipsStart;
    }

    /// <summary>
    /// This is the inner entry reached from the lobby click in PHASE_STARTWAIT. Its continue
    /// handler moves on to the level map instead of the main page.
    /// </summary>
    private void Tutorial_InnerTipsStart()
    {
        //生成助手
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_TipsInnerStart, OnInnerDialogClickContinue, null);
        }        
        
        mCurrentPhase = PVEUsagePhase.PHASE_InnerTipsStart;
    }

    /// <summary>
    /// Pressing continue on the opening dialog lands here. It makes sure the main page is showing,
    /// plays the unlock animation and, 1.7 seconds later, which matches the explosion's lifetime,
    /// runs Tutorial_EnterPVE.
    /// </summary>
    public void OnDialogClickContinue()
    {
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }

        //跳转到主场景
        FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
        // ReplaceState runs only when a current state exists and it is not the main page. Both
        // branches then schedule the same unlock and the same delayed step.
        if (curState != null && (curState is FFEMainPageState) == false)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu);
            Tutorial_PlayUnLockAction();
            TimeOutFunction(1.7f, Tutorial_EnterPVE, true);
        }
        else
        {
            Tutorial_PlayUnLockAction();
            TimeOutFunction(1.7f, Tutorial_EnterPVE, true);
        }

        // Set right away rather than after the delayed step, so the global progress has already
        // left TUTORIAL_PVE while the animation plays.
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
    }

    /// <summary>
    /// Moves to the PVE team entrance panel if needed, then highlights its first level. The wait is
    /// longer, 1.7 seconds against 0.4, when a state switch must finish building the panel first.
    /// </summary>
    public void OnInnerDialogClickContinue()
    {
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        ResetUIPanelWidget();

        //跳转到关内
        FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
        if (curState != null && (curState is FPVETeamEntrancePanelState) == false)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FPVETeamEntrancePanelState));
            TimeOutFunction(1.7f, Tutorial_LevelToPrefight, true);
        }
        else
        {
            TimeOutFunction(0.4f, Tutorial_LevelToPrefight, true);
        }
    }

    /// <summary>
    /// Cuts a mask hole around the team-challenge button, unlocks the button and attaches a
    /// short-lived explosion effect to it. It returns silently when the panel is missing or hidden.
    /// </summary>
    private void Tutorial_PlayUnLockAction()
    {
        if (mFrontEndHUD._mainPagePanel == null || mFrontEndHUD._mainPagePanel.ButtonTeamChlg == null)
        {
            return;
        }
        if (mFrontEndHUD.mainPagePanel.gameObject.activeSelf == false)
        {
            return;
        }        
        UIWidget pWidget = mFrontEndHUD.mainPagePanel.ButtonTeamChlg.GetComponent<UIWidget>();
        if (mMaskPanel && pWidget != null)
        {
            // For NGUI widgets, GetSides gives the midpoints of the left, top, right and bottom
            // edges in the mask's space. Only index 0's x, index 1's y, index 2's x and index 3's
            // y are used.
            Vector3[] worldCorners = pWidget.GetSides(mMaskPanel.transform);
            // Every side is pushed out by 125 units. For example, sides at x -100/100 and y 50/-50
            // give the mask rect (-225, 175) to (225, -175).
            int ulX = Mathf.RoundToInt(worldCorners[0].x - 125);
            int ulY = Mathf.RoundToInt(worldCorners[1].y + 125);
            int brX = Mathf.RoundToInt(worldCorners[2].x + 125);
            int brY = Mathf.RoundToInt(worldCorners[3].y - 125);
            mMaskPanel.SetMaskRect(ulX, ulY, brX, brY);
        }
        if ((mFrontEndHUD.mainPagePanel != null) && (mFrontEndHUD.mainPagePanel.ButtonTeamChlg != null))
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockTeamChlg)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockTeamChlg.gameObject.SetActive(false);
            }
        }
        // Shows the effect and calls UnLockMainButton, the reverse of the locking done in
        // Tutorial_TipsStart.
        Tutorial_ResetMainPageButton();

        GameObject lockExplosionPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPVEUnlock"));
        if (lockExplosionPrefab == null)
        {
            return;
        }
        // The effect is parented under the button with a local transform reset. Object.Destroy
        // with a delay removes it after 1.7 seconds, matching the delay before Tutorial_EnterPVE.
        GameObject go = Object.Instantiate(lockExplosionPrefab);
        if (go != null)
        {
            go.transform.parent = mFrontEndHUD.mainPagePanel.ButtonTeamChlg.transform;
            go.transform.localPosition = new Vector3(21, 1, 0);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            Object.Destroy(go, 1.7f);
        }
    }
    /// <summary>
    /// Undoes the lock look: it hides the lock sprite, shows the effect and unlocks the button.
    /// </summary>
    private void Tutorial_ResetMainPageButton()
    {
        if ((mFrontEndHUD.mainPagePanel != null) && (mFrontEndHUD.mainPagePanel.ButtonTeamChlg != null))
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockTeamChlg)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockTeamChlg.gameObject.SetActive(false);
            }
            if (mFrontEndHUD.mainPagePanel.EffectTeamChlg)
            {
                mFrontEndHUD.mainPagePanel.EffectTeamChlg.SetActive(true);
            }
            mFrontEndHUD.mainPagePanel.UnLockMainButton(mFrontEndHUD.mainPagePanel.ButtonTeamChlg);
        }
    }
    /// <summary>
    /// All paths end in Tutorial_ToInnerClose. This step either shows the main page's own finger
    /// tip or skips it, and then hands control back to the player instead of ending the tutorial.
    /// </summary>
    private void Tutorial_EnterPVE()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.mainPagePanel == null || mFrontEndHUD.mainPagePanel.ButtonTeamChlg == null)
        {
            Tutorial_ToInnerClose();
            return;
        }
        if (mFrontEndHUD.mainPagePanel.gameObject.activeSelf == false)
        {
            Tutorial_ToInnerClose();
            return;
        }
        if (mFrontEndHUD.mainPagePanel.ButtonTeamChlg.transform == null)
        {
            Tutorial_ToInnerClose();
            return;
        }
        // The pointer here comes from the main page panel itself rather than this class's finger
        // and mask.
        mFrontEndHUD.mainPagePanel.ShowPVETutorialFingerTips();
        Tutorial_ToInnerClose();
    }

    /// <summary>
    /// Highlights the first level icon on the entrance panel, locks scrolling so the icon cannot
    /// move away, and waits in PHASE_MAP for a level-change event. Each missing, locked or
    /// unhighlightable target ends the tutorial.
    /// </summary>
    private void Tutorial_LevelToPrefight()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.PVETeamEntrancePanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.PVETeamEntrancePanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.PVETeamEntrancePanel.scrollView == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        //第一个关卡icon 理论上来讲 是不会被锁的
        Transform firstTrans = mFrontEndHUD.PVETeamEntrancePanel.scrollView.GetItemByItemIndex(0);
        if (firstTrans == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        FPVETeamEntrancePanelItem firstItem = firstTrans.GetComponent<FPVETeamEntrancePanelItem>();
        // A locked first item cannot be clicked, so guiding to it would stall the tutorial.
        if (firstItem == null || firstItem.IsLock)
        {
            Tutorial_ErrorClose();
            return;
        }
        // HighlightUIWidget belongs to the base class. Its undo, RestoreUIWidget, runs in
        // ResetUIPanelWidget.
        if (HighlightUIWidget(firstTrans) == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        
                // Close drag restriction.
                UIDragScrollView ds = firstTrans.GetComponent<UIDragScrollView>();
                if (ds != null && ds.scrollView != null)
                {
                    ds.scrollView.enabled = false;
                    // The reference is kept only when scrolling was actually disabled.
                    // RestoreLockedScrollView then has something to re-enable.
                    mLockedScrollView = ds.scrollView;
                }

        UIWidget pWidget = firstTrans.GetComponent<UIWidget>();
        if (mMaskPanel && pWidget != null)
        {
            Vector3[] worldCorners = pWidget.GetSides(mMaskPanel.transform);
            // The hole is widened asymmetrically: 40 to the left, 20 to the right and 40 downward,
            // with the top unchanged. For sides at x -50/50 and y 30/-30, this gives (-90, 30) to
            // (70, -70).
            int ulX = Mathf.RoundToInt(worldCorners[0].x - 40);
            int ulY = Mathf.RoundToInt(worldCorners[1].y);
            int brX = Mathf.RoundToInt(worldCorners[2].x + 20);
            int brY = Mathf.RoundToInt(worldCorners[3].y - 40);
            mMaskPanel.SetMaskRect(ulX, ulY, brX, brY);
        }
        
        if (mUIPaopaoTips)
        {
            Vector3 targetPos = firstTrans.transform.localPosition;        
            // The bubble sits 50 left of and 100 below the icon's local position. For example,
            // (200, -100) puts it at (150, -200), anchored top-left.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_TipsMAP, FUITutorialPaopao.Pivot.TopLeft, new Vector3(targetPos.x - 50, targetPos.y - 100, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(firstTrans.gameObject);
        }
        mCurrentPhase = PVEUsagePhase.PHASE_MAP;
    }

    /// <summary>
    /// Highlights the panel's current difficulty object and waits in PHASE_LevelMap for the
    /// select-hard-mode event. It uses the same mask margins as the level step, with the bubble 50
    /// above the target.
    /// </summary>
    private void Tutorial_ChooseHard()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.PVETeamEntrancePanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.PVETeamEntrancePanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.PVETeamEntrancePanel.nowHardObject == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (HighlightUIWidget(mFrontEndHUD.PVETeamEntrancePanel.nowHardObject.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget pWidget = mFrontEndHUD.PVETeamEntrancePanel.nowHardObject.GetComponent<UIWidget>();
        if (mMaskPanel && pWidget != null)
        {
            Vector3[] worldCorners = pWidget.GetSides(mMaskPanel.transform);
            int ulX = Mathf.RoundToInt(worldCorners[0].x - 40);
            int ulY = Mathf.RoundToInt(worldCorners[1].y);
            int brX = Mathf.RoundToInt(worldCorners[2].x + 20);
            int brY = Mathf.RoundToInt(worldCorners[3].y - 40);
            mMaskPanel.SetMaskRect(ulX, ulY, brX, brY);
        }
        if (mUIPaopaoTips)
        {
            Vector3 targetPos = mFrontEndHUD.PVETeamEntrancePanel.nowHardObject.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_TipsChooseLv, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(targetPos.x, targetPos.y + 50, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.PVETeamEntrancePanel.nowHardObject);
        }

        // Close drag restriction.
        if (mFrontEndHUD.PVETeamEntrancePanel.scrollView != null)
        {
            // The scroll view is re-enabled through the first item's drag component.
            // ResetUIPanelWidget above has already restored any view recorded in
            // mLockedScrollView.
            Transform firstTrans = mFrontEndHUD.PVETeamEntrancePanel.scrollView.GetItemByItemIndex(0);
            if (firstTrans != null)
            {
                UIDragScrollView ds = firstTrans.GetComponent<UIDragScrollView>();
                if (ds != null && ds.scrollView != null)
                {
                    ds.scrollView.enabled = true;
                }
            }
        }

        mCurrentPhase = PVEUsagePhase.PHASE_LevelMap;
    }
    
    /// <summary>
    /// Highlights the match button and waits in PHASE_ChooseMatch for the system match event. It
    /// also calls ForceSkills, so qualifying items are carried before the match starts.
    /// </summary>
    private void Tutorial_ChooseMatch()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.PVETeamEntrancePanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.PVETeamEntrancePanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.PVETeamEntrancePanel.btnMatch == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (HighlightUIWidget(mFrontEndHUD.PVETeamEntrancePanel.btnMatch.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget pWidget = mFrontEndHUD.PVETeamEntrancePanel.btnMatch.GetComponent<UIWidget>();
        if (mMaskPanel && pWidget != null)
        {
            Vector3[] worldCorners = pWidget.GetSides(mMaskPanel.transform);
            int ulX = Mathf.RoundToInt(worldCorners[0].x - 40);
            int ulY = Mathf.RoundToInt(worldCorners[1].y);
            int brX = Mathf.RoundToInt(worldCorners[2].x + 20);
            int brY = Mathf.RoundToInt(worldCorners[3].y - 40);
            mMaskPanel.SetMaskRect(ulX, ulY, brX, brY);
        }
        if (mUIPaopaoTips)
        {
            Vector3 targetPos = mFrontEndHUD.PVETeamEntrancePanel.btnMatch.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_TipsChooseMatch, FUITutorialPaopao.Pivot.BottomRight, new Vector3(targetPos.x + 30, targetPos.y + 50, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.PVETeamEntrancePanel.btnMatch);
        }

        // This runs after the highlight succeeded, so an early error exit never changes the
        // carried items.
        ForceSkills();
        mCurrentPhase = PVEUsagePhase.PHASE_ChooseMatch;
    }
   
    /// <summary>
    /// Highlights a control inside the revive group and moves to PHASE_ChooseNum. It needs both the
    /// group and the control to be active, not just present.
    /// </summary>
    private void Tutorial_ChangeReliveNum()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.fightPrepare == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        // Each fightPrepare object must be both non-null and active. A hidden revive group ends
        // the tutorial rather than pointing at something the player cannot see.
        if (mFrontEndHUD.fightPrepare.reLiveBiGO == null || mFrontEndHUD.fightPrepare.reLiveBiGO.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.reLiveBiOneGo == null || mFrontEndHUD.fightPrepare.reLiveBiOneGo.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (HighlightUIWidget(mFrontEndHUD.fightPrepare.reLiveBiOneGo.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mUIPaopaoTips)
        {
            Vector3 targetPos = mFrontEndHUD.fightPrepare.reLiveBiOneGo.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_TipsChooseNum, FUITutorialPaopao.Pivot.TopRight, new Vector3(targetPos.x, targetPos.y - 60, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.fightPrepare.reLiveBiOneGo);
        }

        mCurrentPhase = PVEUsagePhase.PHASE_ChooseNum;
    }

    /// <summary>
    /// Reached 0.7 seconds after a match event whose first parameter is not 1. It highlights the
    /// revive buy button and waits in PHASE_BuyReLive for the buy event.
    /// </summary>
    private void Tutorial_BuyReliveBi()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.fightPrepare == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.reLiveBiGO == null || mFrontEndHUD.fightPrepare.reLiveBiGO.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.reLiveBiBuyBtn == null || mFrontEndHUD.fightPrepare.reLiveBiBuyBtn.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (HighlightUIWidget(mFrontEndHUD.fightPrepare.reLiveBiBuyBtn.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mUIPaopaoTips)
        {
            Vector3 targetPos = mFrontEndHUD.fightPrepare.reLiveBiBuyBtn.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_TipsBuyReLive, FUITutorialPaopao.Pivot.TopRight, new Vector3(targetPos.x, targetPos.y - 70, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.fightPrepare.reLiveBiBuyBtn);
        }

        mCurrentPhase = PVEUsagePhase.PHASE_BuyReLive;
    }
    
    /// <summary>
    /// This last step hands the pointer and bubble over to fightPrepare itself, passing this object
    /// and the tip ID, then ends and passes the tutorial at once. It does not wait for the
    /// single-match event.
    /// </summary>
    private void Tutorial_BeginMatch()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.fightPrepare == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.fightPrepare.ButtonEnsureGo == null || mFrontEndHUD.fightPrepare.ButtonEnsureGo.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        mFrontEndHUD.fightPrepare.ShowPVETutorialFingerTips();
        mFrontEndHUD.fightPrepare.CreatePaopaoTips(this, (int)TutorialTipsID.ID_TipsBeginMatch);

        // This second reset clears this class's own overlay so that only the tips owned by
        // fightPrepare remain.
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        mCurrentPhase = PVEUsagePhase.PHASE_END;
        // TutorialEnd sets the global flags and phase, and TutorialPass records the unlock. This
        // step uses the same order as Tutorial_ErrorClose and the single-match handler.
        TutorialEnd();
        TutorialPass();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }
    
    /// <summary>
    /// Re-enables any scroll view locked by the level step before base cleanup, so destroying the
    /// tutorial mid-step does not leave the map stuck.
    /// </summary>
    public override void OnDestroy()
    {
        RestoreLockedScrollView();
        base.OnDestroy();
    }

    /// <summary>
    /// This can be called any number of times. After the first call the field is null and later
    /// calls do nothing.
    /// </summary>
    private void RestoreLockedScrollView()
    {
        if (mLockedScrollView != null)
        {
            mLockedScrollView.enabled = true;
        }
        mLockedScrollView = null;
    }
    
    /// <summary>
    /// Six tutorial events are subscribed here, and DetachEvent removes the same six. A new event
    /// handled in OnFireEvent needs a line in both.
    /// </summary>
    public override void AttachEvent()
    {
     
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVELevel_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_LevelPanel_SelectHardMode);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVESystem_Match);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVESingle_Match);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVEBuy_ReLive);
        base.AttachEvent();
    }
    
    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVELevel_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_LevelPanel_SelectHardMode);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVESystem_Match);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVESingle_Match);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVEBuy_ReLive);
        base.DetachEvent();
    }
    
    /// <summary>
    /// Each case advances only when mCurrentPhase equals that step's expected phase. Events
    /// arriving at any other time fall through to the base class without effect here. Every path
    /// returns the base class's result.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        if (mCurrentPhase == PVEUsagePhase.PHASE_END)
        {
            return base.OnFireEvent(key, param1, param2);
        }

        switch (key)
        {
            case TutorialEventDefs.Tutorial_UILOBBY_CLICK:
                // param1 is unboxed to int, so the sender must pass a boxed integer. Only clicks
                // tagged with the TUTORIAL_PVE value are handled.
                if ((int)param1 == (int)TutorialPhase.TUTORIAL_PVE)
                {
                    if (mCurrentPhase == PVEUsagePhase.PHASE_EnterPVE)
                    {
                        ResetUIPanelWidget();
                        TimeOutFunction(0.5f, Tutorial_LevelToPrefight, true);
                    }
                    else if (mCurrentPhase == PVEUsagePhase.PHASE_STARTWAIT)
                    {
                        // This branch is the deferred setup for the PVEINNERWAIT entry. It creates
                        // the UI pieces now and records PVEINNER as the global phase before the
                        // inner dialog opens.
                        Tutoriral_Ready();                        
                        //等待进度
                        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_PVEINNER;
                        TimeOutFunction(0.5f, Tutorial_InnerTipsStart, true);
                    }
                }
            
                break;
            case TutorialEventDefs.Tutorial_PVELevel_Change:
                // The player clicked the highlighted first level. Clearing the overlay right away
                // stops the mask from blocking the panel during the 0.4-second wait.
                if (mCurrentPhase == PVEUsagePhase.PHASE_MAP)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, Tutorial_ChooseHard, true);
                }
                break;
            case TutorialEventDefs.Tutorial_LevelPanel_SelectHardMode:
                if (mCurrentPhase == PVEUsagePhase.PHASE_LevelMap)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, Tutorial_ChooseMatch, true);
                }
                break;
            case TutorialEventDefs.Tutorial_PVESystem_Match:
                if (mCurrentPhase == PVEUsagePhase.PHASE_ChooseMatch)
                {
                    // A value of 1 ends the tutorial instead of continuing to the revive purchase
                    // step.
                    if ((int)param1 == 1)
                    {
                        Tutorial_ErrorClose();
                    }
                    else
                    {
                        ResetUIPanelWidget();
                        // The 0.7-second delay is longer than the other steps' delays, giving the
                        // fight preparation view time to appear before its buy button is searched.
                        TimeOutFunction(0.7f, Tutorial_BuyReliveBi, true);
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_PVEBuy_ReLive:
                if (mCurrentPhase == PVEUsagePhase.PHASE_BuyReLive)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, Tutorial_BeginMatch, true);
                }
                break;
            case TutorialEventDefs.Tutorial_PVESingle_Match:
                // This is the alternative way to finish: it clears the overlay, marks the tutorial
                // ended and passes it.
                if (mCurrentPhase == PVEUsagePhase.PHASE_BeginMatch)
                {
                    ResetUIPanelWidget();

                    if (mMaskPanel)
                    {
                        mMaskPanel.HidePanel();
                    }
                    mCurrentPhase = PVEUsagePhase.PHASE_END;
                    TutorialEnd();

                    TutorialPass();
                }
                break;
            default:
                break;
        }
        // Handled events are also forwarded, so base class handling always runs after this switch.
        return base.OnFireEvent(key, param1, param2);
    }
    
    /// <summary>
    /// Ending on error still calls TutorialPass, so a failed step marks the PVE tutorial as
    /// unlocked just as finishing does.
    /// </summary>
    private void Tutorial_ErrorClose()
    {
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        mCurrentPhase = PVEUsagePhase.PHASE_END;
        TutorialEnd();
        TutorialPass();
    }
    
    /// <summary>
    /// Unlike Tutorial_ErrorClose, this does not end the tutorial. It drops back to
    /// PHASE_STARTWAIT, where a later lobby click with the TUTORIAL_PVE tag restarts the inner
    /// steps.
    /// </summary>
    private void Tutorial_ToInnerClose()
    {
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        //伪引导 设置为等待关卡 让玩家自己点击开始新手引导
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
        mCurrentPhase = PVEUsagePhase.PHASE_STARTWAIT;
    }
    
    /// <summary>
    /// Undoes everything a step may have shown: the base highlight, the locked scroll view, the
    /// mask hole, the bubble and the finger. Every step and event handler calls it first.
    /// </summary>
    private void ResetUIPanelWidget()
    {
        RestoreUIWidget();
        RestoreLockedScrollView();
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
    }
    
    /// <summary>
    /// Ends the guided flow: it disables the tutorial, pauses its status and records the global
    /// phase.
    /// </summary>
    private void TutorialEnd()
    {
        //新手完成
        mCurrentPhase = PVEUsagePhase.PHASE_END;

        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;

        // Below the level threshold the global phase goes to HARDWAIT rather than TUTORIAL_END,
        // leaving later tutorial progress open.
        if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < 4001001)
        {
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
        }
        else
        {
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
        }
    }

    /// <summary>
    /// Sets the PVE unlock flag and sends a switch-change request through the login manager with
    /// the arguments 2 and true.
    /// </summary>
    private void TutorialPass()
    {
        FGlobalMiscData.Instance.IsTutorialPVEUnLock = true;
        FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(2, true);
    }
   
    private void HandleBuySkillItemError(FTutorialBuySkillProps.BuyERROR error)
    {
        if (mCurrentPhase == PVEUsagePhase.PHASE_BuyReLive)
        {

        }
        else if (mCurrentPhase == PVEUsagePhase.PHASE_BeginMatch)
        {

        }
    }

    /// <summary>
    /// Scans the shop configuration for three item IDs and adds each one found to the carried items
    /// for ELevelType.Pass. Each is added only if it is not already carried, the carried list is
    /// not full and the player owns at least one.
    /// </summary>
    private void ForceSkills()
    {
        int fiYupei = 3031;
        int zhouJimo = 3011;
        int xiaoToutong = 3021;
   
        bool isFiYupeiValid = false;
        bool iszhouJimo = false;
        bool isxiaoToutong = false;

        RecordTable<tdrStruct.ResShopCfg> ShopCfg = FTableMgr.Instance.shopCfg;
        // Only the first item entry, astItems[0], of each shop record is compared, so an ID listed
        // later in a record is not found.
        for (int i = 0; i < ShopCfg.Count; i++)
        {
            tdrStruct.ResShopCfg tmpItemrec = ShopCfg.GetRecord(i);
            if (tmpItemrec.astItems[0].iResID == fiYupei)
            {
                isFiYupeiValid = true;
            }
            else if (tmpItemrec.astItems[0].iResID == zhouJimo)
            {
                iszhouJimo = true;
            }
            else if (tmpItemrec.astItems[0].iResID == xiaoToutong)
            {
                isxiaoToutong = true;
            }
        }
        //最大携带道具限制数目
        if (isFiYupeiValid)  //是否在有效时间内
        {
            // Fullness is rechecked before each add. When slots run out, the IDs earlier in this
            // sequence win.
            if (StorageModule.Instance.IsSkillItemIsCarried(fiYupei, ELevelType.Pass) == false && StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass) == false && StorageModule.Instance.GetItemCount(fiYupei) > 0)
            {
                StorageModule.Instance.AddToSkillItem(fiYupei, -1, ELevelType.Pass);
            }
        }

        if (iszhouJimo)  //是否在有效时间内
        {
            if (StorageModule.Instance.IsSkillItemIsCarried(zhouJimo, ELevelType.Pass) == false && StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass) == false && StorageModule.Instance.GetItemCount(zhouJimo) > 0)
            {
                StorageModule.Instance.AddToSkillItem(zhouJimo, -1, ELevelType.Pass);
            }
        }

        if (isxiaoToutong)  //是否在有效时间内
        {
            if (StorageModule.Instance.IsSkillItemIsCarried(xiaoToutong, ELevelType.Pass) == false && StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass) == false && StorageModule.Instance.GetItemCount(xiaoToutong) > 0)
            {
                StorageModule.Instance.AddToSkillItem(xiaoToutong, -1, ELevelType.Pass);
            }
        }
    }
}
