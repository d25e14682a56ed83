/*
 * Shows the challenge jump-times item, with resource id 3202 and shop record 50015. It displays
 * the item's count, a description filled with challenge progress, the price, a lock state and a
 * carried mark, and it toggles StorageModule.IsChlgJumpTimesCarried. Show loads the record and the
 * count. OnEnable runs RefreshNum, RefreshIsLocked and RefreshChoose in that order. RefreshNum
 * compares the stored count with the cached curNum, so a purchase made while the screen is open
 * carries the item automatically. RefreshChoose clears the carried flag whenever no items are
 * left.
 */
using UnityEngine;
using System;

public class FFightPrepareJumpLVTimesItem : MonoBehaviour {

    //挑战等级不足提示
    private const int ITEM_IS_EMPTY_TIPS_ID = 700230;
    //副标题提示
    private const int LOCK_LABEL_TIPS_ID = 700231;
    //解锁条件描述
    private const int LOCK_ITEM_DESC__TIPS_ID = 742;
    //快进次数道具
    private const int JUMP_TIMES_RES_ID = 3202;
    private const int JUMP_TIMES_SHOP_ID = 50015;

    public UITexture icon;
    public UILabel nameLab;
    public UILabel numLab;
    public UILabel descLab;
    public UILabel priceLab;
    public UILabel lockLabel;
    public UISprite priceTypeSpr;
    public UISprite selectSpr;
    public GameObject lockObj;//移动到锁图标上用
	public GameObject buyJumpLVEffectGo;

    //存储本item的shopitem数据
    tdrStruct.ResShopCfg info;
    //item是否已经装入基础道具栏
    bool isSelected = false;
    //本item的数量
    int curNum = 0;

    // Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	
	}

    private void SetItemInfo()
    {
        
        if (null != icon)
        {
            FUICommon.SetItemIcon(JUMP_TIMES_RES_ID, icon, 0);
        }

        RecordTable<tdrStruct.ResShopCfg> shopDataTable = FTableMgr.Instance.shopCfg;
        info = shopDataTable.FindRecord(JUMP_TIMES_SHOP_ID);

        //更新item信息
        if (info != null)
        {
            if (null != nameLab)
            {
                nameLab.text = FTableMgr.BytesToString(ref info.szName);
            }

            if (null != descLab)
            {
                //根据不同副本使用不同快进副本次数规则
                try
                {
					// The template gets two values: the next level number, which is the historic
					// max index plus 1 (so 4 gives "5"), and the jump-times level number. New
					// challenge mode reads both from FChallengeNewManager and its storage getter,
					// and other modes read them from FChallengeManager.
					if( FGlobalMiscData.Instance.IsChallengeNewMode() )
					{
						descLab.text = string.Format( FTableMgr.BytesToString(ref info.szDesc) , (FChallengeNewManager.Instance.HistoricMaxLevelIdx + 1).ToString(), StorageModule.Instance.GetNewChlgJumpTimesLvNum().ToString() );
                    }
					else
                    {
						descLab.text = string.Format(FTableMgr.BytesToString(ref info.szDesc), (FChallengeManager.historicMaxLevelIdx + 1).ToString(), StorageModule.Instance.GetChlgJumpTimesLvNum().ToString());		
                    }
                }
                catch (System.Exception e)
                {
                    descLab.text = FTableMgr.BytesToString(ref info.szDesc);                
                }
			}

            if (null != priceLab)
            {
                priceLab.text = info.iPrice.ToString();
            }

            if (null != priceTypeSpr)
            {
                priceTypeSpr.spriteName = (info.chPriceType == 1) ? "T_Icon_Gold_01" : "T_Icon_Diamond_01";
            }
        }

        // Caching the count here means RefreshNum does not treat the initial stock as a new
        // purchase.
        curNum = StorageModule.Instance.GetItemCount(JUMP_TIMES_RES_ID);
        numLab.text = (curNum > 999) ? "999+" : curNum.ToString();
		numLab.gameObject.SetActive(true);
    }

    private void RefreshNum()
    {
		if (null == numLab)
		{
			return;
		}

		int itemCount = StorageModule.Instance.GetItemCount(JUMP_TIMES_RES_ID);
		// Only an increase marks the item as carried, for example going from 2 to 3 after a
		// purchase. A decrease does not change the carried flag here.
		if (itemCount > curNum)
		{//购买到道具时带上装配
			StorageModule.Instance.IsChlgJumpTimesCarried = true;
		}
		numLab.text = (itemCount > 999) ? "999+" : itemCount.ToString();

		// The cache is updated after the comparison, so the same purchase is not detected twice.
		curNum = itemCount;
		numLab.gameObject.SetActive(true);
    }
    public void RefreshIsLocked()
    {
		if(lockObj)
		{
			// Access state 0 unlocks the item and rebuilds the description from the shop template.
			// Any other value locks it and switches both labels to lock messages.
			if (0 == FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_SkipChlgTimes))
			{

				lockObj.SetActive(false);
                if(null != descLab && info != null)
                {
                    //根据不同副本使用不同快进副本次数规则
                    try
                    {
						if( FGlobalMiscData.Instance.IsChallengeNewMode() )
						{
							// info is checked for null before this block. An exception from a
							// bad format goes to the catch, whose fallback reads info again.
							descLab.text = string.Format( FTableMgr.BytesToString(ref info.szDesc) , (FChallengeNewManager.Instance.HistoricMaxLevelIdx + 1).ToString(), StorageModule.Instance.GetNewChlgJumpTimesLvNum().ToString() );
						}
						else
                        {
							descLab.text = string.Format(FTableMgr.BytesToString(ref info.szDesc), (FChallengeManager.historicMaxLevelIdx + 1).ToString(), StorageModule.Instance.GetChlgJumpTimesLvNum().ToString());	
                        }
                    }
                    catch (System.Exception e)
                    {
                        descLab.text = FTableMgr.BytesToString(ref info.szDesc);                
                    }
				}
			}
			else
			{
				lockObj.SetActive(true);
				// A locked item cannot stay carried, so the flag is cleared and RefreshChoose
				// hides the mark.
				StorageModule.Instance.IsChlgJumpTimesCarried = false;
				RefreshChoose();
		       //锁文字提示
				if(lockLabel)
				{
					try
                    { 
					// Both lock texts show the required number plus 1. If formatting throws, the
					// unformatted message is used.
					lockLabel.text = string.Format( FTableMgr.Instance.GetPopMsgStr(LOCK_LABEL_TIPS_ID), (StorageModule.Instance.GetChlgJumpLvTImeNeedMinNum() + 1).ToString());	
                	}
                    catch (System.Exception e)
                    {
                        lockLabel.text = FTableMgr.Instance.GetPopMsgStr(LOCK_LABEL_TIPS_ID);                
                    }
				}

				if(null != descLab)
                {
                    try
                    {
						descLab.text = string.Format( FTableMgr.Instance.GetPopMsgStr(LOCK_ITEM_DESC__TIPS_ID) , (StorageModule.Instance.GetChlgJumpLvTImeNeedMinNum() + 1).ToString());	
						
					}
                    catch (System.Exception e)
                    {
                        descLab.text = FTableMgr.Instance.GetPopMsgStr(LOCK_ITEM_DESC__TIPS_ID);                
                    }
				}
			}
		}
    }
    public void Show()
    {
		if( buyJumpLVEffectGo )
		{
			buyJumpLVEffectGo.SetActive( false );
		}

        SetItemInfo();
        
        // The slot shows only when the shop record exists. Activating it triggers OnEnable and
        // therefore RefreshInfo.
        if (info != null)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        RefreshInfo();
    }
    /// <summary>
    /// Order matters: RefreshNum may set the carried flag after a purchase, RefreshIsLocked may
    /// clear it again when access is denied, and RefreshChoose applies the final state to the mark.
    /// </summary>
    public void RefreshInfo()
    {
        RefreshNum();
        RefreshIsLocked();
        RefreshChoose();
    }
    /// <summary>
    /// 购买物品
    /// </summary>
    public void OnClickBuyBtn()
    {
		// The effect replays before the null check, so it plays even when there is no shop record.
		if( buyJumpLVEffectGo )
		{
			buyJumpLVEffectGo.SetActive( false );
			buyJumpLVEffectGo.SetActive( true );
		}

        if (info == null)
        {
            return;
        }
        if (LoginControl.NET_TOGGLE)
        {
            //告诉服务端购买物品
            FBusinessMgr.Instance.HandleBuyReq(info.chShopType, info.iID, info.iPrice, info.chPriceType);
        }
    }

    /// <summary>
    /// 装配
    /// </summary>
    public void TakeItem()
    {

        // Selecting needs at least one item in storage. Deselecting is always allowed.
        if (!isSelected)
        {   
            //检查快捷道具数量
            int curCount = StorageModule.Instance.GetItemCount(JUMP_TIMES_RES_ID);

            if (curCount <= 0)
            { 
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(ITEM_IS_EMPTY_TIPS_ID), 2f, 0, 0);
                return;
            }
            
            StorageModule.Instance.IsChlgJumpTimesCarried = true;
            RefreshChoose();
        }
        else
        {
            StorageModule.Instance.IsChlgJumpTimesCarried = false;
            RefreshChoose(); 
        }
    }

    private void RefreshChoose()
    {
        // A carried flag with zero items left is also cleared in storage, so the mark cannot show
        // for an empty stack.
        isSelected = StorageModule.Instance.IsChlgJumpTimesCarried;
		if( isSelected && 0 >= StorageModule.Instance.GetItemCount(JUMP_TIMES_RES_ID) )
		{
			StorageModule.Instance.IsChlgJumpTimesCarried = false;
			isSelected = false;
		}

        if (null == selectSpr)
        {
            return;
        }

        if (!isSelected)
        {//没有装配上
            selectSpr.gameObject.SetActive(false);
        }
        else
        {
            selectSpr.gameObject.SetActive(true);
        }
    }
}
