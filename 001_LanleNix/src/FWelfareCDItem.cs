/*
 * Drives one buyable activity gift-pack entry. SetData stores the shop item info and resets the
 * buttons and timer panel through HideItems. SetActPropBagInfo then reads the config to load the
 * icon, cache the price, shop type and id, and choose between the buy button and an open button.
 * OnBtnBuyClick sends those cached values to the business manager after a level and VIP check, so
 * buying depends on SetActPropBagInfo having run. Update counts down curTime, which
 * SetActBagTimeLimit fills in, and SetTimeDesc and SetOpenTimer turn seconds into day, hour,
 * minute or second text from pop-message templates.
 */
using UnityEngine;
using protocol;

public class FWelfareCDItem : MonoBehaviour
{
    public UILabel price;
    public UISprite priceIcon;
    public UILabel buyLimitTimeLabel;
    
    public UITexture texIcon;
    public GameObject btnBuy;

    [Tooltip("活动礼包用，开启")]
    public UIButton btnOpen;
    public UILabel openCount;
    public UILabel openTimer;
    public UILabel openCardNum;

    FShopItemInfo info;

    sbyte shopType;
    int id;
    sbyte priceType;
    int nprice;

    /// <summary>
    /// Seconds left in the activity window. Update only ticks it while it lies strictly between 0
    /// and 120, and -1 marks a window that has not started or has already ended.
    /// </summary>
    float curTime = 0;

    /// <summary>
    /// Ticket sent with each buy request; SetActPropBagInfo resets it to 0.
    /// </summary>
    int ticketId = 0;
     
    void Awake()
    {
        UIEventListener.Get(texIcon.gameObject).onClick = OnItemClick;
        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnOpen.gameObject).onClick = OnBtnOpen;
    }

    void OnDestroy()
    {
        // Releases the icon texture loaded by SetActPropBagInfo and drops the widget's reference
        // to the unloaded asset.
        if (texIcon.mainTexture != null) {
            Resources.UnloadAsset(texIcon.mainTexture);
            texIcon.mainTexture = null;
        }
    }

    void Update()
    {
        // Longer windows are written once as days, hours or minutes and then left as they are.
        // Only the last two minutes count down each frame: a value of 119.5 drops by
        // RealTime.deltaTime per frame until it goes negative and the ended message replaces the
        // seconds text.
        if (curTime > 0 && curTime < 120f) {
            curTime -= RealTime.deltaTime;
            if (curTime < 0) {
                buyLimitTimeLabel.text = FTableMgr.Instance.GetPopMsgStr(508);
            }
            else {
                SetTimeDesc((int)curTime);
            }
        }
    }

    void OnItemClick(GameObject btn)
    {
        // Items that carry tips open no detail view.
        if (info.tips != null) {
            return;
        }
        FFrontEndHUD.Instance.PropBagDetail.Show(info);
    }

    public void SetData(int index, FShopItemInfo info)
    {
        this.info = info;
        // Visibility is reset first, and SetActPropBagInfo only turns on the open button or the
        // timer panel when the config calls for it. When it returns false, the reset state stays
        // and the price, id and icon keep their earlier values.
        HideItems();
        SetActPropBagInfo();
    }

    void HideItems()
    {
        btnBuy.SetActive(true);
        btnOpen.gameObject.SetActive(false);
        buyLimitTimeLabel.transform.parent.gameObject.SetActive(false);
    }

    void SetPriceType(sbyte _type)
    {
        priceType = _type;
        // Price types other than gold and diamond leave the icon sprite unchanged.
        if (_type == (sbyte)PayMoneyType.MONEY_TYPE_GOLD) {
            priceIcon.spriteName = "T_Icon_Gold_01";
        }
        else if (_type == (sbyte)PayMoneyType.MONEY_TYPE_DIAMOND) {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
    }

    void SetTimeDesc(int time)
    {
        // Thresholds are strict and division truncates. For example, 90061 gives 1 day and 7200
        // gives 2 hours; exactly 3600 falls to the minute branch as 60, and 60 or less is shown as
        // seconds.
        if (time > 86400) {
            buyLimitTimeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / 86400);
        } else if (time > 3600) {
            buyLimitTimeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), time / 3600);
        } else if (time > 60) {
            buyLimitTimeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), time / 60);
        }
        else {
            buyLimitTimeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), time);
        }
    }

    void OnBtnBuyClick(GameObject btn)
    {
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true)) {
            return;
        }
        
        // Sends the shop type, id, price, price type and ticket cached by SetActPropBagInfo, with
        // a quantity of 1.
        FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, nprice, priceType, 1, ticketId);
    }

    bool SetActPropBagInfo()
    {
        // Only configs with items and a gold or diamond gift-package type are shown; all others
        // return false before anything is loaded or cached.
        if (info.cfg == null || info.cfg.iItemCount <= 0) {
            return false;
        }
        string idipResPath = null;
        ActivityCfg actCfg = null;
        //活动礼包
        switch (info.cfg.chGiftPackageType) {
            case (sbyte)CfgWfType.GIFT_PACKAGE_GOLD:
                idipResPath = "GiftGold";
                // Both package types query the same activity type, differing only in the FIdip
                // key, and each picks its own icon resource name.
                actCfg = FGameRoot.Instance.idipActiveMgr.GetActivityCfg(WFActivityType.WF_YILIBAO_ACTIVITY, (byte)FIdip.GLOD_COUNT);
                break;
            case (sbyte)CfgWfType.GIFT_PACKAGE_DIAMOND:
                idipResPath = "GiftGem";
                actCfg = FGameRoot.Instance.idipActiveMgr.GetActivityCfg(WFActivityType.WF_YILIBAO_ACTIVITY, (byte)FIdip.DIAMOND_COUNT);
                break;
            default:
                return false;
        }
        FResourceMgr.Instance.LoadTexture(texIcon, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(idipResPath));
        ticketId = 0;
        price.text = info.cfg.iPrice.ToString();
        shopType = info.cfg.chShopType;
        nprice = info.cfg.iPrice;
        id = info.cfg.iID;
        SetPriceType(info.cfg.chPriceType);

        // Shows how many of the pack's first item the player already holds.
        if (info.cfg.astItems.Length > 0) {
            openCardNum.text = StorageModule.Instance.GetItemCount(info.cfg.astItems[0].iResID).ToString();
        }
        //检查有没有使用限制
        ItemUseNode item = FBusinessMgr.Instance.GetItemUse(info.cfg.astItems[0].iResID);
        // A use record under its limit swaps buying for opening; with a limit of 3 and 1 used, 2
        // opens are shown as left. A record at or over its limit runs neither branch, so the buy
        // button stays. The activity time window is shown only when there is no record.
        if (item != null) {
            tdrStruct.ResItemUseCfg cfg = FTableMgr.Instance.itemUseCfg.FindRecord((ulong)item.dwResID);
            if (cfg != null && cfg.dwLimitCount > item.wCount) {
                btnBuy.SetActive(false);
                btnOpen.gameObject.SetActive(true);
                openCount.text = string.Format(FTableMgr.Instance.GetPopMsgStr(506), cfg.dwLimitCount - item.wCount);
                uint leftTime = FGlobalPlayerData.Instance.NowServerTime;
                // Opening is allowed once the interval has passed since the last use. Otherwise
                // the button is disabled and the remaining seconds, lastUse + interval - now, go
                // to SetOpenTimer.
                if (leftTime >= cfg.dwInterval + item.dwLastUseTime) {
                    btnOpen.isEnabled = true;
                    openTimer.gameObject.SetActive(false);
                }
                else {
                    btnOpen.isEnabled = false;
                    SetOpenTimer((int)(cfg.dwInterval + item.dwLastUseTime - leftTime));
                }
            }
        }
        else if (actCfg != null) {
            SetActBagTimeLimit(actCfg.dwBeginTimeStamp, actCfg.dwEndTimeStamp);
        }
        return true;
    }

    void SetActBagTimeLimit(uint startTime, uint endTime)
    {
        //调试表未配置时
        if (endTime <= 0) {
            return;
        }
        // This is an unsigned subtraction. A window longer than 86,400,000 seconds, or an end
        // before the start (which wraps to a huge value), leaves the panel hidden.
        if (endTime - startTime > 86400000u) {
            return;
        }
        // Stops the Update countdown unless the in-window branch below stores a real remaining
        // time.
        curTime = -1;
        buyLimitTimeLabel.transform.parent.gameObject.SetActive(true);
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
        if (nowTime < startTime) {
            buyLimitTimeLabel.text = FTableMgr.Instance.GetPopMsgStr(509);
            return;
        }
        if (nowTime > endTime) {
            buyLimitTimeLabel.text = FTableMgr.Instance.GetPopMsgStr(508);
            return;
        }
        
        // nowTime is reused as the seconds left. With an end of 5000 and a now of 4900, it becomes
        // 100, which Update then counts down because it is under 120.
        nowTime = endTime - nowTime;
        this.curTime = nowTime;
        SetTimeDesc((int)nowTime);
    }

    void SetOpenTimer(int time)
    {
        openTimer.gameObject.SetActive(true);
        openTimer.text = FTableMgr.Instance.GetPopMsgStr(507);
        // Each branch rounds up by adding 1 to the truncated quotient, so 7200 shows 3 hours and
        // 59 shows 1 minute. The day branch first subtracts 1000, so 90000 gives 89000 / 86400 + 1
        // = 2 days. A time of 0 or less appends nothing after the prefix.
        if (time > 86400) {
            time -= 1000;
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / 86400 + 1);
        }
        else if (time > 3600) {
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), time / 3600 + 1);
        }
        else if (time > 0) {
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), time / 60 + 1);
        }
    }

    void OnBtnOpen(GameObject btn)
    {
        if (info.cfg != null && info.cfg.iItemCount > 0) {
            // Asks the business manager to use the pack's first item.
            FBusinessMgr.Instance.HandleActPropBagUseReq(info.cfg.astItems[0].iResID);
        }
    }
}
