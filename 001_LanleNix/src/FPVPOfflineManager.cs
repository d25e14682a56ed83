/*
 * Runs the client side of an offline PvP match: it spawns an AI-controlled player, builds a spawn
 * schedule for pickups and barrels from the pickup spawn table, and every second fakes spawn
 * notifications and heals players standing in heal bunkers. StartLogic begins a match by calling
 * InitBattleScene and starting the once-per-second UpdateInfo loop; OfflineEnd stops that loop and
 * empties the shared propinfoList and playerList. Handlers attached in Start react to the server's
 * start and end-game responses, and the barrel-destroyed event flags a barrel slot so UpdateInfo
 * respawns it after its interval. Pawns are registered through AddPlayerPawn, Killed adds to their
 * score records, and SendOfflinePvpEnd packs those records into the end-game request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using protocol;

/// <summary>
/// This class is for create pickup and management offlinepaw when just offline pvp
/// </summary>
public class FPVPOfflineManager : MonoBehaviour,IEventListener
{
    /// <summary>
    /// Pop-message string ids read by GetNowAiNanduName at index nowNanduType minus one, so
    /// nowNanduType 1 to 4 selects an entry and any other value yields an empty string.
    /// </summary>
    public static int[] aiNameList = { 767, 768, 769, 770 };
    /// <summary>
    /// Resolves through FGameRoot on every access instead of keeping its own static reference, so
    /// the value is whatever component FGameRoot currently holds.
    /// </summary>
    public  static FPVPOfflineManager instance
    {
        get
        {
            return FGameRoot.Instance.pvpofflineMangager;
        }
    }
    /// <summary>
    /// One SpawnInfo per spawn slot, built by InitPickUpPropTable; UpdateInfo and DestoryBarrel
    /// change entries in place, and ClearAll empties the list.
    /// </summary>
    List<SpawnInfo> propinfoList = new List<SpawnInfo>();
    /// <summary>
    /// Filled by AddPlayerPawn with at most one entry per roleGID; read by the heal tick, Killed
    /// and SendOfflinePvpEnd.
    /// </summary>
    List<playerInfo> playerList = new List<playerInfo>();
    private void Start()
    {
        // Handlers are attached when the component starts rather than in StartLogic, so the start
        // response can be received before any match logic runs; OnDestroy detaches the same
        // handlers.
        AttachEvent();
    }
    /// <summary>
    /// Read only by GetNowAiNanduName; nothing in this class assigns it apart from the initializer.
    /// </summary>
    public int nowNanduType = 0;
    /// <summary>
    /// Last id handed out by GenPickupId; neither ClearAll nor InitBattleScene resets it, so ids
    /// keep rising across matches for the life of this component.
    /// </summary>
    public int curPickid = 0;
    public int pvpMapId = 0;
    /// <summary>
    /// Deadline compared with Time.time in UpdateInfo while isWaitServerEnd is true.
    /// </summary>
    public float waiteServerEndTime = 0;
    /// <summary>
    /// While true, UpdateInfo skips spawning and healing and only checks waiteServerEndTime;
    /// InitBattleScene sets it back to false.
    /// </summary>
    public bool isWaitServerEnd = false;
    public GameObject gameUIOject;
    /// <summary>
    /// The AI player is created before pvpMapId is copied from FPVPManger, and pvpMapId must be set
    /// before InitPickUpPropTable, which keeps only table rows for that map.
    /// </summary>
    public void InitBattleScene()
    {
        CreateOfflinePlayer(1);
        pvpMapId = FPVPManger.Instance.PVPMapId;
        isWaitServerEnd = false;
        InitPickUpPropTable();
    }
    /// <summary>
    /// 读取数据表 并按情况生成propinfoList
    /// </summary>
    public void InitPickUpPropTable()
    {
        // Appends to propinfoList without clearing it, so entries from an earlier match remain
        // unless ClearAll ran first, as OfflineEnd does.
        var spawnTable = FTableMgr.Instance.pickupSpawnTable;
        for( int i=0;i<spawnTable.Count ;i++)
        {
            var spawnConfig = spawnTable.GetRecord(i);
            if(spawnConfig.iMapId == pvpMapId )
            {
                // A positive iMaxNumPerMap gives that many slots with fixed indices; for example 3
                // gives slots with widgetindx 0, 1 and 2.
                int spawnCnt = spawnConfig.iMaxNumPerMap;
                bool IsRandomIdx = false;
                // A zero or negative count is replaced by the number of barrel points the map
                // reports for the row's team, and those slots pick a random point; a SELF row with
                // such a count keeps it non-positive and creates no slots.
                if(spawnCnt <= 0)
                {
                    IsRandomIdx = true;
                    if ( spawnConfig.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_SOURCE )
                    {
                        // Source rows count small barrels; both target types count big barrels
                        // through GetBigBarrelCount.
                        spawnCnt = FMatchMapMgr.Instance.GetSamllBarrelCount(spawnConfig.iTeamNum);
                    }
                    else if (spawnConfig.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_TARGET_BIG_BARREL)
                    {
                        spawnCnt = FMatchMapMgr.Instance.GetBigBarrelCount(spawnConfig.iTeamNum);
                    }
                    else if (spawnConfig.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_TARGET_SMALL_BARREL)
                    {
                        spawnCnt = FMatchMapMgr.Instance.GetBigBarrelCount(spawnConfig.iTeamNum);
                    }
                    
                }
                for(int count =0;count < spawnCnt ;count ++)
                {
                    SpawnInfo info = new SpawnInfo();
                    info.spawnCfg = spawnConfig;
                    // First spawn falls due iFirstSpwanTime seconds after setup; for example
                    // Time.time 12 and iFirstSpwanTime 5 give 17, acted on by the first UpdateInfo
                    // tick after that.
                    info.propRefreshTime = Time.time + spawnConfig.iFirstSpwanTime;
                    // Paired with IsHasDestroy true, this means the slot starts with nothing live,
                    // so the SELF branch's removal check does nothing until a pickup has spawned.
                    info.propDestoryTime = Time.time;
                    // Caps how many times this slot may spawn; each spawn in UpdateInfo decrements
                    // it and the slot stops at zero.
                    info.TotalCount = spawnConfig.iSpawnCount;
                    // Barrel slots spawn only while this is true, so starting true lets the first
                    // barrel appear without a destroy event.
                    info.IsHasDestroy = true;
                    info.IsRandomIdex = IsRandomIdx;
                    // Fixed point index used by DoBarrelSpawn when IsRandomIdex is false.
                    info.widgetindx = count;
                    propinfoList.Add(info);
                }
            }
        }
    }
    public void StartLogic()
    {
        InitBattleScene();
        // The first tick runs after one second and then once a second; the method is named by
        // string here and in OfflineEnd's CancelInvoke, so renaming UpdateInfo breaks both.
        InvokeRepeating("UpdateInfo", 1f, 1f);
        if(gameUIOject != null)
        {
            gameUIOject.SetActive(true);
        }
    }
    public void GameEnd()
    {
    }
    private void OnDestroy()
    {
        DetachEvent();
    }
    public void AttachEvent()
    {
        // DetachEvent unregisters by passing the same method groups on this instance, relying on
        // delegate equality of target and method to find these registrations.
        FNetMsgManager.Instance.RegisterMsgHandler(NetMsgDef.MSG_OFFLINE_PVP_START_RSP, HandleOfflinePvpRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(NetMsgDef.MSG_OFFLINE_PVP_ENDGAME_RSP, HandleOfflinePvpGameEndRsp);
        // BARREL_DESTORYED events reach OnFireEvent through this listener registration.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BARREL_DESTORYED);
    }
    public void DetachEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMsgDef.MSG_OFFLINE_PVP_START_RSP, HandleOfflinePvpRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMsgDef.MSG_OFFLINE_PVP_ENDGAME_RSP, HandleOfflinePvpGameEndRsp);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BARREL_DESTORYED);
    }

    /// <summary>
    /// Start Offline Pvp Msg
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public bool HandleOfflinePvpRsp(UInt16 msgID, ref CSMsgBody pkg)
    {
        // A missing body, a missing response or a non-success error code each logs and returns
        // false before any state changes; only the error-code case shows the table message for
        // that code to the player.
        if (pkg == null)
        {
            FDebug.LogError("Pkg IS  numm In handleofflinepvprsp");
            return false;
        }
        CSOffLinePvpRsp rsp = pkg.stOffLinePvpRsp;
        if (rsp == null)
        {
            FDebug.LogError(" pkg.stOffLinePvpRsp Is Null In HandleifflinePvpRsp");
            return false;
        }
        if (rsp.iEno != (int)protocol.ERROR_CODE.ERROR_SUCCESSED)
        {
            FDebug.LogError("MSg Error IEo=" + rsp.iEno.ToString() + " In HandleOfflienpvpRsp");
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(rsp.iEno));
            return false;
        }
        // On success the room's player count and list go to FPVPManger, the challenge and festival
        // flags are cleared, level items are initialized, and game entry starts, in that order.
        FPVPManger.Instance.SetRoomPlayerData(rsp.iPlayerCount, rsp.astPlayerList);
        FChallengeManager.IsChlging = false;
        FFestivalManager.IsFestivaling = false;
        FGlobalPlayerData.Instance.InitLevelItems();
        FGlobalMiscData.Instance.EnterGameInner(true);
        return true;
    }
    /// <summary>
    /// End OfflinePvp Rsp
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public bool HandleOfflinePvpGameEndRsp(UInt16 msgID, ref CSMsgBody pkg)
    {
        if (pkg == null)
        {
            FDebug.LogError("Pkg IS  numm In HandleOfflinePvpGameEndRsp");
            return false;
        }
        CSOffLinePvpEndGameRsp rsp = pkg.stOffLinePvpEndGameRsp;
        if (rsp == null)
        {
            FDebug.LogError(" pkg.stOffLinePvpEndGameRsp Is Null In HandleifflinePvpRsp");
            return false;
        }
        // Walks at most the smaller of chRewardCnt and astRewards.Length entries, so a count
        // larger than the array cannot index past it.
        for(int i=0;i< rsp.chRewardCnt;i++)
        {
            if(i>= rsp.astRewards.Length)
            {
                break;
            }
            CSItemEntry item = rsp.astRewards[i];
            // Each reward found in StorageModule gets its count and instance id replaced by that
            // stored item's count and gID; rewards with no stored item keep the server's values.
            FBaseProp baseItem = StorageModule.Instance.GetBaseItem(item.iResId);
            if (baseItem != null)
            {
                item.nCnt = (Int16)baseItem.count;
                item.iInstId = baseItem.gID;
            }
        }
        //不管server返回什么奖励，都本地记录为结果中分数大的队伍赢
        OfflineEnd();
        // OfflineEnd runs first, so the spawn loop is already stopped and the lists cleared when
        // EndGame starts.
        if (FGameManager.Instance.IsOfflinePvpWin())
        {
            FGameManager.Instance.EndGame(true);
        }
        else
        {
            FGameManager.Instance.EndGame(false);
        }
        return false;
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.BARREL_DESTORYED)
        {
            // param1 is unboxed as UInt16, so the event must carry a boxed UInt16; a boxed value
            // of any other type throws InvalidCastException. A null param1 gives widget id 0.
            UInt16 id = 0;
            if (param1 != null)
            {
                id = (UInt16)param1;
            }
            DestoryBarrel(id);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the same priority for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }
    public void ClearAll()
    {
        // Only the lists are emptied; live pickups are not removed through RemovePickup and
        // curPickid keeps its value.
        propinfoList.Clear();
        playerList.Clear();
    }
    public bool IsInOfflinePvp()
    {
        // True only when the global mode is PvP and the PvP net mode is the offline one;
        // AddPlayerPawn refuses pawns otherwise.
        return FGlobalMiscData.Instance.IsPVPMode() && (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_OFFLINE);
    }

    private void CreateOfflinePlayer()
    {
        // Turns every team member except the local player into an AI pawn at the member's cover
        // bunker, falling back to a random spawn point on its team, then loads role or lansquenet
        // data and weapons and adds a zero score entry.
        List<CSMatchPlayerData> missionPlayers = FPVPManger.Instance.TeamPlayerList;
        for (int i = 0; i < missionPlayers.Count; ++i)
        {
            CSMatchPlayerData matchPlayer = missionPlayers[i];
            if (matchPlayer.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
            {
                continue;
            }
            FBunker bunk = FMatchMsgDispatcher.GetBunker(matchPlayer.iCoverId);
            if (bunk == null)
            {
                // The second argument is always 0 in this class.
                bunk = FMatchMapMgr.Instance.GetRandomSpawnPoint(matchPlayer.iTeamNum,0);
            }
            if (bunk == null)
            {
                FDebug.LogError("offlinePlayer bunker is null!");
                continue;
            }

            string prefabPath = FDefaultValues.Instance.GetString("DefaultPlayer3PPrefab");
            GameObject prefab = FResourceMgr.Instance.Load(prefabPath, ELoadResType.Default) as GameObject;
            GameObject playerModule = (GameObject)GameObject.Instantiate(prefab, bunk.transform.position, bunk.transform.rotation);
            if (playerModule != null)
            {
                FOfflinePlayerAIController AIController = playerModule.GetComponent<FOfflinePlayerAIController>();
                if (AIController != null)
                {
                    AIController.CharactorId = matchPlayer.wCharacterId;
                    AIController.teamNum = matchPlayer.iTeamNum;
                    if (AIController.MyPawn != null)
                    {
                        AIController.MyPawn.teamNum = AIController.teamNum;
                        AIController.MyPawn.pawnName = FTableMgr.BytesToString(ref matchPlayer.szPlayerName);
                    }

                    FPawn pawn = AIController.MyPawn;
                    if ( pawn == null)
                    {
                        FDebug.LogError("CreateOfflinePlayer failed, pawn is null!");
                        return;
                    }

                    // Role data wins when its resource id is positive; lansquenet and partner data
                    // are used only otherwise, and when neither is present the error is logged but
                    // the weapon setup still runs.
                    if (matchPlayer.stRoleInfo.iResId > 0)
                    {
                        pawn.serverNotifyData.roleData = new FTempRoleData();
                        pawn.serverNotifyData.roleData.Init(matchPlayer.stRoleInfo);
                    }
                    else if ( matchPlayer.stCarriedLansquenets.iResId > 0 )
                    {
                        pawn.serverNotifyData.lansquenetData = new FTempLansquenetData();
                        pawn.serverNotifyData.lansquenetData.Init(matchPlayer.stCarriedLansquenets);
                        pawn.serverNotifyData.partnerData = FLansquenetManager.Instance.GetPartnerTempData(matchPlayer.stCarriedLansquenets);
                    }
                    else
                    {
                        FDebug.LogError("invalid matchPlayerData ,charId="
                            + matchPlayer.wCharacterId + ", roleId=" + matchPlayer.ullRoleID);
                    }

                    pawn.serverNotifyData.mainWeaponDetail = FWeaponUtil.DetailToTss(matchPlayer.stMainWeapon);
                    pawn.serverNotifyData.subWeaponDetail = FWeaponUtil.DetailToTss(matchPlayer.stSubWeapon);

                    // Every non-null weapon in the pawn's weapon manager is switched to AI mode
                    // and bound to the AI controller, so the AI rather than the simulate
                    // controller drives its firing.
                    FWeaponKeyBinder[] guns = AIController.MyWeaponManager.guns;
                    if (guns != null)
                    {
                        for (int index = 0, count = guns.Length; index < count; ++index)
                        {
                            FWeaponKeyBinder gun = guns[index];
                            if (gun == null)
                            {
                                continue;
                            }
                            FWeapon realGun = gun.gun;
                            if (null == realGun)
                            {
                                continue;
                            }
                            realGun.ToAIWeapon();
                            realGun.controller = AIController;
                        }
                    }

                    // The simulate controller is disabled and the pawn is marked as an AI player
                    // before the AI controller is enabled and the notify center is told to detach
                    // the simulate controller.
                    FSimulateController simuController = playerModule.GetComponent<FSimulateController>();
                    FPlayerPawn playerPawn = null;
                    if ( simuController != null )
                    {
                        simuController.enabled = false;
                        playerPawn = simuController.MyPawn as FPlayerPawn;
                    }

                    if (playerPawn != null)
                    {
                        playerPawn.isAIPlayer = true;
                        playerPawn.controller = AIController;
                    }

                    AIController.enabled = true;
                    FGameManager.Instance.PVPNotifyCenter.DetachSimulateController(simuController, AIController);
                    if (AIController.MyPawn != null)
                    {
                        // A score entry starting at 0 is added only when the pawn exists.
                        FPVPManger.Instance.AddPlayerScoreData(AIController.CharactorId, AIController.MyPawn.pawnName, AIController.teamNum, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one AI pawn on the given team from the local player's own main role and weapon
    /// loadout, named after a random power-rank entry who is also a friend, or else after the local
    /// player.
    /// </summary>
    private void CreateOfflinePlayer(int teamNum)
    {
        FBunker bunk = FMatchMapMgr.Instance.GetRandomSpawnPoint(teamNum,0);
        if (bunk == null)
        {
            FDebug.LogError("offlinePlayer bunker is null!");
            return;
        }

        string prefabPath = FDefaultValues.Instance.GetString("DefaultPlayer3PPrefab");
        GameObject prefab = FResourceMgr.Instance.Load(prefabPath, ELoadResType.Default) as GameObject;
        // Without this check Instantiate would receive a null prefab.
        if (prefab == null)
        {
            FDebug.LogError("CreateOfflinePlayer failed! prefabPath="+prefabPath+" is NULL!");
            return;
        }
        GameObject playerModule = (GameObject)GameObject.Instantiate(prefab, bunk.transform.position, bunk.transform.rotation);
        if (playerModule != null)
        {
            FOfflinePlayerAIController AIController = playerModule.GetComponent<FOfflinePlayerAIController>();
            if (AIController != null)
            {
                AIController.CharactorId = 10050;
                AIController.teamNum = teamNum;
                if (AIController.MyPawn != null)
                {
                    AIController.MyPawn.teamNum = AIController.teamNum;
                    List<PowerRankExt> recentcontactList = FFriendSysManager.Instance.powerRankList;
                    bool FlagIsroleGetName = false;
                    if (recentcontactList.Count > 0)
                    {
                        // Random.Range with int arguments excludes the upper bound, so with 3
                        // entries the index is 0, 1 or 2.
                        var Info = FFriendSysManager.Instance.powerRankList[UnityEngine.Random.Range(0, recentcontactList.Count)];
                        if (Info != null)
                        {
                            var fd = FFriendSysManager.Instance.GetFriendById(Info.ullGID);
                            if (fd != null)
                            {
                                // The name is taken only when the chosen entry resolves to a
                                // friend record; otherwise the local player's name is used below.
                                AIController.MyPawn.pawnName = FTableMgr.BytesToString(ref fd.stRoleBaseInfo.szName);
                                FlagIsroleGetName = true;
                            }
                        }
                    }
                    if(!FlagIsroleGetName)
                    {
                        AIController.MyPawn.pawnName = FGlobalPlayerData.Instance.PlayerName;
                    }
                }
                // With no weapon record the method returns after naming but before role data,
                // weapon binding, controller switching and the score entry.
                PlayListDetail playerWeaponItem = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
                if (playerWeaponItem == null)
                {
                    return;
                }
                // A weapon id with no stored weapon leaves its detail null, and null is assigned
                // to the pawn's weapon slot below.
                WeaponDetail_TssSdt mainWeaponDetail = null;
                FWeaponProp mainWeapon = StorageModule.Instance.GetWeaponInfo(playerWeaponItem.iMainHandID);
                FWeaponProp subWeapon = StorageModule.Instance.GetWeaponInfo(playerWeaponItem.iOffHandID);
                if (mainWeapon != null)
                {
                    mainWeaponDetail = mainWeapon.weaponDetail;
                }
                WeaponDetail_TssSdt subWeaponDetail = null;
                if (subWeapon != null)
                {
                    subWeaponDetail = subWeapon.weaponDetail;
                }
                // Role data is always created; Init receives null when the main role info cannot
                // be found.
                AIController.MyPawn.serverNotifyData.roleData = new FTempRoleData();
                FMainRoleProp mPropInfo = StorageModule.Instance.GetMainRoleInfo(StorageModule.Instance.GetMainRoleGID());
                if (mPropInfo != null)
                {
                    AIController.MyPawn.serverNotifyData.roleData.Init(mPropInfo.teamMemberDetail);
                }
                else
                {
                    AIController.MyPawn.serverNotifyData.roleData.Init(null);
                }
                AIController.MyPawn.serverNotifyData.mainWeaponDetail = mainWeaponDetail;
                AIController.MyPawn.serverNotifyData.subWeaponDetail = subWeaponDetail;
                // Same AI weapon binding as in the team-list version: each non-null weapon is
                // switched to AI mode and its controller set to the AI controller.
                FWeaponKeyBinder[] guns = AIController.MyWeaponManager.guns;
             if (guns != null)
            {
                for (int index = 0, count = guns.Length; index < count; ++index)
                {
                    FWeaponKeyBinder gun = guns[index];
                    if (gun == null)
                    {
                        continue;
                    }
                    FWeapon realGun = gun.gun;
                    if (null == realGun)
                    {
                        continue;
                    }
                    realGun.ToAIWeapon();
                    realGun.controller = AIController;
                }
            }
            // The simulate controller is disabled before the AI controller is enabled, and the
            // pawn's controller is repointed to the AI controller before the notify center
            // detaches the simulate controller.
            FSimulateController simuController = playerModule.GetComponent<FSimulateController>();
            if (simuController != null)
            {
                simuController.enabled = false;
            }
            AIController.enabled = true;
            if (simuController != null && simuController.MyPawn != null)
            {
                simuController.MyPawn.controller = AIController;
            }
            FGameManager.Instance.PVPNotifyCenter.DetachSimulateController(simuController, AIController);
            FPVPManger.Instance.AddPlayerScoreData(AIController.CharactorId, AIController.MyPawn.pawnName, teamNum, 0);
            }
        }
    }

    /// <summary>
    /// Add FplayerPawn in List When CreatA FplayerPawn
    /// </summary>
    /// <param name="pawn"></param>
    public void AddPlayerPawn(FPlayerPawn pawn)
    {
        // Free-move mode returns without logging; outside offline PvP the call logs an error and
        // returns.
        if (FGlobalMiscData.Instance.isFreeMoveMode) return;
        if(!this.IsInOfflinePvp())
        {
            FDebug.LogError("AddPlayerPawn in not OfflinePvp");
            return;
        }
        // A pawn whose roleGID is already registered is rejected, so each roleGID has one score
        // record.
        for(int i=0;i < playerList.Count ;i++)
        {
            if(playerList[i].mypawn.roleGID == pawn.roleGID)
            {
                FDebug.LogError("Has The Same FplayerPawn in AddPlayerPawn OfflinePVP");
                return;
            }
        }
        playerInfo playerInfo = new playerInfo();
        playerInfo.mypawn = pawn;
        playerInfo.IsInHealBunk = false;
        List<CSMatchPlayerData> missionPlayers =FPVPManger.Instance.TeamPlayerList;
        // Match data is found by comparing each member's iCoverId with the pawn controller's
        // CharactorId; there is no break, so the last matching member wins.
        for (Int32 i = 0; i < missionPlayers.Count; ++i)
        {
            if(missionPlayers[i].iCoverId == pawn.controller.CharactorId)
            {
                  playerInfo.matchdata = missionPlayers[i];
            }
        }
        // Without a match an empty CSMatchPlayerData is used, so the team and character id below
        // come from its default field values.
        if(playerInfo.matchdata == null)
        {
            playerInfo.matchdata = new CSMatchPlayerData();
        }
        // All counters start at zero; Killed increments them and SendOfflinePvpEnd copies this
        // object into the request.
        playerInfo.scoredata = new CSMatchPlayerScore();
        playerInfo.scoredata.iTeamId = playerInfo.matchdata.iTeamNum;
        // The int iCoverId is narrowed to UInt16 for the score record.
        playerInfo.scoredata.wCharacterId = (UInt16)playerInfo.matchdata.iCoverId;
        playerInfo.scoredata.iPlayerDeadCount = 0;
        playerInfo.scoredata.iPlayerHeadShotCount = 0;
        playerInfo.scoredata.iPlayerKillCount = 0;
        playerInfo.scoredata.iPlayerMutiKillCount = 0;
        playerList.Add(playerInfo);

    }
    /// <summary>
    /// get Mypawn in Playerlist 
    /// </summary>
    /// <param name="roleGid"></param>
    /// <returns></returns>
    private playerInfo GetPlayerInfo(int roleGid)
    {
        // Linear search returning the first entry whose pawn has the roleGID; entries with a null
        // pawn are skipped, and no match returns null.
        for(int i = 0;i < playerList.Count ;i++)
        {
            if(playerList[i].mypawn != null && playerList[i].mypawn.roleGID == roleGid)
            {
                return playerList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Cancle Fglayer pawn Cure In healBar in OfflinePvp
    /// </summary>
    /// <param name="pawn"></param>
    public void CanclePlayerHeal(FPawn pawn)
    {
        // A pawn that is not an FPlayerPawn, or one never registered through AddPlayerPawn, only
        // logs an error.
        FPlayerPawn Gplayerpawn = pawn as FPlayerPawn;
        if(Gplayerpawn == null)
        {
            FDebug.LogError("CanclePlayerHeal Is Not FplayerPawn");
            return;
        }
        playerInfo info = GetPlayerInfo(Gplayerpawn.roleGID);
        if(info == null)
        {
            FDebug.LogError("CanclePlayerHeal Null In SetPlayerHeal");
            return;
        }
        // Clearing the flag stops the heal tick; NextHealTime keeps its old value until
        // SetPlayerHeal sets it again.
        info.IsInHealBunk = false;
    }
    /// <summary>
    /// player pawn in healbulk Set In Offlinepvp
    /// </summary>
    /// <param name="pawn"></param>

    public void SetPlayerHeal(FPawn pawn)
    {
        FPlayerPawn Gplayerpawn = pawn as FPlayerPawn;
        if (Gplayerpawn == null)
        {
            FDebug.LogError("SetPlayerHeal Is Not FplayerPawn");
            return;
        }
        playerInfo info =  GetPlayerInfo(Gplayerpawn.roleGID);
        if( info == null)
        {
            FDebug.LogError("Get Playerinfo Null In SetPlayerHeal");
            return;
        }
        info.IsInHealBunk = true;
        // The first heal comes one interval after entering; for example OfflinePvpHealTime 3 at
        // Time.time 20 heals on the first one-second tick after 23, so real spacing is rounded up
        // to tick boundaries.
        info.NextHealTime = Time.time + FDefaultValues.Instance.GetInt("OfflinePvpHealTime");
    }
    public void WaiteServerOutTime(bool isconfirm )
    {
        // Used as the OK callback of the timeout popup; the flag argument is not read, and the
        // loop is stopped before leaving to the main menu.
        OfflineEnd();
        FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
    }
    /// <summary>
    /// Updat Barrel and HealBunker 
    /// </summary>
    void UpdateInfo()
    {
        if (!isWaitServerEnd)
        {
            for (int i = 0; i < propinfoList.Count; i++)
            {
                // SELF slots follow a timed cycle: a pickup spawns at propRefreshTime and is
                // removed at propDestoryTime, which is OfflinPvpDestroyPickup seconds before the
                // next refresh.
                if (propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_SELF)
                {
                    // Removal is checked before spawning, so in a tick where both are due the old
                    // pickup is removed before the new one is created.
                    if (propinfoList[i].propDestoryTime < Time.time && (!propinfoList[i].IsHasDestroy))
                    {
                        FPickupManager.Instance.RemovePickup(propinfoList[i].pickupId, 0.01f);
                        propinfoList[i].IsHasDestroy = true;
                    }

                    if (propinfoList[i].propRefreshTime < Time.time && (propinfoList[i].TotalCount > 0))
                    {
                        // For example a spawn at 30 with iSpawnInterval 20 and
                        // OfflinPvpDestroyPickup 5 sets the next refresh to 50 and removal to 45;
                        // a failed roll in DoSpawn stores -1 but still advances the timer and uses
                        // up one count.
                        propinfoList[i].pickupId = DoSpawn(propinfoList[i].spawnCfg);
                        propinfoList[i].propRefreshTime = Time.time + propinfoList[i].spawnCfg.iSpawnInterval;
                        propinfoList[i].propDestoryTime = propinfoList[i].propRefreshTime - FDefaultValues.Instance.GetInt("OfflinPvpDestroyPickup");
                        propinfoList[i].IsHasDestroy = false;
                        propinfoList[i].TotalCount -= 1;
                    }
                }
                else if (propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_TARGET_BIG_BARREL
                   ||propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_SOURCE
                   ||propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_TARGET_SMALL_BARREL)
                {
                    // Barrel slots respawn only after DestoryBarrel flagged the barrel and its
                    // refresh time passed; this branch does not advance propRefreshTime, which
                    // DestoryBarrel sets.
                    if ((propinfoList[i].IsHasDestroy) && (propinfoList[i].propRefreshTime < Time.time) && (propinfoList[i].TotalCount > 0))
                    {
                        propinfoList[i].pickupId = DoBarrelSpawn(propinfoList[i].spawnCfg,propinfoList[i]);  
                        propinfoList[i].IsHasDestroy = false;
                        propinfoList[i].TotalCount -= 1;
                    }
                }
            }
            for (int j = 0; j < playerList.Count; j++)
            {
                playerInfo player = playerList[j];
                if (player.IsInHealBunk && player.NextHealTime < Time.time && (player.mypawn != null ))
                {
                    // The heal amount is read each tick; the third HealDamage argument is true
                    // only when it exceeds 350.
                    int healvalue = FDefaultValues.Instance.GetInt("OfflinepvpHealValue");
                    player.mypawn.HealDamage(healvalue, player.mypawn, healvalue > 350);
                    player.NextHealTime = Time.time + FDefaultValues.Instance.GetInt("OfflinePvpHealTime");
                }
            }
        }
        else
        {
            // After the deadline the popup is shown again on every tick until its OK callback
            // stops the loop through OfflineEnd.
            if(Time.time > waiteServerEndTime)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700035), POPMSG_TYPE.OK, string.Empty, WaiteServerOutTime);
            }
        }
    }
    /// <summary>
    /// Create new Spawn in SPAWN_POINT_TYPE_TARGET_BARREL
    /// </summary>
    /// <param name="spawnConfig"></param>
    /// <param name="info"></param>
    /// <returns></returns>
    private int DoBarrelSpawn(tdrStruct.ResPickupSpawn spawnConfig, SpawnInfo info)
    {
        // Only the first astSpawnConfig entry is used, and a negative resource id returns -1
        // without spawning.
        int NewCreateId = -1;
        int ResId = spawnConfig.astSpawnConfig[0].iPickupId;
        if (ResId < 0)
        {
            FDebug.LogError("GetResID Error in DoBarrelSpan");
            return NewCreateId;
        }
        FMatchWidget SpanPoint = null; 
        // Source rows use small-barrel points and every other barrel type here uses big-barrel
        // points, picked at random or by the slot's widgetindx depending on how
        // InitPickUpPropTable sized the row.
        if(info.IsRandomIdex)
        {
            if (spawnConfig.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_SOURCE)
            {
                SpanPoint = FMatchMapMgr.Instance.GetRandomSmallBarrelSpwan(spawnConfig.iTeamNum);
            }
            else
            {
                SpanPoint = FMatchMapMgr.Instance.GetRandomBigBarrelSpwan(spawnConfig.iTeamNum);
            }
        }
        else
        {
            if (spawnConfig.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_SOURCE)
            {
                SpanPoint = FMatchMapMgr.Instance.GetSmallBarrelSpwanbyIndex(spawnConfig.iTeamNum,info.widgetindx);
            }
            else
            {
                SpanPoint = FMatchMapMgr.Instance.GetBigBarrelSpwanbyIndex(spawnConfig.iTeamNum,info.widgetindx);
            }
        }
        if(SpanPoint == null)
        {
            FDebug.LogError("Get Widget Error FPvpOfflineManager DoBarrelSpawn");
            return -1;
        }
        // Stored so DestoryBarrel can match the widget id carried by BARREL_DESTORYED back to this
        // slot.
        info.wigetid = SpanPoint.WidgetID;
        // A server-style spawn notify is built and dispatched locally, so the normal match-notify
        // handling creates the barrel pickup.
        CSMsgBody rspNotify = FMatchMsgDispatcher.FakeData_MatchNotify((sbyte)ENotifyType.ENT_SpawnPickup, null);
        rspNotify.stMatchNotify.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
        rspNotify.stMatchNotify.stMatchCommon.wCharacterId = 0;
        CSMatchSpawnPickupNotify spawnData = rspNotify.stMatchNotify.stMatchDataNotify.stSpawnPickupNotify;
        NewCreateId = GenPickupId();
        spawnData.iPickupId = NewCreateId;
        spawnData.iPickupResId = ResId;
        if (SpanPoint != null)
        {
            spawnData.iCoverId = SpanPoint.WidgetID;
        }
        else
        {
            FDebug.LogError("GetRandomSpawnPoint failed, teamNum=" + spawnConfig.iTeamNum);
        }
        FMatchMsgManager.Instance.DispatchMsg((UInt16)MATCH_NOTIFY_TYPE.MATCH_NOTIFY_SPAWN, ref rspNotify);
        return spawnData.iPickupId;
    }
    /// <summary>
    /// New Pickupinfo Creat  Like Health or Throw in Main map
    /// </summary>
    /// <param name="spawnConfig"></param>
    /// <returns></returns>
    private int DoSpawn(tdrStruct.ResPickupSpawn spawnConfig)
    {
        // Int Random.Range excludes its upper bound, giving rolls from 1 to 99; entries with a
        // positive pickup id take consecutive probability bands, so probabilities 30, 50 and 20
        // cover rolls 1 to 30, 31 to 80 and 81 to 99.
        int randNum = UnityEngine.Random.Range(1, 100);
        int curPercent = 0;
        int NewCreateId = -1;
        for (int i = 0; i < spawnConfig.astSpawnConfig.Length; i++)
        {
            // Entries without a pickup id are skipped and their probability is not added to the
            // running total.
            if (spawnConfig.astSpawnConfig[i].iPickupId > 0)
            {
                if (randNum > curPercent && randNum <= curPercent + spawnConfig.astSpawnConfig[i].iProbability)
                {
                    NewCreateId = SpawnPickup(spawnConfig.astSpawnConfig[i].iPickupId, spawnConfig.iTeamNum);
                    break;
                }
                curPercent += spawnConfig.astSpawnConfig[i].iProbability;
            }
        }
        // When the bands sum to less than the roll nothing spawns, -1 is returned and the roll and
        // total are logged.
        if (NewCreateId < 0)
        {
            FDebug.Log("randNum=" + randNum + ", curPercent=" + curPercent);
        }
        return NewCreateId;
    }
    /// <summary>
    /// Barrle Controller Call in NormalLogic
    /// In this logic Barrel destroy will hava a new proidie
    /// </summary>
    /// <param name="widgetid"></param>
    private void DestoryBarrel(int widgetid)
    {
        // Every barrel-type slot whose stored widget id matches is flagged destroyed and scheduled
        // to refresh iSpawnInterval seconds from now; a widget id with no matching slot changes
        // nothing.
        for (int i = 0; i < propinfoList.Count; i++)
        {
            if (propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_TARGET_BIG_BARREL
                   || propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_SOURCE
                   || propinfoList[i].spawnCfg.iSpawnPointType == (int)EPickupSpawnPointType.SPAWN_POINT_TYPE_TARGET_SMALL_BARREL)
            {
                if (propinfoList[i].wigetid == widgetid)
                {
                    propinfoList[i].IsHasDestroy = true;
                    propinfoList[i].propRefreshTime = Time.time + propinfoList[i].spawnCfg.iSpawnInterval;
                }
            }
        }
    }
    /// <summary>
    /// creat Pikcup in one point
    /// </summary>
    /// <param name="pickupResId"></param>
    /// <param name="teamNum"></param>
    /// <returns></returns>
    private int SpawnPickup(int pickupResId,int teamNum)
    {
        // Same local notify path as DoBarrelSpawn, but at a random pickup point for the team; when
        // none is found the notify is still dispatched and this method leaves iCoverId unset.
        CSMsgBody rspNotify = FMatchMsgDispatcher.FakeData_MatchNotify((sbyte)ENotifyType.ENT_SpawnPickup,null);
        rspNotify.stMatchNotify.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
        rspNotify.stMatchNotify.stMatchCommon.wCharacterId = 0;
        CSMatchSpawnPickupNotify spawnData = rspNotify.stMatchNotify.stMatchDataNotify.stSpawnPickupNotify;
        spawnData.iPickupId = GenPickupId();
        spawnData.iPickupResId = pickupResId;
        FMatchWidget spawnRandomLoc = FMatchMapMgr.Instance.GetRandomPickUpSpawn(teamNum);
        if (spawnRandomLoc != null)
        {
            spawnData.iCoverId = spawnRandomLoc.WidgetID;
        }
        else
        {
            FDebug.LogError("GetRandomSpawnPoint failed, teamNum=" + teamNum);
        }
        FMatchMsgManager.Instance.DispatchMsg((UInt16)MATCH_NOTIFY_TYPE.MATCH_NOTIFY_SPAWN, ref rspNotify);
        return spawnData.iPickupId;
    }
    /// <summary>
    /// get A simple New ID 
    /// </summary>
    /// <returns></returns>
    private int GenPickupId()
    {
        // Increments before returning, so the first id is 1 and ids are positive, leaving -1 free
        // to mean failure in the spawn methods.
        curPickid = curPickid+ 1;
        return curPickid;
    }

    #region SendMsg
    /// <summary>
    /// when End do send server msg
    /// </summary>
    public void SendOfflinePvpEnd()
    {
        CSOffLinePvpEndGameReq req = new CSOffLinePvpEndGameReq();
        req.stBatRecord = FEndGameReport.Instance.GetBattleRecord();
        req.iTotalMutiKillCount = FTaskManager.Instance.TotalMutiKillCount;
        req.iHighestMutiKillLevel = FTaskManager.Instance.MaxMultiKill;
        req.iHeadShotCount = FTaskManager.Instance.HitHeadNum;
        req.iKillCount = FTaskManager.Instance.PlayerKillCount;
        // The used-item count is narrowed to ushort, and items are copied in the dictionary's
        // enumeration order.
        req.iItemUseCount = (ushort)FGlobalPlayerData.Instance.itemUsedBag.Count;
        int i = 0;
        foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemUsedBag)
        {
            req.astItems[i].wResID = (ushort)pair.Key;
            // TssSdtInt is converted to int first, then narrowed to ushort.
            req.astItems[i].wNum = (ushort)(int)pair.Value;
            ++i;
        }
        // Slots after the last used item are set to zero explicitly.
        for (int j = i; j < req.astItems.Length; ++j)
        {
            req.astItems[j].wResID = 0;
            req.astItems[j].wNum = 0;
        }
        // Score records are copied in registration order; records beyond astPlayerList's length
        // are dropped.
        for(int j = 0;j < playerList.Count ;j++)
        {
            if(j >= req.astPlayerList.Length)
            {
                break;
            }
            req.astPlayerList[j] = playerList[j].scoredata;
        }
        // Our team's score is sent as the blue score and the enemy's as the red score.
        req.iBlueTeamScore = FGameManager.Instance.OurTeamScore;
        req.iRedTeamScore = FGameManager.Instance.EnemyTeamScore;
        req.dwClientEndTime = FGlobalPlayerData.Instance.NowServerTime;
        FNetMsgManager.Instance.SendMsgToServer(NetMsgDef.MSG_OFFLINE_PVP_ENDGAME_REQ,req);
        // A wait popup stays up after sending; HandleOfflinePvpGameEndRsp handles the reply.
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700036), POPMSG_TYPE.WAIT);
    }

    #endregion
    public void OfflineEnd()
    {
        ClearAll();
        // Uses the same string name that StartLogic passed to InvokeRepeating.
        CancelInvoke("UpdateInfo");
    }

    public void Killed(FPawn killer, FPawn victim)
    {
        if (killer == null || victim == null)
        {
            FDebug.LogError("Killer Or Victim Is Null In FPvpOfflineManamger Killed");
        }
        // Only kills between two FPlayerPawns are counted.
        if ((!(killer is FPlayerPawn)) || (!(victim is FPlayerPawn)))
        {
            return;
        }
        playerInfo killerInfo = null;
        playerInfo victiminfo = null;

        // Pawns are matched by GetID, so a death is counted even when the killer is unregistered,
        // and a kill even when the victim is unregistered.
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].mypawn == null)
            {
                continue;
            }
            if (playerList[i].mypawn.GetID() == killer.GetID())
            {
                killerInfo = playerList[i];
            }
            if (victim != null && playerList[i].mypawn.GetID() == victim.GetID())
            {
                victiminfo = playerList[i];
            }
        }
        if (victiminfo != null)
        {
            victiminfo.scoredata.iPlayerDeadCount++;
        }

            if (killerInfo != null)
            {
                killerInfo.scoredata.iPlayerKillCount++;
                // The multi-kill and headshot counters rise only together with a counted kill,
                // judged by FGameManager and by the victim's isHeadShoot flag.
                if (FGameManager.Instance.IsMultiKill(killer))
                {
                    killerInfo.scoredata.iPlayerMutiKillCount++;
                }
                if (victim.isHeadShoot)
                {
                    killerInfo.scoredata.iPlayerHeadShotCount++;
                }
            }
    }
    public string GetNowAiNanduName()
    {
        // For example nowNanduType 2 gives index 1 and the string for aiNameList[1]; 0 or 5 falls
        // outside and returns an empty string.
        int msgid = nowNanduType - 1;
        if(msgid < 0 || msgid>= aiNameList.Length)
        {
            return string.Empty ;
        }
        return FTableMgr.Instance.GetPopMsgStr(aiNameList[msgid]);
    }
    /// <summary>
    /// Schedule state for one spawn slot; UpdateInfo reads and advances it, and DestoryBarrel
    /// resets barrel slots.
    /// </summary>
    public class SpawnInfo
    {
        public tdrStruct.ResPickupSpawn spawnCfg;
        /// <summary>
        /// Time.time after which the slot may spawn again.
        /// </summary>
        public float propRefreshTime;
        /// <summary>
        /// Time.time after which a live SELF pickup is removed; barrel slots do not use it.
        /// </summary>
        public float propDestoryTime;
        public int TotalCount;
        /// <summary>
        /// True while the slot has no live pickup.
        /// </summary>
        public bool IsHasDestroy;
        /// <summary>
        /// Id returned by the last spawn attempt, or -1 when that attempt failed.
        /// </summary>
        public int pickupId;
        public int wigetid;
        /// <summary>
        /// Chosen by InitPickUpPropTable: true picks a random barrel point, false uses widgetindx.
        /// </summary>
        public bool IsRandomIdex;
        public int widgetindx;
    }
    /// <summary>
    /// Per-pawn record built by AddPlayerPawn, holding heal state and the score sent at match end.
    /// </summary>
    public class playerInfo
    {
        public FPlayerPawn mypawn;
        /// <summary>
        /// Time.time after which the next heal tick applies while IsInHealBunk is true.
        /// </summary>
        public float NextHealTime;
        public bool IsInHealBunk;
        public CSMatchPlayerData matchdata;
        public CSMatchPlayerScore scoredata;
        public float lastkillTime;
    }
}
