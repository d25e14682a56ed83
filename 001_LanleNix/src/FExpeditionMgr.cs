/*
 * Keeps the client state of the crusade (expedition) mode and exchanges it with the server through
 * the MSGID_CRUSADE_REQ/MSGID_CRUSADE_RES message pair. The Handle...Req methods build requests,
 * each sent with SendMsgToServer; the one registered reply handler, HandleCrusadeRsp, routes
 * replies by chOp to the On...Rsp methods. Those methods copy server data into expeditionState,
 * levelsInfo and the per-role dictionaries keyed by gid. SavePlayerBattle and
 * HandleCrusadeReportReq later read the live pawns and those dictionaries to send results back.
 * InstanceInit must run before replies or spawn-wave events are handled. In expedition mode, one
 * level's spawn waves are cached through the nested Cache types, which store scene objects as
 * widget IDs so TryGetSpawnWaves can rebuild them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;

//征途数据
public class FExpeditionMgr : IEventListener
{
    /// <summary>
    /// Server snapshot of the run. OnCrusadeGetStateRsp overwrites its fields one by one and keeps
    /// the same object; OnCrusadeStartRsp only patches iStartTime.
    /// </summary>
    protected CrusadeState _expeditionState = new CrusadeState();
    /// <summary>
    /// Per-level tables indexed by expedition index: level count, level IDs, added grade, spawn
    /// pool IDs and drops. They are filled only by OnCrusadeGetStateRsp.
    /// </summary>
    protected CrusadeLevelInfoList _levelInfoList = new CrusadeLevelInfoList();
    /// <summary>
    /// Items the server allows in the current run. It is set by the state reply and replaced by the
    /// start reply. HandleCrusadeReportReq checks used items against it, so it is null until one of
    /// those replies has arrived.
    /// </summary>
    protected CSItemList curLevelItemList;
    /// <summary>
    /// Health, max health and skill CD per role gid. Only OnCrusadeGetStateRsp adds entries: the
    /// main role, the friend gid (0 when no friend is hired) and every gid in the unit lists. The
    /// other methods update existing entries only.
    /// </summary>
    Dictionary<int, FEpdtRoleBattle> dicRoleBattle = new Dictionary<int, FEpdtRoleBattle>();
    /// <summary>
    /// Allowed count per item resource ID. It is rebuilt from each state reply through
    /// UpdateEpdtItemLimit.
    /// </summary>
    Dictionary<int, FEpdtItemLimit> dicRoleItemLimit = new Dictionary<int, FEpdtItemLimit>();
    /// <summary>
    /// Used as a set, with each gid stored as its own value. SavePlayerBattle forces these gids to
    /// 0 health. It is cleared when a level is entered.
    /// </summary>
    Dictionary<int, int> dicDeadLansquenet = new Dictionary<int, int>();
    /// <summary>
    /// Play list from the last state reply, in server order, holding the first iPlayListCount
    /// entries.
    /// </summary>
    List<PlayListDetail> listRoleBattle = new List<PlayListDetail>();
    /// <summary>
    /// Damage taken per gid in the current level, summed by UpdateRoleHurtHp. It is cleared on each
    /// start reply and sent as stStatData in the report.
    /// </summary>
    Dictionary<int, FEpdtRoleReport> dicRoleReport = new Dictionary<int, FEpdtRoleReport>();
    /// <summary>
    /// Holds the spawn waves of a single level. It is replaced whenever OnLevelSpawnWaves sees a
    /// different level id or checksum.
    /// </summary>
    private CacheLevelData currentCacheLevelData;
    
    /// <summary>
    /// The state reply clamps this to [0, bLevelCnt]. The report reply clamps it to [0,
    /// expeditionLevelCfg.Count - 1].
    /// </summary>
    private int _curExpeditionIdx = 0;
    /// <summary>
    /// 当天是征途第几关可进入，从0开始
    /// </summary>
    public int curExpeditionIdx
    {
        get { return _curExpeditionIdx; }
        set { _curExpeditionIdx = value; }
    }
    /// <summary>
    /// Award level index. The state reply clamps it to [0, bLevelCnt], and the award reply sets it
    /// directly. Init does not reset it.
    /// </summary>
    private int _curAwardIdx = 0;
    public int curAwardIdx
    {
        get { return _curAwardIdx; }
        set { _curAwardIdx = value; }
    }

    /// <summary>
    /// The friend joins a start request only when gid is non-zero and isHire and isBattle are both
    /// true. StartGame and OnCrusadeStartRsp both apply this test.
    /// </summary>
    FEpdtHireFriend _hireFriend = new FEpdtHireFriend();
    public FEpdtHireFriend hireFriend
    {
        get { return _hireFriend; }
    }

    public CSItemList CurLevelItemList
    {
        get
        {
            return curLevelItemList;
        }
    }

    /// <summary>
    /// Clears the per-run state first, then subscribes to Event_Level_Spawn_Waves and to the
    /// crusade reply message.
    /// </summary>
    public void InstanceInit()
    {
        Init();
        AttachEvent();
        AttachNetEvent();
    }

    /// <summary>
    /// Only removes both subscriptions. The cached data and dictionaries keep their contents.
    /// </summary>
    public void DeInit()
    {
        DetachEvent();
        DetachNetEvent();
    }

    /// <summary>
    /// Reads levelAddGrade at curExpeditionIdx. Outside [0, bLevelCnt) it returns 999. For example,
    /// with bLevelCnt 5, an index clamped to 5 after the last level gives 999.
    /// </summary>
    public int GetLevelBaseGrade()
    {
        if (curExpeditionIdx >= 0 && curExpeditionIdx < levelsInfo.bLevelCnt )
        {
            return levelsInfo.levelAddGrade[curExpeditionIdx];
        }

        return 999;
    }
    
    /// <summary>
    /// Same bounds check as GetLevelBaseGrade, but an out-of-range index gives 0.
    /// </summary>
    public int GetSpawnPoolID()
    {
        if (curExpeditionIdx >= 0 && curExpeditionIdx < levelsInfo.bLevelCnt)
        {
            return levelsInfo.SpawnBotResID[curExpeditionIdx];
        }

        return 0;
    }

    public CrusadeState expeditionState
    {
        get { return _expeditionState; }
        set { _expeditionState = value; }
    }
    public CrusadeLevelInfoList levelsInfo
    {
        get { return _levelInfoList; }
        set { _levelInfoList = value; }
    }

    #region interface for IEventListener
    /// <summary>
    /// Outside expedition mode every event is ignored and false is returned. In expedition mode,
    /// true is returned for every key, whether or not a case handles it.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (!FGlobalMiscData.Instance.IsExpeditionMode())
        {
            return false;
        }

        LevelSpawnWaveEvent evt;
        switch (key)
        {
            case GameLogicEventDefs.Event_Level_Spawn_Waves:
                // The payload arrives in param1. A missing payload or one of another type is
                // skipped without error.
                evt = param1 as LevelSpawnWaveEvent;
                if (evt != null )
                {
                    OnLevelSpawnWaves(evt.levelId, evt.levelChecksum, evt.spawnWaves);
                }
                break;

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// All keys get the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;  
    }

    /// <summary>
    /// The keys this manager listens to. AttachEvent and DetachEvent loop over this array, so a key
    /// added here is subscribed and unsubscribed with the others.
    /// </summary>
    uint[] eventKeyArray = new uint[] 
    {
        GameLogicEventDefs.Event_Level_Spawn_Waves,
    };
    
    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    private void AttachNetEvent()
    {
        // Replies to every crusade request come back under this one message ID, and
        // HandleCrusadeRsp tells them apart by chOp.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CRUSADE_RES, HandleCrusadeRsp);
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CRUSADE_RES, HandleCrusadeRsp);
    }
    #endregion //interface for IEventListener


    /// <summary>
    /// Resets the role dictionaries, the progress index and the hired friend. expeditionState,
    /// levelsInfo, curAwardIdx and the spawn cache are left as they were. SetHireFriendDetail(null)
    /// then zeroes the friend's identity and level fields.
    /// </summary>
    private void Init()
    {
        dicRoleBattle.Clear();
        dicRoleItemLimit.Clear();
        dicDeadLansquenet.Clear();
        listRoleBattle.Clear();
        dicRoleReport.Clear();
        curExpeditionIdx = 0;
        _hireFriend.gid = 0;
        _hireFriend.isBattle = false;
        _hireFriend.isHire = false;
        SetHireFriendDetail(null);
    }
    
    /// <summary>
    /// The role data argument is not read. Every call performs the full Init reset.
    /// </summary>
    public void RefreshRoleData(CSRoleEnterData data)
    {
        Init();
    }

    /// <summary>
    /// Only the dead list is cleared. OnCrusadeStartRsp calls this before DoEnterGame, so deaths
    /// from the previous level do not zero health in the new one.
    /// </summary>
    public void InitInEnterGame()
    {
        dicDeadLansquenet.Clear();
    }

    /// <summary>
    /// Returns null for a gid that no state reply has added.
    /// </summary>
    public FEpdtRoleBattle GetRoleBattle(int gid)
    {
        if (dicRoleBattle.ContainsKey(gid))
        {
            return dicRoleBattle[gid];
        }

        return null;
    }

    /// <summary>
    /// A gid without an entry is ignored, so no entry is created here.
    /// </summary>
    public void UpdateRoleHealth(int gid, int health)
    {
        if (dicRoleBattle.ContainsKey(gid))
        {
            dicRoleBattle[gid].health = health;
        }
    }

    /// <summary>
    /// Adding a gid twice has no effect, because of the ContainsKey guard.
    /// </summary>
    public void SetDeadLansquenet(int gid)
    {
        if (!dicDeadLansquenet.ContainsKey(gid))
        {
            dicDeadLansquenet.Add(gid, gid);
        }
    }

    /// <summary>
    /// Returns null for a resource ID the last state reply did not list.
    /// </summary>
    public FEpdtItemLimit GetEpdtItemLimit(int resId)
    {
        if (dicRoleItemLimit.ContainsKey(resId))
        {
            return dicRoleItemLimit[resId];
        }

        return null;
    }

    /// <summary>
    /// Updates the count of an existing entry or inserts a new one. OnCrusadeGetStateRsp relies on
    /// this after clearing the dictionary.
    /// </summary>
    public void UpdateEpdtItemLimit(int resId, int num)
    {
        if (dicRoleItemLimit.ContainsKey(resId))
        {
            dicRoleItemLimit[resId].num = num;
        }
        else
        {
            dicRoleItemLimit.Add(resId, new FEpdtItemLimit(num));
        }
    }

    /// <summary>
    /// The first hit creates the entry and later hits add to it. For example, hits of 30 and 20
    /// give hurtHp 50.
    /// </summary>
    public void UpdateRoleHurtHp(int gid, int hurt)
    {
        if (!dicRoleReport.ContainsKey(gid))
        {
            dicRoleReport.Add(gid, new FEpdtRoleReport(hurt));
        }
        else
        {
            dicRoleReport[gid].hurtHp += hurt;
        }
    }

    /// <summary>
    /// Returns the internal list itself, so a caller that changes it changes this manager's state.
    /// </summary>
    public List<PlayListDetail> GetListRoleBattle()
    {
        return listRoleBattle;
    }

    /// <summary>
    /// A non-null detail is copied into hireFriend.memberdetail. The 64-bit role ID is narrowed to
    /// int, and both iAvatarResId and iResId take the team member's avatar resource ID. A null
    /// detail writes zeros into the existing hireFriend.detail and resets only the identity, level
    /// and experience fields; attribute and gear levels keep their earlier values.
    /// </summary>
    public void SetHireFriendDetail(FriendDetailRes detail)
    {
        if (detail != null)
        {
            hireFriend.detail = detail;
            hireFriend.memberdetail.iId = (int)detail.ullRoleID;
            hireFriend.memberdetail.iAvatarResId = detail.stTeamMember.iAvatarResId;
            hireFriend.memberdetail.iResId = detail.stTeamMember.iAvatarResId;
            hireFriend.memberdetail.iLevel = detail.stTeamMember.iLevel;
            hireFriend.memberdetail.iLevelExp = detail.stFriendRoleInfo.iLevelExp;
            
            hireFriend.memberdetail.iAttr1Level = detail.stTeamMember.iAttr1Level;
            hireFriend.memberdetail.iAttr2Level = detail.stTeamMember.iAttr2Level;
            hireFriend.memberdetail.iAttr3Level = detail.stTeamMember.iAttr3Level;
            hireFriend.memberdetail.iAttr4Level = detail.stTeamMember.iAttr4Level;
            hireFriend.memberdetail.iAttr5Level = detail.stTeamMember.iAttr5Level;
            hireFriend.memberdetail.iAttr6Level = detail.stTeamMember.iAttr6Level;
            hireFriend.memberdetail.iAttr7Level = detail.stTeamMember.iAttr7Level;
            hireFriend.memberdetail.iAttr8Level = detail.stTeamMember.iAttr8Level;
            hireFriend.memberdetail.iHelmetLevel = detail.stTeamMember.iHelmetLevel;
            hireFriend.memberdetail.iJacketLevel = detail.stTeamMember.iJacketLevel;
            hireFriend.memberdetail.iTrousersLevel = detail.stTeamMember.iTrousersLevel;
            hireFriend.memberdetail.iGlovesLevel = detail.stTeamMember.iGlovesLevel;
            hireFriend.memberdetail.iShoesLevel = detail.stTeamMember.iShoesLevel;
        }
        else
        {
            hireFriend.detail.ullRoleID = 0;
            hireFriend.memberdetail.iId = 0;
            hireFriend.memberdetail.iAvatarResId = 0;
            hireFriend.memberdetail.iResId = 0;
            hireFriend.memberdetail.iLevel = 0;
            hireFriend.memberdetail.iLevelExp = 0;
        }
    }

    /// <summary>
    /// Adds one to the server's used count. For example, iTodayUsedCnt 2 gives 3. A null state
    /// gives 0.
    /// </summary>
    public int GetTodayUsedCnt()
    {
        if (expeditionState != null)
        {
            return expeditionState.iTodayUsedCnt + 1;
        }

        return 0;
    }

    public int GetCurExpeditionIdx()
    {
        return curExpeditionIdx;
    }

    /* 将当前阿兰数据写入dicRoleBattle中，包括：
     *  阿兰血量,技能cd
     */
    public void SavePlayerBattle()
    {
        // Logs and returns without saving when the player controller, its lansquenet manager or
        // its pawn is missing, or when the pawn is not an FPlayerPawn.
        if (FPlayerController.Instance == null || FPlayerController.Instance.LansqunetMgr == null ||
            FPlayerController.Instance.MyPawn == null || !(FPlayerController.Instance.MyPawn is FPlayerPawn))
        {
            FFileLogger.Log("[FExpeditionMgr]SaveMainPlayerBattle::something is null");
            return;
        }

        List<FAIController> cLansListController = FPlayerController.Instance.LansqunetMgr.LansquenetList;

        FPlayerController _playerController;
        _playerController = FPlayerController.Instance;
        
        if (_playerController == null || _playerController.MyPawn == null)
        {
            return;
        }

        if (cLansListController == null)
        {
            return;
        }

        // Main role health is stored only if the state reply created an entry for the main role
        // gid.
        UpdateRoleHealth(StorageModule.Instance.GetMainRoleGID(), _playerController.MyPawn.Health);
        int curTimeMs = Mathf.RoundToInt(Time.time * 1000);        
        for (int i = 0; i < cLansListController.Count; ++i)
        {
            // Only controllers whose pawn is an FLansquenetPawn are saved. Other pawn types in the
            // list are skipped.
            if (cLansListController[i].MyPawn != null && cLansListController[i].MyPawn is FLansquenetPawn)
            {
                FLansquenetPawn curLans = cLansListController[i].MyPawn as FLansquenetPawn;
                UpdateRoleHealth(curLans.lansquenetGID, curLans.Health);
                
                // Skill CD is saved only for lansquenets already in dicRoleBattle that also have
                // parallel attribute state data.
                if (dicRoleBattle.ContainsKey(curLans.lansquenetGID))
                {
                    ParallelAttrStateData data = FLansquenetManager.Instance.GetParallelStateData(curLans.lansquenetGID);
                    if (data != null)
                    {
                        dicRoleBattle[curLans.lansquenetGID].SaveSkillCD(data.gid, data);
                    }
                }
            }
        }

        // Runs after the live-pawn loop, so a lansquenet marked dead ends at 0 even if its pawn
        // still reports health.
        foreach(int deadId in dicDeadLansquenet.Values)
        {
            UpdateRoleHealth(deadId, 0);
        }
    }


    public void StartGame()
    {
        // When the low-power dialog check returns true, no start request is sent.
        if (FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog())
        {
            return;
        }
        // Passes the friend gid only when the friend is hired and set to battle. Otherwise the
        // default gid of 0 is sent.
        if (hireFriend.gid != 0 && hireFriend.isHire && hireFriend.isBattle)
        {
            HandleCrusadeStartReq(hireFriend.gid);
        }
        else
        {
            HandleCrusadeStartReq();
        }
    }

    /// <summary>
    /// Marks the entry as coming from the front end and prepares level items before asking the
    /// level manager to load the level.
    /// </summary>
    public void DoEnterGame()
    {
        FGlobalMiscData.Instance.bEnterFromFrontEnd = true;
        FGlobalPlayerData.Instance.InitLevelItems();
        FGameRoot.Instance.levelMgr.DoEnterGame(true);
    }


    /// <summary>
    /// A cache hit needs both the level id and the checksum to match. Before any caching this is
    /// false.
    /// </summary>
    private bool IsEqualCurrentCacheLevel(int levelId, uint levelChecksum)
    {
        if (currentCacheLevelData != null )
        {
            return currentCacheLevelData.levelId == levelId && currentCacheLevelData.levelChecksum == levelChecksum;
        }
        return false;
    }

    /// <summary>
    /// On a hit, builds new FTLSpawnWaveItem objects on every call. The current game level is cast
    /// to FTaskLevel so that stored widget IDs resolve to that scene's objects. A miss, or a hit
    /// whose cached array is null, returns null.
    /// </summary>
    public FTLSpawnWaveItem[] TryGetSpawnWaves(int levelID, uint levelChecksum)
    {
        CacheSpawnWaveItem[] cacheSpawnWaves = null;
        if (IsEqualCurrentCacheLevel(levelID, levelChecksum))
        {
            cacheSpawnWaves = currentCacheLevelData.cacheSpawnWaves;
            if ( cacheSpawnWaves == null )
            {
                return null;
            }

            FTLSpawnWaveItem[] spawnWaves = new FTLSpawnWaveItem[cacheSpawnWaves.Length];

            for ( int i = 0; i < cacheSpawnWaves.Length; ++i )
            {
                spawnWaves[i] = new FTLSpawnWaveItem();
                spawnWaves[i] = cacheSpawnWaves[i].Load(FGameManager.Instance.GameLevel as FTaskLevel);
            }
            return spawnWaves;
        }
        
        return null;
    }

    /// <summary>
    /// Caches only when the level id or checksum differs from the cached one. The same level again
    /// is logged and keeps its first cache. The method returns true in every case.
    /// </summary>
    private bool OnLevelSpawnWaves(int levelId, uint levelChecksum, FTLSpawnWaveItem[] spawnWaves)
    {
        if (!IsEqualCurrentCacheLevel(levelId, levelChecksum))
        {
            currentCacheLevelData = null;
            currentCacheLevelData = new CacheLevelData();
            currentCacheLevelData.levelId = levelId;
            currentCacheLevelData.levelChecksum = levelChecksum;
            // spawnWaves must be non-null here, because its Length is read. Each wave is converted
            // with Save against the current FTaskLevel.
            CacheSpawnWaveItem[] cacheSpawnWaves = new CacheSpawnWaveItem[spawnWaves.Length];
            for (int i = 0; i < spawnWaves.Length; ++i)
            {
                cacheSpawnWaves[i] = new CacheSpawnWaveItem();
                cacheSpawnWaves[i].Save(FGameManager.Instance.GameLevel as FTaskLevel, spawnWaves[i]);
            }
            currentCacheLevelData.cacheSpawnWaves = cacheSpawnWaves;
        }
        else
        {
            FDebug.LogForDebug("Error, Repeat cache spawn waves!!");
        }

        return true;
    }

    //具体的协议发送/回包
    public void HandleCrusadeGetStateReq()
    {
        // The get-state request carries only the op code. Its reply is handled by
        // OnCrusadeGetStateRsp.
        CSCrusadeReq req = new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_GET_STATE;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    /// <summary>
    /// Returns without sending when storage or the main role's weapon info is missing.
    /// hireFriendGid defaults to 0 when no friend joins.
    /// </summary>
    public void HandleCrusadeStartReq(ulong hireFriendGid = 0)
    {
        StorageModule storage = StorageModule.Instance;
        if (storage == null)
        {
            FDebug.LogError("storage is null");
            return;
        }

        CSCrusadeReq req = new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_START;
        CSCrusadeStartReq dataReq = new CSCrusadeStartReq();
        req.stDataReq.stCrusadeStartGameReq = dataReq;

        //主角信息
        PlayListDetail pldMain = storage.GetPlayerWeaponTakenInfo(storage.GetMainRoleGID());
        if (pldMain == null)
        {
            FDebug.LogError("main role is null");
            return;
        }
        //主角强制第一个发
        dataReq.astPlayList[0] = pldMain;

        dataReq.ullFriendGid = hireFriendGid;
        
        //阿兰信息
        List<int> listLans = FLansquenetManager.Instance.GetActiveLansList();
        PlayListDetail curLans = null;
        // Slot 0 is kept for the main role. Active lansquenets fill slots 1 onward in order, and
        // those without weapon info are skipped without leaving a gap. For example, 3 active
        // lansquenets with one missing give iPlayListCount 3.
        int lansCount = 1;        //dat字段第一个0位置存放主角
        for (int i = 0; i < listLans.Count; ++i)
        {
            curLans = storage.GetPlayerWeaponTakenInfo(listLans[i]);
            if (curLans == null)
            {
                continue;
            }

            dataReq.astPlayList[lansCount] = curLans;
            lansCount++;
        }

        dataReq.iPlayListCount = lansCount;

        dataReq.stItemList.wCnt = 0;

        // Adds one entry per skill item that has a base config, each with count 0. The slot at
        // index wCnt is taken before the config check. For example, with ids [a, b without config,
        // c], a fills slot 0, then c overwrites the unused slot 1, and wCnt becomes 2.
        System.Collections.Generic.List<int> skillItemIds = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i=0;i < skillItemIds.Count; ++i)
        {
            PropItem curItem = dataReq.stItemList.astItem[dataReq.stItemList.wCnt];
            var cfg = StorageModule.Instance.GetBaseItem(skillItemIds[i]);
            if (cfg != null)
            {
                curItem.wNum = 0;
                curItem.wResID = (ushort)cfg.resID;
                dataReq.stItemList.wCnt += 1;
            }
        }




        // Removing before adding keeps repeated starts from stacking another GiveTaskWeapon
        // handler on onWeaponAdded.
        storage.onWeaponAdded -= FTaskManager.GiveTaskWeapon;
        storage.onWeaponAdded += FTaskManager.GiveTaskWeapon;

        // The reply reaches HandleCrusadeRsp and then OnCrusadeStartRsp.
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    /// <summary>
    /// Sends only the op code. HandleCrusadeRsp has no case for this op, so a successful reply
    /// triggers no further handling.
    /// </summary>
    public void HandleCrusadeRebornReq()
    {
        CSCrusadeReq req= new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_REBORN;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    public void HandleCrusadeReportReq(bool isWin, bool isReplay)
    {
        // On a win, live health and skill CD are saved first. On a loss, dicRoleBattle keeps the
        // values from the last save or start reply.
        if (isWin)
        {
            SavePlayerBattle();
        }

        CSCrusadeReq req = new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_REPORT;

        CSCrusadeReportReq dataReq = new CSCrusadeReportReq();
        req.stDataReq.stCrusadeReportReq = dataReq;
        
        // Derived from the BattleId that the last start or report reply stored.
        dataReq.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId); 
        dataReq.stBattlInfo.stBattleBrief.iLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        dataReq.stBattlInfo.stBattleBrief.iHeadShot = FTaskManager.Instance.HitHeadNum;
        dataReq.stBattlInfo.stBattleBrief.iMultiKill = FTaskManager.Instance.MaxMultiKill;

        dataReq.stBattlInfo.stBattleBrief.iKillCount = FTaskManager.Instance.TotalKillCount;
        dataReq.stBattlInfo.stBattleBrief.iGameTime = Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);
        dataReq.stBattlInfo.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
        dataReq.stBattlInfo.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime);
        FGameManager.Instance.LogGameTime(dataReq.stBattlInfo.stBattleBrief.iGameTime);
        // bPass is set to 1 for both wins and losses. The outcome is carried by chResultType
        // further down.
        dataReq.stBattlInfo.stBattleBrief.bPass = 1;
        FGameManager.Instance.FillPVEMapName(ref dataReq.stBattlInfo.stBattleBrief.szPVEMapName, string.Empty);
        dataReq.stBattlInfo.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
        dataReq.stBattlInfo.stBattleRecord.iLevel_id = FGlobalMiscData.ProgressInfo.CurLevelID;

        int index = 0;

        dataReq.stUseItemInfo.wCnt = 0;
        // This count covers every entry in itemUsedAll, including the key-0 and rejected items
        // that the loop below leaves out.
        dataReq.stBattlInfo.stBattleBrief.iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedAll.Count;
        // A used item is sent only if curLevelItemList has the same resource ID with an allowed
        // count at least as large. For example, with 3 of resource 101 allowed and 4 used, the
        // item is logged and dropped.
        foreach (KeyValuePair<int, TssSdtInt> kvp in FGlobalPlayerData.Instance.itemUsedAll)
        {
            if (kvp.Key == 0)
            {
                continue;
            }
            bool isValidItem = false;
            for (int i = 0; i < CurLevelItemList.wCnt; i++)
            {
                if (CurLevelItemList.astItem[i] != null)
                {
                    if (kvp.Key == CurLevelItemList.astItem[i].wResID)
                    {
                        if (kvp.Value <= CurLevelItemList.astItem[i].wNum)
                        {
                            isValidItem = true;
                        }
                        else
                        {
                            FFileLogger.Log("This item more than svr :resid:" + kvp.Key + ",num:" + kvp.Value);
                        }
                    }
                }
            }
            if (!isValidItem)
            {
                FFileLogger.Log("This item is error:resid:" + kvp.Key + ",num:" + kvp.Value);
                continue;
            }
            // Accepted items are written to both astItems and stUseItemInfo in the same order, so
            // the two lists stay aligned.
            dataReq.stBattlInfo.stBattleBrief.astItems[index].wResID = (ushort)kvp.Key;
            dataReq.stBattlInfo.stBattleBrief.astItems[index].wNum = (ushort)(int)kvp.Value;

            dataReq.stUseItemInfo.astItem[dataReq.stUseItemInfo.wCnt].wResID = (ushort)kvp.Key;
            dataReq.stUseItemInfo.astItem[dataReq.stUseItemInfo.wCnt].wNum = (ushort)(int)kvp.Value;
            dataReq.stUseItemInfo.wCnt++;
            index++;
        }

        int mainRoleGid = StorageModule.Instance.GetMainRoleGID();
        // The friend gid is narrowed to int to match the dictionary keys. With no friend it is 0.
        int friendGid = (int)hireFriend.gid;
        FEpdtRoleBattle rb = null;
        //同步阿兰血量
        dataReq.stUnitInfo.iSelfHp = 0;
        if (dicRoleBattle.ContainsKey(mainRoleGid))
        {
            rb = dicRoleBattle[mainRoleGid];
            dataReq.stUnitInfo.iSelfHp = rb.health;
            if (rb.health <= 0)
            {
                FFileLogger.Log("HandleCrusadeReportReq::mainRole health is 0");
            }
        }

        dataReq.stUnitInfo.iFriendHp = 0;
        if (dicRoleBattle.ContainsKey(friendGid))
        {
            rb = dicRoleBattle[friendGid];
            dataReq.stUnitInfo.iFriendHp = rb.health;
        }
        index = 0;
        // Lists every other role in dicRoleBattle. Key 0 is skipped, as are the main role and the
        // friend. The skill CD is sent only when one was saved, and iNum ends as the number of
        // lansquenets written.
        foreach (int lansGid in dicRoleBattle.Keys)
        {
            if (lansGid == 0 || lansGid == mainRoleGid || lansGid == friendGid)
            {
                continue;
            }
            if (dicRoleBattle.ContainsKey(lansGid))
            {
                rb = dicRoleBattle[lansGid];
                dataReq.stUnitInfo.astList[index].iId = lansGid;
                dataReq.stUnitInfo.astList[index].iHp = rb.health;
                if (rb.skillCD != null)
                {
                    dataReq.stUnitInfo.astList[index].iSkCD = rb.skillCD.passedTime;
                }
                index++;
            }
        }
        dataReq.stUnitInfo.iNum = index;
        FEpdtRoleReport rr = null;
        index = 0;
        // The main role and the friend go to their own fields. All other gids fill the parallel
        // LansID and LansHpHost arrays, whose count is stored in a byte.
        foreach (int lansGid in dicRoleReport.Keys)
        {
            rr = dicRoleReport[lansGid];
            if (lansGid == mainRoleGid)
            {
                dataReq.stStatData.iPlayerHpHost = rr.hurtHp;
            }
            else if (lansGid == friendGid)
            {
                dataReq.stStatData.iFriendHpHost = rr.hurtHp;
            }
            else
            {
                dataReq.stStatData.LansID[index] = lansGid;
                dataReq.stStatData.LansHpHost[index] = rr.hurtHp;
                index++;
            }
        }
        dataReq.stStatData.bLansCnt = (byte)index;
        dataReq.stStatData.iLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
        dataReq.stStatData.iProgress = curExpeditionIdx;
        dataReq.stStatData.iPlayerLevel = FGameRoot.Instance.roleDataManager.curLvInfo.lv;

        // Sets chResultType from the branch taken. A first-time win gives 1 and also summarises
        // the DesertStar stats. A replayed win gives 3, and a loss gives 2.
        if (isWin)
        {
            if (isReplay)
            {
                dataReq.chResultType = 3;
            }
            else
            {
                dataReq.chResultType = 1;
                if (FGameManager.Instance.DesertStar != null)
                    FGameManager.Instance.DesertStar.SummaryStat(true);
            }
        }
        else
        {
            dataReq.chResultType = 2;
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    /// <summary>
    /// Sends only the op code. The reply carries a full state that OnCrusadeResetRsp applies like a
    /// state reply.
    /// </summary>
    public void HandleCrusadeResetReq()
    {
        CSCrusadeReq req = new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_RESET;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    public void HandleCrusadeGetAwardReq(int levelIndex)
    {
        CSCrusadeReq req = new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_GET_AWARD;
        req.stDataReq.stCrusadeGetAwardReq = new CSCrusadeGetAwardReq();
        // The index is narrowed to a byte, so values above 255 wrap. For example, 256 becomes 0.
        req.stDataReq.stCrusadeGetAwardReq.bAwardLevelIdx = (byte)(levelIndex);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    public void HandleCursadeFriendBattle(bool isBattle)
    {
        CSCrusadeReq req = new CSCrusadeReq();
        req.chOp = (sbyte)CrusadeOp.CRUSADE_OP_FREIND_BATTLE;
        req.stDataReq.stCrusadeFriendPlayReq = new CSCrusadeFriendPlayReq();
        // Sends the friend gid currently held with option 1 to battle or 0 not to.
        // OnCrusadeFriendPlay applies the server's answer.
        req.stDataReq.stCrusadeFriendPlayReq.ullFriendGid = hireFriend.gid;
        if (isBattle == true)
        {
            req.stDataReq.stCrusadeFriendPlayReq.bPlayOption = 1;
        }
        else
        {
            req.stDataReq.stCrusadeFriendPlayReq.bPlayOption = 0;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CRUSADE_REQ, req, null, false);
    }

    //具体的协议发送/回包
    private bool HandleCrusadeRsp(UInt16 msgID, ref CSMsgBody pkg)
    {
        // Returns false on every path, including success.
        CSCrusadeRes rsp = pkg.stCrusadeRes;
        
        if (rsp == null)
        {
            FFileLogger.Log("HandleCrusadeRsp is null");
            return false;
        }
        // A non-zero iEno always shows a popup and skips the op dispatch. Both weapon errors share
        // one OK popup whose callback handles the expired main-actor weapon; any other code shows
        // a two-second tip with text looked up by the error code.
        if (rsp.iEno != 0)
        {
            switch (rsp.iEno)
            {
                //武器到期时间有误
                case protocolMacros.PVE_ERR_PLAYERLIST:
                //武器到期，现在已过期
                case protocolMacros.PVE_ERR_EXPIRED_WEAPON:
                    FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(50030),FTableMgr.Instance.GetPopMsgStr(114)), POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnMainActorWeaponExpired);
                    break;
                default:
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2.0f, 0.0f, 0.0f);
                    break;
            }
            OnCrusadeRspError(rsp.iEno, (CrusadeOp)rsp.chOp);
            return false;
        }

        // Ops without a case here are ignored on success.
        CrusadeOp op = (CrusadeOp)rsp.chOp;
        switch (op)
        {
            case CrusadeOp.CRUSADE_OP_GET_STATE:
                OnCrusadeGetStateRsp(rsp.stDataRes.stCrusadeGetStateRes);
                break;
            case CrusadeOp.CRUSADE_OP_START:
                OnCrusadeStartRsp(rsp.stDataRes.stCrusadeStartRes);
                break;
            case CrusadeOp.CRUSADE_OP_REPORT:
                OnCrusadeReportRsp(rsp.stDataRes.stCrusadeReportRes);
                break;
            case CrusadeOp.CRUSADE_OP_RESET:
                OnCrusadeResetRsp(rsp.stDataRes.stCrusadeResetRes);
                break;
            case CrusadeOp.CRUSADE_OP_GET_AWARD:
                OnCrusadeGetAwardRsp(rsp.stDataRes.stCrusadeGetAwardRes);
                break;
            case CrusadeOp.CRUSADE_OP_FREIND_BATTLE:
                OnCrusadeFriendPlay(rsp.stDataRes.stCrusadeFriendPlayRes);
                break;
        }

        return false;
    }

    /// <summary>
    /// Only a failed start has an effect: it fires Lobby_GameStart_Fail asynchronously. Errors for
    /// every other op only get the popup already shown in HandleCrusadeRsp.
    /// </summary>
    private void OnCrusadeRspError(int eno, CrusadeOp op)
    {
        switch (op)
        {
            case CrusadeOp.CRUSADE_OP_GET_STATE :
                break; 
            case CrusadeOp.CRUSADE_OP_START :
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_GameStart_Fail, null, null);
                break; 
            case CrusadeOp.CRUSADE_OP_REBORN :
                break; 
            case CrusadeOp.CRUSADE_OP_REPORT :
                break; 
            case CrusadeOp.CRUSADE_OP_END :
                break; 
            case CrusadeOp.CRUSADE_OP_RESET :
                break; 
            case CrusadeOp.CRUSADE_OP_GET_AWARD :
                break; 
        }
    }

    /// <summary>
    /// Applies a full server state. It copies the snapshot, rebuilds the level tables, role health,
    /// item limits, progress, award index, friend flags and play list, then either requests the
    /// friend's detail or signals a UI refresh. OnCrusadeResetRsp also comes through here.
    /// </summary>
    private void OnCrusadeGetStateRsp(CrusadeState rsp)
    {
        expeditionState.stItemList = rsp.stItemList;
        expeditionState.stDropItemList = rsp.stDropItemList;
        curLevelItemList = expeditionState.stItemList;
        expeditionState.stUnitInfo = rsp.stUnitInfo;
        expeditionState.astPlayList = rsp.astPlayList;
        expeditionState.iPlayListCount = rsp.iPlayListCount;
        expeditionState.astPlayList = rsp.astPlayList;
        expeditionState.stLevelList = rsp.stLevelList;
        expeditionState.ullGameID = rsp.ullGameID;
        expeditionState.ullFriendGid = rsp.ullFriendGid;
        expeditionState.iProgress = rsp.iProgress;
        expeditionState.iStartTime = rsp.iStartTime;
        expeditionState.iTodayTotalCnt = rsp.iTodayTotalCnt;
        expeditionState.iTodayUsedCnt = rsp.iTodayUsedCnt;
        expeditionState.iRefreshTime = rsp.iRefreshTime;
        expeditionState.iRebornCnt = rsp.iRebornCnt;
        expeditionState.iScore = rsp.iScore;
        expeditionState.iMaxScore = rsp.iMaxScore;
        expeditionState.iMultiKill = rsp.iMultiKill;
        expeditionState.iHeadShot = rsp.iHeadShot;
        expeditionState.iItemUseNum = rsp.iItemUseNum;
        expeditionState.iKillCount = rsp.iKillCount;
        expeditionState.stUnitFullHpRec = rsp.stUnitFullHpRec;

        // levelsInfo takes its tables from the state's level list, so the index checks in
        // GetLevelBaseGrade and GetSpawnPoolID use these values.
        levelsInfo.bLevelCnt = rsp.stLevelList.bLevelCnt;
        levelsInfo.astDropUnit = rsp.stLevelList.astDropUnit;
        levelsInfo.bAwardLevel = rsp.stLevelList.bAwardLevel;
        levelsInfo.chInActivity = rsp.stLevelList.chInActivity;
        levelsInfo.levelAddGrade = rsp.stLevelList.levelAddGrade;
        levelsInfo.Levels = rsp.stLevelList.Levels;
        levelsInfo.SpawnBotResID = rsp.stLevelList.SpawnBotResID;
        int mainRoleGid = StorageModule.Instance.GetMainRoleGID();
        int friendGid = (int)expeditionState.ullFriendGid;
        // Rebuilt from scratch with the main role and the friend. With no friend, the friend key
        // is 0. The two gids must differ, since Dictionary.Add throws on a duplicate key.
        dicRoleBattle.Clear();
        dicRoleBattle.Add(mainRoleGid, new FEpdtRoleBattle(0, 0));
        dicRoleBattle[mainRoleGid].health = expeditionState.stUnitInfo.iSelfHp;
        dicRoleBattle[mainRoleGid].maxHealth = expeditionState.stUnitFullHpRec.iSelfHp;
        if (expeditionState.stUnitInfo.iSelfHp <= 0)
        {
            FFileLogger.Log("OnCrusadeGetStateRsp::mainRole iSelfHp is 0");
        }

        dicRoleBattle.Add(friendGid, new FEpdtRoleBattle(0, 0));
        dicRoleBattle[friendGid].health = expeditionState.stUnitInfo.iFriendHp;
        dicRoleBattle[friendGid].maxHealth = expeditionState.stUnitFullHpRec.iFriendHp;

        // Unit health of 0 is kept, so dead lansquenets are recorded. Only negative entries are
        // skipped, and unknown gids are added.
        for (int i = 0; i < rsp.stUnitInfo.iNum; i++)
        {
            if (rsp.stUnitInfo.astList[i].iHp >= 0)
            {
                if (!dicRoleBattle.ContainsKey(rsp.stUnitInfo.astList[i].iId))
                {
                    dicRoleBattle.Add(rsp.stUnitInfo.astList[i].iId, new FEpdtRoleBattle(0, 0));
                }
                dicRoleBattle[rsp.stUnitInfo.astList[i].iId].health = rsp.stUnitInfo.astList[i].iHp;
            }
        }

        // Max health is taken only from positive entries.
        for (int i = 0; i < rsp.stUnitFullHpRec.iNum; i++)
        {
            if (rsp.stUnitFullHpRec.astList[i].iHp > 0)
            {
                if (!dicRoleBattle.ContainsKey(rsp.stUnitFullHpRec.astList[i].iId))
                {
                    dicRoleBattle.Add(rsp.stUnitFullHpRec.astList[i].iId, new FEpdtRoleBattle(0, 0));
                }
                dicRoleBattle[rsp.stUnitFullHpRec.astList[i].iId].maxHealth = rsp.stUnitFullHpRec.astList[i].iHp;
            }
        }

        dicRoleItemLimit.Clear();
        for (int i = 0; i < rsp.stItemList.wCnt; i++)
        {
            UpdateEpdtItemLimit(rsp.stItemList.astItem[i].wResID, rsp.stItemList.astItem[i].wNum);
        }

        // Clamped to [0, bLevelCnt]. For example, iProgress -1 gives 0, and 7 with bLevelCnt 5
        // gives 5.
        curExpeditionIdx = (rsp.iProgress < 0) ? 0 : rsp.iProgress;
        if (curExpeditionIdx > levelsInfo.bLevelCnt)
        {
            curExpeditionIdx = levelsInfo.bLevelCnt;
        }

        curAwardIdx = (levelsInfo.bAwardLevel < 0) ? 0 : levelsInfo.bAwardLevel;
        if (curAwardIdx > levelsInfo.bLevelCnt)
        {
            curAwardIdx = levelsInfo.bLevelCnt;
        }

        // A gid of 0 clears both flags. A non-zero gid marks the friend as hired and battling only
        // when bFriendPlayOption is positive.
        hireFriend.gid = rsp.ullFriendGid;
        if (hireFriend.gid <= 0)
        {
            hireFriend.isHire = false;
            hireFriend.isBattle = false;
        }
        else
        {
            hireFriend.isHire = true;
            hireFriend.isBattle = (rsp.bFriendPlayOption > 0);
        }

        listRoleBattle.Clear();
        for (int i = 0; i < rsp.iPlayListCount; i++)
        {
            listRoleBattle.Add(rsp.astPlayList[i]);
        }
        // When the stored friend detail belongs to another role, the friend detail is requested
        // and no refresh event fires here. Otherwise, including when no detail is stored, the
        // state-refresh event fires asynchronously.
        if (hireFriend.gid > 0 && hireFriend.detail != null && 
                hireFriend.detail.ullRoleID != hireFriend.gid)
        {
            FFriendSysManager.Instance.RoleDetailReqType = 1;
            FFriendSysManager.Instance.nowViewFriendId = hireFriend.gid;
            FFriendSysManager.Instance.ReqFriendOperation("", FFriendSysManager.Instance.nowViewFriendId, (int)FriendOprType.FRIEND_OPR_VIEW_DETAIL_INFO, 0);
        }
        else
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Expedition_State_Refresh, null, null);
        }
    }

    private void OnCrusadeStartRsp(CSCrusadeStartRes rsp)
    {
        // Later report requests derive their sequence value from this BattleId.
        FGlobalMiscData.Instance.BattleId = rsp.ullTCPSequency;
        // Parallel attribute state is cleared before the server's skill CDs are applied below, so
        // no CD from an earlier level remains.
        FLansquenetManager.Instance.ClearParallelAttrState();
        curLevelItemList = rsp.stItemList;

        int mainRoleGid = StorageModule.Instance.GetMainRoleGID();
        // Only entries created by an earlier state reply are updated. Gids missing from
        // dicRoleBattle are ignored here.
        if (dicRoleBattle.ContainsKey(mainRoleGid))
        {
            dicRoleBattle[mainRoleGid].health = rsp.stUnitInfo.iSelfHp;
            // Adds a percentage bonus and truncates it. For example, full HP 1000 with
            // bPlayerBloodAddRadio 20 gives 200 + 1000 = 1200.
            dicRoleBattle[mainRoleGid].maxHealth = (int)(rsp.stUnitFullHpRec.iSelfHp * (rsp.bPlayerBloodAddRadio / 100.0f)) + rsp.stUnitFullHpRec.iSelfHp;
            if (rsp.stUnitInfo.iSelfHp <= 0)
            {
                FFileLogger.Log("OnCrusadeStartRsp::mainRole iSelfHp is 0");
            }
        }
        if (dicRoleBattle.ContainsKey((int)hireFriend.gid))
        {
            dicRoleBattle[(int)hireFriend.gid].health = rsp.stUnitInfo.iFriendHp;
        }

        for (int i = 0; i < rsp.stUnitInfo.iNum; i++)
        {
            LansquenetHp info = rsp.stUnitInfo.astList[i];
            if (dicRoleBattle.ContainsKey(info.iId))
            {
                FEpdtRoleBattle rb = dicRoleBattle[info.iId];
                rb.health = info.iHp;
                // Only a positive skill CD is pushed to the lansquenet manager.
                if (info.iSkCD > 0)
                {
                    FLansquenetManager.Instance.UpdateLanParallelAttrStateInfo(info.iId, info.iSkCD, true);
                }
            }
        }

        for (int i = 0; i < rsp.stUnitFullHpRec.iNum; i++)
        {
            LansquenetHp info = rsp.stUnitFullHpRec.astList[i];
            if (dicRoleBattle.ContainsKey(info.iId))
            {
                // Same bonus formula as the main role, using bLansBloodAddRadio.
                dicRoleBattle[info.iId].maxHealth = (int)(info.iHp * (rsp.bLansBloodAddRadio / 100.0f)) + info.iHp;
            }
        }

        // Passes the friend to the battle only under the same three conditions StartGame checks.
        // Otherwise both the battle friend and the friend detail are cleared.
        if (hireFriend.gid != 0 && hireFriend.isHire && hireFriend.isBattle)
        {
            if (!dicRoleBattle.ContainsKey((int)hireFriend.gid))
            {
                FFileLogger.Log("[OnCrusadeStartRsp]friend is battle,but it have no info in dicRoleBattle!!!");
            }
            FLansquenetManager.Instance.battleFriendId = hireFriend.gid;
            FFriendSysManager.Instance.SetHireFriendDetail(hireFriend.detail, hireFriend.memberdetail);
        }
        else
        {
            FLansquenetManager.Instance.battleFriendId = 0;
            FFriendSysManager.Instance.SetHireFriendDetail(null, null);
        }

        // iProgress is 1-based here. For example, iProgress 2 selects Levels[1]. Values outside
        // 1..bLevelCnt leave the current level ID unchanged.
        if (rsp.iProgress >= 1 && rsp.iProgress <= levelsInfo.bLevelCnt)
        {
            FGlobalMiscData.ProgressInfo.CurLevelID = levelsInfo.Levels[rsp.iProgress - 1];
        }

        // A zero start time is replaced with a fixed non-zero value.
        if (expeditionState.iStartTime == 0)
        {
            expeditionState.iStartTime = 100000;
        }
        
        // The order is: clear the damage report, fire the success event synchronously, clear the
        // dead list, and only then load the level.
        dicRoleReport.Clear();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_GameStart_Success, null, null);
        InitInEnterGame();
        DoEnterGame();
    }

    private void OnCrusadeRebornRsp(CSCrusadeRebornRes rsp)
    {

    }

    private void OnCrusadeReportRsp(CSCrusadeReportRes rsp)
    {
        // This upper bound comes from the config table, not from bLevelCnt. For example, with 10
        // configured levels, progress 12 becomes 9.
        curExpeditionIdx = (rsp.iProgress < 0) ? 0 : rsp.iProgress;
        if (curExpeditionIdx >= FTableMgr.Instance.expeditionLevelCfg.Count)
        {
            curExpeditionIdx = FTableMgr.Instance.expeditionLevelCfg.Count - 1;
        }
        FGlobalMiscData.Instance.BattleId = rsp.ullTCPSequency;
    }

    private void OnCrusadeEndRsp(CSCrusadeEndRes rsp)
    {

    }

    /// <summary>
    /// The reset reply carries a full state, which is applied exactly like a state reply.
    /// </summary>
    private void OnCrusadeResetRsp(CSCrusadeResetRes rsp)
    {
        OnCrusadeGetStateRsp(rsp.stResetState);
    }

    private void OnCrusadeGetAwardRsp(CSCrusadeGetAwardRes rsp)
    {
        // bAwardLevelIdx is 1-based for the drop table. For example, 3 shows astDropUnit[2]. The
        // popup title is formatted with curExpeditionIdx.
        curAwardIdx = rsp.bAwardLevelIdx;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Expedition_State_Refresh, null, null);

        if (curAwardIdx <= levelsInfo.bLevelCnt)
        {
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(string.Format(FTableMgr.Instance.GetPopMsgStr(700632), curExpeditionIdx),
                levelsInfo.astDropUnit[curAwardIdx - 1]));
        }
    }

    /// <summary>
    /// Updates only the gid and the battle flag; isHire keeps its value. The current front-end
    /// state is then exited.
    /// </summary>
    private void OnCrusadeFriendPlay(CSCrusadeFriendPlayRes rsp)
    {
        hireFriend.gid = rsp.ullFriendGid;
        hireFriend.isBattle = (rsp.bPlayOption > 0);
        FFEStateManager.Instance.ExitState(null, null);
    }

    #region CacheLevelData
    /// <summary>
    /// Mirrors FTLSpawnWaveItem with its enums stored as ints. Scene references go through the
    /// nested cache types as widget IDs, so a wave saved from one FTaskLevel can be rebuilt against
    /// the level loaded later.
    /// </summary>
    public class CacheSpawnWaveItem
    {
        public int incLevel; //NOTE: 无用
        public bool isCheckFinish = true;
        public int activeType;
        public bool killAllBeforeCurrentWave;
        public int maxRepeatCount;
        public int checkMaxAliveBotInScene = 5;    //NOTE: 当前存活敌人不到该数附近， 当前波次提前结束
        public float waveDelay = 2.0f;             //NOTE: 波次间隔

        public int eventID;

        public int eventIDOnWaveStart;
        public bool notifyPlayerMoveOnWaveStart;
        public float notifyPlayerMoveOnWaveStartDeleyTime;

        public int eventIDOnWaveFinish;
        public bool notifyPlayerMoveOnWaveFinish;
        public float notifyPlayerMoveOnWaveFinishDeleyTime;

        public int eventIDOnWaveAllDied;
        public bool notifyShowStageResultOnWaveAllDied;
        public bool notifyShowAwardTimeOnWaveAllDied;
        public bool notifyPlayerMoveOnWaveAllDied;              
        public float notifyPlayerMoveOnWaveAllDiedDeleyTime;    //NOTE:wave死亡后到前进的延迟时间

        public int eventIDOnAllDied;
        public bool notifyShowStageResultOnAllDied;
        public bool notifyShowAwardTimeOnAllDied;
        public bool notifyPlayerMoveOnAllDied;                  //NOTE: 关卡结束
        public float notifyPlayerMoveOnAllDiedDeleyTime;

        public int spawnQueueMode;
        public int maxReplenishCount;
        public bool startVehicle;

        /// <summary>
        /// Stays null unless Save ran with startVehicle set and at least one vehicle spawn.
        /// </summary>
        public CacheVehicleSpawnItem[] vehicleSpawns;
        public CacheSpawnItem[] spawnItems;

        public CacheSpawnWaveItem()
        {}

        /// <summary>
        /// The source arrays must be non-null, because their lengths are read. Empty arrays leave
        /// the cached arrays null, and vehicle spawns are cached only when startVehicle is set.
        /// </summary>
        public void Save(FTaskLevel level, FTLSpawnWaveItem spawnWave)
        {
            incLevel = spawnWave.incLevel;
            isCheckFinish = spawnWave.isCheckFinish;
            activeType = (int)spawnWave.activeType;
            killAllBeforeCurrentWave = spawnWave.killAllBeforeCurrentWave;
            checkMaxAliveBotInScene = spawnWave.checkMaxAliveBotInScene;
            maxRepeatCount = spawnWave.maxRepeatCount;
            waveDelay = spawnWave.waveDelay;

            eventID = spawnWave.eventID;
            eventIDOnWaveStart = spawnWave.eventIDOnWaveStart;
            notifyPlayerMoveOnWaveStart = spawnWave.notifyPlayerMoveOnWaveStart;
            notifyPlayerMoveOnWaveStartDeleyTime = spawnWave.notifyPlayerMoveOnWaveStartDeleyTime;

            eventIDOnWaveFinish = spawnWave.eventIDOnWaveFinish;
            notifyPlayerMoveOnWaveFinish = spawnWave.notifyPlayerMoveOnWaveFinish;
            notifyPlayerMoveOnWaveFinishDeleyTime = spawnWave.notifyPlayerMoveOnWaveFinishDeleyTime;

            eventIDOnWaveAllDied = spawnWave.eventIDOnWaveAllDied;
            notifyShowStageResultOnWaveAllDied = spawnWave.notifyShowStageResultOnWaveAllDied;
            notifyShowAwardTimeOnWaveAllDied = spawnWave.notifyShowAwardTimeOnWaveAllDied;
            notifyPlayerMoveOnWaveAllDied = spawnWave.notifyPlayerMoveOnWaveAllDied;
            notifyPlayerMoveOnWaveAllDiedDeleyTime = spawnWave.notifyPlayerMoveOnWaveAllDiedDeleyTime;

            eventIDOnAllDied = spawnWave.eventIDOnAllDied;
            notifyShowStageResultOnAllDied = spawnWave.notifyShowStageResultOnAllDied;
            notifyShowAwardTimeOnAllDied = spawnWave.notifyShowAwardTimeOnAllDied;
            notifyPlayerMoveOnAllDied = spawnWave.notifyPlayerMoveOnAllDied; //NOTE: 是否关卡结束
            notifyPlayerMoveOnAllDiedDeleyTime = spawnWave.notifyPlayerMoveOnAllDiedDeleyTime;

            spawnQueueMode = (int)spawnWave.spawnQueueMode;
            maxReplenishCount = spawnWave.maxReplenishCount;
            startVehicle = spawnWave.startVehicle;

            if (spawnWave.startVehicle && spawnWave.vehicleSpawns.Length > 0)
            {
                vehicleSpawns = new CacheVehicleSpawnItem[spawnWave.vehicleSpawns.Length];
                for ( int i = 0; i < vehicleSpawns.Length; ++i )
                {
                    vehicleSpawns[i] = new CacheVehicleSpawnItem();
                    vehicleSpawns[i].Save(level, spawnWave.vehicleSpawns[i]);
                }
            }

            if (spawnWave.spawnItems.Length > 0)
            {
                spawnItems = new CacheSpawnItem[spawnWave.spawnItems.Length];
                for ( int i = 0; i < spawnWave.spawnItems.Length; ++i )
                {
                    spawnItems[i] = new CacheSpawnItem();
                    spawnItems[i].Save(level, spawnWave.spawnItems[i]);
                }
            }
        }

        /// <summary>
        /// Builds a new wave from the cached values. Null cached arrays become empty arrays, so
        /// spawnItems is never null on the result. vehicleSpawns is assigned only when startVehicle
        /// is set.
        /// </summary>
        public FTLSpawnWaveItem Load(FTaskLevel level)
        {
            FTLSpawnWaveItem ret = new FTLSpawnWaveItem();

            ret.incLevel = incLevel;
            ret.isCheckFinish = isCheckFinish;
            ret.activeType = (SpawnWaveActiveType)activeType;
            ret.killAllBeforeCurrentWave = killAllBeforeCurrentWave;
            ret.checkMaxAliveBotInScene = checkMaxAliveBotInScene;
            ret.maxRepeatCount = maxRepeatCount;
            ret.waveDelay = waveDelay;

            ret.eventID = eventID;

            ret.eventIDOnWaveStart = eventIDOnWaveStart;
            ret.notifyPlayerMoveOnWaveStart = notifyPlayerMoveOnWaveStart;
            ret.notifyPlayerMoveOnWaveStartDeleyTime = notifyPlayerMoveOnWaveStartDeleyTime;

            ret.eventIDOnWaveFinish = eventIDOnWaveFinish;
            ret.notifyPlayerMoveOnWaveFinish = notifyPlayerMoveOnWaveFinish;
            ret.notifyPlayerMoveOnWaveFinishDeleyTime = notifyPlayerMoveOnWaveFinishDeleyTime;

            ret.eventIDOnWaveAllDied = eventIDOnWaveAllDied;
            ret.notifyShowStageResultOnWaveAllDied = notifyShowStageResultOnWaveAllDied;
            ret.notifyShowAwardTimeOnWaveAllDied = notifyShowAwardTimeOnWaveAllDied;
            ret.notifyPlayerMoveOnWaveAllDied = notifyPlayerMoveOnWaveAllDied;
            ret.notifyPlayerMoveOnWaveAllDiedDeleyTime = notifyPlayerMoveOnWaveAllDiedDeleyTime;

            ret.eventIDOnAllDied = eventIDOnAllDied;
            ret.notifyShowStageResultOnAllDied = notifyShowStageResultOnAllDied;
            ret.notifyShowAwardTimeOnAllDied = notifyShowAwardTimeOnAllDied;
            ret.notifyPlayerMoveOnAllDied = notifyPlayerMoveOnAllDied;
            ret.notifyPlayerMoveOnAllDiedDeleyTime = notifyPlayerMoveOnAllDiedDeleyTime;

            ret.spawnQueueMode = (SpawnQueueMode)spawnQueueMode;
            ret.maxReplenishCount = maxReplenishCount;
            ret.startVehicle = startVehicle;

            if (startVehicle)
            {
                int vehicleSpawnsCount = vehicleSpawns != null ? vehicleSpawns.Length : 0;
                ret.vehicleSpawns = new FVehicleSpawnItem[vehicleSpawnsCount];
                for (int i = 0; i < vehicleSpawnsCount; ++i)
                {
                    ret.vehicleSpawns[i] = vehicleSpawns[i].Load(level);
                }
            }

            int spawnItemsCount = spawnItems != null ? spawnItems.Length : 0;
            ret.spawnItems = new FTLSpawnItem[spawnItemsCount];
            for (int i = 0; i < spawnItemsCount; ++i )
            {
                ret.spawnItems[i] = spawnItems[i].Load(level);
            }

            return ret;
        }
    }

    /// <summary>
    /// Vehicle spawn entry whose route path is stored as a widget ID. The ID stays -1 until Save
    /// runs.
    /// </summary>
    public class CacheVehicleSpawnItem
    {
        public float delaySpawnInterval;
        public int vehicleResID;
        public int vehicleRoutePathWidgetID = -1;
        public bool calculateInWaveBotNumber;
        public bool mustKillThisVehicle;
        public CacheSpawnItem[] vehicleSpawnItems;

        public CacheVehicleSpawnItem()
        {}

        public void Save(FTaskLevel level, FVehicleSpawnItem vehicleSpawnItem)
        {
            delaySpawnInterval = vehicleSpawnItem.delaySpawnInterval;
            vehicleResID = vehicleSpawnItem.vehicleResID;
            // The route object is converted to an ID through the level, and Load converts it back
            // with WidgetID2Route.
            vehicleRoutePathWidgetID = level.Route2WidgetID(vehicleSpawnItem.vehicleRoutePath);

            calculateInWaveBotNumber = vehicleSpawnItem.calculateInWaveBotNumber;
            mustKillThisVehicle = vehicleSpawnItem.mustKillThisVehicle;

            // Inner spawn items are cached only when there is at least one. Otherwise the array
            // stays null, and Load turns null into an empty array.
            if (vehicleSpawnItem.vehicleSpawnItems.Length > 0)
            {
                vehicleSpawnItems = new CacheSpawnItem[vehicleSpawnItem.vehicleSpawnItems.Length];
                for ( int i = 0; i < vehicleSpawnItem.vehicleSpawnItems.Length; ++i)
                {
                    vehicleSpawnItems[i] = new CacheSpawnItem();
                    vehicleSpawnItems[i].Save(level, vehicleSpawnItem.vehicleSpawnItems[i]);
                }
            }
        }

        public FVehicleSpawnItem Load(FTaskLevel level)
        {
            FVehicleSpawnItem ret = new FVehicleSpawnItem();

            ret.delaySpawnInterval = delaySpawnInterval;
            ret.vehicleResID = vehicleResID;
            ret.vehicleRoutePath = level.WidgetID2Route(vehicleRoutePathWidgetID);

            ret.calculateInWaveBotNumber = calculateInWaveBotNumber;
            ret.mustKillThisVehicle = mustKillThisVehicle;
            int vehicleSpawnItemsCount = vehicleSpawnItems != null ? vehicleSpawnItems.Length : 0;
            ret.vehicleSpawnItems = new FTLSpawnItem[vehicleSpawnItemsCount];
            for ( int i = 0; i < vehicleSpawnItemsCount; ++i )
            {
                ret.vehicleSpawnItems[i] = vehicleSpawnItems[i].Load(level);
            }
            return ret;
        }
    }

    /// <summary>
    /// Single spawn entry whose spawn position is stored as a widget ID, -1 before Save. Its enums
    /// are stored as ints.
    /// </summary>
    public class CacheSpawnItem
    {
        public float delaySpawnInterval;
        public int spawnPosWidgetID = -1;
        public int pawnType;
        public int npcResId;
        public bool autoRespawn;
        public int maxRespawnCount;
        public int deadTriggerEvent;
        public int userTag;
        public bool stayInVechicle;
        public int mountAPType;

        public CacheSpawnItem()
        {}

        public void Save(FTaskLevel level, FTLSpawnItem spawnItem)
        {
            delaySpawnInterval = spawnItem.delaySpawnInterval;
            // Stored through the level so that Load can resolve it with WidgetID2SpawnPoint in the
            // level loaded later.
            spawnPosWidgetID = level.SpawnPoint2WidgetID(spawnItem.spawnPos);
            pawnType = (int)spawnItem.pawnType;
            npcResId = spawnItem.npcResId;
            autoRespawn = spawnItem.autoRespawn;
            maxRespawnCount = spawnItem.maxRespawnCount;
            deadTriggerEvent = spawnItem.deadTriggerEvent;
            userTag = spawnItem.userTag;
            stayInVechicle = spawnItem.stayInVechicle;
            mountAPType = (int)spawnItem.mountAPType;
        }

        public FTLSpawnItem Load(FTaskLevel level)
        {
            FTLSpawnItem ret = new FTLSpawnItem();

            ret.delaySpawnInterval = delaySpawnInterval;
            ret.spawnPos = level.WidgetID2SpawnPoint(spawnPosWidgetID);
            ret.pawnType = (EPawnType)pawnType;
            ret.npcResId = npcResId;
            ret.autoRespawn = autoRespawn;
            ret.maxRespawnCount = maxRespawnCount;
            ret.deadTriggerEvent = deadTriggerEvent;
            ret.userTag = userTag;
            ret.stayInVechicle = stayInVechicle;
            ret.mountAPType = (eSpecialAttackPoint)mountAPType;
            return ret;
        }
    }

    /// <summary>
    /// The level id and checksum together form the cache key checked by IsEqualCurrentCacheLevel.
    /// levelId starts at -1.
    /// </summary>
    public class CacheLevelData
    {
        public int levelId = -1;
        public uint levelChecksum;
        public CacheSpawnWaveItem[] cacheSpawnWaves;
    }
    private static int MAX_CACHE_SPAWN_WAVE_SIZE = 2;
    #endregion //CacheLevelData
}
