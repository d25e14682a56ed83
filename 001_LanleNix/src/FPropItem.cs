/*
 * Drives one shop entry card in an NGUI list. SetData takes an FShopItemInfo and fills the name,
 * price, discount, badges, quality steps, lease details, item type and power labels; the card then
 * handles its own click and buy button. The data comes from an idip shop record, a static cfg
 * record, or a tips record that turns the card into an advertisement banner, while info.res
 * supplies the icon and colour. The setters share private state (buyType, resID, revID, shopId,
 * nprice, priceType, isLease) that later steps and the click handlers read, so they run in the
 * fixed order set by SetData. Update then ticks a countdown label for short timed offers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tsf4g_tdr_csharp;
using tdrStruct;

public class FPropItem : MonoBehaviour
{
    public UILabel nameLabel;

    public UILabel price;

    public UILabel originalPrice;

    public UISprite priceIcon;

    public UISprite priceOFf;

    public UILabel[] actives;

    public UISprite[] steps;

    public UISprite[] maxQualitys;

    public UISprite icon;

    public UITexture texIcon;

    public UITexture ad;

    public UISprite qualityLine;

    public UnityEngine.GameObject maxQualityGo;

    public UnityEngine.GameObject newPoint;

    public UnityEngine.GameObject hotPoint;

    public UnityEngine.GameObject forever;

    [Tooltip("物品的类型图标")]
    public UISprite ItemTypeIcon;

    [Tooltip("物品的类型名称")]
    public UILabel ItemTypeName;

    [Tooltip("物品的满级战力值")]
    public UILabel ItemPower;

    [Tooltip("物品评级")]
    public UISprite rating;

    public Transform leaseInfoTrans;

    public UILabel labelLeaseTime;

    [Tooltip("是否拥有，用于皮肤")]
    public UnityEngine.GameObject owned;

    [Tooltip("是否已装备，用于皮肤")]
    public UnityEngine.GameObject equi;

    public UnityEngine.GameObject btnBuy;

    /// <summary>
    /// Resource id of the first entry in the record's astItems. It is used for table lookups, the
    /// buy-button guard and the avatar state handoff.
    /// </summary>
    private int resID;

    /// <summary>
    /// Rev id of that same first item. It keys itemIDRevTable for quality, lease time and the
    /// upgrade lock.
    /// </summary>
    private int revID;

    private FShopItemInfo info;

    /// <summary>
    /// Seconds left on a timed offer. SetIDIPTimeLimit sets it to -1 when no countdown should run,
    /// and Update only ticks it while it is between 0 and 120.
    /// </summary>
    private float curTime = 0.0f;

    /// <summary>
    /// Shop type, cast to protocol.BuyType wherever it is read. It selects the icon source, the ad
    /// image set, the detail panel and the extra buy checks.
    /// </summary>
    private sbyte buyType;

    private int shopId;

    private sbyte priceType;

    /// <summary>
    /// Price sent with the buy request. For idip records that have a discount it is the discount
    /// price; otherwise it is the list price.
    /// </summary>
    private int nprice;

    /// <summary>
    /// Reset in HideItems and set by SetCommInfo for leased weapons and skins. ShowItemDetail reads
    /// it to pick the lease detail panel.
    /// </summary>
    private bool isLease = false;

    [Tooltip("每日标签")]
    public UnityEngine.GameObject dailyTag;

    [Tooltip("购买等级Label")]
    public UILabel buyLevelLimit;

    [Tooltip("购买VIP的Label")]
    public UILabel buyVipLimit;

    [Tooltip("赠送礼包")]
    public UnityEngine.GameObject btnGift;

    /// <summary>
    /// Original x positions captured in Awake: [0] is the time row, [1] the worth row and [2] the
    /// gift button. AdjustActivePosition reuses them as layout slots.
    /// </summary>
    private float[] activeX = new float[3];

    /// <summary>
    /// Parent of actives[0]. It holds the countdown text and is shown only by SetIDIPTimeLimit.
    /// </summary>
    private Transform limitTime;

    /// <summary>
    /// Parent of actives[2]. It holds the remaining-count text and is shown only by SetIDIPWorth.
    /// </summary>
    private Transform limitWorth;

    private void Awake()
    {
        // Clicking anywhere on the card opens its detail view. The lines below need actives to
        // hold at least three labels, because index 2 is read.
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        limitTime = actives[0].transform.parent;
        limitWorth = actives[2].transform.parent;

        if (limitTime != null)
        {
            activeX[0] = limitTime.localPosition.x;
        }
        if (limitWorth != null)
        {
            activeX[1] = limitWorth.localPosition.x;
        }
        if (btnGift != null)
            activeX[2] = btnGift.transform.localPosition.x;
    }

    private void OnDestroy()
    {
        // Textures loaded into the ad banner and the texture icon are released with
        // Resources.UnloadAsset when the card is destroyed. The references are then cleared so the
        // widgets no longer point at the unloaded asset.
        if (ad.mainTexture != null)
        {
            UnityEngine.Resources.UnloadAsset(ad.mainTexture);
            ad.mainTexture = null;
        }
        if (texIcon != null && texIcon.mainTexture != null)
        {
            UnityEngine.Resources.UnloadAsset(texIcon.mainTexture);
            texIcon.mainTexture = null;
        }

    }

    private void Update()
    {
        if (curTime > 0 && curTime < 120) //剩余时间小于120s时倒计时，小于0显示已过期
        {
            //计算时间
            curTime -= RealTime.deltaTime;
            // Once the countdown drops below zero, the label switches to message 508, the same
            // text SetIDIPTimeLimit shows after the end time. On the next frame the curTime > 0
            // test fails, so ticking stops.
            if (curTime < 0)
            {
                actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            }
            else
            {
                // The remaining time is truncated to whole seconds. For example, 59.7 left shows
                // as 59 through the seconds message.
                SetTimeDesc((int)curTime);
            }
        }
    }

    private void OnItemClick(UnityEngine.GameObject btn)
    {
        ShowItemDetail();
    }

    /// <summary>
    /// Order matters. HideItems resets the shared widgets and isLease. The cfg and IDIP setters
    /// fill in buyType, resID, revID and shopId, which SetCommInfo reads. SetCommInfo decides on
    /// the gift button, and AdjustActivePosition reads that button's state last. SetTipsAD runs
    /// after the setters, so it switches on this item's buyType.
    /// </summary>
    public void SetData(int index, FShopItemInfo info)
    {
        this.info = info;
        HideItems();
        SetCfgInfo();
        SetIDIPInfo();
        SetTipsAD();
        SetIDIPActive();
        SetCommInfo();
        AdjustActivePosition();
    }

    /// <summary>
    /// Puts every per-item widget back to its default before the setters run, so a repeated SetData
    /// call does not carry over the previous item's state. Badges, ad, owned, equipped, daily tag
    /// and limit labels are hidden, and the buy button is shown again. Each widget is optional and
    /// is skipped when unassigned.
    /// </summary>
    private void HideItems()
    {
        isLease = false;
        if (newPoint)
        {
            newPoint.SetActive(false);
        }
        if (hotPoint)
        {
            hotPoint.SetActive(false);
        }
        if (ad)
        {
            ad.gameObject.SetActive(false);
        }
        if (owned)
        {
            owned.SetActive(false);
        }
        if (equi)
        {
            equi.SetActive(false);
        }
        if (btnBuy)
        {
            btnBuy.SetActive(true);
        }
        if (dailyTag)
        {
            dailyTag.SetActive(false);
        }
        if (buyVipLimit)
        {
            buyVipLimit.gameObject.SetActive(false);
        }
        if (buyLevelLimit)
        {
            buyLevelLimit.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills price and identifiers from the static cfg record, but only when no idip record exists,
    /// so idip data wins whenever both are present. The cfg path never shows a discount: the
    /// strikeout widget is hidden and nprice is the list price.
    /// </summary>
    private void SetCfgInfo()
    {
        if (info.idip != null)
            return;

        if (info.cfg == null)
            return;

        SetPriceType(info.cfg.chPriceType);

        if (nameLabel)
        {
            // Produces "[-][ Name ]". The leading [-] is NGUI's end-colour tag, and the name
            // follows inside literal brackets padded with spaces.
            nameLabel.text = "[-][" + " " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
        }

        if (price)
        {
            price.text = info.cfg.iPrice.ToString();
        }

        if (priceOFf)
        {
            priceOFf.gameObject.SetActive(false);
        }

        buyType = info.cfg.chShopType;
        nprice = info.cfg.iPrice;
        // Only the first entry of astItems is read, so the record must have at least one item.
        resID = info.cfg.astItems[0].iResID;
        revID = info.cfg.astItems[0].iRevID;
        shopId = info.cfg.iID;
    }

    /// <summary>
    /// Fills price, identifiers, badges and purchase limits from the idip record. A discount is
    /// detected by iDiscountPrice differing from iPrice. For example, 80 against 100 shows 80, puts
    /// 100 in originalPrice, shows the strikeout and charges 80.
    /// </summary>
    private void SetIDIPInfo()
    {
        if (info.idip == null || price == null || priceOFf == null || nameLabel == null)
            return;
        SetPriceType(info.idip.chPriceType);

        nameLabel.text = "[-][" + " " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";

        if (info.idip.iDiscountPrice == info.idip.iPrice)
        {
            price.text = info.idip.iPrice.ToString();
            priceOFf.gameObject.SetActive(false);
            nprice = info.idip.iPrice;
        }
        else
        {
            price.text = info.idip.iDiscountPrice.ToString();
            if (originalPrice)
            {
                originalPrice.text = info.idip.iPrice.ToString();
            }
            priceOFf.gameObject.SetActive(true);
            nprice = info.idip.iDiscountPrice;
        }

        buyType = info.idip.chShopType;
        resID = info.idip.astItems[0].iResID;
        revID = info.idip.astItems[0].iRevID;
        shopId = info.idip.iID;


        // At most one of the new and hot badges is shown, chosen by chStatus. Any other status
        // shows neither.
        if (info.idip.chStatus == (sbyte)SHOP_MARK_TYPE.SMT_NEW)
        {
            if (newPoint)
            {
                newPoint.SetActive(true);
            }
        }
        else if (info.idip.chStatus == (sbyte)SHOP_MARK_TYPE.SMT_HOT)
        {
            if (hotPoint)
            {
                hotPoint.SetActive(true);
            }
        }

        if (dailyTag && info.idip.iCycleType == (int)EShopCycleType.ESCT_Daily)
        {
            dailyTag.SetActive(true);
        }

        SetBuyVipAndLevelLimitDesc(info.idip);
    }

    /// <summary>
    /// Both limit rows start hidden and are reopened only by the worth and time helpers, so
    /// cfg-only items show neither. chType decides whether the worth row applies, and the
    /// count-only case calls an empty helper. The time limit is checked for every idip record,
    /// whatever its chType.
    /// </summary>
    private void SetIDIPActive()
    {
        if (limitTime)
            limitTime.gameObject.SetActive(false);

        if (limitWorth)
            limitWorth.gameObject.SetActive(false);

        if (info.idip == null)
            return;

        switch (info.idip.chType)
        {
            case (int)EShopMarkGiveCondition.TYPE_WORTH_COUNT:
                SetIDIPCountLimit();
                SetIDIPWorth();
                break;
            case (int)EShopMarkGiveCondition.TYPE_COUNT:
                SetIDIPCountLimit();
                break;
            case (int)EShopMarkGiveCondition.TYPE_WORTH:
                SetIDIPWorth();
                break;
        }
        SetIDIPTimeLimit();
    }

    //处理商品的活动倒计时
    private void SetIDIPTimeLimit()
    {
        // A non-positive end time means no countdown row.
        if (info.idip.dwTimeEnd <= 0)
            return;
        //只有当 dwTimeEnd - dwTimeStart <= 24H 时使用这个倒计时
        if (info.idip.dwTimeEnd - info.idip.dwTimeStart > 24 * 3600 * 1000)
            return;
        // This stops Update from ticking until the in-window branch below sets a real value.
        curTime = -1;

        if (limitTime)
            limitTime.gameObject.SetActive(true);

        // Before the start time the row shows message 509, and after the end time it shows message
        // 508. Both cases return without starting a countdown.
        uint curServerTime = FGlobalPlayerData.Instance.NowServerTime;
        if (curServerTime < info.idip.dwTimeStart)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(509);
            return;
        }
        else if (curServerTime > info.idip.dwTimeEnd)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            return;
        }
        // The remaining time is end minus now, and the subtraction cannot underflow because now is
        // at most end here. For example, end 10,000 and now 9,900 leaves 100, which shows through
        // the seconds message and, being under 120, is ticked by Update.
        curServerTime = info.idip.dwTimeEnd - curServerTime;
        curTime = curServerTime;
        SetTimeDesc((int)curServerTime);
    }

    /// <summary>
    /// Picks the largest unit the value exceeds and shows the whole count of it. For example, 7300
    /// is over 3600 but not over 86400, so message 1000006 gets 7300 / 3600 = 2. Exactly 3600 falls
    /// to the minutes branch and shows 60, because each test is strictly greater.
    /// </summary>
    private void SetTimeDesc(int time)
    {
        if (time > 24 * 3600)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / (24 * 3600));
        }
        else if (time > 3600)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), time / 3600);
        }
        else if (time > 60)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), time / 60);
        }
        else
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), time);
        }
    }

    private void SetIDIPCountLimit()
    {
        //数量限制弹框是点击购买的时候弹出，这里不处理
    }

    /// <summary>
    /// Shows how much of the per-player quota remains: iIndividualLimitCount minus the count
    /// already bought according to FBusinessMgr, followed by the quota. For example, quota 5 with 2
    /// bought formats message 1000032 with 3 and 5.
    /// </summary>
    private void SetIDIPWorth()
    {
        int cur = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
        if (limitWorth)
            limitWorth.gameObject.SetActive(true);
        actives[2].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000032), info.idip.iIndividualLimitCount - cur, info.idip.iIndividualLimitCount);
    }

    /// <summary>
    /// Stores the currency used by the buy request and swaps the price icon: the gold sprite for
    /// ESG_GOLD and the diamond sprite for every other value.
    /// </summary>
    private void SetPriceType(sbyte type)
    {
        if (priceIcon == null)
            return;
        priceType = type;
        if (type == (sbyte)SHOPGOLD_TYPE.ESG_GOLD)
        {
            priceIcon.spriteName = "T_Icon_Gold_01_50x40";
        }
        else
        {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
    }

    /// <summary>
    /// Builds the visual part of a normal card from info.res and the tables: lease detection, icon,
    /// quality colour and steps, ownership state for skins, lease or max-power text, item type and
    /// the gift button. Ad cards (info.tips set) and cards without res skip it entirely. Several
    /// cases return early when a table record is missing, which also skips the type icon and gift
    /// button steps.
    /// </summary>
    private void SetCommInfo()
    {
        if (info.tips != null)
            return;

        if (info.res == null)
            return;

        // -1 means unknown, and SetQualtiy ignores negative quality. Consumables, skins and weapon
        // skins never set these values, so they show no steps.
        int qualityLimit = -1, quality = -1, colorIndex = 0;
        String icon = null;
        bool isNeedReset = true;

        #region 处理租赁相关
        // Lease state is worked out first because the skin branch below and the quality section at
        // the end both read isLease. Weapons ask FWeaponUtil by rev id. Skins and weapon skins
        // count as leased when their rev record has a positive iLeaseTime.
        switch ((protocol.BuyType)buyType)
        {
            case protocol.BuyType.BUY_ONE_WEAPON: //单买武器
                {
                    if (FWeaponUtil.Instance.IsLeaseWeaponByRevID(revID))
                        isLease = true;
                }
                break;

            case protocol.BuyType.BUY_AVATOR: //皮肤
                {
                    ResItemRevInfo revInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
                    if (revInfo != null && revInfo.iLeaseTime > 0)
                        isLease = true;
                }
                break;
            case protocol.BuyType.BUY_WEAPON_AVATOR: //武器皮肤
                {
                    ResItemRevInfo revInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
                    if (revInfo != null && revInfo.iLeaseTime > 0)
                        isLease = true;
                }
                break;
            default:
                break;
        }
        #endregion

        // When a rev record exists, its quality overrides the base table quality for weapons and
        // roles.
        ResItemRevInfo rev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        switch ((protocol.BuyType)buyType)
        {
            case protocol.BuyType.BUY_ONE_WEAPON: //单买武器
                {
                    ResWeaponType weapon = FTableMgr.Instance.weaponTypeTable.FindRecord(resID);
                    if (weapon == null || weapon.stWeaponIconPath == null)
                    {
                        FFileLogger.Log("[FPropItem]::SetCommInfo weapon == null || weapon.stWeaponIconPath == null");
                        return;
                    }
                    icon = FTableMgr.BytesToString(ref weapon.stWeaponIconPath.szItemIconPath2);
                    if (rev != null)
                        quality = rev.iQuality;
                    else
                        quality = weapon.iWeaponQuality;
                    qualityLimit = weapon.iWeaponQualityLimit;
                    colorIndex = StorageModule.Instance.GetColorIndexByQuality(quality);

                    // The ratings sprite name comes from the weapon record, and the rating widget
                    // is shown only when that conversion yields a non-null name.
                    String rateSprite = FTableMgr.BytesToString(ref weapon.szWeaponRatings);
                    if (rating && rateSprite != null)
                        rating.spriteName = rateSprite;

                    rating.gameObject.SetActive(rateSprite != null);
                }
                break;
            case protocol.BuyType.BUY_LANSQUENET: //单买角色
                {
                    #region 策划修改角色颜色取value原则
                    ResLansquenetBase role = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resID);
                    if (role == null)
                        return;
                    icon = FTableMgr.BytesToString(ref role.szBodyPath);
                    if (rev != null)
                        quality = rev.iQuality;
                    else
                        quality = role.iInitQuality;
                    qualityLimit = role.iMaxQuality;
                    colorIndex = StorageModule.Instance.GetColorIndexByQuality(quality);
                    #endregion
                }
                break;
            case protocol.BuyType.BUY_AVATOR: //皮肤
                {
                    ResAvatarType skin = FTableMgr.Instance.resAvatarType.FindRecord(resID);
                    if (skin == null || skin.stAvatorDesc == null)
                        return;

                    icon = FTableMgr.BytesToString(ref skin.stAvatorDesc.szCardIconPath);

                    #region 逻辑改为只有当是租赁相关以后才轮回内存 普通的皮肤则不作处理(除非特殊情况)

                    //处理租赁相关
                    SkinOne avatarCmpInfo = StorageModule.Instance.GetEquipAvatarInfo();
                    { //已装备 已过期
                        // The equipped-skin check runs first; a match marks the card as equipped,
                        // hides the buy button and hides the time row. A copy with dwExpireTime 0
                        // is permanent, while a timed copy only counts when this shop entry is
                        // itself a lease.
                        if (avatarCmpInfo != null && resID == avatarCmpInfo.iAvatarID)
                        {
                            if (isLease || avatarCmpInfo.dwExpireTime == 0)
                            {
                                if (equi)
                                {
                                    equi.SetActive(true);
                                }
                                if (btnBuy)
                                {
                                    btnBuy.SetActive(false);
                                }
                                isNeedReset = false;
                                actives[0].transform.parent.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            // For a skin that is not equipped, ownership also requires the state
                            // to be bought or given. Clearing isNeedReset keeps the gift button
                            // hidden further down.
                            SkinOne avatarInfo = StorageModule.Instance.GetAvatarInfoByID(resID);
                            if (avatarInfo != null)
                            {
                                if (isLease || avatarInfo.dwExpireTime == 0)
                                {
                                    if (avatarInfo.chState == (byte)EAvatorGetState.EAES_BUY || avatarInfo.chState == (byte)EAvatorGetState.EAES_GIVE) //已经拥有
                                    {
                                        if (owned)
                                        {
                                            owned.SetActive(true);
                                        }
                                        if (btnBuy)
                                        {
                                            btnBuy.SetActive(false);
                                        }
                                        isNeedReset = false;
                                        actives[0].transform.parent.gameObject.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                break;
            case protocol.BuyType.BUY_ONE_CONSUME: //消耗品
                {
                    // Consumables take their icon and colour straight from info.res instead of
                    // from a table lookup.
                    icon = FTableMgr.BytesToString(ref info.res.szLargeIconPath);
                    colorIndex = info.res.iColor;
                }
                break;
            case BuyType.BUY_WEAPON_AVATOR:
                {
                    ResWeaponAvatarInfo weaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(resID);
                    if (weaponAvatar != null)
                    {
                        icon = FTableMgr.BytesToString(ref weaponAvatar.szIconPathSmall);
                    }

                }
                break;
        }

        //输出结果
        if (this.icon != null)
            this.icon.spriteName = icon;
        else if (texIcon != null)
            FResourceMgr.Instance.LoadTexture(texIcon, icon);

        // The sprite icon is preferred, and the texture icon is loaded only when no sprite widget
        // is assigned. The name row is reopened here because SetTipsAD hides it for ad cards.
        nameLabel.transform.parent.gameObject.SetActive(true);
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(colorIndex);

        #region 替换质量重新显示
        // Leased items show their lease duration and hide the permanent marker. Every other item
        // clears the lease widgets using ids 0 and shows its full-level power instead.
        if (isLease && rev != null) //处理租赁的进化等级
        {
            quality = rev.iQuality;

            SetLeaseInfo(resID, revID, buyType);
            if (forever)
            {
                forever.SetActive(false);
            }
        }
        else
        {
            SetLeaseInfo(0, 0, buyType);
            SetItemMaxLevelPower(resID, buyType);
            if (forever)
            {
                forever.SetActive(true);
            }
        }
        // The first call draws the current quality into steps, with dim placeholders up to the
        // limit. The second call draws the limit itself into maxQualitys without placeholders.
        SetQualtiy(qualityLimit, quality, steps, true);
        //上限步数用上限值来 还是用物品的品质
        SetQualtiy(-1, qualityLimit, maxQualitys, false);
        #endregion
        SetItemTypeIconName(resID);
        SetActGiftInfo(isNeedReset);
    }

    /// <summary>
    /// Shows quality as a coloured tier (flag) plus a count of lit steps. Slots below the count get
    /// the lit sprite; the rest get the dim sprite when mask is true, or are hidden otherwise. With
    /// a maxQuality, slots past the max's step count are hidden when both share a tier. For
    /// example, quality 7 (tier 1, 2 steps) with max 9 (tier 1, 4 steps) lights slots 0 and 1, dims
    /// 2 and 3, and hides 4. Arrays with fewer than five sprites are left untouched.
    /// </summary>
    private void SetQualtiy(int maxQuality, int qualtiy, UISprite[] qualitys, bool mask = true)
    {
        if (qualtiy < 0)
            return;

        if (qualitys == null || qualitys.Length < 5)
            return;

        int flag = 0, step = 0;
        GetWeaponQualtiyFlagInfo(qualtiy, out flag, out step);

        for (int i = 0; i < qualitys.Length; ++i)
        {
            if (i < step)
            {
                qualitys[i].gameObject.SetActive(true);
                qualitys[i].spriteName = StorageModule.Instance.GetQualityFlagImg(flag, false);
            }
            else
            {
                //有几步就显示几步
                if (maxQuality != -1)
                {
                    int maxFlag = 0, maxStep = 0;
                    GetWeaponQualtiyFlagInfo(maxQuality, out maxFlag, out maxStep);
                    if (maxFlag == flag && maxStep <= i)
                    {
                        qualitys[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        qualitys[i].gameObject.SetActive(mask);
                    }
                }
                else
                {
                    qualitys[i].gameObject.SetActive(mask);
                }

                if (mask)
                {
                    qualitys[i].spriteName = StorageModule.Instance.GetQualityFlagImg(flag, true);
                }
            }
        }
    }

    /// <summary>
    /// Splits quality into tiers of five, with a multiple of five counting as a full tier of the
    /// lower flag. For example, 7 gives flag 1 and 2 steps, 10 gives flag 1 and 5 steps, and 11
    /// gives flag 2 and 1 step. Quality 0 yields flag -1 with 5 steps.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        if (qualtiy % 5 == 0)
        {
            flag = (qualtiy / 5) - 1;
            num = 5;
        }
        else
        {
            flag = qualtiy / 5;
            num = qualtiy % 5;
        }
    }

    /// <summary>
    /// Turns the card into an advertisement: the banner is shown, the name row is hidden and an
    /// image set is chosen by buyType. Weapon skins have no case here, so their banner gets no
    /// texture from this method.
    /// </summary>
    private void SetTipsAD()
    {
        if (info.tips == null)
            return;

        if (ad)
        {
            ad.gameObject.SetActive(true);
        }

        if (nameLabel)
        {
            nameLabel.transform.parent.gameObject.SetActive(false);
        }

        switch ((BuyType)buyType)
        {
            case BuyType.BUY_ONE_WEAPON:
                SetWeaponTipsAD();
                break;
            case BuyType.BUY_LANSQUENET:
                SetRoleTipsAD();
                break;
            case BuyType.BUY_ONE_CONSUME:
                SetConsumTipsAD();
                break;
            case BuyType.BUY_AVATOR:
                SetSkinTipsAD();
                break;
        }
    }

    /// <summary>
    /// iParam values 0 through 7 select one of eight weapon banner names, which are resolved
    /// through the idip resource path. Any other value passes a null name on.
    /// </summary>
    private void SetWeaponTipsAD()
    {
        int qulity = info.tips.iParam;

        string iconTexPath = null;
        switch (qulity)
        {
            case 0:
                iconTexPath = "WeaponAD00";
                break;
            case 1:
                iconTexPath = "WeaponAD01";
                break;
            case 2:
                iconTexPath = "WeaponAD02";
                break;
            case 3:
                iconTexPath = "WeaponAD03";
                break;
            case 4:
                iconTexPath = "WeaponAD04";
                break;
            case 5:
                iconTexPath = "WeaponAD05";
                break;
            case 6:
                iconTexPath = "WeaponAD06";
                break;
            case 7:
                iconTexPath = "WeaponAD07";
                break;
            default:
                break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconTexPath));
    }

    /// <summary>
    /// Uses the same 0 to 7 mapping as the weapon banners, but with role banner names.
    /// </summary>
    private void SetRoleTipsAD()
    {
        int qulity = info.tips.iParam;

        string iconTexPath = null;
        switch (qulity)
        {
            case 0:
                iconTexPath = "LansquentAD00";
                break;
            case 1:
                iconTexPath = "LansquentAD01";
                break;
            case 2:
                iconTexPath = "LansquentAD02";
                break;
            case 3:
                iconTexPath = "LansquentAD03";
                break;
            case 4:
                iconTexPath = "LansquentAD04";
                break;
            case 5:
                iconTexPath = "LansquentAD05";
                break;
            case 6:
                iconTexPath = "LansquentAD06";
                break;
            case 7:
                iconTexPath = "LansquentAD07";
                break;
            default:
                break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconTexPath));
    }

    /// <summary>
    /// Uses the same 0 to 7 mapping, with skin banner names.
    /// </summary>
    private void SetSkinTipsAD()
    {
        int qulity = info.tips.iParam;

        string iconTexPath = null;
        switch (qulity)
        {
            case 0:
                iconTexPath = "SkinAD00";
                break;
            case 1:
                iconTexPath = "SkinAD01";
                break;
            case 2:
                iconTexPath = "SkinAD02";
                break;
            case 3:
                iconTexPath = "SkinAD03";
                break;
            case 4:
                iconTexPath = "SkinAD04";
                break;
            case 5:
                iconTexPath = "SkinAD05";
                break;
            case 6:
                iconTexPath = "SkinAD06";
                break;
            case 7:
                iconTexPath = "SkinAD07";
                break;
            default:
                break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconTexPath));
    }

    /// <summary>
    /// Uses the same 0 to 7 mapping, with consumable banner names.
    /// </summary>
    private void SetConsumTipsAD()
    {
        int qulity = info.tips.iParam;

        string iconTexPath = null;
        switch (qulity)
        {
            case 0:
                iconTexPath = "ConsumAD00";
                break;
            case 1:
                iconTexPath = "ConsumAD01";
                break;
            case 2:
                iconTexPath = "ConsumAD02";
                break;
            case 3:
                iconTexPath = "ConsumAD03";
                break;
            case 4:
                iconTexPath = "ConsumAD04";
                break;
            case 5:
                iconTexPath = "ConsumAD05";
                break;
            case 6:
                iconTexPath = "ConsumAD06";
                break;
            case 7:
                iconTexPath = "ConsumAD07";
                break;
            default:
                break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(iconTexPath));
    }

    /// <summary>
    /// Runs the purchase checks in order and sends the request only if all of them pass: the
    /// function-forbid guard for two specific resource ids, the level and VIP check on the idip
    /// record, and, for weapon skins, ownership of a matching weapon. The request uses the buyType,
    /// shopId, nprice and priceType saved by SetData.
    /// </summary>
    public void OnBtnBuyClick()
    {
        //功能被禁用时禁止购买试用武器
        if (resID == (int)ID.ID_3182 || resID == (int)ID.ID_3183)
        {
            if (FGlobalMiscData.Instance.CheckFuncForbid((int)FUNC_CONTROL_TYPE.FUNC_CONTROL_WEAPON_TRYOUT))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700339), 2);
                return;
            }
        }

        // If the level or VIP check fails, this method returns without showing any message of its
        // own.
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip))
        {
            return;
        }

        bool touchBuy = true;
        //判断武器皮肤
        if (buyType == (int)BuyType.BUY_WEAPON_AVATOR)
        {
            ResWeaponAvatarInfo huangjin = FTableMgr.Instance.weaponAvatarCfg.FindRecord(resID);
            if (huangjin == null)
                return;
            //找武器
            List<int> guns = new List<int>();
            // Scans the owned weapons for any whose iResId matches the skin's iWeaponResID. Only
            // the count matters: zero means no matching weapon, so message 50206 is shown and no
            // request is sent.
            List<int> weaponList = StorageModule.Instance.GetOwnWeaponList();
            for (int i = 0; i < weaponList.Count; i++)
            {
                WeaponDetail_TssSdt weapon = FWeaponUtil.Instance.GetWeaponDetail(weaponList[i]);
                if (weapon != null && weapon.iResId == huangjin.iWeaponResID)
                {
                    guns.Add(weaponList[i]);
                }
            }
            if (guns.Count == 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50206), 2, 0, 0);
                touchBuy = false;
            }
        }

        if (touchBuy)
            FGameRoot.Instance.businessMgr.HandleBuyReq(buyType, shopId, nprice, priceType);
    }

    #region 处理物品评级显示

    /// <summary>
    /// Shows the item type icon and name from itemDescTable, chosen by iType. Type 1 uses the
    /// weapon type names and type 2 the role type names, each indexed by iSubType, with
    /// out-of-range subtypes falling back to index 0. Type 14 uses the weapon skin's parallel
    /// attribute icon and name. Any other type, or a missing record, hides both widgets.
    /// </summary>
    private void SetItemTypeIconName(int nResID)
    {
        ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(nResID);

        if (item != null)
        {
            if (item.iType == 1)
            {
                if (ItemTypeIcon)
                {
                    ItemTypeIcon.gameObject.SetActive(true);
                }

                if (ItemTypeName)
                {
                    ItemTypeName.gameObject.SetActive(true);
                }

                if (item.iSubType >= 0 && item.iSubType < StorageModule.mItemSubTypeIcon.Length)
                {
                    if (ItemTypeIcon)
                    {
                        ItemTypeIcon.spriteName = StorageModule.mItemSubTypeIcon[item.iSubType];
                    }
                    if (ItemTypeName)
                    {
                        ItemTypeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemWeaponTypeStr[item.iSubType]);
                    }
                }
                else
                {
                    if (ItemTypeIcon)
                    {
                        ItemTypeIcon.spriteName = StorageModule.mItemSubTypeIcon[0];
                    }
                    if (ItemTypeName)
                    {
                        ItemTypeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemWeaponTypeStr[0]);
                    }
                }
            }
            else if (item.iType == 2)
            {
                if (ItemTypeIcon)
                {
                    ItemTypeIcon.gameObject.SetActive(true);
                }

                if (ItemTypeName)
                {
                    ItemTypeName.gameObject.SetActive(true);
                }

                if (item.iSubType >= 0 && item.iSubType < StorageModule.mItemSubTypeIcon.Length)
                {
                    if (ItemTypeIcon)
                    {
                        ItemTypeIcon.spriteName = StorageModule.mItemSubTypeIcon[item.iSubType];
                    }

                    if (ItemTypeName)
                    {
                        ItemTypeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemLansqTypeStr[item.iSubType]);
                    }
                }
                else
                { //兼容其他未知的情况
                    if (ItemTypeIcon)
                    {
                        ItemTypeIcon.spriteName = StorageModule.mItemSubTypeIcon[0];
                    }
                    if (ItemTypeName)
                    {
                        ItemTypeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemLansqTypeStr[0]);
                    }
                }
            }
            else if (item.iType == 14)
            {
                if (ItemTypeIcon)
                {
                    ResWeaponAvatarInfo weaponAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(item.iItemResId);
                    if (weaponAvatarInfo != null)
                    {
                        ItemTypeIcon.gameObject.SetActive(true);
                        ItemTypeIcon.spriteName = FTableMgr.BytesToString(ref weaponAvatarInfo.stParaAttr.szParallelIconPath);
                        if (ItemTypeName)
                        {
                            ItemTypeName.gameObject.SetActive(true);
                            ItemTypeName.text = FTableMgr.BytesToString(ref weaponAvatarInfo.stParaAttr.szParallelAttrName);
                        }
                    }
                }
            }
            else
            {
                if (ItemTypeIcon)
                {
                    ItemTypeIcon.gameObject.SetActive(false);
                }

                if (ItemTypeName)
                {
                    ItemTypeName.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (ItemTypeIcon)
            {
                ItemTypeIcon.gameObject.SetActive(false);
            }

            if (ItemTypeName)
            {
                ItemTypeName.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    /// <summary>
    /// Only weapons and roles get a max power line; other types leave ItemPower as it was.
    /// </summary>
    private void SetItemMaxLevelPower(int nResID, int type)
    {
        switch ((BuyType)type)
        {
            case BuyType.BUY_ONE_WEAPON:
                SetWeaponMaxPower(nResID);
                break;
            case BuyType.BUY_LANSQUENET:
                SetLansquenetMaxPower(nResID);
                break;
        }
    }

    /// <summary>
    /// Resets the lease row, its text and the upgrade panel first, then fills them only if revID
    /// has a rev record. Lease time is in minutes and is shown as days, hours and minutes, skipping
    /// zero parts. For example, 1500 minutes is 90000 seconds, or one day and one hour, so only the
    /// day and hour messages are joined.
    /// </summary>
    private void SetLeaseInfo(int resID, int revID, int buyType)
    {
        if (leaseInfoTrans)
        {
            leaseInfoTrans.gameObject.SetActive(false);
        }
        if (labelLeaseTime)
        {
            labelLeaseTime.text = string.Empty;
        }
        if (maxQualityGo)
        {
            maxQualityGo.SetActive(true);
        }

        ResItemRevInfo rev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        if (rev == null)
            return;

        //设置租赁时间
        int leaseTime = rev.iLeaseTime;
        if (leaseInfoTrans)
        {
            if (leaseTime > 0)
            {
                TimeSpan span = new TimeSpan(0, 0, leaseTime * 60);
                string desc = string.Empty;

                if (span.Days > 0)
                {
                    desc += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), span.Days);
                }
                if (span.Hours > 0)
                {
                    desc += string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), span.Hours);
                }
                if (span.Minutes > 0)
                {
                    desc += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), span.Minutes);
                }
                if (labelLeaseTime)
                {
                    labelLeaseTime.text = desc;
                }

                leaseInfoTrans.gameObject.SetActive(true);
            }
            else
            {
                leaseInfoTrans.gameObject.SetActive(false);
            }
        }

        //设置是否开启升级面板
        if (maxQualityGo)
        {
            // A bIsDisableUpgrade of 1 hides the upgrade panel; any other value shows it.
            if (rev.bIsDisableUpgrade == 1)
            {
                maxQualityGo.SetActive(false);
            }
            else
            {
                maxQualityGo.SetActive(true);
            }
        }

        // For weapons, the level-1 detail is revised by revID. That revised detail supplies the
        // battle power and recolours the quality line from the revised quality, overriding the
        // colour SetCommInfo set just before.
        if (buyType == (int)protocol.BuyType.BUY_ONE_WEAPON)
        {
            WeaponDetail_TssSdt weapon = FWeaponUtil.Instance.GetWeaponLevelDetail(resID, 1, 0);
            if (weapon == null)
                return;

            //进化相关
            if (!FWeaponUtil.Instance.ReviseWeaponDetail(weapon, revID))
                return;

            //显示满级战力
            if (ItemPower)
            {
                ItemPower.text = FTableMgr.Instance.GetPopMsgStr(130) + " " + FWeaponUtil.Instance.GetWeaponBattlePower(weapon).ToString();
            }

            //显示进化相关
            string languageName = string.Empty;
            int colorIndex = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality, out languageName);

            if (qualityLine)
            {
                qualityLine.spriteName = "T_Icon_Quality_0" + colorIndex.ToString();
            }
        }
    }

    /// <summary>
    /// Builds a temporary level-1 role detail with every equipment and attribute level at 1 and the
    /// table's initial quality. FTempLansquenetData then produces its maxed-out form, whose battle
    /// power is shown. A missing role record shows 0. The role id placed in the detail comes from
    /// info.res rather than from nResID.
    /// </summary>
    private void SetLansquenetMaxPower(int nResID)
    {
        ResLansquenetBase lansq = FTableMgr.Instance.lansquenetBaseTable.FindRecord(nResID);
        if (lansq == null)
        {
            if (ItemPower)
            {
                ItemPower.text = "0";
            }
            return;
        }

        FTempLansquenetData temp = new FTempLansquenetData();
        protocol.LansquenetDetail detail = new protocol.LansquenetDetail();
        detail.wHelmetLevel = 1;
        detail.wJacketLevel = 1;
        detail.wTrousersLevel = 1;
        detail.wGlovesLevel = 1;
        detail.wShoesLevel = 1;
        detail.wAttr1Level = 1;
        detail.wAttr2Level = 1;
        detail.wAttr3Level = 1;
        detail.wAttr4Level = 1;
        detail.wAttr5Level = 1;
        detail.wAttr6Level = 1;
        detail.wAttr7Level = 1;
        detail.wAttr8Level = 1;
        detail.wLevel = 1;
        detail.bQuality = (byte)lansq.iInitQuality;
        detail.iResId = info.res.iItemResId;
        temp.Init(detail);
        FTempLansquenetData dataMax = temp.GetMaxData();

        if (ItemPower && dataMax != null)
        {
            ItemPower.text = FTableMgr.Instance.GetPopMsgStr(513) + " " + dataMax.attrCalculator.BattlePower.ToString();
        }
    }

    /// <summary>
    /// Uses two lookups. The level-1 detail only serves to ask FWeaponUtil for the level cap, and
    /// the detail at that level then gives the limit battle power. If either lookup fails, the
    /// label shows 0.
    /// </summary>
    private void SetWeaponMaxPower(int nResID)
    {
        WeaponDetail_TssSdt TssSdt = FWeaponUtil.Instance.GetWeaponLevelDetail(nResID, 1, 0);
        if (TssSdt == null)
        {
            if (ItemPower)
            {
                ItemPower.text = "0";
            }
            return;
        }

        int level = 0;
        int quality = 0;
        FWeaponUtil.Instance.GetWeaponMaxLevelLimit(TssSdt, out level, out quality);

        TssSdt = FWeaponUtil.Instance.GetWeaponLevelDetail(info.res.iItemResId, level, 0);
        if (TssSdt == null)
        {
            if (ItemPower)
            {
                ItemPower.text = "0";
            }
            return;
        }

        if (ItemPower)
        {
            ItemPower.text = FTableMgr.Instance.GetPopMsgStr(657) + " " + FWeaponUtil.Instance.GetWeaponLimitBattlePower(TssSdt).ToString();
        }
    }

    /// <summary>
    /// Shows at most one restriction, and the level limit takes priority. A nonzero
    /// chBuyableMaxLevel shows the level range, or a single level when min equals max; for example,
    /// 10 and 20 give "10-20". The VIP line is used only when there is no level cap or no level
    /// label. It builds its range or single-level text first, then wraps it in message 1000035.
    /// </summary>
    private void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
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
                string tmp = string.Format(FTableMgr.Instance.GetPopMsgStr(1000033), idip.chVIPLevelMin, idip.chVIPLevelMax);
                buyVipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000035), tmp);
            }
            else
            {
                string tmp = string.Format(FTableMgr.Instance.GetPopMsgStr(1000034), idip.chVIPLevelMax);
                buyVipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000035), tmp);
            }
            buyVipLimit.gameObject.SetActive(true);
        }
    }

    public void OnBtnGiftClick()
    {
        // Opens the gift detail panel with the whole shop info for this card.
        FFrontEndHUD.Instance.PropGiftDetail.Show(info);
    }

    /// <summary>
    /// The gift button appears only when the caller allows it and idipActiveMgr reports gifting for
    /// this shopId. Owned or equipped skins pass false.
    /// </summary>
    private void SetActGiftInfo(bool showEnable)
    {
        if (btnGift != null)
            btnGift.SetActive(showEnable && FGameRoot.Instance.idipActiveMgr.CheckShopGiveGiftState(shopId));
    }

    /// <summary>
    /// Repacks the worth and time rows along x using the slots saved in Awake. When the gift button
    /// is shown, both rows keep their original places. When it is hidden, the worth row moves to
    /// the gift slot and the time row to the worth slot. If the worth row is hidden, the time row
    /// takes the worth row's current x. Skins, and cards lacking either row, are left as placed.
    /// </summary>
    private void AdjustActivePosition()
    {
        //修复一个位置问题
        if (limitTime == null || limitWorth == null || buyType == (int)BuyType.BUY_AVATOR)
            return;

        Vector3 vector = limitWorth.localPosition;
        //若有赠送则让出
        if (btnGift.activeSelf)
        {
            vector.x = activeX[1];
        }
        else
        {
            vector.x = activeX[2];
        }
        limitWorth.localPosition = vector;

        vector = limitTime.localPosition;
        if (limitWorth.gameObject.activeSelf)
        {
            if (btnGift.activeSelf)
            {
                vector.x = activeX[0];
            }
            else
            {
                vector.x = activeX[1];
            }
        }
        else
        {
            vector.x = limitWorth.localPosition.x;
        }
        limitTime.localPosition = vector;
    }

    /// <summary>
    /// Routes a card click to the detail view for its buyType, and leased weapons get the lease
    /// panel. Skins switch the front-end state instead, so the static fields on
    /// FFECharacterAvatarState are set before ReplaceState is called. Other buy types do nothing on
    /// click.
    /// </summary>
    private void ShowItemDetail()
    {
        switch ((BuyType)this.buyType)
        {
            case BuyType.BUY_ONE_WEAPON:
                if (!isLease)
                {
                    FFrontEndHUD.Instance.PropWeaponDetail.Show(info);
                }
                else
                {
                    FFrontEndHUD.Instance.PropLeaseWeaponDetail.Show(info);
                }
                break;
            case BuyType.BUY_LANSQUENET:
                FFrontEndHUD.Instance.PropRoleDetail.Show(info);
                break;
            case BuyType.BUY_ONE_CONSUME:
                FFrontEndHUD.Instance.PropConsumDetail.Show(info);
                break;
            case BuyType.BUY_AVATOR:
                {
                    FFECharacterAvatarState.avatarShopId = shopId;
                    FFECharacterAvatarState.targetAvatarID = this.resID;
                    FFECharacterAvatarState.enterType = FFECharacterAvatarState.EnterType.EnterType_Shop;
                    FFEStateManager.Instance.ReplaceState(typeof(FFECharacterAvatarState));
                }
                break;
            case BuyType.BUY_WEAPON_AVATOR:
                {
                    FFrontEndHUD.Instance.PropWeaponSkinDetail.Show(info);
                }
                break;
        }
    }
}
