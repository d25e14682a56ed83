/*
 * Drives a purchase popup for a weapon shop entry. Show or RefreshData first lets CheckIsRemove
 * hide expired or sold-out limited offers and set the quantity cap; ShowBaseInfo then fills the
 * name, price, icon, quality steps and stat table from the entry's records. SetCommInfo copies the
 * id, shop type, price type, resource id and revision id into fields that the price badge, the
 * stat table and the buy request read afterwards, so it has to run before them. The plus, minus
 * and slider handlers all go through OnChangeBuyNum, which keeps the quantity between 1 and
 * maxBuyNum. The buy button sends curBuyNum with the stored price.
 */
using UnityEngine;
using protocol;

public class FPVPPropWeaponDetail : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel desc;
    public UILabel price;
    public UITexture icon;
    public UISprite priceIcon;

    public UILabel skillDesc;
    public UISprite skillIcon;

    public UISprite[] baseSteps;
    public UISprite[] maxSteps;

    public GameObject btnBuy;
    public GameObject btnClose;

    public UILabel[] propteryName;
    public UILabel[] baseValue;
    public UILabel[] maxValue;

    public UISprite qualityLine;
    public UISprite qualityLineAngle;

    public UISprite priceTypePVP;
    public UISprite priceTypeChlg;
    public UISprite priceTypeGuild;
    public UISprite priceTypeGold;
    public UISprite priceTypeDiamond;

    [Tooltip("品阶图名")]
    public string[] QualtiyIcon;
    [Tooltip("品阶灰图名")]
    public string[] QualtiyIconMask;
    [Tooltip("品阶条图名")]
    public string[] QualityLine;
    [Tooltip("品阶条角图名")]
    public string[] QualityLineAngle;

    [Tooltip("购买数量")]
    public UILabel BuyNum;
    [Tooltip("数量滑动条")]
    public UISlider sliderNum;

    /// <summary>
    /// Entry being shown. Its cfg, idip, dailyCfg and res records are read again on every refresh.
    /// </summary>
    FShopItemInfo info;
    int resID = 0;
    int revID = 0;
    int id;
    int iPrice;
    sbyte shopType;
    int showType;
    int storeType;
    int priceType;

    /// <summary>
    /// Set when the entry was drawn from its idip record, so RefreshData can close the popup once
    /// that record is gone.
    /// </summary>
    bool isIdip = false;

    /// <summary>
    /// Purchase quantity and its cap. curBuyNum survives refreshes and is clamped again each time.
    /// maxBuyNum is reset to 50 by Show, and CheckIsRemove or the daily record may then lower it.
    /// </summary>
    int curBuyNum = 1;
    int maxBuyNum = 1;

    /// <summary>
    /// Raised while the plus or minus buttons change the count, so OnBuyNumSliderChange ignores
    /// slider updates caused by that change.
    /// </summary>
    bool isOnAddOrSub = false;

    void Awake()
    {
        // Each array check returns before the buttons are wired, so with a short array neither buy
        // nor close reacts. ShowPropertyInfo writes up to ten value rows, and quality steps come
        // in groups of five.
        if (propteryName == null || propteryName.Length < 10)
        {
            FDebug.Log("propteryName is error!!");
            return;
        }
        if (baseValue == null || baseValue.Length < 10)
        {
            FDebug.Log("baseValue is error!!");
            return;
        }
        if (maxValue == null || maxValue.Length < 10)
        {
            FDebug.Log("maxValue is error!!");
            return;
        }
        if (baseSteps == null || baseSteps.Length < 5)
        {
            FDebug.Log("baseSteps is error!!");
            return;
        }
        if (maxSteps == null || maxSteps.Length < 5)
        {
            FDebug.Log("maxSteps is error!!");
            return;
        }
        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
    }

    void OnBtnBuyClick(GameObject btn)
    {
        // Only showType 1 and the weekly value send a request; any other value does nothing. The
        // rank path skips the level and VIP check that the store path makes before sending.
        if (showType == 1)//rank购买
        {
            FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq(id, iPrice, storeType, priceType, curBuyNum);
            return;
        }
        if (showType == (int)FightShop.EShowType.Weekly)//store购买
        {
            if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip))
                return;

            FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, iPrice, (sbyte)priceType, curBuyNum);
        }
    }

    void OnDestroy()
    {
        // Releases the texture that SetCommInfo loaded into the icon.
        Resources.UnloadAsset(icon.mainTexture);
        icon.mainTexture = null;
    }

    public void Show(FShopItemInfo info, int showType, int storeType, int priceType)
    {
        // The cap is reset before CheckIsRemove, which may lower it for limited idip offers.
        // Because the check runs before ShowBaseInfo, the first clamp already uses that cap.
        maxBuyNum = 50;
        resID = 0;
        revID = 0;
        gameObject.SetActive(true);
        this.info = info;
        this.showType = showType;
        this.storeType = storeType;
        this.priceType = priceType;
        curBuyNum = 1;

        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }

        ShowBaseInfo();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    /// <summary>
    /// NGUI sends OnClick to the object under the pointer, so a tap on the popup's own collider
    /// closes it.
    /// </summary>
    void OnClick()
    {
        Hide();
    }

    public void RefreshData()
    {
        if (!gameObject.activeSelf)
            return;

        // An entry first shown from its idip record whose idip is now null has been withdrawn, so
        // the popup closes instead of falling back to cfg.
        if (info == null || (info.idip == null && isIdip))
        {
            gameObject.SetActive(false);
            return;
        }

        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }
        ShowBaseInfo();
    }

    void ShowBaseInfo()
    {
        // SetCommInfo must run first because it overwrites priceType from the entry's record.
        // SetPriceType then shows that badge, and OnChangeBuyNum reprices the current quantity.
        SetCommInfo();
        SetPriceType(priceType);
        OnChangeBuyNum(curBuyNum);
    }

    void SetPriceType(int type)
    {
        // All badges are hidden first so that only one shows; a type outside the five leaves none
        // visible.
        priceTypePVP.gameObject.SetActive(false);
        priceTypeChlg.gameObject.SetActive(false);
        priceTypeGuild.gameObject.SetActive(false);
        priceTypeGold.gameObject.SetActive(false);
        priceTypeDiamond.gameObject.SetActive(false);

        if (type == (int)ShopPriceType.PVP)
        {
            priceTypePVP.gameObject.SetActive(true);
        }
        else if (type == (int)ShopPriceType.CHLG)
        {
            priceTypeChlg.gameObject.SetActive(true);
        }
        else if (type == (int)ShopPriceType.GUILD)
        {
            priceTypeGuild.gameObject.SetActive(true);
        }
        else if (type == (int)ShopPriceType.GOLD)
        {
            priceTypeGold.gameObject.SetActive(true);
        }
        else if (type == (int)ShopPriceType.DIAMOND)
        {
            priceTypeDiamond.gameObject.SetActive(true);
        }
    }

    void SetCommInfo()
    {
        SetBuyVipAndLevelLimitDesc(info.idip);

        isIdip = false;
        // For showType 2 the idip record wins over cfg when both exist. showType 1 reads the daily
        // record, which sets no revision id, so revID stays 0 from Show.
        if (showType == 2)
        {
            if (info.cfg != null && info.idip == null)
            {
                nameLabel.text = "[-]" + "[ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
                skillDesc.text = FTableMgr.Instance.GetPopMsgStr(447) + ":" + FTableMgr.BytesToString(ref info.cfg.szDesc);
                iPrice = info.cfg.iPrice;
                price.text = iPrice.ToString();
                id = info.cfg.iID;
                shopType = info.cfg.chShopType;
                priceType = info.cfg.chPriceType;
                resID = info.cfg.astItems[0].iResID;
                revID = info.cfg.astItems[0].iRevID;
            }
            else if (info.idip != null)
            {
                isIdip = true;
                nameLabel.text = "[-]" +"[ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
                skillDesc.text = FTableMgr.Instance.GetPopMsgStr(447) + ":" + FTableMgr.BytesToString(ref info.idip.szDesc);
                iPrice = info.idip.iDiscountPrice;
                price.text = iPrice.ToString();
                id = info.idip.iID;
                shopType = info.idip.chShopType;
                priceType = info.idip.chPriceType;
                resID = info.idip.astItems[0].iResID;
                revID = info.idip.astItems[0].iRevID;
            }
        }
        else if (showType == 1)
        {
            if (info.dailyCfg != null)
            {
                nameLabel.text = "[-]" + "[ " + FTableMgr.BytesToString(ref info.dailyCfg.szName) + " ]";
                skillDesc.text = FTableMgr.Instance.GetPopMsgStr(447) + ":" + FTableMgr.BytesToString(ref info.dailyCfg.szDesc);
                iPrice = info.dailyCfg.iPrice;
                price.text = iPrice.ToString();
                id = info.dailyCfg.iID;
                shopType = info.dailyCfg.chShopType;

                priceType = info.dailyCfg.chPriceType;
                resID = info.dailyCfg.iResID1;
        
                // The daily cap is what remains of the limit: a limit of 5 with 2 bought gives 3.
                // Zero or less makes OnChangeBuyNum zero the slider.
                maxBuyNum = info.dailyCfg.iBuyCountLimit - info.dailyCfg.iBuyCount;
            }
          
        }
        // A resource description, when present, replaces the description set above.
        if (info.res != null)
        {
            skillDesc.text = FTableMgr.Instance.GetPopMsgStr(447) + ":" + FTableMgr.BytesToString(ref info.res.szDescription);
        }

        tdrStruct.ResWeaponType cfg = FTableMgr.Instance.weaponTypeTable.FindRecord(resID);
        // Without a weapon type record, the icon, quality steps and stat table keep whatever the
        // previous entry showed.
        if (cfg == null)
        {
            return;
        }

        FResourceMgr.Instance.LoadTexture(icon, FTableMgr.BytesToString(ref cfg.stWeaponIconPath.szItemIconPath2));
       
        //普通品阶底图
        SetQuality(cfg.iWeaponQualityLimit, maxSteps,false);
        //调整过后的品阶底图
        tdrStruct.ResItemRevInfo resWeaponRev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        // The quality limit fills maxSteps with mask off, so only its filled steps show. The
        // actual quality comes from the revision record if one exists, otherwise from the weapon
        // type. It fills baseSteps and shows grey steps for the rest.
        int weaponQuality, colorIdx;
        if (resWeaponRev != null)
            weaponQuality = resWeaponRev.iQuality;
        else
            weaponQuality = cfg.iWeaponQuality;
        colorIdx = StorageModule.Instance.GetColorIndexByQuality(weaponQuality);
        SetQuality(weaponQuality, baseSteps);
        qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(colorIdx);
        if (qualityLineAngle != null)
            qualityLineAngle.spriteName = StorageModule.Instance.GetQualityLineImgName(colorIdx);
        ShowPropertyInfo();
    }

    bool CheckIsRemove()
    {
        // An entry without an idip record is never removed, and maxBuyNum stays as the caller left
        // it.
        if(info == null)
            return false;

        if (info.idip == null)
            return false;

        // An end time of zero means no expiry; otherwise an end time earlier than server time
        // removes the entry.
        if (info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
            return true;
        
        switch (info.idip.chType)
        {
            case (int)ShopIdipType.limitAll:
                {
                    if (info.idip.iLimitCount <= 0)
                        return true;
                    int curSellCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                    // For limitAll, both the global stock and the player's own remaining count
                    // must be positive. The personal remainder, within the stock left, caps the slider.
                    int remain = info.idip.iIndividualLimitCount - curSellCount;
                    if (remain <= 0)
                        return true;
                    // Stock 20, personal limit 5 and 3 already bought give remain 2, so the cap is
                    // min(20, 2) = 2.
                    maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - curSellCount);
                    break;
                }
            case (int)ShopIdipType.limitCity:
                {
                    if (info.idip.iLimitCount <= 0)
                        return true;
                    // The city limit caps only by remaining stock: 8 left gives a cap of 8.
                    maxBuyNum = info.idip.iLimitCount;
                    break;
                }
            case (int)ShopIdipType.personalLimitCity:
                {
                    int curSellCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
                    int remain = info.idip.iIndividualLimitCount - curSellCount;
                    if (remain <= 0)
                        return true;
                    // A personal limit of 10 with 4 bought leaves a cap of 6. Idip types not
                    // listed here leave maxBuyNum unchanged.
                    maxBuyNum = info.idip.iIndividualLimitCount - curSellCount;
                    break;
                }
        }
        return false;
    }

    void SetQuality(int quality, UISprite[] steps,bool mask = true)
    {
        if (quality <0)
            return;
        int resIndex = 0;
        int count = 0;
        GetWeaponQualtiyFlagInfo(quality, out resIndex, out count);

        // The tier must index QualtiyIcon, and QualtiyIconMask is read with the same index.
        if (resIndex < 0 || resIndex >= QualtiyIcon.Length)
            return;
        for (int i = 0; i < steps.Length; i++)
        {
            // The first count steps take the tier icon and are shown. The rest take the grey icon
            // and are shown only when mask is true.
            if (i < count)
            {
                steps[i].spriteName = QualtiyIcon[resIndex];
                steps[i].gameObject.SetActive(true);
            }
            else
            {
                steps[i].spriteName = QualtiyIconMask[resIndex];
                steps[i].gameObject.SetActive(mask);
            }
        }
    }

    /// <summary>
    /// Splits a quality into an icon tier and a filled-step count of one to five. Quality 7 gives
    /// tier 1 with 2 steps, 10 gives tier 1 with 5, and 5 gives tier 0 with 5. Quality 0 gives tier
    /// -1, which SetQuality rejects.
    /// </summary>
    void GetWeaponQualtiyFlagInfo(int quality, out int flag, out int num)
    {
        if (quality % 5 == 0)
        {
            flag = quality / 5 - 1;
            num =  5;
        }
        else
        {
            flag = quality / 5;
            num =  quality % 5;
        }
    }

    #region
    //装备属性显示
    void ShowPropertyInfo()
    {        
        propteryName[0].text = FTableMgr.Instance.GetPopMsgStr(130) + "：";

        float value = 0.0f;
        ValueType valueType;

        // Row 0 of each column holds battle power, so attributes use rows 1 to count. For example,
        // 10 name labels and a 12-entry name list give count 9.
        int count = Mathf.Min(propteryName.Length - 1, FWeaponUtil.propertyNameList.Length);
        // Base stats come from level 1 of the item resource. A revision record, if one exists,
        // adjusts them in place before display.
        // Without a resource record the id comes from resID.
        int itemResId = info.res != null ? info.res.iItemResId : resID;
        // Level 1 detail. Any early return below leaves the later rows showing the previous entry.
        WeaponDetail_TssSdt baseData = FWeaponUtil.Instance.GetWeaponLevelDetail(itemResId, 1, 0, false);
        tdrStruct.ResItemRevInfo resRev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        if(baseData == null)
            return;

        if (resRev != null)
        {
            // A failed revision leaves the table unfilled rather than showing unrevised stats.
            if(!FWeaponUtil.Instance.ReviseWeaponDetail(baseData, revID))
                return;
        }
        
        //基础战力
        baseValue[0].text = FWeaponUtil.Instance.GetWeaponBattlePower(baseData).ToString();

        //基础属性
        for (int i = 1; i <= count; i++)
        {
            propteryName[i].text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[i-1]);

            value = FWeaponUtil.Instance.GetWeaponAttrValue(baseData, i, out valueType, false);
            baseValue[i].text = FWeaponUtil.Instance.GetFormatValueString(value, valueType);
        }

        int idx1, idx2;
        // idx1 is used as the level of the limit detail; idx2 is not read here.
        FWeaponUtil.Instance.GetWeaponMaxLevelLimit(baseData, out idx1, out idx2);
        WeaponDetail_TssSdt limitData = FWeaponUtil.Instance.GetWeaponLevelDetail(itemResId, idx1, 0, false);
        if(limitData == null)
            return;

        //极限战力
        maxValue[0].text = FWeaponUtil.Instance.GetWeaponLimitBattlePower(limitData).ToString();

        float endvalueFloat = 0.0f;
        ValueType endValueType = ValueType.VALUE_TYPE_INT;
        string endShowStr = string.Empty;
        float endFormatValue = 0.0f;

        //极限属性
        for (int i = 0; i < 10; i++)
        {  
            FWeaponUtil.Instance.GetWeaponAttrLimitValue(limitData, i + 1, out endvalueFloat, out endFormatValue, out endValueType);
            endShowStr = FWeaponUtil.Instance.GetFormatValueString(endvalueFloat, endValueType);
            // Attribute ids 1 to 10 are always queried, but only rows that exist in the label
            // array are written.
            if(i+1 < maxValue.Length)
                maxValue[i + 1].text = endShowStr;
        }
        // The last row is then overwritten with the level 1 value of attribute Length-1. With 10
        // labels, row 9 shows attribute 9 from baseData.
        float levelValue = FWeaponUtil.Instance.GetWeaponAttrValue(baseData, maxValue.Length - 1, out endValueType, false);
        maxValue[maxValue.Length - 1].text = FWeaponUtil.Instance.GetFormatValueString(levelValue, endValueType);
    }

    void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
    {
        var buyBtn = btnBuy.GetComponent<UIButton>();
        if (buyBtn != null)
        {
            // The colour only signals the level and VIP check; the click still goes through, and
            // the weekly buy path repeats the check before sending.
            if (idip == null || FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip, false))
            {
                buyBtn.defaultColor = Color.white;
                buyBtn.UpdateColor(true, true);
            }
            else
            {
                buyBtn.defaultColor = Color.gray;
                buyBtn.UpdateColor(true, true);
            }
        }
    }

    void OnChangeBuyNum(int curNum)
    {
        // With no purchasable quantity, the slider is zeroed and the count and price text are left
        // unchanged.
        if (maxBuyNum <= 0)
        {
            sliderNum.value = 0;
            return;
        }
        if (curNum <= 0)
            curNum = 1;
        if (curNum > maxBuyNum)
            curNum = maxBuyNum;

        curBuyNum = curNum;

        // A count of 10 against a cap of 50 puts the slider at 0.2; with a unit price of 30 the
        // price text shows 300.
        sliderNum.value = (float)curBuyNum / maxBuyNum;

        if (price)
            price.text = (iPrice * curBuyNum).ToString();
        if (BuyNum)
            BuyNum.text = curBuyNum.ToString();
    }

    public void OnBtnAddNum()
    {
        isOnAddOrSub = true;
        OnChangeBuyNum(curBuyNum + 1);
        isOnAddOrSub = false;
    }

    public void OnBtnSubNum()
    {
        isOnAddOrSub = true;
        OnChangeBuyNum(curBuyNum - 1);
        isOnAddOrSub = false;
    }

    public void OnBuyNumSliderChange()
    {

        if (isOnAddOrSub)
            return;

        // The fraction is truncated. With a cap of 50, a slider at 0.19 gives 9. A slider at 0
        // gives 0, which OnChangeBuyNum raises to 1.
        OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
    }
    #endregion
    
}
