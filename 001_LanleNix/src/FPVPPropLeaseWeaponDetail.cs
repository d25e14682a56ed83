/*
 * Shows the detail panel for a weapon item in the prop lease shop. Show stores the item along with
 * its show, store and price types. If CheckIsRemove finds the item expired or sold out, Show hides
 * the panel; otherwise SetWeaponInfo builds the view and the buy button is greyed when the level
 * or VIP check fails. SetWeaponInfo hides the object first and shows it again only after every
 * table lookup succeeds. For the revision id and the price it checks the item's sources in the
 * order dailyCfg, idip, cfg. OnBtnBuyBtnClicked picks the buy request from showType.
 */
using UnityEngine;

/// <summary>
/// PVP道具租赁商店武器详情界面
/// </summary>
public class FPVPPropLeaseWeaponDetail : MonoBehaviour {

    /// <summary>
    /// Holds a texture loaded in SetWeaponInfo, which OnDestroy unloads.
    /// </summary>
    public UITexture txuWeapon;

    public UISprite spQualityBk;

    public UISprite spQualityBkEx;

    public UILabel labelWeaponName;

    public UILabel labelWeaponLevel;

    public UILabel labelWeaponParallelDesc;

    public UIButton btnBuy;

    public UIWeaponUpItemRender[] propItemRenders;

    public FUIButton[] widgetSlots;

    public UISprite[] qualityFlags;

    public UILabel labelPrice;

    public Transform propertyTrans;

    public Transform WidgetTrans;

    // 属性切换按钮
    public UIToggle btnDetail;

    // 部件切换按钮
    public UIToggle btnWidgetInfo;

    public UISprite priceTypePVP;

    public UISprite priceTypeChlg;

    public UISprite priceTypeGuild;

    public UISprite priceTypeGold;

    public UISprite priceTypeDiamond;
    #region private members
    /// <summary>
    /// Shop表中配置的数据
    /// </summary>
    protected FShopItemInfo targetItemInfo;

    /// <summary>
    /// 显示的类型
    /// </summary>
    private int showType = 0;

    /// <summary>
    /// 商店类型
    /// </summary>
    private int storeType = 0;

    /// <summary>
    /// 货币类型
    /// </summary>
    private int priceType = 0;
    #endregion

    void Awake()
    {
    }

    void OnDestroy()
    {
        if (txuWeapon)
        {
            // The texture is unloaded and then the reference is cleared, so the widget does not
            // keep pointing at an unloaded asset.
            Resources.UnloadAsset(txuWeapon.mainTexture);
            txuWeapon.mainTexture = null;
        }
    }

    /// <summary>
    /// A null info returns before any field or active state changes. The fields must be stored
    /// before CheckIsRemove runs, because it reads targetItemInfo.
    /// </summary>
    public void Show(FShopItemInfo info,int showType,int storeType,int priceType)
    {
        if (info == null)
        {
            return;
        }
        gameObject.SetActive(true);
        targetItemInfo = info;
        this.showType = showType;
        this.storeType = storeType;
        this.priceType = priceType;
        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }
        SetWeaponInfo();
        // A null idip leaves the buy button white, because only idip entries are checked for level
        // and VIP.
        SetBuyVipAndLevelLimitDesc(info.idip);
    }

    /// <summary>
    /// Does nothing while the panel is hidden. It does not rebuild the view; it only hides the
    /// panel when the item has no idip entry or CheckIsRemove now reports it expired or sold out.
    /// </summary>
    public void RefreshData()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (targetItemInfo == null || targetItemInfo.idip == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// All five currency icons are hidden first, so at most one is visible afterwards. Any other
    /// code, for example 3, leaves none shown.
    /// </summary>
    private void SetPriceType(int type)
    {
        priceTypePVP.gameObject.SetActive(false);
        priceTypeChlg.gameObject.SetActive(false);
        priceTypeGuild.gameObject.SetActive(false);
        priceTypeGold.gameObject.SetActive(false);
        priceTypeDiamond.gameObject.SetActive(false);
        // 4代表是PVP
        if (type == 4)
        {
            priceTypePVP.gameObject.SetActive(true);
        }
        // 5代表是擂台
        else if (type == 5)
        {
            priceTypeChlg.gameObject.SetActive(true);
        }
        // 6代表是工会
        else if (type == 6)
        {
            priceTypeGuild.gameObject.SetActive(true);
        }
        // 1代表是金币
        else if (type == 1)
        {
            priceTypeGold.gameObject.SetActive(true);
        }
        // 2代表是钻石
        else if (type == 2)
        {
            priceTypeDiamond.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置武器数据
    /// </summary>
    protected void SetWeaponInfo()
    {
        // Because the panel is hidden here, any early return below leaves it hidden. Only a full
        // build reaches the SetActive(true) at the end.
        gameObject.SetActive(false);
        if (targetItemInfo == null || targetItemInfo.res == null)
        {
            return;
        }
        // 恢复到属性界面
        if (btnDetail)
        {
            // Turning optionCanBeNone on for a moment lets the toggle value be set directly
            // regardless of its group. The rule is then turned back off, so the property tab ends
            // up selected.
            btnDetail.optionCanBeNone = true;
            btnDetail.value = true;
            btnDetail.optionCanBeNone = false;
        }
        // 子部件
        if (btnWidgetInfo)
        {
            btnWidgetInfo.optionCanBeNone = true;
            btnWidgetInfo.value = false;
            btnWidgetInfo.optionCanBeNone = false;
        }
        int resWeaponID = targetItemInfo.res.iItemResId;
        tdrStruct.ResWeaponType weaponTypeInfo = FTableMgr.Instance.weaponTypeTable.FindRecord(targetItemInfo.res.iItemResId);
        if (weaponTypeInfo == null)
        {
            return;
        }
        // For dailyCfg items revWeaponId stays 0 and the priceType passed to Show is kept. For
        // idip and cfg items, the first entry in astItems supplies the revision id, and the
        // entry's price type replaces the one passed to Show.
        int revWeaponId = 0;
        if (targetItemInfo.dailyCfg != null)
        {

        }
        else if (targetItemInfo.idip != null)
        {
            revWeaponId = targetItemInfo.idip.astItems[0].iRevID;
            priceType = targetItemInfo.idip.chPriceType;
        }
        else if (targetItemInfo.cfg != null)
        {
            revWeaponId = targetItemInfo.cfg.astItems[0].iRevID;
            priceType = targetItemInfo.cfg.chPriceType;
        }
        // Builds the weapon detail at level 1. If the lookup or the revision below fails, the
        // method returns and the panel stays hidden.
        WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(resWeaponID, 1, 0);
        if (weaponDetail == null)
        {
            return;
        }
        if (!FWeaponUtil.Instance.ReviseWeaponDetail(weaponDetail, revWeaponId))
        {
            return;
        }

        if (labelWeaponLevel)
        {
            labelWeaponLevel.text = "LV" + weaponDetail.nLevel.ToString();
        }
        if (labelWeaponName)
        {
            // The skin avatar's name is used when that record exists; otherwise the weapon type's
            // own name is shown.
            tdrStruct.ResWeaponAvatarInfo avatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weaponDetail.iSkinAvatarId);
            if (avatarInfo != null)
            {
                labelWeaponName.text = FTableMgr.BytesToString(ref avatarInfo.szAvatarName);
            }
            else
            {
                labelWeaponName.text = FTableMgr.BytesToString(ref weaponTypeInfo.szWeaponName);
            }
        }
        if (txuWeapon)
        {
            FLoadReq loadReq = FResourceMgr.CreateLoadReq(FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponDetail.iResId, weaponDetail.iSkinAvatarId),
                ELoadResType.Default, null);
            FResourceMgr.Instance.Load(loadReq, false);
            // The texture is replaced only when the request yields an asset; otherwise the
            // previous texture stays on the widget.
            if (loadReq != null && loadReq.asset != null)
            {
                txuWeapon.mainTexture = loadReq.asset as Texture;
            }
        }
        if (labelWeaponParallelDesc)
        {
            tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(weaponDetail.iResId);
            if (itemInfo != null)
            {
                labelWeaponParallelDesc.text = FTableMgr.Instance.GetPopMsgStr(447) + "：" + FTableMgr.BytesToString(ref itemInfo.szDescription);
            }
        }
        #region 品级设置

        string weaponQualityImg = string.Empty;
        string weaponQualityExImg = string.Empty;
        string weaponQualityDesc = string.Empty;
        // The quality level becomes the two sprite names. For example, level 3 gives
        // "T_Icon_Quality_03" and "T_Icon_Quality_03_1".
        int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weaponDetail.bQuality,out weaponQualityDesc);
        weaponQualityImg = "T_Icon_Quality_0" + qualityLevel.ToString();
        weaponQualityExImg = "T_Icon_Quality_0" + qualityLevel.ToString()+"_1";
        if (spQualityBk)
        {
            spQualityBk.spriteName = weaponQualityImg;
        }
        if (spQualityBkEx)
        {
            spQualityBkEx.spriteName = weaponQualityExImg;
        }
        #endregion

        #region 属性设置
        // 战力
        if (propItemRenders[0])
        {
            propItemRenders[0].PropertyName = FTableMgr.Instance.GetPopMsgStr(130);
            propItemRenders[0].PropertyValue = FWeaponUtil.Instance.GetWeaponBattlePower(weaponDetail).ToString();
        }
        UIWeaponUpItemRender itemRender = null;
        float propValue = 0f;
        string propValueStr = string.Empty;
        ValueType valueType = ValueType.VALUE_TYPE_INT;
        int i = -1;
        // Rows 1 to 10 are filled, stopping early if propItemRenders is shorter, and null
        // renderers are skipped. Row idx reads attribute id weaponPropShowList[idx - 1], and that
        // id minus one indexes propertyNameList. For example, if the id is 5, the name comes from
        // propertyNameList[4].
        for (int idx = 1; idx < 11; idx++)
        {
            if (idx >= propItemRenders.Length)
            {
                break;
            }
            itemRender = propItemRenders[idx];
            if (itemRender == null)
            {
                continue;
            }
            i = FWeaponUtil.weaponPropShowList[idx - 1];
            propValue = FWeaponUtil.Instance.GetWeaponAttrValue(weaponDetail, i, out valueType);
            propValueStr = FWeaponUtil.Instance.GetFormatValueString(propValue, valueType);
            itemRender.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[i - 1]);
            itemRender.PropertyValue = propValueStr;
        }
        #endregion

        #region 品级展示
        int backFlag = 0;
        int flagNum = 0;
        string flagSpriteName = string.Empty;
        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(weaponDetail.bQuality, out backFlag, out flagNum);
        // Only backFlag values 0 and 1 choose a sprite; any other value leaves the sprite name
        // empty.
        if (backFlag == 0)
        {
            flagSpriteName = "T_Icon_Label_04";
        }
        else if (backFlag == 1)
        {
            flagSpriteName = "T_Icon_Label_06";
        }
        // The first flagNum flags are shown and the rest are hidden. For example, flagNum 3 shows
        // flags 0 to 2 and hides flags 3 and 4.
        for (int idx = 0; idx < 5; idx++)
        {
            if (idx >= qualityFlags.Length)
            {
                break;
            }
            if (qualityFlags[idx] == null)
            {
                continue;
            }
            if (idx < flagNum)
            {
                qualityFlags[idx].spriteName = flagSpriteName;
                qualityFlags[idx].gameObject.SetActive(true);
            }
            else
            {
                qualityFlags[idx].gameObject.SetActive(false);
            }
        }
        #endregion

        #region 部件设置
        FUIButton widgetSlot = null;
        int weaponType = FWeaponUtil.Instance.GetWeaponType(weaponDetail);
        // Each of the six part slots gets SlotID idx, the icon for part number idx + 1, and the
        // level Part[idx]. Its indicator sprites are cleared.
        for (int idx = 0; idx < 6; idx++)
        {
            if (idx >= widgetSlots.Length)
            {
                break;
            }
            widgetSlot = widgetSlots[idx];
            if (widgetSlot == null)
            {
                continue;
            }
            widgetSlot.SlotID = idx;
            widgetSlot.UIIconPath = FWeaponUtil.Instance.GetWidgetIconPath(weaponType, idx + 1);
            widgetSlot.UITextFeildEx = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.weaponWidgetPropList[idx]);
            widgetSlot.UITextFeild = "LV" + weaponDetail.Part[idx];
            if (widgetSlot.spIndicator)
            {
                widgetSlot.spIndicator.gameObject.SetActive(false);
            }
            if (widgetSlot.spIndicatorEx)
            {
                widgetSlot.spIndicatorEx.gameObject.SetActive(false);
            }
            if (widgetSlot.spIndicatorExBk)
            {
                widgetSlot.spIndicatorExBk.gameObject.SetActive(false);
            }
        }
        #endregion

        // Shows the property page to match the toggle state that was forced at the top of the
        // method.
        OnBtnPropetyClicked();

        // 价格
        if (labelPrice)
        {
            // The price uses the same source order as the revision lookup: dailyCfg, then idip,
            // then cfg.
            if (targetItemInfo.dailyCfg != null)
            {
                labelPrice.text = targetItemInfo.dailyCfg.iPrice.ToString();
            }
            else if (targetItemInfo.idip != null)
            {
                labelPrice.text = targetItemInfo.idip.iPrice.ToString();
            }
            else if (targetItemInfo.cfg != null)
            {
                labelPrice.text = targetItemInfo.cfg.iPrice.ToString();
            }
        }

        // Uses priceType after any override from the idip or cfg entry above.
        SetPriceType(priceType);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 属性查看点击
    /// </summary>
    public void OnBtnPropetyClicked()
    {
        if (WidgetTrans)
        {
            WidgetTrans.gameObject.SetActive(false);
        }
        if (propertyTrans)
        {
            propertyTrans.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 子部件查看点击
    /// </summary>
    public void OnBtnWidgetClicked()
    {
        if (WidgetTrans)
        {
            WidgetTrans.gameObject.SetActive(true);
        }
        if (propertyTrans)
        {
            propertyTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// showType 1 reads dailyCfg, so that source must be present. showType 2 prefers idip, which
    /// must pass the level and VIP check, and otherwise falls back to cfg. Any other showType sends
    /// nothing. The quantity is always 1.
    /// </summary>
    public void OnBtnBuyBtnClicked()
    {
        if (targetItemInfo == null)
        {
            return;
        }
        if (showType == 1)
        {
            FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq(targetItemInfo.dailyCfg.iID, targetItemInfo.dailyCfg.iPrice, storeType, priceType, 1);
        }
        else if (showType == 2)
        {
            if (targetItemInfo.idip != null)
            {
                if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(targetItemInfo.idip, true))
                {
                    return;
                }
                FGameRoot.Instance.businessMgr.HandleBuyReq(targetItemInfo.idip.chShopType, targetItemInfo.idip.iID, targetItemInfo.idip.iPrice,
                    (System.SByte)priceType, 1);
            }
            else
            {
                tdrStruct.ResShopCfg cfg = targetItemInfo.cfg;
                if (cfg != null)
                {
                    FGameRoot.Instance.businessMgr.HandleBuyReq(cfg.chShopType, cfg.iID, cfg.iPrice, (System.SByte)priceType, 1);
                } 
            }
        }
        
    }

    /// <summary>
    /// NGUI sends OnClick to the clicked collider's object, so a click on the panel itself closes
    /// it.
    /// </summary>
    void OnClick()
    {
        Hide();
    }

    public void OnBtnCloseClicked()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes a GameObject so that it matches the UIEventListener click delegate, and only forwards
    /// the call to OnBtnCloseClicked.
    /// </summary>
    void OnBtnCloseClick(GameObject btn)
    {
        OnBtnCloseClicked();
    }

    /// <summary>
    /// Only items with an idip entry can be removed. An item counts as removed when a nonzero end
    /// time has passed, when ForeverLimitCount has no stock or no personal purchases left, when
    /// UnLimit has no stock, or when OnceLimitCount has no personal purchases left. For example, a
    /// personal limit of 3 with 3 already bought gives 0, so the item is removed. Other item types
    /// return false.
    /// </summary>
    private bool CheckIsRemove()
    {
        if (targetItemInfo == null)
        {
            return false;
        }
        if (targetItemInfo.idip == null)
        {
            return false;
        }
        if (targetItemInfo.idip.dwTimeEnd != 0 && targetItemInfo.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
        {
            return true;
        }
        switch (targetItemInfo.idip.chType)
        {
            case (sbyte)EStoreItemType.ForeverLimitCount:
                if (targetItemInfo.idip.iLimitCount <= 0)
                {
                    return true;
                }
                int curBuyCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(targetItemInfo.idip.iID);
                if (targetItemInfo.idip.iIndividualLimitCount - curBuyCount <= 0)
                {
                    return true;
                }
                break;
            case (sbyte)EStoreItemType.UnLimit:
                if (targetItemInfo.idip.iLimitCount <= 0)
                {
                    return true;
                }
                break;
            case (sbyte)EStoreItemType.OnceLimitCount:
                int curCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(targetItemInfo.idip.iID);
                if (targetItemInfo.idip.iIndividualLimitCount - curCount <= 0)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    //设置购买权限
    private void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
    {
        UIButton btn = btnBuy.GetComponent<UIButton>();
        if (btn != null)
        {
            if (idip == null || FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip, false))
            {
                btn.defaultColor = Color.white;
                btn.UpdateColor(true, true);
            }
            else
            {
                btn.defaultColor = Color.gray;
                btn.UpdateColor(true, true);
            }
        }
    }
}
