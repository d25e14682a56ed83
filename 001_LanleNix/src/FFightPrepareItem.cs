/*
 * Shows one consumable item in the fight-preparation screen: its count, name, description, price
 * and selected mark. It also buys the item and moves it into or out of the carried skill-item bar.
 * setItemInfo stores the resource and shop ids and then calls UpdateInfo, which reads counts and
 * carried state from StorageModule and the shop table. TakeItem toggles isSelected: selecting
 * needs a free bar slot, a positive count and no item already flying on the matching HUD panel,
 * and then asks that panel to animate the icon to the empty slot. The level type that picks the
 * bar is worked out again on every call from the current mode or sub-level.
 */
using System;
using UnityEngine;

public class FFightPrepareItem : MonoBehaviour
{

	public UIButton ButtonBuy;
	/// <summary>
	/// Counts above 999 are shown as "999+", so the label text is not always a plain number.
	/// </summary>
	public UILabel num;             //道具数量
	public UILabel price;         //价格
	public UITexture propIcon;
	public UISprite selectedSprite;

	public UILabel itemName;
	public UILabel itemDescri;

	/// <summary>
	/// Hidden in Awake. BuyItem turns it off and on again so it replays on every click.
	/// </summary>
	public GameObject buyItemEffectGo;

	[Tooltip("购买支付类型图标")]
	public UISprite PriceTypeSprite;

	/// <summary>
	/// Only values above zero are treated as a counted stock item by BuyItem and UpdateInfo.
	/// </summary>
	public int itemResId;
	/// <summary>
	/// Mirrors whether StorageModule reports the item as carried. UpdateInfo resets it from
	/// storage, and TakeItem flips it.
	/// </summary>
	public bool isSelected = false;
	/// <summary>
	/// Key into FTableMgr's shopCfg table, used for purchases and for the name and price labels.
	/// </summary>
	public int shopItemId = 0;

	private void Awake()
	{
		HideClickEffect();
	}

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Both ids must be stored before UpdateInfo runs, because it reads them to fill every label
	/// and the carried state.
	/// </summary>
	public void setItemInfo(int index, int resId, int shopitemid)
	{
		itemResId = resId;
		shopItemId = shopitemid;
		UpdateInfo();
	}

	public void HideClickEffect()
	{
		if ( buyItemEffectGo )
		{
			buyItemEffectGo.SetActive( false );
		}
	}
	/// <summary>
	/// Refuses purchases from any shop type other than 8 while expedition mode is on and
	/// curExpeditionIdx is above 0, and shows a tip in that case. For example, shop type 3 at index
	/// 1 is refused, while shop type 8 passes at any index.
	/// </summary>
	private bool CheckEnableInEpdt(tdrStruct.ResShopCfg cfg)
	{
		if (cfg.chShopType != 8
		    && FGlobalMiscData.Instance.IsExpeditionMode()
		    && FGameRoot.Instance.expeditionMgr.curExpeditionIdx > 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700423), 2f, 0, 0);
			return false;
		}
		return true;
	}
    /// <summary>
    /// 购买物品
    /// </summary>
    public void BuyItem()
    {
		// Switching off before on restarts the effect even if it is still active from an earlier
		// click.
		if( buyItemEffectGo )
		{
			buyItemEffectGo.SetActive( false );
			buyItemEffectGo.SetActive( true );
		}
		
        num.gameObject.SetActive(true);
        int n = 0;

		// The event fires before the expedition check, so it is sent even when the purchase is
		// then refused.
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EKE_FightPreItemLoaded,null,null);
        // When online, only a request is sent and no label changes here. When offline, the count
        // is changed locally at once.
        if (LoginControl.NET_TOGGLE)
        {
            //告诉服务端购买物品
            tdrStruct.ResShopCfg cfg = FTableMgr.Instance.shopCfg.FindRecord(shopItemId);
			//屏蔽候车模式下的补给品购买操作
			if( !CheckEnableInEpdt( cfg))
			{
				return;
			}

            // Buys a quantity of 1 at the configured price and price type.
            FBusinessMgr.Instance.HandleBuyReq(cfg.chShopType, shopItemId, cfg.iPrice, cfg.chPriceType, 1);
        }
        else
        {
            if (itemResId > 0)//itemResId!=0是道具卡不用加数量
            {
                // Adds one to storage and then shows the stored count, so the label follows
                // storage rather than its own previous text.
                StorageModule.Instance.AddPropItem(itemResId, 1);
                n = StorageModule.Instance.GetItemCount(itemResId);
                num.text = n > 999 ? "999+" : n.ToString();
            }
            else
            {
                // With no resource id, the count lives only in the label: its text is parsed,
                // raised by one and written back, so "4" becomes "5".
                n = int.Parse(num.text);
                n++;
                num.text = n > 999 ? "999+" : n.ToString();
            }
        }
    }

    /// <summary>
    /// Adds the item to the skill bar for the level type worked out here, passing -1 as the index.
    /// Unlike TakeItem, it does not switch to KOF for Lansquenet PK.
    /// </summary>
    public void AddtoSkillitem()
    {
        ELevelType levelType;
		if ( FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            levelType = ELevelType.Challenge;
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            levelType = ELevelType.Pass;
        }
        else if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode() || FGlobalMiscData.Instance.IsExpeditionMode())
        {
            levelType = ELevelType.Pass;
        }
        else
        {
            FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (sublevel == null)
            {
                levelType = ELevelType.Pass;
            }
            else
            {
                levelType = sublevel.levelType;
            }

        }
        StorageModule.Instance.AddToSkillItem(itemResId, -1, levelType);

    }

    /// <summary>
    /// 1、获取道具的剩余数量
    /// 2、获取当前的打斗类型
    /// 3、获取未被使用的道具栏
    /// 5、发送滑动动画（from 点击处，to 为指定的道具栏）
    /// 4、更新道具数量
    /// </summary>
    public void TakeItem()
    {
		// The level type is Challenge while a challenge runs, Pass in PVP, team PVE or expedition
		// mode, and otherwise the current sub-level's type, falling back to Pass when no sub-level
		// is found.
		ELevelType levelType;
		//当前挑战的逻辑
		if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			levelType = ELevelType.Challenge;
		}
		else if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode() || FGlobalMiscData.Instance.IsExpeditionMode() )
		{
			levelType = ELevelType.Pass;
		}
		else
		{
			FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
			if (sublevel == null)
			{
				levelType = ELevelType.Pass;
			}
			else
			{
				levelType = sublevel.levelType;
			}
		}

		
		// Lansquenet PK overrides any earlier choice with KOF, so this check has to stay after the
		// chain above.
		if (FPVPManger.Instance.IsLansquenetPK())
		{
			levelType = ELevelType.KOF;
		}


        if (!isSelected)
        {
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EKE_FPK_FituionEnd,true,null);
			// A full bar is checked before the count, so a full bar shows its own tip even when
			// the count is zero.
			if (StorageModule.Instance.IsFullCarriedItem(levelType))
            {
				FUICommon.ShowTips( 500017 );
                // 告知玩家道具栏已经满了
                return;
            }

            int curCount = StorageModule.Instance.GetItemCount(itemResId);

            if (curCount <= 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(289), 2f, 0, 0);
                // 已经没有道具了
                return;
            }

			// Vehicle and KOF use their own HUD panels, and every other level type uses
			// fightPrepare. The panel's isItemFlying flag is set before the move, so a second
			// click during the animation returns early.
			if(levelType == ELevelType.Vehicle)
			{	
				if( FFrontEndHUD.Instance.fightPrepareVehicle.isItemFlying )
				{
					// The item is flying, can not move again
					return;
				}

				FFrontEndHUD.Instance.fightPrepareVehicle.isItemFlying = true;
			}
			else if(levelType == ELevelType.KOF)
			{
				if( FFrontEndHUD.Instance.fightPrepareKOF.isItemFlying )
				{
					return;
				}
				FFrontEndHUD.Instance.fightPrepareKOF.isItemFlying = true;
			}
			else if(  !FFrontEndHUD.Instance.fightPrepare.isItemFlying )
            {
                FFrontEndHUD.Instance.fightPrepare.isItemFlying = true;
            }
            else
            {
                // The item is flying, can not move again
                return;
            }

			//飞出后更新状态
            isSelected = true;
            selectedSprite.gameObject.SetActive(true);
            if(levelType == ELevelType.Vehicle)
            {
                // The target is the first empty slot that StorageModule reports for the same level
                // type.
                FFrontEndHUD.Instance.fightPrepareVehicle.MoveSpriteFromClickToBottom(this, StorageModule.Instance.GetEmptySkillItemIndex(levelType));
            }
            else if(levelType == ELevelType.KOF)
            {
                FFrontEndHUD.Instance.fightPrepareKOF.MoveSpriteFromClickToBottom(this, StorageModule.Instance.GetEmptySkillItemIndex(levelType));
            }
            else
            {
                FFrontEndHUD.Instance.fightPrepare.MoveSpriteFromClickToBottom(this, StorageModule.Instance.GetEmptySkillItemIndex(levelType));
            }

        }
        else
        {
			// Deselecting is only blocked while the matching panel has an item flying. After that,
			// the item is removed from the carried items for this level type.
			if(levelType == ELevelType.Vehicle)
			{	
				if( FFrontEndHUD.Instance.fightPrepareVehicle.isItemFlying )
				{
					// The item is flying, can not move again
					return;
				}			
			}
			else if(  levelType == ELevelType.KOF )
			{
				if( FFrontEndHUD.Instance.fightPrepareKOF.isItemFlying )
				{
					// The item is flying, can not move again
					return;
				}
			}
            else if ( FFrontEndHUD.Instance.fightPrepare.isItemFlying )
            {
                // The item is flying, can not move again
                return;
            }

			isSelected = false;
            selectedSprite.gameObject.SetActive(false);
            StorageModule.Instance.RemoveCarryitems(itemResId, levelType, true);
        }
    }

    /// <summary>
    /// 更新数量和状态
    /// </summary>
    public void UpdateInfo()
    {
        // Items with no positive resource id keep whatever labels they already show.
        if (itemResId > 0)
        {
            int propnum = StorageModule.Instance.GetItemCount(itemResId);
            // A stack that ran out while selected is deselected first through TakeItem, which
            // removes it from the carried items unless an item is flying.
            if (propnum <= 0 && isSelected == true)
            {
                TakeItem();
            }
			// Same level-type chain as TakeItem, but without the KOF override.
			ELevelType levelType;
			//当前挑战的逻辑
			if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
			{
				levelType = ELevelType.Challenge;
			}
			else if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode() || FGlobalMiscData.Instance.IsExpeditionMode())
			{
				levelType = ELevelType.Pass;
			}
			else
			{
				FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
				if (sublevel == null)
				{
					levelType = ELevelType.Pass;
				}
				else
				{
					levelType = sublevel.levelType;
				}
			}
            // The count is read again after the possible TakeItem, and "999+" is shown above 999.
            int localItemNum = StorageModule.Instance.GetItemCount(itemResId);
            num.text = (localItemNum > 999) ? "999+" : localItemNum.ToString();
            num.gameObject.SetActive(true);

            //设置描述
            tdrStruct.ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID(itemResId);
            // When the item description is missing, an error is logged and the old description
            // text stays.
            if (resItemInfo != null)
            {
                itemDescri.text = FTableMgr.BytesToString(ref resItemInfo.szDescription);
            }
            else
            {
                FFileLogger.LogError("FFightPrepareItem::UpdateInfo() resItemInfo is null, itemResId:" + itemResId);
            }

            tdrStruct.ResShopCfg shopCfg = FTableMgr.Instance.shopCfg.FindRecord(shopItemId);
            FUICommon.SetItemIcon(itemResId, propIcon, 0);
            // When no shop record exists, the name, price and price-type sprite keep their
            // previous values, although the icon is still set.
            if (shopCfg != null)
            {
                itemName.text = FTableMgr.BytesToString(ref shopCfg.szName);
                price.text = shopCfg.iPrice.ToString();
                if (PriceTypeSprite)
                {
                    // Price type 1 picks the gold icon, and any other value picks the diamond
                    // icon.
                    PriceTypeSprite.spriteName = (shopCfg.chPriceType == 1) ? "T_Icon_Gold_01" : "T_Icon_Diamond_01";
                }
                else
                {
                    FDebug.LogError("Price Type Sprite is null");
                }
            }


            // The final selected mark comes from storage, which overrides whatever TakeItem set
            // above.
            if (StorageModule.Instance.IsSkillItemIsCarried(itemResId, levelType))
            {
                isSelected = true;
                selectedSprite.gameObject.SetActive(true);
            }
            else
            {
                isSelected = false;
                selectedSprite.gameObject.SetActive(false);
            }
        }
    }
}
