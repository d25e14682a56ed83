/*
 * Drives a guided front-end tutorial. It leads the player from the main page through the team
 * panel into the main weapon's level-up screen, then its quality-raise screen, and back out to the
 * main page. Each Step method highlights one button, cuts a hole in the mask panel around it,
 * shows a bubble tip and a pointing finger, and records the phase it waits in; no step advances by
 * itself. OnFireEvent passes weapon UI operations to HandleWeaponUpgradeOp, which acts only when
 * mCurrentPhase matches the step that armed it, then clears the overlay and schedules the next
 * Step through TimeOutFunction. A missing widget or failed highlight ends the whole flow through
 * CloseTutorialPanel, which also sets PHASE_END so later operations are ignored.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// The overlay helpers (mMaskPanel, mUIPaopaoTips, mUIFingerClick, mAssisterDialog),
/// TimeOutFunction, HighlightUIWidget and RestoreUIWidget are used here without being declared in
/// this class; this class only decides when each one is shown and where.
/// </summary>
public class FTutorialWeaponUpgrade : FTutorialPhase
{
    /// <summary>
    /// Operations reported through FEP_WeaponUpgradeUIOp. OnFireEvent unboxes param1 as an int and
    /// casts it to this enum, so reordering the members changes which operation a given int maps
    /// to. TWOP_ERROR closes the tutorial in any live phase. TWOP_NONE, TWOP_Start_UpQuality and
    /// unknown values fall through to the default case and do nothing.
    /// </summary>
    public enum WeaponOp
    {
        TWOP_NONE = 0,

        TWOP_OpenWeaponPanel,              // UI打开
        TWOP_OpenWeaponUpgrade,            // 打开升级界面
        TWOP_Click_AutoAddProp,            // 一键addupgrade点击
        TEOP_Click_ManualAddProp,          // 手动添加消耗道具
        TWOP_Click_SelectWeapon,           // 选择武器
        TWOP_Click_Upgrade,                // 确定升级
        TWOP_Click_CloseUpgrade,           // 关闭升级
        TWOP_Start_UpQuality,              // 武器鉴定开始
        TWOP_OpenUpQuality,                // 鉴定弹板打开
        TWOP_Click_EnsureUpProp,           // 提交鉴定道具
        TWOP_Click_UpBtn,                  // 打开预览界面
        TWOP_Click_UpQuality,              // 鉴定
        TWOP_Click_UpQualityCancel,        // 取消鉴定
        TWOP_Click_CloseUpQuality,         // 关闭鉴定

        TWOP_Click_ReturnBack,             // 返回上层

        TWOP_ERROR,
    }

    /// <summary>
    /// Declaration order matters. OnFireEvent accepts weapon UI operations only while the phase is
    /// strictly after PHASE_START and before PHASE_END, so both ends mean operations are dropped.
    /// Any new phase must sit between them to be able to react.
    /// </summary>
    private enum WeaponUpgradeUsagePhase
    {
        PHASE_START = 0,
        PHASE_WAIT_WAITPANELANIM,
        PHASE_TIPSSTART,
        PHASE_ENTERTEAM,
        PHASE_ENTERWEAPONPANEL,
        PHASE_ENTERUPGRADE,
        PHASE_AUTOUPGRADE,
        PHASE_CLICKUPGRADE,
        PHASE_CLOSEUPGRADE,
        PHASE_UPQUALITYSTART,
        PHASE_ENTERUPQUALITY,
        PHASE_CLICKAUTOUPQUALITY,
        PHASE_CLICKMANUALUPQUALITY,
        PHASE_CLICKUPQUALITY,
        PHASE_CLOSEUPQUALITY,
        PHASE_RETURN,
        PHASE_RETURNTEAM,
        PHASE_RETURNMAIN,

        PHASE_END,
    }

    /// <summary>
    /// Text ids passed to ShowPaopao and ShowDialog. Several share a value (300023 twice, 300030
    /// twice), so changing one constant does not change the others that use the same text.
    /// </summary>
    private const int string_Waiting_ClickUpgradeID = 300023;			// 武器升级提示点击升级

    private const int string_StartTipsID = 300023;				// 武器升级提示对话
    private const int string_ClickTeamButtonID = 300024;		// 点击阵容按钮
    private const int string_ClickOpenUpgradeID = 300026;			// 点击主武器
    private const int string_ClickAutoUpgradeID = 300027;		// 点击一键升级
    private const int string_ClickUpgradeID = 300028;			// 点击升级
    private const int string_ClickReturnID = 300030;			// 点击返回

    private const int string_StartUpQuality = 300091;			// 点击提升品质对话

    private const int string_ClickAutoUpQuality = 300092;		// 点击一键鉴定
    private const int string_ClickUpQuality = 300093;			// 点击品质升级
    private const int string_ClickCloseUpQuality = 300030;		// 关闭品质升级

    private const int string_ClickStartUpQuality = 300077;      // 点击鉴定按钮    

    private const int string_ClickChooseWeaponID = 300078;		// 点击选择武器

    /// <summary>
    /// Read by every case of HandleWeaponUpgradeOp. Most Step methods set it as their last line,
    /// only after all their checks pass, so a step that bails out leaves PHASE_END behind through
    /// CloseTutorialPanel.
    /// </summary>
    private WeaponUpgradeUsagePhase mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_START;		        // 当前处于哪个阶段
    /// <summary>
    /// Only Waiting_End sets DONE, and from then on Update no longer forwards to base.Update.
    /// </summary>
    private UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.IDLE;							// 当前阶段状态

    /// <summary>
    /// Assigned only in Waiting_Start; Waiting_ClickUpgrade reads MyHUD from it, so it depends on
    /// Waiting_Start having run first.
    /// </summary>
    private FPlayerController mPlayer = null;                                                  // 玩家变量
    /// <summary>
    /// Cached by TutorialReady. The Step methods dereference it without a null check, so they
    /// depend on TutorialReady having found the HUD.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD = null;                                                  // 前端界面

    public FTutorialWeaponUpgrade()
    {
    }

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);

        // Apart from base.Start, nothing happens unless the global tutorial phase already equals
        // TUTORIAL_WEAPONUPGRADE.
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONUPGRADE)
        {
            TutorialReady();
        }
    }

    public override void Update()
    {
        // Once Waiting_End has marked this phase DONE, the base per-frame logic is skipped for
        // good.
        if (mCurPhaseStatus == UsagePhaseStatus.DONE)
            return;

        base.Update();
    }
    

    // 析构
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    // 绑定
    public override void AttachEvent()
    {
        // These three keys must match the cases in OnFireEvent, and DetachEvent removes the same
        // three.
        base.AttachEvent();

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEP_FEUIOpenPanel);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEP_WeaponUpgradeUIOp);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEP_FEUIClosePanel);
    }

    // 解绑
    public override void DetachEvent()
    {
        base.DetachEvent();

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEP_FEUIOpenPanel);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEP_WeaponUpgradeUIOp);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEP_FEUIClosePanel);
    }

    // 处理绑定的消息
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // Reacts to any panel opening, not only the team panel, and does not look at
            // mCurrentPhase. The only gate is the global phase, which EndTutorial moves away from
            // TUTORIAL_WEAPONUPGRADE; after that, further panel opens are ignored.
            case FEventDefine.FEP_FEUIOpenPanel:    // 打开一些UI
                // 如果是武器升级指引
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONUPGRADE)
                {
                    FGlobalMiscData.Instance.IsShowUITutorialTips = true;
                    ResetUIPanelWidget();
                    // The weapon-panel step runs 0.4 seconds after the panel-open event, not
                    // during it. Its own checks close the tutorial if the team panel's widgets are
                    // still missing at that point.
                    TimeOutFunction(0.4f, StepEnterWeaponPanel);
                }
                break;
            case FEventDefine.FEP_WeaponUpgradeUIOp:           // 武器升级UI操作
                // Strict bounds: operations that arrive at PHASE_START (before the first button is
                // armed) or at PHASE_END (after a close, or in the gap after
                // TWOP_Click_CloseUpQuality) are dropped.
                if (mCurrentPhase > WeaponUpgradeUsagePhase.PHASE_START && mCurrentPhase < WeaponUpgradeUsagePhase.PHASE_END)
                {
                    // param1 must be a boxed int. The inner cast unboxes it, so a boxed value of
                    // any other type throws InvalidCastException here.
                    WeaponOp wOp = (WeaponOp)(int)param1;
                    HandleWeaponUpgradeOp(wOp);
                }
                break;
            case FEventDefine.FEP_FEUIClosePanel:   //关闭一些UI
                // The tutorial finishes normally only when the upgrade menu closes while the flow
                // waits at PHASE_RETURNMAIN, the last return step.
                if ((FEUIClosePanelEnumType)param1 == FEUIClosePanelEnumType.FEPET_Weapon_UpgradeMenu
                    && mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_RETURNMAIN)
                {
                    CloseTutorialPanel();
                }
                break;
        }

        // Every key, handled or not, still reaches the base handler, and the base result is what
        // this method returns.
        return base.OnFireEvent(key, param1, param2);
    }

    #region 外部推动指引

    //武器升级指引开始
    public void OnDialogClickBegin()
    {
        // Callback of the opening dialog shown by StepTutorialStart. Resetting to PHASE_START also
        // blocks weapon UI operations until StepEnterTeamPanel arms the first button.
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_START;

        FFEStateBase fState = FFEStateManager.Instance.GetCurrentState();
        if (fState != null)
        {
            // If the front end is not on the main page, it is switched there and the highlight
            // waits 0.8 seconds instead of 0.3. A null current state takes the shorter path.
            if (!(fState is FFEMainPageState))
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu);
                TimeOutFunction(0.8f, StepEnterTeamPanel);
                return;
            }
        }
        TimeOutFunction(0.3f, StepEnterTeamPanel);
    }

    //武器升级指引升级结束
    public void OnDialogClickUpgradeEnd()
    {
        // Callback of the dialog shown by StepWeaponUpgradeEnd. The quality branch continues with
        // the manual consume-slot step, not the one-click add.
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        TimeOutFunction(0.3f, StepClickAddUpQuality);
    }

    //武器升级指引强化结束
    public void OnDialogClickUpQualityEnd()
    {
        // Closes the dialog and moves straight to the first return-button step after 0.3 seconds.
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        TimeOutFunction(0.3f, StepReturnPrePage);
    }


    #endregion

    #region 指引阶段

    #region 1等级开启的武器升级指引
    // 进入此步骤 开启玩家操作
    private void Waiting_Start(bool isWin)
    {
        // With isWin true it only records the global phase through Waiting_End. Otherwise it
        // captures the player and makes sure the mask, bubble and finger exist but start hidden;
        // Waiting_ClickUpgrade shows them.
        if (isWin)
        {
            Waiting_End();
        }
        else
        {
            mPlayer = FPlayerController.Instance;

            if (mMaskPanel == null)
            {
                CreateMaskPanel(UICamera.mainCamera.gameObject);
            }
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
            if (mUIPaopaoTips == null)
            {
                CreatePaopaoTips();
            }
            if (mUIPaopaoTips)
            {
                // The bubble is parked 100 units below centre while hidden. Waiting_ClickUpgrade
                // later gives ShowPaopao its own position.
                mUIPaopaoTips.transform.localPosition = new Vector3(0, -100.0f, 0);
                mUIPaopaoTips.HidePaopao();
            }
            if (mUIFingerClick == null)
            {
                CreateUIFingerClick(null);
            }
            if (mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }
        }
    }

    private void Waiting_ClickUpgrade()
    {
        // PHASE_END is set first, so weapon UI operations stay ignored while the fight-fail gun
        // button is highlighted.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_END;

        HighlightUIWidget(mPlayer.MyHUD.fightFail.btnGun.transform);
        if (mMaskPanel)
        {
            Vector3 pos1 = mPlayer.MyHUD.fightFail.btnGun.transform.localPosition;
            // The hole is a 360 by 320 box centred on the button. For a button at (0, 0) the rect
            // is left -180, top 160, right 180, bottom -160, and the bubble is anchored on its
            // right edge at x 180.
            mMaskPanel.SetMaskRect(pos1.x - 180f, pos1.y + 160f, pos1.x + 180f, pos1.y - 160f);
            if (mUIPaopaoTips)
            {
                mUIPaopaoTips.ShowPaopao(string_Waiting_ClickUpgradeID, FUITutorialPaopao.Pivot.Left,
                    new Vector3(pos1.x + 180f, pos1.y, 0));
            }
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mPlayer.MyHUD.fightFail.btnGun);
        }
        // The global phase is recorded at once, without waiting for a click, so a later Start call
        // finds TUTORIAL_WEAPONUPGRADE and runs TutorialReady.
        Waiting_End();
    }

    private void Waiting_End()
    {
        // This is the global value that Start and the FEP_FEUIOpenPanel case both test.
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONUPGRADE;
        mCurPhaseStatus = UsagePhaseStatus.DONE;
    }
    #endregion


    #region 武器升级指引

    private void TutorialReady()
    {
        // Entry point of the guided flow. Without a front-end HUD nothing can be highlighted, so
        // it ends through EndTutorial alone and does not call tutorial.StopTutorial the way
        // CloseTutorialPanel does.
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }
        if (mFrontEndHUD == null)
        {
            FDebug.Log("[FTutorialWeaponUpgrade]:TutorialReady FFrontEndHUD is null. TutorialEnd.");
            EndTutorial();
            return;
        }

        // CheckWeaponUpgrade needs IsCanUpLevelQuality to return 0 and CheckWeaponQuality needs 1,
        // so for the same result at most one branch of the flow applies. When neither applies, the
        // tutorial closes before any overlay is created.
        if (!CheckWeaponUpgrade() && !CheckWeaponQuality()) // 升级和鉴定条件都不满足的话
        {
            CloseTutorialPanel();
            return;
        }

        // Each overlay helper is created on first use and then reset to hidden or an empty mask,
        // so a rerun reuses the existing objects.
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
            CreateUIFingerClick(null);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, false);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }

        // PHASE_TIPSSTART is inside the live range, so operations already reach
        // HandleWeaponUpgradeOp while the opening dialog shows. No case matches this phase,
        // though, so only TWOP_ERROR has an effect here.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_TIPSSTART;

        TimeOutFunction(0.3f, StepTutorialStart);

        // 禁用打开主武器升级界面和打开强化界面
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponUpgrade, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponUpQulity, FSysAccessController.AccessState.FSAS_NONE);
    }

    //武器升级
    private void StepTutorialStart()
    {
        // Shows the opening dialog with the assister icon; a click calls OnDialogClickBegin. If
        // the dialog was never created, the flow stays at PHASE_TIPSSTART.
        if (mAssisterDialog)
        {
            mAssisterDialog.SetDialogIcon(true);
            mAssisterDialog.ShowDialog(string_StartTipsID, OnDialogClickBegin, null);
        }
    }

    private void StepEnterTeamPanel()
    {
        // The first highlighted button is the main-role button on the left-bottom panel. Its click
        // is detected by the FEP_FEUIOpenPanel case in OnFireEvent, not by a weapon UI operation.
        if (mFrontEndHUD.leftBottomPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.leftBottomPanel.ButtonMainRole == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }
        if (mMaskPanel)
        {
            UIWidget widget = btn.GetComponent<UIWidget>();
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            // NGUI GetSides returns the midpoints of the left, top, right and bottom edges in the
            // mask's space. Each edge is pushed 30 units outward and rounded: sides at x -50, y
            // 20, x 50, y -20 give the rect -80, 50, 80, -50.
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            // The bubble is placed from the button's localPosition, which is relative to its own
            // parent rather than to the mask. It is offset 30 units left and 50 up with a
            // bottom-left pivot.
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickTeamButtonID, FUITutorialPaopao.Pivot.BottomLeft,
                new Vector3(pos.x - 30.0f, pos.y + 50.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
        }

        // OnFireEvent's panel-open case moves on without checking this value; the phase matters
        // only for weapon UI operations.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_ENTERTEAM;
    }

    // 进入阵容界面
    private void StepEnterWeaponPanel()
    {
        // Needs the team panel's main weapon entry. It closes the tutorial if the main role has no
        // main-hand weapon with known details, as tested by CheckWeaponIsMP5.
        if (mFrontEndHUD.teamPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.teamPanel.UIWeaponGroup == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.teamPanel.UIWeaponGroup.MainWeaponInfo == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (!CheckWeaponIsMP5())    // 如果玩家没有装备主武器的话
        {
            CloseTutorialPanel();
            return;
        }

        UIButton btn = mFrontEndHUD.teamPanel.UIWeaponGroup.MainWeaponInfo.ButtonUpgrade;
        if (!HighlightUIWidget(btn.transform))
        {
            CloseTutorialPanel();
            return;
        }
        // Takes the first UIWidget among the button's children. If there is none, the mask keeps
        // the state ResetUIPanelWidget left it in.
        UIWidget widget = btn.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);            
            // Unlike the symmetric 30-unit padding used elsewhere, this rect is anchored on the
            // left and top edges only. A left edge at x 100 and a top at y 0 give left -144, top
            // 206, right 280, bottom -70. No bubble is shown in this step.
            mMaskPanel.SetMaskRect(sides[0].x - 244f, sides[1].y + 206, sides[0].x + 180, sides[1].y - 70);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
        }

        // TWOP_OpenWeaponPanel in this phase moves on to StepEnterWeaponUpgradePanel.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_ENTERWEAPONPANEL;
    }

    // 进入武器升级界面
    private void StepEnterWeaponUpgradePanel()
    {
        // Chooses between the two branches. A weapon that can be levelled gets the level-up
        // button; otherwise, if it can be quality-raised, the quality button on the same pre-panel
        // is highlighted; with neither, the tutorial closes.
        if (null == mFrontEndHUD.weaponUIUpgradePre)
        {
            CloseTutorialPanel();
            return;
        }
        if (!CheckWeaponUpgrade())  // 如果玩家无升级操作则退出，继续鉴定步骤
        {
            if (CheckWeaponQuality())
            {
                StepEnterWeaponUpQulityPanel();
            }
            else
            {
                CloseTutorialPanel();
            }
            return;
        }
        if (null == mFrontEndHUD.weaponUIUpgradePre.btnUpLvl)
        {
            CloseTutorialPanel();
            return;
        }
        // A failed highlight closes the tutorial and stops this step.
        if (!HighlightUIWidget(mFrontEndHUD.weaponUIUpgradePre.btnUpLvl.transform))
        {
            CloseTutorialPanel();
            return;
        }
        UIWidget widget = mFrontEndHUD.weaponUIUpgradePre.btnUpLvl.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.weaponUIUpgradePre.btnUpLvl.transform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickOpenUpgradeID, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(pos.x + 40.0f, pos.y + 50.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.weaponUIUpgradePre.btnUpLvl.gameObject);
        }

        // TWOP_OpenWeaponUpgrade in this phase leads to StepClickAutoUpgrade.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_ENTERUPGRADE;
    }

    // 点击一键增加消耗品 
    private void StepClickAutoUpgrade()
    {
        // Highlights the upgrade panel's one-click add button. StepClickAutoUpQuality uses the
        // same button, and the phase set here decides which step the next TWOP_Click_AutoAddProp
        // continues with.
        if (mFrontEndHUD.weaponUIUpgradePanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIUpgradePanel.btnFastAdd == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.weaponUIUpgradePanel.btnFastAdd.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickAutoUpgradeID, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(pos.x + 20.0f, pos.y + 20.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
            // The 40-unit downward shift is applied after Show and relative to where Show placed
            // the finger.
            mUIFingerClick.transform.localPosition -= new Vector3(0, 40.0f, 0);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_AUTOUPGRADE;
    }

    // 点击升级
    private void StepClickUpgrade()
    {
        // Highlights the upgrade panel's level-up button and waits at PHASE_CLICKUPGRADE, where
        // both TWOP_Click_Upgrade and TWOP_Click_CloseUpgrade are accepted.
        if (mFrontEndHUD.weaponUIUpgradePanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIUpgradePanel.btnUpLvl == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.weaponUIUpgradePanel.btnUpLvl.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickOpenUpgradeID, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(pos.x + 20.0f, pos.y + 40.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_CLICKUPGRADE;
    }

    // 关闭升级界面
    private void StepCloseUpgrade()
    {
        // Hides the mask entirely instead of cutting a hole, then points at the level popup's go
        // button. The bubble sits 30 units above the widget's top-edge midpoint, measured in the
        // mask's space.
        if (mFrontEndHUD.weaponUIPopUpLevel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIPopUpLevel.btnGo == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.weaponUIPopUpLevel.btnGo.transform;
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mUIPaopaoTips)
        {
            UIWidget widget = btn.GetComponentInChildren<UIWidget>();
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            mUIPaopaoTips.ShowPaopao(string_ClickReturnID, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(sides[1].x, sides[1].y + 30.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_CLOSEUPGRADE;
    }

    // 进入武器鉴定界面
    private void StepEnterWeaponUpQulityPanel()
    {
        // Called only from StepEnterWeaponUpgradePanel, which has already checked that
        // weaponUIUpgradePre exists, so only the button is checked here.
        if (null == mFrontEndHUD.weaponUIUpgradePre.btnUpQuality)
        {
            CloseTutorialPanel();
            return;
        }
        if (!HighlightUIWidget(mFrontEndHUD.weaponUIUpgradePre.btnUpQuality.transform))
        {
            CloseTutorialPanel();
            return;
        }
        UIWidget widget = mFrontEndHUD.weaponUIUpgradePre.btnUpQuality.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = mFrontEndHUD.weaponUIUpgradePre.btnUpQuality.transform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickStartUpQuality, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(pos.x + 40.0f, pos.y + 50.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.weaponUIUpgradePre.btnUpQuality.gameObject);
        }

        // TWOP_OpenUpQuality in this phase leads to StepWeaponUpgradeEnd, the same step the
        // level-up branch reaches after closing its popup.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_ENTERUPQUALITY;
    }

    // 武器升级对话框
    private void StepWeaponUpgradeEnd()
    {
        // Joins the two branches: it runs after the level popup closes, or after the quality panel
        // opens. Rechecking CheckWeaponQuality stops the tutorial when the weapon is not ready for
        // a quality raise.
        ResetUIPanelWidget();

        // 如果升级失败的话或者未通过鉴定，则直接退出指引
        if (!CheckWeaponQuality())
        {
            CloseTutorialPanel();
            return;
        }

        // If there is no dialog, the phase still becomes PHASE_UPQUALITYSTART.
        // HandleWeaponUpgradeOp has no case for that phase, so only TWOP_ERROR can move the flow
        // on from there.
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog(string_StartUpQuality, OnDialogClickUpgradeEnd, null);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_UPQUALITYSTART;
    }

    // 点击鉴定
    private void StepClickAutoUpQuality()
    {
        // Same button and layout as StepClickAutoUpgrade, but with the quality text.
        // PHASE_CLICKAUTOUPQUALITY sends the next one-click add on to StepClickUpQuality.
        if (mFrontEndHUD.weaponUIUpgradePanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIUpgradePanel.btnFastAdd == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.weaponUIUpgradePanel.btnFastAdd.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickAutoUpQuality, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(pos.x + 20.0f, pos.y + 20.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
            mUIFingerClick.transform.localPosition -= new Vector3(0, 40.0f, 0);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_CLICKAUTOUPQUALITY;
    }

    // 点击消耗槽
    private void StepClickAddUpQuality()
    {
        if (mFrontEndHUD.weaponUIUpgradePanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIUpgradePanel.btnFastAdd == null)
        {
            CloseTutorialPanel();
            return;
        }
        // The one-click add button is only checked for existence; the target is the first consume
        // slot, at index 0.
        Transform btn = null;
        List<FUIButton> consumeList = mFrontEndHUD.weaponUIUpgradePanel.listConsumeSlots;
        if (consumeList != null && consumeList.Count > 0)
        {
            btn = consumeList[0].transform;
        }

        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickAutoUpQuality, FUITutorialPaopao.Pivot.BottomLeft,
                new Vector3(pos.x - 10.0f, pos.y + 40.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
            mUIFingerClick.transform.localPosition -= new Vector3(0, 10.0f, 0);
        }

        // PHASE_CLICKMANUALUPQUALITY covers three operations in turn. The manual add opens weapon
        // selection, selecting a weapon shows the confirm button, and confirming moves to the
        // quality button. None of the steps they trigger changes the phase.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_CLICKMANUALUPQUALITY;
    }

    // 选择武器界面
    private void StepSelectWeapon()
    {
        // Runs 1.3 seconds after the manual add. It also closes the tutorial when the selection
        // pane exists but is inactive.
        if (mFrontEndHUD.uiStorageSelectPane == null || !mFrontEndHUD.uiStorageSelectPane.gameObject.activeSelf)
        {
            CloseTutorialPanel();
            return;
        }
        if (null == mFrontEndHUD.uiStorageSelectPane.ListScrollView)
        {
            CloseTutorialPanel();
            return;
        }
        // Slot 0 of the scroll list is the slot the finger will point at.
        Transform btn = mFrontEndHUD.uiStorageSelectPane.ListScrollView.GetItemByItemIndex(0);
        if (null == btn)
        {
            CloseTutorialPanel();
            return;
        }

        // 将mp5k武器换到第一格
        int resId = 0;
        // Finds the first weapon in the all-weapons tab whose iResId is 101007 and keeps its iId
        // in resId. A value of 0 means none was found, and the swap below is skipped.
        List<int> weaponGID = mFrontEndHUD.uiStorageSelectPane.GetWeaponListByType(FUIStorageSelectPanel.WeaponTabType.Weapon_All);
        if (weaponGID != null)
        {
            for (int i = 0; i < weaponGID.Count; i++)
            {
                var weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(weaponGID[i]);
                if (null != weaponDetail && weaponDetail.iResId == 101007)            // mp5k
                {
                    resId = weaponDetail.iId;
                    break;
                }
            }
        }
        if (resId > 0)
        {
            // When slot 0 holds another weapon, the slot showing resId takes slot 0's weapon and
            // slot 0 takes resId. For example, if slot 0 shows 12 and slot 3 shows 40 and resId is
            // 40, slot 3 ends up showing 12 and slot 0 showing 40. If no slot shows resId, needSet
            // stays false and nothing changes.
            FUIStorageWeaponSlot selectLevel = btn.GetComponent<FUIStorageWeaponSlot>();
            if (selectLevel && selectLevel.mWeaponGID != resId)
            {
                bool needSet = false;
                List<Transform> paneSlots = mFrontEndHUD.uiStorageSelectPane.ListScrollView.GetItemList();
                if (paneSlots != null)
                {
                    for (int i = 0; i < paneSlots.Count; i ++)
                    {
                        FUIStorageWeaponSlot slot = paneSlots[i].GetComponent<FUIStorageWeaponSlot>();
                        if(null == slot)
                        {
                            continue;
                        }
                        if (slot.mWeaponGID == resId)
                        {
                            slot.SetWeaponInfo(selectLevel.mWeaponGID, true, 0);
                            needSet = true;
                            break;
                        }
                    }
                }
                if (needSet)
                {
                    selectLevel.SetWeaponInfo(resId, true, 0);          // mp5
                }
            }
        }
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }            

        Vector3 pos = btn.transform.localPosition;
        if (mMaskPanel)
        {
            // A fixed 420 by 240 hole centred on the slot, with the bubble 180 units to its right.
            mMaskPanel.SetMaskRect(pos.x - 210, pos.y + 120, pos.x + 210, pos.y - 120);
        }

        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.ShowPaopao(string_ClickChooseWeaponID, FUITutorialPaopao.Pivot.Left,
                new Vector3(pos.x + 180, pos.y, 0));
        }
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(btn.gameObject);
        }

        // Disabling the scroll view keeps the highlighted first slot under the finger.
        // StepClickConfirm enables a scroll view again afterwards.
        UIDragScrollView uiDrag = btn.GetComponent<UIDragScrollView>();
        if (uiDrag != null && uiDrag.scrollView != null)
        {
            uiDrag.scrollView.enabled = false;
        }
    }

    // 确认消耗武器
    private void StepClickConfirm()
    {
        // First re-enables scrolling, looking up UIDragScrollView on the list's own transform.
        // Then it highlights the up-quality sub-panel's confirm button inside a 200 by 100 hole.
        if (mFrontEndHUD.uiStorageSelectPane == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform button = mFrontEndHUD.uiStorageSelectPane.ListScrollView.transform;
        if (button != null)
        {
            UIDragScrollView uiDrag = button.GetComponent<UIDragScrollView>();
            if (uiDrag != null && uiDrag.scrollView != null)
            {
                uiDrag.scrollView.enabled = true;
            }
        }
        if (mFrontEndHUD.uiStorageSelectPane.SelectUpQualityPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.uiStorageSelectPane.SelectUpQualityPanel.ConfirmBtn == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.uiStorageSelectPane.SelectUpQualityPanel.ConfirmBtn.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }
        Vector3 pos = btn.transform.localPosition;
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskRect(pos.x - 100, pos.y + 50, pos.x + 100, pos.y - 50);
        }
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(btn.gameObject);
        }
    }

    // 正式鉴定武器
    private void StepClickUpQuality()
    {
        // Reached from the one-click add, from confirming the consumed weapon, and again after a
        // cancel. The quality check runs after the highlight, so a weapon that can no longer be
        // raised closes the tutorial even though its button was just highlighted.
        if (mFrontEndHUD.weaponUIUpgradePanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIUpgradePanel.btnUpQuality == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.weaponUIUpgradePanel.btnUpQuality.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }
        if (!CheckWeaponQuality())
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 30.0f);
            int top = Mathf.RoundToInt(sides[1].y + 30.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 30.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickUpQuality, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(pos.x + 80.0f, pos.y + 50.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
            // Unlike the other steps, this sets the finger's localPosition outright to (40, 0, 0)
            // after Show, rather than shifting it from where Show placed it.
            mUIFingerClick.transform.localPosition = new Vector3(40.0f, 0, 0);
        }

        // TWOP_Click_UpBtn in this phase only clears the overlay and keeps the phase, so a
        // following TWOP_Click_UpQuality or TWOP_Click_UpQualityCancel still matches.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_CLICKUPQUALITY;
    }

    // 关闭武器鉴定界面
    private void StepCloseUpQuality()
    {
        // Scheduled right after the quality raise, by which time EndTutorial has already changed
        // the global flags. It still points at the quality popup's go button, with the mask
        // hidden.
        if (mFrontEndHUD.weaponUIPopUpQuality == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.weaponUIPopUpQuality.btnGo == null)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.weaponUIPopUpQuality.btnGo.transform;
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mUIPaopaoTips)
        {
            UIWidget widget = btn.GetComponentInChildren<UIWidget>();
            if (widget)
            {
                // With a widget, the bubble sits 30 units above the top-edge midpoint in mask
                // space. Without one, it falls back to 50 units above the button's localPosition.
                Vector3[] sides = widget.GetSides(mMaskPanel.transform);
                mUIPaopaoTips.ShowPaopao(string_ClickCloseUpQuality, FUITutorialPaopao.Pivot.BottomRight,
                    new Vector3(sides[1].x, sides[1].y + 30.0f, 0));
            }
            else
            {
                Vector3 pos = btn.transform.localPosition;
                mUIPaopaoTips.ShowPaopao(string_ClickCloseUpQuality, FUITutorialPaopao.Pivot.BottomRight,
                    new Vector3(pos.x, pos.y + 50.0f, 0));
            }
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btn.gameObject);
            // The finger is set outright to (0, 33, 0) after Show.
            mUIFingerClick.transform.localPosition = new Vector3(0, 33f, 0);
        }

        // TWOP_Click_CloseUpQuality in this phase starts the return steps.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_CLOSEUPQUALITY;
    }

    // 返回前一级页面
    private void StepReturnPrePage()
    {
        // First of three return steps that share the left-top return button. Each one requires the
        // page it expects to be active, here the upgrade panel; if the player left by another
        // route, the tutorial closes.
        if (mFrontEndHUD.leftTopPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.leftTopPanel.btnReturn == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.weaponUIUpgradePanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (!FFrontEndHUD.Instance.weaponUIUpgradePanel.gameObject.activeSelf)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.leftTopPanel.btnReturn.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponent<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            // The return hole is stretched 130 units left and 50 down but only 10 up and 30 right.
            // Sides at x -50, y 20, x 50, y -20 give left -180, top 30, right 80, bottom -70.
            int left = Mathf.RoundToInt(sides[0].x - 130.0f);
            int top = Mathf.RoundToInt(sides[1].y + 10.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 50.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickReturnID, FUITutorialPaopao.Pivot.Left,
                new Vector3(pos.x + 70.0f, pos.y + 20.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.leftTopPanel.btnReturn);
        }
        // TWOP_Click_ReturnBack now leads to StepReturnTeamPage. The same operation at
        // PHASE_RETURNTEAM leads to StepReturnMainPage instead.
        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_RETURN;
    }

    // 返回阵容界面
    private void StepReturnTeamPage()
    {
        // Expects the upgrade pre-panel to be the active page after the first return.
        ResetUIPanelWidget();

        if (mFrontEndHUD.leftTopPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.leftTopPanel.btnReturn == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.weaponUIUpgradePre == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (!FFrontEndHUD.Instance.weaponUIUpgradePre.gameObject.activeSelf)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.leftTopPanel.btnReturn.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponent<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 130.0f);
            int top = Mathf.RoundToInt(sides[1].y + 10.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 50.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickReturnID, FUITutorialPaopao.Pivot.Left,
                new Vector3(pos.x + 70.0f, pos.y + 20.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.leftTopPanel.btnReturn);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_RETURNTEAM;
    }

    // 返回主界面
    private void StepReturnMainPage()
    {
        // Expects the team panel to be active. From PHASE_RETURNMAIN the flow ends on the
        // upgrade-menu close event in OnFireEvent, not on another operation.
        if (mFrontEndHUD.leftTopPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.leftTopPanel.btnReturn == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.teamPanel == null)
        {
            CloseTutorialPanel();
            return;
        }
        if (!FFrontEndHUD.Instance.teamPanel.gameObject.activeSelf)
        {
            CloseTutorialPanel();
            return;
        }
        Transform btn = mFrontEndHUD.leftTopPanel.btnReturn.transform;
        if (!HighlightUIWidget(btn))
        {
            CloseTutorialPanel();
            return;
        }

        UIWidget widget = btn.GetComponent<UIWidget>();
        if (mMaskPanel && widget)
        {
            Vector3[] sides = widget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(sides[0].x - 130.0f);
            int top = Mathf.RoundToInt(sides[1].y + 10.0f);
            int right = Mathf.RoundToInt(sides[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(sides[3].y - 50.0f);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = btn.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickReturnID, FUITutorialPaopao.Pivot.Left,
                new Vector3(pos.x + 70.0f, pos.y + 20.0f, 0));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.leftTopPanel.btnReturn);
        }

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_RETURNMAIN;
    }

    // 关闭结束指引
    private void CloseTutorialPanel()
    {
        // The common exit for every failure and for the final close. It clears the overlay,
        // applies EndTutorial's flags, and sets PHASE_END so OnFireEvent drops later weapon UI
        // operations.
        ResetUIPanelWidget();
        if(mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        EndTutorial();

        mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_END;

        // Within this class, StopTutorial is called only here; EndTutorial alone, as in
        // TutorialReady or after a quality raise, does not call it.
        if (tutorial != null)
        {
            tutorial.StopTutorial();
        }
    }

    //结束指引
    private void EndTutorial()
    {
        // Moving the global phase away from TUTORIAL_WEAPONUPGRADE stops Start and the panel-open
        // case from restarting the flow. mCurrentPhase is left as it is, so the close and return
        // steps after a quality raise keep working.
        FGlobalMiscData.TutorialDisabled = true;        // 是否禁用 TutorialEnd
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT;

        // 解绑打开主武器升级界面和强化界面
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponUpgrade, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponUpQulity, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_Storage_Lock, FSysAccessController.AccessState.FSAS_NONE);
    }

    #region other interface

    // 复位界面的状态
    private void ResetUIPanelWidget()
    {
        // Called before each scheduled step, so the previous highlight is undone and no bubble or
        // finger remains during the delay. It calls SetMaskNull instead of the HidePanel that
        // CloseTutorialPanel uses.
        RestoreUIWidget();

        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if(mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
    }

    // 处理武器升级操作
    private void HandleWeaponUpgradeOp(WeaponOp op)
    {
        // Each case acts only in the phase its arming step set, so a click in any other phase is
        // ignored. Most cases reset the overlay and schedule the next step after 0.4 seconds. The
        // phase changes only when that step runs, so a repeat of the same operation during the
        // delay schedules the step a second time.
        switch (op)
        {
            case WeaponOp.TWOP_OpenWeaponPanel:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_ENTERWEAPONPANEL)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepEnterWeaponUpgradePanel);
                }
                break;
            case WeaponOp.TWOP_OpenWeaponUpgrade:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_ENTERUPGRADE)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepClickAutoUpgrade);
                }
                break;
            case WeaponOp.TWOP_Click_AutoAddProp:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_AUTOUPGRADE)
                {
                    // Reports progress before advancing. The same operation is also accepted at
                    // PHASE_CLICKAUTOUPQUALITY, with a different report id and a different next
                    // step.
                    FPlayerReportMgr.SendPlayerReport((int)forEndPostStrengthenGuide.etypeAddProp);    // 武器升级一键消耗品
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepClickUpgrade);
                }
                else if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKAUTOUPQUALITY)
                {
                    FPlayerReportMgr.SendPlayerReport((int)forEndPostStrengthenGuide.etypeAddPropAfterStrengthen);    // 武器鉴定一键消耗品
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepClickUpQuality);
                }
                break;
            case WeaponOp.TEOP_Click_ManualAddProp:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKMANUALUPQUALITY)
                {
                    ResetUIPanelWidget();
                    // A 1.3 second delay, the longest here, before StepSelectWeapon inspects the
                    // selection pane.
                    TimeOutFunction(1.3f, StepSelectWeapon);
                }
                break;
            case WeaponOp.TWOP_Click_SelectWeapon:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKMANUALUPQUALITY)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepClickConfirm);
                }
                break;
            case WeaponOp.TWOP_Click_EnsureUpProp:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKMANUALUPQUALITY)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepClickUpQuality);
                }
                break;
            case WeaponOp.TWOP_Click_Upgrade:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKUPGRADE)
                {
                    FPlayerReportMgr.SendPlayerReport((int)forEndPostStrengthenGuide.etypeUpgradSucess);          // 武器升级
                    ResetUIPanelWidget();

                    // No step is scheduled and the phase stays PHASE_CLICKUPGRADE. The finger only
                    // moves to the level popup's go button, and TWOP_Click_CloseUpgrade in the
                    // same phase then continues the flow.
                    if (null != mFrontEndHUD._weaponUIPopUpLevel && null != mFrontEndHUD.weaponUIPopUpLevel.btnGo
                        && mUIFingerClick)
                    {
                        mUIFingerClick.Show(mFrontEndHUD.weaponUIPopUpLevel.btnGo.gameObject);
                    }
                }
                break;
            case WeaponOp.TWOP_Click_CloseUpgrade:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKUPGRADE)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepWeaponUpgradeEnd);
                }
                break;
            case WeaponOp.TWOP_OpenUpQuality:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_ENTERUPQUALITY)
                {
                    ResetUIPanelWidget();
                    // Leads to the same next step as closing the level popup; see
                    // StepWeaponUpgradeEnd.
                    TimeOutFunction(0.4f, StepWeaponUpgradeEnd);
                }
                break;
            case WeaponOp.TWOP_Click_UpBtn:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKUPQUALITY)
                {
                    ResetUIPanelWidget();
                }
                break;
            case WeaponOp.TWOP_Click_UpQualityCancel:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKUPQUALITY)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepClickUpQuality);
                }
                break;
            case WeaponOp.TWOP_Click_UpQuality:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLICKUPQUALITY)
                {
                    FPlayerReportMgr.SendPlayerReport((int)forEndPostStrengthenGuide.etypeAfterStrengthenSucess); // 武器鉴定
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepCloseUpQuality);
                    // EndTutorial runs at once, while StepCloseUpQuality still fires 0.4 seconds
                    // later, so the global flags are final before the player has left the screens.
                    EndTutorial();
                }
                break;
            case WeaponOp.TWOP_Click_CloseUpQuality:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_CLOSEUPQUALITY)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.3f, StepReturnPrePage);

                    // Set immediately, so operations are dropped for the 0.3 seconds until
                    // StepReturnPrePage sets PHASE_RETURN.
                    mCurrentPhase = WeaponUpgradeUsagePhase.PHASE_END;
                }
                break;
            case WeaponOp.TWOP_Click_ReturnBack:
                if (mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_RETURN)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepReturnTeamPage);
                }
                else if(mCurrentPhase == WeaponUpgradeUsagePhase.PHASE_RETURNTEAM)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.4f, StepReturnMainPage);
                }

                break;
            case WeaponOp.TWOP_ERROR:
                // Accepted in any live phase, not tied to a particular step.
                CloseTutorialPanel();
                break;
            default:
                break;
        }
    }

    // 检查是否装备主武器
    private bool CheckWeaponIsMP5()
    {
        // Returns true when the main role's main-hand id is positive and FWeaponUtil has details
        // for it; the weapon's kind is not checked.
        protocol.PlayListDetail _mainRole = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (_mainRole != null)
        {
            if (_mainRole.iMainHandID > 0)
            {
                var weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(_mainRole.iMainHandID);
                if (weaponDetail != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 检查武器升级条件
    private bool CheckWeaponUpgrade()
    {
        protocol.PlayListDetail _mainRole = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (_mainRole == null)
        {
            return false;
        }
        if (_mainRole.iMainHandID <= 0)
        {
            return false;
        }
        var weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(_mainRole.iMainHandID);
        if (weaponDetail == null)
        {
            return false;
        }
        // A result of 0 lets this check go on, 1 is what CheckWeaponQuality requires, and any
        // other value fails both checks.
        int Quality = FWeaponUtil.Instance.IsCanUpLevelQuality(_mainRole.iMainHandID);
        if (Quality == 0)
        {
            // Tests the requirement by filling the consume list with the one-click add for the
            // level stage and reading consumeRes. Only a consumeRes of 0 counts as upgradable.
            FWeaponUtil.Instance.OnFastAddConsumeList(UpgradeStage.STAGE_UPGRADE_LEV, _mainRole.iMainHandID);
            var consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
            bool result = false;
            if (consumeInfo != null)
            {
                if (consumeInfo.consumeRes == 0)
                {
                    result = true;
                }
            }
            // The test list is cleared on both outcomes, so the check leaves no items queued for
            // consumption.
            FWeaponUtil.Instance.ClearItemToBeConsumeList();
            return result;
        }
        return false;
    }

    // 检查武器鉴定条件
    private bool CheckWeaponQuality()
    {
        protocol.PlayListDetail _mainRole = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (_mainRole == null)
        {
            return false;
        }
        if (_mainRole.iMainHandID <= 0)
        {
            return false;
        }
        var weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(_mainRole.iMainHandID);
        if (weaponDetail == null)
        {
            return false;
        }
        int Quality = FWeaponUtil.Instance.IsCanUpLevelQuality(_mainRole.iMainHandID);
        if (Quality == 1)
        {
            return true;
        }        
        return false;
    }

    // 添加升级道具
    private void CheckWeaponUpgradeMat()
    {
    }

    // 添加鉴定道具
    private void CheckWeaponUpQualityMat()
    {
    }

    #endregion

    #endregion

    #endregion
}
