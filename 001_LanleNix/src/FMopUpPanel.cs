/*
 * Runs the mop-up panel, which replays a cleared sub-level several times at once in exchange for
 * tickets and power, then shows the drops row by row. Show fills in the level's texts and button
 * states. The mop-up buttons go through MopUpPrepare, which checks VIP level, remaining attempts,
 * tickets, power and storage before it sends the request through levelMgr. StartMopUp reads
 * levelMgr.listMopUpResult, builds the row keys in listProgress and starts a state machine. Update
 * drives that machine on the showCD timer: Start, then ProgressResult alternating with
 * ProgressVoice, then EndVoice, End and None. At each step it scrolls new rows into view and plays
 * voice lines, and HandleNoneProgress restores the buttons at the end. The ticket count is also
 * re-read every ten frames.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tsf4g_tdr_csharp;

public class FMopUpPanel : MonoBehaviour
{
	[Tooltip("扫荡结算")]
	public Transform resultPrefab;
	[Tooltip("完成prefab")]
	public Transform finishPrefab;
	[Tooltip("显示过程的scrollview")]
	public FMultiTierScrollView svPgres;
	[Tooltip("退出按钮")]
	public GameObject btnClose;
	[Tooltip("扫荡1次按钮")]
	public GameObject btnMopUpOne;
	[Tooltip("扫荡10次按钮")]
	public GameObject btnMopUpTen;
	[Tooltip("高倍扫荡1次按钮")]
	public GameObject btnHighMopUpOne;
	[Tooltip("高倍扫荡10次按钮")]
	public GameObject btnHighMopUpTen;
	[Tooltip("重置PVE次数")]
	public GameObject btnResetPveTimes;
	[Tooltip("增加挑战次数按钮")]
	public GameObject btnAdd;
	[Tooltip("关卡名")]
	public UILabel levelName;
	[Tooltip("需要的体力")]
	public UILabel needPower;
	public UILabel needPower2;
	[Tooltip("剩余挑战次数")]
	public UILabel surplusChlgCnt;
	[Tooltip("剩余扫荡次数")]
	public UILabel surplusMopUpCnt;
	[Tooltip("扫荡券")]
	public UILabel mopUpTicket;
	[Tooltip("语音字幕")]
	public UILabel voiceSubTitle;
	[Tooltip("多次扫荡的按钮描述")]
	public UILabel multiMopUpDesc;
	[Tooltip("高倍多次扫荡的按钮描述")]
	public UILabel multiHighMopUpDesc;
	[Tooltip("每次扫荡需要的券数")]
	public UILabel ticketPerTime;
	public UILabel ticketMutiTimes;
	public UILabel ticketHighPerTime;
	public UILabel ticketHighMutiTimes;
	[Tooltip("加快扫荡")]
	public GameObject btnSpeedUp;

	public GameObject showNormalObj;
	public GameObject showHighObj;
	
	private int curResultIndex;
    /// <summary>
    /// The steps move forward only through HandleMopUpProgress, ShowFinish and the show methods it
    /// calls; None is also where a run ends.
    /// </summary>
    public enum MopUpProgress
    {
        None,   //表示不处于出结算
        Start,
        ProgressResult,
        ProgressVoice,
        EndVoice,
        End,
    }
	private MopUpProgress progress;
	/// <summary>
	/// Indices 1 and 2 match the keys in listProgress for a result row and for the final row. Each
	/// entry is how far the view scrolls when that row is revealed.
	/// </summary>
	private float[] itemHeight = new float[]{ 60.0f, 240.0f, 240.0f };
	
	/// <summary>
	/// Seconds left before the next state step; a step runs only once this drops below zero.
	/// </summary>
	private float showCD;
	/// <summary>
	/// Pixels still to scroll; AnimMoveScrollView uses them up at 800 per second.
	/// </summary>
	private float tweenOffset;
	/// <summary>
	/// Number of result rows revealed one by one; StartMopUp caps it at 10.
	/// </summary>
	private int mopUpCount = 1;
	private bool isStartMopUp;
	/// <summary>
	/// Tickets one normal mop-up costs, taken from the level config and never below 1.
	/// </summary>
	private int curTicketNumPerTime = 1;
	/// <summary>
	/// Count used by both multi buttons: the remaining attempts when these are from 1 to 9,
	/// otherwise 10.
	/// </summary>
	private int enableMultiMopUpNum = 10;
	/// <summary>
	/// Frame countdown for RefreshTicketInDelayInterval. It is reset to TipGetTicketInterval each
	/// time it reaches zero.
	/// </summary>
	private int refreshTicketDelay = TipGetTicketInterval;
	private const int TipGetTicketInterval = 10;

    /// <summary>
    /// One key per scroll view row: 1 for each mop-up result, followed by a single 2 for the final
    /// row.
    /// </summary>
    List<int> listProgress = new List<int>();
	
	private FSubLevel level;
	
	private int surplusPveTimes;			//剩余的pve挑战次数
	private int mopUpTicketNum;				//剩余扫荡券
	private bool hasMopUped = false;		//是否已经扫荡过

    /// <summary>
    /// Lets the mid-run voice play at most once per run; StartMopUp sets it to 1.
    /// </summary>
    private int progressVoiceCnt = 0;
    /// <summary>
    /// The last loaded voice clip. It is unloaded before the next clip loads and when the panel is
    /// destroyed.
    /// </summary>
    private AudioClip audioClip;

	List<CSUpdateRoleData> listMopUpResult;

    /// <summary>
    /// Wires every button and then deactivates the panel until Show is called. The reset button
    /// shares the handler of the add button.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.mopUpPanel = this;
		
		UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
		UIEventListener.Get(btnAdd).onClick = OnBtnAddClick;
		UIEventListener.Get(btnMopUpOne).onClick = OnBtnMopUpOne;
		UIEventListener.Get(btnMopUpTen).onClick = OnBtnMopUpTen;
		UIEventListener.Get(btnHighMopUpOne).onClick = OnBtnHighMopUpOne;
		UIEventListener.Get(btnHighMopUpTen).onClick = OnBtnHighMopUpTen;
		UIEventListener.Get(btnSpeedUp).onClick = OnBtnSpeedUp;
		UIEventListener.Get(btnResetPveTimes).onClick = OnBtnAddClick;
		
		gameObject.SetActive(false);
    }

    void Update()
    {
        if (isStartMopUp)
        {
            HandleMopUpProgress();
            AnimMoveScrollView();
        }


		// This runs every frame, even when no mop-up is running, so the ticket label stays current
		// while the panel is idle.
		RefreshTicketInDelayInterval();
    }

    void OnDestroy()
    {
        svPgres.ClearItems();
        if (audioClip != null)
        {
            Resources.UnloadAsset(audioClip);
            audioClip = null;
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.mopUpPanel = null;
        }
    }

	/// <summary>
	/// Only after a mop-up in this opening of the panel does closing ask the activity manager about
	/// three activity conditions. It sends one request for each condition that holds.
	/// </summary>
	private void OnBtnCloseClick(GameObject btn)
	{
		if(hasMopUped && level != null)
		{
			
			bool isSeal = FGameRoot.Instance.idipActiveMgr.CheckLevelDoubleExpState();
			if(isSeal)
			{
				FGameRoot.Instance.idipActiveMgr.HandleActityReq(WFActivityType.ACT_BATTLE_DOUBLE);
			}
			
			bool isThree = FGameRoot.Instance.idipActiveMgr.CheckGetThreeStarsState(level.subLevelId);	
	        if (isThree)
	        {
				FGameRoot.Instance.idipActiveMgr.HandleActityReq(WFActivityType.ACT_BATTLE_STAR);
	        }

			bool isSuccess = FGameRoot.Instance.idipActiveMgr.CheckPassLevelState(level.subLevelId);
	        if (isSuccess)
	        {
				FGameRoot.Instance.idipActiveMgr.HandleActityReq(WFActivityType.ACT_BATTLE_SUCCESS_SUB);
	        }
		}
		
		hasMopUped = false;
		Hide();
	}
	
	private void OnBtnAddClick(GameObject btn)
	{
		if(FFrontEndHUD.Instance.levelPanel != null)
			FFrontEndHUD.Instance.levelPanel.levelInfo.HandleBuyChallengeCnt();
	}

	private void OnBtnMopUpOne(GameObject btn)
	{
		MopUpPrepare(1);
	}
	
	private void OnBtnMopUpTen(GameObject btn)
	{
		MopUpPrepare(enableMultiMopUpNum);
	}
	
	private void OnBtnHighMopUpOne(GameObject btn)
	{
        MopUpPrepare(1, true);
	}
	
	private void OnBtnHighMopUpTen(GameObject btn)
	{
        MopUpPrepare(enableMultiMopUpNum, true);
	}

	private void OnBtnSpeedUp(GameObject btn)
	{    
        // Skipping requires the VIP level stored in GLOBAL_QUICK_MIPU. Below that level the player
        // gets a tip and the button stays visible; without the config entry nothing happens.
        tdrStruct.ResGlobalCfg vipCfg = FTableMgr.Instance.globalCfg.FindRecord((int)SpecialGlobalCfgId.GLOBAL_QUICK_MIPU);
        if (vipCfg == null)
        {
            return;
        }

        if (vipCfg.iValue > FGlobalPlayerData.Instance.VipLevel)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700263), 2);
            return;
        }
		btnSpeedUp.SetActive(false);
		// Outside a run the button is only hidden. During a run ShowFinish jumps straight to the
		// final step, the pending tween is dropped and every row is rebound at once, passing the
		// last row's index.
		if (progress != MopUpProgress.End && progress != MopUpProgress.None)
        {
            ShowFinish();
            tweenOffset = 0;
            svPgres.BindDataSource(listProgress.Count, BindDataSourceCallBack, GetKeyCallBack, listProgress.Count - 1);
        }
	}

	//----------------
	//public method
	//----------------
	public void Show(int levelId)
    {
		// If any required reference is missing, the panel is not activated and the level info is
		// not loaded.
		if (!CheckComponent()) return; 
        gameObject.SetActive(true);
		hasMopUped = false;
		
	   
		RefreshMopUpInfo(levelId);
		
		voiceSubTitle.transform.parent.gameObject.SetActive(false);
		
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPBeInviteTips != null)
        {
            FFrontEndHUD.Instance.PVPBeInviteTips.gameObject.SetActive(false);
        }

        // The flag set here is cleared again in Hide.
        FGameRoot.Instance.levelMgr.isMopUpNow = true;
    }

    public void Hide()
    {
        // The panel is unloaded through the UI loader rather than just deactivated. Before that,
        // the level panel is refreshed, and the pop-up UI manager that MopUpPrepare disables is
        // enabled again.
        svPgres.ClearItems();
		if(FFrontEndHUD.Instance._itemTips)
			FFrontEndHUD.Instance._itemTips.Hide();
		
		if(FFrontEndHUD.Instance._levelPanel)
		{
			FFrontEndHUD.Instance._levelPanel.levelInfo.ShowLevelInfo();
			FFrontEndHUD.Instance._levelPanel.RefreshData();			
		}
		
		FGameRoot.Instance.popUIMgr.Enable();
		
		FGameRoot.Instance.levelMgr.isMopUpNow = false;
		FFrontEndUILoader.Instance.OnUnloadUI(gameObject); 
    }
		
	//----------------
	//private method
	//----------------
	
	private bool CheckComponent()
    {
        // Logs the first missing reference in this list and stops there.
        if (resultPrefab == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent resultPrefab is null");
            return false;
        }
        if (finishPrefab == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent finishPrefab is null");
            return false;
        }
        if (btnClose == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent btnClose is null");
            return false;
        }
        if (svPgres == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent svPgres is null");
            return false;
        }
        if (btnMopUpOne == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent btnMopUpOne is null");
            return false;
        }
        if (btnMopUpTen == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent btnMopUpTen is null");
            return false;
        }
        if (levelName == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent levelName is null");
            return false;
        }
        if (surplusChlgCnt == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent surplusChlgCnt is null");
            return false;
        }
        if (surplusMopUpCnt == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent surplusMopUpCnt is null");
            return false;
        }
        if (mopUpTicket == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent mopUpTicket is null");
            return false;
        }
        if (voiceSubTitle == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent voiceSubTitle is null");
            return false;
        }
        if (multiMopUpDesc == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent multiMopUpDesc is null");
            return false;
        }
		if (multiHighMopUpDesc == null)
        {
            FFileLogger.Log("[FMopUpPanel]::CheckComponent multiHighMopUpDesc is null");
            return false;
        }
        return true;
    }
	//数据初始化
	public void RefreshMopUpInfo(int levelId)
	{
		// Attempts are read fresh, but nothing is shown when either the sub-level or its score
		// record is missing.
		int _levelId = levelId;
		level = FSectionMgr.Instance.GetSublevel(_levelId);
		LevelScore score = FGameRoot.Instance.levelMgr.GetLevelScore(_levelId);
		surplusPveTimes = FGameRoot.Instance.levelMgr.GetSuplusLevelTimes(_levelId);		
		
        if (level != null && score != null)
        {
            int sectionIdx = FSectionMgr.Instance.GetSectionIndex(level.chapterId);
			// The title is the section index, a dash, the low three digits of the id, then the
			// name. For example, section 2 and id 10005 give "2-5 " plus the name. Elite levels
			// format the required level's id through message 222 instead.
			levelName.text = sectionIdx.ToString() + "-";
            if (level.isElite)
            {
                levelName.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), level.requiredSubLevelID % 1000 % 1000);
            }
            else
            {
				levelName.text += (level.subLevelId % 1000 % 1000).ToString() + " ";
            }
			levelName.text += level.name;
			
			needPower.text = level.power.ToString();
			needPower2.text = level.power.ToString();
			surplusChlgCnt.text = surplusPveTimes.ToString() + "/" + level.maxPveCnt;
			// With 4 attempts left both multi buttons sweep 4. With 0, 10 or more left they use
			// 10.
			if(surplusPveTimes > 0 && surplusPveTimes < TipGetTicketInterval)
			{
				enableMultiMopUpNum = surplusPveTimes;
			}
			else
			{
				enableMultiMopUpNum = 10;
			}
            multiMopUpDesc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700624), enableMultiMopUpNum.ToString());
			multiHighMopUpDesc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700625), enableMultiMopUpNum.ToString());
			
			// Add and reset appear only when no attempts are left, and the four mop-up buttons
			// only otherwise. Every one of them is tied to the close button, which is hidden
			// during a run, so a refresh during a run keeps them all hidden.
			btnAdd.SetActive(btnClose.activeSelf && surplusPveTimes <= 0);
			btnResetPveTimes.SetActive(btnClose.activeSelf && btnAdd.activeSelf);
			btnMopUpOne.SetActive(btnClose.activeSelf && !btnAdd.activeSelf);
			btnMopUpTen.SetActive(btnClose.activeSelf && !btnAdd.activeSelf);
			btnHighMopUpOne.SetActive(btnClose.activeSelf && !btnAdd.activeSelf);
			btnHighMopUpTen.SetActive(btnClose.activeSelf && !btnAdd.activeSelf);
			
			showNormalObj.SetActive(btnMopUpOne.activeSelf);
			showHighObj.SetActive(btnHighMopUpOne.activeSelf);

			//计算券数显示
			curTicketNumPerTime = level.raidsTicketNum;
			if (curTicketNumPerTime <= 0)
				curTicketNumPerTime = 1;
			
			ticketPerTime.text = "X" + curTicketNumPerTime;
			//显示时钳制
			int showRestEnable = surplusPveTimes;
			// The multi-ticket label uses the same clamp. With 3 attempts left and 2 tickets each
			// it shows "X6"; with 0 or 15 left it shows "X20".
			if (showRestEnable <= 0 || showRestEnable > TipGetTicketInterval)
				showRestEnable = TipGetTicketInterval;
			ticketMutiTimes.text = "X" + (curTicketNumPerTime*showRestEnable);
			tdrStruct.ResGlobalCfg highcfg = FTableMgr.Instance.globalCfg.FindRecord((int)SpecialGlobalCfgId.GLOBAL_SWEEP_ONETICKE_TIMES);
			if (highcfg!= null)
			{
				// The high-mode multiplier only counts when it is above 1. For example, a
				// multiplier of 3 at 2 tickets shows "X6" for one run. Otherwise the two high
				// labels keep their previous text.
				if (highcfg.iValue > 1)
				{
					ticketHighPerTime.text = "X" + (curTicketNumPerTime * highcfg.iValue);
					ticketHighMutiTimes.text = "X" + (curTicketNumPerTime * showRestEnable * highcfg.iValue); 
				}
			}
			
			
            //加速按钮
			tdrStruct.ResGlobalCfg vipCfg = FTableMgr.Instance.globalCfg.FindRecord((int)SpecialGlobalCfgId.GLOBAL_QUICK_MIPU);
			UIButton btn = btnSpeedUp.GetComponent<UIButton>();
			// The skip button shows whenever its config exists. Below the required VIP level it is
			// only grayed, and OnBtnSpeedUp then answers the click with a tip.
			if ((btn != null) && (vipCfg != null))
			{
				btnSpeedUp.SetActive(true);
				if(vipCfg.iValue > FGlobalPlayerData.Instance.VipLevel)
				{
					btn.defaultColor = Color.gray;
					btn.UpdateColor(true, true);
				}
				else
				{
					btn.defaultColor = Color.white;
					btn.UpdateColor(true, true);
				}
			}
			else
			{
				btnSpeedUp.SetActive(false);
			}
			RefreshMopUpTicket();
		}
	}
	//动态刷新扫荡券数
	public void RefreshMopUpTicket()
	{
        // The cached count is what MopUpPrepare checks against. Counts above 999 show as "999+".
        mopUpTicketNum = StorageModule.Instance.GetItemCount((int)GlobalCfgItemId.ItemId_MopUp);
		string ticketText = string.Empty;
		if (mopUpTicketNum > 999)
			ticketText = "999+"; 
		else 
			ticketText = mopUpTicketNum.ToString();
		mopUpTicket.text = ticketText;
	}

    private void OnCheckIsRecharge(bool isTrue)
    {
        // A confirmed prompt opens the recharge state, unless the CDN config has Android payment
        // switched off, in which case only a tip shows.
        if (isTrue)
        {
            if (!GMSDK.Instance.cdnConfig.allowAndroidPayment)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED, 2);
                return;
            }

            FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "MopUpVipLow");
        }
    }

    private void OnCheckIsShoping(bool isTrue)
    {
        // A confirmed prompt opens the consumables tab of the shop.
        if (isTrue)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum);
        }
    }

    //扫荡前的准备工作
    void MopUpPrepare(int cnt, bool high = false)
    {
		//判读是否达到购买扫荡券的vip等级
		if(cnt > 1)
		{
			// Only multi mop-ups are gated on GLOBAL_RAIDS_VIP. If that config entry is missing
			// they are blocked outright; below the level the player is offered a recharge.
			tdrStruct.ResGlobalCfg vipCfg = FTableMgr.Instance.globalCfg.FindRecord((short)SpecialGlobalCfgId.GLOBAL_RAIDS_VIP);
	        if (vipCfg == null)
	        {
	            return;
	        }
	        if (vipCfg.iValue > FGlobalPlayerData.Instance.VipLevel)
	        {
				int vipLevel2 = vipCfg.iValue;
	            string msg = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.MOPUP_VIP_LOWER), vipLevel2);
                FPopMsgMgr.Instance.Show(msg, POPMSG_TYPE.OK_NO, null, OnCheckIsRecharge, FTableMgr.Instance.GetPopMsgStr(154), null);
	            return;
	        }
		}
		
		if (level == null)
		{
			return;
		}
		// Attempts are re-read here, so a single run needs at least 1 left and a run of 10 needs
		// at least 10.
		surplusPveTimes = FGameRoot.Instance.levelMgr.GetSuplusLevelTimes(level.subLevelId);	
		if (surplusPveTimes < cnt)
		{
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700052), POPMSG_TYPE.OK);
			return;
		}
		
		//首先检测扫荡券是券是否够
		int curTicketNum = cnt * curTicketNumPerTime;//每次扫荡消耗的券数
        // High mode multiplies the cost. For example, 10 runs at 2 tickets each with a multiplier
        // of 3 need 60 tickets.
        if(high)
        {
            tdrStruct.ResGlobalCfg highCfg = FTableMgr.Instance.globalCfg.FindRecord((int)SpecialGlobalCfgId.GLOBAL_SWEEP_ONETICKE_TIMES);
            if(highCfg != null)
            {
                if (highCfg.iValue > 1)
                {
                    curTicketNum = curTicketNum * highCfg.iValue;
                }
            }
        }
        // This compares against the count cached by RefreshMopUpTicket. When short, and
        // businessMgr.CheckMopUpTicket returns false, it offers a recharge if a next VIP tier
        // exists and shows a plain tip if not. Either way no request is sent.
        if (mopUpTicketNum < curTicketNum)
        {
			if(!FGameRoot.Instance.businessMgr.CheckMopUpTicket())
			{
	            tdrStruct.ResVipCfg vip = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel + 1);
	            if (vip != null)
	            {
	                FPopMsgMgr.Instance.Show((int)EPOPMSG_TYPE.MsgBoxTipIsRecharge, POPMSG_TYPE.OK_NO, null, OnCheckIsRecharge, FTableMgr.Instance.GetPopMsgStr(154), null);
	            }
	            else
	            {
	                FPopMsgMgr.Instance.Show((int)EPOPMSG_TYPE.MsgBoxSweepTick, POPMSG_TYPE.OK);
	            }
			}
			
            return;
        }
		
		FGlobalMiscData.Instance.BeaconUploadVigorType = "MopUp";
        // The power check covers all runs, for example 6 power times 10 runs needs 60.
        if (FFrontEndHUD.Instance.leftTopPanel == null || FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(level.power * cnt) == false)
        {
            return;
        }

        // The count and mode are stored because the storage-full prompt resumes the request later
        // in OnCheckIsStorageFullCall.
        if (StorageModule.Instance.IsAnyStorageFull())
        {
            mopUpNum = cnt;
            isHigh = high;
            FPopMsgMgr.Instance.Show((int)EPOPMSG_TYPE.MsgBoxTipStorageFull, POPMSG_TYPE.OK_NO, string.Empty, OnCheckIsStorageFullCall, FTableMgr.Instance.GetPopMsgStr(328), FTableMgr.Instance.GetPopMsgStr(208));
            return;
        }
		// The pop-up UI manager stays disabled until HandleNoneProgress or Hide enables it again.
		FGameRoot.Instance.popUIMgr.Disable();
        FGameRoot.Instance.levelMgr.HandleMopUpReq(cnt, level.subLevelId, high);
    }

    protected void OnCheckIsStorageFullCall(bool isConfirm)
    {
       // Confirming sends the request kept from MopUpPrepare. Declining opens the storage screen
       // so space can be freed.
       if (isConfirm)
       {
            FGameRoot.Instance.popUIMgr.Disable();
           FGameRoot.Instance.levelMgr.HandleMopUpReq(mopUpNum, level.subLevelId, isHigh);
       }
       else
       {
           StorageStatePare storageStatePara = new StorageStatePare();
           storageStatePara.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
           FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), storageStatePara);
       }
    }


    /// <summary>
    /// These hold MopUpPrepare's arguments across the storage-full prompt.
    /// </summary>
    private int mopUpNum = 0;
    private bool isHigh = false;
    //扫荡开始
    public void StartMopUp(int mopUpCount = 1)
    {
		// hasMopUped makes OnBtnCloseClick send the activity checks.
		hasMopUped = true;
		
        this.mopUpCount = mopUpCount;

        // No more than 10 results are revealed one at a time, although listProgress below gets a
        // row for every result.
        if (this.mopUpCount > 10)
        {
            this.mopUpCount = 10;
        }
		
        progress = MopUpProgress.Start;
		curResultIndex = 0;
        progressVoiceCnt = 1;
		
		btnClose.SetActive(false);
		// The scroll view is disabled so it can't be dragged during the run.
		// BindDataSourceCallBack and HandleNoneProgress also read this disabled state as the sign
		// that a run is still being shown.
		svPgres.scrollView.Press(true);
		svPgres.scrollView.enabled = false;
		
        isStartMopUp = true;
		//前面掉落的扫荡
        listMopUpResult = FGameRoot.Instance.levelMgr.listMopUpResult;

        listProgress.Clear();
        // For 3 results the keys are [1, 1, 1, 2].
        for (int i = 0; i < listMopUpResult.Count; i++)
        {
            listProgress.Add(1);
        }
        listProgress.Add(2);

        svPgres.ClearItems();
        // The view is moved back by one result row height, and each ShowResult tween moves it
        // forward by the same amount.
        svPgres.MoveScrollView(-itemHeight[1]);
		
		btnAdd.SetActive(false);
		btnClose.SetActive(false);
		btnMopUpOne.SetActive(false);
		btnMopUpTen.SetActive(false);
		btnHighMopUpOne.SetActive(false);
		btnHighMopUpTen.SetActive(false);
		
		showNormalObj.SetActive(btnMopUpOne.activeSelf);
		showHighObj.SetActive(btnHighMopUpOne.activeSelf);

        mopUpTicket.transform.parent.gameObject.SetActive(false);
        voiceSubTitle.transform.parent.gameObject.SetActive(true);
		voiceSubTitle.text = string.Empty;
		
    }

    private void HandleMopUpProgress()
    {
        // For example, ShowResult sets showCD to 1, so rows appear roughly one real second apart.
        if (showCD < 0)
        {
            switch (progress)
            {
                    //开始的语音展示
                case MopUpProgress.Start:
                    ShowStartVoice();
                    break;
                    //中途语音出现
                case MopUpProgress.ProgressVoice:
                    ShowProgressVoice();
                    break;
                    //逐条显示扫荡结果
                case MopUpProgress.ProgressResult:
                    ShowResult();
                    break;
                    //结尾语音展示
                case MopUpProgress.EndVoice:
                    ShowEndVoice();
                    break;
                    //展示最终的结果
                case MopUpProgress.End:
                    ShowFinish();
                    break;
                    //之后处理信令回来成功的结果
                case MopUpProgress.None:
                    HandleNoneProgress();
                    break;
            }
        }
        showCD -= RealTime.deltaTime;
    }

    //开始的语音展示
    private void ShowStartVoice()
    {
        // Type 1 is the start voice; ShowVoice sets the wait from the clip's length.
        tdrStruct.ResMopUpVoiceCfg cfg = GetVoice(1);
        if (cfg != null)
        {
            ShowVoice(cfg);
        }

        progress = MopUpProgress.ProgressResult;
    }
    //中途的语音展示
    private void ShowProgressVoice()
    {
        // The mid voice needs more than 6 rows and fires when curResultIndex + 1 equals half of
        // mopUpCount. For 10 that is after the fourth row, and for 7 after the second. Its isCD of
        // false keeps showCD at 0, so the reveal is not delayed.
        showCD = 0;
        if (mopUpCount > 6 && curResultIndex + 1 == mopUpCount / 2 && progressVoiceCnt > 0)
        {
            tdrStruct.ResMopUpVoiceCfg cfg = GetVoice(2);
            if (cfg != null)
            {
                ShowVoice(cfg, false);
            }
            --progressVoiceCnt;
        }

        progress = MopUpProgress.ProgressResult;
    }

    //结尾的语音展示
    private void ShowEndVoice()
    {
        // Type 3 is the end voice; afterwards the End step reveals the final row.
        tdrStruct.ResMopUpVoiceCfg cfg = GetVoice(3);

        if (cfg != null)
        {
            ShowVoice(cfg);
        }

        progress = MopUpProgress.End;
    }
    //通过类型取随机的语音
    private tdrStruct.ResMopUpVoiceCfg GetVoice(int type)
    {
        // Returns a random entry from levelMgr's list for the type, or null when the type has no
        // entry.
        if (FGameRoot.Instance.levelMgr.dicMopUpVoice.ContainsKey(type))
        {
            List<tdrStruct.ResMopUpVoiceCfg> list = FGameRoot.Instance.levelMgr.dicMopUpVoice[type];
            int idx = Random.Range(0, list.Count);
            return list[idx];
        }
        return null;
    }
    
    private void AnimMoveScrollView()
    {
        if (tweenOffset > 0)
        {
            // At 60 frames per second a 240 pixel tween moves about 13 pixels a frame and takes
            // about 0.3 seconds; the last step is cut to what remains.
            float offset = 800 * RealTime.deltaTime;
            if (tweenOffset > offset)
            {
                tweenOffset -= offset;
            }
            else
            {
                offset = tweenOffset;
                tweenOffset = 0;
            }
            svPgres.MoveScrollView(offset);
        }
    }

    private float PlaySound(string fileName)
    {
        // Returns the played clip's length in seconds, or 0 when the name is null or nothing
        // loads, so a missing voice adds no wait.
        if (fileName != null)
        {
            if (audioClip != null)
            {
                Resources.UnloadAsset(audioClip);
                audioClip = null;
            }
            
            FLoadReq req = FResourceMgr.CreateLoadReq(fileName, ELoadResType.Default, null, null);  
            FResourceMgr.Instance.Load(req, false);
            if (req != null && req.asset != null)
            {
                NGUITools.PlaySound(audioClip = req.asset as AudioClip);
                return audioClip.length;
            }
        }
        return 0;
    }

    //显示结果
    private void ShowResult()
    {
        // The first step binds the data source. Every step then lets the view update and scrolls
        // one result row.
        if (curResultIndex == 0)
        {
            svPgres.BindDataSource(listProgress.Count, BindDataSourceCallBack, GetKeyCallBack);
        }
        svPgres.EnableUpdate = true;
        tweenOffset = itemHeight[1];

        curResultIndex++;
        // After mopUpCount rows the run moves to the end voice; otherwise it passes through the
        // mid-voice check.
        if (curResultIndex >= mopUpCount)
        {
            progress = MopUpProgress.EndVoice;
        }
        else
        {
            progress = MopUpProgress.ProgressVoice;
        }
        showCD = 1;
    }

    private void ShowFinish()
    {
        svPgres.EnableUpdate = true;
        // Scrolls the height of the final row and switches to None. The wait of 1 means
        // HandleNoneProgress wraps up about a second later.
        tweenOffset = itemHeight[2];

        progress = MopUpProgress.None;
        showCD = 1;
    }

	//显示语音
    private void ShowVoice(tdrStruct.ResMopUpVoiceCfg cfg, bool isCD = true)
    {
        // The next step starts 0.7 seconds before the clip ends; with no clip, showCD becomes -0.7
        // and the next frame proceeds. The mid voice passes isCD false, which sets the wait to 0.
        voiceSubTitle.text = FTableMgr.BytesToString(ref cfg.szDesc);
        showCD = PlaySound(FTableMgr.BytesToString(ref cfg.szFileName));
        if (isCD)
        {
            showCD -= 0.7f;
        }
        else
        {
            showCD = 0;
        }
	}

    void BindDataSourceCallBack(Transform trans, int index)
    {
        // Only key 1 rows with a matching result are filled; the final row gets no data here.
        FMopUpItem mopUpItem = trans.GetComponent<FMopUpItem>();
        if (mopUpItem == null || index >= listProgress.Count)
        {
            return;
        }
		//显示掉落的道具
        if (listProgress[index] == 1 && index < listMopUpResult.Count)
        {
            mopUpItem.title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(330), (index + 1).ToString());
            for (int i = 0; i < mopUpItem.items.Length; i++)
            {
                mopUpItem.items[i].gameObject.SetActive(false);
            }
            CSUpdateRoleData data = listMopUpResult[index];
            mopUpItem.gold.text = data.iGold.ToString();
            mopUpItem.exp.text = data.iExp.ToString();

            // Weapons fill the slots first and added props take the rest. With 6 slots, 4 weapons
            // and 3 props, the props go into slots 4 and 5 and the third prop is not shown.
            int count = Mathf.Min(mopUpItem.items.Length, data.iWeaponCount);
            for (int i = 0; i < count; i++)
            {
                mopUpItem.items[i].SetData(data.astWeapons[i].iResId, 0, 1, 0,data.astWeapons[i].bQuality);
            }

            int goIdx = count;
            count = Mathf.Min(mopUpItem.items.Length, data.iAddPropNum);
            for (int i = 0; i < count; i++)
            {
                if (goIdx >= mopUpItem.items.Length)
                {
                    break;
                }
                mopUpItem.items[goIdx].SetData(data.astAddPropItems[i].wResID, 0, data.astAddPropItems[i].wNum, 0);
                goIdx++;
            }
        }

        //处理之前的语音
        if (isStartMopUp)
        {
            // During the run each bind switches EnableUpdate off and resets the row's delayed
            // sound; ShowResult and ShowFinish switch updates back on at each step. Once the run
            // is over, bound rows stop their sound instead.
            if (!svPgres.scrollView.enabled)
            {
                svPgres.EnableUpdate = false;
                FSoundDelay voice = mopUpItem.GetComponent<FSoundDelay>();
                if (voice)
                {
                    voice.Reset();
                }
            }
        }
        else
        {
            FSoundDelay voice = mopUpItem.GetComponent<FSoundDelay>();
            if (voice)
            {
                voice.Stop();
            }
        }
    }
	
	int GetKeyCallBack(int index)
    {
        // The key returned, 1 or 2, identifies the row type from listProgress.
        return listProgress[index];
    }

    void HandleNoneProgress()
    {
        // Re-enabling the scroll view marks the run as finished, and isStartMopUp stops Update
        // from calling this again. Unlike RefreshMopUpInfo, the buttons here are not tied to the
        // close button, because close is shown here. They use the cached surplusPveTimes.
        if (!svPgres.scrollView.enabled)
        {
            isStartMopUp = false;
            svPgres.EnableUpdate = true;
            svPgres.scrollView.enabled = true;

			FGameRoot.Instance.popUIMgr.Enable();
			FGameRoot.Instance.popUIMgr.Update();
			
            btnAdd.SetActive((surplusPveTimes <= 0));
            btnClose.SetActive(true);
            btnMopUpOne.SetActive(!btnAdd.activeSelf);
            btnMopUpTen.SetActive(!btnAdd.activeSelf);
            btnHighMopUpOne.SetActive(!btnAdd.activeSelf);
            btnHighMopUpTen.SetActive(!btnAdd.activeSelf);
            
			showNormalObj.SetActive(btnMopUpOne.activeSelf);
			showHighObj.SetActive(btnHighMopUpOne.activeSelf);
			
			btnResetPveTimes.SetActive(btnAdd.activeSelf);
            mopUpTicket.transform.parent.gameObject.SetActive(true);
            voiceSubTitle.transform.parent.gameObject.SetActive(false);
        }
    }

	#region 扫荡券数显示避免数据跳变，定时刷新
	
	private void RefreshTicketInDelayInterval()
	{		
		// Counts frames, not time. The ticket label is re-read on every tenth frame, which keeps
		// the shown number from flickering as the count changes.
		if (refreshTicketDelay > 0)
        {
            refreshTicketDelay--;
            if (refreshTicketDelay <= 0)
            {
                refreshTicketDelay = TipGetTicketInterval;
                RefreshMopUpTicket();
            }
        }
	}
	
	#endregion

}
