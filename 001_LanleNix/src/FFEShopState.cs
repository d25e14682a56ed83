/*
 * Runs the main store screen. OnEnter opens StoreMainPanel on the tab from paramEnter and shows
 * the top-left panel. It also sends the lottery role info and IDIP config requests and, when
 * needed, the PVE daily shop request. OnFireEvent acts only while FFEStateManager's current state
 * is exactly an FFEShopState, then routes each event to tips, award views or refreshes of the
 * store panel and its lottery and daily views. OnExit hides every detail and award view still
 * open, clears tips, and hides the top-left and store panels.
 */
using UnityEngine;
using protocol;

// 商店状态类
public class FFEShopState : FFEStateBase {
    /// <summary>
    /// The tab persists between entries, so an entry without paramEnter reopens the previous tab;
    /// it is None on a fresh instance.
    /// </summary>
    private EShopTabType curShopTab = EShopTabType.None;

    public FFEShopState(): base() { }

    override public bool OnEnter() {
        if (paramEnter != null) {
            // paramEnter is unboxed as int before the enum cast, so it must hold an int value.
            curShopTab = (EShopTabType)(int)paramEnter;
        }

        FFrontEndHUD.Instance.StoreMainPanel.Show(curShopTab);
        // The panel is set inactive and then active in the same call, so it ends in the active
        // state.
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        HandleShopLogicProcess();
        return true;
    }
    override public void OnExit() {
        // Each detail view is hidden only if its field is set and its GameObject is itself active,
        // so closed views get no Hide call.
        if (FFrontEndHUD.Instance._propBagDetail && FFrontEndHUD.Instance._propBagDetail.gameObject.activeSelf) {
            FFrontEndHUD.Instance._propBagDetail.Hide();
        }
        
        if (FFrontEndHUD.Instance._propConsumDetail && FFrontEndHUD.Instance._propConsumDetail.gameObject.activeSelf) {
            FFrontEndHUD.Instance._propConsumDetail.Hide();
        }
        
        if (FFrontEndHUD.Instance._propRoleDetail && FFrontEndHUD.Instance._propRoleDetail.gameObject.activeSelf) {
            FFrontEndHUD.Instance._propRoleDetail.Hide();
        }

        if (FFrontEndHUD.Instance._propWeaponDetail && FFrontEndHUD.Instance._propWeaponDetail.gameObject.activeSelf) {
            FFrontEndHUD.Instance._propWeaponDetail.Hide();
        }
        
        if (FFrontEndHUD.Instance._propLeaseWeaponDetail && FFrontEndHUD.Instance._propLeaseWeaponDetail.gameObject.activeSelf) {
            FFrontEndHUD.Instance._propLeaseWeaponDetail.Hide();
        }

        if (FFrontEndHUD.Instance._propGiftDetail && FFrontEndHUD.Instance._propGiftDetail.gameObject.activeSelf) {
            FFrontEndHUD.Instance._propGiftDetail.Hide();
        }
        
        // The lottery award view is hidden whenever it is present, active or not.
        if (FFrontEndHUD.Instance._lotteryAward) {
            FFrontEndHUD.Instance._lotteryAward.Hide();
        }

        if (FPopMsgMgr.Instance != null) {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        }
                
        if (FFrontEndHUD.Instance.leftTopPanel != null) {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        // The store panel is hidden last, after the detail views, award view and tips.
        if (FFrontEndHUD.Instance._storeMainPanel) {
            FFrontEndHUD.Instance._storeMainPanel.Hide();
        }
    }

    /// <summary>
    /// Thirteen events are attached, and DetachEvent removes the same thirteen, so any new event
    /// belongs in both lists.
    /// </summary>
    override public void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BuySucceed);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BuyError);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GetLotteryRoleInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.LotteryResult);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.RqstLotteryWeaponInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BroadCastBaodiRefresh);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.ShowFlauntView);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.Idip_Cfg_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.IDIP_Tips_Cfg_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.RefreshLotteryWeaponInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.ReFreshDailyShop);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UpdateDailyShopInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.ShowLimitView);
    }

    override public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BuySucceed);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BuyError);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GetLotteryRoleInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LotteryResult);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RqstLotteryWeaponInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BroadCastBaodiRefresh);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ShowFlauntView);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Idip_Cfg_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.IDIP_Tips_Cfg_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RefreshLotteryWeaponInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ReFreshDailyShop);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdateDailyShopInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ShowLimitView);
    }

    override public bool OnFireEvent(uint key, object param1, object param2) {
        // The Unity bool test makes a missing or destroyed current state fail, and the exact type
        // comparison also rejects subclasses.
        FFEStateBase state = FFEStateManager.Instance.GetCurrentState();
        if (!state || state.GetType() != typeof(FFEShopState)) {
            return false;
        }

        switch (key) {
            // A tip needs both params: param1 as the FShopItemInfo and param2 as a boxed int buy
            // count; otherwise entry 203 shows for 2 seconds. The store data is refreshed either
            // way, but only while _storeMainPanel is set.
            case FEventDefine.BuySucceed:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    if (param1 != null && param2 != null) {
                        ShowBuyItemSuccessedTips(param1 as FShopItemInfo, (int)param2);
                    } else {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 2f);
                    }

                    FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                }

                break;
            case FEventDefine.BuyError:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    // param1 is the pop-message id shown as the tip; with a null param1 neither
                    // the tip nor the refresh happens.
                    if (param1 != null) {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)param1), 2f);
                        FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                    }
                }

                break;
            case FEventDefine.LotteryResult:
                // This goes through the LotteryAward property with no presence check, unlike the
                // other cases.
                FFrontEndHUD.Instance.LotteryAward.Show();
                break;

            case FEventDefine.GetLotteryRoleInfo:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    FFrontEndHUD.Instance._storeMainPanel.lottery.RefreshShowData();
                }
                break;

            // RqstLotteryWeaponInfo and BroadCastBaodiRefresh refresh the whole store panel, while
            // GetLotteryRoleInfo and RefreshLotteryWeaponInfo refresh only its lottery view.
            case FEventDefine.RqstLotteryWeaponInfo:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                }
                break;

            case FEventDefine.BroadCastBaodiRefresh:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                }
                break;
            case FEventDefine.ShowFlauntView:
                // param1 is cast to protocol.LotteryResult, so it must hold that type.
                FFrontEndHUD.Instance.RdmBagAward.Show((protocol.LotteryResult)param1);
                break;
            case FEventDefine.Idip_Cfg_Change:
                FBusinessMgr.Instance.HandleIDIPCfgReq();
                break;
            case FEventDefine.IDIP_Tips_Cfg_Change:
                FGameRoot.Instance.idipTipsMgr.HandleIDIPTipsCfgReq();
                break;
            case FEventDefine.RefreshLotteryWeaponInfo:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    FFrontEndHUD.Instance._storeMainPanel.lottery.RefreshShowData();
                }
                break;
            // ReFreshDailyShop reloads the daily view and closes both its detail and ensure
            // panels; UpdateDailyShopInfo below leaves the detail open and closes only the ensure
            // panel.
            case FEventDefine.ReFreshDailyShop:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    FFrontEndHUD.Instance._storeMainPanel.dailyView.RefreshData();
                    FFrontEndHUD.Instance._storeMainPanel.dailyView.HideDetail();
                    FFrontEndHUD.Instance._storeMainPanel.dailyView.HideEnsurePanel();
                }
                break;
            case FEventDefine.UpdateDailyShopInfo:
                if (FFrontEndHUD.Instance._storeMainPanel) {
                    FFrontEndHUD.Instance._storeMainPanel.dailyView.RefreshData();
                    FFrontEndHUD.Instance._storeMainPanel.dailyView.HideEnsurePanel();
                }
                break;
            // Forwards the click to both award views, each only if present.
            case FEventDefine.ShowLimitView:
                if(FFrontEndHUD.Instance._lotteryAward){
                    FFrontEndHUD.Instance._lotteryAward.OnFlauntViewOnClick();
                }

                if(FFrontEndHUD.Instance._rdmBagAward){
                    FFrontEndHUD.Instance._rdmBagAward.OnFlauntViewOnClick();
                }
                break;
        }
        // Returns false for every key, whether handled or not.
        return false;
    }

    /// <summary>
    /// Lottery role info and the IDIP config are requested on each entry, but the PVE daily shop
    /// query is sent only while IsDownPVEDailyShop is false.
    /// </summary>
    void HandleShopLogicProcess() {
        FGameRoot.Instance.lotteryMgr.HandleLotteryRoleInfoReq();
        FBusinessMgr.Instance.HandleIDIPCfgReq();

        if (!FBusinessMgr.Instance.IsDownPVEDailyShop) {
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq((int)FShopItemInfo.EShopFightType.PVE);
        }
    }

    /// <summary>
    /// Chooses a tip from the item data, with idip taking precedence over cfg. Example: an idip
    /// non-bag item bought 3 times formats entry 700555 with 3 and the item name and shows for 3
    /// seconds. An idip bag instead goes to RdmBagAward.Show with the buy count.
    /// </summary>
    void ShowBuyItemSuccessedTips(FShopItemInfo info, int buyNum) {
        if (info != null) {
            if (info.idip != null) {
                if(info.idip.chShopType == (byte)FShopItemInfo.EShopChannelType.PropBag) {
                    FFrontEndHUD.Instance.RdmBagAward.Show(info, buyNum);
                }else{
                    string showMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(700555), buyNum, FTableMgr.BytesToString(ref info.idip.szName));
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, showMsg, 3f);
                }
                // Returning here keeps the cfg branch from also running when both idip and cfg are
                // set.
                return;
            }

            if (info.cfg != null) {
                //　道具包
                if (info.cfg.chShopType == (byte)FShopItemInfo.EShopChannelType.PropBag) {
                    // 随机的道具包:抽奖, 宝箱.
                    ShowBuyPropBagSuccessedTips(info, buyNum);
                } else {
                    // Non-bag cfg items use the same format as idip ones but show for 2 seconds.
                    string showMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(700555), buyNum, FTableMgr.BytesToString(ref info.cfg.szName));
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, showMsg, 2f);
                }
            }else {
                // With no idip or cfg data, or a null info, this falls back to entry 203 for 3
                // seconds.
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 3f);
            }
        }else {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 3f);
        }
    }

    /// <summary>
    /// Requires info.cfg to be non-null, which its caller in this class checks. The eight listed
    /// bag types only hand the item to RdmBagAward through SetShopItemInfo and ignore buyNum, while
    /// any other type opens RdmBagAward with the count. Example: a DailyBox takes the first path
    /// and an unlisted type the second.
    /// </summary>
    void ShowBuyPropBagSuccessedTips(FShopItemInfo info, int buyNum) {
        switch (info.cfg.chGiftPackageType) {
            case (sbyte)FShopItemInfo.EPropBagType.Lottery:       // 抽稀有卡片.
            case (sbyte)FShopItemInfo.EPropBagType.DailyBox:
            case (sbyte)FShopItemInfo.EPropBagType.WeekyBox:
            case (sbyte)FShopItemInfo.EPropBagType.WeekyXBox:
            case (sbyte)FShopItemInfo.EPropBagType.MonthBox:
            case (sbyte)FShopItemInfo.EPropBagType.PVPRankBox:
            case (sbyte)FShopItemInfo.EPropBagType.CrusadeTaskBox:
            case (sbyte)FShopItemInfo.EPropBagType.CrusadeRankBox:
                //波谱里复用这个处理
                FFrontEndHUD.Instance.RdmBagAward.SetShopItemInfo(info);
                break;
            default:
                FFrontEndHUD.Instance.RdmBagAward.Show(info, buyNum);
                break;
        }
    }

}
