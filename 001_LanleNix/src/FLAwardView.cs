/*
 * Shows the result of a lottery draw. Show reads the draw result from the lottery manager, builds
 * a pool of ten award slots the first time, fills one slot per good and hides them all. Update
 * counts down the frame delays that RefreshAwardGrid sets: first a full-screen movie plays for the
 * one- or ten-item result, then DelayShowAwards starts the reveal. AnimShowAwardItem reveals the
 * slots one at a time, and after the last slot it shows the OK and draw-again buttons.
 * SetLotteryAgainPart should run before Show, because the lotteryType it stores selects the
 * discount entry and the movie.
 */
using UnityEngine;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using protocol;

public class FAwardInfo
{
    public string img;
    public string name;
    public string desc;
    public string att;
    public int    num;
    public int level;
}

public class FLAwardView : MonoBehaviour 
{
	public GameObject awardPrefab;
	public GameObject btnOK;
	public UILabel  labTitle;
	public FLotteryType lotteryAgain;
	public UIGrid awardGrid;
    public GameObject mask;

	/// <summary>
	/// Copied from the lottery manager on each Show; the grid and buttons only read it.
	/// </summary>
	private FLotteryInfo info;
	private bool isInit = false;
	/// <summary>
	/// Pool of award slots built once by LoadPrefab and reused for every later draw. A good fills a
	/// slot only when the instantiated prefab carries an FLAwardItem.
	/// </summary>
	private List<FLAwardItem> listAwardShow = new List<FLAwardItem>();
	/// <summary>
	/// Index of the next slot to reveal. After a reveal it points one past the shown slot, so
	/// animShowIndex - 1 is the latest revealed item.
	/// </summary>
	private int animShowIndex = 0;
	private int animShowMaxIndex;
	private bool isClick = false;
	private int lotteryType;
    /// <summary>
    /// These three delays count frames, not seconds; Update decrements each one while it is
    /// positive.
    /// </summary>
    private int movieOneDelay = 0;
    private int movieTenDelay = 0;
    private int showAwardDelay = 0;
	
	private void Awake()
	{
		// Registers with the HUD so other code can reach the view, then hides it until Show is
		// called.
		FFrontEndHUD.Instance.LotteryAward = this;
		this.gameObject.SetActive(false);
	}
	
	private void OnDestroy()
	{
		// The HUD may already be gone during teardown, so the reference is cleared only when it
		// still exists.
		if(FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.LotteryAward = null;
		}
	}
    
    void Update()
    {
        // With movieOneDelay set to 2, the first Update lowers it to 1 and the second lowers it to
        // 0 and plays the movie. showAwardDelay is set to 4, so the awards start two frames after
        // the movie call.
        if (movieOneDelay > 0)
        {
            movieOneDelay--;
            if (movieOneDelay <= 0)
            {
                DelayShowVideoOne();
            }
        }
        
        if (movieTenDelay > 0)
        {
            movieTenDelay--;
            if (movieTenDelay <= 0)
            {
                DelayShowVideoTen();
            }
        }

        if (showAwardDelay > 0)
        {
            showAwardDelay--;
            if (showAwardDelay <= 0)
            {
                DelayShowAwards();
            }
        }
    }
	
	public void Show()
	{
        // Button listeners are attached only once, so repeated Show calls do not stack handlers.
        if (!isInit)
        {
            UIEventListener.Get(btnOK).onClick = this.OnBtnOKClick;
            UIEventListener.Get(lotteryAgain.btnGet).onClick = this.OnBtnGetAgaintClick;
		
            mask.SetActive(false);
			isInit = true;
        }
		info = FGameRoot.Instance.lotteryMgr.lotteryInfo;

        // A missing or empty result shows a tip and returns before the view is activated, leaving
        // the previous state untouched.
        if (info.result == null || info.result.stLotteryGoods == null || info.result.stLotteryGoods.iGoodsNum <= 0)
        {
	        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(493), 2.0f);
	        return;
        }

	    // Clears countdowns left over from an earlier draw so no stale movie or reveal fires.
	    movieOneDelay = 0;
        movieTenDelay = 0;
        showAwardDelay = 0;

		CheckLotteryDisCountState();

        this.lotteryAgain.labDesc.gameObject.SetActive(false);

        this.gameObject.SetActive(true);
        this.RefreshAwardGrid(info.result.stLotteryGoods);

	}

	public void Hide()
	{
		if(FFrontEndHUD.Instance._itemTips) FFrontEndHUD.Instance._itemTips.Hide();
		this.gameObject.SetActive(false);	
	}

	/// <summary>
	/// Copies the price, discount badge and price icon of the chosen lottery option into the
	/// draw-again widget, so the second draw looks like the first. Types 0 to 3 also set the title;
	/// any other type keeps the current title.
	/// </summary>
	public void SetLotteryAgainPart(FLotteryType part, uint price, int type)
	{
        lotteryAgain.imgPriceOff.gameObject.SetActive(part.imgPriceOff.gameObject.activeSelf);
        lotteryAgain.imgPriceOff.spriteName = part.imgPriceOff.spriteName;
		lotteryAgain.labPrice.text = price.ToString();
        lotteryAgain.imgPrice.spriteName = part.imgPrice.spriteName;

        if (part.labPriceOff != null && lotteryAgain.labPriceOff != null)
        {
            lotteryAgain.labPriceOff.text = part.labPriceOff.text;
        }
		
		if(type ==0 || type == 2 || type == 4)
        {
           	lotteryAgain.imgGetType.text = FTableMgr.Instance.GetPopMsgStr(700404);
        }
        else//免费抽奖提示
        {
           	lotteryAgain.imgGetType.text = FTableMgr.Instance.GetPopMsgStr(700405);
        }
		lotteryType = type;
		switch(type)
		{
		case 0:
            labTitle.text = FTableMgr.Instance.GetPopMsgStr(494);
			break;
		case 1:
            labTitle.text = FTableMgr.Instance.GetPopMsgStr(495);
			break;
		case 2:
            labTitle.text = FTableMgr.Instance.GetPopMsgStr(496);
			break;
		case 3:
            labTitle.text = FTableMgr.Instance.GetPopMsgStr(497);
			break;
		}
	
	}
	
	public void OnFlauntViewOnClick()
	{
		// Forwards the click to the most recently revealed item; the bounds check covers the case
		// where nothing has been revealed yet.
		if(this.animShowIndex - 1 >= 0 && this.animShowIndex - 1 < listAwardShow.Count )
		{
			listAwardShow[animShowIndex - 1].OnFlauntViewOKClick();
		}			
	}

	private void CheckLotteryDisCountState()
	{
		// The discount entry is indexed by lotteryType, while the activity argument uses
		// lotteryType + 1. After the argument is removed, an asynchronous event tells listeners to
		// refresh their discount display.
		if (FGameRoot.Instance.lotteryMgr.lastLotPrice[this.lotteryType] > 0 && 
           FGameRoot.Instance.idipActiveMgr.CheckLotteryDisCountState(this.lotteryType+1))
		{
        	FGameRoot.Instance.idipActiveMgr.RemoveActivityArg(
				(WFActivityType)(int)TsfActivityType.TsfActivityTypeAddLotteryDisCount, this.lotteryType+1);
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.LOTTERY_DISCOUNT_UPDATE, null);
		}
	}
	
	private void OnBtnOKClick(GameObject btn)
	{
		// The tutorial event fires first. The storage check then reads the same lottery result
		// before the view hides.
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TUTORIAL_TRACE_CONTROLLER, FTutorialWeaponSelect.ShopSysOp.TSOP_Click_Confirm_Award);
		CheckStorageFullTips();
		Hide();

	}
	private void OnBtnGetAgaintClick(GameObject btn)
	{
		// The repeat request is sent only when the store panel exists and reports this lottery
		// type as enabled; otherwise the view stays open.
		if(CheckIsClicked()) return;
		if(FFrontEndHUD.Instance._storeMainPanel && FFrontEndHUD.Instance._storeMainPanel.lottery.CheckIsLotteryEnable(lotteryType))
		{
			Hide();
			FGameRoot.Instance.lotteryMgr.HandleLotteryAgainReq();
		}
	}
	
	/// <summary>
	/// One-second debounce: the first click sets the flag and schedules its reset through Invoke.
	/// Any click before the reset returns true and is ignored.
	/// </summary>
	private bool CheckIsClicked()
	{
		if(isClick == false)
		{
			isClick = true;
			Invoke("OnClickCoolTimer", 1.0f);
			return false;
		}		
		else
			return true;
	}
	
	private void OnClickCoolTimer()
	{
		isClick = false;
	}
		
	private void RefreshAwardGrid(LotteryGoodsInfo awardList)
	{
		if(awardList.iGoodsNum <= 0) return;

        // The mask and the hidden top bar stay in this state until DelayShowAwards restores them.
        mask.SetActive(true);

        if (FFrontEndHUD.Instance._leftTopPanel != null && FFrontEndHUD.Instance._leftTopPanel.topBar != null)
        {
            FFrontEndHUD.Instance._leftTopPanel.topBar.SetActive(false);
        }
		
		// Ten slots are created on the first draw only, after old grid children are cleared.
		if(listAwardShow.Count <= 0)
		{
		    this.RemoveChild(this.awardGrid.transform);

			for(int i= 0; i < 10; ++i)
			{
				this.LoadPrefab(awardPrefab,"awardItem"+i,awardGrid.transform);
			}
			awardGrid.Reposition();
		}

		// Limits filling to the smaller of the pool size and the goods count. For example, 2 goods
		// and 10 slots give animShowMaxIndex 2, and astNode is never read past the pool.
		this.animShowMaxIndex = Mathf.Min(listAwardShow.Count,awardList.iGoodsNum);
		for(int i = 0; i < animShowMaxIndex; ++i)
		{
			this.SetAwardItemData(listAwardShow[i],awardList.astNode[i]);
		}

        // Every slot starts hidden, including unused ones, so AnimShowAwardItem can reveal them in
        // order.
        for (int i = 0; i < listAwardShow.Count; ++i)
        {
            listAwardShow[i].gameObject.gameObject.SetActive(false);
        }

		animShowIndex = 0;
		btnOK.SetActive(false);
		lotteryAgain.gameObject.SetActive(false);

		// One good centres the grid. Two goods shift it left and replace the title with the first
		// good's name. Any other count uses the ten-item layout and the ten-item movie.
		if(awardList.iGoodsNum == 1)
		{
			awardGrid.transform.localPosition = new Vector3(0, 75);
            movieOneDelay = 2;
		}
		else if(awardList.iGoodsNum == 2)
		{
			tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(awardList.astNode[0].iGoodsId);
            if (itemInfo != null)
            {
                labTitle.text = string.Format(FTableMgr.Instance.GetPopMsgStr(498), FTableMgr.BytesToString(ref itemInfo.szItemName));
            }
			
			awardGrid.transform.localPosition = new Vector3(-80, 75);
            movieOneDelay = 2;
		}
		else //10个
		{
			awardGrid.transform.localPosition = new Vector3(-315, 150);
            movieTenDelay = 2;
		}

        showAwardDelay = 4;
        FFileLogger.Log("[FLAwardView]::RefreshAwardGrid2");
	}

    private void DelayShowVideoOne()
    {
        FFileLogger.Log("[FLAwardView]::DelayShowVideoOne");
        Handheld.PlayFullScreenMovie(lotteryType == 4 ? "lottery1_bigr.mp4" : "lottery1.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    private void DelayShowVideoTen()
    {
        FFileLogger.Log("[FLAwardView]::DelayShowVideoTen");
        Handheld.PlayFullScreenMovie("lottery10.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    private void DelayShowAwards()
    {
        FFileLogger.Log("[FLAwardView]::DelayShowAwards");
        mask.SetActive(false);
        if (FFrontEndHUD.Instance._leftTopPanel != null && FFrontEndHUD.Instance._leftTopPanel.topBar != null)
        {
            FFrontEndHUD.Instance._leftTopPanel.topBar.SetActive(true);
        }

        AnimShowAwardItem();
    }
	
	private void SetAwardItemData(FLAwardItem item, GoodsNode info)
	{
		if(item == null || info == null) return;

        item.SetData(info.iGoodsId, info.iRevID, info.iNum);
	}

	/// <summary>
	/// Reveals one slot per call and passes this method's name to the item's AnimShow; the sequence
	/// moves forward only when this method is called again. Once animShowIndex reaches
	/// animShowMaxIndex, the buttons appear and the pop-up manager is enabled and updated.
	/// </summary>
	private void AnimShowAwardItem()
	{
        mask.SetActive(false);
		if(listAwardShow.Count > 0 &&  animShowIndex < animShowMaxIndex)
		{
			listAwardShow[animShowIndex].AnimShow(this.gameObject,"AnimShowAwardItem");
			++animShowIndex;
		}
		else
		{
			btnOK.SetActive(true);
            lotteryAgain.gameObject.SetActive(true);
            FGameRoot.Instance.popUIMgr.Enable();
            FGameRoot.Instance.popUIMgr.Update();
        }
	}
	
	private void LoadPrefab(GameObject prefab, string name, Transform parent)
	{
		// Setting the parent keeps the world transform, so the local position and scale are reset
		// afterwards to fit the grid.
		GameObject itemObj = Object.Instantiate(prefab);
		if(itemObj != null)
		{
			itemObj.transform.parent = parent;
			itemObj.name = name;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = Vector3.one;
			
			FLAwardItem item  = itemObj.GetComponent<FLAwardItem>();
			if(item != null) this.listAwardShow.Add(item);
		}
	}
	
	private void RemoveChild(Transform parent)
	{
		// Walks backwards while removing children. Each child is detached before Destroy because
		// Destroy only takes effect at the end of the frame, and the following Reposition must not
		// count the old children.
		for(int i = parent.childCount - 1; i >= 0 ; --i)
		{
			Transform child = parent.GetChild(i);	
			child.transform.parent = null;
			Destroy(child.gameObject);
		}
	}
    //<item tip>检查物品类型查询仓库是否已满
    private void CheckStorageFullTips()
    {
        int itemCount = 0;//物品
        int weaponCount = 0;//武器
        int miscCount = 0;//碎片和消耗品和材料
        List<int> allWeaponList = new List<int>();
        LotteryGoodsInfo award = FGameRoot.Instance.lotteryMgr.lotteryInfo.result.stLotteryGoods;
        // Goods of types 1 and 2 add their iNum. Types 3, 4, 5 and 8 add 1 per distinct id across
        // all four types combined, skipping materials (consumables for type 3). For example, two
        // type-4 nodes with the same id and iNum 5 add only 1 to miscCount.
        for (int i = 0; i < award.iGoodsNum; i++)
        {
            GoodsNode good = award.astNode[i];
            int itemType = StorageModule.Instance.GetItemTypeByResID(good.iGoodsId);
            switch (itemType)
            {
                case 1:
                    itemCount += good.iNum;
                    break;
                case 2:
                    weaponCount += good.iNum;
                    break;
                case 4:
                    if (!StorageModule.Instance.IsMaterial(good.iGoodsId))
                    {
                        bool hasSame = false;
                        for (int j = 0; j < allWeaponList.Count; ++j)
                        {
                            if (allWeaponList[j] == good.iGoodsId)
                                hasSame = true;
                        }
                        if (!hasSame)
                        {
                            miscCount += 1;
                            int resid = good.iGoodsId;
                            allWeaponList.Add(resid);
                        }
                    }
                    break;
                case 8:
                    if (!StorageModule.Instance.IsMaterial(good.iGoodsId))
                    {
                        bool hasSame = false;
                        for (int j = 0; j < allWeaponList.Count; ++j)
                        {
                            if (allWeaponList[j] == good.iGoodsId)
                                hasSame = true;
                        }
                        if (!hasSame)
                        {
                            miscCount += 1;
                            int resid = good.iGoodsId;
                            allWeaponList.Add(resid);
                        }
                    }
                    break;
                case 3:
                    if (!StorageModule.Instance.IsConsume(good.iGoodsId))
                    {
                        bool hasSame = false;
                        for (int j = 0; j < allWeaponList.Count; ++j)
                        {
                            if (allWeaponList[j] == good.iGoodsId)
                                hasSame = true;
                        }
                        if (!hasSame)
                        {
                            miscCount += 1;
                            int resid = good.iGoodsId;
                            allWeaponList.Add(resid);
                        }
                    }
                    break;
                case 5:
                    if (!StorageModule.Instance.IsMaterial(good.iGoodsId))
                    {
                        bool hasSame = false;
                        for (int j = 0; j < allWeaponList.Count; ++j)
                        {
                            if (allWeaponList[j] == good.iGoodsId)
                                hasSame = true;
                        }
                        if (!hasSame)
                        {
                            miscCount += 1;
                            int resid = good.iGoodsId;
                            allWeaponList.Add(resid);
                        }
                    }
                    break;
            }
        }
        // Each category is checked only when something was added to it; one pop-up is shown if any
        // of them would overflow.
        if ((itemCount > 0 && StorageModule.Instance.IsFullLotteryByAddCount(itemCount, 1)) ||//道具
            (weaponCount > 0 && StorageModule.Instance.IsFullLotteryByAddCount(weaponCount, 2)) ||//武器
            (miscCount > 0 && StorageModule.Instance.IsFullLotteryByAddCount(miscCount, 3)))//剩余
        {
            FPopMsgMgr.Instance.Show(500012, POPMSG_TYPE.OK);
        }
    }
}
