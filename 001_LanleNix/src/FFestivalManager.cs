/*
 * Keeps the client-side state of a timed festival activity and drives its server exchanges. A
 * repeating config request fills a festival item and a list of playable activity entries, each
 * paired with its section and a difficulty-to-sublevel map. Update runs a per-day countdown that
 * re-requests the config when it runs out or the festival ends, and it also clears a short
 * cooldown on chest-open requests. Starting a battle walks a small state machine (level select,
 * fight prepare, friend hire) before the challenge request is sent. In battle, revive requests
 * carry a timeout path that can resend the last request, and the chest, challenge and revive
 * response handlers register just before each send and unregister when the response arrives.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FFestivalManager : MonoBehaviour, IEventListener
{
	/// <summary>
	/// Steps of the pre-battle flow that StartGame walks; Reset returns it to None so the next
	/// StartGame call is accepted.
	/// </summary>
	public enum EStartGameState
	{
		None = 0,
		SelectLevel = 1,
		FightPrepare = 2,
		HireFriend = 3
	}

	/// <summary>
	/// Singleton reference set in Awake and cleared in OnDestroy; static accessors return defaults
	/// while it is null.
	/// </summary>
	private static FFestivalManager mInstance;

	private FFestivalItem _festivalItem = new FFestivalItem();

	/// <summary>
	/// Friend chosen for the run; zero means no friend, and OnFireEvent then enters the game
	/// directly instead of hiring.
	/// </summary>
	private ulong curSelectedFriendGid;

	public ulong CurSelectedFriendGid
	{
		    get
		    {
		        return this.curSelectedFriendGid;
		    }
		    set
		    {
		        this.curSelectedFriendGid = value;
		    }
	}

	/// <summary>
	/// True only while RefreshFestivalInfoCfg has seen the server time inside the festival window;
	/// any config refresh or error response resets it first.
	/// </summary>
	private bool _isFestivalBattle;

	private bool _isTreasureChest;

	public List<FFestivalDetailItem> festivalItemList = new List<FFestivalDetailItem>();

	public FFestivalDetailItem curFestivalDetailItem;

	/// <summary>
	/// Resource IDs of the three chest tiers, used as keys into storage counts and into the
	/// chest-to-key table.
	/// </summary>
	public static int BRONZE_CHEST_RESID = 3161;

	public static int SILVER_CHEST_RESID = 3162;

	public static int GOLD_CHEST_RESID = 3163;

	/// <summary>
	/// Key resource ID that marks a diamond-paid open, for which the chest response refreshes no
	/// key count.
	/// </summary>
	public static int DIAMOND_RESID = 1001;

	/// <summary>
	/// When set, Update calls GetNextRefreshTime every frame so the daily countdown can trigger a
	/// config re-request.
	/// </summary>
	private bool isCDStarted;

	public int curHardStyle = 1;

	/// <summary>
	/// Blocks new chest-open requests; it is cleared by the response or, if none arrives, after
	/// openChestCDTime seconds of accumulated frame time.
	/// </summary>
	private bool isOpenChestCD;

	private float openChestCDTime = 2f;

	private float interChestTime;

	/// <summary>
	/// End time for which the end-of-festival config request was already sent, so that request goes
	/// out once per end time and not every frame.
	/// </summary>
	private uint haveSendEndTime;

	/// <summary>
	/// Last revive request sent, kept so the timeout dialog can resend the same message.
	/// </summary>
	private CSFActivityReliveReq lastReviveReq;

	public bool IsFestivalBattle
	{
		    get
		    {
		        return this._isFestivalBattle;
		    }
		    set
		    {
		        this._isFestivalBattle = value;
		    }
	}

	public bool IsFestivalBattleOpen()
	{
		if (FGlobalMiscData.Instance.IsDisableFestival)
		{
		    return false;
		}
		return this.IsFestivalBattle;
	}

	/// <summary>
	/// Recomputed on each read and cached: true while the festival battle is active or the player
	/// owns at least one chest of any tier.
	/// </summary>
	public bool IsTreasureChest
	{
		    get
		    {
		        if (this._isFestivalBattle || this.CheckIsHaveChest())
		        {
		            this._isTreasureChest = true;
		        }
		        else
		        {
		            this._isTreasureChest = false;
		        }
		        return this._isTreasureChest;
		    }
	}

	/// <summary>
	/// Hidden when no festival item exists; a chest deadline of zero means no deadline, otherwise
	/// the treasure shows until server time passes it.
	/// </summary>
	public bool IsShowTreasure()
	{
		if (this.festivalItem == null)
		{
		    return false;
		}
		if (this.festivalItem.ichestOnDeadTime == 0u)
		{
		    return true;
		}
		return this.festivalItem.ichestOnDeadTime >= FGlobalPlayerData.Instance.NowServerTime;
	}

	public static FFestivalManager Instance
	{
		get
		{
			return FFestivalManager.mInstance;
		}
	}

	public FFestivalItem festivalItem
	{
		get
		{
			return this._festivalItem;
		}
	}

	/// <summary>
	/// Null-safe wrapper over the instance flag: reads false and ignores writes while no manager
	/// exists.
	/// </summary>
	public static bool IsFestivaling
	{
		    get
		    {
		        FFestivalManager instance = FFestivalManager.Instance;
		        if (instance == null)
		        {
		            return false;
		        }
		        return instance.isFestivaling;
		    }
		    set
		    {
		        FFestivalManager instance = FFestivalManager.Instance;
		        if (instance == null)
		        {
		            return;
		        }
		        instance.isFestivaling = value;
		    }
	}

	private bool isFestivaling;

	public int curLevelID;

	/// <summary>
	/// Returns the activity type of the selected entry, or 0 when no entry or index item is
	/// selected.
	/// </summary>
	public int GetCurBattleStyle()
	{
		if (this.curFestivalDetailItem != null && this.curFestivalDetailItem.festivalIndexItem != null)
		{
		    return this.curFestivalDetailItem.festivalIndexItem.chFActivityType;
		}
		return 0;
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_GameStart_Success);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_GameStart_Success);
	}

	/// <summary>
	/// On lobby start success during a festival, a selected friend triggers a hire request; without
	/// one, the game is entered straight away. Always returns false.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		if (key == LobbyUIEventDefs.Lobby_GameStart_Success)
		{
		    if (FFestivalManager.IsFestivaling)
		    {
		        if (this.CurSelectedFriendGid > 0uL)
		        {
		            FFriendSysManager.Instance.ReqHireFriend(this.CurSelectedFriendGid);
		        }
		        else
		        {
		            this.DoEnterGame();
		        }
		    }
		}
		return false;
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	/// <summary>
	/// Publishing the singleton before attaching handlers means responses arriving later can reach
	/// it through Instance.
	/// </summary>
	private void Awake()
	{
		FFestivalManager.mInstance = this;
		this.AttachNetEvent();
		this.AttachEvent();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Clears all festival state for a newly entered role, including the end-time marker so the end
	/// request can fire again.
	/// </summary>
	public void RefreshRoleEnterData()
	{
		this.InitFestivalData();
		this.isFestivaling = false;
		this.curLevelID = 0;
		this.haveSendEndTime = 0u;
	}

	private void InitFestivalData()
	{
		this._isFestivalBattle = false;
		this._isTreasureChest = false;
		this._festivalItem = null;
		this.curFestivalDetailItem = null;
		// The old list is cleared before being replaced, so anything still holding the old
		// reference sees it empty.
		if (this.festivalItemList != null)
		{
		    this.festivalItemList.Clear();
		}
		this.festivalItemList = new List<FFestivalDetailItem>();
		this.isCDStarted = false;
		this.isOpenChestCD = false;
		this.interChestTime = 0f;
		this.curHardStyle = 1;
	}

	/// <summary>
	/// Detaches both the network and event handlers before clearing state, so no message reaches a
	/// half-reset manager.
	/// </summary>
	private void OnDestroy()
	{
		this.DetachEvent();
		this.DetachNetEvent();
		this._isFestivalBattle = false;
		this._isTreasureChest = false;
		this._festivalItem = null;
		this.curFestivalDetailItem = null;
		if (this.festivalItemList != null)
		{
		    this.festivalItemList.Clear();
		}
		this.isCDStarted = false;
		this.isFestivaling = false;
		this.curLevelID = 0;
		FFestivalManager.mInstance = null;
		this.isOpenChestCD = false;
		this.interChestTime = 0f;
	}

	private void Update()
	{
		// The return value is discarded; the call runs for its side effect of re-requesting the
		// config when the countdown expires.
		if (this.isCDStarted)
		{
		    this.GetNextRefreshTime();
		}
		if (this.isOpenChestCD)
		{
		    // Example: with a two-second cooldown, about 120 frames at 60 fps pass before another
		    // chest request is accepted.
		    this.interChestTime += Time.deltaTime;
		    if (this.interChestTime >= this.openChestCDTime)
		    {
		        this.interChestTime = 0f;
		        this.isOpenChestCD = false;
		    }
		}
	}

	private void AttachNetEvent()
	{
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CFG_RSP, new HandlePackage(this.HandleFestivalCfgRsp));
	}

	private void DetachNetEvent()
	{
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CFG_RSP, new HandlePackage(this.HandleFestivalCfgRsp));
	}

	public void StartFestivalReqTimer()
	{
		// Cancelling first keeps repeated calls from stacking several timers.
		base.CancelInvoke("RepeatFestivalCfgReq");
		if (FGlobalMiscData.Instance.IsDisableFestival)
		{
		    return;
		}
		// First call fires immediately, then every 600 seconds.
		base.InvokeRepeating("RepeatFestivalCfgReq", 0f, 600f);
	}

	public void StopFestivalReqTimer()
	{
		base.CancelInvoke("RepeatFestivalCfgReq");
	}

	/// <summary>
	/// Called by name from InvokeRepeating, so renaming it breaks the timer; the disable flag is
	/// checked again because it can be set between ticks.
	/// </summary>
	public void RepeatFestivalCfgReq()
	{
		if (!FGlobalMiscData.Instance.IsDisableFestival)
		{
		    this.HandleFestivalCfgReq();
		}
	}

	public void HandleFestivalCfgReq()
	{
		CSFestivalActivityCfgReq cSFestivalActivityCfgReq = new CSFestivalActivityCfgReq();
		cSFestivalActivityCfgReq.iGID = (int)FGlobalPlayerData.Instance.PlayerGid;
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CFG_REQ, cSFestivalActivityCfgReq, null, false, false, false);
	}

	/// <summary>
	/// A success feeds the payload to RefreshFestivalInfoCfg. Errors clear the battle flag, and the
	/// forbidden code disables the festival for the session and stops the timer. Other codes show a
	/// tip. Even on error, a config in the payload still replaces the festival item and a refresh
	/// event is fired.
	/// </summary>
	protected bool HandleFestivalCfgRsp(ushort msgID, ref CSMsgBody pkg)
	{
		CSFestivalActivityCfgRsp stFActivityCfgRsp = pkg.stFActivityCfgRsp;
		if (stFActivityCfgRsp == null)
		{
		    FDebug.Log("FFestivalManager.HandleFestivalCfgRsp is null!!!");
		    return false;
		}
		if (stFActivityCfgRsp.iErrNo == 0)
		{
		    this.RefreshFestivalInfoCfg(stFActivityCfgRsp.stFActivityCfg, stFActivityCfgRsp.iFActivityCount, stFActivityCfgRsp.astFActivityInfo);
		    return false;
		}
		this._isFestivalBattle = false;
		if (stFActivityCfgRsp.iErrNo == protocolMacros.PVE_ERR_FESTIVAL_LOCKED)
		{
		    FFileLogger.Log("[FFestivalManager]:HandleFestivalCfgRsp FestivalActivity is No open!");
		}
		else if (stFActivityCfgRsp.iErrNo == protocolMacros.PVE_ERR_FESTIVAL_GOV_FORBIDDEN)
		{
		    FGlobalMiscData.Instance.IsDisableFestival = true;
		    FFestivalManager.Instance.StopFestivalReqTimer();
		    FFileLogger.Log("[FFestivalManager]:HandleFestivalCfgRsp FestivalActivity is be Shut down!");
		}
		else
		{
		    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stFActivityCfgRsp.iErrNo), 2f, 0f, 0f);
		}
		if (stFActivityCfgRsp.stFActivityCfg != null)
		{
		    this._festivalItem = FFestivalManager.SeverToUseFestivalItem(stFActivityCfgRsp.stFActivityCfg);
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Festival_Activity_Refresh, null, null);
		return false;
	}

	/// <summary>
	/// Ignored while the cooldown is set. The handler is unregistered before it is registered, so
	/// repeated requests never leave two copies attached.
	/// </summary>
	public void HandleFestivalChestOnReq(int chestResId, int keyResId, int resCount)
	{
		if (this.isOpenChestCD)
		{
		    return;
		}
		CSFestivalChestOnReq cSFestivalChestOnReq = new CSFestivalChestOnReq();
		cSFestivalChestOnReq.iChestResId = chestResId;
		cSFestivalChestOnReq.iKeyResId = keyResId;
		cSFestivalChestOnReq.iResCount = resCount;
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP, new HandlePackage(this.HandleFestivalChestOnRsp));
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP, new HandlePackage(this.HandleFestivalChestOnRsp));
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_REQ, cSFestivalChestOnReq, null, false, false, false);
		this.isOpenChestCD = true;
		FDebug.Log("---------chest open request!");
	}

	/// <summary>
	/// Unregisters itself and ends the cooldown before reading the payload, so even an empty
	/// response unblocks the next request.
	/// </summary>
	private bool HandleFestivalChestOnRsp(ushort msgID, ref CSMsgBody pkg)
	{
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP, new HandlePackage(this.HandleFestivalChestOnRsp));
		this.isOpenChestCD = false;
		this.interChestTime = 0f;
		CSFestivalChestOnRsp stFActivityChestOnRsp = pkg.stFActivityChestOnRsp;
		if (stFActivityChestOnRsp == null)
		{
		    FDebug.LogError("recv incorrect resp from server");
		    return false;
		}
		if (stFActivityChestOnRsp.iErrNo == 0)
		{
		    // Storage gets the server's new chest count; the key count is also refreshed unless
		    // the open was paid with diamonds.
		    StorageModule.Instance.RefreshChestOrKey(stFActivityChestOnRsp.iChestResId, stFActivityChestOnRsp.iChestCnt);
		    if (stFActivityChestOnRsp.iKeyResId != FFestivalManager.DIAMOND_RESID)
		    {
		        StorageModule.Instance.RefreshChestOrKey(stFActivityChestOnRsp.iKeyResId, stFActivityChestOnRsp.iKeyResCnt);
		    }
		    FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Festival_Chest_Refresh, null, null);
		    // The drop list is wrapped as a lottery result so the reward UI can show it through
		    // the chest reward event.
		    LotteryResult lotteryResult = new LotteryResult();
		    lotteryResult.stLotteryGoods = stFActivityChestOnRsp.stDropList;
		    FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Festival_Chest_Reward, lotteryResult, null);
		}
		else
		{
		    // The forbidden code also disables the festival and stops the config timer, then falls
		    // through to the generic tip.
		    if (stFActivityChestOnRsp.iErrNo == protocolMacros.PVE_ERR_FESTIVAL_GOV_FORBIDDEN)
		    {
		        FGlobalMiscData.Instance.IsDisableFestival = true;
		        FFestivalManager.Instance.StopFestivalReqTimer();
		        FFileLogger.Log("[FFestivalManager]:HandleFestivalCfgRsp FestivalActivity is be Shut down!");
		    }
		    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(stFActivityChestOnRsp.iErrNo), 2f, 0f, 0f);
		}
		return false;
	}

	/// <summary>
	/// Builds a fixed festival config with three activities in one festival and one section and
	/// runs it through RefreshFestivalInfoCfg; entries appear only if the current server time falls
	/// in its window.
	/// </summary>
	public void TestData()
	{
		FDebug.Log("TestData");
		FestivalCfg festivalCfg = new FestivalCfg();
		festivalCfg.chFestivalId = 1;
		festivalCfg.szFestivalName = FTableMgr.StringToBytes(FTableMgr.Instance.GetPopMsgStr(337));
		festivalCfg.dwFestivalStartTime = 1427879820u;
		festivalCfg.dwFestivalEndTime = festivalCfg.dwFestivalStartTime + 864000u;
		festivalCfg.dwLeftTimeByGameDay = 82800u;
		festivalCfg.bIsLastDay = 0;
		int iFActivityCount = 3;
		FestivalIndexCfg[] fActivityInfos = new FestivalIndexCfg[iFActivityCount];
		fActivityInfos[0] = new FestivalIndexCfg();
		fActivityInfos[0].iFActivityId = 1;
		fActivityInfos[0].szFActivityName = FTableMgr.StringToBytes(FTableMgr.Instance.GetPopMsgStr(338));
		fActivityInfos[0].chFActivityType = 1;
		// Each entry's festival id matches chFestivalId, so all three pass the id check in
		// RefreshFestivalInfoCfg.
		fActivityInfos[0].chIdOfFestival = 1;
		fActivityInfos[0].iSectionId = 200001;
		fActivityInfos[0].iRoleLevel = 3;
		fActivityInfos[0].iCurrChlgTimes = 2;
		fActivityInfos[0].iChlgMaxTimes = 5;
		fActivityInfos[1] = new FestivalIndexCfg();
		fActivityInfos[1].iFActivityId = 2;
		fActivityInfos[1].szFActivityName = FTableMgr.StringToBytes(FTableMgr.Instance.GetPopMsgStr(339));
		fActivityInfos[1].chFActivityType = 2;
		fActivityInfos[1].chIdOfFestival = 1;
		fActivityInfos[1].iSectionId = 200001;
		fActivityInfos[1].iRoleLevel = 0;
		fActivityInfos[1].iCurrChlgTimes = 5;
		fActivityInfos[1].iChlgMaxTimes = 5;
		fActivityInfos[2] = new FestivalIndexCfg();
		fActivityInfos[2].iFActivityId = 3;
		fActivityInfos[2].szFActivityName = FTableMgr.StringToBytes(FTableMgr.Instance.GetPopMsgStr(340));
		fActivityInfos[2].chFActivityType = 3;
		fActivityInfos[2].chIdOfFestival = 1;
		fActivityInfos[2].iSectionId = 200001;
		fActivityInfos[2].iRoleLevel = 0;
		fActivityInfos[2].iCurrChlgTimes = 2;
		fActivityInfos[2].iChlgMaxTimes = 5;
		this.RefreshFestivalInfoCfg(festivalCfg, iFActivityCount, fActivityInfos);
	}

	/// <summary>
	/// Rebuilds the item and the activity list from server config. The battle flag is set and the
	/// list rebuilt only when server time is in [start, end); outside the window the list keeps its
	/// old contents and no event fires.
	/// </summary>
	public void RefreshFestivalInfoCfg(FestivalCfg festival, int fActivityCount, FestivalIndexCfg[] fActivityInfos)
	{
		this._isFestivalBattle = false;
		if (festival == null)
		{
		    FDebug.Log("FFEstivalManager.RefreshFestivalInfoCfg.festival is null!!!");
		    return;
		}
		this._festivalItem = FFestivalManager.SeverToUseFestivalItem(festival);
		if (this._festivalItem == null)
		{
		    return;
		}
		// Returning here still leaves the new festival item in place with the battle flag false.
		if (fActivityCount <= 0)
		{
		    return;
		}
		if (fActivityInfos == null)
		{
		    FDebug.Log("FFEstivalManager.RefreshFestivalInfoCfg.fActivityInfos is null!!!");
		    return;
		}
		// Only the first fActivityCount slots are read, so a longer array is accepted and a
		// shorter one rejects the whole update.
		if (fActivityInfos.Length < fActivityCount)
		{
		    FDebug.Log("FFEstivalManager.RefreshFestivalInfoCfg.fActivityInfos.Length is wrong!!!");
		    return;
		}
		if (FGlobalPlayerData.Instance.NowServerTime >= this._festivalItem.iFestivalStartTime && FGlobalPlayerData.Instance.NowServerTime < this._festivalItem.iFestivalEndTime)
		{
		    this._isFestivalBattle = true;
		    // A positive remaining daily time starts the countdown that Update drives.
		    if (this._festivalItem.iLeftTimeByGameDay > 0u)
		    {
		        this.isCDStarted = true;
		    }
		    else
		    {
		        this.isCDStarted = false;
		    }
		    if (this.festivalItemList != null)
		    {
		        this.festivalItemList.Clear();
		    }
		    this.festivalItemList = new List<FFestivalDetailItem>();
		    // Entries are skipped when null, from another festival, tied to a missing section, or
		    // lacking sublevels, so the list can be shorter than the count.
		    for (int i = 0; i < fActivityCount; i++)
		    {
		        if (fActivityInfos[i] == null)
		        {
		            FDebug.Log("fActivityInfos[i] is null !!!");
		        }
		        else
		        {
		            FFestivalIndexItem fFestivalIndexItem = FFestivalManager.SeverToUseFestivalIndexItem(fActivityInfos[i]);
		            if (fFestivalIndexItem != null)
		            {
		                if (fFestivalIndexItem.chIdOfFestival != this._festivalItem.chFestivalId)
		                {
		                    FDebug.Log("服务器下发的战场活动节日ID不一致");
		                }
		                else
		                {
		                    FSection section = FSectionMgr.Instance.GetSection(fFestivalIndexItem.iSectionId);
		                    if (section == null)
		                    {
		                        FDebug.Log("配置表找不到相应的章节信息");
		                    }
		                    else
		                    {
		                        if (section.subLevels == null || section.subLevels.Length <= 0)
		                        {
		                            FDebug.Log("配置表找不到相应的子章节信息");
		                        }
		                        else
		                        {
		                            // Maps each difficulty to its sublevel; on duplicates the
		                            // first sublevel is kept and later ones are only logged.
		                            Dictionary<int, FSubLevel> dictionary = new Dictionary<int, FSubLevel>();
		                            for (int j = 0; j < section.subLevels.Length; j++)
		                            {
		                                if (section.subLevels[j] != null)
		                                {
		                                    if (!dictionary.ContainsKey((int)section.subLevels[j].levelDiffulty))
		                                    {
		                                        dictionary.Add((int)section.subLevels[j].levelDiffulty, section.subLevels[j]);
		                                    }
		                                    else
		                                    {
		                                        FDebug.Log("困难模式配置重复！");
		                                    }
		                                }
		                            }
		                            // An entry is added only if at least one difficulty mapped, so
		                            // each listed entry has a usable difficulty map.
		                            if (dictionary.Count > 0)
		                            {
		                                FFestivalDetailItem fFestivalDetailItem = new FFestivalDetailItem();
		                                fFestivalDetailItem.festivalIndexItem = fFestivalIndexItem;
		                                fFestivalDetailItem.fSection = section;
		                                fFestivalDetailItem.subLevelDescDic = dictionary;
		                                this.festivalItemList.Add(fFestivalDetailItem);
		                            }
		                        }
		                    }
		                }
		            }
		        }
		    }
		    FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Festival_Activity_Refresh, null, null);
		}
	}

	public void StartCalcuTimeCD()
	{
	}

	public void StopCalcuTimeCD()
	{
	}

	/// <summary>
	/// Restarts the countdown from now using the server's remaining time, then updates the matching
	/// activity. Example: a max of 5 and times 2 stores 3 as iCurrChlgTimes; times 6 is logged and
	/// ignored. Nothing is updated when no festival item exists.
	/// </summary>
	public void RefreshFestivalTimesDate(uint restTime, int times, int festivalId, byte bIsLastDay)
	{
		if (this._festivalItem != null)
		{
		    // The countdown base is local realtime since startup, the same clock
		    // GetNextRefreshTime reads.
		    this._festivalItem.iRefreshSerTime = (uint)UnityEngine.Time.realtimeSinceStartup;
		    this._festivalItem.iLeftTimeByGameDay = restTime;
		    this._festivalItem.bIsLastDay = bIsLastDay;
		    if (this._festivalItem.iLeftTimeByGameDay > 0u)
		    {
		        this.isCDStarted = true;
		    }
		    else
		    {
		        this.isCDStarted = false;
		    }
		}
		else
		{
		    FDebug.Log("RefreshFestivalTimesDate._festivalItem is Null!");
		    FFileLogger.Log("RefreshFestivalTimesDate._festivalItem is Null!");
		    return;
		}
		if (this.festivalItemList != null && this.festivalItemList.Count > 0)
		{
		    for (int i = 0; i < this.festivalItemList.Count; i++)
		    {
		        // Every entry with the matching activity id is updated, not just the first.
		        if (this.festivalItemList[i] != null && this.festivalItemList[i].festivalIndexItem != null && this.festivalItemList[i].festivalIndexItem.iFActivityId == festivalId)
		        {
		            int iChlgMaxTimes = this.festivalItemList[i].festivalIndexItem.iChlgMaxTimes;
		            if (times > iChlgMaxTimes)
		            {
		                FFileLogger.Log("[FFestivalManager]:RefreshFestivalTimesDate.times is Wrong:" + times.ToString());
		            }
		            else
		            {
		                this.festivalItemList[i].festivalIndexItem.iCurrChlgTimes = iChlgMaxTimes - times;
		            }
		        }
		    }
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Festival_Activity_Refresh, null, null);
	}

	/// <summary>
	/// Sends the festival challenge request for curLevelID. It aborts with a log when storage, the
	/// main role's loadout or the level record is missing, and with a tip when the level's cost
	/// exceeds current energy. uid, if positive, names the hired friend.
	/// </summary>
	public void HandleGameStartReq(ulong uid = 0uL)
	{
		StorageModule instance = StorageModule.Instance;
		if (instance == null)
		{
		    FDebug.LogError("storage is null");
		    return;
		}
		PlayListDetail playerWeaponTakenInfo = instance.GetPlayerWeaponTakenInfo(instance.GetMainRoleGID());
		if (playerWeaponTakenInfo == null)
		{
		    FDebug.LogError("main role is null");
		    return;
		}
		tdrStruct.ResSubLevelDesc tdrRow = FTableMgr.Instance.subLevelDescTable.FindRecord(this.curLevelID);
		if (tdrRow == null)
		{
		    FDebug.LogError("Level is null");
		    return;
		}
		// A cost of zero or less skips the energy check.
		if (tdrRow.iCost > 0 && tdrRow.iCost > FGlobalPlayerData.Instance.Energy)
		{
		    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(191), 2f, 0f, 0f);
		    return;
		}
		CSFestivalStartChlgReq cSFestivalStartChlgReq = new CSFestivalStartChlgReq();
		cSFestivalStartChlgReq.iSubLevelId = this.curLevelID;
		cSFestivalStartChlgReq.dwClientStartTime = Utility.LocalTimeToServerTime(DateTime.Now);
		// The request carries exactly one play-list entry: the main role's loadout.
		cSFestivalStartChlgReq.astPlayList[0] = playerWeaponTakenInfo;
		cSFestivalStartChlgReq.iPlayListCount = 1;
		cSFestivalStartChlgReq.chItemCnt = 0;
		List<int> skillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
		// Always sends three item slots, so GetSkillItems must return at least three IDs or
		// indexing throws. Slots with no stored item still go out with only the resource ID set.
		for (int i = 0; i < 3; i++)
		{
		    CSItemEntry cSItemEntry = new CSItemEntry();
		    cSItemEntry.iResId = skillItems[i];
		    FBaseProp baseItem = StorageModule.Instance.GetBaseItem(cSItemEntry.iResId);
		    if (baseItem != null)
		    {
		        cSItemEntry.nCnt = (short)baseItem.count;
		        cSItemEntry.iInstId = baseItem.gID;
		    }
		    cSFestivalStartChlgReq.astItems[cSFestivalStartChlgReq.chItemCnt] = cSItemEntry;
		    cSFestivalStartChlgReq.chItemCnt += 1;
		}
		if (uid > 0uL)
		{
		    cSFestivalStartChlgReq.ullFriendGid = uid;
		}
		// Unregistering before registering keeps exactly one response handler attached across
		// repeated sends.
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_RSP, new HandlePackage(this.HandleGameStartRes));
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_RSP, new HandlePackage(this.HandleGameStartRes));
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_REQ, cSFestivalStartChlgReq, null, false, false, false);
	}

	/// <summary>
	/// Already-in-game is treated as success without touching the game mode. Other errors show a
	/// popup (an expired weapon gets its own dialog with a callback) and fire the start-fail event.
	/// Success records festival mode and the server's battle id.
	/// </summary>
	public bool HandleGameStartRes(ushort msgID, ref CSMsgBody pkg)
	{
		FDebug.Log("HandleGameStartRes");
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_RSP, new HandlePackage(this.HandleGameStartRes));
		CSFestivalStartChlgRsp stFActivityChlgRsp = pkg.stFActivityChlgRsp;
		if (stFActivityChlgRsp == null)
		{
		    FDebug.LogError("recv incorrect resp from server");
		    return false;
		}
		if (stFActivityChlgRsp.iErrNo == protocolMacros.PVE_ERR_ALREADY_IN_GAME)
		{
		    return true;
		}
		if (stFActivityChlgRsp.iErrNo != 0)
		{
		    FDebug.Log("HandleGameStartRes msg.iEno = " + stFActivityChlgRsp.iErrNo);
		    if (stFActivityChlgRsp.iErrNo == protocolMacros.PVE_ERR_EXPIRED_WEAPON)
		    {
		        string popMsgStr = FTableMgr.Instance.GetPopMsgStr(50029);
		        popMsgStr = string.Format(popMsgStr, FTableMgr.Instance.GetPopMsgStr(114));
		        FPopMsgMgr.Instance.Show(popMsgStr, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FUIActorUtil.Instance.OnMainActorWeaponExpired), null, null, 0, false, null, null);
		    }
		    else
		    {
		        FPopMsgMgr.Instance.Show(stFActivityChlgRsp.iErrNo, POPMSG_TYPE.OK, null, null, null, null, 0);
		    }
		    FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_GameStart_Fail, null, null);
		    return false;
		}
		FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Festival;
		FGlobalMiscData.Instance.BattleId = stFActivityChlgRsp.ullTCPSequency;
		return true;
	}

	/// <summary>
	/// Converts the Unix epoch to local time and adds the seconds; for example, 60 gives one minute
	/// past the local epoch.
	/// </summary>
	public static DateTime TimeStampToDate(int timeStamp)
	{
		DateTime result = DateTime.MinValue;
		result = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(timeStamp);
		return result;
	}

	/// <summary>
	/// Treats any missing or inactive festival state as the last day, so callers default to
	/// last-day behaviour when nothing is loaded.
	/// </summary>
	public bool IsFestivalLastDay()
	{
		if (!this._isFestivalBattle)
		{
		    return true;
		}
		if (this._festivalItem == null)
		{
		    return true;
		}
		if (this._festivalItem.iFestivalStartTime < 0u)
		{
		    return true;
		}
		if (this._festivalItem.iFestivalEndTime < 0u)
		{
		    return true;
		}
		if (this._festivalItem.bIsLastDay > 0)
		{
		    return true;
		}
		return false;
	}

	public uint GetStartTime()
	{
		if (this._festivalItem == null)
		{
		    return 0u;
		}
		return this._festivalItem.iFestivalStartTime;
	}

	public uint GetEndTime()
	{
		if (this._festivalItem == null)
		{
		    return 0u;
		}
		return this._festivalItem.iFestivalEndTime;
	}

	/// <summary>
	/// Remaining daily seconds equal the server's value minus the realtime elapsed since the last
	/// refresh. Example: 100 left, refreshed at realtime 50, now 80, gives 70. Past zero it returns
	/// 0, sends a config request and stops the countdown.
	/// </summary>
	public uint GetNextRefreshTime()
	{
		if (!this.isCDStarted)
		{
		    return 0u;
		}
		if (this._festivalItem == null)
		{
		    return 0u;
		}
		if (this._festivalItem.iRefreshSerTime == 0u)
		{
		    return 0u;
		}
		long leftTime = _festivalItem.iLeftTimeByGameDay - ((uint)Time.realtimeSinceStartup - (long)this._festivalItem.iRefreshSerTime);
		long clampedLeftTime = leftTime;
		if (clampedLeftTime < 0L)
		{
		    clampedLeftTime = 0L;
		}
		// Once server time reaches the festival end, a single config request is sent for that end
		// time and the countdown stops.
		if (FGlobalPlayerData.Instance.NowServerTime >= this._festivalItem.iFestivalEndTime && this.haveSendEndTime != this._festivalItem.iFestivalEndTime)
		{
		    this.HandleFestivalCfgReq();
		    this.isCDStarted = false;
		    this.haveSendEndTime = this._festivalItem.iFestivalEndTime;
		    return (uint)clampedLeftTime;
		}
		if (leftTime <= 0L)
		{
		    this.HandleFestivalCfgReq();
		    this.isCDStarted = false;
		}
		return (uint)clampedLeftTime;
	}

	/// <summary>
	/// Treats an inactive battle or a missing item as over; otherwise over once server time reaches
	/// the end time.
	/// </summary>
	public bool CheckIsFestivalOver()
	{
		if (!this._isFestivalBattle)
		{
		    return true;
		}
		if (this._festivalItem == null)
		{
		    return true;
		}
		if (this._festivalItem.iFestivalEndTime <= (int)FGlobalPlayerData.Instance.NowServerTime)
		{
		    return true;
		}
		return false;
	}

	/// <summary>
	/// Sums all three chest tiers, so owning any one chest returns true.
	/// </summary>
	public bool CheckIsHaveChest()
	{
		if (StorageModule.Instance.GetChestOrKeyNum(FFestivalManager.BRONZE_CHEST_RESID) + StorageModule.Instance.GetChestOrKeyNum(FFestivalManager.SILVER_CHEST_RESID) + StorageModule.Instance.GetChestOrKeyNum(FFestivalManager.GOLD_CHEST_RESID) > 0)
		{
		    return true;
		}
		return false;
	}

	public int GetChestOrKeyNum(int resId)
	{
		return StorageModule.Instance.GetChestOrKeyNum(resId);
	}

	/// <summary>
	/// Copies server config into the client item and stamps the current realtime as the countdown
	/// base; the stamp is 0 when player data is missing, and GetNextRefreshTime then reports no
	/// countdown.
	/// </summary>
	public static FFestivalItem SeverToUseFestivalItem(FestivalCfg cfg)
	{
		if (cfg == null)
		{
		    return null;
		}
		return new FFestivalItem
		{
		    chFestivalId = cfg.chFestivalId,
		    szFestivalName = cfg.szFestivalName,
		    szIconId = cfg.szIconId,
		    szFestivalTitle1 = cfg.szFestivalTitle1,
		    szFestivalTitle2 = cfg.szFestivalTitle2,
		    iFestivalStartTime = cfg.dwFestivalStartTime,
		    iFestivalEndTime = cfg.dwFestivalEndTime,
		    iLeftTimeByGameDay = cfg.dwLeftTimeByGameDay,
		    bIsLastDay = cfg.bIsLastDay,
		    ichestOnDeadTime = cfg.dwChestOnDeadTime,
		    iRefreshSerTime = ((FGlobalPlayerData.Instance == null) ? 0u : ((uint)Time.realtimeSinceStartup))
		};
	}

	public static FFestivalIndexItem SeverToUseFestivalIndexItem(FestivalIndexCfg cfg)
	{
		if (cfg == null)
		{
		    return null;
		}
		return new FFestivalIndexItem
		{
		    iFActivityId = cfg.iFActivityId,
		    szFActivityName = cfg.szFActivityName,
		    chFActivityType = cfg.chFActivityType,
		    chIdOfFestival = cfg.chIdOfFestival,
		    iSectionId = cfg.iSectionId,
		    iRoleLevel = cfg.iRoleLevel,
		    szBackgroundMapId = cfg.szBackgroundMapId,
		    iCurrChlgTimes = cfg.iCurrChlgTimes,
		    iChlgMaxTimes = cfg.iChlgMaxTimes
		};
	}

	/// <summary>
	/// True if any entry has attempts left. Per entry the count is max minus current, clamped at
	/// zero; for example, entries (5,2) and (5,7) give 3 + 0 = 3.
	/// </summary>
	public bool CheckCanFestivalBattle()
	{
		if (this.festivalItemList == null || this.festivalItemList.Count <= 0)
		{
		    return false;
		}
		int totalTimesLeft = 0;
		for (int i = 0; i < this.festivalItemList.Count; i++)
		{
		    if (this.festivalItemList[i] != null && this.festivalItemList[i].festivalIndexItem != null)
		    {
		        int timesLeft = this.festivalItemList[i].festivalIndexItem.iChlgMaxTimes - this.festivalItemList[i].festivalIndexItem.iCurrChlgTimes;
		        if (timesLeft < 0)
		        {
		            timesLeft = 0;
		        }
		        totalTimesLeft += timesLeft;
		    }
		}
		if (totalTimesLeft > 0)
		{
		    return true;
		}
		return false;
	}

	/// <summary>
	/// True when any tier has both a chest and that chest's key in storage.
	/// </summary>
	public bool CheckCanFreeOpenChest()
	{
		int chestOrKeyNum = FFestivalManager.Instance.GetChestOrKeyNum(FFestivalManager.BRONZE_CHEST_RESID);
		int chestOrKeyNum2 = FFestivalManager.Instance.GetChestOrKeyNum(FFestivalManager.SILVER_CHEST_RESID);
		int chestOrKeyNum3 = FFestivalManager.Instance.GetChestOrKeyNum(FFestivalManager.GOLD_CHEST_RESID);
		int chestOrKeyNum4 = FFestivalManager.Instance.GetChestOrKeyNum(this.GetKeyResID(FFestivalManager.BRONZE_CHEST_RESID));
		int chestOrKeyNum5 = FFestivalManager.Instance.GetChestOrKeyNum(this.GetKeyResID(FFestivalManager.SILVER_CHEST_RESID));
		int chestOrKeyNum6 = FFestivalManager.Instance.GetChestOrKeyNum(this.GetKeyResID(FFestivalManager.GOLD_CHEST_RESID));
		if (chestOrKeyNum > 0 && chestOrKeyNum4 > 0)
		{
		    return true;
		}
		if (chestOrKeyNum2 > 0 && chestOrKeyNum5 > 0)
		{
		    return true;
		}
		if (chestOrKeyNum3 > 0 && chestOrKeyNum6 > 0)
		{
		    return true;
		}
		return false;
	}

	/// <summary>
	/// Returns 0 when the chest has no key mapping; CheckCanFreeOpenChest then reads the count
	/// stored under ID 0.
	/// </summary>
	private int GetKeyResID(int chestResId)
	{
		int result = 0;
		tdrStruct.ResChestToKeyCfg resChestToKeyCfg = FFestivalManager.Instance.FindChestToKeyByResId(chestResId);
		if (resChestToKeyCfg != null)
		{
		    result = resChestToKeyCfg.iKeyId;
		}
		return result;
	}

	/// <summary>
	/// Linear scan of the chest-to-key table that returns the first record for the chest, or null.
	/// </summary>
	public tdrStruct.ResChestToKeyCfg FindChestToKeyByResId(int resId)
	{
		tdrStruct.ResChestToKeyCfg result = null;
		for (int i = 0; i < FTableMgr.Instance.chestToKeyCfg.Count; i++)
		{
		    result = FTableMgr.Instance.chestToKeyCfg.GetRecord(i);
		    if (result != null)
		    {
		        if (result.iChestId == resId)
		        {
		            return result;
		        }
		    }
		}
		return null;
	}

	/// <summary>
	/// Revive counts are kept in TssSdtInt fields and converted to and from int on every access.
	/// </summary>
	public int FestivalReviveTimes
	{
		    get
		    {
		        return (int)this.festivalReviveTimes;
		    }
		    set
		    {
		        this.festivalReviveTimes = value;
		    }
	}

	public int FestivalRestReviveTimes
	{
		    get
		    {
		        return (int)this.festivalRestReviveTimes;
		    }
		    set
		    {
		        this.festivalRestReviveTimes = value;
		    }
	}

	private TssSdtInt festivalReviveTimes = 0;

	private TssSdtInt festivalRestReviveTimes = 0;

	/// <summary>
	/// Sends the revive request with a timeout handler and keeps it in lastReviveReq so the timeout
	/// dialog can resend it unchanged.
	/// </summary>
	public void FestivalReviveReq_C2S()
	{
		FDebug.Log("---FestivalReviveReq_C2S");
		CSFActivityReliveReq cSFActivityReliveReq = new CSFActivityReliveReq();
		cSFActivityReliveReq.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_RSP, new HandlePackage(this.FestivalReviveRes_S2C));
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_RSP, new HandlePackage(this.FestivalReviveRes_S2C));
		FDebug.Log("---FestivalReviveReq_C2S end");
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_REQ, cSFActivityReliveReq, new HandleTimeOut(this.HandleFestivalReviveTimeOut), false, false, false);
		this.lastReviveReq = cSFActivityReliveReq;
		FFileLogger.Log("FestivalReviveReq_C2S Sent");
	}

	/// <summary>
	/// On error it shows the code, disables the festival if forbidden, and takes the failure path
	/// that resumes play and reports the player's death. On success it charges the diamond cost for
	/// the server's revive count, stores both counts and revives with the server's invincibility
	/// time.
	/// </summary>
	public bool FestivalReviveRes_S2C(ushort msgID, ref CSMsgBody pkg)
	{
		FDebug.Log("---FestivalReviveRes_S2C");
		FFileLogger.Log("FestivalReviveRes_S2C Received");
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_RSP, new HandlePackage(this.FestivalReviveRes_S2C));
		CSFActivityReliveRsp stFActivityReliveRsp = pkg.stFActivityReliveRsp;
		if (stFActivityReliveRsp == null)
		{
		    FDebug.LogError("recv incorrect resp from server");
		    FFileLogger.LogError("FestivalReviveRes_S2C Empty Response");
		    return false;
		}
		if (stFActivityReliveRsp.iErrno != 0)
		{
		    FFileLogger.LogError("FestivalReviveRes_S2C Error Number " + stFActivityReliveRsp.iErrno);
		    if (stFActivityReliveRsp.iErrno == protocolMacros.PVE_ERR_FESTIVAL_GOV_FORBIDDEN)
		    {
		        FGlobalMiscData.Instance.IsDisableFestival = true;
		        FFestivalManager.Instance.StopFestivalReqTimer();
		        FFileLogger.Log("[FFestivalManager]:HandleFestivalCfgRsp FestivalActivity is be Shut down!");
		    }
		    FPopMsgMgr.Instance.Show(stFActivityReliveRsp.iErrno, POPMSG_TYPE.OK, null, null, null, null, 0);
		    this.FestivalReviveFailure();
		    return false;
		}
		FGameManager.Instance.DesertStar.OnPlayerRevive(FFightChlgRevive.GetRevieveNeedDiamond(stFActivityReliveRsp.iReliveCnt), stFActivityReliveRsp.iReliveCnt);
		this.FestivalReviveTimes = stFActivityReliveRsp.iReliveCnt;
		this.FestivalRestReviveTimes = stFActivityReliveRsp.iLeftReliveCnt;
		this.FestivalRevive(stFActivityReliveRsp.iInvincibleTime);
		FDebug.Log(string.Concat(new object[]
		{
		    "---FestivalReviveRes_S2C ends, FestivalReviveTimes:",
		    this.FestivalReviveTimes,
		    " FestivalRestReviveTimes:",
		    this.FestivalRestReviveTimes
		}));
		return true;
	}

	/// <summary>
	/// Resumes the game, shows the player UI again and respawns the player at the current bunker
	/// with the given invincibility time.
	/// </summary>
	public void FestivalRevive(int invincibleTime = 15)
	{
		FFileLogger.Log(string.Format("FestivalRevive DeathTimes", new object[0]));
		FGameRoot.ResumeGame(2);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);
		FPlayerController.Instance.PlayerReborn(FPlayerController.Instance.CurBunker, invincibleTime);
	}

	/// <summary>
	/// Resumes the paused game and reports a kill of the player's pawn to the task system.
	/// </summary>
	public void FestivalReviveFailure()
	{
		FGameRoot.ResumeGame(2);
		FTaskManager.NotifyKillOf(new FTaskTarget
		{
		    obj = FPlayerController.Instance.MyPawn
		});
	}

	/// <summary>
	/// A timeout only prompts in standalone PVE mode: it closes the connection and offers a resend
	/// or exit. A network error hides any popup and drops the stored request.
	/// </summary>
	private void HandleFestivalReviveTimeOut(FTimeOutType timeOutType, ushort msgID)
	{
		if (timeOutType == FTimeOutType.TimeOut)
		{
		    if (FGlobalMiscData.Instance.IsStandalonePVEMode())
		    {
		        FGameRoot.Instance.gcpConnection.CloseConnection();
		        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700029), POPMSG_TYPE.OK_NO, FTableMgr.Instance.GetPopMsgStr(235), new POPMSG_CALLBACK(this.CALLBACK_Revive), FTableMgr.Instance.GetPopMsgStr(236), FTableMgr.Instance.GetPopMsgStr(237), 0, false, null, null);
		    }
		}
		else
		{
		    if (timeOutType == FTimeOutType.NetError)
		    {
		        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
		        this.lastReviveReq = null;
		    }
		}
	}

	/// <summary>
	/// Confirming resends the stored request with the same timeout handler; declining exits the
	/// game.
	/// </summary>
	private void CALLBACK_Revive(bool confirmed)
	{
		if (confirmed)
		{
		    FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_RELIVE_REQ, this.lastReviveReq, new HandleTimeOut(this.HandleFestivalReviveTimeOut), false, false, false);
		}
		else
		{
		    FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterFestival);
		}
	}

	/// <summary>
	/// Does nothing outside a festival. Flags front-end entry and initialises level items before
	/// the check, then enters only if both the sublevel and its section for the current progress
	/// level exist.
	/// </summary>
	public void DoEnterGame()
	{
		if (!FFestivalManager.IsFestivaling)
		{
		    return;
		}
		FFileLogger.Log("---FHireFriendPanel.DoEnterGame()");
		FGlobalMiscData.Instance.bEnterFromFrontEnd = true;
		FGlobalPlayerData.Instance.InitLevelItems();
		FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
		int sectionIDFromSublevelID = FSection.GetSectionIDFromSublevelID(FGlobalMiscData.ProgressInfo.CurLevelID);
		FSection section = FSectionMgr.Instance.GetSection(sectionIDFromSublevelID);
		if (sublevel != null && section != null)
		{
		    FGameRoot.Instance.levelMgr.DoEnterGame(true);
		}
		else
		{
		    FDebug.LogError("Load Level is null.");
		}
	}

	/// <summary>
	/// Called just before the challenge request: it reloads the remaining revives from player data,
	/// zeroes the used count and clears the state and friend so the next run starts fresh.
	/// </summary>
	public void Reset()
	{
		this.FestivalRestReviveTimes = FGlobalPlayerData.Instance.ChlgLeftReviveTimes;
		this.FestivalReviveTimes = 0;
		this.CurState = FFestivalManager.EStartGameState.None;
		this.CurSelectedFriendGid = 0uL;
	}

	private FFestivalManager.EStartGameState curState;

	public FFestivalManager.EStartGameState CurState
	{
		    get
		    {
		        return this.curState;
		    }
		    set
		    {
		        this.curState = value;
		    }
	}

	/// <summary>
	/// Repeating the current state returns false. From SelectLevel, a special-level record can
	/// route to fight prepare first, or else to friend hire; from FightPrepare it can route to
	/// friend hire. Any other case resets and sends the challenge. Example: SelectLevel with fight
	/// prepare shown, then FightPrepare on a level with no hiring, reaches the request.
	/// </summary>
	public bool StartGame(FFestivalManager.EStartGameState state, ulong uid = 0uL)
	{
		if (this.curState == state)
		{
		    FFileLogger.Log("[FFestivalManager]: StartGame curState is " + this.curState.ToString());
		    return false;
		}
		// The state is recorded before routing, so the next step must pass a different state to be
		// accepted.
		this.curState = state;
		tdrStruct.ResSpecialLevelDesc tdrRow = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
		if (state == FFestivalManager.EStartGameState.SelectLevel)
		{
		    if (tdrRow != null)
		    {
		        if (tdrRow.iIsShowFightPrepare == 1)
		        {
		            FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null, null);
		            return true;
		        }
		        if (tdrRow.iCanHireFriend == 1)
		        {
		            FFEStateManager.Instance.ReplaceState(typeof(FFEHireFriendState), null, null);
		            return true;
		        }
		    }
		}
		else
		{
		    if (state == FFestivalManager.EStartGameState.FightPrepare && tdrRow != null && tdrRow.iCanHireFriend == 1)
		    {
		        FFEStateManager.Instance.ReplaceState(typeof(FFEHireFriendState), null, null);
		        return true;
		    }
		}
		// Reset sets the state back to None, so a later run can start again from SelectLevel.
		this.Reset();
		FGameRoot.Instance.levelMgr.HandleFestivalStartChlgReq(uid);
		return true;
	}
}
