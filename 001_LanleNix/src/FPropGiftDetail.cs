/*
 * Shows a purchase panel for a shop gift pack: its price, the items granted by the shop-give-gift
 * activity, and notes on the VIP and level ranges. Show stores the FShopItemInfo and runs
 * SetCfgInfo, SetIDIPInfo and SetActInfo in that order. The first two fill price, price type, shop
 * type and id. SetActInfo uses the id to find the activity entry, and OnBtnBuyClick sends these
 * values with a quantity of 1. The panel hides itself when the item has expired or sold out, or
 * when it has no active gift state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using protocol;


public class FPropGiftDetail : MonoBehaviour
{
    #region UI
    public UILabel price;
    public UISprite priceIcon;
    public GameObject btnBuy;
    public GameObject btnClose;

    public FUIItem[] bagItems;

    [TooltipAttribute("描述")]
    public UILabel tips;

    #endregion


    private FShopItemInfo info;
    sbyte priceType;
    int nprice;

    /// <summary>
    /// Kept as an int here and cast back to sbyte for the buy request.
    /// </summary>
    int shopType;
    int id;

    #region FUNCTION
    void Awake()
    {
        FFrontEndHUD.Instance.PropGiftDetail = this;

        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropGiftDetail = null;
        }
    }

    public void Show(FShopItemInfo info)
    {
        gameObject.SetActive(true);

        this.info = info;

        SetCfgInfo();
        SetIDIPInfo();
        SetActInfo();

        // The button tint is set only in Show; RefreshData leaves it as it was.
        SetBuyVipAndLevelLimitDesc(info.idip);
    }

    /// <summary>
    /// Re-runs the price and activity setters for the stored item, or hides the panel when no item
    /// is stored.
    /// </summary>
    public void RefreshData()
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }

        SetCfgInfo();
        SetIDIPInfo();
        SetActInfo();
    }

    void OnBtnBuyClick(GameObject btn)
    {
        // The level and VIP check repeats at click time, since the grey tint alone does not block
        // the click.
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip))
        {
            return;
        }

        FGameRoot.Instance.businessMgr.HandleBuyReq((sbyte)shopType, id, nprice, priceType, 1);
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    private void SetCfgInfo()
    {
        // Config values apply only when there is no IDIP entry, so the two sources never mix.
        if (info.idip != null || info.cfg == null)
            return;

        SetPriceType(info.cfg.chPriceType);
        
        price.text = info.cfg.iPrice.ToString();

        nprice = info.cfg.iPrice;
        shopType = info.cfg.chShopType;
        id = info.cfg.iID;
    }

    void SetIDIPInfo()
    {
        if (info.idip == null)
        {
            return;
        }



        // An expired or sold-out entry hides the panel before the price is set. Show and
        // RefreshData still run SetActInfo afterwards.
        if (CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }

        SetPriceType(info.idip.chPriceType);

        shopType = info.idip.chShopType;
        id = info.idip.iID;
        // The discounted price is shown and charged whenever it differs from the list price.
        if (info.idip.iDiscountPrice == info.idip.iPrice)
        {
            price.text = info.idip.iPrice.ToString();
            nprice = info.idip.iPrice;
        }
        else
        {
            price.text = info.idip.iDiscountPrice.ToString();
            nprice = info.idip.iDiscountPrice;
        }
    }

    void SetPriceType(sbyte type)
    {
        priceType = type;
        // Only types 1 and 2 change the icon. For any other type the sprite from the previous item
        // stays, while priceType still takes the new value.
        if (type == 1)
        {
            priceIcon.spriteName = "T_Icon_Gold_01_50x40";
        }
        else if (type == 2)
        {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
    }

    /// <summary>
    /// Returns true when the end time has passed (zero means no end), when no stock is left, or
    /// when no personal purchases are left. Which limits apply depends on the shop type. Unlike the
    /// quantity panel, no purchase cap is stored.
    /// </summary>
    bool CheckIsRemove()
    {
        if (info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
            return true;

        switch (info.idip.chType)
        {
            case (sbyte)WFShopType.WFSHOP_TYPE_ALL:
                {
                    if (info.idip.iLimitCount <= 0)
                        return true;

                    int curBuyTimes = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);

                    if (info.idip.iIndividualLimitCount - curBuyTimes <= 0)
                        return true;
                }
                break;
            case (sbyte)WFShopType.WFSHOP_TYPE_LEVELQUICK:
                {
                    if (info.idip.iLimitCount <= 0)
                        return true;
                }
                break;
            case (sbyte)WFShopType.WFSHOP_TYPE_FIRSTPAY_CARD:
                {
                    int curBuyTimes = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);

                    if (info.idip.iIndividualLimitCount - curBuyTimes <= 0)
                        return true;
                }
                break;
        }

        return false;
    }

    private void SetActInfo()
    {
        // Without an active gift state for this id, the panel is hidden and tips is left
        // unchanged.
        if(!FGameRoot.Instance.idipActiveMgr.CheckShopGiveGiftState(id))
        {
            gameObject.SetActive(false);
            return;
        }

        // tips is cleared here and then built by appending, so each call starts from empty text.
        tips.text = string.Empty;
        FIDIPActiveBase activity = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WFACTIVITY_TYPE_SHOP_GIVE_GIFT);
        // dicActKey maps the shop id to an activity key, and dicAct maps that key to the activity.
        // Every argument whose iCon1 equals the id adds its first iItemListCount items.
        if (activity != null && activity.dicActKey.ContainsKey(id))
        {
            List<ActivityItemInfo> items = new List<ActivityItemInfo>();

            int key = activity.dicActKey[id];
            if (activity.dicAct.ContainsKey(key))
            {
                FIdipAct act = activity.dicAct[key];

                for (int i = 0; i < act.args.Count; i++ )
                {
                    ActivityArgInfo arg = act.args[i];

                    if (arg.iCon1 == id)
                    {
                        for(int j = 0; j < arg.iItemListCount; ++j)
                        {
                            items.Add(arg.astItemList[j]);
                        }
                    }
                }

                // VIP and level lines are added only when the maximum is non-zero. Equal minimum
                // and maximum show one value; otherwise a range is shown, such as V3~V5 or 10~20.
                if(act.cfg.chCompassableMaxVIPLevel != 0)
                {
                    if (act.cfg.chCompassableMinVIPLevel == act.cfg.chCompassableMaxVIPLevel)
                        tips.text += string.Format(FTableMgr.Instance.GetPopMsgStr(785), "V" + act.cfg.chCompassableMaxVIPLevel);
                    else
                        tips.text += string.Format(FTableMgr.Instance.GetPopMsgStr(785), "V" + act.cfg.chCompassableMinVIPLevel + "~V" + act.cfg.chCompassableMaxVIPLevel);

                    tips.text += FTableMgr.Instance.GetPopMsgStr(700501);
                }

                if(act.cfg.chCompassableMaxLevel != 0)
                {
                    if (act.cfg.chCompassableMinLevel == act.cfg.chCompassableMaxLevel)
                        tips.text += "\n" + string.Format(FTableMgr.Instance.GetPopMsgStr(784), act.cfg.chCompassableMaxLevel);
                    else
                        tips.text += "\n" + string.Format(FTableMgr.Instance.GetPopMsgStr(784), act.cfg.chCompassableMinLevel + "~" + act.cfg.chCompassableMaxLevel);

                    tips.text += FTableMgr.Instance.GetPopMsgStr(700501);
                }
            }

            // The first slots, up to the smaller of the slot and item counts, receive data, and
            // the remaining slots are hidden. For example, 4 slots and 2 items fill two and hide
            // two. Items beyond the slot count are not shown.
            for(int i =0 ; i < Mathf.Min(bagItems.Length, items.Count); ++i)
            {
                ActivityItemInfo item = items[i];
                bagItems[i].SetData(item.iItemID, item.iItemLevel, item.iItemNum, 0, item.iItemQuality);
            }

            for (int i = Mathf.Min(bagItems.Length, items.Count); i < bagItems.Length; ++i)
            {
                bagItems[i].gameObject.SetActive(false);
            }
        }

        // The name and the resource and revision IDs come from the first entry of the IDIP or
        // config item list. colorQuality stays -1 unless the shop type is 5.
        int curResID = 0;
        int curResRev = 0;
        int colorQuality = -1;
        string itemName = string.Empty;
        if (info.idip != null)
        {
            curResID = info.idip.astItems[0].iResID;
            curResRev = info.idip.astItems[0].iRevID;
            itemName = FTableMgr.BytesToString(ref info.idip.szName);
        }
        else if (info.cfg != null)
        {
            curResID = info.cfg.astItems[0].iResID;
            curResRev = info.cfg.astItems[0].iRevID;
            itemName = FTableMgr.BytesToString(ref info.cfg.szName);
        }
        
        if (shopType == 5)
        {
            // The colour comes from the revision record's quality when that record exists,
            // otherwise from the weapon type's quality. A missing weapon type logs and returns
            // before the name line is appended.
            tdrStruct.ResItemRevInfo iteminfo = FTableMgr.Instance.itemIDRevTable.FindRecord(curResRev);
            tdrStruct.ResWeaponType weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(curResID);

            if (weaponType == null)
            {
                FFileLogger.Log("[FWelfareAwardItem]:: weapon == null");
                return;
            }
            if (iteminfo != null)
            {
                colorQuality = StorageModule.Instance.GetColorIndexByQuality(iteminfo.iQuality);
            }
            else
            {
                colorQuality = StorageModule.Instance.GetColorIndexByQuality(weaponType.iWeaponQuality);
            }
        }

        // The final line names the item, prefixed by the colour text that GetColorDesc returns for
        // colorQuality.
        tips.text += "\n" + string.Format(FTableMgr.Instance.GetPopMsgStr(700494), "【 " + StorageModule.Instance.GetColorDesc(colorQuality) + itemName + " 】");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Tints the buy button grey when an IDIP entry fails the level and VIP check, and white
	/// otherwise, including when there is no IDIP entry.
	/// </summary>
	void SetBuyVipAndLevelLimitDesc(ShopCfg idip)
	{
		UIButton btn = btnBuy.GetComponent<UIButton>();
		
		if(btn != null)
		{
			if( idip == null ||  FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip,false))
			{
				btn.defaultColor = Color.white;
				btn.UpdateColor(true,true);
			}
			else
			{
				btn.defaultColor = Color.gray;
				btn.UpdateColor(true,true);
			}
			
		}
	}
    #endregion
}
