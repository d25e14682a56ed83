/*
 * Runs a player-upgrade tutorial in two modes, chosen by the global FGlobalMiscData.TutorialPhase.
 * In the wait mode it listens for the battle-over screen. A win only advances the global phase. A
 * loss prepares hidden overlays, and after the result button is clicked it spotlights the soldier
 * button on the defeat panel before advancing. In the upgrade mode Start runs TutorialReady, which
 * opens a dialog and then spotlights menu buttons one after another, each step usually scheduled
 * with TimeOutFunction from a click event and recorded in mCurrentPhase. A missing widget or a
 * failed highlight ends the tutorial through ClosePlayerPanel, which is also the normal finish.
 */
using UnityEngine;
using System;
public class FTutorialPlayerUpgrade : FTutorialPhase
{
    //提示字符串ID
    private const int string_Waiting_ClickUpgradeID = 300031;
    /// <summary>
    /// string_StartTipsID feeds the opening dialog in StepTutorialStart; the other IDs used below
    /// feed bubble tips through ShowPaopao.
    /// </summary>
    private const int string_StartTipsID = 300032;
    private const int string_ClickTeamButtonID = 300033;
    private const int string_ClosePropertyGOID = 300037;
    private const int string_ClickReturnButtonID = 300030;

    // 当前第几步
    private PlayerUpgradeUsagePhase mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_START;
    /// <summary>
    /// Set to DONE only by Waiting_End, and never reset in this class.
    /// </summary>
    private UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.IDLE;


    //引导界面-提示窗口
    private FGameAssistantTips mUIAssistantTips = null;
    private GameObject mUIArrowTips = null;
    private float mTime = 0f;

    //内部控制器
    private FPlayerController mPlayer = null;
    /// <summary>
    /// Filled once in TutorialReady. The later steps dereference it without a null check. They rely
    /// on TutorialReady having ended the tutorial instead of scheduling any step when it is null.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD = null;
    //AttachEvent时是否挂接了等待阶段的监听
    private bool mWaitingListenersAttached = false;

    //当前已经增加的属性
    private int mCurAddPropertyCount = 0;
    /// <summary>
    /// Only the upgrade mode starts work here; in the wait mode nothing happens until
    /// EPN_OpenBattleOverTurn arrives.
    /// </summary>
    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);

        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE)
        {
            TutorialReady();
        }
      
    }
    public override void Update()
    {
        // After Waiting_End marks the phase DONE, the base update is skipped entirely, so whatever
        // the base class does each frame stops for this phase.
        if (mCurPhaseStatus == UsagePhaseStatus.DONE)
            return;


        base.Update();
        
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

    }
    public override void AttachEvent()
    {
        base.AttachEvent();
        // The mode read here is cached so DetachEvent removes exactly this set: the two
        // battle-result events in the wait mode, or the three menu click events otherwise.
        mWaitingListenersAttached = FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT;
        if (mWaitingListenersAttached)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EPN_OpenBattleOverTurn);
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EPN_ClickBattleResultButton);
        }
        else
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EPN_ClickShowTeamPanel);
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EPN_ClickPropertyInfoPanel);
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EPN_ClickInGameUIEvent);
        }
    }
    public override void DetachEvent()
    {
        base.DetachEvent();
        if (mWaitingListenersAttached)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EPN_OpenBattleOverTurn);
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EPN_ClickBattleResultButton);
        }
        else
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EPN_ClickShowTeamPanel);
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EPN_ClickPropertyInfoPanel);
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EPN_ClickInGameUIEvent);
        }
    }
    /// <summary>
    /// Listeners stay attached after the global phase changes, so each case re-checks TutorialPhase
    /// or mCurrentPhase before acting. Every event, handled or not, is then forwarded to the base
    /// handler, whose result is returned.
    /// </summary>
    public override bool OnFireEvent(UInt32 key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EPN_OpenBattleOverTurn:
                {
                    // param2 must be a boxed int and param1 a boxed bool for this event, or the
                    // unboxing casts throw InvalidCastException.
                    int type = (int)param2;
                    if (type == 1001003 && FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT)
                    {
                        Waiting_Start((bool)param1);
                    }
                }
                break;
            case FEventDefine.EPN_ClickBattleResultButton:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT)
                    {
                        // Clears the mask hole, then calls Waiting_ClickUpgrade 1.4 seconds later.
                        if (mMaskPanel)
                            mMaskPanel.SetMaskNull();
                        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_WAIT_WAITPANELANIM;
                        TimeOutFunction(1.4f, Waiting_ClickUpgrade);
                    }
                }
                break;
            case FEventDefine.EPN_ClickShowTeamPanel:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE)
                    {
                        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
                        // Clears the team-button spotlight first so only one target is highlighted
                        // when EnterPlayerUpgradePanel runs a second later.
                        ResetUIPanelWidget();

                        TimeOutFunction(1.0f, EnterPlayerUpgradePanel);
                    }
                }
                break;
            case FEventDefine.EPN_ClickPropertyInfoPanel:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE)
                    {
                        ResetUIPanelWidget();
                        TimeOutFunction(0.4f, EnterPlayerPropertyPanel);
                    }
                }
                break;
            case FEventDefine.EPN_UIConfirmPanelReset:
                {
                    // Unlike the other steps, this jumps to the close-attribute button with no
                    // delay.
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE)
                    {
                        ResetUIPanelWidget();
                        StepReturnPrePage();
                    }
                }
                break;
            case FEventDefine.EPN_ClickInGameUIEvent:
                {
                    // For this event the UI event type comes in param1, not param2.
                    int type = (int)param1;
                    //召唤部队
                    if (type == FClickUIControl.UIEventType.BUYSOLDIER)
                    {
                        // Buy-soldier finishes the tutorial only after StepReturnUIMain has
                        // recorded PHASE_RETURNUIMain; buy-soldier clicks at any other step are
                        // ignored here.
                        if (mCurrentPhase == PlayerUpgradeUsagePhase.PHASE_RETURNUIMain)
                        {
                            ClosePlayerPanel();
                        }
                    }
                    //通信兵
                    else if (type == FClickUIControl.UIEventType.SIGNALMAN && mCurrentPhase == PlayerUpgradeUsagePhase.PHASE_RETURNTEAM)
                    {
                        // Signalman advances only while StepReturnTeamPage's step is recorded,
                        // scheduling the second return-button spotlight 0.4 seconds later.
                        ResetUIPanelWidget();
                        TimeOutFunction(0.4f, StepReturnUIMain);
                    }
                }
                break;
            default:
                break;
        }
        return base.OnFireEvent(key, param1, param2);
    }
    /// <summary>
    /// Callback passed to ShowDialog in StepTutorialStart. It closes the dialog, records
    /// PHASE_START and starts the spotlight chain at the team button 0.3 seconds later.
    /// </summary>
    public void OnDialogClickBegin()
    {
        if (mAssisterDialog != null)
        {
            mAssisterDialog.CloseDialog();
        }
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_START;
        TimeOutFunction(0.3f, EnterTeamPanel);
    }
    /// <summary>
    /// Same shape as OnDialogClickBegin, but it continues at the close-attribute button step.
    /// </summary>
    public void OnDialogClickEnd()
    {
        if (mAssisterDialog != null)
        {
            mAssisterDialog.CloseDialog();
        }
        TimeOutFunction(0.3f, StepReturnPrePage);
    }
    /// <summary>
    /// A win skips the defeat walkthrough and advances the global phase at once. A loss caches the
    /// player controller, which Waiting_ClickUpgrade needs. It also creates the mask, bubble and
    /// finger if missing and keeps them hidden until the result button is clicked.
    /// </summary>
    private void Waiting_Start(bool isWin)
    {

        if (isWin)
        {
            Waiting_End();
            
        }
        else
        {
            mPlayer = FPlayerController.Instance;

            //初始化mask
            if (mMaskPanel == null)
                CreateMaskPanel(UICamera.mainCamera.gameObject);
            if (mMaskPanel)
                mMaskPanel.HidePanel();

            //泡泡提示
            if (mUIPaopaoTips == null)
                CreatePaopaoTips();
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.transform.localPosition = new Vector3(0, -100f, 0);
                mUIPaopaoTips.HidePaopao();
            }
            //手指
            if (mUIFingerClick == null)
                CreateUIFingerClick();
            if (mUIFingerClick)
                mUIFingerClick.Hide();
        }
    }
    /// <summary>
    /// Shows nothing and does not call Waiting_End when mPlayer is null, which is the case if
    /// Waiting_Start took the win branch or never ran.
    /// </summary>
    private void Waiting_ClickUpgrade()
    {
        if (mPlayer == null)
            return;
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_END;
        //高亮UI
        if (!HighlightUIWidget(mPlayer.MyHUD.fightFail.btnSoldier.transform))
        {

        }
        //mask
        if (mMaskPanel)
        {
            // The hole is a fixed 360 by 320 box centred on the button's local position instead of
            // the widget's measured sides. A button at (200, -100) gives left 20, top 60, right
            // 380, bottom -260, and the bubble is anchored at (20, -100), the hole's left edge.
            Vector3 pos = mPlayer.MyHUD.fightFail.btnSoldier.transform.localPosition;
            mMaskPanel.SetMaskRect(pos.x - 180f, pos.y + 160f, pos.x + 180f, pos.y - 160f, 0, 0);
            //泡泡提示框
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.ShowPaopao(string_Waiting_ClickUpgradeID,
                    FUITutorialPaopao.Pivot.Right,
                    new Vector3(pos.x - 180f, pos.y, 0));
            }
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mPlayer.MyHUD.fightFail.btnSoldier);
        }
        // Ends the wait mode right after the overlays are shown. The global phase moves on and
        // Update stops running the base, but nothing here hides the overlays.
        Waiting_End();
    }
    private void Waiting_End()
    {
        // Moving the global phase to TUTORIAL_PLAYERUPGRADE switches Start and AttachEvent to the
        // menu branch. DetachEvent removes the listener set that AttachEvent registered, so
        // changing the phase between attach and detach does not change which listeners are removed.
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_PLAYERUPGRADE;
        mCurPhaseStatus = UsagePhaseStatus.DONE;
    }
    /// <summary>
    /// 进入主要流程
    /// </summary>
    private void TutorialReady()
    {
        //开始教程第一个工作流程
        if (mFrontEndHUD == null)
            mFrontEndHUD = FFrontEndHUD.Instance;
        // Without the front-end HUD none of the steps can reach their buttons, so the tutorial
        // ends before any overlay is created.
        if (mFrontEndHUD == null)
        {
            FDebug.Log("[FTutorialPlayerUpgrade]:TutorialReady FFrontEndHUD is null. TutorialEnd.");
            EndTutorial();
            return;
        }
        //泡泡提示
        if (mUIPaopaoTips == null)
            CreatePaopaoTips();
        if (mUIPaopaoTips)
            mUIPaopaoTips.HidePaopao();
        //初始化mask
        if (mMaskPanel == null)
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        if (mMaskPanel)
            mMaskPanel.SetMaskNull();
        //手指
        if (mUIFingerClick == null)
            CreateUIFingerClick();
        if (mUIFingerClick)
            mUIFingerClick.Hide();
        //对话窗口初始化
        if (mAssisterDialog == null)
            CreateTutorialDialog(UICamera.mainCamera.gameObject);
        if (mAssisterDialog)
            mAssisterDialog.CloseDialog();

        // The overlays are created if missing and left hidden or cleared; only the opening dialog
        // appears, 0.3 seconds later.
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_TIPSSTART;
        TimeOutFunction(0.3f, StepTutorialStart);

        // EndTutorial sets these same three access states again.
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_PlayerPropertyUpgrade, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_LansqPropertyUpgrade, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade, FSysAccessController.AccessState.FSAS_NONE);
    }

    private void StepTutorialStart()
    {
        if (mAssisterDialog)
            mAssisterDialog.ShowDialog(string_StartTipsID, OnDialogClickBegin);
    }

    /// <summary>
    /// Pattern shared by the spotlight steps: check each link to the target, highlight it, cut a
    /// mask hole around its widget plus padding, place the bubble and finger, then record the step.
    /// Any missing link or failed highlight ends the tutorial via ClosePlayerPanel instead.
    /// </summary>
    private void EnterTeamPanel()
    {
        if(mFrontEndHUD.leftBottomPanel == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.leftBottomPanel.ButtonMainRole == null)
        {
            ClosePlayerPanel();
            return;
        }
        Transform selectObjectTransform = mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform;
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }
        //mask
        if (mMaskPanel)
        {
            UIWidget selectWidget = selectObjectTransform.GetComponent<UIWidget>();
            // GetSides gives the left, top, right and bottom side points in the mask's space, and
            // each is pushed 30 units outward. A widget spanning x -50..50 and y -20..20 yields
            // the rect (-80, 50, 80, -50).
            Vector3[] mSides = selectWidget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 30f);
            int Top = Mathf.RoundToInt(mSides[1].y + 30f);
            int Right = Mathf.RoundToInt(mSides[2].x + 30f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 30f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
        //泡泡提示框
        if (mUIPaopaoTips)
        {
            // The bubble uses the button's local position, not the mask-space sides, offset 30
            // left and 50 up.
            Vector3 pos = selectObjectTransform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickTeamButtonID,
                FUITutorialPaopao.Pivot.BottomLeft,
                new Vector3(
                    pos.x - 30f,
                    pos.y + 50f,
                    0));
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(selectObjectTransform.gameObject);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_ENTER_TEAMPANEL;
    }
    /// <summary>
    /// Only teamPanel itself is null-checked before walking down to ButtonUpgrade. The mask uses
    /// the first UIWidget found on the button or its children, and no bubble is shown for this
    /// step.
    /// </summary>
    private void EnterPlayerUpgradePanel()
    {
    

        if (mFrontEndHUD.teamPanel == null)
        {
            ClosePlayerPanel();
            return;
        }
        Transform selectObjectTransform = mFrontEndHUD.teamPanel.UITeamInfoGroup.UIMainPlayerInfo.ButtonUpgrade.gameObject.transform;
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }

        //mask
        UIWidget widget = selectObjectTransform.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] mSides = widget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 30f);
            int Top = Mathf.RoundToInt(mSides[1].y + 30f);
            int Right = Mathf.RoundToInt(mSides[2].x + 30f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 30f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(selectObjectTransform.gameObject);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_ENTER_PLAYERUPGRADE;
    }

    /// <summary>
    /// Each link of actorPanel.actorinfo.playerPropertybtn is checked first. The mask uses 40 units
    /// of padding, and no bubble is shown.
    /// </summary>
    private void EnterPlayerPropertyPanel()
    {
        if (mFrontEndHUD.actorPanel == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.actorPanel.actorinfo == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.actorPanel.actorinfo.playerPropertybtn == null)
        {
            ClosePlayerPanel();
            return;
        }
        Transform selectObjectTransform = mFrontEndHUD.actorPanel.actorinfo.playerPropertybtn.gameObject.transform;
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }
        UIWidget widget = selectObjectTransform.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] mSides = widget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 40f);
            int Top = Mathf.RoundToInt(mSides[1].y + 40f);
            int Right = Mathf.RoundToInt(mSides[2].x + 40f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 40f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
      
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(selectObjectTransform.gameObject);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_ENTER_PLAYERPROPERTY;
    }
    /// <summary>
    /// Targets the second entry of ActorRefine.NodeList but requires at least three entries; a
    /// length of 2 or less ends the tutorial. The mask frames the whole node with 50 units of
    /// padding while the finger points at its btnCriticalLevel child.
    /// </summary>
    private void EnterPlayerAddPropertyPanel()
    {
        if (mFrontEndHUD.actorPanel == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.actorPanel.ActorRefine == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.actorPanel.ActorRefine.NodeList.Length <= 2)
        {
            ClosePlayerPanel();
            return;
        }
        FUIActorPropertyUpNode propertyNode = mFrontEndHUD.actorPanel.ActorRefine.NodeList[1];
        if (propertyNode == null)
        {
            ClosePlayerPanel();
            return;
        }
        Transform parent3 = propertyNode.transform;
        Transform selectObjectTransform = parent3.FindChild("btnCriticalLevel");
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }
        if (parent3 != null)
        {
            // Disabling the row's scroll view keeps the spotlit node still under the mask hole.
            UIDragScrollView scollView = parent3.GetComponent<UIDragScrollView>();
            if (scollView != null && scollView.scrollView != null)
            {
                scollView.scrollView.enabled = false;
            }
        }
        UIWidget widget = parent3.GetComponent<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] mSides = widget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 50f);
            int Top = Mathf.RoundToInt(mSides[1].y + 50f);
            int Right = Mathf.RoundToInt(mSides[2].x + 50f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 50f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(selectObjectTransform.gameObject);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_ENTER_ADDPLAYERPROPERTY;
    }

    /// <summary>
    /// Serves both as the exit for every failed step and as the finish after buy-soldier. Beyond
    /// ResetUIPanelWidget it hides the whole mask panel and closes the dialog, then hands off to
    /// EndTutorial and records PHASE_UPGRADEFINISH.
    /// </summary>
    private void ClosePlayerPanel()
    {
        ResetUIPanelWidget();

        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        EndTutorial();
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_UPGRADEFINISH;
    }
    private void StepReturnPrePage()
    {
        if (mFrontEndHUD.actorPanel == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.actorPanel.ActorRefine == null)
        {
            ClosePlayerPanel();
            return;
        }
        // The close button is found by the child path contin/BtnCloseAttrInfo under ActorRefine,
        // so renaming that hierarchy ends the tutorial here.
        Transform selectObjectTransform = mFrontEndHUD.actorPanel.ActorRefine.transform.FindChild("contin/BtnCloseAttrInfo");
        if (selectObjectTransform == null)
        {
            ClosePlayerPanel();
            return;
        }
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }
        //mask
        UIWidget widget = selectObjectTransform.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] mSides = widget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 30f);
            int Top = Mathf.RoundToInt(mSides[1].y + 30f);
            int Right = Mathf.RoundToInt(mSides[2].x + 30f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 30f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(selectObjectTransform.gameObject);
            // Applied after Show returns, so the 90-unit shift sits on top of whatever placement
            // Show gives the finger.
            mUIFingerClick.transform.localPosition += new Vector3(90, 0, 0);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_RETURN;
    }
    /// <summary>
    /// Spotlights the top-left return button with an uneven hole: 130 units left, 10 up, 30 right
    /// and 50 down of its sides. The bubble goes 70 right and 20 up from the button with a left
    /// pivot. Recording PHASE_RETURNTEAM arms the signalman check in OnFireEvent.
    /// </summary>
    private void StepReturnTeamPage()
    {
        if (mFrontEndHUD.leftTopPanel == null)
        {
            ClosePlayerPanel();  
            return;
        }
        if (mFrontEndHUD.leftTopPanel.btnReturn == null)
        {
            ClosePlayerPanel();
            return;
        }
        Transform selectObjectTransform = mFrontEndHUD.leftTopPanel.btnReturn.gameObject.transform;
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }
        //mask
        UIWidget widget = selectObjectTransform.GetComponent<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] mSides = widget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 130f);
            int Top = Mathf.RoundToInt(mSides[1].y + 10f);
            int Right = Mathf.RoundToInt(mSides[2].x + 30f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 50f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
        //泡泡提示框
        if (mUIPaopaoTips)
        {
            Vector3 pos = selectObjectTransform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickReturnButtonID,
                FUITutorialPaopao.Pivot.Left,
                new Vector3(
                    pos.x + 70f,
                    pos.y + 20f,
                    0));
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.leftTopPanel.btnReturn);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_RETURNTEAM;
    }
    /// <summary>
    /// Same layout as StepReturnTeamPage; only the recorded step differs, and PHASE_RETURNUIMain
    /// arms the buy-soldier check that closes the tutorial.
    /// </summary>
    private void StepReturnUIMain()
    {
        if (mFrontEndHUD.leftTopPanel == null)
        {
            ClosePlayerPanel();
            return;
        }
        if (mFrontEndHUD.leftTopPanel.btnReturn == null)
        {
            ClosePlayerPanel();
            return;
        }
        Transform selectObjectTransform = mFrontEndHUD.leftTopPanel.btnReturn.gameObject.transform;
        //高亮UI
        if (!HighlightUIWidget(selectObjectTransform))
        {
            ClosePlayerPanel();
            return;
        }
        //mask
        UIWidget widget = selectObjectTransform.GetComponent<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] mSides = widget.GetSides(mMaskPanel.transform);
            int Left = Mathf.RoundToInt(mSides[0].x - 130f);
            int Top = Mathf.RoundToInt(mSides[1].y + 10f);
            int Right = Mathf.RoundToInt(mSides[2].x + 30f);
            int Bottom = Mathf.RoundToInt(mSides[3].y - 50f);
            mMaskPanel.SetMaskRect(Left, Top, Right, Bottom, 0, 0);
        }
        //泡泡提示框
        if (mUIPaopaoTips)
        {
            Vector3 pos = selectObjectTransform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickReturnButtonID,
                FUITutorialPaopao.Pivot.Left,
                new Vector3(
                    pos.x + 70f,
                    pos.y + 20f,
                    0));
        }
        //手指的效果图
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.leftTopPanel.btnReturn);
        }
        //下一步
        mCurrentPhase = PlayerUpgradeUsagePhase.PHASE_RETURNUIMain;
    }
    /// <summary>
    /// Disables and pauses the tutorial, moves the global phase to TUTORIAL_BUYGRENADESWAIT, resets
    /// the three access states, and restarts the FTutorial found under the front-end HUD. The HUD
    /// check is needed because TutorialReady calls this when the HUD is missing.
    /// </summary>
    private void EndTutorial()
    {
        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYGRENADESWAIT;

        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_PlayerPropertyUpgrade, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_LansqPropertyUpgrade, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade, FSysAccessController.AccessState.FSAS_NONE);

        if (mFrontEndHUD)
        {
            FTutorial tutorialInMenu = mFrontEndHUD.GetComponentInChildren<FTutorial>();
            if (tutorialInMenu)
                tutorialInMenu.ReStart();
        }

    }
    /// <summary>
    /// Undoes the current spotlight without ending anything: it calls RestoreUIWidget, clears the
    /// mask hole and hides the bubble and finger. It runs before each click-triggered step is
    /// scheduled, so highlights do not stack.
    /// </summary>
    private void ResetUIPanelWidget()
    {
        RestoreUIWidget();
        if (mMaskPanel)
            mMaskPanel.SetMaskNull();
        if (mUIPaopaoTips)
            mUIPaopaoTips.HidePaopao();
        if (mUIFingerClick)
            mUIFingerClick.Hide();
    }

    /// <summary>
    /// Values stored in mCurrentPhase. This class compares only PHASE_RETURNTEAM and
    /// PHASE_RETURNUIMain, in OnFireEvent; the other values are assigned but never read here.
    /// </summary>
    private enum PlayerUpgradeUsagePhase
    {
        PHASE_START = 0,
        PHASE_WAIT_WAITPANELANIM,
        PHASE_TIPSSTART,
        PHASE_ENTER_TEAMPANEL,
        PHASE_ENTER_PLAYERUPGRADE,
        PHASE_ENTER_PLAYERPROPERTY,
        PHASE_ENTER_ADDPLAYERPROPERTY,
        PHASE_UPGRADEFINISH,
        PHASE_RETURN,
        PHASE_RETURNTEAM,
        PHASE_RETURNUIMain,
        PHASE_END,
    }
}
