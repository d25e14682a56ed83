/*
 * Popup detail panel for a store item that may be a weapon skin; it registers itself on
 * FFrontEndHUD while it exists. Show keeps the FShopItemInfo and fills the panel through four
 * setters in a fixed order: config data, idip data, daily data, then the shared icon, description
 * and buy-button tint. The first three setters write the same purchase fields, so the last source
 * that applies wins, and those fields are what the buy click sends. RefreshData repeats the fill,
 * or hides the panel if no item was ever shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPropWeaponSkinDetail : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel desc;
	public UILabel price;
	public UITexture iconWeaponAvatar;
	public UISprite spParallelIcon;
	public UILabel labelParaName;
	public UISprite priceIcon;
	public GameObject btnBuy;
	public GameObject btnClose;
	public UISprite qualityLine;
	
	/// <summary>
	/// Stays null until Show is called, and RefreshData uses that to hide the panel.
	/// </summary>
	FShopItemInfo info = null;
	
	/// <summary>
	/// Purchase parameters, written by the Set*Info methods and read by OnBtnBuyClick.
	/// </summary>
	sbyte shopType;
	int id;
	sbyte priceType;
	int nprice;
	int storeType;
	int resID;
	
	void Awake()
	{
		FFrontEndHUD.Instance.PropWeaponSkinDetail = this;
		UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
		UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
		UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
	}
	
	void OnDestroy()
	{
		if(FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.PropWeaponSkinDetail = null;
		}
	}
	
	public void Show(FShopItemInfo info)
	{
		gameObject.SetActive(true);
		
		this.info = info;
		ShowBaseInfo();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void RefreshData()
	{
		if(info == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		ShowBaseInfo();
	}
	
	void OnBtnBuyClick (GameObject btn)
	{
		// This call passes true, while SetBuyVipAndLevelLimitDesc passes false. The gate applies
		// only to items with an idip entry.
		if(info != null && !FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true))
		{
			return;
		}
		
		bool result = true;
		
		// Only weapon skins need a matching weapon. The player must own at least one weapon whose
		// res id equals the skin's iWeaponResID; otherwise the tip is shown and no request is
		// sent.
		if(shopType == (sbyte)protocol.BuyType.BT_WeaponAvatar)
		{
			//武器皮肤商品
			tdrStruct.ResWeaponAvatarInfo resWeaponAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(resID);
			if(resWeaponAvatarInfo == null)
			{
				return;
			}
			List<int> hasIDList = new List<int>();
			List<int> ownWeaponIDList = StorageModule.Instance.GetOwnWeaponList();
			for(int n=0; n<ownWeaponIDList.Count; ++n)
			{
				WeaponDetail_TssSdt curOwnWeapon = FWeaponUtil.Instance.GetWeaponDetail( ownWeaponIDList[n] );
				if(curOwnWeapon != null && curOwnWeapon.iResId == resWeaponAvatarInfo.iWeaponResID)
				{
					hasIDList.Add(ownWeaponIDList[n]);
				}
			}
			//checkWeapon
			if(hasIDList.Count == 0)
			{
				result = false;
			}
		}
		
		if(result)
		{
			// The request always asks for a quantity of 1.
			FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, nprice, priceType, 1, 0);
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (50206), 2.0f);
		}
	}
	
	void OnBtnCloseClick (GameObject btn)
	{
		Hide();
	}
	
	/// <summary>
	/// Order matters: SetDailyInfo runs after the other two and overwrites name, price and purchase
	/// fields whenever dailyCfg is set.
	/// </summary>
	private void ShowBaseInfo()
	{
		SetCfgInfo();
		SetIDIPInfo();
		SetDailyInfo();
		SetCommInfo();
	}
	
	private void SetCfgInfo()
	{
		// Config data is used only when the item has no idip entry.
		if(info.idip != null || info.cfg == null)
			return;
		
		SetPriceType(info.cfg.chPriceType);
		
		nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
		price.text = info.cfg.iPrice.ToString();
		nprice = info.cfg.iPrice;
		shopType = info.cfg.chShopType;
		storeType = info.cfg.chStoreType;
		id = info.cfg.iID;
		// Only the first item's res id is kept, and the weapon-skin buy check relies on it.
		resID = info.cfg.astItems[0].iResID;
	}
	
	private void SetDailyInfo()
	{
		if(info.dailyCfg == null)
			return;
		
		SetPriceType(info.dailyCfg.chPriceType);
		
		nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.dailyCfg.szName) + " ]";
		price.text = info.dailyCfg.iPrice.ToString();
		nprice = info.dailyCfg.iPrice;
		shopType = info.dailyCfg.chShopType;
		storeType = info.dailyCfg.chStoreType;
		id = info.dailyCfg.iID;
		// A daily entry holds one item, whose res id it names.
		resID = info.dailyCfg.iResID1;
	}
	
	private void SetIDIPInfo()
	{
		if(info.idip == null)
			return;
		
		// A removed entry hides the panel, but ShowBaseInfo still goes on to the daily and common
		// setters.
		if(CheckIsRemove())
		{
			gameObject.SetActive(false);
			return;
		}
		
		SetPriceType(info.idip.chPriceType);
		
		nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
		// A discount price equal to the list price counts as no discount. Otherwise the discount
		// price is both shown and charged.
		if(info.idip.iDiscountPrice == info.idip.iPrice)
		{
			price.text = info.idip.iPrice.ToString();
			nprice = info.idip.iPrice;
		}
		else
		{
			price.text = info.idip.iDiscountPrice.ToString();
			nprice = info.idip.iDiscountPrice;
		}
		// storeType is not set on this path and keeps its previous value.
		shopType = info.idip.chShopType;
		id = info.idip.iID;
		resID = info.idip.astItems[0].iResID;
	}
	
	private bool CheckIsRemove()
	{
		// A dwTimeEnd of 0 means the entry has no end time.
		if(info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
		{
			//已过期
			return true;
		}
		else
		{
			switch(info.idip.chType)
			{
			case (sbyte)protocol.ShopAmountCategory.SAC_FIXEDAWARD:
				if(info.idip.iLimitCount <= 0)
				{
					//全服已卖完
					return true;
				}
				else
				{
					int boughtCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
					// Example: an individual limit of 3 with 3 already bought leaves 0, so the
					// entry is removed.
					int remainCount = info.idip.iIndividualLimitCount - boughtCount;
					if( remainCount <= 0)
					{
						//个人已买完
						return true;
					}
				}
				break;
			// This category checks only the whole-server limit, not personal purchases.
			case (sbyte)protocol.ShopAmountCategory.SAC_ALLACCOUNT:
				if(info.idip.iLimitCount <= 0)
				{
					return true;
				}
				break;
			case (sbyte)protocol.ShopAmountCategory.SAC_RANDOMAWARD:
				int boughtCount1 = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
				int remainCount1 = info.idip.iIndividualLimitCount - boughtCount1;
				if( remainCount1 <= 0)
				{
					//个人已买完
					return true;
				}
				break;
			}
		}
		return false;
	}
	
	private void SetPriceType(sbyte type)
	{
		priceType = type;
		
		// Any price type other than 1 shows the diamond icon.
		if(type == 1)
		{
			priceIcon.spriteName = "T_Icon_Gold_01_50x40";
		}
		else
		{
			priceIcon.spriteName = "T_Icon_Diamond_01";
		}
	}
	
	private void SetCommInfo()
	{
		SetBuyVipAndLevelLimitDesc(info.idip);
		
		if(iconWeaponAvatar != null)
		{
			iconWeaponAvatar.gameObject.SetActive(false);
		}
		if(spParallelIcon != null)
		{
			spParallelIcon.gameObject.SetActive(false);
		}
		
		// The icons are hidden first, so an item with no res data or no skin record shows none.
		if(info == null || info.res == null)
		{
			return;
		}
		
		// The skin record comes from info.res.iItemResId, not from the resID that the buy check
		// uses.
		tdrStruct.ResWeaponAvatarInfo resWeaponAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(info.res.iItemResId);
		if(resWeaponAvatarInfo == null)
		{
			return;
		}
		
		string iconPath = FTableMgr.BytesToString(ref resWeaponAvatarInfo.szIconPathSmall);
		FResourceMgr.Instance.LoadTexture( iconWeaponAvatar, iconPath );
		if(iconWeaponAvatar)
		{
			iconWeaponAvatar.gameObject.SetActive(true);
		}
		
		string parallelName = FTableMgr.BytesToString(ref resWeaponAvatarInfo.stParaAttr.szParallelAttrName);
		// An empty parallel-attribute name clears the icon, description and name, so nothing from
		// a previous item remains.
		if(string.IsNullOrEmpty(parallelName) == false)
		{
			if(spParallelIcon)
			{
				spParallelIcon.spriteName = FTableMgr.BytesToString(ref resWeaponAvatarInfo.stParaAttr.szParallelIconPath);
				spParallelIcon.gameObject.SetActive(true);
			}
			if(desc)
			{
				desc.text = FTableMgr.BytesToString(ref resWeaponAvatarInfo.stParaAttr.szParallelAttrDesc);
			}
			if(labelParaName)
			{
				labelParaName.text = parallelName;
			}
		}
		else
		{
			if(spParallelIcon)
			{
				spParallelIcon.gameObject.SetActive(false);
			}
			if(desc)
			{
				desc.text = string.Empty;
			}
			if(labelParaName)
			{
				labelParaName.text = string.Empty;
			}
		}
	}
	
	private void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
	{
		UIButton button = btnBuy.GetComponent<UIButton>();
		if(button != null)
		{
			// With no idip entry there is no level or VIP rule and the button stays white. A
			// failed check only tints the button gray and leaves it clickable.
			if(idip == null)
			{
				button.defaultColor = Color.white;
				button.UpdateColor(true, true);
			}
			else
			{
				if(FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip, false))
				{
					button.defaultColor = Color.white;
					button.UpdateColor(true, true);
				}
				else
				{
					button.defaultColor = Color.gray;
					button.UpdateColor(true, true);
				}
			}
		}
	}
}
