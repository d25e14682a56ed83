/*
 * Fills one shop list cell from an FShopItemInfo and turns its buy, open and gift buttons into
 * requests. SetData first resets the optional widgets in HideItems. It then tries the random-bag
 * branch, then the activity exchange-bag branch, and only if both return false uses the configured
 * and IDIP paths. IDIP labels, the name panel and the gift button are set after that. Each branch
 * writes the shared fields id, buyType, nprice, priceType and ticketId that OnBtnBuyClick later
 * passes to HandleBuyReq, and any field a branch does not write keeps its earlier value. A short
 * countdown kept in curTime is ticked down by Update.
 */
using UnityEngine;
using protocol;
using tdrStruct;
public class FPropBagItem : MonoBehaviour {
    public UILabel nameLabel;
    public UILabel price;
    public UILabel originalPrice;
    public UISprite priceIcon;
    public UISprite priceOff;
    public UILabel[] actives;
    public UISprite icon;
    public UITexture texIcon;
    public UISprite qualityLine;
    public UISprite qualityAngle;
    [Tooltip("拥有的礼包券数量")]
    public UILabel ownTicketNum;
    [Tooltip("拥有的礼包券图标")]
    public UISprite ticketIcon;
    public GameObject newPoint;
    public GameObject hotPoint;
    public GameObject btnBuy;
    [Tooltip("活动礼包用，开启")]
    public UIButton btnOpen;
    public UILabel openCount;
    public UILabel openTimer;
    public UILabel openCardNum;
    [Tooltip("每日标签")]
    public GameObject dailyTag;
    [Tooltip("购买VIP的Label")]
    public UILabel buyVipLimit;
    [Tooltip("购买等级的Label")]
    public UILabel buyLevelLimit;
    [Tooltip("赠送礼包")]
    public GameObject btnGift;

    /// <summary>
    /// The item bound by the last SetData call. It is null until then, and both click handlers
    /// dereference it.
    /// </summary>
    private FShopItemInfo info = null;
    /// <summary>
    /// buyType, id, priceType and nprice are the arguments of the buy request, written by whichever
    /// SetData branch runs.
    /// </summary>
    private sbyte buyType;
    private int id;
    private sbyte priceType;
    private int nprice;
    /// <summary>
    /// Remaining time shown in actives[0], counted down in seconds by Update. The timer methods set
    /// it to -1 when no countdown is running, which keeps Update idle.
    /// </summary>
    private float curTime;
    /// <summary>
    /// Resource id of the item used as currency by random bags. It is 0 for the other branches and
    /// is always passed to HandleBuyReq.
    /// </summary>
    private int ticketId;
    #region life
    /// <summary>
    /// btnBuy and btnOpen are dereferenced here, so both must be assigned in the inspector.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = OnItemClick;
        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnOpen.gameObject).onClick = OnBtnOpen;
    }
    void OnDestroy()
    {
        // texIcon holds a texture loaded by SetPropBagIcon or one of the bag branches, and that
        // texture is unloaded when the cell is destroyed.
        if (texIcon.mainTexture != null)
        {
            Resources.UnloadAsset(texIcon.mainTexture);
            texIcon.mainTexture = null;
        }
    }
    void Update()
    {
        // Only values between 0 and 120 tick, so a longer remaining time shows a label that is set
        // once and never updated. For example, at curTime 0.01 a 0.02 s frame makes it negative,
        // shows message 508, and stops further ticks.
        if (curTime > 0 && curTime < 120)
        {
            curTime -= RealTime.deltaTime;
            if (curTime < 0)
            {
                actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            }
            else
            {
                SetTimeDesc((int)curTime);
            }
        }
    }
    #endregion
    void OnItemClick(GameObject btn)
    {
        // Cells whose info carries tips ignore clicks, and SetCommInfo applies the same test.
        if (info.tips != null)
        {
            return;
        }
        FFrontEndHUD.Instance.PropBagDetail.Show(info);
    }
    public void SetData(int index, FShopItemInfo info)
    {
        // A null item hides the cell and leaves the fields from the previous item untouched.
        if (info == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        this.info = info;
        // The reset must come first because the branches below only switch widgets on.
        HideItems();
        SetTipsAD();
        // Short-circuit order: a random bag wins, an activity bag is tried only if it is not
        // random, and SetCfgInfo and SetIDIPInfo run only when both return false. ticketId is
        // cleared there so the buy request carries no ticket.
        if (!SetRandomPropBag() && !SetActPropBagInfo())
        {
            ticketId = 0;
            SetCfgInfo();
            SetIDIPInfo();
        }
        // Runs for every branch but returns at once when the item has no idip record.
        SetIDIPActive();
        SetCommInfo();

        // Reads id, so it must follow the branch that sets id.
        SetActGiftInfo();
    }
    /// <summary>
    /// Restores the default look: btnBuy shown, everything else hidden. newPoint, hotPoint,
    /// dailyTag, buyVipLimit and buyLevelLimit are null-checked and optional. priceOff,
    /// ownTicketNum, btnOpen and the first three actives entries must exist.
    /// </summary>
    void HideItems()
    {
        if (newPoint)
        {
            newPoint.SetActive(false);
        }
        if (hotPoint)
        {
            hotPoint.SetActive(false);
        }

        priceOff.gameObject.SetActive(false);
        ownTicketNum.transform.parent.gameObject.SetActive(false);
        btnBuy.SetActive(true);

        btnOpen.gameObject.SetActive(false);

        if (dailyTag)
        {
            dailyTag.SetActive(false);
        }
        // The three actives labels are shown through their parents: 0 for time, 1 for count limit,
        // 2 for remaining purchases.
        actives[0].transform.parent.gameObject.SetActive(false);
        actives[1].transform.parent.gameObject.SetActive(false);
        actives[2].transform.parent.gameObject.SetActive(false);

        if (buyVipLimit)
        {
            buyVipLimit.gameObject.SetActive(false);
        }
        if (buyLevelLimit)
        {
            buyLevelLimit.gameObject.SetActive(false);
        }
    }

    void SetCfgInfo()
    {
        // Handles only items with a cfg and no idip; IDIP items are handled by SetIDIPInfo.
        if (info.idip != null || info.cfg == null) return;
        SetPriceType(info.cfg.chPriceType);
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
        price.text = info.cfg.iPrice.ToString();
        SetPropBagIcon(info.cfg.chGiftPackageType);

        buyType = info.cfg.chShopType;
        nprice = info.cfg.iPrice;
        id = info.cfg.iID;

        // Frame colour comes from the first packed item, so astItems must have at least one entry.
        SetNormalGiftQuality(info.cfg.astItems[0].iResID, info.cfg.astItems[0].iRevID);
    }
    /// <summary>
    /// For an IDIP item with a discount the sale price is shown and sent. For example, iPrice 100
    /// and iDiscountPrice 80 show "80" with original "100", make priceOff visible, and set nprice
    /// to 80.
    /// </summary>
    void SetIDIPInfo()
    {
        if (info.idip == null) return;
        SetPriceType(info.idip.chPriceType);
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
        SetPropBagIcon(info.idip.chGiftPackageType);
        if (info.idip.iDiscountPrice == info.idip.iPrice)
        {
            price.text = info.idip.iPrice.ToString();
            priceOff.gameObject.SetActive(false);
            nprice = info.idip.iPrice;
        }
        else
        {
            price.text = info.idip.iDiscountPrice.ToString();
            originalPrice.text = info.idip.iPrice.ToString();
            priceOff.gameObject.SetActive(true);
            nprice = info.idip.iDiscountPrice;
        }

        buyType = info.idip.chShopType;
        id = info.idip.iID;

        //新品标示判定
        if (info.idip.chStatus == 1)
        {
            // chStatus 1 shows newPoint and 2 shows hotPoint; any other value leaves both hidden
            // from HideItems.
            if (newPoint)
            {
                newPoint.SetActive(true);
            }
        }
        else if (info.idip.chStatus == 2)
        {
            if (hotPoint)
            {
                hotPoint.SetActive(true);
            }
        }

        // Cycle type 1 marks the item as daily.
        if (dailyTag && info.idip.iCycleType == 1)
        {
            dailyTag.SetActive(true);
        }
             
        SetNormalGiftQuality(info.idip.astItems[0].iResID, info.idip.astItems[0].iRevID);

        // The level or VIP limit label comes from the same idip record.
        SetBuyVipAndLevelLimitDesc(info.idip);
    }

    /// <summary>
    /// Picks a colour index for the frame sprites. Weapons and lansquenets take their quality from
    /// the rev-table record for revId if one exists, otherwise from the base record, then convert
    /// it to a colour. Chips use the compose rev quality when it resolves, otherwise res.iColor.
    /// All other types use res.iColor. A missing res, weapon or lansquenet record returns without
    /// touching the sprites, so they keep their previous names.
    /// </summary>
    void SetNormalGiftQuality(int resId, int revId)
    {
        if (info.res == null) { FFileLogger.Log("[FPropBagItem]: info.res is null"); return; }
        int quality = 0;
        int color = 0;
        var revTable = FTableMgr.Instance.itemIDRevTable.FindRecord(revId);
        // The branch follows info.res.iType, while resId is only used for the table lookup inside
        // the branch.
        switch (info.res.iType)
        {
            case (int)tdrStruct.ResItemType.EN_ITEM_TYPE_WEAPON:

                var weapon = FTableMgr.Instance.weaponTypeTable.FindRecord(resId);
                if (weapon == null)
                {
                    FFileLogger.Log("[FPropItem]::SetCommInfo weapon == null || weapon.stWeaponIconPath == null");
                    return;
                }
                if (revTable != null)
                {
                    quality = revTable.iQuality;
                }
                else
                {
                    quality = weapon.iWeaponQuality;
                }
                color = StorageModule.Instance.GetColorIndexByQuality(quality);
                break;
            case (int)tdrStruct.ResItemType.EN_ITEM_TYPE_LANSQUENET:
                var lansquenet = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
                if (lansquenet == null)
                {
                    return;
                }
                if (revTable != null)
                {
                    quality = revTable.iQuality;
                }
                else
                {
                    quality = lansquenet.iInitQuality;
                }
                color = StorageModule.Instance.GetColorIndexByQuality(quality);
                break;
            case (int)tdrStruct.ResItemType.EN_ITEM_TYPE_CHIP:
                if (info.res.iComposeRevID != 0)
                {
                    var tmp = FTableMgr.Instance.itemIDRevTable.FindRecord(info.res.iComposeRevID);
                    if (tmp != null)
                    {
                        quality = tmp.iQuality;
                        color = StorageModule.Instance.GetColorIndexByQuality(quality);
                    }
                    else
                    {
                        color = info.res.iColor;
                    }
                }
                else
                {
                    color = info.res.iColor;
                }
                break;
            default:
                color = info.res.iColor;
                break;
        }

        // qualityAngle is optional; qualityLine must be assigned.
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(color);
        if (qualityAngle != null)
        {
            qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(color);
        }
    }

    /// <summary>
    /// The type is stored in priceType, which is sent with the buy request.
    /// </summary>
    void SetPriceType(sbyte type)
    {
        // Types other than 1 and 2 clear the price icon.
        priceType = type;
        //1金币 2钻石 3人民币
        if (type == 1) { priceIcon.spriteName = "T_Icon_Gold_01"; }
        else if (type == 2) { priceIcon.spriteName = "T_Icon_Diamond_01"; }
        else { priceIcon.spriteName = string.Empty; }
    }

    /// <summary>
    /// 设置通用的信息
    /// </summary>
    void SetCommInfo()
    {
        if (info.tips != null)
        {
            return;
        }
        // Shows the name panel; tips items return before this and leave it as it was.
        nameLabel.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps a gift package type to a texture name and loads it into texIcon. An unmatched type
    /// leaves iconPath null, and that null is still passed to GetIdipResPath.
    /// </summary>
    void SetPropBagIcon(int type)
    {
        string iconPath = null;
        switch ((GiftPackageType)type)
        {
            case GiftPackageType.EN_GIFT_PACKAGE_NEWPLAYER:
                iconPath = "NewPlayer";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_VIP:
                iconPath = "Vip";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_OPERATION:
                iconPath = "Operation";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_RECRUITGIFE:
                iconPath = "Recruit";

                break;
            case GiftPackageType.EN_GIFT_PACKAGE_EXP:
                iconPath = "Exp";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_SHOTGUN:
                iconPath = "ShotGun";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_MACHINECARBINE:
                iconPath = "MachineCarbine";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_MACHINEGUN:
                iconPath = "MachineGun";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_SNIPER:
                iconPath = "Sniper";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_EQUIPMENT:
                iconPath = "Equipment";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_EXPWEAPOON:
                iconPath = "ExpWeapon";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_EXPLANSQUENT:
                iconPath = "ExpLansquent";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_EXPCARRIER:
                iconPath = "ExpCarrier";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_GOLD:
                iconPath = "GiftGold1";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_VIPINTEGRATED:
                iconPath = "VIPIntegrated";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_VIPEQUIPMENT:
                iconPath = "VIPEquipment";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_VIPEXP:
                iconPath = "VIPExp";
                break;
            case GiftPackageType.EN_GIFT_PACKAGE_VIPACCESSORIES:
                iconPath = "VIPAccessories";
                break;
        }
        FResourceMgr.Instance.LoadTexture(texIcon, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconPath));
    }

    void SetIDIPActive()
    {
        if (info.idip == null)
        {
            return;
        }
        // General items show remaining purchases, VIP gifts a count limit, and VIP-buy items
        // remaining purchases. The time limit below runs for every type.
        switch (info.idip.chType)
        {
            case (int)ShopType.EN_SHOP_TYPE_GENERAL:
                SetIDIPWorth();
                SetIDIPTimeLimit();
                break;
            case (int)ShopType.EN_SHOP_TYPE_VIPGIFT:
                SetIDIPCountLimit();
                break;
            case (int)ShopType.EN_SHOP_TYPE_VIPBUY:
                SetIDIPWorth();
                break;
        }
        SetIDIPTimeLimit();
    }

    void SetIDIPTimeLimit()
    {
        // No end time, or a span between start and end larger than 86400000, means no timer is
        // shown.
        if (info.idip.dwTimeEnd <= 0)
        {
            return;
        }
        if (info.idip.dwTimeEnd - info.idip.dwTimeStart > 86400000)
        {
            return;
        }
        // curTime is cleared first so Update stays idle while a not-started (509) or ended (508)
        // message is shown.
        curTime = -1;
        actives[0].transform.parent.gameObject.SetActive(true);
        var nowServerTime = FGlobalPlayerData.Instance.NowServerTime;

        if (nowServerTime < info.idip.dwTimeStart)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(509);
            return;
        }
        else if (nowServerTime > info.idip.dwTimeEnd)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            return;
        }

        // For example, start 1000, end 5000 and now 2000 give curTime 3000, which is then
        // formatted by SetTimeDesc.
        nowServerTime = info.idip.dwTimeEnd - nowServerTime;
        curTime = nowServerTime;
        SetTimeDesc((int)nowServerTime);
    }

    /// <summary>
    /// Uses the largest unit that time strictly exceeds and truncates by integer division. For
    /// example, 2.5 × HOUR_SECONDS formats 2 with message 1000006. A value exactly equal to
    /// DAY_SECONDS falls to the hour branch.
    /// </summary>
    void SetTimeDesc(int time)
    {
        if (time > EDateTime.DAY_SECONDS)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / EDateTime.DAY_SECONDS);
        }
        else if (time > EDateTime.HOUR_SECONDS)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), time / EDateTime.HOUR_SECONDS);
        }
        else if (time > EDateTime.MINUTE_SECONDS)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), time / EDateTime.MINUTE_SECONDS);
        }
        else
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), time);
        }
    }

    void SetIDIPCountLimit()
    {
        actives[1].transform.parent.gameObject.SetActive(true);
        // Shows the configured purchase limit as text.
        actives[1].text = string.Format(FTableMgr.Instance.GetPopMsgStr(673), info.idip.iLimitCount.ToString());
    }

    void SetIDIPWorth()
    {
        // Remaining purchases are the individual limit minus the count already bought. For
        // example, a limit of 5 with 2 bought formats 3 and 5.
        var curCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
        actives[2].transform.parent.gameObject.SetActive(true);
        actives[2].text = string.Format(
            FTableMgr.Instance.GetPopMsgStr(1000032), info.idip.iIndividualLimitCount - curCount, info.idip.iIndividualLimitCount);
    }

    void SetTipsAD()
    {
    }
    /// <summary>
    /// Handles the eight tiered random-gift package types and returns true so SetData skips the
    /// other branches. The quality values 2, 3, 6 and 10 match the cases in GetQualityLineImgName.
    /// These bags are priced in items: ticketId and nprice come from iPriceItemResID and
    /// iPriceItemNum. Any other type returns false before any widget is changed.
    /// </summary>
    bool SetRandomPropBag()
    {
        if (info.cfg == null)
        {
            return false;
        }
        int quality = 0;
        string iconPath = null;
        switch (info.cfg.chGiftPackageType)
        {
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_ITEM_GREEN:
                iconPath = "GiftGreenWeapon";
                quality = 2;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_CHIP_GREEN:
                iconPath = "GiftGreenGoods";
                quality = 2;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_ITEM_BLUE:
                iconPath = "GiftBlueWeapon";
                quality = 3;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_CHIP_BLUE:
                iconPath = "GiftBlueGoods";
                quality = 3;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_ITEM_PURPLE:
                iconPath = "GiftPurpleWeapon";
                quality = 6;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_CHIP_PURPLE:
                iconPath = "GiftPurpleGoods";
                quality = 6;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_ITEM_ORANGE:
                iconPath = "GiftOrangeWeapon";
                quality = 10;
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_CHIP_ORANGE:
                iconPath = "GiftOrangeGoods";
                quality = 10;
                break;
            default:
                return false;
        }
        FResourceMgr.Instance.LoadTexture(texIcon, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconPath));
        btnBuy.SetActive(true);
        id = info.cfg.iID;
        buyType = info.cfg.chShopType;
        // SetPriceType is not called here, so the price icon is taken from the res sprite below
        // instead.
        priceType = 0;
        ticketId = info.cfg.iPriceItemResID;
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(quality);
        if (qualityAngle != null)
        {
            qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(quality);
        }
        //label
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
        // Shows how many of the price item the player owns, for example "x3".
        ownTicketNum.transform.parent.gameObject.SetActive(true);
        ownTicketNum.text = "x" + StorageModule.Instance.GetItemCount(ticketId);
        nprice = info.cfg.iPriceItemNum;
        price.text = nprice.ToString();
        // Reads info.res, so a random bag needs a res record. The ticket icon mirrors the price
        // icon.
        priceIcon.spriteName = FTableMgr.BytesToString(ref info.res.szAtlasSpriteName);
        ticketIcon.spriteName = priceIcon.spriteName;

        return true;
    }
    /// <summary>
    /// Maps a colour index to a frame sprite name; any value other than 3, 6, 2 or 10 gets the _01
    /// sprite.
    /// </summary>
    public string GetQualityLineImgName(int iColor)
    {
        switch (iColor)
        {
            case 3://蓝
                return "T_Icon_pvppinzhi_03";
            case 6://紫
                return "T_Icon_pvppinzhi_04";
            case 2://绿
                return "T_Icon_pvppinzhi_02";
            case 10://橙
                return "T_Icon_pvppinzhi_06";
        }
        return "T_Icon_pvppinzhi_01";
    }
    /// <summary>
    /// 直接购买
    /// </summary>
    void OnBtnBuyClick(GameObject btn)
    {
        // Passes info.idip, which is null for cfg-only items. The request always asks for a
        // quantity of 1, using the fields set by the SetData branch.
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true))
        {
            return;
        }
        FGameRoot.Instance.businessMgr.HandleBuyReq(buyType, id, nprice, priceType, 1, ticketId);
    }

    /// <summary>
    /// Handles the gold and diamond exchange bags, which need at least one packed item. If the
    /// player has use data for the first item and has used it fewer times than the limit, the buy
    /// button is swapped for the open button. Otherwise, when there is no use data, the activity's
    /// time window is shown. When the limit is reached, neither is shown.
    /// </summary>
    bool SetActPropBagInfo()
    {
        if (info.cfg == null || info.cfg.iItemCount <= 0)
        {
            return false;
        }
        int quality = 0;
        string iconPath = null;
        protocol.ActivityCfg activityCfg = null;
        switch (info.cfg.chGiftPackageType)
        {
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_EXCHANGE_GOLD:
                iconPath = "GiftGold";
                quality = 2;
                activityCfg = FGameRoot.Instance.idipActiveMgr.GetActivityCfg(WFActivityType.EN_WFACTIVITY_EXCHANGE, (int)WFActiveExchangeCfg.EN_WFACTIVITY_EXCHANGE_GOLD);
                break;
            case (int)protocol.GiftPackageType.EN_GIFT_PACKAGE_EXCHANGE_DIAMOND:
                iconPath = "GiftGem";
                quality = 2;
                activityCfg = FGameRoot.Instance.idipActiveMgr.GetActivityCfg(WFActivityType.EN_WFACTIVITY_EXCHANGE, (int)WFActiveExchangeCfg.EN_WFACTIVITY_EXCHANGE_DIAMOND);
                break;
            default:
                return false;
        }
        FResourceMgr.Instance.LoadTexture(texIcon, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconPath));
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(quality);
        if (qualityAngle != null)
        {
            qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(quality);
        }
        ticketId = 0;
        //label
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
        price.text = info.cfg.iPrice.ToString();

        buyType = info.cfg.chShopType;
        nprice = info.cfg.iPrice;
        id = info.cfg.iID;
        SetPriceType(info.cfg.chPriceType);
        var useInfo = FBusinessMgr.Instance.GetItemUse(info.cfg.astItems[0].iResID);
        if (useInfo != null)
        {
            var useCfg = FTableMgr.Instance.itemUseCfg.FindRecord(useInfo.dwResID);
            if (useCfg != null && useCfg.dwLimitCount > useInfo.wCount)
            {
                btnBuy.SetActive(false);
                btnOpen.gameObject.SetActive(true);
                // For example, limit 3 and 1 use show 2 opens left.
                openCount.text = FTableMgr.Instance.GetPopMsgStr(506) + "：" + (useCfg.dwLimitCount - useInfo.wCount);
                var nowServerTime = FGlobalPlayerData.Instance.NowServerTime;
                // Opening is allowed once dwInterval has passed since the last use. For example,
                // interval 600, last use 1000 and now 1300 disable the button and show 300 via
                // SetOpenTimer.
                if (nowServerTime >= useCfg.dwInterval + useInfo.dwLastUseTime)
                {
                    btnOpen.isEnabled = true;
                    openTimer.gameObject.SetActive(false);
                }
                else
                {
                    btnOpen.isEnabled = false;
                    SetOpenTimer((int)(useCfg.dwInterval + useInfo.dwLastUseTime - nowServerTime));
                }
                // Shows the owned count of the item being opened.
                openCardNum.text = StorageModule.Instance.GetItemCount((int)useInfo.dwResID).ToString();
            }
        }
        else if (activityCfg != null)
        {
            SetActBagTimeLimit(activityCfg.dwBeginTimeStamp, activityCfg.dwEndTimeStamp);
        }

        return true;
    }

    /// <summary>
    /// Same logic as SetIDIPTimeLimit, using the activity's timestamps. Because the subtraction is
    /// unsigned, a start after the end wraps to a huge span and returns early.
    /// </summary>
    void SetActBagTimeLimit(uint startTime, uint endTime)
    {
        if (endTime <= 0)
        {
            return;
        }
        if (endTime - startTime > 86400000)
        {
            return;
        }
        curTime = -1;
        actives[0].transform.parent.gameObject.SetActive(true);
        var nowServerTime = FGlobalPlayerData.Instance.NowServerTime;

        if (nowServerTime < startTime)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(509);
            return;
        }
        else if (nowServerTime > endTime)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            return;
        }

        nowServerTime = endTime - nowServerTime;
        curTime = nowServerTime;
        SetTimeDesc((int)nowServerTime);
    }

    /// <summary>
    /// Builds message 507 followed by the remaining time, with a partial unit counted as a whole
    /// one. For example, 1.5 × HOUR_SECONDS shows 2. In the day branch 1000 is subtracted before
    /// dividing. A time of 0 or below leaves only the prefix.
    /// </summary>
    void SetOpenTimer(int time)
    {
        openTimer.gameObject.SetActive(true);
        openTimer.text = FTableMgr.Instance.GetPopMsgStr(507);
        if (time > EDateTime.DAY_SECONDS)
        {
            time -= 1000;
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / EDateTime.DAY_SECONDS + 1);
        }
        else if (time > EDateTime.HOUR_SECONDS)
        {
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), time / EDateTime.HOUR_SECONDS + 1);
        }
        else if (time > 0)
        {
            openTimer.text += string.Format(FTableMgr.Instance.GetPopMsgStr(1000010), time / EDateTime.MINUTE_SECONDS + 1);
        }
    }

    /// <summary>
    /// 开启
    /// </summary>
    void OnBtnOpen(GameObject btn)
    {
        // Sends a use request for the first packed item. No widget is updated here, so the cell
        // changes only when it is bound again.
        if (info.cfg != null && info.cfg.iItemCount > 0)
        {
            FBusinessMgr.Instance.HandleActPropBagUseReq(info.cfg.astItems[0].iResID);
        }
    }
    /// <summary>
    /// 购买等级 / vip 限制
    /// </summary>
    void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
    {
        if (idip == null)
        {
            return;
        }
        if (idip.chBuyableMaxLevel != 0 && buyLevelLimit != null)
        {
            if (idip.chBuyableMinLevel != idip.chBuyableMaxLevel)
            {
                buyLevelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700438), idip.chBuyableMinLevel + "-" + idip.chBuyableMaxLevel);
            }
            else
            {
                buyLevelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700438), idip.chBuyableMaxLevel);
            }
            buyLevelLimit.gameObject.SetActive(true);
        }
        else if (idip.chVIPLevelMax != 0 && buyVipLimit != null)
        {
            if (idip.chVIPLevelMax != idip.chVIPLevelMin)
            {
                var vipInerval = string.Format(FTableMgr.Instance.GetPopMsgStr(1000033), idip.chVIPLevelMin, idip.chVIPLevelMax);
                buyVipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000035), vipInerval);
            }
            else
            {
                var vipRange = string.Format(FTableMgr.Instance.GetPopMsgStr(1000034), idip.chVIPLevelMax);
                buyVipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000035), vipRange);
            }
            buyVipLimit.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Not wired in Awake. It opens the gift detail for the bound item.
    /// </summary>
    public void OnBtnGiftClick()
    {
        FFrontEndHUD.Instance.PropGiftDetail.Show(info);
    }

    void SetActGiftInfo()
    {
        // The gift button is optional; its state is looked up by the id set during SetData.
        if (btnGift != null)
        {
            btnGift.SetActive(FGameRoot.Instance.idipActiveMgr.CheckShopGiveGiftState(id));
        }
    }
}
