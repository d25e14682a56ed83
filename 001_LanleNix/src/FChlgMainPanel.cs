/*
 * Drives the challenge hub panel, which has two views: a main view with mode and shop buttons, and
 * a fight view with a tabbed scroll list of sessions. Each mode button plays the exit tweens and
 * then switches front-end state, through the stage curtain's fade when one exists or directly
 * through FFEStateManager otherwise. ShowMainView and ShowFightView each set up the header and
 * player info, then activate the panel a few frames later through OnShowDelay. In the fight view,
 * the sessionList field holds whichever of the manager's three session lists is bound, and the
 * isShowRefresh and isEnableRefresh flags decide whether RefreshData rebuilds the current tab or
 * only redraws it. RefreshIDIP fills two side lists with entries that are either sentinel codes or
 * indices into the activity's enabled argument list.
 */
using protocol;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FChlgMainPanel : MonoBehaviour
{
    [Tooltip("经典挑战模式")]
    public GameObject btnNormalMode;// 经典挑战模式
    [Tooltip("对战模式")]
    public GameObject btnFightMode;//对战模式
    [Tooltip("新挑战模式")]
    public GameObject btnChlgNewMode;//新挑战模式

    [Tooltip("挑战商城")]
    public GameObject btnShop;
    //挑战NEW标识
    public GameObject newPoint;
    public GameObject hotPoint;
    [Tooltip("对战记录")]
    public GameObject btnFightRecord;//对战记录
    [Tooltip("规则")]
    public GameObject btnRule;//规则
    [Tooltip("玩家头像")]
    public UITexture playerIcon;//玩家头像
    [Tooltip("玩家VIP")]
    public UILabel playerVip;    //玩家VIP
    [Tooltip("玩家等级")]
    public UILabel playerLv;    //玩家等级
    [Tooltip("玩家名字")]
    public UILabel playerName;    //玩家名字
    [Tooltip("玩家经验")]
    public UISlider playerExp;//经验条
    [Tooltip("玩家战力值")]
    public UILabel playerFightValue;    //玩家战力值
    [Tooltip("玩家火力值")]
    public UILabel playerFireValue;    //玩家火力值
    [Tooltip("挑战币")]
    public UILabel chlgCoin;    //挑战币

    [Tooltip("挑战主界面")]
    public GameObject mainView;//挑战主界面
    [Tooltip("挑战对战界面")]
    public GameObject fightView;//对战主界面

    [Tooltip("对战场次列表")]
    public FMultiTierScrollView svSessions;   //对战场次列表
    [Tooltip("对战的页签")]
    public GameObject[] fightTab;//对战的页签
    [Tooltip("结束页签红点")]
    public GameObject endRedPoint;//结束页签红点
    [Tooltip("对战记录红点")]
    public GameObject recordRedPoint;//对战记录红点
    [Tooltip("有未开始的比赛")]
    public GameObject unStartChlgVS;   //有未开始的比赛
    [Tooltip("有未开始比赛页签显示")]
    public GameObject unStartChlgVsTab;   //有未开始比赛页签显示

    public UILabel testSvrTime;

    [Tooltip("对战模式加锁")]
    public GameObject btnFightLock;//对战模式加锁

    [Tooltip("比赛报名确认框")]
    public FChlgJoinConfirmView joinConfirm;//比赛报名确认框
    [Tooltip("退赛确认框")]
    public FChlgQuitConfirmView quitConfirm;//退赛确认框
    [Tooltip("IDIP活动列表")]
    public FListView listIDIP;  //IDIP活动列表
    [Tooltip("左边IDIP活动列表")]
    public FListView listIDIPLeft;  //左边IDIP活动列表
    public UILabel tips;
    public UIWidget bottomWidget;


    public UITweener[] tweens;

    public GameObject firstChlgAddObj;
    public UILabel firstChlgAddNum;

    /// <summary>
    /// The manager list bound to svSessions for the current tab; the item and key callbacks index
    /// into it. It is set to null in OnDisable, so RefreshData checks it before use.
    /// </summary>
    private List<CSMttRoundInfo> sessionList;
    private List<int> testList = new List<int>();
    /// <summary>
    /// The tab that RefreshData rebuilds through OnTabChange; it starts as the first tab, and
    /// ShowFightView moves it to the second tab when an unstarted session exists.
    /// </summary>
    private GameObject curFightTab;
    /// <summary>
    /// Becomes false when the fight view opens and true only once RefreshChlgVSResult finds no
    /// unread ended session left to request.
    /// </summary>
    private bool showChlgVSFinished = true;
    private List<ActivityArgInfo> idipList;
    /// <summary>
    /// Set by ShowFightView so that the next RefreshData rebinds the current tab and plays the item
    /// fade-in; it stays set until a rebind finds at least one session.
    /// </summary>
    private bool isShowRefresh = false;
    /// <summary>
    /// Gates the plain redraw branch of RefreshData; it is cleared during the fade-in and set again
    /// by DelayRefresh one second later.
    /// </summary>
    private bool isEnableRefresh = false;

    //远征
    [Tooltip("远征模式锁")]
    public GameObject expeditionLock;
    [Tooltip("远征模式锁tips")]
    public GameObject expeditionLockTip;
    [Tooltip("远征模式新")]
    public GameObject expeditionNew;

    private void Awake()
    {
        // Registers this instance on the HUD so other code can reach the panel through
        // FFrontEndHUD.Instance.chlgMainPanel.
        FFrontEndHUD.Instance.chlgMainPanel = this;
        // All six buttons share OnBtnClick, which tells them apart by comparing the clicked object
        // with each field.
        UIEventListener.Get(btnNormalMode).onClick = OnBtnClick;
        UIEventListener.Get(btnFightMode).onClick = OnBtnClick;
        UIEventListener.Get(btnChlgNewMode).onClick = OnBtnClick;
        UIEventListener.Get(btnShop).onClick = OnBtnClick;
        UIEventListener.Get(btnFightRecord).onClick = OnBtnClick;
        UIEventListener.Get(btnRule).onClick = OnBtnClick;

        for (int i = 0; i < fightTab.Length; ++i)
        {
            UIEventListener.Get(fightTab[i]).onClick = OnTabChange;
        }
        // The first tab is the default; it lists unstarted sessions, as shown by OnTabChange.
        curFightTab = fightTab[0];

        // Widens the session panel and the bottom widget by the extra screen width beyond the
        // design width. For example, an adjusted width of 1500 and a manual width of 1280 add 220
        // to each, and the bottom bar is then moved down by the layout's height offset.
        FLayoutConst.ExpandSize(svSessions.panel, UIRoot.GetAjustWidth() - UIRoot.manualWidth, 0);
        bottomWidget.width += (int)(UIRoot.GetAjustWidth() - UIRoot.manualWidth);
        FLayoutConst.Translate(bottomWidget.transform.parent, 0, -FLayoutConst.offsetH);

        joinConfirm.Hide();
        quitConfirm.Hide();
        testSvrTime.gameObject.SetActive(false);
        tips.text = FTableMgr.Instance.GetPopMsgStr(700286);
    }

    private void OnEnable()
    {
        // isAccess is true when function 55 is forbidden or locked; in that case the lock shows
        // and its tip is hidden.
        bool isAccess = FGlobalMiscData.Instance.CheckFuncForbid(55) || FGlobalMiscData.Instance.CheckFuncLock(55);
        expeditionLock.gameObject.SetActive(isAccess);
        expeditionLockTip.gameObject.SetActive(!isAccess);
        // When function 55 is available, the lock and its tip both follow whether expedition
        // access is disabled, so they show together or hide together.
        if (!isAccess)
        {
            bool isOpen = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Expedition) == FSysAccessController.AccessState.FSAS_DISABLE;
            expeditionLock.gameObject.SetActive(isOpen);
            expeditionLockTip.gameObject.SetActive(isOpen);
        }
        if (expeditionNew != null)
        {
            expeditionNew.SetActive(FGlobalMiscData.Instance.ExpedtionNew);
        }
        else
        {
            FDebug.LogForDebug("expeditionNew is null!");
        }

        // The daily bonus badge is rechecked every time the panel is enabled.
        this.RefreshTodayDnaChlg();
    }

    /// <summary>
    /// 刷新今日挑战特殊挑战显示状态
    /// </summary>
    public void RefreshTodayDnaChlg()
    {
        // The bool cast uses Unity's object check, so a destroyed object counts as missing as well
        // as a null one.
        if ((bool)(firstChlgAddObj))
        {
            // When function 36 is locked or forbidden, the badge is always hidden, whatever the
            // daily flag says.
            if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
            {
                firstChlgAddObj.SetActive(false);
                return;
            }
            firstChlgAddObj.SetActive(FGlobalMiscData.Instance.IsTodayDnaChlg);

            if ((bool)(firstChlgAddNum))
            {
                // The bonus text is only written when global config record 50087 exists; otherwise
                // the label keeps its previous text.
                tdrStruct.ResGlobalCfg cfgbase = FTableMgr.Instance.globalCfg.FindRecord(50087);
                if (cfgbase != null)
                {
                    firstChlgAddNum.text = FTableMgr.Instance.GetPopMsgStr(700563);
                }
            }
        }
    }

    private void OnDisable()
    {
        sessionList = null;
    }
    private void OnBtnClick(GameObject go)
    {

        // Expedition entry runs three checks in order: the function 55 block, then expedition
        // access, and only then does it clear the "new" marker and change state, so a refused
        // click leaves the marker showing.
        if (btnNormalMode == go)
        {
            if (FGlobalMiscData.Instance.CheckFuncForbid(55) || FGlobalMiscData.Instance.CheckFuncLock(55))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2f);
                return;
            }
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Expedition) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700642), 2f);
                return;
            }
            if (expeditionNew != null && expeditionNew.activeSelf)
            {
                FGlobalMiscData.Instance.ExpedtionNew = false;
                expeditionNew.SetActive(false);
            }
            OnTweenOut();
            if (FFrontEndHUD.Instance.uiStageCurtain != null)
            {
                FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFELevelExpeditionState), null, null);
            }
            else
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFELevelExpeditionState), null, null);
            }

        }
        // Function 36 picks the destination. While it is locked or forbidden, the button opens
        // FFEChallengeState instead of FFEChallengeNewState, the same choice ShowMainView makes
        // between the two managers.
        if (btnChlgNewMode == go)
        {
            if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
            {
                OnTweenOut();
                if (FFrontEndHUD.Instance.uiStageCurtain != null)
                {
                    FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEChallengeState), null, null);
                }
                else
                {
                    FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeState), null, null);
                }
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EGDI_HideStoreTip, null, null);
                return;
            }

            OnTweenOut();
            if (FFrontEndHUD.Instance.uiStageCurtain != null)
            {
                FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEChallengeNewState), null, null);
            }
            else
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState), null, null);
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EGDI_HideStoreTip, null, null);


        }
        else if (btnFightMode == go)
        {
            // A platform permission for challenge bounty is checked before the in-game access
            // state; when it is denied, the SDK shows its own message instead of a tip.
            if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.CHALLENGE_BOUNTY))
            {
                GMSDKLocalization.showEmulatorForbidden();
                return;
            }

            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Chlg_Fight) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(401014), 2f);
                return;
            }

            OnTweenOut();
            if (FFrontEndHUD.Instance.uiStageCurtain != null)
            {
                FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEChlgFightState), null, null);
            }
            else
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEChlgFightState), null, null);
            }
        }
        else if (btnShop == go)
        {

            // Opening the shop while its "new" marker shows removes the store's new flag first,
            // then redraws every marker through SetChlgShopTips.
            if (newPoint != null && newPoint.activeSelf)
            {
                FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StoreCHLG, -1);
                SetChlgShopTips();
            }

            OnTweenOut();
            if (FFrontEndHUD.Instance.uiStageCurtain != null)
            {
                FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEChlgShopState), null, null);
            }
            else
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEChlgShopState), null, null);
            }
        }
        else if (btnFightRecord == go)
        {
            // The record panel opens on top of this panel without a state change or tweens.
            FFrontEndHUD.Instance.chlgRecordPanel.Show();
        }
        else if (btnRule == go)
        {
            if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
            {
                FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.CHLG_VS);
            }
        }
    }

    /// <summary>
    /// The three tabs map in order to unstarted, in-game and ended sessions. A clicked object that
    /// matches none of them still becomes curFightTab, but no list is rebound.
    /// </summary>
    private void OnTabChange(GameObject go)
    {
        curFightTab = go;
        if (go == fightTab[0])
        {
            RefreshSessionList();
        }
        else if (go == fightTab[1])
        {
            RefreshSessionInGameList();
        }
        else if (go == fightTab[2])
        {
            RefreshSessionEndList();
        }

        // The toggle is forced on so the highlight matches curFightTab even when the change comes
        // from code, for example from RefreshData, rather than from a click.
        UIToggle tToggle = curFightTab.GetComponent<UIToggle>();
        if (tToggle != null)
        {
            tToggle.value = true;
        }
        // Deactivating and then reactivating the scroll view makes Unity run its disable and
        // enable handling again on the newly bound data.
        svSessions.gameObject.SetActive(false);
        svSessions.gameObject.SetActive(true);
    }

    /// <summary>
    /// The back action given to the top-left panel. Cached list and detail data are cleared only
    /// when the current state is the challenge main state, and the panel tweens out before the
    /// stage exits.
    /// </summary>
    private void OnReturn()
    {
        FFEStateBase iCurrentState = FFEStateManager.Instance.GetCurrentState();
        if (iCurrentState is FFEChlgMainState)
        {
            Clear();
        }
        OnTweenOut();
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ExitStageFade(null, null);
        }
        else
        {
            FFEStateManager.Instance.ExitState(null, null);
        }
    }

    public void Hide()
    {
        // The scroll view is switched off before the panel itself, so it is inactive when the
        // panel is next shown.
        svSessions.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empties the session list and, when they exist, the record and session-detail panels held by
    /// the HUD.
    /// </summary>
    private void Clear()
    {
        svSessions.Clear();
        if (FFrontEndHUD.Instance._chlgRecordPanel)
        {
            FFrontEndHUD.Instance._chlgRecordPanel.Clear();
        }
        if (FFrontEndHUD.Instance._chlgSessionDetail)
        {
            FFrontEndHUD.Instance._chlgSessionDetail.Clear();
        }
    }


    /// <summary>
    /// Sets the back button and title, refreshes tutorial access, and works out the fight lock
    /// before RefreshIDIP, which reads btnFightLock.activeSelf to decide whether the activity lists
    /// show.
    /// </summary>
    public void ShowMainView()
    {
        if (FFrontEndHUD.Instance.leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(308));
        }

        if (FSysAccessController.Instance != null)
            FSysAccessController.Instance.RefreshAccessByTutorial();

        mainView.SetActive(true);
        fightView.SetActive(false);

        if (btnFightLock != null)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Chlg_Fight) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                btnFightLock.SetActive(true);
            }
            else
            {
                btnFightLock.SetActive(false);
            }
        }

        RefreshPlayerInfo();
        RefreshIDIP();

        chlgCoin.transform.parent.gameObject.SetActive(true);
        btnFightRecord.SetActive(false);
        btnRule.SetActive(false);
        // The shop button sits at the origin here and moves to -245 in the fight view, where the
        // record and rule buttons take the remaining space.
        btnShop.transform.localPosition = new Vector3(0, 0);

        // The skip-open request goes to the old or the new challenge manager according to function
        // 36, the same rule OnBtnClick uses. Note that the test only checks that FChallengeManager
        // exists.
        if (FChallengeManager.Instance != null)
        {
            if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
            {
                FChallengeManager.Instance.HandleSkipChlgIsOpenReq();
            }
            else
            {
                FChallengeNewManager.Instance.HandleSkipChlgIsOpenReq();
            }
        }
        // The panel stays inactive until OnShowDelay runs; the main view waits with a count of 3
        // and the fight view with 1.
        FLayoutConst.FrameInvote(3, OnShowDelay);
    }

    public void ShowFightView()
    {
        // Resets the unread-result walk so RefreshChlgVSResult works through ended sessions again
        // for this visit.
        showChlgVSFinished = false;
        if (FFrontEndHUD.Instance.leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(309));
        }

        mainView.SetActive(false);
        fightView.SetActive(true);

        if (FGameRoot.Instance.gamebleMgr.CheckHasUnStartSession())
        {
            curFightTab = fightTab[1];
        }

        RefreshPlayerInfo();

        tips.gameObject.SetActive(false);

        chlgCoin.transform.parent.gameObject.SetActive(false);
        btnFightRecord.SetActive(true);
        btnRule.SetActive(true);
        btnShop.transform.localPosition = new Vector3(-245f, 0);

        // Arms the first RefreshData to rebind the tab and play the item fade-in. This method does
        // not bind the list itself.
        isEnableRefresh = true;
        isShowRefresh = true;
        FLayoutConst.FrameInvote(1, OnShowDelay);
    }

    /// <summary>
    /// Activates the panel and plays the entry tweens; both Show methods schedule it through
    /// FLayoutConst.FrameInvote.
    /// </summary>
    private void OnShowDelay()
    {
        this.gameObject.SetActive(true);
        OnTweenIn();
    }

    private void SetTestSvrTime()
    {
    }

    private void RefreshPlayerInfo()
    {
        // The level, battle power and experience fields fall back to zero values when no role data
        // is found for the main role.
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        if (playerIcon != null)
        {
            MSDKUserMgr.Instance.GetSelfIcon(ref playerIcon);
        }
        if (playerVip != null)
        {

            // The VIP block, which is the label's parent object, is hidden when the level is 0 or
            // less or when VIP display is turned off.
            if ((FGlobalPlayerData.Instance.VipLevel <= 0) || (!FGlobalPlayerData.Instance.IsShowGameVip))
            {
                playerVip.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                playerVip.gameObject.transform.parent.gameObject.SetActive(true);
                playerVip.text = FGlobalPlayerData.Instance.VipLevel.ToString();
            }
        }
        if (playerLv != null)
        {
            if (roleData != null)
            {
                playerLv.text = string.Format("Lv.{0}", roleData.level);
            }
            else
            {
                playerLv.text = "Lv.0";
            }
        }
        if (playerName != null && FGlobalPlayerData.Instance.AccountInfo != null)
        {
            playerName.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
        }
        if (playerFightValue != null)
        {
            if (roleData != null)
            {
                playerFightValue.text = string.Format("{0}", roleData.attrCalculator.BattlePower);
            }
            else
            {
                playerFightValue.text = "0";
            }
        }
        if (playerFireValue)
        {
            // Fire value is the battle power of the main-hand weapon from the main role's loadout.
            // It shows "0" when there is no loadout or when the weapon cannot be found.
            PlayListDetail playerTokenInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            if (playerTokenInfo == null)
            {
                playerFireValue.text = "0";
            }
            else
            {
                FWeaponProp tWeaponProp = StorageModule.Instance.GetWeaponInfo(playerTokenInfo.iMainHandID);
                if (tWeaponProp != null)
                {
                    playerFireValue.text = FWeaponUtil.Instance.GetWeaponBattlePower(tWeaponProp.weaponDetail, true).ToString();
                }
                else
                {
                    playerFireValue.text = "0";
                }
            }
        }
        if (playerExp != null)
        {
            if (roleData != null)
            {
                // Progress within the current level is experience above the total needed to reach
                // this level, divided by the amount this level needs. For example, curExp 1500,
                // total 1000 and need 2000 give 500 / 2000 = 0.25.
                float curLevelUsedExp = roleData.curExp - roleData.GetLevelTotalExp(roleData.level - 1);
                float curLevelNeedExp = roleData.GetLeveUpNeedExp(roleData.level - 1);
                // A need of 0.1 or less sets the bar to empty instead of dividing by a value near
                // zero.
                if (curLevelNeedExp - 0.1f <= 0)
                    playerExp.value = 0;
                else
                    playerExp.value = curLevelUsedExp / curLevelNeedExp;
            }
            else
            {
                playerExp.value = 0;
            }
        }
        if (chlgCoin)
        {
            chlgCoin.text = "x" + FGlobalPlayerData.Instance.ChlgMoney.ToString();
        }
        SetChlgShopTips();
    }

    /// <summary>
    /// Both unstarted-session markers are hidden first and then shown again only when the manager
    /// reports an unstarted session, so they never keep a stale state. The end tab and record
    /// button share the same unread-result check.
    /// </summary>
    private void SetChlgShopTips()
    {
        if (unStartChlgVS)
        {
            unStartChlgVS.SetActive(false);
        }
        if (unStartChlgVsTab)
        {
            unStartChlgVsTab.SetActive(false);
        }
        if (newPoint)
        {
            newPoint.SetActive(FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StoreCHLG));
        }
        if (hotPoint)
        {
            hotPoint.SetActive(FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StoreCHLG));
        }
        if (endRedPoint)
        {
            endRedPoint.SetActive(FGameRoot.Instance.gamebleMgr.CheckHasUnReadResult());
        }
        if (recordRedPoint)
        {
            recordRedPoint.SetActive(FGameRoot.Instance.gamebleMgr.CheckHasUnReadResult());
        }
        if (FGameRoot.Instance.gamebleMgr.CheckHasUnStartSession())
        {
            unStartChlgVS.SetActive(true);
            unStartChlgVsTab.SetActive(true);
        }
    }

    /// <summary>
    /// Entries hold sentinel codes 4000 and 4001 or, on the right list, indices into idipList; the
    /// item and key callbacks branch on these values.
    /// </summary>
    private List<int> leftIdipList = new List<int>();
    private List<int> rightIdipList = new List<int>();
    private void RefreshSessionList()
    {
        sessionList = FGameRoot.Instance.gamebleMgr.sessionsUnStart;
        // Binds the count and callbacks. The list passed in is the manager's own instance, so the
        // callbacks read its current contents.
        svSessions.BindDataSource(sessionList.Count, UpdateItemByIndex, UpdateKeyByIndex);
    }

    private void RefreshSessionInGameList()
    {
        sessionList = FGameRoot.Instance.gamebleMgr.sessionsInGame;
        svSessions.BindDataSource(sessionList.Count, UpdateItemByIndex, UpdateKeyByIndex);
    }

    private void RefreshSessionEndList()
    {
        sessionList = FGameRoot.Instance.gamebleMgr.sessionsEnd;

        svSessions.BindDataSource(sessionList.Count, UpdateItemByIndex, UpdateKeyByIndex);
    }

    private void UpdateItemByIndex(Transform item, int index)
    {
        FChlgSessionItem fitem = item.GetComponent<FChlgSessionItem>();
        // Indices past the end of the bound list leave the item unchanged, which covers a view
        // that asks for more items than the list holds.
        if (fitem != null && index < sessionList.Count)
        {
            fitem.SetData(sessionList[index]);
        }
    }

    /// <summary>
    /// Picks the item template key from the signup cost type: type 1 gives key 1 and type 2 gives
    /// key 2. Any other type, or an index out of range, falls back to 1.
    /// </summary>
    private int UpdateKeyByIndex(int index)
    {
        if (index < sessionList.Count)
        {
            if (sessionList[index].iSignupCostType == 1)
            {
                return 1;//金币
            }
            else if (sessionList[index].iSignupCostType == 2)
            {
                return 2;//取奶币
            }
        }
        return 1;
    }

    /// <summary>
    /// Invoked by name one second after the fade-in starts, so it re-enables the plain redraw in
    /// RefreshData.
    /// </summary>
    private void DelayRefresh()
    {
        isEnableRefresh = true;
    }

    /// <summary>
    /// Marker state is refreshed on every call. The first call after ShowFightView rebinds the tab;
    /// later calls only redraw the rows, and only when isEnableRefresh allows it.
    /// </summary>
    public void RefreshData()
    {
        SetChlgShopTips();
        if (isShowRefresh)
        {
            OnTabChange(curFightTab);
            // The one-shot flags clear only when the rebind found sessions, so an empty tab is
            // rebuilt again on the next call. CancelInvoke makes sure only one DelayRefresh is
            // pending at a time.
            if (sessionList != null && sessionList.Count > 0)
            {
                isShowRefresh = false;
                isEnableRefresh = false;
                svSessions.ScrllViewItemFadeIn(OnScrollViewItemFadeIn);
                CancelInvoke("DelayRefresh");
                Invoke("DelayRefresh", 1);
            }

            // The empty tip reflects the unstarted and in-game lists only; ended sessions do not
            // count toward it.
            if (FGameRoot.Instance.gamebleMgr.sessionsUnStart.Count <= 0 && FGameRoot.Instance.gamebleMgr.sessionsInGame.Count <= 0)
            {
                tips.gameObject.SetActive(true);
            }
            else
            {
                tips.gameObject.SetActive(false);
            }

        }
        else if (isEnableRefresh && sessionList != null)
        {
            // Redraws the rows in place with the current count, then toggles the view so Unity
            // reruns its enable handling.
            svSessions.RefreshCurrent(sessionList.Count);
            svSessions.gameObject.SetActive(false);
            svSessions.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each call sends at most one result request, for the first ended session not yet read.
    /// showChlgVSFinished becomes true only when a pass finds none, which stops further calls until
    /// the fight view opens again.
    /// </summary>
    public void RefreshChlgVSResult()
    {
        if (!fightView.activeSelf || showChlgVSFinished)
        {
            return;
        }
        List<CSMttRoundInfo> tSessionList = FGameRoot.Instance.gamebleMgr.sessionsEnd;
        if (tSessionList != null)
        {
            for (int i = 0; i < tSessionList.Count; ++i)
            {
                if (FGameRoot.Instance.gamebleMgr.CheckIsUnReadResult(tSessionList[i].ullRoundID))
                {
                    FGameRoot.Instance.gamebleMgr.HandleResultReq(tSessionList[i].ullRoundID);
                    return;
                }
            }
        }
        showChlgVSFinished = true;
    }

    public void RefreshIDIP()
    {
        // Both activity lists are hidden while the fight lock shows, and the method returns before
        // either list is rebuilt.
        listIDIP.gameObject.SetActive(!btnFightLock.activeSelf);
        listIDIPLeft.gameObject.SetActive(listIDIP.gameObject.activeSelf);
        if (btnFightLock.activeSelf)
        {
            return;
        }
        rightIdipList.Clear();
        leftIdipList.Clear();
        // Sentinel 4000 goes on both lists when special drop 1 is active, and sentinel 4001 goes
        // only on the left list when the drop box is active.
        if (FGameRoot.Instance.idipActiveMgr.CheckSpecialDropState(1))
        {
            rightIdipList.Add(4000);
            leftIdipList.Add(4000);
        }
        if (FGameRoot.Instance.idipActiveMgr.CheckDropBoxState())
        {
            leftIdipList.Add(4001);
        }
        FIDIPActiveBase ex = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.ACTIVITY_TYPE_CHLG_VICTORY_JJC_MATCH);
        if (ex != null && ex is FActiveJoinMttGame)
        {
            FActiveJoinMttGame act = ex as FActiveJoinMttGame;

            // The activity's state is updated to the server time before enableList is read, and
            // each enabled entry adds its own index to the right list.
            act.UpdateState(FGlobalPlayerData.Instance.NowServerTime);

            idipList = act.enableList;
            if (idipList != null)
            {
                for (int i = 0; i < idipList.Count; ++i)
                {
                    rightIdipList.Add(i);
                }
            }
        }
        listIDIP.BindDataSource(rightIdipList.Count, UpdateIDIPItemByIndex, UpdateIDIPItemKeyByIndex);
        listIDIPLeft.BindDataSource(leftIdipList.Count, UpdateLeftIDIPItemByIndex, UpdateLEftIDIPItemKeyByIndex);
    }

    private void UpdateIDIPItemByIndex(Transform trans, int index)
    {
        if (index >= rightIdipList.Count)
        {
            return;
        }
        int realIndex = rightIdipList[index];
        // Sentinel entries are left as the template draws them; only index entries get data.
        if (realIndex == 4000)
        {
            return;
        }
        if (idipList != null)
        {
            FLevelIDIPItem item = trans.GetComponent<FLevelIDIPItem>();
            if (item != null && realIndex < idipList.Count)
            {
                ActivityArgInfo act = idipList[realIndex];
                // The award type follows a priority order: diamonds win over money, and otherwise
                // Other with an amount of 0. For example, iDiamond 0 and iMoney 300 give Money
                // with 300.
                if (act.iDiamond > 0)
                {
                    item.SetData(act.iCon2, act.iDiamond, FLevelIDIPItem.EAwardType.Diamond);
                }
                else
                {
                    if (act.iMoney > 0)
                    {
                        item.SetData(act.iCon2, act.iMoney, FLevelIDIPItem.EAwardType.Money);
                    }
                    else
                    {
                        item.SetData(act.iCon2, 0, FLevelIDIPItem.EAwardType.Other);
                    }
                }
            }
        }
    }

    private int UpdateIDIPItemKeyByIndex(int index)
    {
        if (index >= rightIdipList.Count)
        {
            return 1;
        }
        int realIndex = rightIdipList[index];
        // Sentinel 4000 uses key 4. For index entries, iCon1 values 0, 1 and 2 map to keys 1, 2
        // and 3, and any other value falls back to 1.
        if (realIndex == 4000)
        {
            return 4;
        }
        if (idipList != null)
        {
            if (realIndex < idipList.Count)
            {
                ActivityArgInfo act = idipList[realIndex];
                if (act.iCon1 == 0)
                {
                    return 1;
                }
                if (act.iCon1 == 1)
                {
                    return 2;
                }
                if (act.iCon1 == 2)
                {
                    return 3;
                }
            }
        }
        return 1;
    }

    private void UpdateLeftIDIPItemByIndex(Transform trans, int index)
    {
        if (index >= leftIdipList.Count)
        {
            return;
        }
        int realIndex = leftIdipList[index];
        // Only the drop-box sentinel gets data, taken from the first argument of the first entry
        // of the drop-box activity. If any link in that chain is missing or empty, the item is
        // left untouched.
        if (realIndex == 4001)
        {
            FLevelIDIPItem item = trans.GetComponent<FLevelIDIPItem>();
            if (null == item)
            {
                return;
            }
            FIDIPActiveBase ex = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.CHLG_DROP_BOX);
            if (ex == null || ex.listAct == null || ex.listAct.Count <= 0 || ex.listAct[0].args == null || ex.listAct[0].args.Count <= 0)
            {
                return;
            }
            ActivityArgInfo act = ex.listAct[0].args[0];

            item.SetChlgDropBoxDesc(act.iCon1);
            return;
        }
    }

    private int UpdateLEftIDIPItemKeyByIndex(int index)
    {
        // Sentinel 4000 uses key 1 and 4001 uses key 2; any other value, or an index out of range,
        // uses 1.
        if (index < leftIdipList.Count)
        {
            if (leftIdipList[index] == 4000)
            {
                return 1;
            }
            if (leftIdipList[index] == 4001)
            {
                return 2;
            }
        }
        return 1;
    }

    private void OnScrollViewItemFadeIn(Transform tran, int index)
    {
        FChlgSessionItem item = tran.GetComponent<FChlgSessionItem>();
        if (item != null)
        {
            item.OnTweenIn();
        }
    }

    private void OnScrollViewItemFadeOut(Transform tran, int index)
    {
        FChlgSessionItem item = tran.GetComponent<FChlgSessionItem>();
        if (item != null)
        {
            item.OnTweenOut();
        }
    }


    /// <summary>
    /// Only tweens whose objects are active are played, so inactive parts of the layout are
    /// skipped.
    /// </summary>
    private void OnTweenIn()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
            {
                if (tweens[i].gameObject.activeSelf)
                {
                    tweens[i].PlayForward();
                }
            }
        }
    }

    /// <summary>
    /// Plays the panel tweens in reverse, then passes OnScrollViewItemFadeOut to the scroll view so
    /// each session item plays its own exit tween.
    /// </summary>
    private void OnTweenOut()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
            {
                if (tweens[i].gameObject.activeSelf)
                {
                    tweens[i].PlayReverse();
                }
            }
        }
        svSessions.ScrllViewItemFadeIn(OnScrollViewItemFadeOut);
    }
}
