/*
 * Opens the guild shop panel as a front-end state on the tab given by the enter parameter, and
 * refreshes it from shop and player events while active. Entering also requests shop configuration
 * and, if not already done, daily shop info. Entering also disables repeating on the pop-up UI
 * manager, which OnExit turns back on before hiding tips, the top-left bar and the shop panel.
 */
using UnityEngine;
using protocol;
/// <summary>
/// 商城状态
/// </summary>
public class FFEGuildShopState : FFEStateBase
{
    /// <summary>
    /// Tab shown on entry. It is kept between entries of this instance, so a null enter parameter
    /// reuses the last tab, or None the first time.
    /// </summary>
    private FightShop.EShowType curShopTab = FightShop.EShowType.None;

    public FFEGuildShopState()
    {

    }

    private void Start()
    {
    }

    public override bool OnEnter()
    {
        if (null != paramEnter)
        {
            // paramEnter must unbox to FightShop.EShowType.
            curShopTab = (FightShop.EShowType)paramEnter;
        }

        FFrontEndHUD.Instance.storeGuildPanel.Show(curShopTab);

        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        FBusinessMgr.Instance.HandleIDIPCfgReq();

        // Daily shop info is requested only while IsDownGuildDailyShop is false.
        if(FBusinessMgr.Instance.IsDownGuildDailyShop == false)
        {
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq(4);
        }

        // Paired with EnableReapting, which runs at the start of OnExit.
        FGameRoot.Instance.popUIMgr.DisableReapting();

        return true;
    }

    public override void OnExit()
    {
        FGameRoot.Instance.popUIMgr.EnableReapting();
       
        if(null != FPopMsgMgr.Instance)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        }

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
       
        if (FFrontEndHUD.Instance.storeGuildPanel != null)
        {
            FFrontEndHUD.Instance.storeGuildPanel.Hide();
        }
    }


    /// <summary>
    /// Attaches seven keys, all with AttachListenerNext; DetachEvent removes the same seven keys.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_STORE_SHOP_BUY_SUCCESSED_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_STORE_SHOP_BUY_TIPS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_FATIGUE_VALUE_CHANGED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_SHOW_PVP_STATE_CHANGED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_GUILD_SHOP_GET_INFO_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_GUILD_SHOP_INFO_RESULT);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_STORE_SHOP_CRIT_ITEM_UPDATE);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_STORE_SHOP_BUY_SUCCESSED_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_STORE_SHOP_BUY_TIPS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_FATIGUE_VALUE_CHANGED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_SHOW_PVP_STATE_CHANGED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_SHOP_GET_INFO_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_SHOP_INFO_RESULT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_STORE_SHOP_CRIT_ITEM_UPDATE);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // A successful purchase shows message 203 as a tip before the normal goods are
            // refreshed.
            case FEventDefine.EGVT_STORE_SHOP_BUY_SUCCESSED_UPDATE:
                ShowBuyItemSuccessedTips();
                if (FFrontEndHUD.Instance.storeGuildPanel)
                {
                    FFrontEndHUD.Instance.storeGuildPanel.RefreshNormalData();
                }
                break;
            // param1 must unbox to int and is shown as a pop message id.
            case FEventDefine.EGVT_STORE_SHOP_BUY_TIPS:
                FPopMsgMgr.Instance.Show((int)param1, POPMSG_TYPE.TIPS);
                break;
            case FEventDefine.EGVT_GUILD_SHOP_GET_INFO_UPDATE:
                if (FFrontEndHUD.Instance.storeGuildPanel)
                {
                    FFrontEndHUD.Instance.storeGuildPanel.RefreshNormalData();
                    FFrontEndHUD.Instance.storeGuildPanel.RefreshDetail();
                }
                break;
            // A daily shop result refreshes the daily goods and hides both the detail and the
            // ensure panels.
            case FEventDefine.EGVT_GUILD_SHOP_INFO_RESULT:
                if (FFrontEndHUD.Instance.storeGuildPanel)
                {
                    FFrontEndHUD.Instance.storeGuildPanel.RefreshDailyData();
                    FFrontEndHUD.Instance.storeGuildPanel.HideDetail();
                    FFrontEndHUD.Instance.storeGuildPanel.HideEnsurePanel();
                }
                break;
            case FEventDefine.EGVT_FATIGUE_VALUE_CHANGED:
                if (FFrontEndHUD.Instance.storeGuildPanel)
                {
                    FFrontEndHUD.Instance.storeGuildPanel.RefreshDailyShowData();
                }
                break;
            case FEventDefine.EGVT_SHOW_PVP_STATE_CHANGED:
                if (FFrontEndHUD.Instance.storeGuildPanel)
                {
                    FFrontEndHUD.Instance.storeGuildPanel.RefreshShowPVP();
                }
                break;
            // A crit item update triggers a new configuration request rather than a panel refresh.
            case FEventDefine.EGVT_STORE_SHOP_CRIT_ITEM_UPDATE:
                FBusinessMgr.Instance.HandleIDIPCfgReq();
                break;
        }

        return false;
    }

    private void ShowBuyItemSuccessedTips()
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203));
    }

}
