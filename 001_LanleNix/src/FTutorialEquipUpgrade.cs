/*
 * Walks the player through upgrading equipment, one screen at a time. It shows an intro dialog,
 * then on each step highlights one HUD widget, cuts a hole around it in the mask panel, shows the
 * finger and bubble tip, and stores the step reached in mCurrentPhase. UI events from the root
 * dispatcher reach OnFireEvent, which checks the stored step, clears the overlays and uses
 * TimeOutFunction to schedule the next Step method. If a needed widget is missing,
 * ErrorCloseTutorialPanel ends the tutorial, and the last event restarts the owning tutorial.
 */
using System;
using UnityEngine;

public class FTutorialEquipUpgrade : FTutorialPhase
{

    /// <summary>
    /// Text IDs used by the dialog, bubble tips, pop-up table and audio lookup; string_EndTipsID is
    /// also turned into a string key for FDefaultValues.
    /// </summary>
    private const int string_StartTipsID = 300036;
    private const int string_ClickEquipSlot = 300037;
    private const int string_ClickEquipUpgrade = 300038;
    private const int string_EndTipsID = 300039;
    private const int string_ClickReturnID = 300030;
    /// <summary>
    /// The order matters: OnFireEvent compares phases with &gt;= and &lt;, so new members placed
    /// between PHASE_WAIT_UPGRADEEND and PHASE_END change which events are accepted.
    /// </summary>
    private enum EquipUpgradePhase
    {
        PHASE_START = 0,            //start
        PHASE_TIPSSTART,
        PHASE_ENTER_TEAMPANEL,      //进入队伍页面
        PHASE_ENTER_PLAYERUPGRADE,  //进入角色successPromotion界面
        PHASE_CLICK_EQUIPSLOT,      //点击装备槽
        PHASE_CLICK_UPGRADE,        //点击一件升级按钮
        PHASE_WAIT_UPGRADEEND,      //等待升级结束
        PHASE_CLOSEUPGRADE,         //关闭装备界面
        PHASE_RETURNTEAM,           //返回至队伍页面
        PHASE_RETURNMAIN,           //返回至战车页面
        PHASE_END,                  //end
    }
    /// <summary>
    /// Most Step methods set this only after their widget checks pass; for the two return steps the
    /// event handler sets it when it schedules them.
    /// </summary>
    EquipUpgradePhase mCurrentPhase;
    UsagePhaseStatus mCurPhaseStatus;

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);
        TutorialReady();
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
    /// Subscribes to the same eight events that DetachEvent removes, so the two lists must be
    /// changed together.
    /// </summary>
    public override void AttachEvent()
    {
        base.AttachEvent();
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_UI_MAINPLAYER_UPGRADEINFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_EQUIPUPGRADEINFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_UI_EQUIPUPGRADE_USEDIAMOND);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_UI_EQUIPUPGRADE_RETURN_CLICK);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_EQUIPUPGRADEINFO_END);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_CLOSED_EQUIPUPDATRE_PANEL);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.GAMEROOT_NEWROLE_BEHAVIOR);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_UI_MAIN_ROLE_INFOOK_CLICK);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_UI_MAINPLAYER_UPGRADEINFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_EQUIPUPGRADEINFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_UI_EQUIPUPGRADE_USEDIAMOND);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_UI_EQUIPUPGRADE_RETURN_CLICK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_EQUIPUPGRADEINFO_END);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_CLOSED_EQUIPUPDATRE_PANEL);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GAMEROOT_NEWROLE_BEHAVIOR);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_UI_MAIN_ROLE_INFOOK_CLICK);
    }
    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.E_UI_MAINPLAYER_UPGRADEINFO:
                {
                    // Accepted only while the main-role button is highlighted; waits 1.0 s before
                    // highlighting the upgrade button on the team panel.
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE
                        && mCurrentPhase == EquipUpgradePhase.PHASE_ENTER_TEAMPANEL)
                    {
                        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
                        ResetUIPanelWidget(false);
                        TimeOutFunction(1.0f, StepEnterPlayerPanel, true);
                    }
                }
                break;
            case FEventDefine.E_EQUIPUPGRADEINFO:
                {
                    // The player reached the equipment screen from the upgrade button, so the
                    // first weapon slot is highlighted next.
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE
                        && mCurrentPhase == EquipUpgradePhase.PHASE_ENTER_PLAYERUPGRADE)
                    {
                        ResetUIPanelWidget(false);
                        TimeOutFunction(0.5f, StepClickEquiptSlot, true);
                    }
                }
                break;
            case FEventDefine.E_UI_EQUIPUPGRADE_USEDIAMOND:
                {
                    // Follows the equipment-slot click; the one-key upgrade button is highlighted
                    // next.
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE
                         && mCurrentPhase == EquipUpgradePhase.PHASE_CLICK_EQUIPSLOT)
                    { 
                        ResetUIPanelWidget(false);
                        TimeOutFunction(0.5f, StepClickUpgrade, true);
                    }
                }
                break;
            case FEventDefine.E_UI_EQUIPUPGRADE_RETURN_CLICK:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE
                         && mCurrentPhase == EquipUpgradePhase.PHASE_CLICK_UPGRADE)
                    {
                        // Reaching this point ends the guided part: the global tutorial state is
                        // closed here, and the later cases check only mCurrentPhase, so they still
                        // work after EndTutorial has changed the global phase.
                        FPlayerReportMgr.SendPlayerReport(FPlayerReportMgr.TutorialDurationStaticticsType.Equip_Start);
                        ResetUIPanelWidget(false);
                        if (mMaskPanel)
                        {
                            // ResetUIPanelWidget just cleared the mask, so this leaves the whole
                            // screen masked while the upgrade runs.
                            mMaskPanel.SetMaskFull();
                        }
                        EndTutorial();
                        mCurrentPhase = EquipUpgradePhase.PHASE_WAIT_UPGRADEEND;
                    }
                }
                break;
            case FEventDefine.E_EQUIPUPGRADEINFO_END:
                {
                    if (mCurrentPhase == EquipUpgradePhase.PHASE_WAIT_UPGRADEEND)
                    {
                        // Shows the end tip as a pop-up and plays its audio, then highlights the
                        // close button 0.5 s later.
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(string_EndTipsID), 2, 0, 0);
                        OnPlayAudioClip(FDefaultValues.Instance.GetString(string_EndTipsID.ToString()), false);
                        TimeOutFunction(0.5f, StepCloseUpgradePanel, true);
                    }
                }
                break;
            case FEventDefine.E_CLOSED_EQUIPUPDATRE_PANEL:
                {
                    // Also accepts PHASE_WAIT_UPGRADEEND, so the return step still follows if the
                    // panel closes before the upgrade-end event arrives.
                    if (mCurrentPhase == EquipUpgradePhase.PHASE_CLOSEUPGRADE
                        || mCurrentPhase == EquipUpgradePhase.PHASE_WAIT_UPGRADEEND)
                    {
                        ResetUIPanelWidget(false);
                        TimeOutFunction(0.5f, StepReturnTeamPage, true);
                        mCurrentPhase = EquipUpgradePhase.PHASE_RETURNTEAM;
                    }
                }
                break;
            case FEventDefine.E_UI_MAIN_ROLE_INFOOK_CLICK:
                {
                    // This covers values 6 to 9 (PHASE_WAIT_UPGRADEEND through PHASE_RETURNMAIN),
                    // so the return to the main page can begin from any of the closing steps.
                    if (mCurrentPhase >= EquipUpgradePhase.PHASE_WAIT_UPGRADEEND
                        && mCurrentPhase < EquipUpgradePhase.PHASE_END)
                    {
                        ResetUIPanelWidget(false);
                        TimeOutFunction(0.5f, StepReturnMainPage, true);
                        mCurrentPhase = EquipUpgradePhase.PHASE_RETURNMAIN;
                    }
                }
                break;
            case FEventDefine.GAMEROOT_NEWROLE_BEHAVIOR:
                {
                    // param1 must be a boxed int for this event; the cast runs before the phase
                    // checks, so it happens on every such event.
                    if ((int)param1 == 4
                        && mCurrentPhase >= EquipUpgradePhase.PHASE_WAIT_UPGRADEEND
                        && mCurrentPhase < EquipUpgradePhase.PHASE_END)
                    {
                        ResetUIPanelWidget(false);
                        EndTutorial();
                        mCurrentPhase = EquipUpgradePhase.PHASE_END;
                        if (tutorial)
                        {
                            // Hands control back to the owning tutorial so it can pick its next
                            // phase.
                            tutorial.ReStart();
                        }
                    }
                }
                break;
        }
        // Always passes the event on to the base class, whether or not a case handled it.
        return base.OnFireEvent(key, param1, param2);
    }
    /// <summary>
    /// Changes only global flags; callers clear the overlays themselves before or after calling
    /// this.
    /// </summary>
    private void EndTutorial()
    {
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYGRENADESWAIT;
    }
    /// <summary>
    /// Creates each overlay if it does not exist yet and leaves it hidden, so later steps can show
    /// them without null checks beyond the existing ones.
    /// </summary>
    private void TutorialReady()
    {
        if (FFrontEndHUD.Instance == null)
        {
            FDebug.Log("[FTutorialPlayerUpgrade]:TutorialReady FFrontEndHUD is null. TutorialEnd.");
            EndTutorial();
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
            CreateUIFingerClick(null);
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
        mCurrentPhase = EquipUpgradePhase.PHASE_TIPSSTART;
        // The intro dialog opens after 0.6 s; its continue button calls OnDialogClickContinue.
        TimeOutFunction(0.6f, StepStartDialogTips, true);
    }
    private void ErrorCloseTutorialPanel()
    {
        // Clears the overlays and then hides the mask panel itself, unlike the normal reset, which
        // only empties the mask.
        ResetUIPanelWidget(true);
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        EndTutorial();
    }
    /// <summary>
    /// Called between steps to undo the previous highlight, bubble, finger and mask hole.
    /// </summary>
    private void ResetUIPanelWidget(bool isResetGrid = false)
    {
        RestoreUIWidget();
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }
    }
    public void OnDialogClickContinue()
    {
        if (this.mAssisterDialog != null)
        {
            this.mAssisterDialog.CloseDialog();
        }
        // If another front-end state is current, the main page is restored first and given 0.8 s
        // instead of 0.3 s before the main-role button is highlighted.
        var curState = FFEStateManager.Instance.GetCurrentState();
        if (curState != null && !(curState is FFEMainPageState))
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu, null);
            TimeOutFunction(0.8f, StepEnterTeamPanel, true);
        }
        else
        {
            TimeOutFunction(0.3f, StepEnterTeamPanel, true);
        }
    }
    private void StepStartDialogTips()
    {
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog(string_StartTipsID, OnDialogClickContinue, null);
        }
    }
    private void StepEnterTeamPanel()
    {
        if (FFrontEndHUD.Instance.leftBottomPanel == null)
        {
            ErrorCloseTutorialPanel(); 
            return;
        }
        if (FFrontEndHUD.Instance.leftBottomPanel.ButtonMainRole == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        // Each check above ends the tutorial instead of leaving the mask over a missing button.
        Transform mainRoleButton = FFrontEndHUD.Instance.leftBottomPanel.ButtonMainRole.transform;
        if (HighlightUIWidget(mainRoleButton) == false)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (mMaskPanel)
        {
            UIWidget itemWidget = mainRoleButton.GetComponent<UIWidget>();
            // GetSides gives the left, top, right and bottom sides in the mask's space. Each is
            // padded by 30: with sides -200, 50, -100, -50 the hole becomes (-230, 80, -70, -80).
            Vector3[] corner = itemWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corner[0].x - 30);
            int top = Mathf.RoundToInt(corner[1].y + 30);
            int right = Mathf.RoundToInt(corner[2].x + 30);
            int buttom = Mathf.RoundToInt(corner[3].y - 30);
            mMaskPanel.SetMaskRect(left, top, right, buttom);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mainRoleButton.gameObject);
        }
        mCurrentPhase = EquipUpgradePhase.PHASE_ENTER_TEAMPANEL;
    }
    private void StepEnterPlayerPanel()
    {
        if (FFrontEndHUD.Instance.teamPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        // Reads the upgrade button through the team panel's info group; only teamPanel itself is
        // null-checked.
        Transform tempTransform = FFrontEndHUD.Instance.teamPanel.UITeamInfoGroup.UIMainPlayerInfo.ButtonUpgrade.transform;
        if (!HighlightUIWidget(tempTransform))
        {
            ErrorCloseTutorialPanel();
            return;
        }
        // GetComponentInChildren also checks the button object itself before its children.
        UIWidget tempButtonWidget = tempTransform.GetComponentInChildren<UIWidget>();
        if (mMaskPanel && tempButtonWidget)
        {
            Vector3[] corner = tempButtonWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corner[0].x - 30);
            int top = Mathf.RoundToInt(corner[1].y + 30);
            int right = Mathf.RoundToInt(corner[2].x + 30);
            int buttom = Mathf.RoundToInt(corner[3].y - 30);
            mMaskPanel.SetMaskRect(left, top, right, buttom);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(tempTransform.gameObject);
        }
        mCurrentPhase = EquipUpgradePhase.PHASE_ENTER_PLAYERUPGRADE;
    }
    private void StepClickEquiptSlot()
    {
        if (FFrontEndHUD.Instance.actorPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        // Only the first weapon slot is used, so an empty list ends the tutorial.
        if (FFrontEndHUD.Instance.actorPanel.Equipinfo.WeaponList.Length <= 0)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        Transform tempTransform = FFrontEndHUD.Instance.actorPanel.Equipinfo.WeaponList[0].transform;
        if (!HighlightUIWidget(tempTransform))
        {
            ErrorCloseTutorialPanel();
            return;
        } 
        UIWidget tempButtonWidget = tempTransform.GetComponent<UIWidget>();
        if (mMaskPanel && tempButtonWidget)
        {
            Vector3[] corner = tempButtonWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corner[0].x - 30);
            int top = Mathf.RoundToInt(corner[1].y + 30);
            int right = Mathf.RoundToInt(corner[2].x + 30);
            int buttom = Mathf.RoundToInt(corner[3].y - 30);
            mMaskPanel.SetMaskRect(left, top, right, buttom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 bt = tempTransform.localPosition;
            // The bubble's bottom-left corner sits 30 to the left of and 50 above the slot's local
            // position.
            mUIPaopaoTips.ShowPaopao(string_ClickEquipSlot, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(bt.x - 30, bt.y + 50));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(tempTransform.gameObject);
        }
        mCurrentPhase = EquipUpgradePhase.PHASE_CLICK_EQUIPSLOT;
    }
    private void StepClickUpgrade()
    {
        if (FFrontEndHUD.Instance.actorPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel == null)
        {
            ErrorCloseTutorialPanel();
            return; 
        }
        // The upgrade panel must already be open, because the slot click opens it.
        if (!FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel.gameObject.activeSelf)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel.OnekeyUpgradeButton == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        Transform tempTransform = FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel.OnekeyUpgradeButton.transform;
        if (!HighlightUIWidget(tempTransform))
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (mMaskPanel)
        {
            Vector3 pos = tempTransform.localPosition;
            // Uses a fixed 200 by 80 hole centred on the button's local position: for a position
            // of (300, -100) the hole is (200, -60, 400, -140).
            mMaskPanel.SetMaskRect(pos.x - 100, pos.y + 40,
                                   pos.x + 100, pos.y - 40, 0, 0);
        }
        if (mUIPaopaoTips)
        {
            Vector3 bt = tempTransform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickEquipUpgrade, FUITutorialPaopao.Pivot.BottomRight, new Vector3(bt.x, bt.y + 50));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(tempTransform.gameObject);
        }
        mCurrentPhase = EquipUpgradePhase.PHASE_CLICK_UPGRADE;
    }
    private void StepCloseUpgradePanel()
    {
        if (FFrontEndHUD.Instance.actorPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (!FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel.gameObject.activeSelf)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel.CloseButton == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        Transform tempTransform = FFrontEndHUD.Instance.actorPanel.equipmentUpgradePanel.CloseButton.transform;
        if (!HighlightUIWidget(tempTransform))
        {
            ErrorCloseTutorialPanel();
            return;
        }

        if (mMaskPanel)
        {
            Vector3 pos = tempTransform.localPosition;
            // Same as the upgrade step but 180 high, around the close button.
            mMaskPanel.SetMaskRect(pos.x - 100, pos.y + 90,
                                   pos.x + 100, pos.y - 90, 0, 0);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(tempTransform.gameObject);
        }
        mCurrentPhase = EquipUpgradePhase.PHASE_CLOSEUPGRADE;
    }
    private void StepReturnTeamPage()
    {
        // The null checks read _leftTopPanel and _actorPanel, while the widgets are then read
        // through leftTopPanel and actorPanel.
        if (FFrontEndHUD.Instance._leftTopPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.leftTopPanel.btnReturn == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance._actorPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        // The actor panel must still be open, because this return click is what leaves it for the
        // team page.
        if (!FFrontEndHUD.Instance.actorPanel.gameObject.activeSelf)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        Transform tempTransform = FFrontEndHUD.Instance.leftTopPanel.btnReturn.transform;
        if (HighlightUIWidget(tempTransform) == false)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        UIWidget itemWidget = tempTransform.GetComponent<UIWidget>();
        if (mMaskPanel && itemWidget)
        {
            Vector3[] corner = itemWidget.GetSides(mMaskPanel.transform);
            // The padding is uneven (130 left, 10 top, 30 right, 50 below): sides -300, 200, -250,
            // 150 give a hole of (-430, 210, -220, 100).
            int left = Mathf.RoundToInt(corner[0].x - 130);
            int top = Mathf.RoundToInt(corner[1].y + 10);
            int right = Mathf.RoundToInt(corner[2].x + 30);
            int buttom = Mathf.RoundToInt(corner[3].y - 50);
            mMaskPanel.SetMaskRect(left, top, right, buttom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = tempTransform.localPosition;
            // The bubble is placed 70 to the right of and 20 above the return button's local
            // position, anchored on its left.
            mUIPaopaoTips.ShowPaopao(string_ClickReturnID, FUITutorialPaopao.Pivot.Left, new Vector3(pos.x + 70, pos.y + 20));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(FFrontEndHUD.Instance.leftTopPanel.btnReturn);
        }
    }
    /// <summary>
    /// Like StepReturnTeamPage, but it requires the team panel to be open, since this return click
    /// goes from the team page back to the main page.
    /// </summary>
    private void StepReturnMainPage()
    {
        if (FFrontEndHUD.Instance._leftTopPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance.leftTopPanel.btnReturn == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (FFrontEndHUD.Instance._teamPanel == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (!FFrontEndHUD.Instance.teamPanel.gameObject.activeSelf)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        Transform tempTransform = FFrontEndHUD.Instance.leftTopPanel.btnReturn.transform;
        if (HighlightUIWidget(tempTransform) == false)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        UIWidget itemWidget = tempTransform.GetComponent<UIWidget>();
        if (mMaskPanel && itemWidget)
        {
            Vector3[] corner = itemWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corner[0].x - 130);
            int top = Mathf.RoundToInt(corner[1].y + 10);
            int right = Mathf.RoundToInt(corner[2].x + 30);
            int buttom = Mathf.RoundToInt(corner[3].y - 50);
            mMaskPanel.SetMaskRect(left, top, right, buttom);
        }
        if (mUIPaopaoTips)
        {
            Vector3 pos = tempTransform.localPosition;
            mUIPaopaoTips.ShowPaopao(string_ClickReturnID, FUITutorialPaopao.Pivot.Left, new Vector3(pos.x + 70, pos.y + 20));
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(FFrontEndHUD.Instance.leftTopPanel.btnReturn);
        }
    }

}
