/*
 * Drives the VIP shop screen as a front-end state. OnEnter opens the store on the tab passed as
 * the entry parameter, turns on the top-left panel, and sends the lottery role info and IDIP
 * config requests. OnExit closes the detail popups, the award panel, the tip popup and the store.
 * While attached, OnFireEvent turns purchase, payment, lottery and config events into tips, award
 * panels or store refreshes, but only when the current state is exactly this class. Purchase
 * successes go through ShowBuyItemSuccessedTips, which picks a text tip or the bag award panel
 * from the item's IDIP or config record and its shop type.
 */
using UnityEngine;

public class FFEVIPShopState : FFEStateBase
{
    /// <summary>
    /// The tab to open persists across entries. An entry with no parameter reopens the tab from the
    /// previous entry, or None on the first entry.
    /// </summary>
    private EShopTabType curShopTab = EShopTabType.None;

    public FFEVIPShopState()
    {

    }

    public override bool OnEnter()
    {
        // This is an unboxing cast, so paramEnter must box an EShopTabType or a value of its
        // underlying integer type; any other boxed type throws InvalidCastException here.
        if (paramEnter != null) {
            curShopTab = (EShopTabType)paramEnter;
        }

        FFrontEndHUD.Instance.StoreMainPanel.Show(curShopTab, true);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        HandleShopLogicProcess();

        return true;
    }

    public override void OnExit()
    {
        // Each detail popup is hidden only if it exists and is active. Unity's object truth test
        // treats a destroyed popup as absent, so Hide is not called on it.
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

        // Unlike the detail popups, the lottery award panel is hidden whenever it exists, active
        // or not.
        if (FFrontEndHUD.Instance._lotteryAward) {
            FFrontEndHUD.Instance._lotteryAward.Hide();
        }

        if (FPopMsgMgr.Instance != null) {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        }

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance._storeMainPanel)
        {
            FFrontEndHUD.Instance._storeMainPanel.Hide();
        }
    }

    public override void AttachEvent()
    {
        // Every event attached here must also be detached in DetachEvent and handled by a case in
        // OnFireEvent; the two lists mirror each other one for one.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_BUYITEM_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_BUYITEM_FAILED);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_WXPAY_MSG);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_LOTTERY_ONECLICK_SWITCH);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_WXPAY_AWARD);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_RDMBAGITEM_RETURN_SIGLE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_VIPCONFIG_RETURN);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_IDIP_CFG_REQ);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_IDIPTIPS_CFG_RET);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_LOTTERYINFO_RET);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_BUYITEM_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_BUYITEM_FAILED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_WXPAY_MSG);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_LOTTERY_ONECLICK_SWITCH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_WXPAY_AWARD);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_RDMBAGITEM_RETURN_SIGLE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_VIPCONFIG_RETURN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_IDIP_CFG_REQ);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_IDIPTIPS_CFG_RET);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_LOTTERYINFO_RET);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
        // The type match is exact, so events arriving while another state is current are ignored,
        // including a state that derives from this one.
        if (curState == null || curState.GetType() != typeof(FFEVIPShopState))
            return false;

        switch (key)
        {
            case FEventDefine.EMCD_BUYITEM_SUCCESS:
                {
                    if (FFrontEndHUD.Instance._storeMainPanel)
                    {
                        // param1 carries the bought FShopItemInfo and param2 a boxed int count. If
                        // either is missing, the generic popup string 203 is shown instead of an
                        // item-specific tip.
                        if (param1 != null && param2 != null)
                        {
                            ShowBuyItemSuccessedTips(param1 as FShopItemInfo, (int)param2);
                        }
                        else
                        {
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 2.0f);
                        }

                        // The store refreshes after the tip, whether or not item details came with
                        // the event.
                        FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                    }
                }
                break;
            case FEventDefine.EMCD_BUYITEM_FAILED:
                {
                    // param1 is unboxed to an int and used as the popup message ID, so the failure
                    // text comes from the table. With no param1, nothing is shown or refreshed.
                    if (FFrontEndHUD.Instance._storeMainPanel && param1 != null)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)param1), 2.0f);

                        FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                    }
                }
                break;
            case FEventDefine.EMCD_WXPAY_AWARD:
                {
                    FFrontEndHUD.Instance.LotteryAward.Show();
                }
                break;
            case FEventDefine.EMCD_WXPAY_MSG:
                {
                    if (FFrontEndHUD.Instance._storeMainPanel)
                    {
                        // Payment messages refresh only the lottery sub-panel, not the whole
                        // store.
                        FFrontEndHUD.Instance._storeMainPanel.lottery.RefreshShowData();
                    }
                }
                break;
            case FEventDefine.EMCD_LOTTERY_ONECLICK_SWITCH:
                {
                    if (FFrontEndHUD.Instance._storeMainPanel)
                    {
                        FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                    }
                }
                break;
            case FEventDefine.EMCD_VIPCONFIG_RETURN:
                {
                    if (FFrontEndHUD.Instance._storeMainPanel)
                    {
                        FFrontEndHUD.Instance._storeMainPanel.RefreshShowData();
                    }
                }
                break;
            case FEventDefine.EMCD_RDMBAGITEM_RETURN_SIGLE:
                {
                    // param1 is cast to protocol.LotteryResult, so the event must carry that type.
                    FFrontEndHUD.Instance.RdmBagAward.Show((protocol.LotteryResult)param1);
                }
                break;
            case FEventDefine.EMCD_IDIP_CFG_REQ:
                {
                    // IDIP config requests arriving as events go to the same business manager call
                    // that HandleShopLogicProcess makes on entry.
                    FBusinessMgr.Instance.HandleIDIPCfgReq();
                }
                break;
            case FEventDefine.EMCD_IDIPTIPS_CFG_RET:
                {
                    FGameRoot.Instance.idipTipsMgr.HandleIDIPTipsCfgReq();
                }
                break;
            case FEventDefine.EMCD_LOTTERYINFO_RET:
                {
                    if (FFrontEndHUD.Instance._storeMainPanel)
                    {
                        FFrontEndHUD.Instance._storeMainPanel.lottery.RefreshShowData();
                    }
                }
                break;
        }

        // Returns false for every key, handled or not.
        return false;
    }
    /// <summary>
    /// Runs on every OnEnter. It first asks the lottery manager for role info, then sends the IDIP
    /// config request.
    /// </summary>
    private void HandleShopLogicProcess()
    {
        FGameRoot.Instance.lotteryMgr.HandleLotteryRoleInfoReq();

        // 请求idip配置
        FBusinessMgr.Instance.HandleIDIPCfgReq();
    }

    // 道具组合类，购买成功后弹出获得道具奖励
    private void ShowBuyItemSuccessedTips(FShopItemInfo info, int buyNum)
    {
        // 预制提示
        if (info == null || (info.cfg == null && info.idip == null))
        {
            // An item with no record at all falls back to generic string 203, shown for 3 seconds
            // here versus 2 seconds in OnFireEvent.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 3.0f);
            return;
        }
        // 区分idip道具，idip组合道具和物品道具        
        if (info.idip != null)
        {
            // The IDIP record wins when both records exist. An IDIP-tab item opens the bag award
            // panel with the bought count, and any other tab shows a text tip.
            if (info.idip.chShopType == (int)ShopTabType.IDIP)
            {
                // 显示购买的idip结果。
                FFrontEndHUD.Instance.RdmBagAward.Show(info, buyNum, true);
            }
            else
            {
                // Fills template 700555 with the count as argument {0} and the name decoded from
                // the record's bytes as {1}. For example, buying 3 of an item passes 3 and that
                // item's name.
                string str = string.Format(FTableMgr.Instance.GetPopMsgStr(700555), buyNum, FTableMgr.BytesToString(ref info.idip.szName));
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, str, 3.0f);
            }


        }
        else if (info.cfg != null)
        {
            // Config items on the IDIP tab go to ShowBuyPropBagSuccessedTips, which chooses by
            // gift package type. The tip for other config items stays up 2 seconds rather than 3.
            if (info.cfg.chShopType == (int)ShopTabType.IDIP)
            {
                ShowBuyPropBagSuccessedTips(info, buyNum);
            }
            else
            {
                string str = string.Format(FTableMgr.Instance.GetPopMsgStr(700555), buyNum, FTableMgr.BytesToString(ref info.cfg.szName));
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, str, 2.0f);
            }
        }

    }

    /// <summary>
    /// Reached only when info.cfg is non-null. The listed gift types only hand the item to the
    /// award panel through SetShopItemInfo, without calling Show. Every other value, including
    /// unlisted ones, opens the panel with the bought count.
    /// </summary>
    private void ShowBuyPropBagSuccessedTips(FShopItemInfo info, int buyNum)
    {
        switch ((GIFT_BAG_TYPE)info.cfg.chGiftPackageType)
        {
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_BLUEPRINT_KIT:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_BUILD_MATERIAL:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_FORGING_EXP_MATERIAL:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_COUPON:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_CARD_CARD:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_CARD_BLUE_PRINT:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_CARD_PRINT:
            case GIFT_BAG_TYPE.GIFT_BAG_TYPE_CARD_MATERIAL:
                FFrontEndHUD.Instance.RdmBagAward.SetShopItemInfo(info);
                break;
            default:
                FFrontEndHUD.Instance.RdmBagAward.Show(info, buyNum, true);
                break;
        }
    }
}
