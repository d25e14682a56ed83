using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using tsf4g_tdr_csharp;
using PathologicalGames;
using protocol;

public class FTeamPVEBotMgr : MonoBehaviour, IEventListener
{

	public static bool USE_PROTOBUF_DEBUG = false;
	public static bool USE_SERVER_NOTIFY = true;
	public static bool USE_SERVER_SKILL_SYNC_NOTIFY = true;


    protected FTaskLevelData.sLevelData levelDataDesc;
    protected int levelIdx;

    protected bool isPlayerMoving;
    protected int switchNextLevelBunkerID = -1;
    protected int switchNextLevelEventID = -1;
    protected FBunker switchNextLevelBunker;

    protected Dictionary<System.UInt16, FPawn> botDict = new  Dictionary<System.UInt16, FPawn>();
    protected static uint curSequence = 1;
    protected string curLevelSceneName = string.Empty;
    protected string lastLevelSceneName = string.Empty;
    protected GameObject curLevelScene;
    protected GameObject lastLevelScene;
	protected GameObject curRunningSubLevel;
	protected GameObject lastSubLevelObj = null;

    public FEffectManager EffectManager
    {
        get
        {
            return effectManager;
        }
    }
	
	protected	int waitLevelID = -1;
	protected	int waitLevelIdx = -1;
	
	protected FEffectManager effectManager = null;
	protected	bool hasTranslatePlayer = false;
    protected  bool isWaitToNextLevel = false;
	protected bool isSuppendState = false;

	protected CSSyncRandSpawnInfoNotify randSpawnInfo;
	protected int subLevelBossCount;
	protected float subLevelBossCrazyLeftTime;
	protected CSMultiPveSubLevelSettleNotify multiPveSubSettleNotify;
	protected CSMultiPveEndSettleNotify multiPveEndSettleNotify;
	protected int subLevelTriggerEventID;
	protected int multiPVELevelID = -1;
	protected float speed_fractor = 1f;
	
	
	public Dictionary<System.UInt16,FTeamPVEGameRoleInfo>
		mPVETeammateList = new Dictionary<System.UInt16,FTeamPVEGameRoleInfo>();
	protected TssSdtInt		canuseReliveCoin	= (TssSdtInt)0;		///< 剩余可召唤数量(下次召唤需扣的抗性值)
	public int ReliveCoinCount
	{
		get
		{
			return (int)canuseReliveCoin;
		}
	}
	void Update()
	{
		foreach(System.UInt16 key in mPVETeammateList.Keys)
		{
			if(mPVETeammateList[key] != null)
			{
				if(mPVETeammateList[key].state == FTeamPVEGameRoleState.AllDied ||
					mPVETeammateList[key].state == FTeamPVEGameRoleState.Revive	)
				{
					mPVETeammateList[key].reviveTime -= RealTime.deltaTime;
					if(mPVETeammateList[key].reviveTime < 0)
					{
						mPVETeammateList[key].reviveTime = 0;
					}
				}
			}
		}
	}
	public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		switch (key)
		{
        case GameLogicEventDefs.TaskLevel_InLevelEvent:
        {
            InLevelEvent param = param1 as InLevelEvent;
            OnInLevelEvent(param);
        }
        break;
		case GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_START:
		{
			FFileLogger.Log("FTeamPVEBotMgr, Recv EVENT_TRANSLATE_TO_SUBLEVEL_START");
			
		}
			break;
		case GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_END:
		{
			FFileLogger.Log("FTeamPVEBotMgr, Recv EVENT_TRANSLATE_TO_SUBLEVEL_END");

		}
			break;
		case FEventDefine.NOTIFY_PVE_MOVE_SUPPEND_STATE:
		{
			isSuppendState = (bool)(param1);
		   		
			if(!isSuppendState && isWaitToNextLevel)
			{
				FDebug.LogForDebug("FTeamPVEBotMgr, !this.isSuppendState && this.isWaitToNextLevel, now move to next level");
				FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PATH_MOVE_EVENT, null, null);
				isWaitToNextLevel = false;
			}
			
		}
			break;
		default:
			break;
		}
        return true;
	}


	void UnloadUnusedAssets()
	{
		Resources.UnloadUnusedAssets();
	}

	void FinishSwitchToNextLevel(int eventId, bool imd = false)
	{
		bool canMove = (imd) ? true : (eventId == this.subLevelTriggerEventID);
        if (this.isPlayerMoving && canMove)
        {
            if (this.lastSubLevelObj != null)
            {
                GameObject.Destroy(this.lastSubLevelObj);
                this.lastSubLevelObj = null;
            }
            if (this.lastLevelScene != null)
            {
                GameObject.Destroy(this.lastLevelScene);
                this.lastLevelScene = null;
            }
			
			this.Invoke("UnloadUnusedAssets", 0.1f);
            
            CSMatchReq csMatchReq = new CSMatchReq();
            csMatchReq.chOperation = (sbyte)MatchOpType.TRANSLATE_TO_NEXT;
            csMatchReq.stMatchDataReq.construct(csMatchReq.chOperation);
            csMatchReq.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
            csMatchReq.stMatchCommon.wCharacterId = FPlayerController.Instance.CharactorId;
            csMatchReq.dwSequence = curSequence;
            curSequence++;

            csMatchReq.stMatchDataReq.stSwitchNextLevelReq.wCharaterId = FPlayerController.Instance.CharactorId;
            csMatchReq.stMatchDataReq.stSwitchNextLevelReq.nLevelIdx = (short)this.levelIdx;
			csMatchReq.stMatchDataReq.stSwitchNextLevelReq.nLevelEventID = (short)eventId;
			csMatchReq.stMatchDataReq.stSwitchNextLevelReq.dwCoverID = (uint)(this.switchNextLevelBunkerID);
			FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_CS_MATCH_REQ, csMatchReq);
			
            this.switchNextLevelBunkerID = -1;
            this.switchNextLevelBunker = null;
            this.switchNextLevelEventID = -1;
            this.isPlayerMoving = false;

            FFileLogger.Log("send stSwitchNextLevelReq, wCharaterId=" + FPlayerController.Instance.CharactorId + " nLevelIdx=" + levelIdx + " nLevelEventID=" + eventId);

            this.isPlayerMoving = false;
            this.isWaitToNextLevel = false;

            Dump_RecordInfo();
        }
	}
	
	
    public void OnInLevelEvent(InLevelEvent param)
    {
		FinishSwitchToNextLevel(param.eventID);
    }

	
	uint[] eventKeyArray  = new uint[] { GameLogicEventDefs.TaskLevel_InLevelEvent, GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_START, GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_END, 
                                 FEventDefine.NOTIFY_PVE_MOVE_SUPPEND_STATE                                                   
                               };	
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
	public virtual void AttachEvent()
	{
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
	}


	public virtual void DetachEvent()
	{
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
	}
	
	
	bool GetSpawnMovePathBySpawnPointIdx(int spawnPosId, out FTaskLevelData.sRoute route)
	{
		route = null;
		if (levelDataDesc == null || levelDataDesc.out_spawn_points == null || levelDataDesc.out_routes == null)
		{
		}else if (spawnPosId >= 0 && spawnPosId < levelDataDesc.out_spawn_points.Length)
		{
			int routeIdx = levelDataDesc.out_spawn_points[spawnPosId].route_idx;
			if (routeIdx >= 0 && routeIdx < levelDataDesc.out_routes.Length)
			{
				route = levelDataDesc.out_routes[routeIdx];
				if (route != null)
				{
					return true;
				}
			}
		}
		return false;
	}
		
	bool GetSpawnMovePathByRouteIdx(int routeIdx, out FTaskLevelData.sRoute route)
	{
		route = null;
		if (levelDataDesc == null || levelDataDesc.out_spawn_points == null || levelDataDesc.out_routes == null)
		{
		}else if (routeIdx >= 0 && routeIdx < levelDataDesc.out_routes.Length)
		{
			route = levelDataDesc.out_routes[routeIdx];
			if (route != null)
			{
				return true;
			}
		}
		return false;
	}
		
	bool GetSpawnPointById(int spawnPosId, out FTaskLevelData.sSpawnPoint spawnPos)
	{
		spawnPos = null;
		if (levelDataDesc == null || levelDataDesc.out_spawn_points == null)
		{
		}else if (spawnPosId >= 0 && spawnPosId < levelDataDesc.out_spawn_points.Length)
		{
			spawnPos = levelDataDesc.out_spawn_points[spawnPosId];
			if (spawnPos != null)
			{
				return true;
			}
		}
		return false;
	}

	FTaskLevelData.sLevelData LoadLevelData(string levelDataPath)
	{
		FLoadReq loadReq = FResourceMgr.CreateLoadReq(levelDataPath);
		FResourceMgr.Instance.Load(loadReq, false);
		
		if (loadReq != null && loadReq.asset != null)
		{
			FTaskLevelData loader = new FTaskLevelData();
			TextAsset textAsset = loadReq.asset as TextAsset;
			if (textAsset != null)
			{
				Stream stream = new MemoryStream(textAsset.bytes);
				BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.Default);
				FTaskLevelData.sLevelData ret = null;
				if (loader.load_level_data(reader, out ret))
				{
					return ret;
				}
			}
		}
		else
		{
			FFileLogger.LogError("LoadLevelData Failed, file=" + levelDataPath);
		}
		return null;
	}

	
	//外部调用对象死亡发出
	public void OnUnitDied(FPawn targetPawn)
	{
		if (null != targetPawn)
		{
			if (targetPawn.CanReborn)
			{
				FFileLogger.Log(string.Format("FTeamPVEBotMgr::OnUnitDied\tpawn can reborn, do not remove. pawnName:{0}, pawnID:{1}"
					, targetPawn.pawnName, targetPawn.PawnID));
				return;
			}

			botDict.Remove(targetPawn.UnitID);
		}
    }

    public FPawn FindBotPawn(System.UInt16 unitId)
    {
		if( botDict.ContainsKey(unitId) )
		{
        	return botDict[unitId];
		}
		return null;
    }

	void TransportSimPlayersToNextSubLevel()
	{
		ushort[] playerIDList = FGameManager.Instance.MatchMsgDispatcher.PlayerIDList;
		for (int playerIDIdx = 0; playerIDIdx < playerIDList.Length; playerIDIdx++)
		{
			FController c =  FGameManager.Instance.MatchMsgDispatcher.FindController(playerIDList[playerIDIdx]);
            if (c is FPlayerController)
            {
				continue;
            }
            else if (c is FOfflinePlayerAIController)
            {
                FOfflinePlayerAIController oc = (c as FOfflinePlayerAIController);
                if (null == oc.CurBunker)
                {
					FFileLogger.LogError("FTeamPVEBotMgr::TransportSimPlayersToNextSubLevel\tc is FOfflinePlayerAIController null == oc.CurBunker");
                    continue;
                }

                FMatchWidget matchWidget = oc.CurBunker.GetComponent<FMatchWidget>();
                if (null == matchWidget)
                {
					FFileLogger.LogError("FTeamPVEBotMgr::TransportSimPlayersToNextSubLevel\tc is FOfflinePlayerAIController null == matchWidget");
                    continue;
                }

                if (matchWidget.levelIdx - 1 == levelIdx)
				{
					FFileLogger.Log(string.Format("FTeamPVEBotMgr::TransportSimPlayersToNextSubLevel matchWidget.levelIdx == levelIdx, not move! playerID:{0}, WidgetID:{1}, levelIdx:{2}"
						, playerIDList[playerIDIdx], matchWidget.WidgetID, levelIdx));
                    continue;
				}
                if (oc.CurBunker != null && oc.CurBunker.NextBunkerGroup != null)
                {
                    FBunkerGroup bunkerGroup = oc.CurBunker.NextBunkerGroup.GetComponent<FBunkerGroup>();
                    if (bunkerGroup != null && bunkerGroup.StartBunker != null)
                    {
                        oc.TransportToBunker(bunkerGroup.StartBunker.GetComponent<FBunker>());
                    }
                    else
                    {
                        FDebug.LogError("[2]TransportSimPlayersToNextSubLevel, bunkerGroup != null && bunkerGroup.StartBunker != null failed!");
                    }
                }
                else
                {
                    FDebug.LogError("[2]oc.CurBunker != null && sc.CurBunker.NextBunkerGroup != null failed!");
                }
            }
            else if (c is FSimulateController)
            {
                FSimulateController sc = (c as FSimulateController);
                if (null == sc.CurBunker)
                {
					FFileLogger.LogError("FTeamPVEBotMgr::TransportSimPlayersToNextSubLevel\tc is FSimulateController null == sc.CurBunker");
                    continue;
                }
				
                FMatchWidget matchWidget = sc.CurBunker.GetComponent<FMatchWidget>();
                if (null == matchWidget)
                {
					FFileLogger.LogError("FTeamPVEBotMgr::TransportSimPlayersToNextSubLevel\tc is FSimulateController null == matchWidget");
                    continue;
                }

                if (matchWidget.levelIdx - 1 == levelIdx)
				{
					FFileLogger.Log(string.Format("FTeamPVEBotMgr::TransportSimPlayersToNextSubLevel matchWidget.levelIdx == levelIdx, not move! playerID:{0}, WidgetID:{1}, levelIdx:{2}"
						, playerIDList[playerIDIdx], matchWidget.WidgetID, levelIdx));
                    continue;
				}
                if (sc.CurBunker != null && sc.CurBunker.NextBunkerGroup != null)
                {
                    FBunkerGroup bunkerGroup = sc.CurBunker.NextBunkerGroup.GetComponent<FBunkerGroup>();
                    if (bunkerGroup != null && bunkerGroup.StartBunker != null)
                    {
                        sc.TransportToBunker(bunkerGroup.StartBunker.GetComponent<FBunker>());
                    }
                    else
                    {
                        FDebug.LogError("[3]TransportSimPlayersToNextSubLevel, bunkerGroup != null && bunkerGroup.StartBunker != null failed!");
                    }
                }
                else
                {
                    FDebug.LogError("[3]sc.CurBunker != null && sc.CurBunker.NextBunkerGroup != null failed!");
                }
            }
		}
	}
	
	public bool LoadSubLevelSence(int levelId, int idx)
	{
		FFileLogger.Log(string.Format("FTeamPVEBotMgr::LoadSubLevelSence\tmultiPVELevelID = {0}, levelIdx = {1}", levelId, idx));
        this.multiPVELevelID = levelId;
        this.levelIdx = idx;
        subLevelTriggerEventID = -1;
		var levelRecord = FTableMgr.Instance.multiPVELevelListTable.FindRecord(levelId);
        if (null == levelRecord)
        {
            return false;
        }
        
		if (idx >= 0 && idx < levelRecord.iSubLevelCount)
		{
			this.subLevelTriggerEventID = levelRecord.astSubLevelInfos[idx].iEventID;
			string levelDataPath = FTableMgr.BytesToString(ref levelRecord.astSubLevelInfos[idx].szLevelDataPath);
			try
			{
                if (!string.IsNullOrEmpty(levelDataPath))
                {
				    levelDataDesc = LoadLevelData(levelDataPath);
                }
			}
			catch (System.Exception ex)
			{
				FFileLogger.LogError("FTeamPVEBotMgr.Start(), " + ex.ToString());
			}

			string levelSceneName = FTableMgr.BytesToString(ref levelRecord.astSubLevelInfos[idx].szLevelScenePath);
			if (string.IsNullOrEmpty(levelSceneName))
			{
				FFileLogger.LogError("string.IsNullOrEmpty curLevelSceneName");
				return false;
			}
			if (levelSceneName != curLevelSceneName)
			{
				FFileLogger.Log("FTeamPVEBotMgr::LoadSubTaskLevel\t NOT Load Same Scene");
				FLoadReq loadReq = FResourceMgr.CreateLoadReq(levelSceneName);
                FResourceMgr.Instance.Load(loadReq, false);
                if (loadReq.asset == null)
                {
					FFileLogger.LogError(levelSceneName + " is invalid");
                    return false;
                }
				this.lastLevelSceneName = curLevelSceneName;
				curLevelSceneName = levelSceneName;
				this.lastLevelScene = this.curLevelScene;
				this.curLevelScene = UnityEngine.Object.Instantiate(loadReq.asset) as GameObject;
				if (this.curLevelScene == null)
				{
					FFileLogger.LogError("this.curLevelScene == null");
					return false;
				}
			}
			else
			{
				this.lastLevelScene = null;
				this.lastLevelSceneName = curLevelSceneName;
				curLevelSceneName = levelSceneName;
				FFileLogger.Log("FTeamPVEBotMgr::LoadSubTaskLevel\t Load Same Scene");
			}

			StaticBatchingUtility.Combine(this.curLevelScene);
			return true;
		}
		return false;
	}
	
	public tdrStruct.ResMultiPVELevelList GetCurMultiPVELevelTable()
	{
		return FTableMgr.Instance.multiPVELevelListTable.FindRecord(this.multiPVELevelID);
	}
	public tdrStruct.MultiPVESubLevelInfo GetCurSubLevelInfo()
	{
		tdrStruct.ResMultiPVELevelList tiSetPveLevel = FTableMgr.Instance.multiPVELevelListTable.FindRecord(this.multiPVELevelID);
		if(tiSetPveLevel != null)
		{
			return tiSetPveLevel.astSubLevelInfos[this.levelIdx];
		}
		return null;
	}

	public bool LoadSubTaskLevel(int levelId, int idx)
	{
		FFileLogger.Log(string.Format("FTeamPVEBotMgr::LoadSubTaskLevel\tmultiPVELevelID = {0}, levelIdx = {1}", levelId, idx));
        this.multiPVELevelID = levelId;
        this.levelIdx = idx;
        
		subLevelBossCount = 0;
		subLevelBossCrazyLeftTime = 0.0f;
		
		var poolManager = FPoolUtils.GetPool(EPoolType.Unit);
		if (poolManager != null)
		{
			poolManager.RemoveAll();
			UnloadUnusedAssets();
		}

		var levelRecord = FTableMgr.Instance.multiPVELevelListTable.FindRecord(levelId);
		if (null == levelRecord)
		{
            return false;
		}

		if (idx >= 0 && idx < levelRecord.iSubLevelCount)
		{
			string sceneRecordPath = FTableMgr.BytesToString(ref levelRecord.astSubLevelInfos[idx].szTaskLevelPath);
			FLoadReq loadReq2 = FResourceMgr.CreateLoadReq(sceneRecordPath);
			FResourceMgr.Instance.Load(loadReq2, false);
			
			if (loadReq2.asset == null)
			{
				FFileLogger.LogError("loadReq2.asset == null");
				return false;
			}
			
			GameObject subLevelObj = UnityEngine.Object.Instantiate(loadReq2.asset) as GameObject;
			if (subLevelObj == null)
			{
				FFileLogger.LogError("ubLevelObj == null");
                return false;
			}
			FGameManager.Instance.LoadParallelEffect(subLevelObj);
			FTaskLevel taskLevel = subLevelObj.GetComponent<FTaskLevel>();
			if (taskLevel != null)
			{
				taskLevel.IsWaitStartGame = false;

				if (!taskLevel.dynamicSpawnOnTeamPVE)
				{
					FDebug.LogForDebug("FTeamPVEBotMgr::LoadSubTaskLevel, dynamicSpawnOnTeamPVE=false");
					taskLevel.AutoGenSpawnItems(0);
					taskLevel.InitSpawnPool();
				}
				else
				{
					FDebug.LogForDebug("FTeamPVEBotMgr::LoadSubTaskLevel, dynamicSpawnOnTeamPVE=true");
					if (this.randSpawnInfo != null && this.randSpawnInfo.iMapID == this.multiPVELevelID 
						&& this.randSpawnInfo.nLevelIdx == this.levelIdx)
					{
						FDebug.LogForDebug(string.Format("FTeamPVEBotMgr::LoadSubTaskLevel, Has Receive Cache, levelID:{0}, levelIdx:{1}",
						                                 this.multiPVELevelID, this.levelIdx));
						DynamicRandSpawn(taskLevel, ref this.randSpawnInfo);
					}
					else
					{
						this.waitLevelID = this.multiPVELevelID;
						this.waitLevelIdx = this.levelIdx;
						FDebug.LogForDebug(string.Format("FTeamPVEBotMgr::LoadSubTaskLevel, Wait, levelID:{0}, levelIdx:{1}",
						                                 this.waitLevelID, this.waitLevelIdx));
					}
				}

				lastSubLevelObj = curRunningSubLevel;
				curRunningSubLevel = subLevelObj;
				//设置暴动时间
				this.subLevelBossCrazyLeftTime = levelRecord.astSubLevelInfos[idx].fIrritableTime;
                return true;
			}
			else
			{
				FFileLogger.LogError("taskLevel == null");
			}
		}
		return false;
	}
    public void InitPVETeammateInfo(protocol.CSMatchPlayerData[] matchPlayerDatas)
    {
		if( matchPlayerDatas == null || matchPlayerDatas.Length == 0)
        {
			FFileLogger.LogError(string.Format("FTeamPVEBotMgr::InitPVETeammateInfo\tnull == matchPlayerDatas || 0 == matchPlayerDatas.Length"));
            return;
        }
		mPVETeammateList.Clear();
        for (int i = 0; i < matchPlayerDatas.Length; i++)
        {
            protocol.CSMatchPlayerData _data = matchPlayerDatas[i];
            if( null == _data )
            {
                continue;
			}
			if (!mPVETeammateList.ContainsKey(_data.wCharacterId))
			{
				FTeamPVEGameRoleInfo item = new FTeamPVEGameRoleInfo();
				item.state = (_data.bGameState == (byte)protocol.MacthPlayerGameState.MATCH_PLAYER_NET_DISCONNECTED)
					? FTeamPVEGameRoleState.Disconnection : FTeamPVEGameRoleState.Default;
                
				item.SetVoipState( _data.chIsVoipActive == 1 ? EVoipState.Able_Speak : EVoipState.Forbid_All);
				
				item.charId = _data.wCharacterId;
				item.ullRole = _data.ullRoleID;
				item.totalDamage = 0;
				item.totalScore = 0;
				item.percentDamage = 0;
				item.reviveTime = _data.bReviveTime;
				item.reviveCount = _data.bMultiPveReliveCoin;
				if(item.state == FTeamPVEGameRoleState.Default && item.reviveTime > 0)
				{
					item.state = FTeamPVEGameRoleState.Revive;
				}
				item.playerName = FTableMgr.BytesToString(ref _data.szPlayerName);
				mPVETeammateList[_data.wCharacterId] = item;
				FFileLogger.Log("[FTeamPVEBotMgr]:Init charId=" + item.charId 
				                   + " reviveTime=" + item.reviveTime
				                   + "  coin=" + item.reviveCount);
			}
        }
    }

	public FTeamPVEGameRoleInfo GetPVETeammate(System.UInt16 simulateID)
	{
		if(this.mPVETeammateList.ContainsKey(simulateID))
		{
			return this.mPVETeammateList[simulateID];
		}
		return null;
	}

    public void OnUnitDied(System.UInt16 targetID, FPawn targetPawn, System.UInt16 killID, FPawn killPawn, int rebornTime, int rebornCoin)
    {
		if(FPlayerController.Instance != null && killID == FPlayerController.Instance.CharactorId
			&& ((null != targetPawn) && (!targetPawn.IsBoss())))
        {
            int basic = targetPawn.GetBaseScore();
            int extra = 0;

            if(killPawn)
            {
                extra = targetPawn.GetRewardScore(killPawn.mutiKillLevel);
            }

			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_EXTRA_SCORE_BROAD, basic + extra, targetPawn.GetHeadPostion());
        }
        
		if( this.mPVETeammateList.ContainsKey(targetID) && this.mPVETeammateList[targetID] != null )
		{
			if( this.mPVETeammateList[targetID].state != FTeamPVEGameRoleState.Revive
				&& this.mPVETeammateList[targetID].state != FTeamPVEGameRoleState.AllDied )
			{
				this.mPVETeammateList[targetID].state = FTeamPVEGameRoleState.Revive;
				this.mPVETeammateList[targetID].reviveTime = rebornTime;
				this.mPVETeammateList[targetID].reviveCount = rebornCoin;
				if(targetID == FPlayerController.Instance.CharactorId)
				{
					FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_ALLDEAD_BROAD, false, null);
				}
				else
				{
					FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_PLAYERDIED_BROAD, targetID, null);
				}
				FDebug.Log("[FTeamPVEBotMgr]:OnDied reviveTime=" + rebornTime + "  coin=" + rebornCoin);
			}
		}

		if(null != targetPawn && targetPawn.IsBoss())
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NOTIFY_BOSS_DIED, targetID, null);
		}
    }

	public void OnAddBossDamage(System.UInt16 charactorID, int damage, FPawn boss)
	{
		if( this.mPVETeammateList.ContainsKey(charactorID) )
		{
			this.mPVETeammateList[charactorID].totalDamage += damage;
			int totalDamage = 0;
			foreach (System.UInt16 key in this.mPVETeammateList.Keys)
			{
				if(this.mPVETeammateList[key] != null)
				{
					totalDamage +=  this.mPVETeammateList[key].totalDamage;
				}
			}
			if(totalDamage > 0)
			{
				this.mPVETeammateList[charactorID].percentDamage 
					= this.mPVETeammateList[charactorID].totalDamage * 100 / totalDamage;
			}
			else
			{
				this.mPVETeammateList[charactorID].percentDamage = 100;
			}
			if(FPlayerController.Instance != null && charactorID == FPlayerController.Instance.CharactorId && !boss.isDead)
			{
				float score = 1f;
				if (boss.maxHealth > 0)
				{
					score = (boss.GetBaseScore() * damage / boss.maxHealth);
				}
				
				if(score < 1)
				{
					score = 1;
				}
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_HIT_TIP_BROAD, (int)score, boss.GetHeadPostion());
			}
		}
	}
	private void OnAllDeadNotify(ref protocol.CSMultiPveAllDeadNotify notify)
	{
		if(!IsTeamAllDead())
		{
			FFileLogger.LogError("[FTeamPVEBptMgr]:OnAllDeadNotify Client Teammate not is all Died.");
		}
		foreach (System.UInt16 key in this.mPVETeammateList.Keys)
        {
            if(this.mPVETeammateList[key] != null 
				&& this.mPVETeammateList[key].state != FTeamPVEGameRoleState.Disconnection)
            {
				this.mPVETeammateList[key].state = FTeamPVEGameRoleState.AllDied;
				this.mPVETeammateList[key].reviveTime = notify.chDeadlineTickTime;
            }
        }
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_ALLDEAD_BROAD, true, null);
	}
	private void OnAllDeadEndNotify(ref protocol.CSMultiPveAllDeadEndNotify notify)
	{
		for(int i = 0; i < notify.iCount; i++)
		{
			if(notify.astMultiPveAllDeadEndInfo[i] != null)
			{
				if(this.mPVETeammateList.ContainsKey(notify.astMultiPveAllDeadEndInfo[i].wCharacterId)
					&& this.mPVETeammateList[notify.astMultiPveAllDeadEndInfo[i].wCharacterId] != null)
		        {
					this.mPVETeammateList[notify.astMultiPveAllDeadEndInfo[i].wCharacterId].state = FTeamPVEGameRoleState.Revive;
					this.mPVETeammateList[notify.astMultiPveAllDeadEndInfo[i].wCharacterId].reviveTime 
						= notify.astMultiPveAllDeadEndInfo[i].iLeftAutoLiveTime;
		        }

				FPawn pawn =  FGameManager.Instance.MatchMsgDispatcher.FindPawn(notify.astMultiPveAllDeadEndInfo[i].wCharacterId);
				if(pawn)
				{
					if(!pawn.isDead && notify.astMultiPveAllDeadEndInfo[i].iLeftAutoLiveTime <= 0)
					{
						OnPlayerReborn(notify.astMultiPveAllDeadEndInfo[i].wCharacterId);
					}
					else if(notify.astMultiPveAllDeadEndInfo[i].wCharacterId == FPlayerController.Instance.CharactorId)
					{
						FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_ALLDEAD_BROAD, false, null);
					}
				}
			}
		}
	}
	
	void ImmRebornAddBuff(int buffId)
	{
		FPlayerPawn pawn = FPlayerController.Instance.MyPawn as FPlayerPawn;
        if (pawn == null)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:ImmRebornAddBuff MyPawn is null.");
            return;
        }
        
        BuffDataMsg buffMsg = new BuffDataMsg();
        tdrStruct.ResBuffCfg buffRecord = FTableMgr.Instance.buffCfgTable.FindRecord(buffId);
        if (null == buffRecord)
		{
			FFileLogger.LogError("[FTeamPVEBotMgr]:ImmRebornAddBuff BuffId = "+ buffId + " is not exits.");
			return;
		}

		buffMsg.buffID = buffId;
		buffMsg.buffTargetType = buffRecord.iTargetType;
		buffMsg.source = pawn;
		if (buffRecord.iTargetType == 1)
		{
			buffMsg.targetList.Add(pawn);
		}
		else if (buffRecord.iTargetType == 2)
		{
			if (pawn.weaponManager)
			{
				foreach( FWeaponKeyBinder w in pawn.weaponManager.guns )
				{
					if (w == null || w.bSkillWeapon)
					{
						continue;
					}
					buffMsg.targetList.Add(w.gun);
				}
			}
		}
		else
		{
			FFileLogger.LogError("[FTeamPVEBotMgr]:ImmRebornAddBuff BuffId = "+ buffId + " type= "+buffRecord.iTargetType+ " is error.");
			return;
		}

		string desc = FTableMgr.BytesToString(ref buffRecord.szBuffName);

		FHUD hud = FPlayerController.Instance.myHUD;
		if(null != hud)
		{
			bool isSelfCamp = FPlayerController.Instance.CurBunker.BunkerSideType == (int)FBunker.SideType.SideType_Right;
			if( hud.pickBuffTips != null )
			{
				hud.pickBuffTips.ShowPickBuffName(desc, isSelfCamp);
			}
		}
		
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT,
			buffMsg, new FBuffSrcInfo (protocol.BuffSrcType.BUFF_SRC_PICKUP, 0, 0));
	}
	
	public void HandleReviveTeammate(int type, System.UInt16 charactorID, System.UInt16 rebornID)
	{
		CSMatchReq csMatchReq = new CSMatchReq();
		csMatchReq.stMatchCommon.dwCurTime = 0;
        csMatchReq.stMatchCommon.wCharacterId = FPlayerController.Instance.CharactorId;
        csMatchReq.chOperation = (sbyte)MatchOpType.PVE_RELIVE_REQ;
        csMatchReq.stMatchDataReq.construct(csMatchReq.chOperation);
		protocol.CSMultiPveReliveReq relive = csMatchReq.stMatchDataReq.stMultiPveReliveReq;
		relive.iResType = type;
		relive.wCharacterId = charactorID;
		relive.wRebornCharacterId = rebornID;
        FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_CS_MATCH_REQ, csMatchReq);

		this.Invoke("ReviveTeammateNetRspTimeout", 5f);
    }
	private void ReviveTeammateNetRspTimeout()
	{
		FPopMsgMgr.Instance.ClearAll();
		FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700034), POPMSG_TYPE.OK, string.Empty
	        , this.QuitToFrontEndAndReconnect, null, null);
	}
	public void QuitToFrontEndAndReconnect(bool isConfirmed)
	{
		FFileLogger.Log("FTeamPVEBotMgr::QuitToFrontEndAndReconnect");
		FMultiPVEConnectMgr.Instance.handlePopUIEnd = false;
		FMultiPVEConnectMgr.Instance.HandleReConnectMultiPveReq((int)protocol.MatchReConnectStateType.MATCH_RE_CONNECT_STATE_ERROR);
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
	}
	
	public void TellServerGameNetState()
	{
		CSMatchReq csMatchReq = new CSMatchReq();
		csMatchReq.stMatchCommon.dwCurTime = 0;
        csMatchReq.stMatchCommon.wCharacterId = FPlayerController.Instance.CharactorId;
        csMatchReq.chOperation = (sbyte)MatchOpType.PVE_NETWORK_REQ;
        csMatchReq.stMatchDataReq.construct(csMatchReq.chOperation);
		protocol.CSMultiPveNetworkReq network = csMatchReq.stMatchDataReq.stMultiPveNetworkReq;
		network.stNetworkInfo.wCharacterId = FPlayerController.Instance.CharactorId;
		network.stNetworkInfo.chNetworkType = (sbyte)(int)Application.internetReachability;
		network.stNetworkInfo.iNetworkDelay = FPVPManger.Instance.GetNetDelay();
		FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_CS_MATCH_REQ, csMatchReq);
	}

    public bool IsHaveBoss()
    {
		foreach (System.UInt16 key in this.botDict.Keys)
		{
			if(this.botDict[key] != null && this.botDict[key].IsBoss())
			{
				return true;
			}
		}
        return false;
    }
    public bool IsTeamAllDead()
    {
		foreach (System.UInt16 key in this.mPVETeammateList.Keys)
        {
			FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(key);
			if(pawn != null && !pawn.isDead)
			{
				return false;
			}
        }
		return true;
    }
	public void OnTeammateLeave(ushort charactorID)
	{
		if(this.mPVETeammateList.ContainsKey(charactorID))
		{
			this.mPVETeammateList[charactorID].state = FTeamPVEGameRoleState.Disconnection;
		}
	}
	public void OnTeammateReconnect(protocol.CSMatchPlayerData data)
	{
		if(data == null)
		{
			FFileLogger.LogError("[FTeamPVEBotMgr]:OnTeammateReconnect data is null.");
			return;
		}
		foreach (System.UInt16 key in this.mPVETeammateList.Keys)
		{
			FTeamPVEGameRoleInfo gameData = this.mPVETeammateList[key];
			if(gameData != null && gameData.ullRole == data.ullRoleID)
			{
				gameData.state = (data.bGameState == (byte)protocol.MacthPlayerGameState.MATCH_PLAYER_NET_DISCONNECTED)
					? FTeamPVEGameRoleState.Disconnection : FTeamPVEGameRoleState.Default;
				gameData.charId = data.wCharacterId;
				gameData.ullRole = data.ullRoleID;
				gameData.reviveTime = data.bReviveTime;
				gameData.reviveCount = data.bMultiPveReliveCoin;
				if(gameData.state == FTeamPVEGameRoleState.Default && gameData.reviveTime > 0)
				{
					gameData.state = FTeamPVEGameRoleState.Revive;
				}

				EVoipState oldState = gameData.GetVoipState();
				gameData.SetVoipState(EVoipState.None);
				
				bool newState = (data.chIsVoipActive == 1);
				if (oldState == EVoipState.Forbid_Speak)
				{
					gameData.SetVoipState( newState ? EVoipState.Able_Only_Listen : EVoipState.Forbid_All);
				}
				else
				{
					gameData.SetVoipState( newState ? EVoipState.Able_Speak : EVoipState.Forbid_All);
				}
			
				if(data.wCharacterId != key
			   && !this.mPVETeammateList.ContainsKey(data.wCharacterId))
				{
					this.mPVETeammateList.Remove(key);
					FFileLogger.Log(string.Format("FTeamPVEBotMgr::OnTeammateReconnect[1],mPVETeammateList.Add, wCharacterId:{0}", data.wCharacterId));
					this.mPVETeammateList.Add(data.wCharacterId, gameData);
				}
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TEAMPVE_REFRESH_PLAYERINFO_EVENT, null, null);
				return;
			}
		}
		if(!this.mPVETeammateList.ContainsKey(data.wCharacterId))
		{
			FTeamPVEGameRoleInfo item= new FTeamPVEGameRoleInfo();
			item.state = (data.bGameState == (byte)protocol.MacthPlayerGameState.MATCH_PLAYER_NET_DISCONNECTED)
				? FTeamPVEGameRoleState.Disconnection : FTeamPVEGameRoleState.Default;

			item.SetVoipState( data.chIsVoipActive == 1 ? EVoipState.Able_Speak : EVoipState.Forbid_All);

			item.charId = data.wCharacterId;
			item.ullRole = data.ullRoleID;
			item.reviveTime = data.bReviveTime;
			item.reviveCount = data.bMultiPveReliveCoin;
			if(item.state == FTeamPVEGameRoleState.Default && item.reviveTime > 0)
			{
				item.state = FTeamPVEGameRoleState.Revive;
			}
			FFileLogger.Log(string.Format("FTeamPVEBotMgr::OnTeammateReconnect[2],mPVETeammateList.Add, wCharacterId:{0}", data.wCharacterId));
			this.mPVETeammateList.Add(data.wCharacterId, item);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TEAMPVE_REFRESH_PLAYERINFO_EVENT, null, null);
		}
	}
	public void OnRefreshReviveStateReconnect()
	{
		FTeamPVEGameRoleInfo item = this.GetPVETeammate(FPlayerController.Instance.CharactorId);
		if(item != null)
		{
			if(item.state == FTeamPVEGameRoleState.Revive)
			{
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_ALLDEAD_BROAD,
					false, null);
			}
			else if(item.state == FTeamPVEGameRoleState.AllDied)
			{
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_ALLDEAD_BROAD, true, null);
			}
		}
	}

    void Start()
    {
		this.AttachNetEvent();
		this.AttachEvent();
        this.effectManager = new FEffectManager();
    }

    void OnDestroy()
    {
		this.DetachNetEvent();
		this.DetachEvent();
    }

    private void AttachNetEvent()
    {
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MATCH_NOTIFY, new HandlePackage(this.HandleMatchNotify));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MATCH_RES, new HandlePackage(this.HandleMatchRsp));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MULTIPVE_SUB_LEVEL_SETTLE_NOTIFY, new HandlePackage(this.HandlePVESettleNotify));
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MULTIPVE_END_NOTIFY, new HandlePackage(this.HandlePVESettleNotify));
    }
    private void DetachNetEvent()
    {
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MATCH_NOTIFY, new HandlePackage(this.HandleMatchNotify));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MATCH_RES, new HandlePackage(this.HandleMatchRsp));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MULTIPVE_SUB_LEVEL_SETTLE_NOTIFY, new HandlePackage(this.HandlePVESettleNotify));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_CS_MULTIPVE_END_NOTIFY, new HandlePackage(this.HandlePVESettleNotify));
    }

    public FPawn UnitSpawn(System.UInt16 unitId, int npcResId, int incLevel, int spawnPosId, Vector3 position, Quaternion rotation, int pawnType)
    {
        if (npcResId > 0)
        {
			if(botDict.ContainsKey(unitId))
			{
				FFileLogger.LogError(string.Format("FTeamPVEBotMgr::UnitSpawn\tbotDict.ContainsKey(unitId) unitId = {0}", unitId));
				return null;
			}

            var record = FTableMgr.Instance.soldierBaseTable.FindRecord(npcResId);
            if (null != record)
            {
                var soldierPrefabPath = FTableMgr.Instance.ResourcePathIDToString(record.iPrefabPathID);
                var creature = FPoolUtils.Spawn(soldierPrefabPath, position, rotation, EPoolType.Unit);
                if (null != creature)
                {
                    var c = creature.GetComponentInChildren<FPawn>();
                    if (null != c)
                    {
                        c.teamNum = record.iTeamNum;
						c.pawnType = (EPawnType)pawnType;
                        c.iDropItemTableId = record.iDropItemTableID;
                        c.UnitID = unitId;
                        c.level = incLevel;
                        c.SetResId(npcResId, FPlayerController.Instance.MyPawn.level, true);
                        c.SpawnCallback();
                        if (c.IsBoss())
                        {
							subLevelBossCount++;
							FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.UNLOCK_BOSS_BUTTON, null, null);
                        }
                    }
                    var d = creature.GetComponentInChildren<FNetController>();
                    if (null != d)
                    {
                        d.CharactorId = unitId;
                        d.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(record.iAIID);
                        if (d.aiConfig == null)
                        {
                            d.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(0);
                        }
                        d.Init();
                        FTaskLevelData.sSpawnPoint spawnPointInfo;
                        if (GetSpawnPointById(spawnPosId, out spawnPointInfo))
                        {
                            d.spawnPointInfo = spawnPointInfo;
                        }
                    }

                    creature.SetActive(true);
                    creature.SendMessage("OnSpawn", creature, SendMessageOptions.DontRequireReceiver);

					if ((null != d) && (-1 != spawnPosId) && (!USE_SERVER_NOTIFY))
					{
						FTaskLevelData.sRoute movePath;
						if (GetSpawnMovePathBySpawnPointIdx(spawnPosId, out movePath))
						{	
							FMovePathParam param = new FMovePathParam();
							param.type = FNetController.EAbilityType.MovePath;
							param.moveSpeed = d.GetMoveSpeed();
							List<Vector3> pList = new List<Vector3>();
							for (int i=0; i<movePath.point_num; i++)
							{
								pList.Add(movePath.points[i]);
							}
							param.path = pList.ToArray();
							param.timeLimit = -1f;
							param.isLoop = false;
							d.PushAbility(param);
						}
						else
						{
							FAbilityParam param = new FAbilityParam();
							param.type = FNetController.EAbilityType.Idle;
							d.PushAbility(param);
						}
					}
					
                    botDict.Add(unitId, c);
					return c;
                }
            }
            else
            {
                FDebug.LogError("bot的prefab配置为空，请检查配置！");
            }
        }
        return null;
    }

    public void SendUnitStateInfo(System.UInt16 unitId, int unitType, int health, Vector3 pos)
    {
    }
    
	bool HandleMatchNotify(ushort msgID, ref CSMsgBody pkg)
    {
        if (null == pkg)
        {
            return false;
        }
		protocol.CSMatchNotify csMatchNotify = pkg.stMatchNotify;
        CSMatchDataNotify dataNotify = csMatchNotify.stMatchDataNotify;
        MatchOpType opType = (MatchOpType)csMatchNotify.chOperation;
        switch (opType)
		{
		case MatchOpType.NEW_UNIT_SPAWN:
            OnUnitSpawn(csMatchNotify.stMatchCommon, dataNotify.stSyncNewUnitSpawnRsp);
            break;
		case MatchOpType.UNIT_DIED:
            OnUnitDied(ref dataNotify.stUnitSpawnDiedRsp);
            break;
		case MatchOpType.NPC_RELIVE:
			OnNpcRelive(ref dataNotify.stNpcReliveNotify);
			break;
		case MatchOpType.TRANSLATE_TO_NEXT:
            OnPlayerStartMove();
            break;
		case MatchOpType.PVE_RELIVE_REQ:
			OnPlayerReviveNotify(ref dataNotify.stMultiPveReliveNotify);
			break;
		case MatchOpType.PVE_ALLDEAD_REQ:
			OnAllDeadNotify(ref dataNotify.stMultiPveAllDeadNotify);
			break;
		case MatchOpType.PVE_ALLDEADEND_NOTIFY:
			OnAllDeadEndNotify(ref dataNotify.stMultiPveAllDeadEndNotify);
			break;
		case MatchOpType.PVE_SCORE_NOTIFY:
			OnSycnPlayerScore(ref dataNotify.stMultiPveScoreNotify);
			break;
		case MatchOpType.PVE_NETWORK_NOTIFY:
			OnPlayerNetStateNotify(ref dataNotify.stMultiPveNetworkNotify);
			break;
		case MatchOpType.PVE_CANUSERELIVECOIN_REQ:
			OnRefreshCanuseReliveCoin(ref dataNotify.stMultiPveCanCostReliveNty);
			break;

		case MatchOpType.UNIT_CAST_SKILL:
            OnUnitCaseSkill(csMatchNotify.stMatchCommon, dataNotify.stSyncSkillCasetNotify);
            break;
		case MatchOpType.UNIT_MOVE:
            OnUnitMove(ref dataNotify.stSyncMoveNotify);
            break;
		case MatchOpType.UNIT_SYNC_STATE:
            OnUnitSyncState(ref dataNotify.stSyncStateNotify);
            break;

		case MatchOpType.UNIT_ABILITY_MOVE_ONPATH:
            OnAbilityMovePath(csMatchNotify.stMatchCommon, dataNotify.stMovePathNotify);
            break;
		case MatchOpType.UNIT_ABILITY_MOVETOPOS:
            OnAbilityMoveToPos(csMatchNotify.stMatchCommon, dataNotify.stMoveToPosNotify);
            break;
		case MatchOpType.SPAWN_WAVE_BEGIN:
			OnSpwanWaveBeginNotify(ref dataNotify.stSpawnWaveBeginNotify);
		    break;
		case MatchOpType.UNIT_SYNC_SKILL_EFFECT:
            OnSyncSkillEffectNotify(csMatchNotify.stMatchCommon, dataNotify.stSyncSkillEffectNotify);
            break;

		case MatchOpType.IN_GAME_NPC_DROP:
			OnInGameNpcDrop(ref csMatchNotify.stMatchCommon, ref dataNotify.stInGameNpcDropNotify);
			break;
		case MatchOpType.SYNC_RAND_SPAWNINFO:
			OnSyncRandSpawnInfo(ref csMatchNotify.stMatchCommon, ref dataNotify.stSyncRandSpawnInfoNotify);
			break;
		case MatchOpType.VOIP_SWITCH_NOTIFY:
			OnVoipSwitchNotify(ref csMatchNotify.stMatchCommon, ref dataNotify.stVoipSwitchNotify);
			break;
		case MatchOpType.SYNC_IRRITABLE_COUNTDOWN:
			OnSyncIrritableCountDownNotify(ref csMatchNotify.stMatchCommon, ref dataNotify.stSyncIrritableCountDownNotify);
			break;
        }
        return false;
    }

    private bool HandleMatchRsp(System.UInt16 msgID, ref CSMsgBody pkg)
    {
        if (msgID != (System.UInt16)protocol.MsgID.MSGID_CS_MATCH_RES)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:HandleMatchRsp msgID = "+msgID+" is not match.");
            return false;
        }
        if (null == pkg)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:HandleMatchRsp pkg is null.");
            return false;
        }
        protocol.CSMatchRes matchRes = pkg.stMatchRes;
        if (null == matchRes)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:HandleMatchRsp CSMatchRes is null.");
            return false;
        }

        protocol.CSMatchDataRes matchDataRsp = matchRes.stMatchDataRes;
        if (null == matchDataRsp)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:HandleMatchRsp CSMatchDataRes is null.");
            return false;
        }
		protocol.MatchOpType invokeType = (MatchOpType)matchRes.chOperation;
		switch (invokeType)
		{
		case MatchOpType.PVE_RELIVE_REQ:
			OnPlayerReviveRsp(ref matchDataRsp.stMultiPveReliveRsp);
			break;
		}
        return false;
    }

    private bool HandlePVESettleNotify(System.UInt16 msgID, ref CSMsgBody pkg)
    {
        if (null == pkg)
        {
            return false;
        }
        protocol.MsgID msgId = (protocol.MsgID)msgID;
        switch (msgId)
        {
            case protocol.MsgID.MSGID_CS_MULTIPVE_SUB_LEVEL_SETTLE_NOTIFY:
                OnSubSettleNotify(ref pkg.stMultiPveSubLevelSettleNotify);
                break;
            case protocol.MsgID.MSGID_CS_MULTIPVE_END_NOTIFY:
                OnEndSettleNotify(ref pkg.stMultiPveEndSettleNotify);
                break;
            default:
                FDebug.LogError("HandlePVESettleNotify failed, Unsolved  msgid=" + msgId);
                break;
        }

        return false;
    }

    private bool OnUnitCaseSkill(protocol.CSMatchCommon matchCommon, protocol.CSSyncSkillCasetNotify castSkillNotify)
    {
		if (!USE_SERVER_NOTIFY)
		{
			return false;
		}
        System.UInt16 charactorID = castSkillNotify.wCharaterId;
        if (botDict.ContainsKey(charactorID))
        {
           FPawn pawn = botDict[charactorID];
            FNetController nc = pawn.GetController() as FNetController;
            if (nc != null)
            {
                Vector3 targetPos = new Vector3(castSkillNotify.stTargetPosition.x,
                        castSkillNotify.stTargetPosition.y, castSkillNotify.stTargetPosition.z);
                return CallAbilityUseSkill(nc, castSkillNotify.wTargetID, targetPos, (int)(castSkillNotify.dwSkillID), 
					matchCommon.dwCurTime, castSkillNotify.dwSerialNumber);
            }
        }

        return false;
    }
    
    //技能添加延迟补正
    public bool CallAbilityUseSkill(FNetController aiController, UInt16 targetID, Vector3 targetPos, 
		int skillID, uint serverMSTime, uint serialNumber)
    {
        if (aiController != null)
        {
            FController targetController = FGameManager.Instance.MatchMsgDispatcher.FindController(targetID);

            if (null != targetController)
            {
                FUseSkillParam param = new FUseSkillParam();
                param.type = FNetController.EAbilityType.UseSkill;
                param.skillIndex = aiController.GetSkillIndexByID(skillID);
                param.target = targetController.MyPawn;
                param.targetPos = targetPos;
                param.serverNotify = true;
                param.serverMSTime = serverMSTime;
                param.serialNumber = serialNumber;
                
                aiController.PushAbility(param);
                return true;
            }
        }
        return true;
    }

    private bool OnUnitMove(ref CSSyncMoveNotify moveNotify)
    {
        return true;
    }


    private bool OnUnitSyncState(ref CSSyncStateNotify syncStateNotify)
    {
        return true;
    }

	private bool OnAbilityMovePath(CSMatchCommon matchCommon, CSMovePathNotify movePathNotify)
    {
		if (!USE_SERVER_NOTIFY)
		{
			return false;
		}
        System.UInt16 charactorID = movePathNotify.wCharaterId;
        if (botDict.ContainsKey(charactorID))
        {
            FPawn pawn = botDict[charactorID];
			return CallAbilityMovePath(pawn, movePathNotify.wRouteIndex, movePathNotify.fMoveSpeed, 
				matchCommon.dwCurTime, false, 0, (movePathNotify.bMoveFire > 0), movePathNotify.wBeAttackedId);
        }

        return false;
    }
	
	//technic talent的延迟需要补正，所以加入了serverTime
	public bool CallAbilityMovePath(FPawn pawn, int routeIndex, float moveSpeed, uint serverTime,
		bool useLocalSpeed = false, int moveFromIndex = 0, bool bMoveFire = false, System.UInt16 wBeAttackedId = 0)
	{
		if (pawn.GetController() is FNetController)
		{
			FNetController nc = pawn.GetController() as FNetController;
			
			FTaskLevelData.sRoute movePath;
			if (GetSpawnMovePathByRouteIdx(routeIndex, out movePath))
            {	
                FMovePathParam param = new FMovePathParam();
                param.type = FNetController.EAbilityType.MovePath;
				param.moveSpeed = useLocalSpeed ? nc.GetMoveSpeed() : moveSpeed;
				param.speedFractor = this.speed_fractor;
				param.fromIndex = moveFromIndex;
				param.isAttackMove = bMoveFire;
				param.attackUnitID = wBeAttackedId;
				
				List<Vector3> pList = new List<Vector3>();
				for (int i = 0; i < movePath.point_num; i++)
				{
					pList.Add(movePath.points[i]);
				}
				param.path = pList.ToArray();
				param.timeLimit = -1f;
				param.isLoop = false;
				param.serverNotify = true;
				param.serverMSTime = serverTime;
				
				nc.PushAbility(param);
				return true;
			}
		}
		return false;
	}
	
    private bool OnAbilityMoveToPos(CSMatchCommon matchCommon, CSMoveToPosNotify moveToPosNotify)
    {
		if (!USE_SERVER_NOTIFY)
		{
			return false;
		}

        System.UInt16 charactorID = moveToPosNotify.wCharaterId;
		if (botDict.ContainsKey(charactorID))
        {
            FPawn pawn = botDict[charactorID];
            if (pawn.weaponManager != null && pawn.weaponManager.skillList.Count > 0)
            {
                LanleNix.SkillBase skill = pawn.weaponManager.skillList[0];
                if (skill != null && skill.skillId == 6016)
                {
					FFileLogger.Log(string.Format("Error, OnAbilityMoveToPos, npcId:{0}, skillId:{1}", pawn.npcResId, skill.skillId));
                }
            }
			return CallAbilityMoveToPos(pawn, new Vector3(moveToPosNotify.X, moveToPosNotify.Y, moveToPosNotify.Z),
				moveToPosNotify.fMoveSpeed, matchCommon.dwCurTime, false, (moveToPosNotify.bMoveFire > 0), moveToPosNotify.wBeAttackedId,
                moveToPosNotify.wSwitchAPIndex);
        }
		
        return false;
    }

	public bool CallAbilityMoveToPos(FPawn pawn, Vector3 desPos, float moveSpeed, uint serverTime,
		bool useLocalSpeed = false, bool bMoveFire = false, System.UInt16 wBeAttackedId = 0, System.UInt16 attackPointID = 0)
	{
		if (pawn.GetController() is FNetController)
		{
			FNetController nc = pawn.GetController() as FNetController;

			FMovePosParam param = new FMovePosParam();
			param.type = FNetController.EAbilityType.MovePos;
			param.moveSpeed = useLocalSpeed ? nc.GetMoveSpeed() : moveSpeed;
			param.speedFractor = this.speed_fractor;
			param.isAttackMove = bMoveFire;
			param.attackUnitID = wBeAttackedId;
			param.attackPointID = attackPointID;
			param.destPos = desPos;
			param.timeLimit = -1f;
			param.serverNotify = true;
			param.serverMSTime = serverTime;
			nc.PushAbility(param);
			return true;
		}
		return false;
	}

	private IEnumerator TestAbilityMessageDelay(FNetController c, FAbilityParam p)
	{
		yield return new WaitForSeconds(3f);
		c.PushAbility(p);
		yield return null;
	}
	
	private bool OnSyncSkillEffectNotify(CSMatchCommon matchCommon, CSSyncSkillEffectNotify syncSkillEffect)
	{
		
		switch(syncSkillEffect.bFlag)
		{
		case (byte)CSSyncSkillEffectNotify.EffectNotifytFlag.EFFECT_NOTIFY_HIT:
            FPawn pawn = FindBotPawn(syncSkillEffect.wCharaterId);
            if (null != pawn)
            {
                FNetController nc = pawn.GetController() as FNetController;
                if (null != nc)
				{
					nc.PushSkillEffectNotify(syncSkillEffect.dwSerialNumber, syncSkillEffect, matchCommon.dwCurTime);
				}
            }
			else
			{
				this.EffectManager.ExecuteEffect(syncSkillEffect);
			}
			break;
		case (byte)CSSyncSkillEffectNotify.EffectNotifytFlag.EFFECT_NOTIFY_START:
		case (byte)CSSyncSkillEffectNotify.EffectNotifytFlag.EFFECT_NOTIFY_STOP:
			if (this.effectManager != null)
			{
				this.effectManager.OnProjectileEffectNotify(syncSkillEffect, matchCommon.dwCurTime);
			}
			break;
		}
		return true;
	}
	
	private IEnumerator DelayPush(FNetController c, CSSyncSkillEffectNotify s)
	{
        FDebug.LogError("call DelayPush 1");
		yield return new WaitForSeconds(6f);
		if (c!=null)
        {

            FDebug.LogError("call DelayPush 2");
            c.PushSkillEffectNotify(s.dwSerialNumber, s, 0);
		}
		yield return null;
	}

    private bool OnUnitSpawn(CSMatchCommon matchCommon, protocol.CSSyncNewUnitSpawnRsp unitSpawn)
    {
		//判断要生成的Unit是不是存在了
		System.UInt16 unitId = unitSpawn.wUnitID;
		if(botDict.ContainsKey(unitId))
		{
			FFileLogger.LogError(string.Format("[FTeamPVEBotMgr]:OnUnitSpawn botDict.ContainsKey(unitID) unitID:{0}", unitId));
			return false;
		}
		
		SpawnUnit(matchCommon, unitSpawn);

		//根据npc生成的TAG部分功能
		tdrStruct.ResSoldierBase record = FTableMgr.Instance.soldierBaseTable.FindRecord(unitSpawn.iNPCResID);
		if (null != record)
		{
			//非常特殊的特化处理
			switch ((tdrStruct.SoldierTagEnum)record.iTag)
			{
			case tdrStruct.SoldierTagEnum.SOLIDER_TAG_PURE_CAMERA_LOCK_PLAYER:
				{
					FPlayerController.Instance.SetIsLockedByHighDamage();
					break;
				}
			case tdrStruct.SoldierTagEnum.SOLIDER_TAG_CAMERA_LOCK_BY_DELAY:
				{
					FPlayerController.Instance.SetIsLockedByHighDamageByDelay();
					break;
				}
			default:
				break;
			}
		}
		
		return true;
    }

	private void SpawnUnit(CSMatchCommon matchCommon, protocol.CSSyncNewUnitSpawnRsp unitSpawn)
	{
		FTaskLevelData.sSpawnPoint spawnPosInfo;
		System.UInt16 unitId = unitSpawn.wUnitID;
		if (GetSpawnPointById(unitSpawn.nSpawnPointID, out spawnPosInfo))
		{
			FPawn pawn = UnitSpawn(unitId, unitSpawn.iNPCResID, unitSpawn.iNPCLevel,
				unitSpawn.nSpawnPointID, spawnPosInfo.position, spawnPosInfo.rotation, unitSpawn.chPawnType);
			
			if (null != pawn)
            {
				if(pawn.GetController() != null)
				{
					pawn.GetController().ServerSpawnTime = matchCommon.dwCurTime;
				}

                if (pawn.IsBoss())
                {//如果是boss
					FDebug.Log(string.Format("FTeamPVEBotMgr::SpawnUnit\tBoss Spawn,unitID={0},npcID={1}", unitId, unitSpawn.iNPCResID));

					FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.Show_Count_Hint, new FLevelTipsTriggerByBossSpawn
					{BossID = unitSpawn.iNPCResID}, null);

					FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_BOSS_SPAWN, unitSpawn.wUnitID, 0.0f);

                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NOTIFY_BOSS_SPAWN, pawn.npcResId, matchCommon.dwCurTime);
                }
            }
		}
	}
	
	private bool OnNpcRelive(ref protocol.CSNpcReliveNotify npcReliveNotify)
	{
		System.UInt16 unitId = npcReliveNotify.wNpcObjectID;
		if(!botDict.ContainsKey(unitId))
		{
			FFileLogger.LogError(string.Format("FTeamPVEBotMgr::OnNpcRelive\t!botDict.ContainsKey(unitID), unitID:{0}", unitId));
			return false;
		}

		var pawn = botDict[unitId];
		if (null == pawn)
		{
			FFileLogger.LogError(string.Format("FTeamPVEBotMgr::OnNpcRelive\tnull == pawn, unitID:{0}", unitId));
			return false;
		}

		if (!pawn.CanReborn)
		{
			FFileLogger.LogError(string.Format("FTeamPVEBotMgr::OnNpcRelive\t!pawn.CanReborn, unitID:{0}", unitId));
			return false;
		}
		
		pawn.NpcReborn((int)(npcReliveNotify.dwHP));
		
		if (pawn.IsBoss())
		{//如果是boss
		    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_BOSS_SPAWN, unitId, 0.0f);
		}
		return true;
	}

    private bool OnUnitDied(ref protocol.CSUnitSpawnDiedRsp unitDied)
    {
        return true;
    }

    public bool OnPlayerStartMove()
    {
        this.levelIdx++;

		//!重置连杀
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.NOTIFY_CLEAR_MULTIKILLNUM, null, null);
		
        this.LoadSubLevelSence(this.multiPVELevelID, this.levelIdx);
        this.isPlayerMoving = true;
        this.isWaitToNextLevel = false;
        this.botDict.Clear();
        if (FPlayerController.Instance != null)
        {
            FBunkerGroup bunkerGroup = FPlayerController.Instance.CurBunker.NextBunkerGroup.GetComponent<FBunkerGroup>();
            FBunker nextBunker = bunkerGroup.StartBunker.GetComponent<FBunker>();
            FMatchWidget matchWidget = nextBunker.GetComponent<FMatchWidget>();
            this.switchNextLevelBunkerID = matchWidget.WidgetID;
            this.switchNextLevelBunker = nextBunker;
            FPlayerController.Instance.actionSender.SendTransport(FPlayerController.Instance.CurBunker.GetWidgetID(), this.switchNextLevelBunkerID);

            int switchEventID = -1;
            Trigger_ProceedToNextStage switchTrigger = FPlayerController.Instance.CurBunker.Route.GetComponentInChildren<Trigger_ProceedToNextStage>();
            if (switchTrigger != null && switchTrigger.nextStageEntryRoute != null)
            {
                FRoute nextStageRoute = switchTrigger.nextStageEntryRoute.GetComponent<FRoute>();
                //只在路径后寻找最合适的出发点
                for (int i = 0; i < nextStageRoute.waypoints.Length; ++i)
                {
                    if (nextStageRoute.waypoints[i] != null)
                    {
                        FRouteNode routeNode = nextStageRoute.waypoints[i].GetComponent<FRouteNode>();
                        if (routeNode.onReachedEventID > 0)
                        {
                            switchEventID = routeNode.onReachedEventID;
                            break;
                        }
                    }
                }
            }
            this.switchNextLevelEventID = switchEventID;
        }

        float delayNotifySwitchTime = 2.0f;
        var tiSetPveLevel = FTableMgr.Instance.multiPVELevelListTable.FindRecord(multiPVELevelID);
        if (null != tiSetPveLevel)
        {
            if (levelIdx >= 1 && levelIdx < tiSetPveLevel.iSubLevelCount)
            {
                delayNotifySwitchTime = tiSetPveLevel.astSubLevelInfos[levelIdx-1].iEndDelay;
            }
        }
		
		this.EffectManager.TotalDamage2Player = 0;
		FPawn playerPawn =  FPlayerController.Instance.MyPawn;
        if ( playerPawn.isDead || playerPawn.IsInDelayDied)
        {
            FFileLogger.Log(string.Format("FTeamPVEBotMgr::OnPlayerStartMove, Player is dead, just translate to next sub level\tplayerPawn.isDead:{0}, playerPawn.IsInDelayDied:{1}",
				playerPawn.isDead, playerPawn.IsInDelayDied));
			//已经挂了则直接移动玩家到下一个场景
			hasTranslatePlayer = false;
			WaitTranslateToNextSubLevel();
			this.DelayShowTeamPVEStageResult();
        }
        else
        {
            FFileLogger.Log("FTeamPVEBotMgr::OnPlayerStartMove, Normal move to next sub level, delayNotifySwitchTime:" + delayNotifySwitchTime);
			//正常移动玩家到下一个场景
            this.Invoke("DelayNotifyPlayerMove", delayNotifySwitchTime);
        }

        FFileLogger.Log("recv CSSwitchNextLevelNotify, levelIdx=" + this.levelIdx + " delayTime=" + delayNotifySwitchTime + " this.switchNextLevelEventID=" + this.switchNextLevelEventID + " switchNextLevelBunkerID=" + switchNextLevelBunkerID );

        return true;
    }

    void DelayNotifyPlayerMove()
    {
		bool bLoadRes = this.LoadSubTaskLevel(multiPVELevelID, levelIdx);
		if( !bLoadRes )
		{
			FFileLogger.Log("this.LoadSubTaskLevel failed!");
		}
        if (!this.isSuppendState)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PATH_MOVE_EVENT, null, null);
        }
        else
        {
            this.isWaitToNextLevel = true;
            FDebug.LogForDebug("DelayNotifyPlayerMove, isSuppendState==true, delay notify PATH_MOVE_EVENT");
        }
		
		DelayShowTeamPVEStageResult();
    }

	void WaitTranslateToNextSubLevel()
	{
		if(hasTranslatePlayer)
		{
			return;
		}

		FFileLogger.Log("FTeamPVEBotMgr::WaitTranslateToNextSubLevel, switchNextLevelEventID=" + switchNextLevelEventID);
		hasTranslatePlayer = true;
		bool bLoadRes = this.LoadSubTaskLevel(multiPVELevelID, levelIdx);
		if( !bLoadRes )
		{
			FFileLogger.Log("this.LoadSubTaskLevel failed!");
		}
		
		FPlayerController.Instance.TransportToBunker(switchNextLevelBunker);
		FinishSwitchToNextLevel(switchNextLevelEventID, true);
	}

	private bool OnPlayerReviveNotify(ref CSMultiPveReliveNotify notify)
	{
		if(notify == null)
		{
			FFileLogger.LogError("[FTeamPVEBotMgr]:OnPlayerReviveNotify CSMultiPveReliveNotify is null.");
			return false;
		}
		FDebug.Log("[FTeamPVEBotMgr]:OnPlayerReviveNotify recv:" +notify.wCharacterId
			+" [Revive->]" +notify.wReliveCharacterId);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_PLAYERREVIVE_BROAD,
			notify.wCharacterId, notify.wReliveCharacterId);
		return true;
	}
	private bool OnPlayerReviveRsp(ref CSMultiPveReliveRsp rsp)
	{
		this.CancelInvoke("ReviveTeammateNetRspTimeout");
		
		if(rsp == null)
		{
			FFileLogger.LogError("[FTeamPVEBotMgr]:OnPlayerReviveRsp CSMultiPveReliveRsp is null.");
			return false;
		}

		if(rsp.iErrNo != 0)
		{
			FFileLogger.LogError("[FTeamPVEBotMgr]:OnPlayerReviveRsp ERROR="+rsp.iErrNo);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iErrNo), 2.0f);
			return false;
		}
		FFileLogger.Log("[FTeamPVEBotMgr]:OnPlayerReviveRsp count=" + rsp.iReliveCanUseCnt);
        this.canuseReliveCoin = (TssSdtInt)rsp.iReliveCanUseCnt;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_REFRESH_PLAYER_RELIVE_INFO, null, null);
		
		if(rsp.wCharacterId == FPlayerController.Instance.CharactorId)
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_REVIVE_RESPONSE_CLIENT, null, null);
			tdrStruct.ResMultiPveReliveCfg reliveRecord=FTableMgr.Instance.resMultiPveReliveCfg.GetRecord(0);
			if(null != reliveRecord)
			{
				ImmRebornAddBuff(reliveRecord.iCostReliveGiftBuff1);
				ImmRebornAddBuff(reliveRecord.iCostReliveGiftBuff2);
			}
		}
		return true;
	}
	public void OnPlayerReborn(System.UInt16 charactorID)
	{
		if(this.mPVETeammateList.ContainsKey(charactorID))
		{
			this.mPVETeammateList[charactorID].state = FTeamPVEGameRoleState.Default;
		}
		if(charactorID == FPlayerController.Instance.CharactorId)
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.TEAMPVE_REVIVE_RESPONSE_CLIENT, null, null);
		}
	}

    public  bool OnSycnPlayerScore(ref CSMultiPveScoreNotify notify)
    {
        if (null == notify)
        {
			FFileLogger.LogError("[FTeamPVEBotMgr]:OnSycnPlayerScore CSMultiPveScoreNotify is null.");
            return false;
        }
		
        for (int i = 0; i < notify.iPlayerCnt; ++i)
        {
            var row = notify.astMultiPveScoreList[i];
			if ((row != null) && this.mPVETeammateList.ContainsKey(row.wCharacterId))
			{
				FDebug.Log(string.Format("FTeamPVEBotMgr::OnSycnPlayerScore\twCharacterId:{0} score:{1}", row.wCharacterId, row.iCurrTotalScore));
				this.mPVETeammateList[notify.astMultiPveScoreList[i].wCharacterId].totalScore
					= notify.astMultiPveScoreList[i].iCurrTotalScore;
			}
        }
        return true;
    }
    public  bool OnPlayerNetStateNotify(ref CSMultiPveNetworkNotify notify)
    {
        if (null == notify)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:OnPlayerNetStateNotify CSMultiPveNetworkNotify is null.");
            return false;
        }
		
        for (int i = 0; i < notify.iPlayerCnt; i++)
        {
			if ((notify.astPlayersNetworkInfo[i] != null) &&
				this.mPVETeammateList.ContainsKey(notify.astPlayersNetworkInfo[i].wCharacterId))
			{
				this.mPVETeammateList[notify.astPlayersNetworkInfo[i].wCharacterId].netType
					= notify.astPlayersNetworkInfo[i].chNetworkType;
				this.mPVETeammateList[notify.astPlayersNetworkInfo[i].wCharacterId].netDelay
					= notify.astPlayersNetworkInfo[i].iNetworkDelay;
			}
        }
        return true;
    }
	
	public bool OnInGameNpcDrop(ref CSMatchCommon matchCommon, ref CSInGameNpcDropNotify npcDrop)
	{
		FPawn npcPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(npcDrop.wNpcUnitID);
		FPawn playerPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(npcDrop.wPlayerUnitID);
		if(null == npcPawn || null == playerPawn)
		{
            string info = string.Format("TeamPVEBotMgr::OnInGameNpcDrop, npcPawn == null || playerPawn == null");
			FFileLogger.Log(info);
			return false;
        }
        if(FPlayerController.Instance == playerPawn.GetController())
        {
            tdrStruct.InGameDropType npcDropType = (tdrStruct.InGameDropType)npcDrop.iType; 
            switch(npcDropType)
            {
                case tdrStruct.InGameDropType.SKILL_ITEM:
			    {
				    npcPawn.DropSkillItem(npcDrop.iItemID);
			    }
			    break;
		        case tdrStruct.InGameDropType.BUFF:
			    {
				    npcPawn.DropBuff(npcDrop.iItemID);
			    }
			    break;
            }
        }
		return true;
	}
	
	
	/// ---------------------------------------- 动态随机刷怪 ---------------------------------
	private bool DynamicRandSpawn(FTaskLevel taskLevel, ref CSSyncRandSpawnInfoNotify randSpawnInfo)
	{
		if (taskLevel.spawnWaves.Length != randSpawnInfo.stSubLevelSpawnInfo.wWaveCount)
		{
			FDebug.LogForDebug(string.Format(
				"Error FTeamPVEBotMgr::OnSyncRandSpawnInfo, Wave Count Not Match, (client:{0}, server:{1})",
				taskLevel.spawnWaves.Length, randSpawnInfo.stSubLevelSpawnInfo.wWaveCount));
			return true;
		}
		
		for (int i = 0; i < randSpawnInfo.stSubLevelSpawnInfo.wWaveCount; i++)
		{
			FTLSpawnWaveItem localWave = taskLevel.spawnWaves[i];
			SpawnInfoList serverWave = randSpawnInfo.stSubLevelSpawnInfo.astSpawnInfoList[i];
			if (localWave.spawnItems.Length != serverWave.wCount)
			{
				FDebug.LogForDebug(string.Format(
					"Error FTeamPVEBotMgr::OnSyncRandSpawnInfo, {0}th Wave Not Match, ({1}, {2})",
					i, localWave.spawnItems.Length, serverWave.wCount));
				return true;
			}
			
			for (int j = 0; j < serverWave.wCount; j++)
			{
				localWave.spawnItems[j].npcResId = serverWave.astRandSpawnInfo[j].iNpcResID;
			}
		}
		taskLevel.InitSpawnPool();
		return true;
	}
	public bool OnSyncRandSpawnInfo(ref CSMatchCommon matchCommon, ref CSSyncRandSpawnInfoNotify randSpawnInfo)
	{
		if (randSpawnInfo == null)
		{
			FDebug.LogForDebug("Error FTeamPVEBotMgr::OnSyncRandSpawnInfo, randSpawnInfo == null");
			return true;
		}
		if (randSpawnInfo.iMapID == this.waitLevelID && randSpawnInfo.nLevelIdx == this.waitLevelIdx)
		{
			FDebug.LogForDebug(string.Format("FTeamPVEBotMgr::OnSyncRandSpawnInfo(), Is Waiting, waitLevelID:{0}, waitLevelIdx:{1}",
				this.waitLevelID, this.waitLevelIdx));
			FTaskLevel taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
			if (taskLevel == null)
			{
				FDebug.LogForDebug("Error FTeamPVEBotMgr::OnSyncRandSpawnInfo, taskLevel == null");
				return true;
			}
			if (!taskLevel.dynamicSpawnOnTeamPVE)
			{
				FDebug.LogForDebug("Error FTeamPVEBotMgr::OnSyncRandSpawnInfo, taskLevel.dynamicSpawnOnTeamPVE == false should not recv CSSyncRandSpawnInfoNotify msg");
				return true;
			}
			DynamicRandSpawn(taskLevel, ref randSpawnInfo);
		}
		else if (randSpawnInfo.iMapID == this.multiPVELevelID && randSpawnInfo.nLevelIdx == this.levelIdx)
		{
			FDebug.LogForDebug(string.Format("FTeamPVEBotMgr::OnSyncRandSpawnInfo, Cache RandSpawnInfo, levelID:{0}, levelIdx:{1}",
				this.multiPVELevelID, this.levelIdx));
			this.randSpawnInfo = randSpawnInfo;
		}
		else
		{
			FDebug.LogForDebug(string.Format("Error FTeamPVEBotMgr::OnSyncRandSpawnInfo, Not Match levelId:({0}, {1}), level:({2}, {3})",
				randSpawnInfo.iMapID, this.multiPVELevelID, randSpawnInfo.nLevelIdx, this.levelIdx));
		}
		return true;
	}
	
	public bool OnVoipSwitchNotify(ref CSMatchCommon matchCommon, ref CSMatchVoipSwitchNotify voipSwitch)
	{
		for (int i = 0; i < voipSwitch.iVoipSwitchStateNum;++i)
		{
			VoipSwitchState _state = voipSwitch.astVoipSwitchStateArray[i];
#if !UNITY_EDITOR
			if (_state.wCharacterId == FPlayerController.Instance.CharactorId)
			{
				continue;
			}
#endif
			if (this.mPVETeammateList.ContainsKey(_state.wCharacterId))
			{
                FDebug.Log(string.Format("FTeamPVEBotMgr::OnVoipSwitchNotify\twCharacterId:{0} chIsVoipMask:{1}"
					, _state.wCharacterId, _state.chIsVoipMask));
				
				if (_state.chIsVoipMask == 1)
				{
                     
					this.mPVETeammateList[_state.wCharacterId].SetVoipState(EVoipState.Forbid_Speak);
				}
			}
		}
		return true;
	}
	
	public bool OnSyncIrritableCountDownNotify(ref protocol.CSMatchCommon matchCommon, ref protocol.CSSyncIrritableCountDownNotify syncIrritable)
	{
		//currServerTime - onServerTime
		int diffTime = (int)(FMatchTimerMgr.Instance.GetCurrentTime() - matchCommon.dwCurTime);
		
		//fireEventTime - diffTime
		int leftTime = (int)syncIrritable.dwIrritableTotalTime * 1000 - diffTime;

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MULTI_PVE_SYNC_BOSSHURRT_TIME, leftTime, null);
		return true;
	}
    //刷新抗性球可用个数
    public bool OnRefreshCanuseReliveCoin(ref CSMultiPveCanCostReliveNty notify)
    {
        if (null == notify)
        {
            FFileLogger.LogError("[FTeamPVEBotMgr]:OnRefreshCanuseReliveCoin CSMultiPveCanCostReliveNty is null.");
            return false;
        }
        FFileLogger.Log("[FTeamPVEBotMgr]:OnRefreshCanuseReliveCoin count=" + notify.nReliveCoinUsedLimit);
        this.canuseReliveCoin = (TssSdtInt)notify.nReliveCoinUsedLimit;
        return true;
    }

	/// ---------------------------------------- Record ---------------------------------
    public void Record_UnitSpawn(int unitId)
    {   
    }
	
    public void Record_UnitDied(int unitId)
    {   
    }
	
    public void Dump_RecordInfo()
    {
    }


	void OnSpwanWaveBeginNotify(ref CSSpawnWaveBeginNotify msg)
	{
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.Show_Count_Hint, new FLevelTipsTriggerBySpawnWaveBegin
		                                                {Wave = msg.wSpawnWaveIndex, Level = msg.wLevelIndex}, null);
	}

    public void OnSubSettleNotify(ref CSMultiPveSubLevelSettleNotify msg)
    {
		//单局结算通知
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.Show_Count_Hint, new FLevelTipsTriggerBySubLevelEnd {Level = this.levelIdx}, null);
		
        this.multiPveSubSettleNotify = msg;
    }
	public void DelayShowTeamPVEStageResult()
	{
		if (this.multiPveSubSettleNotify != null)
		{
			FPlayerController.Instance.MyHUD.ShowTeamPVEStageResult(ref this.multiPveSubSettleNotify);
		}
		//单局开始通知
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.Show_Count_Hint, new FLevelTipsTriggerBySubLevelStart {Level = this.levelIdx}, null);
		
	}
	
	
    public void OnEndSettleNotify(ref CSMultiPveEndSettleNotify msg)
    {
		if (msg.chEndStatus != (byte)tdrStruct.MultiPVEMapFinalResult.MULTI_PVE_MAP_SUCCESS)
		{
			string tipStr = null;
			switch (msg.iFailReason)
			{
			case (int)protocol.SubEndCheckErr.SUB_CHECK_END_TIMEOUT_OVER:
				tipStr = FTableMgr.Instance.GetPopMsgStr(638);
			    break;
			case (int)protocol.SubEndCheckErr.SUB_CHECK_END_NONE_LIVE:
				tipStr = FTableMgr.Instance.GetPopMsgStr(639);
			    break;
			case (int)protocol.SubEndCheckErr.SUB_CHECK_END_BY_ADMIN:
				tipStr = FTableMgr.Instance.GetPopMsgStr(357);
			    break;
			case (int)protocol.SubEndCheckErr.SUB_CHECK_END_JUST_WIN:
				tipStr = FTableMgr.Instance.GetPopMsgStr(640);
			    break;
			case (int)protocol.SubEndCheckErr.SUB_CHECK_ERR_PLAYER_NOT_FOUND:
				tipStr = FTableMgr.Instance.GetPopMsgStr(641);
			    break;			
			default:
				break;
			}

			if (!string.IsNullOrEmpty(tipStr))
			{
				FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700139),
					tipStr), POPMSG_TYPE.OK, string.Empty, this.QuitToFrontEnd, null, null);
				return;
			}
		}

		//游戏结束 显示胜利失败
		if (msg.chEndStatus == (byte)tdrStruct.MultiPVEMapFinalResult.MULTI_PVE_MAP_SUCCESS)
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.Show_Count_Hint, new FLevelTipsTriggerBySubLevelEnd {Level = this.levelIdx}, null);
		}
		
		FTeamPVEMgr.Instance.teamPveBattleId = msg.iBattleId;
		FTeamPVEMgr.Instance.IsFinishLastGame = true;
		FTeamPVEMgr.Instance.TryCreateFriendTeamAndPlayAgain();
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TEAMPVE_REFRESH_RESIST_COIN_COUNT, null, null);
		
		FGlobalMiscData.Instance.bGameEnd = true;
		
		for (int i = 0; i < msg.iPlayerCount && i < msg.astMultiPveEndSettleItems.Length; i++)
		{
			if (msg.astMultiPveEndSettleItems[i] == null)
			{
				continue;
			}
			
			if(msg.astMultiPveEndSettleItems[i].wCharacterId == FPlayerController.Instance.CharactorId)
			{
				if (msg.astMultiPveEndSettleItems[i].iTotalScore > FGlobalPlayerData.Instance.MultPVEWeeklyScore)
					FGlobalPlayerData.Instance.MultPVEWeeklyScore = msg.astMultiPveEndSettleItems[i].iTotalScore;
			}
			else if (FFriendSysManager.Instance != null)
			{
				FTeamPVEGameRoleInfo pveGameInfo = GetPVETeammate(msg.astMultiPveEndSettleItems[i].wCharacterId);
				if (pveGameInfo != null && FFriendSysManager.Instance.IsFriend(pveGameInfo.ullRole))
				{
					FFriendSysManager.Instance.SetFriendMultPVECurWeekScore(pveGameInfo.ullRole, msg.astMultiPveEndSettleItems[i].iTotalScore);
				}
			}

		}
		if (msg.chEndStatus == (byte)tdrStruct.MultiPVEMapFinalResult.MULTI_PVE_MAP_SUCCESS)
		{
			LevelScore lvScore = new LevelScore();
			lvScore.iHighScore = FGlobalPlayerData.Instance.MultPVEWeeklyScore;
			lvScore.chStar = 0;
			lvScore.iLevelId = FTeamPVEMgr.Instance.curMapID;
			FGameRoot.Instance.levelMgr.SetLevelScore(lvScore,true);
		}
		
        this.multiPveEndSettleNotify = msg;

		FGameManager.Instance.isTeamPVEOver = true;

		FPlayerController pc = FPlayerController.Instance;
		if (null != pc && null != pc.actionSender)
		{
			pc.actionSender.SummaryAndSendClientSecRound((byte)tdrStruct.MultiPVEMapFinalResult.MULTI_PVE_MAP_SUCCESS == msg.chEndStatus);
		}
		
		if (null != FGameManager.Instance)
		{
			FGameManager.Instance.SendPVPNetReport();
		}
		
		if (msg.chEndStatus == (byte)tdrStruct.MultiPVEMapFinalResult.MULTI_PVE_MAP_SUCCESS)
		{
			float delayShowResultTime = 2.0f;
			
			var tiSetPveLevel = FTableMgr.Instance.multiPVELevelListTable.FindRecord(multiPVELevelID);
			if (null != tiSetPveLevel)
			{
				if (levelIdx > 0 && levelIdx < tiSetPveLevel.iSubLevelCount)
				{
					delayShowResultTime = tiSetPveLevel.astSubLevelInfos[levelIdx].iEndDelay;
				}
			}
			
			this.Invoke("DelayShowTeamPVEResult", delayShowResultTime);
		}
		else
		{
			this.Invoke("DelayShowTeamPVEResult", 1f);
		}
    }
	public void QuitToFrontEnd(bool isConfirmed)
	{
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
	}
	
    public void DelayShowTeamPVEResult()
    {
        if (FMatchGCPConnection.Instance.GetNetState() != NetState.Disconnected)
		{
			FPVPManger.Instance.JoinManager.DisconnectPVPServer();
        }
		
		//游戏结束后将所有AudioSource停止
		AudioSource[] sources = GameObject.FindObjectsOfType<AudioSource>();
		if(sources != null && sources.Length > 0)
		{
			for (int i=0, count=sources.Length; i<count; i++)
			{
				AudioSource source = sources[i];
				if(null != source)
				{
					source.Stop();
				}
			}
		}
		
        if (this.multiPveEndSettleNotify != null)
        {
            FPlayerController.Instance.MyHUD.ShowTeamPVEResult(ref this.multiPveEndSettleNotify);
        }
    }


    public bool HasSpawnedUnit(System.UInt16 unitId)
    {
        return botDict.ContainsKey(unitId);
    }

    public int GetCurLevelIndex()
    {
        return levelIdx;
    }

    public int GetAliveBossCount()
    {
		int count = 0;
		foreach (KeyValuePair<ushort, FPawn> current in this.botDict)
		{
			var pawn = current.Value;
			if (pawn.isBoss && !pawn.isDead)
			{
				count++;
			}
		}
		return count;
    }

	public void SetVoipState(ushort chartID, EVoipState state)
	{
		FTeamPVEGameRoleInfo item = this.GetPVETeammate(chartID);
		if( item != null )
		{
			item.SetVoipState(state);
		}
	}
};
