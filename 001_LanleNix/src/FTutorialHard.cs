/*
 * Runs a step-by-step hard-difficulty tutorial on the level-select screen. Start moves the game to
 * chapter 1001's level select if needed. HandleUIPageChange then prepares the mask, bubble tip,
 * finger and dialog, and schedules the opening dialog. Each later step highlights one widget, cuts
 * a hole in the mask around it, shows a bubble and finger, and advances mCurrentPhase in the order
 * START, TipsStart, TipsSelectHard, TipsSelectLevel, TipsEnterGame, END. Events that match the
 * current phase trigger the next step after a delay through TimeOutFunction. A missing panel,
 * button or level item goes to Tutorial_ErrorClose, which, like normal completion, ends in
 * TutorialEnd.
 */
using UnityEngine;
using System;

public class FTutorialHard : FTutorialPhase
{
    // 困难模式引导阶段
    private enum HardUsagePhase
    {
        PHASE_START,
        PHASE_TipsStart,
        PHASE_TipsSelectHard,
        PHASE_TipsSelectLevel,
        PHASE_TipsEnterGame,
        PHASE_END,
    }
    /// <summary>
    /// Current step of the tutorial. Each OnFireEvent branch acts only when this matches, so an
    /// event that arrives in another phase does nothing here and is only passed on to the base
    /// class.
    /// </summary>
    private HardUsagePhase mCurrentPhase = HardUsagePhase.PHASE_START;

    // 阶段提示框的ID
    private enum TutorialTipsID
    {
        /// <summary>
        /// Message IDs, cast to int and passed to ShowDialog or ShowPaopao.
        /// </summary>
        ID_Start = 50020,
        ID_SelectHard = 300102,
        ID_SelectLevel = 300103,
        ID_ClickTiaozhan = 300104,
    }

    /// <summary>
    /// Filled in by Tutoriral_Ready from FFrontEndHUD.Instance. The step methods read levelPanel
    /// from it without checking it for null again, so Tutoriral_Ready must have run before any of
    /// them.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD = null;

    public FTutorialHard()
        : base()
    {
        
    }

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);

        // When another chapter is current, the code focuses chapter 1001 and replaces the
        // front-end state with level select, so the steps below find the level panel they
        // highlight.
        if (FGlobalMiscData.ProgressInfo.CurChapterIndex != 1001)
        {
            FGameRoot.Instance.levelMgr.SetChapFocus(1001);
            FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), 1);
        }

        // Null makes HandleUIPageChange check the game mode instead of a state type. If the state
        // was replaced above, the later EVENT_STATE_POST_ENTER carrying FFELevelSelectState can
        // also start the tutorial, because the phase is still PHASE_START.
        HandleUIPageChange(null);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void AttachEvent()
    {
        base.AttachEvent();
        // These four events are the only ones OnFireEvent handles, and DetachEvent removes the
        // same four.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_STATE_POST_ENTER);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_TUTORIAL_TRY_AGAIN);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_TUTORIAL_SELECT_LEVEL);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_TUTORIAL_OPTION);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_STATE_POST_ENTER);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_TUTORIAL_TRY_AGAIN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_TUTORIAL_SELECT_LEVEL);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_TUTORIAL_OPTION);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EVENT_STATE_POST_ENTER:
                {
                    // type is null when param1 is not a Type, so the fight-prepare comparison
                    // below then fails.
                    var type = param1 as Type;
                    // Before the tutorial has begun, every state entry is forwarded.
                    // HandleUIPageChange acts only on level select.
                    if (mCurrentPhase == HardUsagePhase.PHASE_START)
                    {
                        HandleUIPageChange(param1);
                    }
                    //进入关卡
                    else if (mCurrentPhase == HardUsagePhase.PHASE_TipsEnterGame && type == typeof(FFEFightPrepareState))
                    {
                        // Reaching the fight-prepare state while the start button is highlighted
                        // counts as finishing: the highlight is undone, the mask is hidden and the
                        // tutorial flags are set to done.
                        ResetUIPanelWidget();
                        if (mMaskPanel)
                        {
                            mMaskPanel.HidePanel();
                        }
                        TutorialEnd();
                    }
                }
                break;

            case FEventDefine.EVENT_TUTORIAL_SELECT_LEVEL:
                {
                    // While the second difficulty button is highlighted, this event clears that
                    // step and shows the level-item step 1 second later.
                    if (mCurrentPhase == HardUsagePhase.PHASE_TipsSelectHard)
                    {
                        ResetUIPanelWidget();
                        TimeOutFunction(1.0f, Tutorial_SelectLevel);
                    }
                }
				break;

            case FEventDefine.EVENT_TUTORIAL_TRY_AGAIN:
				{
					// While the level item is highlighted, this event clears it and schedules the
					// start-button step 0.6 s later.
					if (mCurrentPhase == HardUsagePhase.PHASE_TipsSelectLevel)
					{
						ResetUIPanelWidget();
						TimeOutFunction(0.6f, Tutorial_ClickTiaoZhan);
					}
                }
				break;

            case FEventDefine.EVENT_TUTORIAL_OPTION:
                {
                    // Only the cancel option acts, and only in the last step. It ends the tutorial
                    // like completion, and it also hides the bubble and the finger.
                    if (param1 != null && (int)param1 == (int)EFEOptionType.EFOPT_CANCEL)
                    {
                        if (mCurrentPhase == HardUsagePhase.PHASE_TipsEnterGame)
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
                        }
                    }
                }
                break;
        }
        // The base class always receives the event as well, whatever the switch above did.
        return base.OnFireEvent(key, param1, param2);
    }

    /// <summary>
    /// Makes sure each tutorial widget exists, creating any that is missing, and leaves each one
    /// blank: mask reset, bubble and finger hidden, dialog closed. With no HUD instance the
    /// tutorial closes at once. The finger is created under the mask's GameObject, so the mask has
    /// to be created first.
    /// </summary>
    private void Tutoriral_Ready()
    {
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }
        if (mFrontEndHUD == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel)
            mMaskPanel.SetMaskNull();

        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips)
            mUIPaopaoTips.HidePaopao();

        if (mUIFingerClick == null)
        {
            CreateUIFingerClick(mMaskPanel.gameObject);
        }
        if (mUIFingerClick)
            mUIFingerClick.Hide();

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (mAssisterDialog)
            mAssisterDialog.CloseDialog();
    }

    private void Tutorial_TipsStart()
    {
        // The dialog's continue button calls OnDialogClickContinue, which leads to the next step.
        if (mAssisterDialog)
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_Start, OnDialogClickContinue);
    }

    /// <summary>
    /// Public because it is handed to the dialog as its confirm callback. It closes the dialog,
    /// resets the mask and shows the difficulty-button step 0.6 s later.
    /// </summary>
    public void OnDialogClickContinue()
    {
        if (mAssisterDialog)
            mAssisterDialog.CloseDialog();
        if (mMaskPanel)
            mMaskPanel.SetMaskNull();

        TimeOutFunction(0.6f, Tutorial_TipsClickHardTab);
    }

    /// <summary>
    /// Clears a step's visuals. It calls the base RestoreUIWidget, hides the bubble and finger, and
    /// returns the mask to its SetMaskNull state without hiding it.
    /// </summary>
    private void ResetUIPanelWidget()
    {
        RestoreUIWidget();
        if (mUIPaopaoTips)
            mUIPaopaoTips.HidePaopao();
        if (mUIFingerClick)
            mUIFingerClick.Hide();
        if (mMaskPanel)
            mMaskPanel.SetMaskNull();
    }

    /// <summary>
    /// Starts only while the global tutorial phase is TUTORIAL_HARD, and either on level select or,
    /// with a null param, in Level game mode. The phase becomes PHASE_TipsStart at once, while the
    /// dialog only appears 1 s later. Because of this, another post-enter event in that second no
    /// longer restarts the tutorial.
    /// </summary>
    private void HandleUIPageChange(object param)
    {
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_HARD)
        {
            if ((param == typeof(FFELevelSelectState))
            || ((param == null) && (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.Level)))
            {
                Tutoriral_Ready();
                TimeOutFunction(1f, Tutorial_TipsStart);
                mCurrentPhase = HardUsagePhase.PHASE_TipsStart;
            }
        }
    }

    /// <summary>
    /// Shared exit when an expected widget is missing. It clears the visuals, hides the mask and
    /// marks the tutorial as done.
    /// </summary>
    private void Tutorial_ErrorClose()
    {
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        TutorialEnd();
    }

    /// <summary>
    /// Setting PHASE_END stops every event branch above from running again. This method only writes
    /// the phase and the global flags. It touches no widgets, so callers hide them first.
    /// </summary>
    private void TutorialEnd()
    {
        mCurrentPhase = HardUsagePhase.PHASE_END;
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
    }

    /// <summary>
    /// Needs at least two difficulty buttons, and highlights the one at index 1.
    /// </summary>
    private void Tutorial_TipsClickHardTab()
    {
        if (mFrontEndHUD.levelPanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.btnDifficult.Length < 2)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (!HighlightUIWidget(mFrontEndHUD.levelPanel.btnDifficult[1].transform))
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mMaskPanel)
        {
            Vector3 pos = mFrontEndHUD.levelPanel.btnDifficult[1].transform.localPosition;
            // The hole reaches 120 to each side of the button's local position, 80 above it and
            // 100 below it. For a button at (200, -50) this gives left 80, top 30, right 320,
            // bottom -150.
            mMaskPanel.SetMaskRect(pos.x - 120f, pos.y + 80f, pos.x + 120f, pos.y - 100f);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.levelPanel.btnDifficult[1].transform.localPosition;
            // The bubble is anchored by its bottom-left corner, 50 above the button's position.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_SelectHard, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(pos.x, pos.y + 50f, 0f));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.levelPanel.btnDifficult[1]);
        }
        mCurrentPhase = HardUsagePhase.PHASE_TipsSelectHard;
    }

    /// <summary>
    /// Runs after a 1 s delay. It clears the previous step, then highlights the current level item.
    /// </summary>
    private void Tutorial_SelectLevel()
    {
        ResetUIPanelWidget();

        if (mFrontEndHUD.levelPanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.curLevelItem == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        UIDragScrollView ds = mFrontEndHUD.levelPanel.curLevelItem.GetComponent<UIDragScrollView>();
        // Turns off the scroll view that the level item drags, so the item stays under the hole.
        // Tutorial_ClickTiaoZhan turns it back on.
        if (ds != null && ds.scrollView != null)
        {
            ds.scrollView.enabled = false;
        }
        if (!HighlightUIWidget(mFrontEndHUD.levelPanel.curLevelItem.transform))
        {
            Tutorial_ErrorClose();
            return;
        }
        UIWidget widget = mFrontEndHUD.levelPanel.curLevelItem.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null)
        {
            // 使用Mask类的接口设置遮罩镂空区域 
            Vector3[] corners = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corners[0].x - 40);
            int top = Mathf.RoundToInt(corners[1].y);
            int right = Mathf.RoundToInt(corners[2].x + 20);
            int bottom = Mathf.RoundToInt(corners[3].y - 40);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.levelPanel.curLevelItem.transform.localPosition;
            // The bubble's top-left corner sits 10 left of and 100 below the item's local
            // position.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_SelectLevel, FUITutorialPaopao.Pivot.TopLeft, new Vector3(pos.x - 10f, pos.y - 100f, 0f));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.levelPanel.curLevelItem.gameObject);
        }
        mCurrentPhase = HardUsagePhase.PHASE_TipsSelectLevel;
    }

    /// <summary>
    /// Last step: highlights the level info's start button and sets PHASE_TipsEnterGame. Entering
    /// fight prepare, or choosing the cancel option, then ends the tutorial.
    /// </summary>
    private void Tutorial_ClickTiaoZhan()
    {
        if (mFrontEndHUD.levelPanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.levelInfo == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mFrontEndHUD.levelPanel.levelInfo.btnStart == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        // Gives back the scrolling that Tutorial_SelectLevel turned off.
        UIDragScrollView ds = mFrontEndHUD.levelPanel.curLevelItem.GetComponent<UIDragScrollView>();
        if (ds != null && ds.scrollView != null)
        {
            ds.scrollView.enabled = true;
        }
        if (!HighlightUIWidget(mFrontEndHUD.levelPanel.levelInfo.btnStart.transform))
        {
            Tutorial_ErrorClose();
            return;
        }
        UIWidget widget = mFrontEndHUD.levelPanel.levelInfo.btnStart.GetComponent<UIWidget>();
        if (mMaskPanel && widget != null)
        {
            Vector3[] corners = widget.GetSides(mMaskPanel.transform);
            // The hole pads the start button's sides by 20 on every edge.
            int left = Mathf.RoundToInt(corners[0].x - 20);
            int top = Mathf.RoundToInt(corners[1].y + 20);
            int right = Mathf.RoundToInt(corners[2].x + 20);
            int bottom = Mathf.RoundToInt(corners[3].y - 20);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.levelPanel.levelInfo.btnStart.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickTiaozhan, FUITutorialPaopao.Pivot.BottomRight, new Vector3(pos.x, pos.y + 50f, 0f));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.levelPanel.levelInfo.btnStart.gameObject);
        }
        mCurrentPhase = HardUsagePhase.PHASE_TipsEnterGame;
    }
}
