/*
 * Shows a purchase panel for one shop item and lets the player pick a quantity before a buy
 * request is sent. Show stores the FShopItemInfo and calls ShowBaseInfo, which runs the config,
 * IDIP, daily and common setters in a fixed order. Those setters fill shared fields: price, price
 * type, shop type, store type, id, resID and maxBuyNum. OnBtnBuyClick later reads these fields, so
 * a later setter overrides an earlier one. The chosen count lives in curBuyNum, and OnChangeBuyNum
 * keeps it within maxBuyNum while updating the slider, the total price and the count label.
 */
using System;
using UnityEngine;
using protocol;

public class FPropConsumDetail : MonoBehaviour
{
    #region UI
    public UILabel nameLabel;
    public UILabel desc;
    public UILabel price;
    public UITexture icon;

    public UITexture fragIcon;
    public UISprite frag;

    public UITexture matIcon;

    public UISprite priceIcon;
    public GameObject btnBuy;
    public GameObject btnClose;

    public UISprite qualityLine;
	
	[TooltipAttribute("购买数量")] public UILabel BuyNum;
	[TooltipAttribute("数量滑动条")] public UISlider sliderNum;
	public GameObject batchBuyGO;
	#endregion

	/// <summary>
	/// When maxBuyNum is positive, OnChangeBuyNum keeps curBuyNum between 1 and maxBuyNum. Show
	/// resets maxBuyNum to 50, and the daily or IDIP limits can then lower it.
	/// </summary>
	private int curBuyNum = 1;
	private int maxBuyNum = 1;
	
    private FShopItemInfo info;

    sbyte shopType;
    int id;

    sbyte priceType;
    int nprice;

    int storeType;

    private int resID;
	
	/// <summary>
	/// Set while the add or subtract buttons run, so OnBuyNumSliderChange ignores any slider
	/// callback raised when OnChangeBuyNum writes sliderNum.value. Without it, the count would be
	/// recomputed from the rounded-down slider position.
	/// </summary>
	private bool isOnAddOrSub = false;
    #region FUNCTION
    void Awake()
    {
        FFrontEndHUD.Instance.PropConsumDetail = this;

        UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        // A click on the panel's own object closes it, the same as the close button.
        UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropConsumDetail = null;
        }
    }

    public void Show(FShopItemInfo info)
    {
		// The starting cap of 50 holds unless SetDailyInfo or CheckIsRemove lowers it during
		// ShowBaseInfo.
		maxBuyNum = 50;
		
        gameObject.SetActive(true);

        this.info = info;
		
        // Each newly shown item starts at a quantity of 1, whatever was chosen for the previous
        // one.
        curBuyNum = 1;
        ShowBaseInfo();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-runs the setters for the stored item and keeps curBuyNum unless the refreshed cap clamps
    /// it.
    /// </summary>
    public void RefreshData()
    {
        //购买道具删除后给界面置空
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        ShowBaseInfo();
    }

    void OnBtnBuyClick(GameObject btn)
    {
        //防止购买到时装兑换券(3182,3183)提前进入FakeTimeSenior.理由绕开了一个可以规避guide的bug
        if (resID == 3182 || resID == 3183)
        {
            // For those two resource IDs the purchase is refused with a tip while the in-game time
            // move guide function is forbidden.
            if (FGlobalMiscData.Instance.CheckFuncForbid(FUNC_TYPE.GUIDE_IN_GAME_TIME_MOVE))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700339), 2, 0, 0);
                return;
            }
        }
        // The level and VIP check runs again here; the grey tint from SetBuyVipAndLevelLimitDesc
        // does not stop the click, but a false result stops the request.
        if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip))
        {
            return;
        }
        // Items with a daily entry go through the PVP challenge request, which takes storeType
        // instead of shopType. Both requests send the unit price and curBuyNum.
        if (info.dailyCfg == null)
        {
            FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, nprice, priceType, curBuyNum);
        }
        else
        {
            FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq(id, nprice, storeType, priceType, curBuyNum);
        }
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    void ShowBaseInfo()
    {
        // SetCfgInfo and SetIDIPInfo are exclusive, and SetDailyInfo runs after them, so a daily
        // entry's name, price, cap and ids win. SetCommInfo comes last because it reads info.res
        // and info.dailyCfg to pick the icon.
        SetCfgInfo();
        SetIDIPInfo();
        SetDailyInfo();
        SetCommInfo();
		
        if (batchBuyGO)
            batchBuyGO.SetActive(true);
		
        // For resource 3185 batch buying is hidden and the quantity is forced to 1. The panel
        // closes once storage already holds one of that item.
        if (resID == 3185)//时装兑换券
        {
			if (batchBuyGO)	batchBuyGO.SetActive(false);
			
            curBuyNum = 1;
			
			OnChangeBuyNum(curBuyNum);
			
			//礼物就为1，所以已经购买以后界面就关闭了，避免不能购买
			if (StorageModule.Instance.GetItemCount(3185) > 0)
			{
				Hide();
			}
        }
        else
        {
			OnChangeBuyNum(curBuyNum);
        }
    }

    void SetCfgInfo()
    {
        // Plain config values apply only when there is no IDIP entry. resID is read from the first
        // entry of the config's item list.
        if (info.idip != null || info.cfg == null)
            return;

        SetPriceType(info.cfg.chPriceType);

        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
        price.text = info.cfg.iPrice.ToString();

        nprice = info.cfg.iPrice;
        shopType = info.cfg.chShopType;
        storeType = info.cfg.chStoreType;
        id = info.cfg.iID;
        resID = info.cfg.astItems[0].iResID;
    }

    void SetDailyInfo()
    {
        if (info.dailyCfg == null)
        {
            return;
        }

        SetPriceType(info.dailyCfg.chPriceType);
        
        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.dailyCfg.szName) + " ]";
        price.text = info.dailyCfg.iPrice.ToString();
        // The cap is the remaining daily purchases, for example a limit of 5 with 2 bought gives
        // 3. resID is not set here, so it keeps the value from SetCfgInfo or SetIDIPInfo.
        maxBuyNum = info.dailyCfg.iBuyCountLimit - info.dailyCfg.iBuyCount;
        nprice = info.dailyCfg.iPrice;
        shopType = info.dailyCfg.chShopType;
        storeType = info.dailyCfg.chStoreType;
        id = info.dailyCfg.iID;
    }

    void SetIDIPInfo()
    {
        if (info.idip == null)
            return;

        // An expired or sold-out entry hides the panel and skips the price fields. ShowBaseInfo
        // still runs the remaining setters afterwards.
        if(CheckIsRemove())
        {
            gameObject.SetActive(false);
            return;
        }

        SetPriceType(info.idip.chPriceType);

        nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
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
        

        shopType = info.idip.chShopType;
        id = info.idip.iID;
        resID = info.idip.astItems[0].iResID;
    }

    /// <summary>
    /// Returns true when the entry has expired or a purchase limit is used up. An end time of zero
    /// means no expiry. For the three limited shop types it also lowers maxBuyNum; other types keep
    /// the cap already set.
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

                    if (info.idip.iIndividualLimitCount - curBuyTimes <= 0 )
                        return true;

                    // Caps the quantity at the player's own remaining buys and the stock left.
                    // For example, individual limit 10 with 3 bought gives 7.
                    maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - curBuyTimes);
                }
                break;
            case (sbyte)WFShopType.WFSHOP_TYPE_LEVELQUICK:
                {
                    if (info.idip.iLimitCount <= 0)
                        return true;

                    // Level-quick entries are capped by the stock left alone.
                    maxBuyNum = info.idip.iLimitCount;
                }
                break;
            case (sbyte)WFShopType.WFSHOP_TYPE_FIRSTPAY_CARD:
                {
                    int curBuyTimes = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);

                    if (info.idip.iIndividualLimitCount - curBuyTimes <= 0)
                        return true;

                    // First-pay card entries are capped by the player's own remaining purchases
                    // alone.
                    maxBuyNum = info.idip.iIndividualLimitCount - curBuyTimes;
                }
                break;
        }

        return false;
    }


    void SetPriceType(sbyte type)
    {
        priceType = type;
        // Price type 1 shows the gold icon, and every other value shows the diamond icon.
        if (type == 1)
        {
            priceIcon.spriteName = "T_Icon_Gold_01_50x40";
        }
        else
        {
            priceIcon.spriteName = "T_Icon_Diamond_01";
        }
    }

	/// <summary>
	/// 通用信息
	/// </summary>
	void SetCommInfo()
	{
		if(info ==  null)
			return;
		
		SetBuyVipAndLevelLimitDesc(info.idip);
		
		// resType starts at 7 and is replaced by the resource type, then by the daily shop type if
		// one exists. A value of 10 selects frag and fragIcon, 11 selects matIcon, and anything
		// else selects the large icon.
		int resType = 7; 
		
		// All four icon objects are hidden first so that only the one chosen below is visible.
		if(icon != null)
      		icon.gameObject.SetActive(false);
		
		if(fragIcon != null)
			fragIcon.gameObject.SetActive(false);
		
		if(matIcon != null)
			matIcon.gameObject.SetActive(false);
		
		if(frag != null)
			frag.gameObject.SetActive(false);
		
        if (info.res != null)
        {
			if(qualityLine)
				qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(info.res.iColor);
			
			// For resource 3202 the config description is a format string. It is filled with the
			// next challenge level (historic best index plus one) and a jump count, taken from the
			// old or new challenge system.
			if(info.res.iItemResId == 3202)
			{
				string info2;
				try
				{
					if(FGlobalMiscData.Instance.CheckFuncLock(FUNC_TYPE.NEW_CHLG)||FGlobalMiscData.Instance.CheckFuncForbid(FUNC_TYPE.NEW_CHLG))//判断新旧挑战
					{
						info2 = string.Format(FTableMgr.BytesToString(ref info.cfg.szDesc), (FChallengeManager.historicMaxLevelIdx +1).ToString(),
							StorageModule.Instance.GetChlgJumpTimesLvNum().ToString());
					}
					else
					{
						info2 = string.Format(FTableMgr.BytesToString(ref info.cfg.szDesc), (FChallengeNewManager.Instance.HistoricMaxLevelIdx+ 1).ToString(),
							StorageModule.Instance.GetNewChlgJumpTimesLvNum().ToString());
					}
				}
				catch(Exception e)
				{
					// Any failure, such as a null config or a format mismatch, falls back to the
					// raw config or resource description and logs the exception.
					info2 = info.cfg != null ? FTableMgr.BytesToString(ref info.cfg.szDesc) : FTableMgr.BytesToString(ref info.res.szDescription);
					FFileLogger.Log("e="+e.ToString());
				}
				if(desc)
					desc.text =  FTableMgr.Instance.GetPopMsgStr(511) + "：" + info2;
			}
			else
			{
				if(desc)
					desc.text =  FTableMgr.Instance.GetPopMsgStr(511) + "：" + FTableMgr.BytesToString(ref info.res.szDescription);
			}	
			
			resType = info.res.iType;
        }
		else
		{
			if(desc)
				desc.text = FTableMgr.Instance.GetPopMsgStr(511) + "： " + FTableMgr.Instance.GetPopMsgStr(512) + string.Empty;
		}
	
		if (info.dailyCfg != null)
        {
			resType = info.dailyCfg.chShopType;
		}
		 
		if(resType == 10 && fragIcon != null)
		{
			if(frag != null)
				frag.gameObject.SetActive(true);
			
			// The fragment icon comes from the weapon type found by the resource's compose ID.
			// When no weapon type is found, frag is shown but fragIcon stays hidden.
			tdrStruct.ResWeaponType weaponType = null;
            if (info != null && info.res != null)
            {
                weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(info.res.iComposeID);             
            }
            if (weaponType != null)
			{
				fragIcon.gameObject.SetActive(true);	
				
				string itemSmallIconPath = FTableMgr.BytesToString(ref weaponType.stWeaponIconPath.szItemIconPath2);
				FResourceMgr.Instance.LoadTexture(fragIcon,itemSmallIconPath);
			}
		}
		else if(resType == 11 && matIcon != null)
		{
			matIcon.gameObject.SetActive(true);
			string iconPath=null;
		    iconPath = FTableMgr.BytesToString(ref info.res.szSmallIconPath);
			FResourceMgr.Instance.LoadTexture(matIcon,iconPath);	
		}
		else if(icon != null)
		{	
			icon.gameObject.SetActive(true);
			string iconPath=null;
            // Without resource data, iconPath stays null and is passed to LoadTexture as is.
            if (info != null && info.res != null)
            {
                iconPath = FTableMgr.BytesToString(ref info.res.szLargeIconPath);
            }
			FResourceMgr.Instance.LoadTexture(icon,iconPath);
		}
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
			if(idip == null || FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip,false))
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
	
	
	#region 
	/// <summary>
	/// Clamps the requested count to the range 1 to maxBuyNum, then syncs the slider, the total
	/// price and the label. For example, with maxBuyNum 7 a request of 9 becomes 7, the slider goes
	/// to 1.0 and the price becomes 7 times nprice. When maxBuyNum is zero or less, only the slider
	/// is zeroed.
	/// </summary>
	private void OnChangeBuyNum(int curNum)
	{
		if(maxBuyNum <= 0)
		{
			sliderNum.value = 0;
			return;
		}
		else
		{
			if (curNum <= 0)
			{
				curNum = 1;
			}
			//调大
			if (curNum > maxBuyNum)
			{
				curNum = maxBuyNum;
			}
		}
		curBuyNum = curNum;
		//set to slider
	  	sliderNum.value = curBuyNum / (float) maxBuyNum;
		
		if (price)
					price.text =  (nprice * curBuyNum).ToString();
		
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
		if(this.isOnAddOrSub)
			return;
		
		// The int cast rounds the count down: with maxBuyNum 7 and a slider value of 0.5 the
		// request is 3. A value near 0 gives 0, which OnChangeBuyNum raises to 1.
		OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
	}
	#endregion
}
