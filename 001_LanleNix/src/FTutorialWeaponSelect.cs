/*
 * Steers the player into equipping a particular weapon as the active role's off-hand, sometimes
 * after a shop lottery draw, then launches a fixed tutorial level. Start picks the entry from the
 * global FGlobalMiscData.TutorialPhase. That same phase decides which UI events OnFireEvent
 * accepts, so any method that changes it also changes what happens next. Each step highlights one
 * widget with the mask, a bubble and a finger, then waits for a UI event. That event's handler
 * clears the overlay and schedules the next step through TimeOutFunction. A missing widget goes to
 * CloseTutorialPanel or Lottery_ErrorClose, which move on to the next stage instead of stopping.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;


/// <summary>
/// The overlay members used here (mMaskPanel, mUIPaopaoTips, mUIFingerClick, mAssisterDialog,
/// tutorial) and the helpers HighlightUIWidget, RestoreUIWidget and TimeOutFunction are not
/// declared in this class. The code below only decides when they are built, shown, cleared and
/// hidden.
/// </summary>
public class FTutorialWeaponSelect : FTutorialPhase
{
    // Text ID
    private const int string_StartTipsID = 300048;      // 开始武器狙击手教学
    private const int string_StartSnipeTipsID = 300054; // 换狙击武器教学
    /// <summary>
    /// This ID and the four after it are the bubble texts of StepEnterTeamPanel,
    /// StepEnterWeaponStorage, StepOpenSniperPage, StepSelectWeapon and StepClickConfirm, in that
    /// order. string_StartTipsID feeds the StepTutorialStart dialog and string_StartSnipeTipsID
    /// feeds the EnterSniper_Show dialog.
    /// </summary>
    private const int string_ClickTeamButtonID = 300049;    // 提醒点击小队按钮
    private const int string_ClickOpenWeaponStorageID = 300050; // 提醒打开武器仓库
    private const int string_ClickSniperPageID = 300051;    // 提醒选择狙击面板
    private const int string_ClickSniperID = 300052;    // 提醒点击狙击图标
    private const int string_ClickEquipID = 300053;    // 提醒点击装备

    //当前处理阶段
    private UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.START;

    //---------------------------------------------------------
    // 武器操作流程
    public enum WeaponOp
    { 
        /// <summary>
        /// Senders put these values in param1 as a boxed int, and OnFireEvent casts it back, so the
        /// member order fixes the numbers senders must pass. TWOP_NONE and any unknown value fall
        /// to the default case of HandleWeaponSelectOp and do nothing.
        /// </summary>
        TWOP_NONE,
        TWOP_OpenWeaponStorage,
        TWOP_ChangeStoragePage,
        TWOP_Click_SelectWeapon,
        TWOP_Click_EquipWeapon,
    }

    // 购买流程     
    public enum ShopSysOp
    {
        /// <summary>
        /// The same int-in-param1 rule applies here. HandleShopSystemOp resets the overlay for any
        /// value, TSOP_NONE included, before its switch, even though no case handles TSOP_NONE.
        /// </summary>
        TSOP_NONE,
        TSOP_Click_GoldLottery_Once,        // 金币抽一次(非免费)
        TSOP_Click_DiamondLottery_Once,     // 钻石抽一次(非免费)
        TSOP_Show_Flaunt,                   // 显示抽取的武器
        TSOP_Show_AwardList,                // 显示抽取的道具
        TSOP_Click_Confirm_Award,           // 点击奖励界面的确认
        TSOP_Click_ReturnBack,              // 点击返回
    }

    //狙击教学阶段
    private enum WeaponSelectUsagePhase
    {
        PHASE_START,        //阶段开始
        PHASE_TIPSSTART,     //开始提示框
        PHASE_ENTERTEAM,    //进入小队界面
        PHASE_ENTERSTOAGER, //进入武器仓库界面
        PHASE_OPENSNIPERPAGE, //打开狙击武器组
        PHASE_SELECTWEAPON, //选择狙击武器
        PHASE_CLICKCONFIRM, //点击确认按钮						
        PHASE_END,          //阶段结束
    };

    /// <summary>
    /// TutorialReady caches this field. StepEnterTeamPanel through StepClickConfirm dereference it
    /// without a null check, so they may run only after TutorialReady has stored a non-null HUD.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD = null;
    /// <summary>
    /// Only OnClickAwardConfirm reads this field; when it is set, that method hides and destroys
    /// its GameObject.
    /// </summary>
    private FTutorialAward mUIAwardPanel = null;

    public FTutorialWeaponSelect()
    {

    }

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);


        // UIGETSNIPER_USAGE begins with the free-draw check in Lottery_Ready.
        // TUTORIAL_WEAPONSELECT starts the equip flow 0.3 s later, and TUTORIAL_SNIPERCOMBATWAIT
        // goes straight to the final dialog. Any other phase marks this stage DONE.
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETSNIPER_USAGE)
        {
            //免费优化
            Lottery_Ready();
        }
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT)
        {
            this.TimeOutFunction(0.3f, TutorialReady);
        }
        //免费优化
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT)
        {
            EnterSniper_Show();
        }
        else
        {
            this.mCurPhaseStatus = UsagePhaseStatus.DONE;
        } 
    }

    public override void Update()
    {
        // Once the status is DONE, base.Update is skipped on every later frame. Nothing in this
        // class sets the status back, so the stage stays idle from then on.
        if (mCurPhaseStatus == UsagePhaseStatus.DONE)
            return;

        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Registers five events. DetachEvent removes the same five, so any event added here needs a
    /// matching line there.
    /// </summary>
    public override void AttachEvent()
    {
        base.AttachEvent();
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_CLICK_ENTERTEAM);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_WEAPONSELECT_OPERATING);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_ShopSystem_Operating);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, NetMgrEventDefs.RECON_END);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_CLICK_ENTERTEAM);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_WEAPONSELECT_OPERATING);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UILOBBY_CLICK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_ShopSystem_Operating);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, NetMgrEventDefs.RECON_END);
    }

    /// <summary>
    /// Every case checks the global phase first, so an event that arrives during another stage is
    /// ignored here. All events, handled or not, still go on to base.OnFireEvent, and its result is
    /// returned.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case TutorialEventDefs.Tutorial_CLICK_ENTERTEAM:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT)
                    {
                        // Raises the global tips flag and clears the team-button highlight. After
                        // 1.0 s the flow moves to StepEnterWeaponStorage.
                        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
                        ResetUIPanelWidget();
                        this.TimeOutFunction(1.0f, StepEnterWeaponStorage);
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_WEAPONSELECT_OPERATING:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT)
                    {
                        // param1 must be a boxed int (or an int-based enum). Unboxing null or any
                        // other type throws before HandleWeaponSelectOp runs.
                        this.HandleWeaponSelectOp((FTutorialWeaponSelect.WeaponOp)(int)param1);
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_UILOBBY_CLICK:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETSNIPER_USAGE)
                    {
                        // Only a lobby click that carries the value 8 advances the lottery flow;
                        // other values are ignored. After 1.4 s, Lottery_StepClickPrice highlights
                        // the draw button in the store.
                        if ((int)param1 == 8)
                        {
                            this.ResetUIPanelWidget();
                            this.TimeOutFunction(1.4f, Lottery_StepClickPrice);
                        }
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_ShopSystem_Operating:
                {
                    // Both phases are accepted because a draw click in HandleShopSystemOp switches
                    // the phase to TUTORIAL_WEAPONSELECT. Later shop events therefore arrive under
                    // that phase.
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETSNIPER_USAGE || FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT)
                    {
                        this.HandleShopSystemOp((FTutorialWeaponSelect.ShopSysOp)(int)param1);
                    }
                }
                break;
            case NetMgrEventDefs.RECON_END:
                {
                    if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIGETSNIPER_USAGE || FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT)
                    {
                        // After a reconnect, in either phase, Lottery_ReconnectCheck re-evaluates
                        // the lottery and inventory state 0.4 s later.
                        this.TimeOutFunction(0.4f, Lottery_ReconnectCheck);
                    }
                }
                break;
        }
        return base.OnFireEvent(key, param1, param2);
    }

    /// <summary>
    /// Continue callback shared by the StepTutorialStart dialog and the EnterSniper_Show dialog. It
    /// closes the dialog and then branches on the global phase, so the phase at click time, not at
    /// show time, decides the outcome.
    /// </summary>
    public void OnDialogClickContinue()
    {
        if (mAssisterDialog != null)
        {
            mAssisterDialog.CloseDialog();
        }

        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT)
        {
            FFEStateBase cs = FFEStateManager.Instance.GetCurrentState();
            // If another front-end state is current, the main page is restored first and the
            // team-panel step waits 0.8 s instead of 0.3 s. A null current state takes the shorter
            // path without any switch.
            if (null != cs && null == (cs as FFEMainPageState))
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu);
                this.TimeOutFunction(0.8f, StepEnterTeamPanel);
            }
            else
            {
                this.TimeOutFunction(0.3f, StepEnterTeamPanel);
            }
        }
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT)
        {
            // The off-hand is checked again at click time. A qualifying off-hand launches the
            // level through EnterSniper_End. Otherwise the overlay is hidden, the tutorial is
            // paused in TUTORIAL_BUYFOCUSATTACKWAIT with TutorialDisabled set, and it is stopped.
            if (CheckSubWeaponIsSniper())
            {
                EnterSniper_End();
            }
            else
            {
                if (mUIPaopaoTips != null)
                {
                    mUIPaopaoTips.HidePaopao();
                }
                if (mMaskPanel != null)
                {
                    mMaskPanel.HidePanel();
                }
                // From here on, the DONE status makes Update skip base.Update for this stage.
                this.mCurPhaseStatus = UsagePhaseStatus.DONE;
                if(FGlobalMiscData.Instance.IsGuestLogin)
                {
                    FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
                    FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                    FGlobalMiscData.TutorialDisabled = true;

                    if (tutorial)
                    {
                        tutorial.StopTutorial();
                    }

                }
                else
                {
                    FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
                    FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                    FGlobalMiscData.TutorialDisabled = true;

                    if (tutorial)
                    {
                        tutorial.StopTutorial();
                    }
                }
            }
        }
    }

    // 引导开始
    private void TutorialReady()
    {
        // Entry point of the equip flow, reached from Start, OnClickAwardConfirm and
        // Lottery_StepEnd. Without a HUD nothing can be highlighted, so EndTutorial jumps to the
        // sniper-dialog stage. EndTutorial opens the same two weapon-select access states, so the
        // early return does not leave them closed.
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }

        if (mFrontEndHUD == null)
        {
            FDebug.Log("[FTutorialWeaponSelect]:TutorialReady FFrontEndHUD is null. TutorialEnd.");
            this.EndTutorial();
            return;
        }

        // Each overlay piece is created only if missing and is then hidden or cleared. A second
        // call, for example after the lottery flow, reuses the pieces that Lottery_Ready built
        // instead of making new ones.
        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.HidePaopao();
        }

        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel != null)
        {
            mMaskPanel.SetMaskNull();
        }

        if (mUIFingerClick == null)
        {
            CreateUIFingerClick();
        }
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Hide();
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        // If the dialog could not be created, the intro text is skipped and the team-panel step
        // starts at once. Otherwise StepTutorialStart chooses between the intro dialog and the
        // sniper stage.
        if (mAssisterDialog == null)
        {
            StepEnterTeamPanel();
        }
        else
        {
            mAssisterDialog.CloseDialog();
            StepTutorialStart();
        }

        // 打开访问控制
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect, FSysAccessController.AccessState.FSAS_NONE);
    }

    //  开始教学提示
    private void StepTutorialStart()
    {
        // If the active role's off-hand already passes CheckSubWeaponIsSniper, all equip steps are
        // skipped. The tutorial is re-enabled, set to PROCESSING and moved to
        // TUTORIAL_SNIPERCOMBATWAIT before the final dialog opens.
        if (CheckSubWeaponIsSniper())
        {
            FGlobalMiscData.TutorialDisabled = false;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT;
            this.EnterSniper_Show();
        }
        else
        {
            //显示一个确认对话框
            if (this.mAssisterDialog != null)
            {
                this.mAssisterDialog.ShowDialog(string_StartTipsID, OnDialogClickContinue);
            }
        }
    }


    // 显示小队
    private void StepEnterTeamPanel()
    {
        // A missing left-bottom panel, a missing main-role button or a failed highlight each end
        // the equip flow through CloseTutorialPanel, which moves on to the sniper stage rather
        // than retrying.
        if (mFrontEndHUD.leftBottomPanel == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.leftBottomPanel.ButtonMainRole == null)
        {
            this.CloseTutorialPanel();
            return;
        }

        // 高亮
        Transform uiTransform = mFrontEndHUD.leftBottomPanel.ButtonMainRole.transform;
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            this.CloseTutorialPanel();
            return;
        }

        // 设置遮蔽区
        Vector3 localPos = uiTransform.localPosition;
        if (mMaskPanel)
        {
            // The first four arguments are left, top, right and bottom around the button's local
            // position. For a button at (100, -200) the box runs from x 25 to 175 and from y -150
            // to -230. That makes it 150 by 80 units, with its centre 10 units above the button.
            mMaskPanel.SetMaskRect(localPos.x - 75.0f, localPos.y + 50.0f, localPos.x + 75.0f, localPos.y - 30.0f, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.ShowPaopao(string_ClickTeamButtonID, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(localPos.x, localPos.y + 45.0f, 0.0f));
        }
        // 显示手指
        if (mUIFingerClick != null)
        {
            // The finger points at the object that was just highlighted. The flow continues when
            // Tutorial_CLICK_ENTERTEAM reaches OnFireEvent.
            mUIFingerClick.Show(uiTransform.gameObject);
        }

    }

    // 显示打开武器仓库
    private void StepEnterWeaponStorage()
    {
        // Walks team panel, then weapon group, then off-hand info; any missing link closes the
        // flow. The target is the off-hand slot's select button, framed by a 160 by 120 box
        // centred on it. TWOP_OpenWeaponStorage continues the flow.
        if (mFrontEndHUD.teamPanel == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.teamPanel.UIWeaponGroup == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.teamPanel.UIWeaponGroup.SubWeaponInfo == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        // 高亮
        UIButton uiButton = mFrontEndHUD.teamPanel.UIWeaponGroup.SubWeaponInfo.ButtonSelect;
        bool ret = HighlightUIWidget(uiButton.transform);
        if (ret == false)
        {
            this.CloseTutorialPanel();
            return;
        }

        Vector3 localPos = uiButton.transform.localPosition;
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskRect(localPos.x - 80.0f, localPos.y + 60.0f, localPos.x + 80.0f, localPos.y - 60.0f, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.ShowPaopao(string_ClickOpenWeaponStorageID, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(localPos.x, localPos.y + 30.0f, 0.0f));
        }
        // 显示手指
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(uiButton.gameObject);
        }
    }
    // 选择狙击武器组
    private void StepOpenSniperPage()
    {
        if (mFrontEndHUD.uiStorageSelectPane == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.uiStorageSelectPane.WeaponTab == null)
        {
            this.CloseTutorialPanel();
            return;
        }

        // 高亮
        Transform uiTransform = null;
        // The third toggle tab is the target. With fewer than three tabs, uiTransform stays null
        // and is passed on as is. The later uses of uiTransform are reached only if
        // HighlightUIWidget returns true for it.
        if (mFrontEndHUD.uiStorageSelectPane.WeaponTab.ToggleTabs.Length >= 3)
        {
            uiTransform = mFrontEndHUD.uiStorageSelectPane.WeaponTab.ToggleTabs[2];
        }
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            this.CloseTutorialPanel();
            return;
        }
        //设置小主角武器遮罩
        if (mMaskPanel)
        {
            // The mask frames the whole tab strip rather than the single tab. It is 200 units
            // wide, from 90 left to 110 right of the strip's position, and 100 units tall.
            Vector3 weaponTrans = mFrontEndHUD.uiStorageSelectPane.WeaponTab.transform.localPosition;
            mMaskPanel.SetMaskRect(weaponTrans.x - 90.0f, weaponTrans.y + 50.0f, weaponTrans.x + 110.0f, weaponTrans.y - 50.0f, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips != null)
        {
            Vector3 localPos = uiTransform.localPosition;
            // The bubble is placed 105 units left of and 20 up from the tab, using its right
            // pivot. TWOP_ChangeStoragePage then leads to StepSelectWeapon.
            mUIPaopaoTips.ShowPaopao(string_ClickSniperPageID, FUITutorialPaopao.Pivot.Right, new Vector3(localPos.x - 105.0f, localPos.y + 20.0f, 0.0f));
        }
        // 显示手指
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(uiTransform.gameObject);
        }
    }
    // 查找和选择狙击武器
    private void StepSelectWeapon()
    {
        // Highlights the first list slot, after first arranging for that slot to show the target
        // weapon. If the list view or its first item is missing, the flow closes.
        if (mFrontEndHUD.uiStorageSelectPane == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.uiStorageSelectPane.ListScrollView == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        Transform uiTransform = mFrontEndHUD.uiStorageSelectPane.ListScrollView.GetItemByItemIndex(0);
        if (uiTransform == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        int weaponGID = 0;
        // Candidates are weapons of the Weapon_JuJi tab whose detail has iResId 102001. The first
        // candidate with bQuality 6 sets weaponGID. With no such weapon, weaponGID stays 0 and the
        // swap below is skipped.
        List<int> weaponList = mFrontEndHUD.uiStorageSelectPane.GetWeaponListByType(FUIStorageSelectPanel.WeaponTabType.Weapon_JuJi);
        List<WeaponDetail_TssSdt> tmpWeaponDetailList = new List<WeaponDetail_TssSdt>();
        if (weaponList != null)
        {
            for (int i=0;i< weaponList.Count;i++)
            {
                WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(weaponList[i]);
                if (weaponDetail != null && weaponDetail.iResId == 102001)
                {
                    tmpWeaponDetailList.Add(weaponDetail);
                }
            }
        }
        for (int i = 0; i < tmpWeaponDetailList.Count; i++)
        {
            //最高品质狙击武器gid
            if (tmpWeaponDetailList[i].bQuality == 6)
            {
                weaponGID = tmpWeaponDetailList[i].iId;
                break;
            }
        }

        // The swap happens only when the target is not already the off-hand and the first slot
        // shows a different weapon. Example: slots show A, B, T with target T. The loop finds T at
        // index 2 and gives that slot A, then the first slot gets T, leaving T, B, A.
        if (CheckSubWeapon(weaponGID) == false && weaponGID > 0)
        {
            FUIStorageWeaponSlot weaponSlot = uiTransform.gameObject.GetComponent<FUIStorageWeaponSlot>();
            if (weaponSlot && weaponSlot.mWeaponGID != weaponGID)
            {
                //因为高品质武器可以装配在低品质的武器位置上；所以如果高品质武器不在选择武器的第一个位置上；就需要和第一个位置上的武器进行互换操作
                List<Transform> itemList = mFrontEndHUD.uiStorageSelectPane.ListScrollView.GetItemList();
                bool isMatchWeapon = false;
                if (itemList != null)
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        FUIStorageWeaponSlot itemScript = itemList[i].gameObject.GetComponent<FUIStorageWeaponSlot>();
                        if (null == itemScript)
                        {
                            continue;
                        }

                        if (itemScript.mWeaponGID == weaponGID)
                        {
                            // If no slot holds the target, isMatchWeapon stays false and the first
                            // slot keeps whatever weapon it already showed.
                            itemScript.SetWeaponInfo(weaponSlot.mWeaponGID, true, 4, false, true); ;
                            isMatchWeapon = true;
                            break;
                        }
                    }
                }
                if (isMatchWeapon)
                {
                    weaponSlot.SetWeaponInfo(weaponGID, true, 4, false, true); ;
                }
            }
        }
        
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            this.CloseTutorialPanel();
            return;
        }

        Vector3 localPos = uiTransform.transform.localPosition;
        if (mMaskPanel)
        {
            // A large 420 by 240 box is centred on the slot. The bubble goes 180 units to the
            // right, using a left pivot.
            mMaskPanel.SetMaskRect(localPos.x - 210.0f, localPos.y + 120.0f, localPos.x + 210.0f, localPos.y - 120.0f, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.ShowPaopao(string_ClickSniperID, FUITutorialPaopao.Pivot.Left, new Vector3(localPos.x + 180.0f, localPos.y, 0.0f));
        }
        // 显示手指
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(uiTransform.gameObject);
        }

        //永久关闭scrollview的拖曳功能
        UIDragScrollView dragScrollView = uiTransform.GetComponent<UIDragScrollView>();
        if(dragScrollView!=null && dragScrollView.scrollView!=null)
           dragScrollView.scrollView.enabled = false;

    }
    //  查找和点击确认按钮
    private void StepClickConfirm()
    {
        //恢复功能        
        Transform uiTransform1 = mFrontEndHUD.uiStorageSelectPane.ListScrollView.transform;
        // Scrolling is switched back on first, through the UIDragScrollView on the list view's own
        // transform, before the replace button is looked up.
        if(uiTransform1!=null)
        {
            UIDragScrollView dragScrollView = uiTransform1.GetComponent<UIDragScrollView>();
            if (dragScrollView != null && dragScrollView.scrollView != null)
                dragScrollView.scrollView.enabled = true;
        }
        //高亮确认按钮
        if (mFrontEndHUD.uiStorageSelectPane == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.uiStorageSelectPane.SelectReplacePanel == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        if (mFrontEndHUD.uiStorageSelectPane.SelectReplacePanel.replaceBtn == null)
        {
            this.CloseTutorialPanel();
            return;
        }
        // The target is the replace button of the select-replace panel, framed by a 200 by 100
        // box. TWOP_Click_EquipWeapon then ends the equip flow through CloseTutorialPanel.
        Transform uiTransform = mFrontEndHUD.uiStorageSelectPane.SelectReplacePanel.replaceBtn.transform;
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            this.CloseTutorialPanel();
            return;
        }

        //设置遮罩
        Vector3 localPos = uiTransform.transform.localPosition;
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskRect(localPos.x-100.0f, localPos.y + 50.0f, localPos.x + 100.0f, localPos.y - 50.0f, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.ShowPaopao(string_ClickEquipID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(localPos.x, localPos.y + 50.0f, 0.0f));
        }
        // 显示手指
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Show(uiTransform.gameObject);
        }
    }


    // 结束
    private void EndTutorial()
    {
        // Despite its name, this does not stop the tutorial. It moves the phase to
        // TUTORIAL_SNIPERCOMBATWAIT and opens the sniper dialog 1.0 s later. The HUD-missing exit
        // of TutorialReady and every CloseTutorialPanel call land here, whether the equip flow
        // finished or failed.
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT;
        this.TimeOutFunction(1.0f, EnterSniper_Show);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect, FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect, FSysAccessController.AccessState.FSAS_NONE);
    }

    private void CloseTutorialPanel()
    {
        // Unlike ResetUIPanelWidget, this hides the mask panel instead of clearing it, then hands
        // over to EndTutorial. That makes it the exit path both after a successful equip and after
        // a missing widget.
        RestoreUIWidget();
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mMaskPanel != null)
        {
            mMaskPanel.HidePanel();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }

        this.EndTutorial();
    }

    // 重置UI信息
    private void ResetUIPanelWidget()
    {
        // Clears the overlay between two steps without touching the phase. The highlighted widget
        // is restored, the bubble and finger are hidden, and the mask stays up but is cleared with
        // SetMaskNull.
        RestoreUIWidget();
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mMaskPanel != null)
        {
            mMaskPanel.SetMaskNull();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
    }

    // 武器选择操作
    private void HandleWeaponSelectOp(FTutorialWeaponSelect.WeaponOp op)
    {
        // Each operation schedules the step that follows it. Storage opened leads to the sniper
        // tab after 1.2 s, tab changed to slot pick after 1.0 s, slot picked to the confirm button
        // after 0.4 s, and equip clicked to the end of the flow. Only the op chooses the step, so
        // an out-of-order op jumps straight to its matching step.
        switch (op)
        {
            case FTutorialWeaponSelect.WeaponOp.TWOP_OpenWeaponStorage:
                {
                    this.ResetUIPanelWidget();
                    this.TimeOutFunction(1.2f, StepOpenSniperPage);

                    FPlayerReportMgr.SendPlayerReport(10001);
                }
                break;
            case FTutorialWeaponSelect.WeaponOp.TWOP_ChangeStoragePage:
                {
                    this.ResetUIPanelWidget();
                    this.TimeOutFunction(1.0f, StepSelectWeapon);
                }
                break;
            case FTutorialWeaponSelect.WeaponOp.TWOP_Click_SelectWeapon:
                {
                    this.ResetUIPanelWidget();
                    this.TimeOutFunction(0.4f, StepClickConfirm);
                }
                break;
            case FTutorialWeaponSelect.WeaponOp.TWOP_Click_EquipWeapon:
                {
                    this.ResetUIPanelWidget();
                    this.CloseTutorialPanel();
                }
                break;
            default:
                break;
        }
    }

    // 是否装备在副武器上
    private bool CheckSubWeapon(int weaponGID)
    {
        // Returns true only when the active role's taken-weapon info exists and its off-hand ID
        // equals weaponGID. Missing info gives false.
        int nActiveRoleGID = FRoleManager.Instance.GetActiveRoleGID();
        PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(nActiveRoleGID);
        if (detail != null)
        {
            if (detail.iOffHandID == weaponGID)
            {
                return true;
            }
        }

        return false;
    }

    // 查是否是狙击枪
    private bool CheckSubWeaponIsSniper()
    {
        // Follows the off-hand ID to its FWeaponProp, then to the weapon detail, then to the
        // weapon-type record by iResId. Returns true only when that record's iWeaponType is 2; a
        // break at any link gives false. Callers use this to decide whether the equip steps can be
        // skipped.
        int nActiveRoleGID = FRoleManager.Instance.GetActiveRoleGID();
        PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(nActiveRoleGID);
        if (detail != null)
        {
            FWeaponProp prop = StorageModule.Instance.GetWeaponInfo(detail.iOffHandID);
            if (prop == null)
            {
                return false;
            }
            WeaponDetail_TssSdt weaponDetail = prop.weaponDetail;
            if (weaponDetail != null)
            {
                ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponDetail.iResId);
                if (res != null && res.iWeaponType == 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool CheckBagHaveWeaponSniper()
    {
        // Applies the same weapon-type test to each owned weapon and returns on the first match.
        // An empty list, or entries without a prop, detail or record, give false. Callers use it
        // to choose between the equip flow and pausing the tutorial.
        List<int> weaponGIDList = StorageModule.Instance.GetOwnWeaponList();
        for(int i = 0; i<weaponGIDList.Count;i++)
        {
            FWeaponProp prop = StorageModule.Instance.GetWeaponInfo(weaponGIDList[i]);
            if (prop == null)
                continue;
            WeaponDetail_TssSdt weaponDetail = prop.weaponDetail;
            if (weaponDetail != null)
            {
                ResWeaponType res = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponDetail.iResId);
                if (res != null && res.iWeaponType == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //点击教学二级界面确认按钮
    private void OnClickAwardConfirm()
    {
        // Hides the award panel before destroying it, then starts the equip flow. The phase is set
        // before TutorialReady because that flow's events and dialog click are acted on only under
        // TUTORIAL_WEAPONSELECT.
        if (mUIAwardPanel != null)
        {
            mUIAwardPanel.gameObject.SetActive(false);
            GameObject.DestroyObject(mUIAwardPanel.gameObject);
        }

        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONSELECT;
        TutorialReady();
    }

    // 进入狙击阶段显示
    private void EnterSniper_Show()
    {
        // Makes sure a mask and a dialog exist, then shows the sniper prompt. The click goes to
        // OnDialogClickContinue, which under TUTORIAL_SNIPERCOMBATWAIT checks the off-hand again.
        // With no dialog, the level is entered at once without that check, and the bubble and
        // finger are left as they are.
        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel != null)
        {
            mMaskPanel.SetMaskNull();
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.ShowDialog(string_StartSnipeTipsID, OnDialogClickContinue);
        }
        else
        {
            EnterSniper_End();
        }
    }

    // 进入狙击阶段结束
    private void EnterSniper_End()
    {
        // The current chapter and level are copied into CurChapterID and CurSelectedMapID before
        // ProgressInfo is overwritten with the fixed chapter and level. Doing it the other way
        // round would save the fixed values instead. Tasks are cleared and the game mode is set
        // before EnterGameInner(true) starts the level.
        FGlobalMiscData.TutorialPhase = TutorialPhase.SNIPER_USAGE;
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Tutorial;
        FTaskManager.Instance.ClearTasks();
        FGlobalMiscData.CurChapterID = FGlobalMiscData.ProgressInfo.CurChapterID;
        FGlobalMiscData.CurSelectedMapID = FGlobalMiscData.ProgressInfo.CurLevelID;
        FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
        FGlobalMiscData.ProgressInfo.CurLevelID = 1000003;
        FGlobalMiscData.Instance.EnterGameInner(true);
    }

    //---------------------------------------------------------
    // 处理商店系统操作
    private void HandleShopSystemOp(FTutorialWeaponSelect.ShopSysOp op)
    {
        // The overlay is reset for every op before the switch. Either draw click sends report 9001
        // and moves the phase to TUTORIAL_WEAPONSELECT. The award-list, confirm and return ops
        // each schedule the next lottery step after 1.0 s. The return op ends in Lottery_StepEnd,
        // which starts the equip flow.
        this.ResetUIPanelWidget();

        switch (op)
        {
            case FTutorialWeaponSelect.ShopSysOp.TSOP_Click_GoldLottery_Once:
                FPlayerReportMgr.SendPlayerReport(9001);
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONSELECT;
                break;
            case FTutorialWeaponSelect.ShopSysOp.TSOP_Click_DiamondLottery_Once:
                FPlayerReportMgr.SendPlayerReport(9001);
                this.ResetUIPanelWidget();
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONSELECT;


                break;
            case FTutorialWeaponSelect.ShopSysOp.TSOP_Show_Flaunt:
                {
                    // During the draw reveal the mask is hidden entirely and the reveal view is
                    // flagged with isTutorial. No step is scheduled here; the flow waits for
                    // TSOP_Show_AwardList.
                    if (mMaskPanel)
                    {
                        mMaskPanel.HidePanel();
                    }

                    // 抽取武器显示
                    if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.FLauntWeapon != null)
                    {
                        FFrontEndHUD.Instance.FLauntWeapon.isTutorial = true;
                    }
                }
                break;
            case FTutorialWeaponSelect.ShopSysOp.TSOP_Show_AwardList:
                {
                    if (mMaskPanel)
                    {
                        // The mask is only cleared, not hidden; Lottery_StepConfirmAwardList sets
                        // a new box on it one second later.
                        mMaskPanel.SetMaskNull();
                    }
                    this.TimeOutFunction(1.0f, Lottery_StepConfirmAwardList);
                }
                break;
            case FTutorialWeaponSelect.ShopSysOp.TSOP_Click_Confirm_Award:
                {
                    this.TimeOutFunction(1.0f, Lottery_StepClickReturn);
                }
                break;
            case FTutorialWeaponSelect.ShopSysOp.TSOP_Click_ReturnBack:
                {
                    this.TimeOutFunction(1.0f, Lottery_StepEnd);
                }
                break;
        }
    }

    //---------------------------------------------------------
    private void Lottery_Ready()
    {
        //先检查一下是否拥有免费武器，如果拥有免费武器就不显示引导了
        if (FGameRoot.Instance.lotteryMgr == null || FGameRoot.Instance.lotteryMgr.CheckDiamondLotteryFree() == false)
        {
            if (CheckSubWeaponIsSniper() == false)
            {
                if (CheckBagHaveWeaponSniper() == false)//背包也没有狙击手,进入购买流程
                {
                    FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
                    FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                    FGlobalMiscData.TutorialDisabled = true;
                }
                else//背包有狙击手,进入武器选择流程
                {
                    FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONSELECT;
                    FGlobalMiscData.TutorialDisabled = false;
                    FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                    this.TutorialReady();
                }
            }
            else
            {
                FGlobalMiscData.TutorialDisabled = false;
                FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT;
                this.EnterSniper_Show();
            }

            // 这个界面的AccessState必须给出
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect,
                FSysAccessController.AccessState.FSAS_NONE);
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect,
                FSysAccessController.AccessState.FSAS_NONE);
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_ShopSystem,
                FSysAccessController.AccessState.FSAS_NONE);
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_PropsSell,
                FSysAccessController.AccessState.FSAS_NONE);
            //确保商店能解锁
            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.UnLockShopBtn();
            }

            return;
        }

        // With a free draw available, the overlay pieces are built or reused and hidden. After 0.3
        // s, the intro dialog step runs, or the shop-button step runs directly if there is no
        // dialog.
        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips != null)
        {
            mUIPaopaoTips.HidePaopao();
        }

        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel != null)
        {
            mMaskPanel.SetMaskNull();
        }

        if (mUIFingerClick == null)
        {
            CreateUIFingerClick();
        }
        if (mUIFingerClick != null)
        {
            mUIFingerClick.Hide();
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (mAssisterDialog != null)
        {
            mAssisterDialog.CloseDialog();
        }

        if (mAssisterDialog == null)
        {
            this.TimeOutFunction(0.3f, Lottery_StepEnterShop);
        }
        else
        {
            this.TimeOutFunction(0.3f, Lottery_StepStart);
        }

        // 这个界面的AccessState必须给出
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_ShopSystem,
            FSysAccessController.AccessState.FSAS_NONE);
        FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_PropsSell,
            FSysAccessController.AccessState.FSAS_NONE);
        //确保商店能解锁
        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.UnLockShopBtn();
        }
    }

    private void Lottery_ErrorClose()
    {
        this.ResetUIPanelWidget();

        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }

        this.Lottery_StepEnd();
    }

    /// <summary>
    /// Continue callback of the Lottery_StepStart dialog. Like OnDialogClickContinue, it returns to
    /// the main page when another front-end state is current. It then waits 0.8 s, or 0.3 s
    /// otherwise, before highlighting the shop button.
    /// </summary>
    public void Lottery_OnDialogClick()
    {
        if (this.mAssisterDialog != null)
        {
            this.mAssisterDialog.CloseDialog();
        }

        FFEStateBase cs = FFEStateManager.Instance.GetCurrentState();
        if (null != cs && null == (cs as FFEMainPageState))
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu);
            this.TimeOutFunction(0.8f, Lottery_StepEnterShop);
        }
        else
        {
            this.TimeOutFunction(0.3f, Lottery_StepEnterShop);
        }
    }

    // 教学开始提示
    private void Lottery_StepStart()
    {
        //显示一个确认对话框
        if (this.mAssisterDialog != null)
        {
            // Lottery_Ready schedules this step only when a dialog exists. The click continues in
            // Lottery_OnDialogClick.
            this.mAssisterDialog.ShowDialog(300034, Lottery_OnDialogClick);
        }
    }

    //进入商店主界面
    private void Lottery_StepEnterShop()
    {
        // Highlights the shop button in the left-bottom panel with a 160 by 160 mask and a finger,
        // but no bubble. The flow continues when Tutorial_UILOBBY_CLICK arrives with the value 8.
        this.ResetUIPanelWidget();

        // 高亮指定按钮
        if (FFrontEndHUD.Instance.mainPagePanel == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepEnterShop mainPagePanel is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance.leftBottomPanel.ButtonShop == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepEnterShop ButtonShop is null.");

            Lottery_ErrorClose();
            return;
        }

        Transform uiTransform = FFrontEndHUD.Instance.leftBottomPanel.ButtonShop.transform;
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            FDebug.LogError("[FTutorialLottery]:StepEnterShop HighlightUIWidget is failed.");

            Lottery_ErrorClose();
            return;
        }
        if (mMaskPanel)
        {
            Vector3 localPos = uiTransform.localPosition;
            mMaskPanel.SetMaskRect(localPos.x - 80.0f, localPos.y + 80.0f, localPos.x + 80.0f, localPos.y - 80.0f, 0.0f, 0.0f);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(uiTransform.gameObject);
        }
    }

    // 查找狙击武器入口
    private void Lottery_StepClickPrice()
    {
        // Reached 1.4 s after the lobby click, and also from Lottery_ReconnectCheck. The free draw
        // is checked again here. If it is no longer available, the code makes the same inventory
        // decision as Lottery_Ready, except that with no qualifying weapon anywhere it also
        // restores the overlay and stops the tutorial.
        if (FFrontEndHUD.Instance._storeMainPanel == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickPrice storePanel is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance._storeMainPanel.lottery == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickPrice storePanel.lottery is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance._storeMainPanel.lottery.lotteryType.Length <= 0)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickPrice storePanel.lotteryType length = 0.");

            Lottery_ErrorClose();
            return;
        }

        //去处钻石抽取的免费抽中免费次数用完还有小于上限的免费次数的扩展玩玩法,如果有这种情况就说明不是教学过程,这个时候就直接进入武器选择和狙击流程
        if (FGameRoot.Instance.lotteryMgr == null || FGameRoot.Instance.lotteryMgr.CheckDiamondLotteryFree() == false)
        {
            if (CheckSubWeaponIsSniper() == false)
            {
                if (CheckBagHaveWeaponSniper() == false)//背包也没有狙击手,进入购买流程
                {
                    FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
                    FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                    FGlobalMiscData.TutorialDisabled = true;

                    // 复位
                    RestoreUIWidget();
                    if (mUIPaopaoTips != null)
                    {
                        mUIPaopaoTips.HidePaopao();
                    }
                    if (mMaskPanel != null)
                    {
                        mMaskPanel.HidePanel();
                    }
                    if (mUIFingerClick)
                    {
                        mUIFingerClick.Hide();
                    }

                    
                    if (tutorial)
                    {
                        tutorial.StopTutorial();
                    }
                }
                else//背包有狙击手,进入武器选择流程
                {
                    // This goes through Lottery_StepEnd to TUTORIAL_WEAPONSELECT and
                    // TutorialReady, the same equip flow that Lottery_Ready starts directly in
                    // this case.
                    this.Lottery_ErrorClose();
                }
            }
            else
            {
                FGlobalMiscData.TutorialDisabled = false;
                FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT;
                this.EnterSniper_Show();
            }
            // 这个界面的AccessState必须给出
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect,
                FSysAccessController.AccessState.FSAS_NONE);
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect,
                FSysAccessController.AccessState.FSAS_NONE);
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_ShopSystem,
                FSysAccessController.AccessState.FSAS_NONE);
            FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_PropsSell,
                FSysAccessController.AccessState.FSAS_NONE);

            return;
        }

        // 高亮免费一次入口按钮
        FLotteryType lotteryType = FFrontEndHUD.Instance._storeMainPanel.lottery.lotteryType[(int)FRandomStoreMgr.LotteryType.LT_Sniper];
        // The entry is picked by the numeric value of FRandomStoreMgr.LotteryType.LT_Sniper. The
        // length check above only proves that one entry exists, so lotteryType must also reach
        // that index. The button then gets a 200 by 120 box and a bubble 50 units above it.
        Transform uiTransform = lotteryType.btnGet.transform;
        if (uiTransform == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickPrice storePanel.lotteryType[0] is null.");

            Lottery_ErrorClose();
            return;
        }

        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickPrice HighlightUIWidget is failed.");

            Lottery_ErrorClose();
            return;
        }


        // 设置遮蔽区
        Vector3 localPos = uiTransform.localPosition;
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskRect(localPos.x - 100.0f, localPos.y + 60.0f, localPos.x + 100.0f, localPos.y - 60.0f, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.ShowPaopao(300035, FUITutorialPaopao.Pivot.BottomLeft, new Vector3(localPos.x, localPos.y + 50.0f, 0.0f));
        }

        // 显示手指
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(uiTransform.gameObject);
        }
    }

    // 高亮确定武器按钮
    private void Lottery_StepClickConfirmFlaunt()
    {
        // Checks the store panel, its lottery, the award view and the reveal view, then points the
        // finger at the reveal view's OK button. Unlike the other steps, it neither highlights the
        // button nor shows a bubble, and it hides the mask instead of framing the button.
        if (FFrontEndHUD.Instance._storeMainPanel == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickConfirmFlaunt storePanel is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance._storeMainPanel.lottery == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickConfirmFlaunt storePanel.lottery is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance.LotteryAward == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickConfirmFlaunt LotteryAward is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance.FLauntWeapon == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickConfirmFlaunt LAwardFlaunt is null.");

            Lottery_ErrorClose();
            return;
        }

        GameObject btnConfirm = FFrontEndHUD.Instance.FLauntWeapon.btnOK;
        if (btnConfirm == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickConfirmFlaunt storePanel.lottery.viewGetAward.viewFlaunt.btnOK is null.");

            Lottery_ErrorClose();
            return;
        }

        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(btnConfirm);
        }
    }

    // 查找确认按钮
    private void Lottery_StepConfirmAwardList()
    {
        // Runs 1.0 s after TSOP_Show_AwardList and highlights the award view's OK button inside a
        // tight 40 by 40 box. TSOP_Click_Confirm_Award then schedules the return-button step.
        if (FFrontEndHUD.Instance._storeMainPanel == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepConfirmAwardList storePanel is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance._storeMainPanel.lottery == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepConfirmAwardList storePanel.lottery is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance.LotteryAward == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepConfirmAwardList LotteryAward is null.");

            Lottery_ErrorClose();
            return;
        }

        GameObject btnConfirm = FFrontEndHUD.Instance.LotteryAward.btnOK;
        if (btnConfirm == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepConfirmAwardList LotteryAward.btnOK is null.");

            Lottery_ErrorClose();
            return;
        }

        Transform uiTransform = btnConfirm.transform;
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            FDebug.LogError("[FTutorialLottery]:StepConfirmAwardList HighlightUIWidget is failed.");

            Lottery_ErrorClose();
            return;
        }


        // 设置遮蔽区
        if (mMaskPanel)
        {
            Vector3 localPos = uiTransform.localPosition;
            mMaskPanel.SetMaskRect(localPos.x - 20.0f, localPos.y + 20.0f, localPos.x + 20.0f, localPos.y - 20.0f, 0.0f, 0.0f);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(uiTransform.gameObject);
        }
    }

    // 查找返回按钮
    private void Lottery_StepClickReturn()
    {
        if (FFrontEndHUD.Instance.leftTopPanel == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickReturn leftTopPanel is null.");

            Lottery_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance.leftTopPanel.btnReturn == null)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickReturn leftTopPanel.btnReturn is null.");

            Lottery_ErrorClose();
            return;
        }

        Transform uiTransform = FFrontEndHUD.Instance.leftTopPanel.btnReturn.transform;
        bool ret = HighlightUIWidget(uiTransform);
        if (ret == false)
        {
            FDebug.LogError("[FTutorialLottery]:StepClickReturn HighlightUIWidget is failed.");

            Lottery_ErrorClose();
            return;
        }

        UIWidget uiWidget = uiTransform.GetComponent<UIWidget>();
        if (mMaskPanel && uiWidget)
        {
            // Unlike the other steps, this box is built from the widget's real sides. NGUI's
            // GetSides converts them into the mask panel's space, ordered left, top, right,
            // bottom. Example: for sides at x -400 and -300 and y 300 and 250, the box runs from x
            // -530 to -270 and from y 310 to 200, rounded to whole units.
            Vector3[] corners = uiWidget.GetSides(mMaskPanel.transform);
            int left = Mathf.RoundToInt(corners[0].x - 130.0f);
            int rightTop = Mathf.RoundToInt(corners[1].y + 10.0f);
            int right = Mathf.RoundToInt(corners[2].x + 30.0f);
            int bottom = Mathf.RoundToInt(corners[3].y - 50.0f);

            mMaskPanel.SetMaskRect(left, rightTop, right, bottom, 0.0f, 0.0f);
        }

        // 显示泡泡
        if (mUIPaopaoTips)
        {
            Vector3 localPos = uiTransform.localPosition;
            mUIPaopaoTips.ShowPaopao(300030, FUITutorialPaopao.Pivot.Left, new Vector3(localPos.x + 70.0f, localPos.y + 20.0f, 0.0f));
        }


        if (mUIFingerClick)
        {
            // The finger is given btnReturn itself. TSOP_Click_ReturnBack then ends the lottery
            // flow 1.0 s later through Lottery_StepEnd.
            mUIFingerClick.Show(FFrontEndHUD.Instance.leftTopPanel.btnReturn);
        }
    }

    // 所有流程结束
    private void Lottery_StepEnd()
    {
        // The phase is set before TutorialReady because OnFireEvent and OnDialogClickContinue act
        // on the equip flow only under TUTORIAL_WEAPONSELECT, and TutorialReady does not set the
        // phase itself.
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WEAPONSELECT;

        TutorialReady();
    }

    private void Lottery_ReconnectCheck()
    {
        // If a free draw is still available after reconnecting, the lottery restarts at the
        // draw-button step, which checks the free draw again itself. Otherwise the bag decides.
        // With no qualifying weapon, the tutorial is paused and stopped. With one,
        // Lottery_ErrorClose leads into the equip flow, where StepTutorialStart skips to the
        // sniper stage if the off-hand already qualifies and a dialog exists.
        if (FGameRoot.Instance.lotteryMgr != null && FGameRoot.Instance.lotteryMgr.CheckDiamondLotteryFree())
        {
            this.ResetUIPanelWidget();
            Lottery_StepClickPrice();
        }
        else
        {
            if (CheckBagHaveWeaponSniper() == false)
            {
                FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                FGlobalMiscData.TutorialDisabled = true;

                // 复位
                RestoreUIWidget();
                if (mUIPaopaoTips != null)
                {
                    mUIPaopaoTips.HidePaopao();
                }
                if (mMaskPanel != null)
                {
                    mMaskPanel.HidePanel();
                }
                if (mUIFingerClick)
                {
                    mUIFingerClick.Hide();
                }


                if (tutorial)
                {
                    tutorial.StopTutorial();
                }
            }
            else
            {
                // Under TUTORIAL_WEAPONSELECT this restarts the equip flow from TutorialReady and
                // clears whatever step overlay was showing.
                this.Lottery_ErrorClose();
            }
        }
    }
}
