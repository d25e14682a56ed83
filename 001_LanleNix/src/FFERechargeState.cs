/*
 * Runs the diamond recharge screen. OnEnter shows the top-left and recharge panels and stores
 * paramEnter in CurBuyGemChannel, and OnExit hides both panels. Events attached once per instance
 * drive purchase tips and refreshes of the recharge and VIP views.
 */
using UnityEngine;

// 充值状态类
public class FFERechargeState : FFEStateBase {
    /// <summary>
    /// Set by the first AttachEvent call and never reset in this class, so only that call attaches
    /// listeners, even after DetachEvent has removed them.
    /// </summary>
    private bool isInit = false;

    public FFERechargeState(): base() { }

    override public bool OnEnter() {
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        // The as cast leaves CurBuyGemChannel null when paramEnter is null or not a string.
        FGlobalMiscData.Instance.CurBuyGemChannel = paramEnter as string;
        FFrontEndHUD.Instance.rechargeDiamondPanel.Show();
        return true;
    }

    override public void OnExit() {
        if (FFrontEndHUD.Instance.rechargeDiamondPanel != null) {
            FFrontEndHUD.Instance.rechargeDiamondPanel.Hide();
        }

        if (FFrontEndHUD.Instance.leftTopPanel != null) {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
    }

    override public void AttachEvent() {
        if (!isInit) {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BuySucceed);
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BuyError);
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UpdateVipInfo);
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.RefreshRechargeInfo);
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.RefreshLotteryWeaponInfo);
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GetVipAwardSucceed);
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.QueryVipAwardInfo);
            isInit = true;
        }
    }

    override public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BuySucceed);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BuyError);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdateVipInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RefreshRechargeInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RefreshLotteryWeaponInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GetVipAwardSucceed);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.QueryVipAwardInfo);
    }

    /// <summary>
    /// Returns false for every key.
    /// </summary>
    override public bool OnFireEvent(uint key, object param1, object param2) {
        switch (key) {
            case FEventDefine.BuySucceed:
                // A null param1 shows entry 203 for 2 seconds. A non-null param1 that is not an
                // FShopItemInfo becomes null and gets entry 203 for 3 seconds inside
                // ShowBuyItemSuccessedTips.
                if (param1 != null) {
                    ShowBuyItemSuccessedTips(param1 as FShopItemInfo);
                } else {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 2f);
                }
                break;
            case FEventDefine.BuyError:
                // This screen ignores param1 on error and always shows entry 637.
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(637), 2f);
                break;
            case FEventDefine.UpdateVipInfo:
                // Also refreshes buyGoldPanel, through the properties and without presence checks.
                FFrontEndHUD.Instance.rechargeDiamondPanel.UpdateVIPInfo();
                FFrontEndHUD.Instance.buyGoldPanel.RefreshShowData();
                break;
            case FEventDefine.RefreshRechargeInfo:
                if (FFrontEndHUD.Instance.rechargeDiamondPanel != null) {
                    FFrontEndHUD.Instance.rechargeDiamondPanel.viewRecharge.RefreshData();
                }
                break;
            // Weapon lottery updates refresh the same recharge view as RefreshRechargeInfo, but
            // the test is on the _rechargeDiamondPanel field.
            case FEventDefine.RefreshLotteryWeaponInfo:
                if (FFrontEndHUD.Instance._rechargeDiamondPanel != null) {
                    FFrontEndHUD.Instance.rechargeDiamondPanel.viewRecharge.RefreshData();
                }
                break;
            case FEventDefine.GetVipAwardSucceed:
                if (FFrontEndHUD.Instance._rechargeDiamondPanel) {
                    FFrontEndHUD.Instance._rechargeDiamondPanel.viewVipRight.GetVipAwardSuc();
                }
                break;
            case FEventDefine.QueryVipAwardInfo:
                if (FFrontEndHUD.Instance._rechargeDiamondPanel) {
                    FFrontEndHUD.Instance._rechargeDiamondPanel.viewVipRight.RefreshData();
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Builds the tip from entry 1000011, formatted with the item name and a count, and idip data
    /// wins over cfg. For a PropBag the count is 1; otherwise it is the first item's iNum, so
    /// astItems must have at least one element. Example: an idip item whose astItems[0].iNum is 5
    /// formats with its name and 5 and shows for 3 seconds.
    /// </summary>
    void ShowBuyItemSuccessedTips(FShopItemInfo info) {
        if (info != null) {
            if (info.idip != null) {
                if (info.idip.chShopType == (byte)FShopItemInfo.EShopChannelType.PropBag) {
                    string showMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(1000011), FTableMgr.BytesToString(ref info.idip.szName), 1);
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, showMsg, 3f);
                } else {
                    string showMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(1000011), FTableMgr.BytesToString(ref info.idip.szName), info.idip.astItems[0].iNum);
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, showMsg, 3f);
                }
            } else if (info.cfg != null) {
                if (info.cfg.chShopType == (byte)FShopItemInfo.EShopChannelType.PropBag) {
                    string showMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(1000011), FTableMgr.BytesToString(ref info.cfg.szName), 1);
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, showMsg, 3f);
                } else {
                    // The cfg non-bag branch takes the name from info.res rather than info.cfg and
                    // shows for 2 seconds instead of 3.
                    string showMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(1000011), FTableMgr.BytesToString(ref info.res.szItemName), info.cfg.astItems[0].iNum);
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, showMsg, 2f);
                }
            } else {
                // With neither idip nor cfg data, this falls back to entry 203.
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 3f);
            }
        } else {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(203), 3f);
        }
    }
}
