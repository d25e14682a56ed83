/*
 * Runs the challenge-mode tutorial as a step machine kept in mCurrentPhase. Start acts only when
 * the global tutorial phase is TUTORIAL_CHALLENGE: it builds the overlay helpers (mask, bubble
 * tips, finger, dialog) and after one second shows the opening dialog with the challenge button
 * locked. Continuing the dialog plays an unlock effect and, 1.7 s later, highlights the challenge
 * button. From there, dispatcher events handled in OnFireEvent advance through the challenge main
 * panel, the level panel and the fight-prepare screen; each step is scheduled with TimeOutFunction
 * and ends by highlighting one button. A missing or inactive panel or a failed highlight exits
 * through Tutorial_ErrorClose, and TutorialEnd rewrites the global tutorial flags.
 */
using System;
using UnityEngine;
using tdrStruct;

/// <summary>
/// 挑战玩法新手引导
/// </summary>
public class FTutorialChallenge : FTutorialPhase
{
    // 新手引导当前阶段
    private ChallengeUsagePhase mCurrentPhase;

    /// <summary>
    /// Text ids passed to the assister dialog and bubble tips; the new-mode button step passes a
    /// literal id instead.
    /// </summary>
    private enum TutorialTipsID
    {
        ID_Start = 400029,
        ID_ClickChallenge = 400030,
        ID_ClickLevelNext = 400031,
        ID_ClickEnterGame = 400032,
    }

    /// <summary>
    /// Steps in flow order; PHASE_START is the default value and stays current until
    /// Tutorial_EnterChallenge sets PHASE_ClickMainChallenge.
    /// </summary>
    private enum ChallengeUsagePhase
    {
        PHASE_START,

        PHASE_TipsStart,

        PHASE_WaitUIAction,

        PHASE_ClickMainChallenge,

        PHASE_EnterChallenge,

        PHASE_WaitLevelRsp,

        PHASE_LevelToPrefight,

        PHASE_ToPreFightWait,

        PHASE_PrefightToGame,

        PHASE_WaitEnterGame,

        PHASE_END,
    }

    // 当前使用的阶段
    private UsagePhaseStatus mCurPhaseStatus;

    // 前端主面板
    private FFrontEndHUD mFrontEndHUD;

    public FTutorialChallenge()
		:base()
	{
    }

    /// <summary>
    /// Tutoriral_Ready closes the tutorial through Tutorial_ErrorClose when there is no HUD; the
    /// null check after it then keeps the opening dialog from being scheduled.
    /// </summary>
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
	{
        base.Start(gameLevelPrefab, tutorial);

        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_CHALLENGE)
        {
            Tutoriral_Ready();
            if (mFrontEndHUD == null)
            {
                return;
            }
            TimeOutFunction(1.0f, Tutorial_TipsStart, true);
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
	{
        base.OnDestroy();
	}
	
	/// <summary>
	/// Subscribes to the events OnFireEvent reacts to; DetachEvent removes the same keys one for
	/// one.
	/// </summary>
	public override void AttachEvent()
	{
        // 监听UI框打开关闭
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SHOW_UIPIECE);

        // 临时功能屏蔽消息
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.TEMPORARY_MODULE_CLOSE);

        // 监听状态切换成功通知
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UIMSG_GAMESTATE_SWITCH_OK);

        // 中途退出
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UIMSG_TUTORIAL_END);
        // UIMSG_TUTORIAL_CHALLENGE_END counts as completion and sends a player report, while
        // UIMSG_TUTORIAL_CLOSE aborts and detaches; UIMSG_TUTORIAL_END above is what advances from
        // PHASE_WaitLevelRsp.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UIMSG_TUTORIAL_CHALLENGE_END);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UIMSG_TUTORIAL_CLOSE);

        base.AttachEvent();//将事件加到这个列表里
	}
	
	/// <summary>
	/// Also called from OnFireEvent when UIMSG_TUTORIAL_CLOSE arrives.
	/// </summary>
	public override void DetachEvent()
	{
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SHOW_UIPIECE);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.TEMPORARY_MODULE_CLOSE);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIMSG_GAMESTATE_SWITCH_OK);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIMSG_TUTORIAL_END);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIMSG_TUTORIAL_CHALLENGE_END);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIMSG_TUTORIAL_CLOSE);
        base.DetachEvent();

    }

    /// <summary>
    /// Every path, handled or not, ends by forwarding to base.OnFireEvent and returning its result;
    /// once the phase is PHASE_END, events go straight there. Most cases act only when
    /// mCurrentPhase equals the step they expect, so an event arriving out of order changes
    /// nothing. The exception is the challenge main panel appearing at the wrong time, which aborts
    /// the tutorial.
    /// </summary>
    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        if (mCurrentPhase == ChallengeUsagePhase.PHASE_END)
        {
            return base.OnFireEvent(key, param1, param2);
        }

        switch (key)
        {
            // Reaching the level screen from PHASE_EnterChallenge pauses the global tutorial and
            // clears the overlay, then waits in PHASE_WaitLevelRsp for UIMSG_TUTORIAL_END.
            case FEventDefine.LEVEL_CHANGE_STATUS_OK:
                if (mCurrentPhase == ChallengeUsagePhase.PHASE_EnterChallenge)
                {
                    TutorialEnd();
                    ResetUIPanelWidget();
                    mCurrentPhase = ChallengeUsagePhase.PHASE_WaitLevelRsp;
                }
                break;
            case FEventDefine.SHOW_UIPIECE:
                // param1 is unboxed as the form id and param2 as a bool, which must be true for
                // the flow to go on.
                if ((int)param1 == (int)GUIFormID.FRM_CHALLENGE_MAIN)
                {
                    // When the practice-play function is locked or forbidden, the new-mode button
                    // step is skipped: the tutorial pauses and waits in PHASE_WaitLevelRsp as
                    // after a level change.
                    if (FGlobalMiscData.Instance.CheckFuncLock((int)functionopen_type_enum.FUNCTIONOPEN_PRACTICEPLAY)
                        || FGlobalMiscData.Instance.CheckFuncForbid((int)functionopen_type_enum.FUNCTIONOPEN_PRACTICEPLAY))
                    {
                        if (mCurrentPhase == ChallengeUsagePhase.PHASE_ClickMainChallenge && (bool)param2)
                        {
                            TutorialEnd();
                            ResetUIPanelWidget();
                            mCurrentPhase = ChallengeUsagePhase.PHASE_WaitLevelRsp;
                        }
                        else
                        {
                            mCurrentPhase = ChallengeUsagePhase.PHASE_END;
                            Tutorial_ErrorClose();
                        }
                    }
                    else
                    {
                        // Otherwise the new-mode button on the challenge main panel is highlighted
                        // after one second.
                        if (mCurrentPhase == ChallengeUsagePhase.PHASE_ClickMainChallenge && (bool)param2)
                        {
                            ResetUIPanelWidget();
                            TimeOutFunction(1.0f, Tutorial_ChooseNormalChlgFight, true);
                        }
                        else
                        {
                            // Wrong phase or param2 false: the tutorial is ended for good.
                            mCurrentPhase = ChallengeUsagePhase.PHASE_END;
                            Tutorial_ErrorClose();
                        }
                    }
                }
                else if ((int)param1 == (int)GUIFormID.FRM_CHALLENGE_LEVEL && mCurrentPhase == ChallengeUsagePhase.PHASE_LevelToPrefight)
                {
                    ResGlobalCfg resCostMoney = FTableMgr.Instance.globalCfg.FindRecord((int)CGloablID_Enum.LV_GLOABLID_THREE_STAR_REWARE);
                    FGlobalPlayerData taPlayerData = FGlobalPlayerData.Instance;
                    // isPass holds only when the record exists and its iValue is at most Energy;
                    // with iValue 5, Energy 8 passes and Energy 3 fails, and a missing record
                    // always fails.
                    bool isPass = (resCostMoney != null && resCostMoney.iValue <= taPlayerData.Energy);

                    // Failing: the overlay is hidden entirely and the tutorial paused, but
                    // PHASE_WaitEnterGame still lets a later switch to the fight-prepare state
                    // resume the start-game step.
                    if (!isPass)
                    {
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

                        TutorialEnd();

                        mCurrentPhase = ChallengeUsagePhase.PHASE_WaitEnterGame;
                    }
                    else
                    {
                        // Passing: overlay cleared, then wait for the switch into
                        // FFEFightPrepareState.
                        ResetUIPanelWidget();
                        mCurrentPhase = ChallengeUsagePhase.PHASE_ToPreFightWait;
                    }
                }
                break;
            // Handled in any phase before END: hides everything, pauses the tutorial and parks in
            // PHASE_WaitEnterGame, so only a switch to the fight-prepare state can resume it.
            case FEventDefine.TEMPORARY_MODULE_CLOSE:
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

                TutorialEnd();

                mCurrentPhase = ChallengeUsagePhase.PHASE_WaitEnterGame;
                break;
            case FEventDefine.UIMSG_GAMESTATE_SWITCH_OK:
                if (mCurrentPhase == ChallengeUsagePhase.PHASE_WaitEnterGame)
                {
                    // param1 carries the Type of the new state; as yields null for anything else,
                    // which matches no branch.
                    Type type = param1 as Type;
                    if (type == typeof(FFEFightPrepareState))
                    {
                        ResetUIPanelWidget();
                        // Half-second delay before highlighting the start-game button.
                        TimeOutFunction(0.5f, Tutorial_PrefightToGame, true);
                    }
                }
                else if (mCurrentPhase == ChallengeUsagePhase.PHASE_EnterChallenge)
                {
                    // TutorialEnd runs before the type check, so the global tutorial is paused
                    // even when the new state is not a challenge state and the phase stays
                    // PHASE_EnterChallenge.
                    TutorialEnd();
                    Type type = param1 as Type;
                    if (type == typeof(FFEChallengeState)
                        || type == typeof(FFEChallengeNewState))
                    {
                        ResetUIPanelWidget();
                        mCurrentPhase = ChallengeUsagePhase.PHASE_WaitLevelRsp;
                    }

                }
                else if (mCurrentPhase == ChallengeUsagePhase.PHASE_ToPreFightWait)
                {
                    Type type = param1 as Type;
                    if (type == typeof(FFEFightPrepareState))
                    {
                        ResetUIPanelWidget();
                        TimeOutFunction(0.5f, Tutorial_PrefightToGame, true);
                    }
                }
                break;
            case FEventDefine.UIMSG_TUTORIAL_END:
                if (mCurrentPhase == ChallengeUsagePhase.PHASE_WaitLevelRsp)
                {
                    // 0.6 s later the start-battle button on the level panel is highlighted.
                    TimeOutFunction(0.6f, Tutorial_LevelToPrefight, true);
                }
                break;
            case FEventDefine.UIMSG_TUTORIAL_CHALLENGE_END:
                // Completion: the report is sent and the phase becomes END, so later events only
                // reach the base class.
                FPlayerReportMgr.SendPlayerReport((int)PlayerReportID.PR_CHALLENGE_TUTORIAL);
                mCurrentPhase = ChallengeUsagePhase.PHASE_END;
                break;
            case FEventDefine.UIMSG_TUTORIAL_CLOSE:
                // Abort: same closing as a failed step, plus removal of every listener.
                mCurrentPhase = ChallengeUsagePhase.PHASE_END;
                Tutorial_ErrorClose();
                DetachEvent();
                break;
        }
        return base.OnFireEvent(key, param1, param2);
    }

    // 点击对话关闭的回调
    public void OnDialogClickContinue()
    {
        // Callback given to ShowDialog with the opening tip.
        if (mAssisterDialog) mAssisterDialog.CloseDialog();
        if (mMaskPanel) mMaskPanel.SetMaskNull();

        // If another front-end state is current, the main page replaces it first; both branches
        // then play the unlock effect and highlight the challenge button after 1.7 s, the same
        // time the unlock prefab lives. A null current state takes the else branch.
        FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
        if (curState != null && !(curState is FFEMainPageState))
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu, null);
            Tutorial_PlayUnLockAction();
            TimeOutFunction(1.7f, Tutorial_EnterChallenge, true);
        }
        else
        {
            Tutorial_PlayUnLockAction();
            TimeOutFunction(1.7f, Tutorial_EnterChallenge, true);
        }
    }

    // 重置面板控件
    void ResetUIPanelWidget()
    {
        // Leaves the mask panel shown and only calls SetMaskNull, whereas Tutorial_ErrorClose also
        // calls HidePanel.
        RestoreUIWidget();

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
    /// Shared failure exit: reset the overlay, hide the mask panel and pause the global tutorial.
    /// It does not change mCurrentPhase; the OnFireEvent callers set PHASE_END themselves.
    /// </summary>
    void Tutorial_ErrorClose()
    {
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }

        TutorialEnd();
    }

    // 玩家完成或退出引导
    void TutorialEnd()
    {
        FGlobalMiscData.Instance.IsShowUITutorialTips = true;

        // Changes only global flags, never mCurrentPhase. Both branches disable and pause the
        // tutorial; only the next phase differs: TUTORIAL_HARDWAIT for guest logins,
        // TUTORIAL_PKWAIT otherwise.
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            FGlobalMiscData.TutorialDisabled = true;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
        }
        else
        {
            FGlobalMiscData.TutorialDisabled = true;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_PKWAIT;
        }
    }
    #region 准备阶段
    /// <summary>
    /// Creates each overlay helper only when absent and puts it in its hidden or empty state, so a
    /// second call reuses the existing objects.
    /// </summary>
    void Tutoriral_Ready()
    {
        if (mFrontEndHUD == null) mFrontEndHUD = FFrontEndHUD.Instance;
        if (mFrontEndHUD == null)
        {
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
            // The finger is created under the mask panel's object, so the mask is created first.
            CreateUIFingerClick(mMaskPanel.gameObject);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }
    #endregion

    #region 对话开始
    // 对话阶段
    void Tutorial_TipsStart()
    {
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_Start, OnDialogClickContinue, null);
        }

        // mFrontEndHUD is set here, since Start schedules this only after its null check.
        if (mFrontEndHUD.mainPagePanel != null && mFrontEndHUD.mainPagePanel.ButtonChlg != null)
        {
            // Locked look: lock sprite on, effect off, button locked; Tutorial_ResetMainPageButton
            // undoes all three.
            if (mFrontEndHUD.mainPagePanel.SpriteLockChlg)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockChlg.gameObject.SetActive(true);
            }

            if (mFrontEndHUD.mainPagePanel.EffectChlg)
            {
                mFrontEndHUD.mainPagePanel.EffectChlg.SetActive(false);
            }
            mFrontEndHUD.mainPagePanel.LockMainButton(mFrontEndHUD.mainPagePanel.ButtonChlg);
        }
    }

    // 点击对话继续
    void Tutorial_PlayUnLockAction()
    {
        if (mFrontEndHUD._mainPagePanel == null || mFrontEndHUD._mainPagePanel.ButtonChlg == null)
        {
            return;
        }

        // Nothing happens, not even the unlock effect, while the main page panel is inactive.
        if (!mFrontEndHUD.mainPagePanel.gameObject.activeSelf)
        {
            return;
        }

        UIWidget scaleWidget = mFrontEndHUD.mainPagePanel.ButtonChlg.GetComponent<UIWidget>();
        if (mMaskPanel && scaleWidget != null)
        {
            // GetSides gives the left, top, right and bottom edge midpoints in mask-panel space;
            // the hole grows by 125 on each side, and top adds because y grows upward. Edges at x
            // -100 and 100 give left -225 and right 225.
            Vector3[] tlPos = scaleWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(tlPos[0].x - 125.0f);
            int top = Mathf.RoundToInt(tlPos[1].y + 125.0f);
            int right = Mathf.RoundToInt(tlPos[2].x + 125.0f);
            int bottom = Mathf.RoundToInt(tlPos[3].y - 125.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom, 0, 0);
        }

        if (mFrontEndHUD.mainPagePanel != null && mFrontEndHUD.mainPagePanel.ButtonChlg != null)
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockChlg)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockChlg.gameObject.SetActive(false);
            }
        }
        Tutorial_ResetMainPageButton();

        // The prefab name is looked up through FDefaultValues; a missing prefab just skips the
        // effect.
        GameObject prf = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialChanglleUnlock"));
        if (prf == null)
        {
            return;
        }
        // Placed under the challenge button with an identity local transform and destroyed after
        // 1.7 s, in step with the delay before Tutorial_EnterChallenge.
        GameObject go = UnityEngine.Object.Instantiate(prf);
        if (go != null)
        {
            go.transform.parent = mFrontEndHUD.mainPagePanel.ButtonChlg.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            UnityEngine.Object.Destroy(go, 1.7f);
        }
    }
    void Tutorial_ResetMainPageButton()
    {
        if (mFrontEndHUD.mainPagePanel != null && mFrontEndHUD.mainPagePanel.ButtonChlg != null)
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockChlg)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockChlg.gameObject.SetActive(false);
            }

            if (mFrontEndHUD.mainPagePanel.EffectChlg)
            {
                mFrontEndHUD.mainPagePanel.EffectChlg.SetActive(true);
            }
            mFrontEndHUD.mainPagePanel.UnLockMainButton(mFrontEndHUD.mainPagePanel.ButtonChlg);
        }
    }
    #endregion

    #region 进入挑战界面
    /// <summary>
    /// First highlight step. A missing or inactive main-page challenge button, or a failed
    /// HighlightUIWidget, aborts through Tutorial_ErrorClose. On success it shows the tip, masks
    /// the button with a 125 margin, points the finger at it and enters PHASE_ClickMainChallenge,
    /// which the SHOW_UIPIECE case checks.
    /// </summary>
    void Tutorial_EnterChallenge()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.mainPagePanel == null || mFrontEndHUD.mainPagePanel.ButtonChlg == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!mFrontEndHUD.mainPagePanel.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!HighlightUIWidget(mFrontEndHUD.mainPagePanel.ButtonChlg.transform))
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget scaleWidget = mFrontEndHUD.mainPagePanel.ButtonChlg.GetComponent<UIWidget>();

        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.mainPagePanel.ButtonChlg.transform.localPosition;
            // Bubble anchored bottom-right, 30 right and 50 up from the button's local position.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickChallenge, FUITutorialPaopao.Pivot.BottomRight, new Vector3(pos.x + 30.0f, pos.y + 50.0f, 0.0f));
        }

        if (mMaskPanel && scaleWidget != null)
        {
            Vector3[] tlPos = scaleWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(tlPos[0].x - 125.0f);
            int top = Mathf.RoundToInt(tlPos[1].y + 125.0f);
            int right = Mathf.RoundToInt(tlPos[2].x + 125.0f);
            int bottom = Mathf.RoundToInt(tlPos[3].y - 125.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom, 0, 0);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(scaleWidget.gameObject);
        }

        mCurrentPhase = ChallengeUsagePhase.PHASE_ClickMainChallenge;
    }
    #endregion

    #region 战斗关卡选择阶段
    /// <summary>
    /// Same pattern on the challenge main panel's new-mode button with a 15 margin;
    /// PHASE_EnterChallenge then lets the next level change or state switch move to
    /// PHASE_WaitLevelRsp.
    /// </summary>
    void Tutorial_ChooseNormalChlgFight()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.chlgMainPanel == null || mFrontEndHUD.chlgMainPanel.btnChlgNewMode == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!mFrontEndHUD.chlgMainPanel.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!HighlightUIWidget(mFrontEndHUD.chlgMainPanel.btnChlgNewMode.transform))
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget scaleWidget = mFrontEndHUD.chlgMainPanel.btnChlgNewMode.GetComponent<UIWidget>();

        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.chlgMainPanel.btnChlgNewMode.transform.localPosition;
            // Bottom-left pivot, so the offset goes 40 to the left instead of right.
            mUIPaopaoTips.ShowPaopao(401013, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(pos.x - 40.0f, pos.y + 50.0f, 0.0f));
        }

        if (mMaskPanel && scaleWidget != null)
        {
            Vector3[] tlPos = scaleWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(tlPos[0].x - 15.0f);
            int top = Mathf.RoundToInt(tlPos[1].y + 15.0f);
            int right = Mathf.RoundToInt(tlPos[2].x + 15.0f);
            int bottom = Mathf.RoundToInt(tlPos[3].y - 15.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom, 0, 0);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(scaleWidget.gameObject);
        }

        mCurrentPhase = ChallengeUsagePhase.PHASE_EnterChallenge;
    }
    #endregion

    #region 关卡界面
    /// <summary>
    /// Same pattern on the level panel's start-battle button with a 15 margin. Before entering
    /// PHASE_LevelToPrefight it puts items into the carry slots through ForceSkills.
    /// </summary>
    void Tutorial_LevelToPrefight()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.challengeLevelPanel == null || mFrontEndHUD.challengeLevelPanel.ButtonStartBattle == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!mFrontEndHUD.challengeLevelPanel.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!HighlightUIWidget(mFrontEndHUD.challengeLevelPanel.ButtonStartBattle.transform))
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget scaleWidget = mFrontEndHUD.challengeLevelPanel.ButtonStartBattle.GetComponent<UIWidget>();

        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.challengeLevelPanel.ButtonStartBattle.transform.localPosition;

            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickLevelNext, FUITutorialPaopao.Pivot.BottomRight, new Vector3(pos.x + 30.0f, pos.y + 50.0f, 0.0f));
        }

        if (mMaskPanel && scaleWidget != null)
        {
            Vector3[] tlPos = scaleWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(tlPos[0].x - 15.0f);
            int top = Mathf.RoundToInt(tlPos[1].y + 15.0f);
            int right = Mathf.RoundToInt(tlPos[2].x + 15.0f);
            int bottom = Mathf.RoundToInt(tlPos[3].y - 15.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom, 0, 0);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(scaleWidget.gameObject);
            // Assigned after Show, so this is the finger's final local position.
            mUIFingerClick.transform.localPosition = new Vector3(45.0f, 0, 0);
        }

        ForceSkills();

        mCurrentPhase = ChallengeUsagePhase.PHASE_LevelToPrefight;
    }
    void ForceMedicine()
    {
        uint id = 3011;
        uint badId = 3041;
        if (id <= 0)
        {
            return;
        }

        if (StorageModule.Instance.IsSkillItemIsCarried((int)id, ELevelType.Pass))
        {
            return;
        }

        if (!StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass))
        {
            if (StorageModule.Instance.GetItemCount((int)id) > 0)
            {
                StorageModule.Instance.AddToSkillItem((int)id, -1, ELevelType.Pass);
            }
        }
        else
        {
            if (badId > 0 && StorageModule.Instance.GetItemCount((int)id) > 0 && StorageModule.Instance.IsSkillItemIsCarried((int)badId, ELevelType.Pass))
            {
                StorageModule.Instance.RemoveCarryitems((int)badId, ELevelType.Pass, true);
                StorageModule.Instance.AddToSkillItem((int)id, -1, ELevelType.Pass);
            }
        }
    }

    /// <summary>
    /// A skill id counts only if some shop record's first item matches it. Each found id, in the
    /// order skillId2, skillId1, skillId3, is added to the Pass carry slots when not already
    /// carried, the slots are not full and the player owns at least one. Fullness is checked again
    /// for each id, so later ones are skipped once the slots fill.
    /// </summary>
    void ForceSkills()
    {
        int skillId1 = 3031;
        int skillId2 = 3011;
        int skillId3 = 3041;
        bool hasSkillId1 = false;
        bool hasSkillId2 = false;
        bool hasSkillId3 = false;

        RecordTable<ResShopCfg> shopCfg = FTableMgr.Instance.shopCfg;
        for (int i = 0; i < shopCfg.Count; ++i)
        {
            ResShopCfg stat = shopCfg.GetRecord(i);
            // else-if chain: one record counts toward at most one id.
            if (stat.astItems[0].iResID == skillId1)
            {
                hasSkillId1 = true;
            }
            else if (stat.astItems[0].iResID == skillId2)
            {
                hasSkillId2 = true;
            }
            else if (stat.astItems[0].iResID == skillId3)
            {
                hasSkillId3 = true;
            }
        }
        // 高旋风
        if (hasSkillId2 && !StorageModule.Instance.IsSkillItemIsCarried(skillId2, ELevelType.Pass) && !StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass))
        {
            if (StorageModule.Instance.GetItemCount(skillId2) > 0)
            {
                StorageModule.Instance.AddToSkillItem(skillId2, -1, ELevelType.Pass);
            }
        }

        // 闪现
        if (hasSkillId1 && !StorageModule.Instance.IsSkillItemIsCarried(skillId1, ELevelType.Pass) && !StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass))
        {
            if (StorageModule.Instance.GetItemCount(skillId1) > 0)
            {
                StorageModule.Instance.AddToSkillItem(skillId1, -1, ELevelType.Pass);
            }
        }
        // 飞尺
        if (hasSkillId3 && !StorageModule.Instance.IsSkillItemIsCarried(skillId3, ELevelType.Pass) && !StorageModule.Instance.IsFullCarriedItem(ELevelType.Pass))
        {
            if (StorageModule.Instance.GetItemCount(skillId3) > 0)
            {
                StorageModule.Instance.AddToSkillItem(skillId3, -1, ELevelType.Pass);
            }
        }
    }
    #endregion

    #region 战斗关卡预览阶段
    /// <summary>
    /// Final highlight on the fight-prepare start-game button with a 20 margin and the finger at
    /// local x 55. In PHASE_PrefightToGame no ordinary step event matches any more; only the abort,
    /// module-close or completion events change the phase.
    /// </summary>
    void Tutorial_PrefightToGame()
    {
        ResetUIPanelWidget();
        if (mFrontEndHUD.fightPrepare == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!mFrontEndHUD.fightPrepare.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!HighlightUIWidget(mFrontEndHUD.fightPrepare.ButtonStartGame))
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget scaleWidget = mFrontEndHUD.fightPrepare.ButtonStartGame.GetComponent<UIWidget>();
        if (mMaskPanel && scaleWidget != null)
        {
            Vector3[] tlPos = scaleWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(tlPos[0].x - 20.0f);
            int top = Mathf.RoundToInt(tlPos[1].y + 20.0f);
            int right = Mathf.RoundToInt(tlPos[2].x + 20.0f);
            int bottom = Mathf.RoundToInt(tlPos[3].y - 20.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom, 0, 0);
        }

        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.fightPrepare.ButtonStartGame.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickEnterGame, FUITutorialPaopao.Pivot.BottomRight, new Vector3(pos.x + 40.0f, pos.y + 50.0f, 0.0f));
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.fightPrepare.ButtonStartGame.gameObject);
            mUIFingerClick.transform.localPosition = new Vector3(55.0f, 0, 0);
        }
        mCurrentPhase = ChallengeUsagePhase.PHASE_PrefightToGame;
    }
    #endregion
}
