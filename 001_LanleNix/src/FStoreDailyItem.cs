/*
 * One entry in a daily store list. SetData takes an FShopItemInfo and an optional callback, then
 * shows quality frames, name, price with one of five currency icons, the remaining daily count,
 * and an item or fragment icon chosen by buy type. A click either opens PropConsumDetail (store
 * type 1, three buy types) or passes the item to the callback. OnClickBtnBuy sends the purchase
 * request. OnFadeIn restarts the tweens, DisableTweens stops them, and the icon textures are
 * unloaded when the object is destroyed.
 */
using UnityEngine;

public class FStoreDailyItem : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel price;
	public UITexture itemIcon;
	public UITexture fragIcon;
	public UISprite frag;
	public UISprite priceTypePVP;
	public UISprite priceTypeChlg;
	public UISprite priceTypeGuild;
	public UISprite priceTypeGold;
	public UISprite priceTypeDiamond;
	
	public UISprite qualityLine;
	public UISprite qualityAngle;
	public UILabel dayTotalLabel;
	
	public UITweener[] tweens;
	
	/// <summary>
	/// Price, price type, buy type and store type are copied from dailyCfg, and keep their earlier
	/// values when dailyCfg is null.
	/// </summary>
	private FShopItemInfo info;
	private int iPrice;
	private int iPriceType;
	private int buyType;
	private int storeType;
	
	FightShop.DelShopItemInfo callBack;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick = OnItemClick;
	}
	
	void OnItemClick(GameObject btn)
	{
		// Store type 1 never uses the callback, and its other buy types do nothing on click.
		if(storeType == 1)
		{
			switch((protocol.BuyType)this.buyType)
			{
			case protocol.BuyType.BT_ChipConsume:
			case protocol.BuyType.BT_WeaponCompose:
			case protocol.BuyType.BT_WeaponAvatarCompose:
				FFrontEndHUD.Instance.PropConsumDetail.Show(info);
				break;
			default:
				break;
			}
		}
		else if(this.callBack!=null)
		{
			this.callBack(info);
		}
	}
	
	public void DisableTweens()
	{
		if(tweens != null)
		{
			// Only the last tween's object has its x reset to 0; its y is kept.
			GameObject go = null;
			for(int i = 0; i < tweens.Length; i++)
			{
				tweens[i].enabled = false;
				go = tweens[i].gameObject;
			}
			if(go != null)
			{
				go.transform.localPosition = new Vector3(0, go.transform.localPosition.y);
			}
		}
	}
	
	public void OnFadeIn()
	{
		if(tweens != null)
		{
			for(int i = 0; i < tweens.Length; i++)
			{
				tweens[i].ResetToBeginning();
				tweens[i].enabled = true;
			}
		}
	}
	
	public void SetData( FShopItemInfo info, FightShop.DelShopItemInfo fuc = null )
	{
		// Invalid input is ignored, and the item keeps showing its previous data.
		if(info == null || info.res == null)
		{
			return;
		}
		
		this.info = info;
		
		callBack = fuc;
		SetDataInfo();
	}
	
	private void SetDataInfo()
	{
		int iColor = info.res.iColor;
		if(qualityLine)
		{
			qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(iColor);
		}
		if(qualityAngle)
		{
			qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(iColor);
		}
		
		if(info != null && info.dailyCfg != null)
		{
			if(nameLabel)
			{
				nameLabel.text = "[-][ " + System.Text.Encoding.UTF8.GetString(info.dailyCfg.szName) + " ]";
			}
			iPrice = info.dailyCfg.iPrice;
			if(price)
			{
				price.text = iPrice.ToString();			
			}
			if(dayTotalLabel)
			{
				// Shows remaining over limit: a limit of 5 with 2 bought reads 3/5.
				dayTotalLabel.text = (info.dailyCfg.iBuyCountLimit - info.dailyCfg.iBuyCount).ToString() + "/" + info.dailyCfg.iBuyCountLimit.ToString();
			}
			
			storeType = info.dailyCfg.chStoreType;
			iPriceType = info.dailyCfg.chPriceType;
			buyType = info.dailyCfg.chShopType;
		}
		
		// Runs even without dailyCfg, using whatever value iPriceType already holds.
		SetPriceType(iPriceType);
		
		// Every icon is hidden first, so buy types outside the two branches below show none.
		if(itemIcon)
		{
			itemIcon.gameObject.SetActive(false);
		}
		if(fragIcon)
		{
			fragIcon.gameObject.SetActive(false);
		}
		if(frag)
		{
			frag.gameObject.SetActive(false);
		}
		
		string strIconPath = null;
		if(this.buyType == (int)protocol.BuyType.BT_WeaponCompose)
		{
			//材料
			if(fragIcon)
			{
				fragIcon.gameObject.SetActive(true);
			}
			if(frag)
			{
				frag.gameObject.SetActive(true);
			}
			tdrStruct.ResWeaponType weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(info.res.iComposeID);
			// Without a weapon type record, both fragment visuals are hidden again and the method
			// stops.
			if(weaponType == null)
			{
				if(fragIcon)
				{
					fragIcon.gameObject.SetActive(false);
				}
				if(frag)
				{
					frag.gameObject.SetActive(false);
				}
				FDebug.Log("can't find compose weapon!!!");
				return;
			}
			strIconPath = FTableMgr.BytesToString(ref weaponType.stWeaponIconPath.szItemIconPath2);
			if(fragIcon)
			{
				FResourceMgr.Instance.LoadTexture( fragIcon, strIconPath );
			}
		}
		else if(this.buyType == (int)protocol.BuyType.BT_ChipConsume || 
			this.buyType == (int)protocol.BuyType.BT_MixWeaponProp || 
			this.buyType == (int)protocol.BuyType.BT_WeaponAvatarCompose)
		{
			//道具
			if(itemIcon)
			{
				itemIcon.gameObject.SetActive(true);
			}
			strIconPath = FTableMgr.BytesToString(ref info.res.szSmallIconPath);
			FResourceMgr.Instance.LoadTexture( itemIcon, strIconPath );
		}
	}
	
	public void OnClickBtnBuy()
	{
		if(info != null && info.dailyCfg != null)
		{
			FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq( info.dailyCfg.iID, iPrice, storeType, iPriceType, 1 );
		}
	}
	
	void OnDestroy()
	{
		// Each texture assigned through FResourceMgr is unloaded, and the field is cleared so it
		// is not touched again.
		if(itemIcon.mainTexture != null)
		{
			Resources.UnloadAsset(itemIcon.mainTexture);
			itemIcon.mainTexture = null;
		}
		if(fragIcon.mainTexture != null)
		{
			Resources.UnloadAsset(fragIcon.mainTexture);
			fragIcon.mainTexture = null;
		}
	}
	
	public string GetQualityLineImgName(int iColor)
	{
		// Colors 2, 3, 6 and 10 each have their own sprite. Every other value falls back to the
		// _01 sprite.
		switch(iColor)
		{
			case 3:
				return "T_Icon_pvppinzhi_03";
			case 6:
				return "T_Icon_pvppinzhi_04";
			case 2:
				return "T_Icon_pvppinzhi_02";
			case 10:
				return "T_Icon_pvppinzhi_06";
			default:
				return "T_Icon_pvppinzhi_01";
		}
	}
	
	private void SetPriceType(int type)
	{
		// All five icons are hidden first, so exactly one stays visible, or none for an unlisted
		// type.
		priceTypePVP.gameObject.SetActive(false);
		priceTypeChlg.gameObject.SetActive(false);
		priceTypeGuild.gameObject.SetActive(false);
		priceTypeGold.gameObject.SetActive(false);
		priceTypeDiamond.gameObject.SetActive(false);
		
		if(type == (int)protocol.MoneyType.MoneyType_PVP)
		{
			priceTypePVP.gameObject.SetActive(true);
		}
		else if(type == (int)protocol.MoneyType.MoneyType_ChallengeMoney)
		{
			priceTypeChlg.gameObject.SetActive(true);
		}
		else if(type == (int)protocol.MoneyType.MoneyType_Contrib)
		{
			priceTypeGuild.gameObject.SetActive(true);
		}
		else if(type == (int)protocol.MoneyType.MoneyType_Gold)
		{
			priceTypeGold.gameObject.SetActive(true);
		}
		else if(type == (int)protocol.MoneyType.MoneyType_Diamond)
		{
			priceTypeDiamond.gameObject.SetActive(true);
		}
	}
}
