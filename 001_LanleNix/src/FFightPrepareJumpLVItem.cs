/*
 * Shows the challenge jump-level item, buys it and toggles whether it is carried. The item uses
 * fixed resource id 1010 and shop record 20004, and the display also includes a remaining-time
 * label and a lock. Show loads the shop record and hides the object when the record is missing.
 * OnEnable and Update both refresh the remaining time, and Update does it every frame. The
 * selected mark always follows StorageModule's carried state rather than a local toggle.
 */
using UnityEngine;

public class FFightPrepareJumpLVItem : MonoBehaviour {

    /// <summary>
    /// Fixed ids for the icon and the shop record. Both are used by SetItemInfo, and the shop id is
    /// also used for buying.
    /// </summary>
    public const int JUMPLEVEL_RES_ID = 1010;
    public const int JUMPLEVEL_SHOP_ID = 20004;
    public UITexture icon;
    public UILabel nameLab;
    public UILabel descLab;
    public UILabel priceLab;
    public UISprite priceTypeSpr;
    public UISprite selectSpr;
    public UILabel timeLab;
	public GameObject lockObj;
	public GameObject buyJumpLVEffectGo;

    //存储本item的shopitem数据
    tdrStruct.ResShopCfg info;
    //item是否已经装入基础道具栏
    bool isSelected = false;
    /// <summary>
    /// Treated as seconds by the thresholds in RefreshTime.
    /// </summary>
    int restTime = 0;

	// Use this for initialization
	void Awake () {
	
	}

    void Start()
    {
    }
    void Update()
    {
        // Polls the remaining time every frame, so the label changes without any event.
        RefreshTime();
    }

    private void SetItemInfo()
    {
        if (null != icon)
        {
            FUICommon.SetItemIcon(JUMPLEVEL_RES_ID, icon, 0);
        }

        RecordTable<tdrStruct.ResShopCfg> shopDataTable = FTableMgr.Instance.shopCfg;
        info = shopDataTable.FindRecord(JUMPLEVEL_SHOP_ID);

        //更新item信息
        if (info != null)
        {
            if (null != nameLab)
            {
                nameLab.text = FTableMgr.BytesToString(ref info.szName);
            }

            if (null != descLab)
            {
                descLab.text = FTableMgr.BytesToString(ref info.szDesc);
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
    }

    public void RefreshIsLocked()
    {
		if(lockObj)
		{
			// An access state of 0 unlocks the item. Any other value shows the lock, clears the
			// carried flag and refreshes the mark. Without a lockObj, the access check is skipped
			// entirely.
			if (0 == FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_SkipChlg))
			{

				lockObj.SetActive(false);
			}
			else
			{
				lockObj.SetActive(true);
				StorageModule.Instance.SetChlgJumpLvCarried(false);
				RefreshChoose();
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

        // Activating an inactive object triggers OnEnable, which refreshes the time and the mark.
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
    public void RefreshInfo()
    {
        RefreshTime();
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

        if (!isSelected)
        {   
            // When storage refuses to mark the item as carried, a tip is shown and the mark stays
            // as it was.
            if (!StorageModule.Instance.SetChlgJumpLvCarried(true))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(290), 2f, 0, 0);
                return;
            }
            RefreshChoose();
        }
        else
        {
            StorageModule.Instance.SetChlgJumpLvCarried(false);
            RefreshChoose(); 
        }
    }

    private void RefreshChoose()
    {
        // isSelected is updated from storage even when selectSpr is missing, so TakeItem still
        // toggles correctly.
        isSelected = StorageModule.Instance.IsChlgCarriedJumpLevelRevised(true);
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
    public void RefreshTime()
    {
        restTime = StorageModule.Instance.GetChlgJumpLvRestTime();
        if (restTime <= 0)
        {//没有时效
            // With no time left, the time label is hidden. The carried state is read again only
            // while the mark object is active.
            if(timeLab && timeLab.gameObject.activeSelf)
                timeLab.gameObject.SetActive(false);
            if(selectSpr && selectSpr.gameObject.activeSelf)
                RefreshChoose();
        }
        else
        {
            if (timeLab && !timeLab.gameObject.activeSelf)
                timeLab.gameObject.SetActive(true);
            // Each unit is rounded up by (restTime - 1) / unit + 1. For example, 90000 s gives
            // 89999 / 86400 + 1 = 2 days, exactly 86400 s gives 1 day, and 3601 s gives 2 hours.
            if (restTime >= 24 * 60 * 60)
            {//大于等于一天显示天数
                if (timeLab)
                    timeLab.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), (restTime - 1) / (24 * 60 * 60) + 1);
            }
            else if (restTime >= 60 * 60)
            {
                if (timeLab)
                    timeLab.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), (restTime - 1) / (60 * 60) + 1);
                
            }
            else if (restTime >= 60)
            {
                if (timeLab)
                    timeLab.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000010), (restTime - 1) / (60) + 1);
            }
            else
            {
                // Below one minute, the raw seconds are shown with no rounding.
                if (timeLab)
                    timeLab.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), restTime);
            }
        }
    }
}
