/*
 * Fills a shop detail popup for a leasable weapon and sends its purchase request. Show and
 * RefreshData copy the entry's ids, price and name from its cfg record and then from its idip
 * record, so idip values win when both exist. SetWeaponInfo then looks up the weapon tables and
 * fills the art, level, property rows, star flags, slot list and price. Show deactivates the panel
 * first, and only the last step of SetWeaponInfo activates it again, so any failed lookup leaves
 * the panel hidden. The buy handler requests one unit, using either the idip record or the cached
 * cfg values.
 */
using protocol;
using System;
using UnityEngine;

public class FPropLeaseWeaponDetail : MonoBehaviour
{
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
    public UISprite priceIcon;
    public UILabel labelPrice;
    public Transform propertyTrans;
    public Transform WidgetTrans;
    public UIToggle btnDetail;
    public UIToggle btnWidgetInfo;

    /// <summary>
    /// Shop entry being displayed; Show(null) stores null here, which makes a later RefreshData
    /// hide the panel.
    /// </summary>
    protected FShopItemInfo targetItemInfo;

    /// <summary>
    /// These fields hold the values of whichever record was read last; OnBtnBuyBtnClicked uses them
    /// only when the entry has no idip record.
    /// </summary>
    private int shopID;
    private int resID;
    private int revID;
    private int price;
    private sbyte priceType;
    private sbyte shopType;

    /// <summary>
    /// Registers this panel on the HUD singleton and makes a click on the panel's own object close
    /// it.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.PropLeaseWeaponDetail = this;
        UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
    }

    /// <summary>
    /// Unloads the weapon texture that SetWeaponInfo assigned and clears the HUD reference only
    /// while the HUD singleton still exists.
    /// </summary>
    void OnDestroy()
    {
        if (txuWeapon)
        {
            Resources.UnloadAsset(txuWeapon.mainTexture);
            txuWeapon.mainTexture = null;
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropLeaseWeaponDetail = null;
        }
    }

    public void Show(FShopItemInfo info)
    {
        targetItemInfo = info;
        // A null entry is stored but the current display is left as it was.
        if (info == null)
        {
            return;
        }
        // The panel stays hidden while the fields are rebuilt; SetWeaponInfo reactivates it only
        // after every lookup has succeeded.
        gameObject.SetActive(false);
        SetCfgInfo();
        SetIDIPInfo();
        SetWeaponInfo();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike Show, this does not deactivate first, so a failed weapon lookup leaves the previous
    /// contents visible, while an expired idip record still hides the panel.
    /// </summary>
    public void RefreshData()
    {
        if (targetItemInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }
        SetCfgInfo();
        SetIDIPInfo();
        SetWeaponInfo();
    }

    private void SetCfgInfo()
    {
        if (targetItemInfo.cfg == null)
        {
            return;
        }
        if (labelWeaponName)
        {
            labelWeaponName.text = "[ " + FTableMgr.BytesToString(ref targetItemInfo.cfg.szName) + " ]";
        }

        shopID = targetItemInfo.cfg.iID;
        // Only the first item of the shop entry is shown, so astItems must hold at least one
        // element.
        resID = targetItemInfo.cfg.astItems[0].iResID;
        revID = targetItemInfo.cfg.astItems[0].iRevID;
        priceType = targetItemInfo.cfg.chPriceType;
        price = targetItemInfo.cfg.iPrice;
        shopType = targetItemInfo.cfg.chShopType;
    }

    private void SetIDIPInfo()
    {
        if (targetItemInfo.idip == null)
        {
            return;
        }
        // An expired entry hides the panel and returns before overwriting anything, so the cfg
        // values read earlier stay cached.
        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }

        if (labelWeaponName)
        {
            labelWeaponName.text = "[ " + FTableMgr.BytesToString(ref targetItemInfo.idip.szName) + " ]";
        }

        shopID = targetItemInfo.idip.iID;
        resID = targetItemInfo.idip.astItems[0].iResID;
        revID = targetItemInfo.idip.astItems[0].iRevID;
        priceType = targetItemInfo.idip.chPriceType;
        price = targetItemInfo.idip.iPrice;
        shopType = targetItemInfo.idip.chShopType;
    }

    private bool CheckIsRemove()
    {
        // A zero end time means the entry has no expiry; otherwise it counts as expired once the
        // server time has passed the end time.
        if (targetItemInfo.idip.dwTimeEnd != 0 &&
            targetItemInfo.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
        {
            return true;
        }
        return false;
    }

    protected void SetWeaponInfo()
    {
        // Repeats the expiry test because Show and RefreshData call this even after SetIDIPInfo
        // hid the panel; returning here keeps it hidden.
        if (targetItemInfo.idip != null && CheckIsRemove())
        {
            return;
        }
        if (btnDetail)
        {
            // Allowing none for a moment lets the value be forced regardless of the toggle group,
            // so each display starts with the detail tab selected and the slot tab cleared.
            btnDetail.optionCanBeNone = true;
            btnDetail.value = true;
            btnDetail.optionCanBeNone = false;
        }
        if (btnWidgetInfo)
        {
            btnWidgetInfo.optionCanBeNone = true;
            btnWidgetInfo.value = false;
            btnWidgetInfo.optionCanBeNone = false;
        }

        // Each of the three lookups below returns without reactivating the panel when it fails.
        tdrStruct.ResWeaponType type = FTableMgr.Instance.weaponTypeTable.FindRecord(resID);
        if (type == null)
        {
            return;
        }
        // Level 1 stats are fetched and then adjusted by the shop item's rev id before anything is
        // displayed.
        WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(resID, 1, 0, false);
        if (weaponDetail == null)
        {
            return;
        }
        if (FWeaponUtil.Instance.ReviseWeaponDetail(weaponDetail, revID) == false)
        {
            return;
        }

        if (labelWeaponLevel)
            labelWeaponLevel.text = "LV" + weaponDetail.nLevel.ToString();
        if (txuWeapon)
        {
            string iconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponDetail.iResId, weaponDetail.iSkinAvatarId);
            // The texture is assigned only when the request yields an asset; OnDestroy later
            // unloads whatever was assigned.
            FLoadReq loader = FResourceMgr.CreateLoadReq(iconPath, ELoadResType.Default);
            FResourceMgr.Instance.Load(loader, false);
            if (loader != null && loader.asset != null) {
                txuWeapon.mainTexture = loader.asset as Texture;
            }
        }
        if (labelWeaponParallelDesc)
        {
            // 取Item表的描述信息
            tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(resID);
            if (itemInfo != null)
            {
                labelWeaponParallelDesc.text = FTableMgr.Instance.GetPopMsgStr(447) + "：" + FTableMgr.BytesToString(ref itemInfo.szDescription);
            }
        }

        string qualityBk = string.Empty;
        string qualityBkEx = string.Empty;
        string qualityDesc = string.Empty;
        // The quality's colour index picks both background sprites; for example, index 3 gives
        // T_Icon_Quality_03 and T_Icon_Quality_03_1.
        int colorIndex = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weaponDetail.bQuality, out qualityDesc);
        qualityBk = "T_Icon_Quality_0" + colorIndex.ToString();
        qualityBkEx = "T_Icon_Quality_0" + colorIndex.ToString() + "_1";
        if (spQualityBk)
        {
            spQualityBk.spriteName = qualityBk;
        }
        if (spQualityBkEx)
        {
            spQualityBkEx.spriteName = qualityBkEx;
        }

        // Row 0 holds battle power; the loop below fills rows 1 to 10 and stops early if the array
        // is shorter.
        if (propItemRenders[0])
        {
            propItemRenders[0].PropertyName = FTableMgr.Instance.GetPopMsgStr(130);
            propItemRenders[0].PropertyValue = FWeaponUtil.Instance.GetWeaponBattlePower(weaponDetail, true).ToString();
        }
        UIWeaponUpItemRender propRender = null;
        float propValue = 0.0f;
        string propString = string.Empty;
        ValueType propType = ValueType.VALUE_TYPE_INT;
        int weaponPropID = -1;
        for (int i = 1; i < 11; ++i)
        {
            if (i >= propItemRenders.Length)
            {
                break;
            }
            propRender = propItemRenders[i];
            if (propRender == null)
            {
                continue;
            }
            // Row i shows entry i-1 of the show list; property ids are 1-based, so the name lookup
            // uses id-1.
            weaponPropID = FWeaponUtil.weaponPropShowList[i - 1];
            propValue = FWeaponUtil.Instance.GetWeaponAttrValue(weaponDetail, weaponPropID, out propType, true);
            propString = FWeaponUtil.Instance.GetFormatValueString(propValue, propType);
            propRender.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[weaponPropID - 1]);
            propRender.PropertyValue = propString;
        }
        //! quality flag
        // 星星
        int qualtiyFlagType = 0;
        int qualityFlagValue = 0;
        string qualityFlagPath = string.Empty;
        // Flag type picks the star sprite: type 0 gives T_Icon_Label_04, type 1 gives
        // T_Icon_Label_06, and any other type an empty name. The value sets how many of the five
        // stars show; for example, 3 activates flags 0 to 2 and hides 3 and 4.
        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(weaponDetail.bQuality, out qualtiyFlagType, out qualityFlagValue);
        switch (qualtiyFlagType)
        {
            case 0:
                {
                    qualityFlagPath = "T_Icon_Label_04";
                }
                break;
            case 1:
                {
                    qualityFlagPath = "T_Icon_Label_06";
                }
                break;
            default:
                break;
        }
        for (int i = 0; i < 5; ++i)
        {
            if (i >= qualityFlags.Length)
            {
                break;
            }
            if (qualityFlags[i] == null)
            {
                continue;
            }
            if (i < qualityFlagValue)
            {
                qualityFlags[i].spriteName = qualityFlagPath;
                qualityFlags[i].gameObject.SetActive(true);
            }
            else 
            {
                qualityFlags[i].gameObject.SetActive(false);
            }
        }
        FUIButton widgetUIRender = null;
        int weaponType = FWeaponUtil.Instance.GetWeaponType(weaponDetail);
        for (int i = 0; i < 6; ++i)
        {
            if (i >= widgetSlots.Length)
            {
                break;
            }
            widgetUIRender = widgetSlots[i];
            if (widgetUIRender == null)
            {
                continue;
            }
            // The button slot id and the Part levels are 0-based, but icon paths take 1-based slot
            // numbers.
            widgetUIRender.SlotID = i;
            widgetUIRender.UIIconPath = FWeaponUtil.Instance.GetWidgetIconPath(weaponType, i + 1);
            widgetUIRender.UITextFeildEx = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.weaponWidgetPropList[i]);
            widgetUIRender.UITextFeild = "LV" + weaponDetail.Part[i].ToString();
            // Clears the third text and hides all three indicator sprites on each slot.
            widgetUIRender.UITextFeild3 = string.Empty;
            if (widgetUIRender.spIndicator)
            {
                widgetUIRender.spIndicator.gameObject.SetActive(false);
            }
            if (widgetUIRender.spIndicatorEx)
            {
                widgetUIRender.spIndicatorEx.gameObject.SetActive(false);
            }
            if (widgetUIRender.spIndicatorExBk)
            {
                widgetUIRender.spIndicatorExBk.gameObject.SetActive(false);
            }
        }
        // Resets the panes to the property view, matching the toggle states set above.
        OnBtnPropetyClicked();

        // priceType 1 shows the gold sprite; every other value falls back to the diamond sprite.
        if (priceType == 1)
        {
            priceIcon.spriteName = "T_Icon_Gold_01_50x40";
        }
        else
        {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
        if (labelPrice) {
            labelPrice.text = price.ToString();
        }

        gameObject.SetActive(true);
    }

    // 属性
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

    // 插槽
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
    /// With an idip record, the purchase first has to pass the level and VIP check and then uses
    /// the idip fields directly; otherwise the cached cfg values are sent. The quantity is 1 in
    /// both cases.
    /// </summary>
    public void OnBtnBuyBtnClicked()
    {
        if (targetItemInfo == null)
        {
            return;
        }
        if (targetItemInfo.idip != null)
        {
            if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(targetItemInfo.idip, true))
            {
                return;
            }
            FGameRoot.Instance.businessMgr.HandleBuyReq(targetItemInfo.idip.chShopType, targetItemInfo.idip.iID,
                targetItemInfo.idip.iPrice, targetItemInfo.idip.chPriceType, 1);
        }
        else
        {
            FGameRoot.Instance.businessMgr.HandleBuyReq(this.shopType, this.shopID, this.price, this.priceType, 1);
        }
    }

    public void OnBtnCloseClicked()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Adapts the UIEventListener click delegate registered in Awake.
    /// </summary>
    void OnBtnCloseClick(GameObject btn)
    {
        OnBtnCloseClicked();
    }
}
