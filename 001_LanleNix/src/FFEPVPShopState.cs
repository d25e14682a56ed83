/*
 * Runs the PVP shop screen. OnEnter picks the tab from paramEnter and shows the PVP store and the
 * top-left panel. It requests the IDIP config and, only while IsDownPVPDailyShop is false, the PVP
 * daily shop info. It also calls DisableReapting on the pop-up manager, which OnExit undoes with
 * EnableReapting. Replies arrive as events that OnFireEvent routes to refresh calls on
 * storePVPPanel, and OnExit clears tips and hides the panels it showed.
 */
using UnityEngine;

// 竞技场商店类
public class FFEPVPShopState : FFEStateBase {
    /// <summary>
    /// The tab shown on entry persists between entries, so an entry without paramEnter reopens the
    /// last tab (None on a fresh instance).
    /// </summary>
    private FightShop.EShowType curShopTab = FightShop.EShowType.None;
    public FFEPVPShopState(): base() { }

    void Start() {
    }

    override public bool OnEnter() {
        if (paramEnter != null) {
            // paramEnter is unboxed as int before the enum cast, so it must hold an int value.
            curShopTab = (FightShop.EShowType)(int)paramEnter;
        }

        FFrontEndHUD.Instance.storePVPPanel.Show(curShopTab);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        FBusinessMgr.Instance.HandleIDIPCfgReq();

        // The daily shop query is sent only while IsDownPVPDailyShop is false, so later entries
        // send no request once it is true.
        if (!FBusinessMgr.Instance.IsDownPVPDailyShop) {
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq((int)FShopItemInfo.EShopFightType.PVP);
        }
        // Balanced by EnableReapting at the start of OnExit.
        FGameRoot.Instance.popUIMgr.DisableReapting();
                
        return true;
    }

    override public void OnExit() {
        FGameRoot.Instance.popUIMgr.EnableReapting();

        if (FPopMsgMgr.Instance != null) {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        }

        if (FFrontEndHUD.Instance.leftTopPanel != null) {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance.storePVPPanel != null) {
            FFrontEndHUD.Instance.storePVPPanel.Hide();
        }
    }

    /// <summary>
    /// Attaches eight events with AttachListenerNext; DetachEvent removes the same eight with
    /// DetachListenerNow.
    /// </summary>
    override public void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.BuySucceed);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.BuyError);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.QueryWeeklyShopInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.QueryDailyShopInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.RefreshShowPVP);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UpdatePVPDailyShopInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ReFreshPVPDailyShop);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Idip_Cfg_Change);
    }

    override public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BuySucceed);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BuyError);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.QueryWeeklyShopInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.QueryDailyShopInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RefreshShowPVP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdatePVPDailyShopInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ReFreshPVPDailyShop);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Idip_Cfg_Change);
    }

    override public bool OnFireEvent(uint key, object param1, object param2) {
        switch (key) {
            // Shows the purchase tip, then refreshes the panel's normal data when storePVPPanel is
            // set.
            case FEventDefine.BuySucceed:
                ShowBuyItemSuccessedTips();
                if (FFrontEndHUD.Instance.storePVPPanel) {
                    FFrontEndHUD.Instance.storePVPPanel.RefreshNormalData();
                }
                break;
            case FEventDefine.BuyError:
                // param1 must be a boxed int holding the pop-message id passed to Show.
                FPopMsgMgr.Instance.Show((int)param1, POPMSG_TYPE.TIPS);
                break;
            // UpdatePVPDailyShopInfo refreshes the normal data and the detail view, while
            // ReFreshPVPDailyShop below refreshes the daily data and closes the detail and ensure
            // panels instead.
            case FEventDefine.UpdatePVPDailyShopInfo:
                if (FFrontEndHUD.Instance.storePVPPanel) {
                    FFrontEndHUD.Instance.storePVPPanel.RefreshNormalData();
                    FFrontEndHUD.Instance.storePVPPanel.RefreshDetail();
                }
                break;
            case FEventDefine.ReFreshPVPDailyShop:
                if (FFrontEndHUD.Instance.storePVPPanel) {
                    FFrontEndHUD.Instance.storePVPPanel.RefreshDailyData();
                    FFrontEndHUD.Instance.storePVPPanel.HideDetail();
                    FFrontEndHUD.Instance.storePVPPanel.HideEnsurePanel();
                }
                break;
            case FEventDefine.QueryWeeklyShopInfo:
                if (FFrontEndHUD.Instance.storePVPPanel) {
                    FFrontEndHUD.Instance.storePVPPanel.RefreshWeeklyShowData();
                }
                break;
            case FEventDefine.QueryDailyShopInfo:
                if (FFrontEndHUD.Instance.storePVPPanel) {
                    FFrontEndHUD.Instance.storePVPPanel.RefreshDailyShowData();
                }
                break;
            case FEventDefine.RefreshShowPVP:
                if (FFrontEndHUD.Instance.storePVPPanel) {
                    FFrontEndHUD.Instance.storePVPPanel.RefreshShowPVP();
                }
                break;
            // A config change re-sends the same IDIP config request made in OnEnter.
            case FEventDefine.Idip_Cfg_Change:
                FBusinessMgr.Instance.HandleIDIPCfgReq();
                break;
        }
        return false;
    }

    void ShowBuyItemSuccessedTips() {
        // Shows pop-message entry 203 as a tip for 2 seconds; the other shop states use the same
        // entry as their fallback.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 2f);
    }
}
