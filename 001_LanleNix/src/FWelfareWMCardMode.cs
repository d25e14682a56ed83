/*
 * Shows the week-card and month-card status on the welfare screen and handles their buy, claim and
 * detail buttons. SetWelfareInfo stores the activity and calls UpdatePanel. UpdatePanel hides all
 * buttons and markers, reads the week and month daily tasks from FTaskSysMgr, and sets a BuyState,
 * labels, red dot and remaining-days tip for each card. The click handlers act on the last
 * BuyState UpdatePanel set: buy opens the recharge state, claim checks storage and then requests
 * the reward, and an already-claimed card shows a tip. When storage is full, a prompt lets the
 * player switch to the storage screen.
 */
using UnityEngine;

public class FWelfareWMCardMode : MonoBehaviour 
{
	public UILabel weekBuyLabel;
	public UILabel weekRestLabel;
	public GameObject weekBuyBtn;
	public GameObject weekGetBtn;
	public FUISpriteHelper weekGetSH;
    public GameObject weekTipsObj;
    public UILabel weekTipsLabel;
    public GameObject weekBgGrey;
	public UILabel weekMoneyLabel;
    public UILabel weekItemLabel;

	public UILabel monthBuyLabel;
	public UILabel monthRestLabel;
	public GameObject monthBuyBtn;
	public GameObject monthGetBtn;
	public FUISpriteHelper monthGetSH;
    public GameObject monthTipsObj;
    public UILabel monthTipsLabel;
    public GameObject monthBgGrey;
	public UILabel monthMoneyLabel;
    public UILabel monthItemLabel;
	public UILabel monthAddScore;

	public GameObject weekObj;
	public GameObject monthObj;

	public GameObject weekRedDot;
	public GameObject monthRedDot;
    

    /// <summary>
    /// Popup opened by tapping a card body; UpdatePanel hides it on every refresh.
    /// </summary>
    public FWelfareWMCardDetail detail;

    /// <summary>
    /// Card status as UpdatePanel sets it: NOTBUY when the card is not owned, WEILINGQU when it is
    /// owned and chGetAwardFlag is 0, and YILINGQU when it is owned and the flag is non-zero.
    /// </summary>
    public enum BuyState
    {
        NOTBUY = 0,
        WEILINGQU,
        YILINGQU,
    }

    private FIdipAct idipAct;
    private protocol.ActivityCfg activityCfg;
    //本周奖励缓存
    private FDailyTask weekDailyTask;
    //本月奖励缓存
    private FDailyTask monthDailyTask;

    /// <summary>
    /// Both states start as NOTBUY and keep their previous value whenever the matching task or its
    /// net data is missing.
    /// </summary>
    private BuyState weekState;
    private BuyState monthState;


    /// <summary>
    /// Button handlers are bound once here, and each null reference is skipped.
    /// </summary>
    void Awake()
    {
		if (weekBuyBtn)
		{
            UIEventListener.Get(weekBuyBtn).onClick = weekBuyClick;
		}
		if (monthBuyBtn)
		{
            UIEventListener.Get(monthBuyBtn).onClick = MonthBuyClick;
		}
        if (weekGetBtn)
        {
            UIEventListener.Get(weekGetBtn).onClick = weekGetClick;
        }
        if (monthGetBtn)
        {
            UIEventListener.Get(monthGetBtn).onClick = MonthGetClick;
        }
		if (weekObj)
		{
			UIEventListener.Get(weekObj).onClick = ShowWeekDetail;
		}
		if (monthObj)
		{
			UIEventListener.Get(monthObj).onClick = ShowMonthDetail;
		}
    }


    void Start()
    {

    }

    /// <summary>
    /// Entry point from the welfare info view; each call recomputes the whole panel.
    /// </summary>
    public void SetWelfareInfo(FIdipAct act)
    {
        idipAct = act;
		activityCfg = idipAct.cfg;
        UpdatePanel();
    }


    public void UpdatePanel()
    {

        // Every button, red dot and grey overlay is hidden first, so only the ones the branches
        // below enable end up visible.
        if (detail != null)
        {
            detail.gameObject.SetActive(false);
        }
        if(weekBuyBtn)
        {
            weekBuyBtn.SetActive(false);
        }
        if (weekGetBtn)
        {
            weekGetBtn.SetActive(false);
        }
        if (monthBuyBtn)
        {
            monthBuyBtn.SetActive(false);
        }
        if (monthGetBtn)
        {
            monthGetBtn.SetActive(false);
        }
		if(weekRedDot)
		{
			weekRedDot.SetActive(false);
		}
		if(monthRedDot)
		{
			monthRedDot.SetActive(false);
		}
        if (weekBgGrey)
        {
            weekBgGrey.SetActive(false);
        }
        if (monthBgGrey)
        {
            monthBgGrey.SetActive(false);
        }

		// Cached here; the claim handlers fetch the tasks again before sending a request.
		weekDailyTask = FTaskSysMgr.Instance.GetWeekDailyTask();
		monthDailyTask = FTaskSysMgr.Instance.GetMonthDailyTask();

		//Week
		if (weekDailyTask != null && weekDailyTask.net != null)
		{
			//买了周卡
			bool isBuyCard = FTaskSysMgr.Instance.IsCurWeekCard();
			// Owned card: the claim button is shown. If the award is unclaimed (flag 0), the
			// remaining count is iProgresssNum + 1 and the red dot shows; otherwise it is
			// iProgresssNum with the grey overlay. For example, progress 4 shows 5 when unclaimed
			// and 4 when claimed.
			if (isBuyCard)
			{
				if (weekGetBtn)
				{
					weekGetBtn.SetActive(true);
				}

				//没领取
				if (weekDailyTask.net.chGetAwardFlag == 0)
				{
					if (weekRestLabel)
					{
						weekRestLabel.text = FTableMgr.Instance.GetPopMsgStr(700515) + ":" +(weekDailyTask.net.iProgresssNum + 1);
					}
					if (weekBuyLabel)
					{
						weekBuyLabel.text = FTableMgr.Instance.GetPopMsgStr(891);
					}
					if(weekRedDot)
					{
						weekRedDot.SetActive(true);
					}
                    weekState = BuyState.WEILINGQU;
				}
				else
				{
					if (weekRestLabel)
					{
						weekRestLabel.text = FTableMgr.Instance.GetPopMsgStr(700515) + ":" +weekDailyTask.net.iProgresssNum;
					}
					if (weekBuyLabel)
					{
						weekBuyLabel.text = FTableMgr.Instance.GetPopMsgStr(700487);
					}
                    if (weekBgGrey)
                    {
                        weekBgGrey.SetActive(true);
                    }
                    weekState = BuyState.YILINGQU;
				}
				
			}
			else //没有买周卡
			{
				if (weekBuyBtn)
				{
					weekBuyBtn.SetActive(true);
				}
                weekState = BuyState.NOTBUY;				
			}
			
			//剩余天数
			int iswRestTime = 0;
			// Remaining days count only when chIsComplete is at least 1 and progress is not
			// negative, using the same +1 for an unclaimed award as the label above. Otherwise the
			// count stays 0.
			if (weekDailyTask.net.chIsComplete >= 1 && weekDailyTask.net.iProgresssNum >= 0)
			{
				//没领取
				if (weekDailyTask.net.chGetAwardFlag == 0)
				{
					iswRestTime = weekDailyTask.net.iProgresssNum + 1;
				}
				else
				{
					iswRestTime = weekDailyTask.net.iProgresssNum;
				}
			}
			// The week tip shows only when exactly one day remains; for example, progress 0
			// unclaimed or progress 1 claimed.
			if (iswRestTime > 0 && iswRestTime <= 1)
			{
				if (weekTipsObj)
				{
					weekTipsObj.SetActive(true);
				}
				if (weekTipsLabel)
				{
					weekTipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700530),iswRestTime);
				}
			}
            else
            {
                if (weekTipsObj)
                {
                    weekTipsObj.SetActive(false);
                }
            }
		}
		
		
		if (monthDailyTask != null && monthDailyTask.net != null)
		{
			// Same decision tree as the week card, driven by the month card flags.
			bool isBuyCard = FTaskSysMgr.Instance.IsCurMonthCard();
			if (isBuyCard)
			{
				if (monthGetBtn)
				{
					monthGetBtn.SetActive(true);
				}
				//没领取
				if (monthDailyTask.net.chGetAwardFlag == 0)
				{
					if (monthRestLabel)
					{
						monthRestLabel.text = FTableMgr.Instance.GetPopMsgStr(700515) + ":" +(monthDailyTask.net.iProgresssNum + 1);
					}
					if (monthBuyLabel)
					{
						monthBuyLabel.text = FTableMgr.Instance.GetPopMsgStr(891);
					}
					if(monthRedDot)
					{
						monthRedDot.SetActive(true);
					}
                    monthState = BuyState.WEILINGQU;
				}
				else
				{
					if (monthRestLabel)
					{
						monthRestLabel.text = FTableMgr.Instance.GetPopMsgStr(700515) + ":" +monthDailyTask.net.iProgresssNum;
					}
					if (monthBuyLabel)
					{
						monthBuyLabel.text = FTableMgr.Instance.GetPopMsgStr(700487);
					}
                    if (monthBgGrey)
                    {
                        monthBgGrey.SetActive(true);
                    }
                    monthState = BuyState.YILINGQU;
				}
			}
			else
			{
				if (monthBuyBtn)
				{
					monthBuyBtn.SetActive(true);
				}
                monthState = BuyState.NOTBUY;

			}	

			//剩余天数
			int imnRestTime = 0;
			if (monthDailyTask.net.chIsComplete >= 1 && monthDailyTask.net.iProgresssNum >= 0)
			{
				//没领取
				if (monthDailyTask.net.chGetAwardFlag == 0)
				{
					imnRestTime = monthDailyTask.net.iProgresssNum + 1;
				}
				else
				{
					imnRestTime = monthDailyTask.net.iProgresssNum;
				}
			}
			// The month tip uses a wider window of 1 to 3 days. For example, progress 2 claimed
			// gives 2 and shows the tip, while progress 3 unclaimed gives 4 and hides it.
			if (imnRestTime > 0 && imnRestTime <= 3)
			{
				if (monthTipsObj)
				{
					monthTipsObj.SetActive(true);
				}
				if (monthTipsLabel)
				{
					monthTipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700531),imnRestTime);
				}
			}
            else
            {
                if (monthTipsObj)
                {
                    monthTipsObj.SetActive(false);
                }
            }
			
		}

		// Price and item texts use index 0 for the week card and 1 for the month card. They are
		// set whatever the task data is.
		if (weekMoneyLabel)
		{
			weekMoneyLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003002), FTaskSysMgr.Instance.GetCardMoneyStr(0));
		}
		if (monthMoneyLabel)
		{
			monthMoneyLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003002), FTaskSysMgr.Instance.GetCardMoneyStr(1));
		}
        if (weekItemLabel)
        {
            weekItemLabel.text = FTaskSysMgr.Instance.GetCardItemStr(0);
        }
        if (monthItemLabel)
        {
            monthItemLabel.text = FTaskSysMgr.Instance.GetCardItemStr(1);
        }
		if(monthAddScore)
		{
            // Month bonus percentage from the global config; the label is left unchanged if the
            // record is missing.
            tdrStruct.ResGlobalCfg itemCfg = FTableMgr.Instance.globalCfg.FindRecord((int)protocol.GeneralFunID.GENERAL_FUN_X_MONTHTASKSCORE_PER);
			if (itemCfg != null)
			{
				monthAddScore.text = FTableMgr.Instance.GetPopMsgStr(700596)+"+" + itemCfg.iValue.ToString() + "%";
			}
		}


    }



    /// <summary>
    /// An already-claimed card shows a two-second tip, and NOTBUY does nothing here. A claim
    /// re-reads the task and stops if storage is full, because CheckIsStorageFull has already shown
    /// its prompt.
    /// </summary>
    public void weekGetClick(GameObject btn)
    {
        if (weekState == BuyState.YILINGQU)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(700518), 2.0f);
        }
        else if (weekState == BuyState.WEILINGQU)
        {
            //领取
            //请求领取
            weekDailyTask = FTaskSysMgr.Instance.GetWeekDailyTask();
            if (weekDailyTask == null)
            {
                return;
            }
            if (CheckIsStorageFull(weekDailyTask))
            {
                return;
            }
            FTaskSysMgr.Instance.HandleTaskRewardReq(weekDailyTask.net.nID,protocol.FKTaskType.ftWeekMission);
        }
    }

    /// <summary>
    /// Same flow as weekGetClick, applied to the month task and monthState.
    /// </summary>
    public void MonthGetClick(GameObject btn)
    {
        if (monthState == BuyState.YILINGQU)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700518), 2.0f);
        }
        else if (monthState == BuyState.WEILINGQU)
        {
            //领取
            //请求领取
            monthDailyTask = FTaskSysMgr.Instance.GetMonthDailyTask();
            if (monthDailyTask == null)
            {
                return;
            }
            if (CheckIsStorageFull(monthDailyTask))
            {
                return;
            }
            FTaskSysMgr.Instance.HandleTaskRewardReq(monthDailyTask.net.nID, protocol.FKTaskType.ftWeekMission);
            
        }
    }

    public void weekBuyClick(GameObject btn)
    {
        // Opens the recharge state tagged WelfareWCard only when the card is not owned and no
        // recharge state exists yet.
        if (weekState == BuyState.NOTBUY)
        {
            if (FFEStateManager.Instance.CheckIsExist(typeof(FFERechargeState)))
            {
                return;
            }
			FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState),"WelfareWCard");

        }
    }

    public void MonthBuyClick(GameObject btn)
    {
        // Same guard as weekBuyClick, with the WelfareMCard tag.
        if (monthState == BuyState.NOTBUY)
        {
            if (FFEStateManager.Instance.CheckIsExist(typeof(FFERechargeState)))
            {
                return;
            }
			FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState),"WelfareMCard");
        }
    }


    /// <summary>
    /// Checks the first iAwardTypeNum awards. The first item ID above 0 whose storage is full
    /// triggers an OK/NO prompt naming its type and returns true. A null task or null net data
    /// counts as not full.
    /// </summary>
    private bool CheckIsStorageFull(FDailyTask task)
    {
        if (task == null)
        {
            return false;
        }

        if (task.net == null)
        {
            return false;
        }
        for (int i = 0; i < task.net.iAwardTypeNum; i++)
        {
            if (task.net.astAwardForTask[i].iAwardItemID > 0 && StorageModule.Instance.IsFullByItemResID(task.net.astAwardForTask[i].iAwardItemID))
            {

                int type = StorageModule.Instance.GetItemTypeByResID(task.net.astAwardForTask[i].iAwardItemID);
                int subType = StorageModule.Instance.GetItemSubTypeByResID(task.net.astAwardForTask[i].iAwardItemID);

                string typeName = StorageModule.Instance.GetTypeNameByType(type, subType);

                string str = string.Format(FTableMgr.Instance.GetPopMsgStr(500018), typeName);
                FPopMsgMgr.Instance.Show(str, POPMSG_TYPE.OK_NO, FTableMgr.Instance.GetPopMsgStr(102), OnCheckIsStorageFullCall, FTableMgr.Instance.GetPopMsgStr(101), FTableMgr.Instance.GetPopMsgStr(208), 0);

                //有一个达到上限 就说已经满了
                return true;
            }
        }
        return false;
    }

    private void OnCheckIsStorageFullCall(bool isTrue)
    {
        // A true result ends here; false replaces the current state with the storage screen in
        // normal mode with major selection.
        if (isTrue)
        {
            return;
        }
        else
        {
            StorageStatePare para = new StorageStatePare();
            para.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), para);
        }
    }
    public void ShowWeekDetail(GameObject btn)
    {
        if (detail != null)
        {
            detail.Show(0);
        }
    }

    public void ShowMonthDetail(GameObject btn)
    {
        if (detail != null)
        {
            detail.Show(1);
        }
    }

	public void LockMainButton(FUISpriteHelper go)
	{
		if (go == null)
		{
			return;
		}
		
		// Dims the sprite to 40% grey; UnLockMainButton restores white.
		go.SetColor(new Color (0.4f, 0.4f, 0.4f));
	}
	
	public void UnLockMainButton(FUISpriteHelper go)
	{
		if (go == null)
		{
			return;
		}
        go.SetColor(Color.white);
	}
	

    
}
