/*
 * Shows the awards from a lottery result or a purchased item bag as a grid revealed one item at a
 * time. Show(LotteryResult) and Show(FShopItemInfo, buyNum) both end in RefreshAwardList. That
 * method fills a reused pool of award items from the given source arrays, hides them, positions
 * the grid and starts the reveal chain. Once every item is shown, OK, Again and the popup manager
 * are re-enabled, and clicking the background skips the animation. Again resends a purchase using
 * the shop id, type, price and price type stored by SetShopItemInfo or SetPriceType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FGetRandomBagView : MonoBehaviour
{
	public GameObject awardPrefab;
	public GameObject btnOK;
	public GameObject btnAgain;
	public GameObject priceOff;
	public GameObject btnBackground;
	
	public UISprite priceType;
	public UILabel againPrice;
	
	public UILabel title;
	public UILabel propBagName;
	
	public UIGrid awardGrid;
	
	/// <summary>
	/// animShowIndex is the next item to reveal. animShowMaxIndex is the smaller of the pool size
	/// and the reported award count.
	/// </summary>
	private int animShowIndex = 0;
	private int animShowMaxIndex = 0;
	
	/// <summary>
	/// Pool of award items, created on the first RefreshAwardList and reused afterwards.
	/// </summary>
	private List<FLAwardItem> listAwardShow = new List<FLAwardItem>();
	private FShopItemInfo info;
	private int price;
	private sbyte nPriceType;
	private int shopId;
	private sbyte shopType;
	
	/// <summary>
	/// Set by CheckIsRemove for bags with idip data and cleared by Hide. When true, Again is hidden
	/// and OK is centered.
	/// </summary>
	private bool isItemRemove = false;
	
	/// <summary>
	/// True for a bought bag and false for a lottery result. It chooses between the title and
	/// bag-name labels, and it decides whether RefreshData re-renders anything.
	/// </summary>
	private bool isNormalPropBag = false;
	
	private int buyNum = 0;
	
	
	private void Awake()
    {
		FFrontEndHUD.Instance.RdmBagAward = this;
		UIEventListener.Get(btnBackground).onClick = OnBackgroundClick;
		UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
		UIEventListener.Get(btnAgain).onClick = OnBtnAgainClick;
		
		gameObject.SetActive(false);
    }
    
    void OnDestroy()
	{
		if(FFrontEndHUD.Instance != null)
			FFrontEndHUD.Instance.RdmBagAward = null;
	}
	
	#region DataInfo
	public void Show(protocol.LotteryResult result)
	{
		if(result == null || result.stLotteryGoods == null)
		{
			return;
		}
		
		// The lottery path leaves isItemRemove at whatever Hide or the last bag set it to.
		isNormalPropBag = false;
		priceOff.SetActive(false);
		
		gameObject.SetActive(true);
		RefreshAwardList(result.stLotteryGoods.astNode, null, null, result.stLotteryGoods.iGoodsNum);
		
	}
	
	public void Hide()
	{
		isItemRemove = false;
		gameObject.SetActive(false);	
	}
	
	public void SetShopItemInfo(FShopItemInfo info)
	{
		this.info = info;
		if(info != null && info.cfg != null && info.res != null)
		{
			price = info.cfg.iPriceItemNum;
			shopId = info.cfg.iID;
			shopType = info.cfg.chShopType;
			// The price type is fixed at 0 here. Again therefore buys with type 0 unless a later
			// bag Show calls SetPriceType.
			nPriceType = 0;
			title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(492), FTableMgr.BytesToString(ref info.cfg.szName));
			againPrice.text = price.ToString();
			priceType.spriteName = FTableMgr.BytesToString(ref info.res.szAtlasSpriteName);
			
		}
	}
	
	private void RefreshAwardList(GoodsNode[] goods, ResShopCfgItem[] cfgItems, ShopCfgItem[] idipItems, int num)
	{
		if(goods == null && cfgItems == null && idipItems == null)
		{
			return;
		}
		// The pool is built only once. Existing grid children are destroyed and ten prefabs are
		// instantiated, and only instances with an FLAwardItem join the pool.
		if(listAwardShow.Count <= 0)
		{
			RemoveChild(awardGrid.transform);
			for(int i = 0; i < 10; ++i)
			{
				LoadPrefab(awardPrefab, "awardItem" + i.ToString(), awardGrid.transform);
			}
			awardGrid.Reposition();
		}
		
		// With a 10-item pool, a count of 12 shows 10 items and a count of 3 shows 3. Each
		// non-null source array must hold at least this many entries.
		animShowMaxIndex = Mathf.Min(listAwardShow.Count, num);
		
		if(goods != null)
		{
			for(int i = 0; i < animShowMaxIndex; i++)
			{
				SetAwardItemData(listAwardShow[i], goods[i]);
			}
		}
		if(cfgItems != null)
		{
			for(int i = 0; i < animShowMaxIndex; i++)
			{
				SetCfgItems(listAwardShow[i], cfgItems[i]);
			}
		}
		
		if(idipItems != null)
		{
			for(int i = 0; i < animShowMaxIndex; i++)
			{
				SetIdipItems(listAwardShow[i], idipItems[i]);
			}
		}
		
		// The setters activated the filled items. Everything is hidden again here so the reveal
		// chain can show them one by one.
		for(int i = 0; i < listAwardShow.Count; i++)
		{
			listAwardShow[i].gameObject.SetActive(false);
		}
		
		animShowIndex = 0;
		
		title.gameObject.SetActive(!isNormalPropBag);
		propBagName.gameObject.SetActive(isNormalPropBag);
		btnOK.SetActive(false);
		btnAgain.SetActive(false);
		btnBackground.SetActive(true);
		SetAwardListPos();
		AnimShowAwardItem();
	}
	
	private void SetAwardItemData(FLAwardItem item, GoodsNode info)
	{
		if(item == null)
		{
			return;
		}
		
		if(info == null)
		{
			return;
		}
		
		item.gameObject.SetActive(true);
		
		item.SetData(info.iGoodsId, info.iRevID, info.iNum);
	}
	
	private void AnimShowAwardItem()
	{
		if(listAwardShow.Count > 0 && animShowIndex < animShowMaxIndex)
		{
			// Each call reveals one item and hands it this object and this method's name. The
			// chain ends in the else branch once animShowIndex reaches animShowMaxIndex.
			listAwardShow[animShowIndex].AnimShow(gameObject, "AnimShowAwardItem");
			animShowIndex++;
		}
		else
		{
			// OK must be active before AnimShowEnd, because Again copies btnOK.activeSelf.
			btnOK.SetActive(true);
			AnimShowEnd();
			FGameRoot.Instance.popUIMgr.Enable();
			FGameRoot.Instance.popUIMgr.Update();
			
		}
	}
	
	public void OnFlauntViewOnClick()
	{
		// Forwards the click to the most recently revealed item. The range check covers the case
		// where animShowIndex is still 0.
		if(animShowIndex - 1 >= 0 && animShowIndex - 1 < listAwardShow.Count)
		{
			listAwardShow[animShowIndex - 1].OnFlauntViewOKClick();	
		}
	}
	
	private void QuickShowAwardItem()
	{
		for(int i = 0; i < animShowMaxIndex; i++)
		{
			listAwardShow[i].QuickShow();
		}
		
		// Jumping the index to the maximum sends AnimShowAwardItem straight to its finishing
		// branch.
		animShowIndex = animShowMaxIndex;
		AnimShowAwardItem();
	}
	
	private void AnimShowEnd()
	{
		if(isItemRemove)
		{
			btnOK.transform.localPosition = new Vector3(0, -190);	
			btnAgain.SetActive(false);
		}
		else
		{
			btnOK.transform.localPosition = new Vector3(180, -190);
			btnAgain.SetActive(btnOK.activeSelf);
		}
	}
	
	private void SetAwardListPos()
	{
		int count = animShowMaxIndex;
		int lineCount = Mathf.Min(count, 5);
		// With 7 items, lineCount is 5, so x = 4 / 2 × -150 = -300 and y = (6 / 5 + 1) × 75 = 150.
		// With 3 items, x = -150 and y = 75.
		awardGrid.transform.localPosition = new Vector3((lineCount - 1) / 2f * -150, (((count - 1) / 5) + 1) * 75);
	}
	
	#endregion
	
	
	private void LoadPrefab(GameObject prefab, string name, Transform parent)
	{
		GameObject itemobj = GameObject.Instantiate(prefab);
		if(itemobj != null)
		{
			itemobj.transform.parent = parent;
			itemobj.name = name;
			// Local position and scale are reset after parenting, so each instance starts at the
			// grid origin at unit scale before Reposition.
			itemobj.transform.localPosition = Vector3.zero;
			itemobj.transform.localScale = Vector3.one;
			FLAwardItem item = itemobj.GetComponent<FLAwardItem>();
			if(item != null)
			{
				listAwardShow.Add(item);
			}
		}
	}
	
	private void RemoveChild(Transform parent)
	{
		for(int i = parent.childCount - 1; i >= 0; i--)
		{
			// Children are detached before Destroy because Destroy is deferred to the end of the
			// frame. Without this, the grid would still count the old children.
			Transform child = parent.GetChild(i);
			child.transform.parent = null;
			GameObject.Destroy(child.gameObject);	
		}
	}
	
	private void OnBtnOKClick(GameObject btn)
	{
		Hide();
	}
	
	private void OnBtnAgainClick(GameObject btn)
	{
		// Buys one more of the last stored shop entry, at the stored price and price type.
		FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, shopId, price, nPriceType, 1, 0);
	}
	
	private void OnBackgroundClick(GameObject btn)
	{
		btnBackground.SetActive(false);
		QuickShowAwardItem();
		
	}
	
	#region BuyBag
	
	public void RefreshData()
	{
		if(isNormalPropBag)
		{
			// Passing isRefreshList as false updates the labels, price and remove state without
			// rebuilding the grid or replaying the reveal.
			Show(info, buyNum, false);
		}
	}
	/// <summary>
	/// Idip data takes priority over cfg. The cfg path passes iPrice twice, so no discount badge
	/// appears, and it does not recompute isItemRemove or call AnimShowEnd. For example, a buyNum
	/// of 3 turns the name into "[name]x3".
	/// </summary>
	public void Show(FShopItemInfo info, int buyNum, bool isRefreshList = true)
	{
		this.info = info;
		if(info != null && info.res != null)
		{
			this.buyNum = buyNum;
			isNormalPropBag = true;
			gameObject.SetActive(true);
			title.gameObject.SetActive(false);
			if (info.idip != null)
			{
				shopId = info.idip.iID;
				shopType = info.idip.chShopType;
				propBagName.text = "[" + FTableMgr.BytesToString(ref info.idip.szName) + "]";
				SetPriceType(info.idip.chPriceType, info.idip.iPrice, info.idip.iDiscountPrice);
				if(isRefreshList)
				{
					RefreshAwardList(null, null, info.idip.astItems, info.idip.iItemCount);
				}
				isItemRemove = CheckIsRemove();
				AnimShowEnd();
			}
			else if (info.cfg != null)
			{
				shopId = info.cfg.iID;
				shopType = info.cfg.chShopType;
				propBagName.text = "[" + FTableMgr.BytesToString(ref info.cfg.szName) + "]";
				SetPriceType(info.cfg.chPriceType, info.cfg.iPrice, info.cfg.iPrice);
				if(isRefreshList)
				{
					RefreshAwardList(null, info.cfg.astItems, null, info.cfg.iItemCount);
				}
			}
			if(buyNum > 1)
			{
				propBagName.text += "x" + buyNum;
			}
		}
		
	}
	
	private void SetCfgItems(FLAwardItem item, ResShopCfgItem cfgItem)
	{
		if(item == null)
		{
			return;
		}
		
		if(info == null)
		{
			return;
		}
		
		item.gameObject.SetActive(true);

		item.SetData(cfgItem.iResID, cfgItem.iRevID, cfgItem.iNum);
	}
	
	private void SetIdipItems(FLAwardItem item, ShopCfgItem idipItem)
	{
		if(item == null)
		{
			return;
		}
		
		if(info == null)
		{
			return;
		}
		
		item.gameObject.SetActive(true);
		
		item.SetData(idipItem.iResID, idipItem.iRevID, idipItem.iNum);
	}
	
	private void SetPriceType(sbyte type, int price, int discountPrice)
	{
		nPriceType = type;
		if(type == 1)
		{
			priceType.spriteName = "T_Icon_Gold_01";
		}
		else if(type == 2)
		{
			priceType.spriteName = "T_Icon_Diamond_01";
		}
		else
		{
			priceType.spriteName = string.Empty;
		}
		
		// Given a price of 100 and a discount of 80, the label shows 80, the badge appears, and
		// Again buys at 80.
		if(discountPrice == price)
		{
			againPrice.text = price.ToString();
			priceOff.SetActive(false);
			this.price = price;
		}
		else
		{
			againPrice.text = discountPrice.ToString();
			priceOff.SetActive(true);
			this.price = discountPrice;
		}
	}
	
	/// <summary>
	/// Returns true when there is no idip data, when dwTimeEnd is nonzero and earlier than the
	/// server time, or when the relevant limit is used up. For example, an individual limit of 3
	/// with 3 already bought gives 0, which removes the item. Limit types not listed never remove
	/// it.
	/// </summary>
	private bool CheckIsRemove()
	{
		if(info.idip == null)
		{
			return true;
		}
		
		if(info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
		{
			return true;
		}
		
		switch(info.idip.chType)
		{
		case (sbyte)ShopLimitType.EDailyLimit:
			if(info.idip.iLimitCount <= 0)
			{
				return true;
			}
			int shopCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
			if((info.idip.iIndividualLimitCount - shopCount) <= 0)
			{
				return true;	
			}
			break;
		case (sbyte)ShopLimitType.EGlobalLimit:
			if(info.idip.iLimitCount  <= 0)
			{
				return true;
			}
			break;
		case (sbyte)ShopLimitType.EPersonalLimit:
			int shopPersonalCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
			if((info.idip.iIndividualLimitCount - shopPersonalCount) <= 0)
			{
				return true;
			}
			break;
		}
		
		return false;
	}
	#endregion
}
