/*
 * Keeps the client-side state of a PVP room session: the chosen server for each mode, the current
 * room and its blue, red and observer members, pending join and password flags, and several
 * countdown timers. It subscribes to a fixed set of keys on the root event dispatcher and reacts
 * by sending requests through its FPVPRoomNetManager or by leaving the room, which clears room
 * data, rolls the front-end state back and may disconnect the PVP server. InitServerData groups
 * the raw server list into six area slots, 0–2 for standing room types and 3–5 for the free-move
 * and hunt types, and the selection methods read whichever pair of fields matches the current
 * mode. Update has to run every frame to count down timers and to leave the room when the match
 * connection drops. Most member lookups scan the blue list before the red list and return the
 * first role id match.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The constructor wires up the listener and the net manager. Other code reaches this object
/// through FPVPManger.Instance.RoomMgr, as OnFireEvent does for room chat.
/// </summary>
public class FPVPRoomManager : IEventListener
{
    public static bool ENABLE_ENTER_FIGHT_HALF_WAY = true;

    /// <summary>
    /// Selected server id and area slot for standing rooms. SetNowSelectServerType keeps the slot
    /// within 0–2. A negative id or slot, such as the constructor's -1, makes GetNowSelectServer
    /// return null and GetNowShowServerIndex return 1.
    /// </summary>
    public int nowzhendiSelectServerId = 0;
    public int nowzhendiSelectServerType = 0;

    //以下两个量用于自由对战和真地对战之间切换
    public int nowfreemoveSelectServerId = 0;
    /// <summary>
    /// Free-move counterpart of the pair above. SetNowSelectServerType keeps the slot within 3–5.
    /// </summary>
    public int nowfreemoveSelectServerType = 0;
    
    /// <summary>
    /// Server picked by SelectServer. IsInRoomConnect treats null as not connected, and JoinRoom
    /// reads its id, so it must be set before a join.
    /// </summary>
    public PvpSvrInfo nowServerInfo;

    /// <summary>
    /// Current room; null means not in a room. IsPVPRoomMode, IsInManualRoom, IsNowFreemode, Update
    /// and LeavePVPServer all branch on this null check.
    /// </summary>
    public RoomInfo nowRoominfo;

    public int nowSelectRoomIndex = 0;

    /// <summary>
    /// The two team lists. Capacity and ready checks count only these; observerList is kept apart
    /// from them.
    /// </summary>
    public List<CSRoomPlayerData> bluePlayerList;    

    public List<CSRoomPlayerData> redPlayerList;

    public List<CSRoomPlayerData> observerList;

    /// <summary>
    /// Per-member countdowns keyed by role id. Update subtracts frame time from every entry without
    /// removing any, so values keep falling below zero until ClearRoomData or ResetWhenLogin
    /// empties the dictionary.
    /// </summary>
    public Dictionary<ulong, float> roomWarningMemberList;

    /// <summary>
    /// Raw server list that InitServerData sorts into AreaServerList. GetServerinfo searches this
    /// list and skips null entries.
    /// </summary>
    public List<PvpSvrInfo> pvpServerList = new List<PvpSvrInfo>();

    /// <summary>
    /// Holds six slots once InitServerData has run and is empty before then. AutoSelectServer and
    /// GetServerType index slots directly, so they depend on that call.
    /// </summary>
    public List<ServerDataList> AreaServerList = new List<ServerDataList>();

    /// <summary>
    /// Room summaries searched by IsRoomHasPassWordByRoomID.
    /// </summary>
    public List<CSSimpleRoomInfo> roomList = new List<CSSimpleRoomInfo>();

    /// <summary>
    /// Mode used by IsNowFreemode only while nowRoominfo is null.
    /// </summary>
    public EPVPRoomFirstRoomType firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;

    public bool isRoomCreater = false;

    public FPVPRoomNetManager roomNetMgr;

    public List<ulong> inviteeList = new List<ulong>();

    /// <summary>
    /// Arms a join for the next PVP_JoinRoomName event. OnFireEvent clears it before acting, so one
    /// arming gives at most one join.
    /// </summary>
    public bool isShouldJoinRoom = false;

    public bool isBeInviteToJoinRoom = false;


    /// <summary>
    /// When this is set as the armed join fires, OnFireEvent sends PWET_CREATE_RESET instead of the
    /// join request, then clears the flag.
    /// </summary>
    public bool isShouldPassWord = false;

    /// <summary>
    /// Room and server targeted by the last JoinRoom call.
    /// </summary>
    public ulong nowJoinRoomId = 0;

    public int nowjoinSvrId = 0;

    public string nowInputPassword = string.Empty;

    /// <summary>
    /// Counts down in Update while in a room and is clamped at zero rather than going negative.
    /// </summary>
    public float roomLeaveTime = 0f;
    //是否正在退出机制中
    public bool isInLeaveState = false;
    //退出中倒计时
    public float leaveLeavingTime = 0f;

    public int winScore = 0;

    /// <summary>
    /// Cooldowns that Update lowers only while they are positive and a room is set. ClearRoomData
    /// sets them to -1 so they read as already expired.
    /// </summary>
    public float sendChangeTeamLeaveTiem = 0f;

    public float sendAddAILeaveTiem = 0f;

    /// <summary>
    /// Lowered by Update whenever it is non-negative, even outside a room, so it stops slightly
    /// below zero rather than exactly at zero.
    /// </summary>
    public float getServerLeaveTime = 0f;

    public bool IshalfJoin = false;

    /// <summary>
    /// Role id of the only non-ready member found by TestPlayerReadyState. It is 0 when there is
    /// none or more than one, and KickOnlyOneUnReady acts on it.
    /// </summary>
    public ulong onlyOneUnReadyRoleID = 0;
    /// <summary>
    /// Set to 10 whenever TestPlayerReadyState finds a new lone unready member.
    /// </summary>
    public float unReadyKickTime = 0;

    public ulong nowKickRoleId = 0;

    public int nowJoinRoomtype;

    /// <summary>
    /// Makes IsObserver true even when the local player is not in observerList.
    /// </summary>
    public bool IsObMode = false;

    /// <summary>
    /// The lists must exist before ClearRoomData, which clears them. All four selection fields end
    /// at -1, so no server counts as selected until one is chosen.
    /// </summary>
    public FPVPRoomManager()
    {
        AttachEvent();
        roomNetMgr = new FPVPRoomNetManager();
        // Back-reference so the net manager can reach this room state.
        roomNetMgr.roomMgr = this;
        bluePlayerList = new List<CSRoomPlayerData>();
        redPlayerList = new List<CSRoomPlayerData>();
        observerList = new List<CSRoomPlayerData>();
        pvpServerList = new List<PvpSvrInfo>();
        roomWarningMemberList = new Dictionary<ulong, float>();
        pvpServerList.Clear();
        ClearRoomData();
        nowfreemoveSelectServerId = -1;
        nowzhendiSelectServerType = -1;
        nowzhendiSelectServerId = -1;
        nowfreemoveSelectServerType = -1;
        nowInputPassword = string.Empty;
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this array is already filled when the
    /// constructor calls AttachEvent. AttachEvent and DetachEvent loop over the same array, which
    /// keeps subscribe and unsubscribe symmetric.
    /// </summary>
    public uint[] attachkeylist = new uint[]
    {
        FEventDefine.PVP_JoinRoomName , 
        FEventDefine.CHAT_SELECTGUILDICONINDEX , 
        FEventDefine.PvpRoomBackEvent, 
        FEventDefine.PVP_CLOSE_ROOMLIST,
        FEventDefine.SERVERLIST_CLOSED, 
        FEventDefine.FRIEND_INVITE_JOINROOM, 
        FEventDefine.RoomMemberKicked,
    };

    public void AttachEvent()
    {
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, attachkeylist[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, attachkeylist[i]);
        }
    }

    /// <summary>
    /// Returns true only when an armed PVP_JoinRoomName is handled; every other branch returns
    /// false.
    /// </summary>
    public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        // The flag is cleared before acting, so a repeated event does nothing until the join is
        // armed again.
        if (key == FEventDefine.PVP_JoinRoomName && isShouldJoinRoom)
        {
            isShouldJoinRoom = false;
            if (isShouldPassWord)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PWET_CREATE_RESET, null, null);
                isShouldPassWord = false;
            }
            else
            {
                roomNetMgr.SendjoinRoomGame();
            }
            return true;
        }
        // param1 carries a session type and param2 the chat text. Only room-member sessions
        // forward the text as room chat, and a null session type returns early.
        if (key == FEventDefine.CHAT_SELECTGUILDICONINDEX)
        {
            if (param1 == null)
            {
                return false;
            }
            if ((int)param1 == (int)SessionType.SESSION_ROOM_MEMBER && param2 != null)
            {
                FPVPManger.Instance.RoomMgr.roomNetMgr.SendRoomChat((string)param2);
            }
            return false;
        }
        // Backing out of the room leaves without the generic error tip.
        if (key == FEventDefine.PvpRoomBackEvent)
        {
            LeavePVPServer(false);
            return false;
        }
        // Pending join flags are cleared and a tip is shown only when the room list panel exists
        // but is hidden.
        if (key == FEventDefine.SERVERLIST_CLOSED)
        {
            if (FFrontEndHUD.Instance.PvpRoomListPanel != null && FFrontEndHUD.Instance.PvpRoomListPanel.gameObject.activeSelf == false)
            {
                ClearRoomConnectPvPValue();
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700227));
            }
            return false;
        }
        // With the panel still visible, pending joins are cleared and a tip is shown.
        // LeavePVPServer runs either way once the HUD exists, and it does nothing unless a room is
        // set.
        if (key == FEventDefine.PVP_CLOSE_ROOMLIST)
        {
            if (FFrontEndHUD.Instance != null)
            {
                if (FFrontEndHUD.Instance.PvpRoomListPanel != null && FFrontEndHUD.Instance.PvpRoomListPanel.gameObject.activeSelf == true)
                {
                    ClearRoomConnectPvPValue();
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700226));
                }
                LeavePVPServer();
            }

            return false;
        }
        if (key == FEventDefine.PVP_INVITE_ROOM_FAILED)
        {
            LeavePVPServer();
            return false;
        }
        // param1 is the kicked role id. Only a kick of the local player shows the kick tip and
        // leaves, skipping the generic leave tip.
        if (key == FEventDefine.RoomMemberKicked)
        {
            ulong roleId = (ulong)param1;
            if(roleId == FGlobalPlayerData.Instance.PlayerGid)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700258));
                LeavePVPServer(false);
                
            }
            return false;
        }

        return false;
    }

    /// <summary>
    /// Does nothing when not in a room. Otherwise it clears room data first, so nowRoominfo is null
    /// from here on, then clears the invite list and calls RollBackPrev with the create-room panel
    /// state type. iserrLeave chooses whether the generic leave tip appears. The PVP server is
    /// disconnected only when no room list state exists, so a room list that is still open keeps
    /// its connection.
    /// </summary>
    void LeavePVPServer(bool iserrLeave = true)
    {
        if (nowRoominfo != null)
        {
            ClearRoomData();
            if (FFEStateManager.Instance != null)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CLEAR_INVITE_LIST, null, null);
                FFEStateManager.Instance.RollBackPrev(typeof(FPVPUICreateRoomPanelState));            
            }

            if (FPopMsgMgr.Instance != null && iserrLeave)
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700213));


            if (!FFEStateManager.Instance.CheckIsExist(typeof(FPVPUIRoomListPanelState)))
            {
                FPVPManger.Instance.JoinManager.DisconnectPVPServer();
            }
        }
    }

    /// <summary>
    /// The same priority, -1, is returned for every key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

	~FPVPRoomManager()
	{
		DetachEvent();
	}

    /// <summary>
    /// The first two blocks run every frame. Everything after the early return runs only while a
    /// HUD exists and a room is set.
    /// </summary>
    public void Update()
    {
        if (getServerLeaveTime >= 0)
        {
            getServerLeaveTime -= RealTime.deltaTime;
        }
        if (roomWarningMemberList.Count > 0)
        {
            // Keys are copied into a list so the loop can write entries without iterating the
            // dictionary's live key collection.
            List<ulong> keys = new List<ulong>(roomWarningMemberList.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                if (roomWarningMemberList.ContainsKey(keys[i]))
                {
                    ulong key = keys[i];
                    roomWarningMemberList[key] -= RealTime.deltaTime;
                }
            }
        }
        if (FFrontEndHUD.Instance == null || nowRoominfo == null)
            return;

        if (sendAddAILeaveTiem > 0)
        {
            sendAddAILeaveTiem -= RealTime.deltaTime;
        }

        if (sendChangeTeamLeaveTiem > 0)
        {
            sendChangeTeamLeaveTiem -= RealTime.deltaTime;
        }



        // After EnterLeaveTime starts the leave state, the room is left when the countdown reaches
        // zero. Leaving clears isInLeaveState through ClearRoomData, so this fires once.
        if (isInLeaveState)
        {
            leaveLeavingTime -= RealTime.deltaTime;
            if (leaveLeavingTime <= 0f)
            {
                LeavePVPServer();
            }
        }

        // After the first leave nowRoominfo is null, and the early return above stops this from
        // repeating on later frames.
        if (FMatchGCPConnection.Instance.GetNetState() == NetState.Disconnected)
        {
            LeavePVPServer();
        }

        roomLeaveTime -= RealTime.deltaTime;
        
        if (roomLeaveTime < 0f)
        {
            roomLeaveTime = 0f;
        }

    }

    /// <summary>
    /// Returns early while already leaving, so repeated calls do not restart the countdown. The
    /// wait length comes from the RoomModeLeaveWatieTime default value.
    /// </summary>
    public void EnterLeaveTime()
    {
        if (isInLeaveState)
        {
            return;
        }

        isInLeaveState = true;
        leaveLeavingTime = FDefaultValues.Instance.GetFloat("RoomModeLeaveWatieTime");

    }

    /// <summary>
    /// Picks the first server of the first non-empty slot in the current mode's range: 3–5 in free
    /// move, 0–2 otherwise. For example, in free mode with slot 3 empty and slot 4 holding servers
    /// A and B, it selects A and records slot 4. If every slot in the range is empty, nothing
    /// changes and no connection is made.
    /// </summary>
    public void AutoSelectServer()
    {
        if (IsNowFreemode())
        {
            for (int i = 3; i < 6; i++)
            {
                if (AreaServerList[i].infoList.Count > 0)
                {
                    SelectServer(AreaServerList[i].infoList[0]);
                    nowfreemoveSelectServerId = AreaServerList[i].infoList[0].iPvpSvrID;
                    nowfreemoveSelectServerType = i;
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                if (AreaServerList[i].infoList.Count > 0)
                {
                    SelectServer(AreaServerList[i].infoList[0]);
                    nowzhendiSelectServerId = AreaServerList[i].infoList[0].iPvpSvrID;
                    nowzhendiSelectServerType = i;
                    return;
                }
            }

        }
    }

    /// <summary>
    /// A null argument logs, returns false and leaves the current connection alone. Otherwise it
    /// always disconnects first, then points the match connection at the new server's address bytes
    /// and reconnects.
    /// </summary>
    public bool SelectServer(PvpSvrInfo svrInfo)
    {
        if (svrInfo == null)
        {
            FDebug.LogError("PvpSvrInfo is null");
            return false;
        }
        FPVPManger.Instance.JoinManager.DisconnectPVPServer();
        nowServerInfo = svrInfo;
        
        FMatchGCPConnection.Instance.SetServerUrls(FTableMgr.BytesToString(ref nowServerInfo.szPvpSvrIP));

        FPVPManger.Instance.JoinManager.ConnectPVPServer();
        return true;
    }

    /// <summary>
    /// Only records a choice and does not connect. An out-of-range slot logs and leaves both fields
    /// unchanged.
    /// </summary>
    public void SetNowSelectServerType(int svrId, int typeIndex, bool isfreemMove)
    {
        if (isfreemMove)
        {

            if (typeIndex < 3 || typeIndex > 5)
            {
                FDebug.LogError("Set nowfreemoveSelectServerType error type is " + typeIndex);
                return;
            }
            nowfreemoveSelectServerType = typeIndex;
            nowfreemoveSelectServerId = svrId;
            return;
        }


        if (typeIndex < 0 || typeIndex > 2)
        {
            FDebug.LogError("Set nowzhendiSelectServerType error type is " + typeIndex);
            return;
        }
        nowzhendiSelectServerType = typeIndex;
        nowzhendiSelectServerId = svrId;
    }

    /// <summary>
    /// Looks the stored id up only within its stored slot, not across every server, so an id
    /// recorded under the wrong slot gives null. A negative id or slot returns null quietly. A slot
    /// past the end of AreaServerList, which includes any slot before InitServerData has filled it,
    /// logs and returns null.
    /// </summary>
    public PvpSvrInfo GetNowSelectServer()
    {
        int typeindex = 0;
        int svrId = 0;
        if (IsNowFreemode())
        {
            typeindex = nowfreemoveSelectServerType;
            svrId = nowfreemoveSelectServerId;
        }
        else
        {
            typeindex = nowzhendiSelectServerType;
            svrId = nowzhendiSelectServerId;
        }

        if (svrId < 0 || typeindex < 0)
        {
            return null;
        }
        if (typeindex < 0 || typeindex >= AreaServerList.Count)
        {
            FDebug.LogError("typindex is big thaner AreaServerList typeindex is " + typeindex);
            return null;
        }

        for (int i = 0; i < AreaServerList[typeindex].infoList.Count; i++)
        {
            if (AreaServerList[typeindex].infoList[i].iPvpSvrID == svrId)
            {
                return AreaServerList[typeindex].infoList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a 1-based display number that runs across all slots: the slot's startIndex plus the
    /// position plus one. For example, if slot 0 holds 3 servers, slot 1 starts at 3 and its second
    /// server shows as 3+1+1 = 5. Every failure to resolve the server yields 1.
    /// </summary>
    public int GetNowShowServerIndex()
    {
        int svrId = nowzhendiSelectServerId;
        int typeindex = nowzhendiSelectServerType;
        if (IsNowFreemode())
        {
            svrId = nowfreemoveSelectServerId;
            typeindex = nowfreemoveSelectServerType;
        }

        if (svrId < 0 || typeindex < 0)
        {
            return 1;
        }
        if (typeindex < 0 || typeindex >= AreaServerList.Count)
        {
            FDebug.LogError("typindex is big thaner AreaServerList typeindex is " + typeindex);
            return 1;
        }

        for (int i = 0; i < AreaServerList[typeindex].infoList.Count; i++)
        {
            if (AreaServerList[typeindex].infoList[i].iPvpSvrID == svrId)
            {
                return AreaServerList[typeindex].startIndex + i + 1;
            }
        }

        return 1;


    }

    /// <summary>
    /// Linear search of the raw list; returns null when no server has this id.
    /// </summary>
    public PvpSvrInfo GetServerinfo(int svrId)
    {
        for (int i = 0; i < pvpServerList.Count; i++)
        {
            if (pvpServerList[i] == null)
            {
                continue;
            }
            if (pvpServerList[i].iPvpSvrID == svrId)
            {
                return pvpServerList[i];
            }
        }


        return null;
    }

    /// <summary>
    /// Searches only the mode's slot range and returns the lowest slot that lists the id, since a
    /// server can appear in several slots. An id that is not found gives the range start, 0 or 3,
    /// and no error value.
    /// </summary>
    public int GetServerType(int svrid, bool isfree)
    {
        int fstart = 0;
        int fend = 3;
        if (isfree)
        {
            fstart = 3;
            fend = 6;
        }
        for (int i = fstart; i < fend; i++)
        {
            for (int j = 0; j < AreaServerList[i].infoList.Count; j++)
            {
                if (AreaServerList[i].infoList[j].iPvpSvrID == svrid)
                {
                    return i;
                }
            }
        }

        return fstart;
    }


    /// <summary>
    /// Fills a player record for the local player from storage: team 0, the ready flag, the guild
    /// badge and name when in a guild, the name, role detail, equipped skin, both weapons and the
    /// title. Parts that are missing are skipped, with an error log for role info and weapons, and
    /// the rest is still filled. If FGameRoot.Instance is null the record is left untouched.
    /// </summary>
    public static void PackLocalPlayerData(ref CSRoomPlayerData stPlayerData, int teamNum = 0)
    {
        if (FGameRoot.Instance == null)
        {
            return;
        }


        int mainRoleGID = StorageModule.Instance.GetMainRoleGID();
        stPlayerData.iTeamID = 0;
        stPlayerData.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
        stPlayerData.bIsReady = 0x01;
        FGuildSummaryInfo ginfo = FGuildManager.Instance.mSelfGuildDetailInfo; 
        if (ginfo != null)
        {
            stPlayerData.stGuildShowInfo.chBadge = (sbyte)ginfo.nIconIndex;
            stPlayerData.stGuildShowInfo.szGuildName = FTableMgr.StringToBytes(ginfo.strName);
        }

        // 赋值角色信息
        if (FGlobalPlayerData.Instance.PlayerName == string.Empty)
        {
            // Random.Range with int arguments excludes the upper bound, so the suffix lies in
            // 0–65535.
            stPlayerData.szPlayerName = System.Text.Encoding.UTF8.GetBytes("Test" + UnityEngine.Random.Range(0, 65536));
        }
        else
        {
            stPlayerData.szPlayerName = System.Text.Encoding.UTF8.GetBytes(FGlobalPlayerData.Instance.PlayerName);
        }


        FMainRoleProp mainRoleData = StorageModule.Instance.GetMainRoleInfo(mainRoleGID);
        if (mainRoleData != null)
        {
            // Role info is copied before the skin block, so the equipped avatar id then overwrites
            // both resource ids. Reversing the two steps would lose the skin.
            stPlayerData.stRoleInfo = mainRoleData.teamMemberDetail;
        }
        else
        {
            FDebug.LogError("main Role is null!");
        }

        // 赋值皮肤信息
        SkinOne skinData = StorageModule.Instance.GetEquipAvatarInfo();
        if (skinData != null)
        {
            stPlayerData.stRoleInfo.iResId = skinData.iAvatarID;
            stPlayerData.stRoleInfo.iAvatarResId = skinData.iAvatarID;
        }


        // 赋值武器信息
        PlayListDetail weaponTakenInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mainRoleGID);
        if (weaponTakenInfo != null)
        {
            FWeaponProp weaponData = null;
            weaponData = StorageModule.Instance.GetWeaponInfo(weaponTakenInfo.iMainHandID);
            if (weaponData != null)
            {
                stPlayerData.stMainWeapon = FWeaponUtil.TssToDetail(weaponData.weaponDetail);
            }


            weaponData = StorageModule.Instance.GetWeaponInfo(weaponTakenInfo.iOffHandID);
            if (weaponData != null)
            {
                stPlayerData.stSubWeapon = FWeaponUtil.TssToDetail(weaponData.weaponDetail);
               
            }

        }
        else
        {
            FDebug.LogError("main role WeaponToken info is null!");
        }
        stPlayerData.iTitleId = FTitleManager.Instance.GetCurEquipTitle();

    }

    /// <summary>
    /// Every room error except one from listing rooms disconnects the PVP server, so a failed room
    /// listing keeps the connection.
    /// </summary>
    public void RoomRspErrorDeal(int opType, int errorID)
    {
        if (opType != (int)SvrPlayerOp.PLAYER_OP_LIST_ROOM)
        {
            FPVPManger.Instance.JoinManager.DisconnectPVPServer();
        }
    }

    /// <summary>
    /// Needs both a selected server and a connected match connection.
    /// </summary>
    public bool IsInRoomConnect()
    {
        if (nowServerInfo != null && FGameRoot.Instance.matchGCPConnection.GetNetState() == NetState.Connected)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// False whenever there is no current room.
    /// </summary>
    public bool IsPlayerIsRoomCreater(ulong playerid)
    {
        if (nowRoominfo == null)
        {
            return false;
        }

        return nowRoominfo.ullRoomMaster == playerid;

    }

    public bool IsMySelfRoomCreater()
    {
        return IsPlayerIsRoomCreater(FGlobalPlayerData.Instance.PlayerGid);

    }

    public CSRoomPlayerData GetPlayerRoomData()
    {
        return GetRoomPlayerDataByRoleId(FGlobalPlayerData.Instance.PlayerGid);
    }



    /// <summary>
    /// Returns 0 when the local player is in no list.
    /// </summary>
    public int GetMainPlayerNowTeamNum()
    {
        CSRoomPlayerData selfDetail = GetPlayerRoomData();
        if (selfDetail != null)
        {
            return selfDetail.iTeamID;
        }

        return 0;
    }

    /// <summary>
    /// Search order is blue, red, then observers, so a role id present in more than one list
    /// resolves to the first one.
    /// </summary>
    public CSRoomPlayerData GetRoomPlayerDataByRoleId(ulong roleId)
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == roleId)
            {
                return bluePlayerList[i];
            }
        }

        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == roleId)
            {
                return redPlayerList[i];
            }
        }

        for (int i = 0; i < observerList.Count; i++)
        {
            if (observerList[i].ullRoleID == roleId)
            {
                return observerList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the raw ready byte. When the local player isn't found it logs and returns 0, the
    /// same value as not ready.
    /// </summary>
    public int GetPlayerReadyState()
    {
        CSRoomPlayerData selfData = GetPlayerRoomData();
        if (selfData == null)
        {
            FDebug.LogError("GetPlayerRoomDta is null in GetPlayerReadyState");
            return 0;
        }
        return selfData.bIsReady;
    }

    /// <summary>
    /// Removes and returns only the first match, searching in the same order as
    /// GetRoomPlayerDataByRoleId; returns null when nothing is removed.
    /// </summary>
    public CSRoomPlayerData RemoveRoomPlayerByRoleId(ulong roleId)
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == roleId)
            {
                CSRoomPlayerData data = bluePlayerList[i];
                bluePlayerList.RemoveAt(i);
                return data;
            }
        }

        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == roleId)
            {
                CSRoomPlayerData data = redPlayerList[i];
                redPlayerList.RemoveAt(i);
                return data;
            }
        }

        for (int i = 0; i < observerList.Count; i++)
        {
            if (observerList[i].ullRoleID == roleId)
            {
                CSRoomPlayerData data = observerList[i];
                observerList.RemoveAt(i);
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Runs only when the teams together hold at least twice the per-team maximum and some
    /// non-master team member is human. It looks for exactly one non-ready member other than the
    /// master; a second one resets the target to 0. If nobody else is unready, the master becomes
    /// the target. Example, 2v2: blue has the master and A ready, red has B ready and C not ready,
    /// so C becomes the target. A new target restarts unReadyKickTime at 10 and, if it is the local
    /// player, shows the master or member tip; an unchanged target keeps the timer.
    /// </summary>
    public void TestPlayerReadyState()
    {
        int maxPlayer = FPVPUtil.GetMaxplayerNum((RoomType)nowRoominfo.chRoomType);
        if (bluePlayerList.Count + redPlayerList.Count < maxPlayer * 2 || IsAllRobot())
        {
            return;
        }
        ulong roleId = 0;
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].bIsReady != 0x01 && !IsPlayerIsRoomCreater(bluePlayerList[i].ullRoleID))
            {
                if (roleId != 0)
                {
                    onlyOneUnReadyRoleID = 0;
                    return;
                }
                roleId = bluePlayerList[i].ullRoleID;
            }
        }
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].bIsReady != 0x01 && !IsPlayerIsRoomCreater(redPlayerList[i].ullRoleID))
            {
                if (roleId != 0)
                {
                    onlyOneUnReadyRoleID = 0;
                    return;
                }
                roleId = redPlayerList[i].ullRoleID;
            }
        }

        if (roleId == 0)
        {
            roleId = nowRoominfo.ullRoomMaster;
        }

        if (roleId != onlyOneUnReadyRoleID)
        {
            onlyOneUnReadyRoleID = roleId;
            unReadyKickTime = 10;
            if (roleId == FGlobalPlayerData.Instance.PlayerGid)
            {
                if (IsMySelfRoomCreater())
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700233));
                }
                else
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700234));
                }        
            }
            
        }
        

    }

    /// <summary>
    /// Only the room master acts; anyone else just clears the target. A master who is the target
    /// sends a quit request, otherwise the target is kicked. The target is cleared afterwards, so
    /// each call acts at most once.
    /// </summary>
    public void KickOnlyOneUnReady()
    {
        if (onlyOneUnReadyRoleID <= 0)
        {
            return;
        }
        if (!IsMySelfRoomCreater())
        {
            onlyOneUnReadyRoleID = 0;
            return;
        }
        if (IsPlayerIsRoomCreater(onlyOneUnReadyRoleID))
        {
            roomNetMgr.SendQuitRoomReq();
        }
        else
        {
            roomNetMgr.SendKickPlayer(onlyOneUnReadyRoleID);
        }
        onlyOneUnReadyRoleID = 0;
    }

    /// <summary>
    /// Searches only the two teams, so observers' ready state is not stored here. The update event
    /// fires only when a team member matched.
    /// </summary>
    public void SetplayerReadyState(ulong roleID, byte readyState)
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == roleID)
            {
                bluePlayerList[i].bIsReady = readyState;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_UPDATE_ONEMEMBERINFO, roleID, null);
                return;
            }
        }
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == roleID)
            {
                redPlayerList[i].bIsReady = readyState;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_UPDATE_ONEMEMBERINFO, roleID, null);
                return;

            }
        }
    }

    /// <summary>
    /// The current room's type decides while in a room; otherwise firstType decides.
    /// </summary>
    public bool IsNowFreemode()
    {
        if (nowRoominfo != null)
        {
            return FPVPManger.IsNowTypeFreeMove(nowRoominfo.chRoomType);
        }
        else
        {
            return (firstType == EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_FreeMove);
        }

    }

    /// <summary>
    /// The one-versus-one type of whichever mode IsNowFreemode reports.
    /// </summary>
    public RoomType GeDefaultRoomType()
    {
        if (IsNowFreemode())
        {
            return RoomType.ROOM_TYPE_FREEMOVE_ONE_VS_ONE;
        }
        else
        {
            return RoomType.ROOM_TYPE_STANDING_ONE_VS_ONE;
        }
    }


    /// <summary>
    /// Records the target room and the id of the connected server, so nowServerInfo must be set.
    /// With no password an empty string is stored. Both branches send the same request and differ
    /// only in nowInputPassword.
    /// </summary>
    public void JoinRoom(CSSimpleRoomInfo info, string passWord = null)
    {
        if (info == null)
        {
            FDebug.LogError("RoomInfo is null in JoinRoom in FpvpRoomManager");
            return;
        }
        FPVPManger.Instance.roomId = info.ullRoomId;

        nowJoinRoomId = info.ullRoomId;
        nowjoinSvrId = nowServerInfo.iPvpSvrID;

        if (passWord == null)
        {
            nowInputPassword = string.Empty;
            roomNetMgr.SendjoinRoomGame();
            
        }
        else
        {
            nowInputPassword = passWord;
            roomNetMgr.SendjoinRoomGame();
        }

    }

    /// <summary>
    /// Resets per-room state only. Server selections, pvpServerList, roomList and the invitee list
    /// are kept. The cooldowns go to -1 so Update's positive checks treat them as expired, and both
    /// room chat channels are cleared.
    /// </summary>
    public void ClearRoomData()
    {
        nowRoominfo = null;
        bluePlayerList.Clear();
        redPlayerList.Clear();
        observerList.Clear();
        isShouldJoinRoom = false;
        isInLeaveState = false;
        sendChangeTeamLeaveTiem = -1f;
        sendAddAILeaveTiem = -1f;
        onlyOneUnReadyRoleID = 0;
        nowJoinRoomtype = 0;
        nowKickRoleId = 0;
        unReadyKickTime = 0f;
        IshalfJoin = false;
        isBeInviteToJoinRoom = false;
        IsObMode = false;
        roomWarningMemberList.Clear();

        if(FGameRoot.Instance.chatMgr != null)
            FGameRoot.Instance.chatMgr.ClearRecord(EChatChn.PvpRoom);
        if (FGameRoot.Instance.chatMgr != null)
            FGameRoot.Instance.chatMgr.ClearRecord(EChatChn.PvpRoomPanel);
    }

    public int GetCreateDefaultMapID()
    {
        bool isNowFreeMode = IsNowFreemode();
        
        for (int i = 0; i < FTableMgr.Instance.multiplayerMapTable.Count; i++)
        {
            tdrStruct.ResMultiPlayerMap mapCfg = FTableMgr.Instance.multiplayerMapTable.GetRecord(i);

            // Returns the first map that fits the mode: a nonzero flag marks a free-move map and a
            // zero flag a standing map. 1 is the fallback when no map fits.
            if (mapCfg.bIsFreeMoveMode > 0 && isNowFreeMode)
            {
                return mapCfg.iID;
            }
            else if (mapCfg.bIsFreeMoveMode <= 0 && !isNowFreeMode)
            {
                return mapCfg.iID;
            }
        }
        return 1;
    }

    /// <summary>
    /// Checks only the two teams; observers give false.
    /// </summary>
    public bool IsTeamHasplayer(ulong roleID)
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == roleID)
            {
                return true;
            }
        }
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == roleID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when every team member except the master is AI, so an empty room or one holding only
    /// the master also counts as all robots.
    /// </summary>
    public bool IsAllRobot()
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID != nowRoominfo.ullRoomMaster && bluePlayerList[i].bIsAI <= 0)
            {
                return false;
            }
        }

        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID != nowRoominfo.ullRoomMaster && redPlayerList[i].bIsAI <= 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True only for a team member whose AI byte is positive; observers give false.
    /// </summary>
    public bool IsRoleIsRobot(ulong roleId)
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == roleId && bluePlayerList[i].bIsAI > 0)
            {
                return true;
            }
        }

        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == roleId && redPlayerList[i].bIsAI > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns an empty string when the room, its join condition or its password bytes are missing.
    /// </summary>
    public string GetRoomPassWord()
    {
        if (nowRoominfo == null || nowRoominfo.stJoinCond == null || nowRoominfo.stJoinCond.szPasswd == null)
        {
            return string.Empty;
        }
        return FTableMgr.BytesToString(ref nowRoominfo.stJoinCond.szPasswd);
    }


    /// <summary>
    /// Rebuilds the six slots from pvpServerList. Slot order follows templist, so 0–2 are the
    /// standing types and 3–5 the free-move and hunt types. Each server is added to every slot
    /// whose flag bit it supports, so one server can sit in several slots. startIndex then
    /// accumulates the sizes of the earlier slots: sizes 2, 0, 3 give starts 0, 2, 2 for slots 0–2
    /// and 5 for slot 3.
    /// </summary>
    public void InitServerData()
    {
        if (AreaServerList == null)
        {
            AreaServerList = new List<ServerDataList>();
        }
        AreaServerList.Clear();


        SupportRoomTypeFlag[] templist = new SupportRoomTypeFlag[]{SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_STANDING_ONE_VS_ONE,
        SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_STANDING_TWO_VS_TWO,
        SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_STAND_TWO_VS_TWO_ENHANCED,
        SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_FREEMOVE_ONE_VS_ONE,
        SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_FREEMOVE_TWO_VS_TWO,
        SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_FHUNT_TWO_VS_TWO};

        for (int i = 0; i < templist.Length; i++)
        {
            ServerDataList newinfo = new ServerDataList();
            newinfo.infoList = new List<PvpSvrInfo>();
            newinfo.startIndex = 0;
            newinfo.ServerType = templist[i];
            newinfo.typeindex = i;
            AreaServerList.Add(newinfo);
        }

        for (int i = 0; i < pvpServerList.Count; i++)
        {
            for (int j = 0; j < templist.Length; j++)
            {
                // A nonzero bitwise AND means this server supports that room type.
                if ((pvpServerList[i].iSupportRoomTypeFlag & (int)AreaServerList[j].ServerType) != 0)
                {
                    AreaServerList[j].infoList.Add(pvpServerList[i]);
                }
            }

        }

        for (int i = 1; i < AreaServerList.Count; i++)
        {
            AreaServerList[i].startIndex = AreaServerList[i - 1].infoList.Count + AreaServerList[i - 1].startIndex;
        }

    }

    //在房间列表中统一判断房间是否需要密码
    public bool IsRoomHasPassWordByRoomID(ulong roomId)
    {
        if (roomList == null || roomList.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].ullRoomId == roomId)
            {
                return roomList[i].chHasPassword == 1;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up the current room's map in the multiplayer map table; logs and returns null if there
    /// is no room or no record.
    /// </summary>
    public tdrStruct.ResMultiPlayerMap GetNowMultiMapCfg()
    {
        if (nowRoominfo == null)
        {
            FDebug.LogError("nowRoomInfo is null in GetNowMultiMapCfg in FpvpRoomManager"); 
            return null;
        }

        tdrStruct.ResMultiPlayerMap mapCfg =  FTableMgr.Instance.multiplayerMapTable.FindRecord(nowRoominfo.iMapId);
        if (mapCfg == null)
        {
            FDebug.LogError("ResMultiPlayerMap is null in GetNowMultiMapCfg in FPVPRoomManager mapId is " + nowRoominfo.iMapId);
            return null;
        }
        return mapCfg;
    }

    /// <summary>
    /// Capacity is twice the map's per-team maximum, and observers don't count. For example, with a
    /// maximum of 2 per team, 4 team members block inviting and show a tip.
    /// </summary>
    public bool IsNowCanInvite()
    {
        tdrStruct.ResMultiPlayerMap mapCfg = GetNowMultiMapCfg();

        if (mapCfg == null)
        {
            return false;
        }
        int nowCount = bluePlayerList.Count + redPlayerList.Count;
        if (nowCount >= mapCfg.iMaxPlayerCount * 2)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700215));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each team must be non-empty and within the map's per-team maximum. The over-capacity check
    /// runs first, so a room that fails both checks shows only its tip.
    /// </summary>
    public bool IsCanStartGame()
    {
        tdrStruct.ResMultiPlayerMap mapCfg = GetNowMultiMapCfg();

        if (mapCfg == null)
        {
            return false;
        }

        if (bluePlayerList.Count > mapCfg.iMaxPlayerCount || redPlayerList.Count > mapCfg.iMaxPlayerCount)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700207));
            return false;
        }
        if (bluePlayerList.Count <= 0 || redPlayerList.Count <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700219));
            return false;
        }

        return true;
    }

    /// <summary>
    /// minNum holds the new type's per-team maximum. A switch is refused if either current team is
    /// larger than it.
    /// </summary>
    public bool IsCanChangeToMap(int roomtype)
    {
        int minNum = FPVPManger.Instance.GetSingleMaxPlayerNum((RoomType)roomtype);

        if (minNum < bluePlayerList.Count || minNum < redPlayerList.Count)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700217));
            return false;
        }

        return true;
    }


    public bool IsMainPlayerInBlueTeam()
    {
        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsPVPRoomMode()
    {
        return (nowRoominfo != null);
    }

    /// <summary>
    /// Disarms pending joins and the invite flag without touching room data.
    /// </summary>
    public void ClearRoomConnectPvPValue()
    {
        isShouldPassWord = false;
        isShouldJoinRoom = false;
        isBeInviteToJoinRoom = false;
    }

    /// <summary>
    /// Sends a create-room request for the given map with the guide-ship match subtype.
    /// </summary>
    public void SendCreateGuideRoom(int mapid)
    {
        roomNetMgr.SendCreatePvpRoom(mapid, 1, PVPMatchSubType.GUIDE_SHIP, true);
    }
    
    
    /// <summary>
    /// Same test as IsPVPRoomMode.
    /// </summary>
    public bool IsInManualRoom()
    {
        return nowRoominfo != null;
    }

    /// <summary>
    /// Works only while in a room. If the given weapon id differs from the main weapon in the local
    /// player's room record, it sends the new detail and mirrors it locally, which fires a detail
    /// update event. A local player in neither team reads as weapon 0. If storage has no record for
    /// the id, nothing is sent but the message is still logged.
    /// </summary>
    public void OnLocalPlayerChangePlayerList(int mainWeaponGID)
    {
        if (!IsInManualRoom())
        {
            return;
        }
   
        int currentWeaponGID = GetCurLocalPlayerWeaponGID();

        if (currentWeaponGID != mainWeaponGID)
        {
            FWeaponProp weaponRec = StorageModule.Instance.GetWeaponInfo(mainWeaponGID);

            if (weaponRec != null)
            {
                WeaponDetail weaponDetail = FWeaponUtil.TssToDetail(weaponRec.weaponDetail);
                roomNetMgr.SendUpdateMainWeaponInfo(weaponDetail);
                UpdatePlayerMainWeaponDetail(FGlobalPlayerData.Instance.PlayerGid, weaponDetail);
            }

            FDebug.LogError("OnLocalPlayerChangePlayerList, send mainWeaponGID=" + mainWeaponGID + " to replace currentWeaponGID" + currentWeaponGID);
        }
    }

    /// <summary>
    /// Searches red before blue and returns 0 when the local player is in neither team.
    /// </summary>
    int GetCurLocalPlayerWeaponGID()
    {
        ulong localRoleID = FGlobalPlayerData.Instance.PlayerGid;
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == localRoleID)
            {
                return redPlayerList[i].stMainWeapon.iId;
            }
        }

        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == localRoleID)
            {
                return bluePlayerList[i].stMainWeapon.iId;
            }
        }

        return 0;
    }


    /// <summary>
    /// Capacity here comes from the room type's per-team maximum times two, not from the map
    /// configuration that IsNowCanInvite uses.
    /// </summary>
    public bool IsRoomMemberFull ()
    {
        if (nowRoominfo == null)
        {
            return false;
        }
        int maxnum = FPVPManger.Instance.GetSingleMaxPlayerNum((RoomType)nowRoominfo.chRoomType) * 2;
        
        if (bluePlayerList.Count + redPlayerList.Count >= maxnum)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Counts team members other than the local player whose ready byte is exactly 0; observers are
    /// ignored.
    /// </summary>
    public int GetUnreadyNum()
    {
        int returnvalue = 0;
        for (int i = 0;i < bluePlayerList.Count;i++)
        {
            if (bluePlayerList[i].ullRoleID != FGlobalPlayerData.Instance.PlayerGid && 
                bluePlayerList[i].bIsReady == 0)
                returnvalue++;
        }
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID != FGlobalPlayerData.Instance.PlayerGid &&
                redPlayerList[i].bIsReady == 0)
                returnvalue++;
        }
        return returnvalue;
    }


    /// <summary>
    /// Copies into the existing weapon record of the first match, searching red before blue. The
    /// event fires only when a member matched.
    /// </summary>
    public void UpdatePlayerMainWeaponDetail(ulong roleId, WeaponDetail weaponDetail)
    {
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == roleId)
            {
                FPVPUtil.CopyWeapon(redPlayerList[i].stMainWeapon, weaponDetail);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_UpdatePlayerDetail, roleId, null);
                return;
            }
        }

        for (int i = 0; i < bluePlayerList.Count; i++)
        {
            if (bluePlayerList[i].ullRoleID == roleId)
            {
                FPVPUtil.CopyWeapon(bluePlayerList[i].stMainWeapon, weaponDetail);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_UpdatePlayerDetail, roleId, null);
                return;
            }
        }
    }

    /// <summary>
    /// Wipes session state, including both server lists, every selection and the room lists, and
    /// sets firstType back to standing. Selections become 0 here, while the constructor sets them
    /// to -1.
    /// </summary>
    public void ResetWhenLogin()
    {
        pvpServerList.Clear();

        AreaServerList.Clear();

        nowzhendiSelectServerId = 0;

        nowzhendiSelectServerType = 0;

        nowfreemoveSelectServerId = 0;

        nowfreemoveSelectServerType = 0;

        nowServerInfo = null;


        roomList.Clear();

        nowSelectRoomIndex = 0;

        bluePlayerList.Clear(); 

        redPlayerList.Clear();
        roomWarningMemberList.Clear();

        firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;

        isRoomCreater = false;

        inviteeList.Clear();

        isShouldJoinRoom = false;

        isBeInviteToJoinRoom = false;


        isShouldPassWord = false;

        nowJoinRoomId = 0;

        nowjoinSvrId = 0;

        nowInputPassword = string.Empty;

        roomLeaveTime = 0f;

        isInLeaveState = false;

        leaveLeavingTime = 0f;

        winScore = 0;

        sendChangeTeamLeaveTiem = 0f;

        sendAddAILeaveTiem = 0f;

        getServerLeaveTime = 0f;

        IshalfJoin = false;

        onlyOneUnReadyRoleID = 0;
         unReadyKickTime = 0f;

        nowKickRoleId = 0;

        observerList.Clear();
        IsObMode = false;


    }

    /// <summary>
    /// True if the local player is in observerList, or if IsObMode is set.
    /// </summary>
    public bool IsObserver()
    {
        for (int i = 0; i < observerList.Count;i++ )
        {
            if (FGlobalPlayerData.Instance.PlayerGid == observerList[i].ullRoleID)
                return true;
        }
        if (IsObMode)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Sends a ready request with the value 1 only when the local player counts as an observer.
    /// </summary>
    public void SendObserReady()
    {
        if (IsObserver())
        {
            roomNetMgr.SendGetReadyReq(1);
        }
    }

    /// <summary>
    /// Returns the team member whose id matches lookRoleId, checking blue first. If no team member
    /// matches, it switches lookRoleId to the first blue member and returns that member; observers
    /// are not considered.
    /// </summary>
    public CSRoomPlayerData GetNowLookPlayerData()
    {
        for (int i = 0; i < bluePlayerList.Count;i++)
        {
            if (bluePlayerList[i].ullRoleID == FPVPManger.Instance.lookRoleId)
            {
                return bluePlayerList[i];
            }
        }
        for (int i = 0; i < redPlayerList.Count; i++)
        {
            if (redPlayerList[i].ullRoleID == FPVPManger.Instance.lookRoleId)
            {
                return redPlayerList[i];
            }
        }

        FPVPManger.Instance.lookRoleId = bluePlayerList[0].ullRoleID;
        return bluePlayerList[0];
    }
}
