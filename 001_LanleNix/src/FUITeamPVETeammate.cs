/*
 * Maintains one teammate's row in the team PVE HUD. InitData and RefreshData take a simulate ID,
 * fetch the teammate record from TeamPVEBotMgr and its pawn from MatchMsgDispatcher, then refresh
 * avatar, state panels, voice icon, HP slider, network icon and score or damage label in that
 * order. RefreshState shows only the current state's panels, Update mirrors the revive timer and
 * animates the speaking icon, and the revive and mute buttons check coins or a one-second throttle
 * before sending. A tutorial finger under the revive panel is gated by a stored counter and a
 * cooldown flag in FGlobalMiscData.
 */
using System;
using UnityEngine;
using protocol;

public class FUITeamPVETeammate : MonoBehaviour
{
    /// <summary>
    /// 取消使用点击教学手指的时间秒
    /// </summary>
    private const float CANCEL_RELIVE_TEAMMATE_USE_FINGER_DELAY = 3f;

    #region UIDefine
    /// <summary>
    /// Voip_State_Speaking is frame 0 of the icon_speaking_0..2 cycle that Update builds by
    /// concatenation, so all three frames must exist in the atlas.
    /// </summary>
    public const string Voip_State_Normal = "icon_null";
    public const string Voip_State_Forbid_Speak = "icon_nospeak";
    public const string Voip_State_Shutdown = "icon_broken";
    public const string Voip_State_Speaking = "icon_speaking_0";

	/// <summary>
	/// SetNetStateIcon uses the Wifi set for type 2 and the 3G set for any other non-zero type.
	/// </summary>
	public const string Gray_Wifi_Sprite_Name  = "wifi_huise";
	public const string Red_Wifi_Sprite_Name   = "wifi_hongse";
	public const string Yellow_Wifi_Sprite_Name= "wifi_huangse";
	public const string Green_Wifi_Sprite_Name = "wifi_lvse";
	
	public const string Gray_3G_Sprite_Name    = "yidong_huise";
	public const string Red_3G_Sprite_Name     = "yidong_hongse";
	public const string Yellow_3G_Sprite_Name  = "yidong_huangse";
	public const string Green_3G_Sprite_Name   = "yidong_lvse";
	
	/// <summary>
	/// Current frame (0 to 2) and seconds since the last frame; entering Speaking resets only the
	/// timer, so the cycle resumes from the stored index.
	/// </summary>
	private int speakingIconIdx = 0;
	private float speakingTotalTime = 0.0f;
    #endregion

    #region 客户端基础数据控件
    public UITexture        TextureIcon;                //队友头像
    public GameObject       ObjectReconnection;         //掉线标识
    public GameObject       ObjectDemage;               //正常标识
    public GameObject       ObjectScore;                //正常标识
    public GameObject       ObjectReviveWait;           //待复活标识
    public GameObject       ObjectApplyRevive;          //复活队友标识
    public UISlider         SliderHP;                   //生命值
    public UISlider         SliderDemage;               //伤害值
    public UILabel          LabelScore;                 //战绩积分
    public UILabel          LabelDemage;                //伤害值
    public UILabel          LabelReviveCoin;            //复活花费的金币
    public UILabel          LabelReviveTime;            //剩余的复活时间
    public UISprite         SpriteNetState;             //网络状态

    [Tooltip("正在说话标识")]
    public UISprite TalkingIcon;
    private EVoipState cacheVoipState;
    public EVoipState CacheVoipState
    {
        get { return cacheVoipState; }
        set { cacheVoipState = value; }
    }
    private EVoipState lastVoipState;
    public EVoipState LastVoipState
    {
        get { return lastVoipState; }
    }
    private EVoipState curVoipState;
    public EVoipState CurVoipState
    {
        get { return curVoipState; }
    }

    /// <summary>
    /// Unchanged states return early, so the sprite and MultiTalkMgr are touched only on
    /// transitions. Normal clears and Forbid_Speak sets the speak flag for this GID; Shutdown and
    /// Speaking leave MultiTalkMgr alone.
    /// </summary>
    public void SetVoipState(EVoipState newState)
    {
        if (curVoipState == newState)
            return;

        lastVoipState = curVoipState;
        curVoipState = newState;

        switch (newState)
        {
            case EVoipState.Normal:
                {
                    TalkingIcon.spriteName = Voip_State_Normal;
                    MultiTalkMgr.Instance.SwitchPlayerSpeakState(mPlayerGID, false);
                    break;
                }
            case EVoipState.Forbid_Speak:
                {
                    TalkingIcon.spriteName = Voip_State_Forbid_Speak;
                    MultiTalkMgr.Instance.SwitchPlayerSpeakState(mPlayerGID, true);
                    break;
                }
            case EVoipState.Shutdown:
                {
                    TalkingIcon.spriteName = Voip_State_Shutdown;
                    break;
                }
            case EVoipState.Speaking:
                {
                    TalkingIcon.spriteName = Voip_State_Speaking;
                    speakingTotalTime = 0.0f;
                    break;
                }
            default:
                break;
        }

        // Re-anchors on every voice transition, since RefreshState re-anchors only while the state
        // is Speaking.
        RefreshTalkingState(mCurrentState);
    }
    #endregion

    #region 属性数据
    /// <summary>
    /// Zero means no player yet; RefreshData compares this with the record's ullRole to decide
    /// whether to reload the avatar.
    /// </summary>
    [HideInInspector]
    private UInt64 mPlayerGID = 0;
    private UInt16 mSimulateID = 0;
    public UInt64 PlayerGID
    {
        get { return mPlayerGID; }
    }
    public UInt16 CharactorID
    {
        get { return mSimulateID; }
    }
    #endregion

    #region 状态数据
    private FTeamPVEGameRoleState mCurrentState;
    #endregion

    public Color SelfScoreColor = new Color(0.4f, 0.77f, 0f);

    /// <summary>
    /// Revive time captured when RefreshState enters Revive; this class never lowers it, and
    /// OnBtnReviveClicked refuses while it is zero or less.
    /// </summary>
    private float leftTime;

    /// <summary>
    /// Set only after InitData's first refresh, so that refresh applies its state even when it
    /// equals the default value of mCurrentState.
    /// </summary>
    private bool mInitlized = false;

    public void EnableVoipState(EVoipState state)
    {
        if (TalkingIcon != null)
        {
            TalkingIcon.gameObject.SetActive(true);
            SetVoipState(state);
        }
    }

    public void DisableVoipState()
    {
        if (TalkingIcon != null)
        {
            TalkingIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clearing the GID makes the next RefreshData treat its player as new and reload the avatar;
    /// role and voice state are kept.
    /// </summary>
    public void Reset()
    {
        mPlayerGID = 0;
        mSimulateID = 0;
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        // Polls the record every frame while reviving and writes the label only when the
        // rounded-up value changes; e.g. reviveTime 4.2 shows 5 until it reaches 4.0.
        if (mCurrentState == FTeamPVEGameRoleState.Revive)
        {
            if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null && LabelReviveTime != null)
            {
                FTeamPVEGameRoleInfo teammateInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(mSimulateID);
                if (teammateInfo != null)
                {
                    if (LabelReviveTime.text != Mathf.CeilToInt(teammateInfo.reviveTime).ToString())
                    {
                        LabelReviveTime.text = Mathf.CeilToInt(teammateInfo.reviveTime).ToString();
                    }
                }
            }
        }
		
		// Advances one frame whenever more than 0.5 s of RealTime.deltaTime has built up, wrapping
		// index 2 back to 0.
		if (curVoipState == EVoipState.Speaking)
		{
			speakingTotalTime += RealTime.deltaTime;
			if (speakingTotalTime > 0.5f)
			{
				speakingIconIdx = (speakingIconIdx+1) % 3;
				TalkingIcon.spriteName = "icon_speaking_"+speakingIconIdx;
				speakingTotalTime = 0.0f;
			}
		}
    }

    void Destroy()
    {
        ClearShowTeammaetFigngerCD();
    }

    /// <summary>
    /// Returns without showing the row when TeamPVEBotMgr has no record for the ID.
    /// </summary>
    public void InitData(UInt16 simulateID)
    {
        FTeamPVEGameRoleInfo teammateInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(simulateID);
        if (teammateInfo == null)
        {
            return;
        }
        RefreshData(simulateID);
        mInitlized = true;
        this.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Points TalkingIcon's left and right anchors at the panel shown for the given state; None and
    /// any unlisted state leave the anchors unchanged.
    /// </summary>
    private void RefreshTalkingState(FTeamPVEGameRoleState state)
    {
        Transform anchor = null;
        switch (state)
        {
            case FTeamPVEGameRoleState.Default:
            case FTeamPVEGameRoleState.AllDied:
                anchor = ObjectScore.transform;
                break;
            case FTeamPVEGameRoleState.Demage:
                anchor = ObjectDemage.transform;
                break;
            case FTeamPVEGameRoleState.Revive:
                anchor = ObjectReviveWait.transform;
                break;
            case FTeamPVEGameRoleState.Disconnection:
                anchor = ObjectReconnection.transform;
                break;
            default:
                break;
        }

        if (null != anchor)
        {
            TalkingIcon.leftAnchor.target = anchor;
            TalkingIcon.rightAnchor.target = anchor;
        }
    }

    private void RefreshState(FTeamPVEGameRoleState state)
    {
        if (mInitlized && mCurrentState == state)
        {
            return;
        }
        mCurrentState = state;

        //先隐藏
        if (ObjectReconnection) ObjectReconnection.SetActive(false);
        // Hiding everything first lets the switch below enable only what the state needs; None
        // then hides the avatar again.
        if (ObjectDemage) ObjectDemage.SetActive(false);
        if (ObjectScore) ObjectScore.SetActive(false);
        if (ObjectReviveWait) ObjectReviveWait.SetActive(false);
        if (ObjectApplyRevive)   ObjectApplyRevive.SetActive(false);
        if (TextureIcon) TextureIcon.gameObject.SetActive(true);

        //再对应状态显示特定控件
        switch (state)
        {
            case FTeamPVEGameRoleState.Default:
            case FTeamPVEGameRoleState.AllDied:
                if (ObjectScore) ObjectScore.SetActive(true);
                break;
            case FTeamPVEGameRoleState.Demage:
                if (ObjectDemage) ObjectDemage.SetActive(true);
                break;
            case FTeamPVEGameRoleState.Revive:
                // The configured auto-revive time is only a fallback; the record's reviveTime
                // replaces it inside the LabelReviveCoin branch, so without that label leftTime
                // keeps the configured value.
                leftTime = FGlobalMiscData.Instance.GetTeamPVEAutoReviveTime();
                if (ObjectReviveWait)
				{
					ObjectReviveWait.SetActive(true);
					// Tried only when the wait panel exists, since the tutorial finger is looked
					// up among its children.
					ReliveTeammateToturial(mPlayerGID);
				}
                if (LabelReviveCoin)
                {
                    // Configured cost is a fallback replaced by the record's reviveCount, the same
                    // value OnBtnReviveClicked charges against.
                    int coinNum = FGlobalMiscData.Instance.GetTeamPVEImmNeedRebornCoin(5);
                    if (FGameManager.Instance && FGameManager.Instance.TeamPVEBotMgr)
                    {
                        FTeamPVEGameRoleInfo teammateInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(mSimulateID);
                        if (teammateInfo != null)
                        {
                            coinNum = teammateInfo.reviveCount;
                            leftTime = teammateInfo.reviveTime;
                        }
                    }
                    LabelReviveCoin.text = coinNum.ToString();
                }
                if (ObjectApplyRevive)
                {
                    ObjectApplyRevive.SetActive(true);
                }
                break;
            case FTeamPVEGameRoleState.Disconnection:
                if (ObjectReconnection) ObjectReconnection.SetActive(true);
                break;
            case FTeamPVEGameRoleState.None:
                if (TextureIcon)    TextureIcon.gameObject.SetActive(false);
                break;
        }

        // Only while speaking does the icon follow the new panel here; otherwise the next
        // SetVoipState re-anchors it.
        if (curVoipState == EVoipState.Speaking)
        {
            RefreshTalkingState(mCurrentState);
        }
    }
	
	/// <summary>
	/// Skipped on the local player's own row. The count is written back plus one before the finger
	/// shows, so it is offered only while the stored count reads below 3; exceptions are logged so
	/// RefreshState carries on.
	/// </summary>
	private void ReliveTeammateToturial(UInt64 playerId)
	{
		if (playerId == FGlobalPlayerData.Instance.PlayerGid) return;
		
		if (null == ObjectReviveWait)
		{
			return;
		}
		
		try
		{
			int reliveTeammateTutorialTimes = FGlobalMiscData.Instance.GetTeamPVEReliveTeammateTutorialTimes();
			if (reliveTeammateTutorialTimes < 3)
			{
				FGlobalMiscData.Instance.SetUserSvrDataDic(((int)SvrDataType.TeamPveReliveTeammateTutorial).ToString(), reliveTeammateTutorialTimes + 1);
				ShowReliveTeammateFingle();
			}			
		}
		catch(Exception e)
		{
			FFileLogger.LogError("FUITeamPVETeammate::ReliveTeammateToturial() " + e.ToString());
		}
	}
	
	/// <summary>
	/// The cooldown flag is shared by all rows, so once any row shows the finger every row skips it
	/// until the 10-second Invoke clears it; the flag is set even if the finger object is missing.
	/// </summary>
	public void ShowReliveTeammateFingle()
	{
		if (FGlobalMiscData.Instance.IsInShowTeamPveReliveCD)
			return;
		
		FGlobalMiscData.Instance.IsInShowTeamPveReliveCD = true;
		
		CancelInvoke("ClearShowTeammaetFigngerCD");
		Invoke("ClearShowTeammaetFigngerCD", 10);
		
		GetReliveTeammateFingerGo();
        if (null == releveTeammateFingerGo)
		{
			return;
		}
		
		releveTeammateFingerGo.SetActive(true);
        FFingerAndDesc fingerAndDesc = releveTeammateFingerGo.GetComponent<FFingerAndDesc>();
        if (null != fingerAndDesc)
        {
            fingerAndDesc.Show(FingerAndDescType.TeamPveReliveTeammate);
        }
		
		// Cancelling first keeps a single pending hide, so the finger is hidden 3 seconds after
		// the latest show.
		CancelInvoke("CancleReliveTeammateFingle");
		Invoke("CancleReliveTeammateFingle", CANCEL_RELIVE_TEAMMATE_USE_FINGER_DELAY);
	}
	
	public void ClearShowTeammaetFigngerCD()
	{
		CancelInvoke("ClearShowTeammaetFigngerCD");
		FGlobalMiscData.Instance.IsInShowTeamPveReliveCD = false;		
	}
	
	/// <summary>
	/// Does nothing when the finger object cannot be found; otherwise cancels any pending call to
	/// itself and hides the finger.
	/// </summary>
	public void  CancleReliveTeammateFingle()
	{
		GetReliveTeammateFingerGo();
        if (null == releveTeammateFingerGo)
		{
			return;
		}
		CancelInvoke("CancleReliveTeammateFingle");
		releveTeammateFingerGo.SetActive(false);
	}

	private GameObject releveTeammateFingerGo = null;
	private void GetReliveTeammateFingerGo()
	{
		if (null != releveTeammateFingerGo || null == ObjectReviveWait)
		{
			return;
		}
		
		Transform childTransform = ObjectReviveWait.transform.FindChild("reliveTeammateTutorialGo");
		if (null == childTransform)
		{
			return;
		}
		
		releveTeammateFingerGo = childTransform.gameObject;
	}
    /// <summary>
    /// mSimulateID is stored before any check, so early returns still keep the new ID. A missing
    /// dispatcher or pawn returns after avatar, state and voice but before HP, network icon and
    /// labels.
    /// </summary>
    public void RefreshData(UInt16 simulateID)
    {
        bool isNewUser = false;
        mSimulateID = simulateID;
        // 读取进度数据
        if (null == FGameManager.Instance || null == FGameManager.Instance.TeamPVEBotMgr)
        {
            return;
        }

        //获得进度数据
        if (mSimulateID == 0)
        {
            return;
        }

        FTeamPVEGameRoleInfo teammateInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(mSimulateID);
        if (teammateInfo == null)
        {
            return;
        }

        //设置是否新玩家
        isNewUser = mPlayerGID != teammateInfo.ullRole;
        mPlayerGID = teammateInfo.ullRole;

        //显示玩家头像
        if (TextureIcon && isNewUser)
        {
            // The icon is hidden while MSDKUserMgr fills the texture, self by GetSelfIcon and
            // others by GID string, then shown again.
            TextureIcon.gameObject.SetActive(false);
            if (mPlayerGID == FGlobalPlayerData.Instance.PlayerGid)
            { MSDKUserMgr.Instance.GetSelfIcon(ref TextureIcon); }
            else
            { MSDKUserMgr.Instance.GetUserIcon(mPlayerGID.ToString(), ref TextureIcon); }
            TextureIcon.gameObject.SetActive(true);
        }
        
        RefreshState(teammateInfo.state);
		
		SetVoipState(teammateInfo.GetVoipState());

        if (null == FGameManager.Instance || null == FGameManager.Instance.MatchMsgDispatcher)
        {
            return;
        }

        FPawn curPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(mSimulateID);
        if (null == curPawn)
        {
            return;
        }
        
        // A zero maxHealth skips the update instead of dividing by zero; e.g. Health 30 of 120
        // sets 0.25.
        if (SliderHP && curPawn.maxHealth != 0)
        {
            SliderHP.value = curPawn.Health / (float)curPawn.maxHealth;
        }
        
        // The local row reports the device's reachability cast to int and the measured delay;
        // other rows use the netType and netDelay held in the teammate record.
        if (mSimulateID == FPlayerController.Instance.CharactorId)
        {
            SetNetStateIcon((int)Application.internetReachability, FPVPManger.Instance.GetNetDelay());
        }
        else
        {
            SetNetStateIcon(teammateInfo.netType, teammateInfo.netDelay);
        }

        //根据状态刷新各个控件
        switch (mCurrentState)
        {
            case FTeamPVEGameRoleState.Default:
            case FTeamPVEGameRoleState.AllDied:
                if (LabelScore)
                {
                    if (FPlayerController.Instance != null && teammateInfo.charId == FPlayerController.Instance.CharactorId)
                    {
                        // Only the local player's score animates: when totalScore rises above
                        // lastShowScore the label scales from 1.5 to 1 over 0.3 s, and
                        // lastShowScore catches up so each increase pops once.
                        if (teammateInfo.totalScore > teammateInfo.lastShowScore)
                        {
                            TweenScale tweenScale = UITweener.Begin<TweenScale>(LabelScore.gameObject, 0.3f);
                            if (tweenScale)
                            {
                                tweenScale.from = new Vector3(1.5f, 1.5f, 1.0f);
                                tweenScale.to = Vector3.one;
                            }

                            teammateInfo.lastShowScore = teammateInfo.totalScore;
                        }

                        LabelScore.color = SelfScoreColor;
                    }
                    else
                    {
                        LabelScore.color = Color.white;
                    }
                    LabelScore.text = teammateInfo.totalScore.ToString();
                }
                break;
            case FTeamPVEGameRoleState.Demage:
                if (LabelDemage)
                {
                    LabelDemage.text = teammateInfo.totalDamage + "(" + teammateInfo.percentDamage + "%)";
                }
                break;
        }
    }
    /// <summary>
    /// 复活点击事件
    /// </summary>
    public void OnBtnReviveClicked()
    {
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            FFileLogger.LogError("[FUITeamPVETeammate]:OnBtnReviveClicked FGameManager.Instance.TeamPVEBotMgr is null.");
            return;
        }

        // Checks run in order: manager present, revive time left, enough InfieldCoin; each failure
        // stops with a log line or a tip.
        if (leftTime <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(352),
                2.0f, 0.0f, 0.0f);
            return;
        }

        int usableCoin = StorageModule.Instance.GetItemCount((int)PlayerItemId.InfieldCoin);
        int needCoin = FGlobalMiscData.Instance.GetTeamPVEImmNeedRebornCoin(5);

        FTeamPVEGameRoleInfo teammateInfo = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(mSimulateID);
        if (teammateInfo != null)
        {
            needCoin = teammateInfo.reviveCount;
        }

        if (usableCoin < needCoin)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(353),
                2.0f, 0.0f, 0.0f);
            return;
        }

        FGameManager.Instance.TeamPVEBotMgr.HandleReviveTeammate(0, FPlayerController.Instance.CharactorId, mSimulateID);
        FFileLogger.Log("[FUITeamPVETeammate]:OnBtnReviveClicked SendRebornReq: restype==0 charactor=" + FPlayerController.Instance.CharactorId + " reborn=" + mSimulateID);
    }

    private void HideReviveHelpTips()
    {
        if (ObjectApplyRevive)
        {
            ObjectApplyRevive.SetActive(false);
        }
    }

    /// <summary>
    /// 设置网络状态图标
    /// </summary>
	private void SetNetStateIcon(int type,int delay)
	{
        // When called with Application.internetReachability, type follows Unity's
        // NetworkReachability values: 0 hides the icon, 2 (local area network) picks Wifi sprites
        // and any other value 3G sprites.
        if (null == SpriteNetState)
        {
            return;
        }
		if(type == 0)
		{
            //网络断开
            SpriteNetState.gameObject.SetActive(false);
		}
		else
		{
            
			// Delays in (0,100) are green, [100,200) yellow, [200,1000) red, and 0 or below or
			// 1000 and up gray; e.g. type 2 with delay 150 gives Yellow_Wifi_Sprite_Name.
			SpriteNetState.gameObject.SetActive(true);

			//灰色
            if( delay <= 0 )
			{
				SpriteNetState.spriteName = type==2? Gray_Wifi_Sprite_Name : Gray_3G_Sprite_Name;
			}
		    //绿色
            else if (delay < 100)
            {
				SpriteNetState.spriteName = type==2? Green_Wifi_Sprite_Name : Green_3G_Sprite_Name;
            }
            //黄色
            else if (delay < 200)
            {
				SpriteNetState.spriteName = type==2? Yellow_Wifi_Sprite_Name : Yellow_3G_Sprite_Name;
            }
            //红色
            else if (delay < 1000)
			{
				SpriteNetState.spriteName = type==2? Red_Wifi_Sprite_Name : Red_3G_Sprite_Name;
            }
            else
            {
				SpriteNetState.spriteName = type==2? Gray_Wifi_Sprite_Name : Gray_3G_Sprite_Name;
            }
            
		}
        
	}
    
    private float lastSendTime;
    private uint curSequence;

    public void OnBtnForbidSpeakClicked()
    {
        // Ignored on the local player's own row and within one second of the last send from this
        // row.
        if (CharactorID == FPlayerController.Instance.CharactorId)
            return;

        if (Time.time - lastSendTime < 1.0f)
            return;

        lastSendTime = Time.time;

        CSMatchReq req = new CSMatchReq();
        req.chOperation = (sbyte)CSMatchReqType.CS_MATCH_OP_TYPE_MASK_VOICE_REQ;
        req.stMatchDataReq.construct(req.chOperation);
        req.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
        req.stMatchCommon.wCharacterId = FPlayerController.Instance.CharactorId;
        req.dwSequence = curSequence++;
        req.stMatchDataReq.stVoipMaskReq.wCharacterId = CharactorID;
        // Asks to mask unless this row already shows Forbid_Speak, so repeated presses toggle;
        // curVoipState is not changed here and only moves when SetVoipState runs again.
        req.stMatchDataReq.stVoipMaskReq.chIsMask = (curVoipState != EVoipState.Forbid_Speak) ? (sbyte)1 : (sbyte)0;
        FMatchMsgManager.Instance.SendMsgToServer((int)cmdid.CS_CMD_MATCH, req);
    }
}
