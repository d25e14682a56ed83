/*
 * Drives the matchmaking wait screen for PVP and team PVE. Show stores the match type and
 * activates the object; OnEnable uses the type to set the LM and bounty flags, resets the timers,
 * starts looping music and fills in the mode labels. Events then steer the screen: each cancel or
 * error leads to Leave, while a match-found event hides the cancel button and starts a 20-second
 * timeout that Update turns into a forced leave. A manual cancel sends leave requests and gives
 * the server two seconds before Update disconnects and leaves anyway.
 */
using tsf4g_tdr_csharp;
using UnityEngine;

public class FPVPMatchingLayer : MonoBehaviour, IEventListener
{

    public UILabel lblMessage;             //消息标签
    public UILabel ModeName;	           //比赛模式
    public UILabel WaitingTime;
    public UILabel ExpectedWaitTime;
    const float MATCH_TIME_OUT_DURATION = 37f;   //匹配超时时间 37秒
    /// <summary>
    /// Grace period after a manual cancel before Update forces a disconnect.
    /// </summary>
    const float MATCH_TIME_OUT_FORCE_DELAY = 2f; //超时强制离开时间 2秒
    /// <summary>
    /// Set by OnClickCanel and cleared in OnEnable and OnDisable. While it is true,
    /// CheckIsLeftSearching resends the cancel and Update watches forceLeaveTime.
    /// </summary>
    bool isCanceling = false;              //是否在取消匹配
    float matchStartTime;                  //匹配开始时间
    float lastUpdateTime;             
    float refreshInterval = 1.0f;          //刷新的时间
    public float soundTime;
    public AudioClip loopsound;
    public AudioClip loopbgm;
    /// <summary>
    /// Deadline set by EnterWaitState, 20 seconds after the match-found event.
    /// </summary>
    float timeOutTime;
    float forceLeaveTime;
    /// <summary>
    /// Latch that makes the timeout leave and its popup fire only once; it is reset in OnEnable.
    /// </summary>
    public bool IsShowTimeOutBox = false;
    public GameObject CancleButton; 
    public bool IsInTimeOutState = false; //是否超时状态
    /// <summary>
    /// Set by Show before activation so OnEnable can read it; OnDisable puts it back to Normal.
    /// </summary>
    private MatchType matchType = MatchType.Normal;

	public GameObject pvpObject;
	public GameObject pveObject;

	public GameObject standingModeObject;
	public GameObject freemoveModeObject;

    /// <summary>
    /// 表示单排几人 1，2，3，4，5
    /// </summary>
    public GameObject[] ModeVList;

	public UILabel pveLevelNameLabel;
	public UILabel pveLevelModeLabel;

	/// <summary>
	/// Every cancel or error key, including a team PVE member cancelling, closes the layer through
	/// Leave. Unhandled keys are logged, and the method always returns false.
	/// </summary>
	bool IEventListener.OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
			case FEventDefine.GE_PVP_MATCH_CANCEL:
			case FEventDefine.GE_PVP_MATCH_ERR_PENALTY:
			case FEventDefine.GE_PVP_MATCH_ERR_CD:
			case FEventDefine.GE_PVP_MATCH_ERR_GLOW:
			case FEventDefine.GE_PVP_MATCH_ERR_GMOBILE:
			case FEventDefine.GE_PVP_MATCH_ERR_UNKNOW:
		    case FEventDefine.GE_TEAMPVE_MEMBER_CANCEL:
        {
			Leave();
        }
		break;
		case FEventDefine.GE_PVP_MATCH_OK:
		{
			//匹配成功隐藏取消按钮
			EnterWaitState(); 
		}
		break;
        case FEventDefine.GE_TEAMPVE_CREAT_INVITE:
        {
            TeamPVECancle();
        }
        break;
		default:
			FDebug.Log(" PVPMatchlayer Unsolved key=" + key);
			break;
		}
		return false;
	}

	private void Awake()
	{
		// Registers with the front-end HUD and subscribes before hiding itself, so events keep
		// arriving while the layer is inactive; they are only detached in OnDestroy.
		FFrontEndHUD.Instance.PVPMatchingLayer = this;
		AttachEvent();
		gameObject.SetActive(false);
	}
	void OnDestroy()
	{
		DetachEvent();
		if(FFrontEndHUD.Instance!=null)
			FFrontEndHUD.Instance.PVPMatchingLayer = null;
	}

    /// <summary>
    /// matchType has to be set before SetActive, because activation runs OnEnable, which reads it.
    /// </summary>
    public void Show(MatchType type = MatchType.Normal)
    {
        matchType = type;
        gameObject.SetActive(true);
    }
	void OnEnable()
	{
        if (FCompetitionMgr.Instance)
        {
            FCompetitionMgr.Instance.isLMMode = matchType == MatchType.LM;
        }

        if ( FBountyMgr.Instance )
        {
            FBountyMgr.Instance.isBountyMode = (matchType == MatchType.Bounty);
        }
        // Every activation resets the cancel and timeout state and restarts the wait clock from
        // now.
        isCanceling = false;
		IsInTimeOutState = false;
		matchStartTime = Time.time;
		IsShowTimeOutBox = false;
		CancleButton.SetActive(true);
		FFrontEndHUD.Instance.backgroundmusic.PlayOtherBGMusic(loopbgm);
		// The first loop sound plays 10 seconds after the layer opens, then every 10 seconds from
		// Update.
		soundTime = Time.time + 10;
		pvpObject.SetActive(false);
		pveObject.SetActive(false);
		if(FGlobalMiscData.Instance.IsPVPMode()){
			pvpObject.SetActive(true);
			UpdatePVPShow();
		}
		else{
			pveObject.SetActive(true);
			// PVE shows the level name from the sub-level table for the current map. A missing
			// record is logged, and the labels keep their old text.
			var semap = FTableMgr.Instance.subLevelDescTable.FindRecord(FTeamPVEMgr.Instance.curMapID);
			if(semap == null){
				FDebug.LogError("ResSubLevelDesc is null in OnEnable FPVPMatchingLayer,mapID is" + FTeamPVEMgr.Instance.curMapID);
			}
			else{
				if(pveLevelNameLabel != null){
					pveLevelNameLabel.text = FTableMgr.BytesToString(ref semap.szName);
				}
				if(pveLevelModeLabel != null){
					pveLevelModeLabel.text = FTeamPVEMgr.Instance.GetModeStringByMode(FTeamPVEMgr.Instance.curHardType);
				}
			}
		}

        // Closes what must not stay up during matchmaking: the weapon display material, the PVP
        // invite panel and the team PVE invite panel.
        if( null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance._fightPrepare )
        {
            FFrontEndHUD.Instance.fightPrepare.CloseWeaponShowMat();
        }
        //组队匹配时需要关闭发起PvpInvite菜单
        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance._PVPInviteFriendPanel)
        {
            FFrontEndHUD.Instance._PVPInviteFriendPanel.gameObject.SetActive(false);
        }
        
        //组队PVE匹配的过程需要关闭TeamPVEInvite菜单
		if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance._pveTeamInvitePanel)
		{
		    FFrontEndHUD.Instance._pveTeamInvitePanel.gameObject.SetActive(false);
		}
    }

	void OnDisable()
    {
        // Clearing the type here means a later SetActive(true) without Show opens as a Normal
        // match.
        matchType = MatchType.Normal;
        isCanceling = false;
        IsInTimeOutState = false;
		if(FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.backgroundmusic != null){
			FFrontEndHUD.Instance.backgroundmusic.PlayBGMusic();
		}

        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance._fightPrepare )
        {
            FFrontEndHUD.Instance.fightPrepare.RestoreWeaponShowMat();
        }
	}

	public void TimeoutFunc(bool isconfirm)
	{
        // The leave request is only sent while the match connection is up; the team PVE cancel is
        // sent either way before closing.
        if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connected)
        {
            FPVPManger.Instance.JoinManager.SendLeaveMatchReq();
        }

        FTeamPVEMgr.Instance.NetDataMgr.SendCancleMatch();
        Leave();
    }

	// Update is called once per frame
	void Update()
	{
		// Add the time since Update was last called to the timer.
		if (Time.time > lastUpdateTime + refreshInterval)
		{
			lastUpdateTime = Time.time;  
			// Elapsed wait is shown as m:ss and refreshed once per refreshInterval: 75 s reads
			// 1:15, and 605 s reads 10:05.
			int waitTime = (int)(Time.time - matchStartTime);
			int minute = waitTime / 60;
			int second = waitTime % 60;
			WaitingTime.text = string.Format("{0:D1}:{1:D2}", minute, second);
		}

		if(Time.time >= soundTime)
		{
			soundTime = Time.time + 10;
			if(FGlobalMiscData.IsPlaySound){
				NGUITools.PlaySound(loopsound);	
			}
		}

		if(IsInTimeOutState)
		{
			// After a match is found, once the 20-second deadline passes the layer leaves and
			// shows a tip; IsShowTimeOutBox keeps this to a single run.
			if(timeOutTime < Time.time)
			{
				if(!IsShowTimeOutBox)
				{
					IsShowTimeOutBox = true;
                    TimeoutFunc(true);
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700060), 2f, 0, 0);
				}
			}
		}

		// A cancel that has not closed the layer within two seconds ends with a direct disconnect
		// and Leave.
		if (isCanceling && forceLeaveTime < Time.time)
		{
            FPVPManger.Instance.JoinManager.DisconnectPVPServer();
			Leave();
		}
	}

	public void Leave()
	{
		// Leave can arrive from several events and timers. The active check makes later calls do
		// nothing, and deactivating here runs OnDisable, which resets the match state.
		if (!gameObject.activeSelf) return;
		gameObject.SetActive(false);

		// 邀请状态下离开时退出当前状态并重置组队数据
        if (FPVPJoinManager.DISABLE_TEAM_INVITE_OPTIMIZE)
        {
            // Only when DISABLE_TEAM_INVITE_OPTIMIZE is set: a player in a PVP or team PVE invite
            // whose match state is beyond NONE exits the front-end state and has team PVE data
            // reset.
            if (FPVPManger.Instance.InviteMgr.IsInPvpInvite() || FTeamPVEMgr.Instance.IsInTeamPVEInvite)
            {
                if (FPVPManger.Instance.PlayerState > EMatchPlayerState.MATCH_PLAYER_STATE_NONE)
                {
                    FFEStateManager.Instance.ExitState();
                    FTeamPVEMgr.Instance.ResetData();
                }
            }
        }

		// PVP data is reset on every leave, and the PVP server link is dropped if it is still
		// connected.
		FPVPManger.Instance.ResetPvpData(false,false);
        if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connected)
        {
            FPVPManger.Instance.JoinManager.DisconnectPVPServer();
        }
	}

    /// <summary>
    /// LM and bounty matches hand the cancel to their own managers and return at once. Otherwise it
    /// sends the leave request (when connected) and the team PVE cancel, resends the cancel a
    /// second later if still cancelling, and arms a forced exit two seconds after the first click.
    /// </summary>
    public void OnClickCanel()
    {
        //LM比赛取消匹配
        if (FCompetitionMgr.Instance.isLMMode)
        {
            FCompetitionMgr.Instance.HandleMatchCompetitionReq(false);
            return;
        }

        if(FBountyMgr.Instance.isBountyMode)
        {
            FBountyMgr.Instance.HandleCancelBountyMatchReq();
            return;
        }

        //立即取消匹配
		if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connected)
		{
			FPVPManger.Instance.JoinManager.SendLeaveMatchReq();
		}
        FTeamPVEMgr.Instance.NetDataMgr.SendCancleMatch();

		Invoke("CheckIsLeftSearching", 1f);
		
		// The deadline is only set on the first click, so pressing cancel again does not push the
		// forced leave back.
		if (!isCanceling)
		{
			forceLeaveTime = Time.time + MATCH_TIME_OUT_FORCE_DELAY;
		}
		isCanceling = true;
	}

	/// <summary>
	/// Runs one second after a cancel click and resends the team PVE cancel only while isCanceling
	/// is still true; OnEnable and OnDisable both clear it.
	/// </summary>
	private void CheckIsLeftSearching()
	{
		if (isCanceling)
		{
			FTeamPVEMgr.Instance.NetDataMgr.SendCancleMatch();
		}
	}


	/// <summary>
	/// Subscribes through AttachListenerNow to every key handled in OnFireEvent. DetachEvent
	/// removes the same list, so a new key belongs in both.
	/// </summary>
	public virtual void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_CANCEL);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_PENALTY);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_CD);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_GLOW);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_GMOBILE);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_UNKNOW);

		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_PVP_MATCH_OK);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_TEAMPVE_CREAT_INVITE);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GE_TEAMPVE_MEMBER_CANCEL);
	}

	public virtual void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_CANCEL);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_PENALTY);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_CD);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_GLOW);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_GMOBILE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_ERR_UNKNOW);

		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_PVP_MATCH_OK);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_TEAMPVE_CREAT_INVITE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GE_TEAMPVE_MEMBER_CANCEL);
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	/// <summary>
	/// Called when a match is found. It arms the 20-second timeout that Update watches and hides
	/// the cancel button, so the player can no longer cancel by hand.
	/// </summary>
	public void EnterWaitState()
	{
		IsInTimeOutState = true;  //等待20秒
		timeOutTime = Time.time + 20;
		if(CancleButton != null)
		{
			CancleButton.SetActive(false);	
		}
    }

	/// <summary>
	/// Exactly one of the standing and free-move objects ends up visible, and its UILabel, if it
	/// has one, gets the mode name.
	/// </summary>
	public void UpdatePVPShow()
	{
		standingModeObject.SetActive(false);
		freemoveModeObject.SetActive(false);
		UILabel modeNameLabel = null;
		if(FPVPManger.Instance.IsNowModeStandingMode()){
			standingModeObject.SetActive(true);
			modeNameLabel = standingModeObject.GetComponent<UILabel>();
		}
		else{
			freemoveModeObject.SetActive(true);
			modeNameLabel = freemoveModeObject.GetComponent<UILabel>();
		}
		if(modeNameLabel != null){
			modeNameLabel.text = FPVPManger.Instance.GetModeName();
		}
        
		for (int i = 0; i < ModeVList.Length; i++)
		{
			ModeVList[i].SetActive(false);
		}

        // The player count is 1-based: 3 enables ModeVList[2]. A count of 0 or less, or beyond the
        // array, leaves every entry hidden.
        int index = FPVPManger.Instance.GetSingleMaxPlayerNum(FPVPManger.Instance.roomType);
        if(index <= 0 || index -1 >= ModeVList.Length)
        {
            return;
        }

        ModeVList[index - 1].SetActive(true);
	}

    /// <summary>
    /// Reaction to GE_TEAMPVE_CREAT_INVITE; it simply closes the layer through Leave.
    /// </summary>
    public void TeamPVECancle()
    {
        Leave();
    }
}
