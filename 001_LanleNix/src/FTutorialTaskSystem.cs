/*
 * Guides the player through one scripted tour of the task system. It opens with a dialog, points
 * at the lobby task button, then at the first main-task entry, then at the award box's OK button
 * and the return button, and finally reloads the login state. TutorialReady creates or resets the
 * shared mask panel, dialog, tip bubble and finger pointer, then schedules the first step. When a
 * StepClick method succeeds, it points the finger and a bubble at one widget and sets mPhase.
 * OnFireEvent matches incoming lobby-click, task-operation and award events against mPhase and
 * schedules the next step through TimeOutFunction. Any missing widget or award error goes to
 * ErrorEndTutorial, which clears the UI before EndTutorial pauses the tutorial and marks it DONE.
 */
using UnityEngine;

public class FTutorialTaskSystem : FTutorialPhase
{
    /// <summary>
    /// Gates OnFireEvent. StepClickTaskButton sets it to PROCESSING and EndTutorial sets it to
    /// DONE; in any other status every event passes straight to the base class.
    /// </summary>
    private UsagePhaseStatus mCurPhaseStatus;

    /// <summary>
    /// Current step of the tour. Each event is acted on only in the phase that expects it, so a
    /// click in any other phase is ignored. It holds PHASE_Start, its default value, until
    /// StepClickTaskButton succeeds.
    /// </summary>
    private FTutorialTaskSystem.Phase mPhase;

    /// <summary>
    /// Holds the scroll view that StepClickTaskSection disables, and stays null until that step
    /// runs.
    /// </summary>
    private UIScrollView mLockedScrollView;

    public FTutorialTaskSystem()
    {
    }

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        // The base setup runs first. TutorialReady then builds the helpers and starts the
        // one-second wait before the opening dialog.
        base.Start(gameLevelPrefab, tutorial);
        this.TutorialReady();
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
        // These are the four keys OnFireEvent acts on, and DetachEvent removes the same four.
        base.AttachEvent();
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_TaskSystem_Operating);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_Task_AwardShow);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_GetTaskAward_Error);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_TaskSystem_Operating);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_Task_AwardShow);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_GetTaskAward_Error);
    }

    /// <summary>
    /// If the status is not PROCESSING, the event goes straight to the base handler. Otherwise the
    /// key and mPhase together choose an action, and the base handler still runs afterwards for
    /// every key, whether or not it was handled here.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1 = null, object param2 = null)
    {
        if (this.mCurPhaseStatus != UsagePhaseStatus.PROCESSING)
        {
            return base.OnFireEvent(key, param1, param2);
        }
        switch (key)
        {
            case TutorialEventDefs.Tutorial_UILOBBY_CLICK:
                // In PHASE_EnterTask only a param1 of 6 advances the tour. The guide UI is
                // cleared, the main-task tab is selected, and StepClickTaskSection runs 2.1 s
                // later. mPhase is left unchanged until that step sets it.
                if (this.mPhase == FTutorialTaskSystem.Phase.PHASE_EnterTask)
                {
                    if ((int)param1 == 6)
                    {
                        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
                        this.ResetTutorialUI();
                        this.CheckTaskTabSelect();
                        base.TimeOutFunction(2.1f, new FTutorialPhase.VoidDelegate(this.StepClickTaskSection), true);
                    }
                }
                else if (this.mPhase == FTutorialTaskSystem.Phase.PHASE_Return && (int)param1 == 7)
                {
                    // In PHASE_Return a param1 of 7 finishes the tour. EndTutorial sets PHASE_END
                    // and DONE, so later events go only to the base handler, and the login state
                    // is loaded 0.6 s later.
                    this.ResetTutorialUI();
                    if (this.mMaskPanel)
                    {
                        this.mMaskPanel.SetMaskNull();
                    }
                    this.EndTutorial();
                    base.TimeOutFunction(0.6f, new FTutorialPhase.VoidDelegate(this.StepReloadLoginState), true);
                }
                break;
            case TutorialEventDefs.Tutorial_TaskSystem_Operating:
                if (this.mPhase == FTutorialTaskSystem.Phase.PHASE_SlectTask)
                {
                    // The values 0 here and 1 below are the ordinals of Operating.OP_SelectItem
                    // and OP_AwardConfirm. Selecting writes the paused global state, sends report
                    // 4103 and moves to PHASE_WaitSlectComplete. mCurPhaseStatus stays PROCESSING,
                    // so the award events that follow are still handled.
                    if ((int)param1 == 0)
                    {
                        FGlobalMiscData.TutorialDisabled = true;
                        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
                        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT;
                        FPlayerReportMgr.SendPlayerReport(4103);
                        this.mPhase = FTutorialTaskSystem.Phase.PHASE_WaitSlectComplete;
                        this.ResetTutorialUI();
                    }
                }
                else if (this.mPhase == FTutorialTaskSystem.Phase.PHASE_AwardConfirm && (int)param1 == 1)
                {
                    this.ResetTutorialUI();
                    base.TimeOutFunction(0.4f, new FTutorialPhase.VoidDelegate(this.StepClickReturn), true);
                }
                break;
            case TutorialEventDefs.Tutorial_Task_AwardShow:
                // The award box is only accepted after a selection. The phase changes before the
                // 0.2 s delay, so a repeated award-show event does not schedule StepClickConfirm a
                // second time.
                if (this.mPhase == FTutorialTaskSystem.Phase.PHASE_WaitSlectComplete)
                {
                    this.mPhase = FTutorialTaskSystem.Phase.PHASE_AwardConfirm;
                    if (this.mMaskPanel)
                    {
                        this.mMaskPanel.HidePanel();
                    }
                    base.TimeOutFunction(0.2f, new FTutorialPhase.VoidDelegate(this.StepClickConfirm), true);
                }
                break;
            case GameLogicEventDefs.Event_GetTaskAward_Error:
                if (this.mPhase != FTutorialTaskSystem.Phase.PHASE_END)
                {
                    // An award error aborts the tour from any phase except PHASE_END.
                    this.ErrorEndTutorial();
                }
                break;
        }
        return base.OnFireEvent(key, param1, param2);
    }

    /// <summary>
    /// This is the continue callback that StepStartDialog hands to the dialog. If the current state
    /// is not the main page, or MainPageType is not 0, it first replaces the state with the main
    /// menu and waits 0.8 s rather than 0.4 s before pointing at the task button.
    /// </summary>
    public void OnDialogClickContinue()
    {
        if (this.mAssisterDialog)
        {
            this.mAssisterDialog.CloseDialog();
        }
        if (this.mMaskPanel)
        {
            this.mMaskPanel.SetMaskNull();
        }
        FFEStateBase currentState = FFEStateManager.Instance.GetCurrentState();
        if (!(currentState is FFEMainPageState) || FGlobalMiscData.MainPageType != 0)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu, null);
            base.TimeOutFunction(0.8f, new FTutorialPhase.VoidDelegate(this.StepClickTaskButton), true);
        }
        else
        {
            base.TimeOutFunction(0.4f, new FTutorialPhase.VoidDelegate(this.StepClickTaskButton), true);
        }
    }

    /// <summary>
    /// Selects the main-task tab through the panel's own toggle handler, and does nothing if the
    /// task panel is absent.
    /// </summary>
    private void CheckTaskTabSelect()
    {
        if (FFrontEndHUD.Instance.taskSysPanel != null)
        {
            FFrontEndHUD.Instance.taskSysPanel.OnTogTaskClick(FFrontEndHUD.Instance.taskSysPanel.togMainTask);
        }
    }

    /// <summary>
    /// Each helper is created under the UI camera only when missing, then put back into its empty
    /// or hidden state, so a second call reuses the existing objects. StepStartDialog follows one
    /// second later.
    /// </summary>
    private void TutorialReady()
    {
        if (this.mMaskPanel == null)
        {
            base.CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (this.mMaskPanel)
        {
            this.mMaskPanel.SetMaskNull();
        }
        if (this.mAssisterDialog == null)
        {
            base.CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (this.mAssisterDialog)
        {
            this.mAssisterDialog.CloseDialog();
        }
        if (this.mUIPaopaoTips == null)
        {
            base.CreatePaopaoTips();
        }
        if (this.mUIPaopaoTips)
        {
            this.mUIPaopaoTips.HidePaopao();
        }
        if (this.mUIFingerClick == null)
        {
            base.CreateUIFingerClick(UICamera.mainCamera.gameObject);
        }
        if (this.mUIFingerClick)
        {
            this.mUIFingerClick.Hide();
        }
        base.TimeOutFunction(1f, new FTutorialPhase.VoidDelegate(this.StepStartDialog), true);
    }

    private void StepStartDialog()
    {
        if (this.mAssisterDialog)
        {
            // The dialog's continue button drives the rest of the tour through
            // OnDialogClickContinue.
            this.mAssisterDialog.ShowDialog(300095, new FUITutorialDialog.VoidDelegate(this.OnDialogClickContinue), null);
        }
    }

    /// <summary>
    /// Each missing button or failed highlight is logged and aborts the tour. On success, the mask
    /// hole is 100 wide and 80 high around the button's local position: a button at (200, -300)
    /// gives left 150, top -260, right 250 and bottom -340, with the bubble 50 units above. This is
    /// the step that sets PROCESSING and PHASE_EnterTask, so lobby clicks start to count from here.
    /// </summary>
    private void StepClickTaskButton()
    {
        if (FFrontEndHUD.Instance.leftBottomPanel == null)
        {
            FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskButton leftBottomPanel is null.");
            this.ErrorEndTutorial();
        }
        else if (FFrontEndHUD.Instance.leftBottomPanel.ButtonTask == null)
        {
            FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskButton .leftBottomPanel.ButtonTask is null.");
            this.ErrorEndTutorial();
        }
        else
        {
            GameObject buttonTask = FFrontEndHUD.Instance.leftBottomPanel.ButtonTask;
            if (!base.HighlightUIWidget(buttonTask.transform))
            {
                FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskButton HighlightUIWidget btnTask is Error.");
                this.ErrorEndTutorial();
            }
            else
            {
                if (this.mMaskPanel)
                {
                    Vector3 localPosition = buttonTask.transform.localPosition;
                    this.mMaskPanel.SetMaskRect(localPosition.x - 50f, localPosition.y + 40f, localPosition.x + 50f, localPosition.y - 40f, 0f, 0f);
                }
                if (this.mUIPaopaoTips)
                {
                    Vector3 localPosition = buttonTask.transform.localPosition;
                    this.mUIPaopaoTips.ShowPaopao(300096, FUITutorialPaopao.Pivot.BottomRight, new Vector3(localPosition.x, localPosition.y + 50f, 0f));
                }
                if (this.mUIFingerClick)
                {
                    this.mUIFingerClick.Show(buttonTask);
                }
                this.mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                this.mPhase = FTutorialTaskSystem.Phase.PHASE_EnterTask;
            }
        }
    }

    /// <summary>
    /// Turns the main-task toggle on directly; a missing toggle is tolerated. A missing list or
    /// first item aborts the tour.
    /// </summary>
    private void StepClickTaskSection()
    {
        if (FFrontEndHUD.Instance.taskSysPanel == null)
        {
            FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskSection taskSysPanel is null.");
            this.ErrorEndTutorial();
        }
        else
        {
            if (FFrontEndHUD.Instance.taskSysPanel.togMainTask != null)
            {
                GameObject togMainTask = FFrontEndHUD.Instance.taskSysPanel.togMainTask;
                UIToggle mainTaskToggle = togMainTask.GetComponent<UIToggle>();
                if (mainTaskToggle)
                {
                    mainTaskToggle.value = true;
                }
            }
            if (FFrontEndHUD.Instance.taskSysPanel.svMainTask == null)
            {
                FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskSection taskSysPanel.svMainTask is null.");
                this.ErrorEndTutorial();
            }
            else
            {
                if (FFrontEndHUD.Instance.taskSysPanel.svMainTask.scrollView != null)
                {
                    // Scrolling is turned off so item 0 stays under the mask hole;
                    // StepClickConfirm, or an abort through ErrorEndTutorial, turns it back on.
                    FFrontEndHUD.Instance.taskSysPanel.svMainTask.scrollView.enabled = false;
                    this.mLockedScrollView = FFrontEndHUD.Instance.taskSysPanel.svMainTask.scrollView;
                }
                Transform itemByItemIndex = FFrontEndHUD.Instance.taskSysPanel.svMainTask.GetItemByItemIndex(0);
                if (itemByItemIndex == null)
                {
                    FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskSection taskSysPanel.svMainTask(0) is null.");
                    this.ErrorEndTutorial();
                }
                else if (!base.HighlightUIWidget(itemByItemIndex))
                {
                    FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskSection HighlightUIWidget is Error.");
                    this.ErrorEndTutorial();
                }
                else
                {
                    if (this.mMaskPanel)
                    {
                        Vector3 localPosition = itemByItemIndex.localPosition;
                        // The hole is 840 by 200 around item 0: an item at (0, 120) gives (-420,
                        // 220) to (420, 20), and the bubble goes to (-20, 40).
                        this.mMaskPanel.SetMaskRect(localPosition.x - 420f, localPosition.y + 100f, localPosition.x + 420f, localPosition.y - 100f, 0f, 0f);
                    }
                    if (this.mUIPaopaoTips)
                    {
                        Vector3 localPosition = itemByItemIndex.localPosition;
                        this.mUIPaopaoTips.ShowPaopao(300097, FUITutorialPaopao.Pivot.TopRight, new Vector3(localPosition.x - 20f, localPosition.y - 80f, 0f));
                    }
                    if (this.mUIFingerClick)
                    {
                        this.mUIFingerClick.Show(itemByItemIndex.gameObject);
                    }
                    // In PHASE_SlectTask only the select operation, value 0, moves the tour on.
                    this.mPhase = FTutorialTaskSystem.Phase.PHASE_SlectTask;
                }
            }
        }
    }

    private void StepClickConfirm()
    {
        if (FFrontEndHUD.Instance.taskSysPanel == null)
        {
            FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskSection taskSysPanel is null.");
            this.ErrorEndTutorial();
        }
        else
        {
            // Re-enables scrolling through the panel's own path, so the list can move again once
            // the award step is reached.
            if (FFrontEndHUD.Instance.taskSysPanel.svMainTask != null && FFrontEndHUD.Instance.taskSysPanel.svMainTask.scrollView != null)
            {
                FFrontEndHUD.Instance.taskSysPanel.svMainTask.scrollView.enabled = true;
            }
            FTaskAwardBox fTaskAwardBox = FFrontEndHUD.Instance.taskAwardPanel;
            if (fTaskAwardBox == null)
            {
                FDebug.LogError("[FTutorialTaskSystem]:StepClickTaskSection taskSysPanel.FTaskAwardBox is null.");
                this.ErrorEndTutorial();
            }
            else if (!fTaskAwardBox.gameObject.activeSelf)
            {
                // If the award box exists but is not active, the confirm guidance is skipped and
                // the tour goes to StepClickReturn after 0.4 s.
                base.TimeOutFunction(0.4f, new FTutorialPhase.VoidDelegate(this.StepClickReturn), true);
            }
            else if (fTaskAwardBox.btnOK == null)
            {
                FDebug.LogError("[FTutorialTaskSystem]:StepClickConfirm taskSysPanel.FTaskAwardBox.btnOK is null.");
                this.ErrorEndTutorial();
            }
            else
            {
                if (this.mMaskPanel)
                {
                    // The whole mask is hidden here instead of cutting a hole. The finger and a
                    // bubble, placed 120 right and 30 above the OK button, do the pointing.
                    this.mMaskPanel.HidePanel();
                }
                if (this.mUIPaopaoTips)
                {
                    Vector3 localPosition = fTaskAwardBox.btnOK.transform.localPosition;
                    this.mUIPaopaoTips.ShowPaopao(300098, FUITutorialPaopao.Pivot.Left, new Vector3(localPosition.x + 120f, localPosition.y + 30f, 0f));
                }
                if (this.mUIFingerClick)
                {
                    this.mUIFingerClick.Show(fTaskAwardBox.btnOK);
                }
                // The event handler has already set this phase. Keeping it here means the confirm
                // operation, value 1, leads on to StepClickReturn.
                this.mPhase = FTutorialTaskSystem.Phase.PHASE_AwardConfirm;
            }
        }
    }

    private void StepClickReturn()
    {
        if (FFrontEndHUD.Instance.leftTopPanel == null)
        {
            // Failures in this step abort the tour without logging.
            this.ErrorEndTutorial();
        }
        else if (FFrontEndHUD.Instance.leftTopPanel.btnReturn == null)
        {
            this.ErrorEndTutorial();
        }
        else
        {
            Transform returnButton = FFrontEndHUD.Instance.leftTopPanel.btnReturn.transform;
            if (!base.HighlightUIWidget(returnButton))
            {
                this.ErrorEndTutorial();
            }
            else
            {
                UIWidget returnWidget = returnButton.GetComponent<UIWidget>();
                if (this.mMaskPanel && returnWidget)
                {
                    // The hole is built from the widget's side midpoints in the mask panel's space
                    // (NGUI orders them left, top, right, bottom), padded unevenly and rounded.
                    // For example, sides at x -600 and -520 and y 330 and 250 give left -730, top
                    // 340, right -490 and bottom 200.
                    Vector3[] sides = returnWidget.GetSides(this.mMaskPanel.transform);
                    int left = Mathf.RoundToInt(sides[0].x - 130f);
                    int top = Mathf.RoundToInt(sides[1].y + 10f);
                    int right = Mathf.RoundToInt(sides[2].x + 30f);
                    int bottom = Mathf.RoundToInt(sides[3].y - 50f);
                    this.mMaskPanel.SetMaskRect(left, top, right, bottom, 0f, 0f);
                }
                if (this.mUIPaopaoTips)
                {
                    Vector3 localPosition = returnButton.localPosition;
                    this.mUIPaopaoTips.ShowPaopao(300030, FUITutorialPaopao.Pivot.Left, new Vector3(localPosition.x + 70f, localPosition.y + 20f, 0f));
                }
                if (this.mUIFingerClick)
                {
                    this.mUIFingerClick.Show(FFrontEndHUD.Instance.leftTopPanel.btnReturn);
                }
                // In PHASE_Return a lobby click of 7 finishes the tour.
                this.mPhase = FTutorialTaskSystem.Phase.PHASE_Return;
            }
        }
    }

    /// <summary>
    /// Writes the same paused global tutorial state as the task-select branch, and marks this phase
    /// DONE and PHASE_END. It hides no UI itself; both of its callers clear the UI first.
    /// </summary>
    private void EndTutorial()
    {
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT;
        this.mCurPhaseStatus = UsagePhaseStatus.DONE;
        this.mPhase = FTutorialTaskSystem.Phase.PHASE_END;
    }

    /// <summary>
    /// Checks every helper before use, so it can abort from any step. It restores the highlighted
    /// widget and unlocks the remembered scroll view before hiding everything and ending the tour.
    /// </summary>
    private void ErrorEndTutorial()
    {
        this.RestoreUIWidget();
        if (this.mLockedScrollView != null)
        {
            this.mLockedScrollView.enabled = true;
        }
        if (this.mMaskPanel)
        {
            this.mMaskPanel.HidePanel();
        }
        if (this.mAssisterDialog)
        {
            this.mAssisterDialog.CloseDialog();
        }
        if (this.mUIPaopaoTips)
        {
            this.mUIPaopaoTips.HidePaopao();
        }
        if (this.mUIFingerClick)
        {
            this.mUIFingerClick.Hide();
        }
        this.EndTutorial();
    }

    /// <summary>
    /// Unlike ErrorEndTutorial, it calls SetMaskNull instead of HidePanel on the mask, leaves the
    /// scroll view alone and does not end the tour.
    /// </summary>
    private void ResetTutorialUI()
    {
        this.RestoreUIWidget();
        if (this.mMaskPanel)
        {
            this.mMaskPanel.SetMaskNull();
        }
        if (this.mAssisterDialog)
        {
            this.mAssisterDialog.CloseDialog();
        }
        if (this.mUIPaopaoTips)
        {
            this.mUIPaopaoTips.HidePaopao();
        }
        if (this.mUIFingerClick)
        {
            this.mUIFingerClick.Hide();
        }
    }

    /// <summary>
    /// This is the last step, run 0.6 s after EndTutorial. It hides the mask, then switches the
    /// front end to FFELoginState.
    /// </summary>
    private void StepReloadLoginState()
    {
        if (this.mMaskPanel)
        {
            this.mMaskPanel.HidePanel();
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFELoginState), null, null);
    }

    /// <summary>
    /// OnFireEvent compares these ordinals as plain ints. OP_ChangeTab, value 2, is not handled in
    /// this class.
    /// </summary>
    public enum Operating
    {
        OP_SelectItem,
        OP_AwardConfirm,
        OP_ChangeTab
    }

    /// <summary>
    /// The declaration order does not follow the flow, since PHASE_Return comes after PHASE_END.
    /// The code only tests phases for equality, so the order has no effect.
    /// </summary>
    private enum Phase
    {
        PHASE_Start,
        PHASE_EnterTask,
        PHASE_SlectTask,
        PHASE_WaitSlectComplete,
        PHASE_AwardConfirm,
        PHASE_END,
        PHASE_Return
    }
}
