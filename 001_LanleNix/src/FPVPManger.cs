/*
 * Holds the client-side state of a PVP match in a lazily created singleton: map and time limit,
 * room type and sub-mode, room players, per-player scores, network delay and the mercenary lineup
 * pushed by the server. The constructor registers two server message handlers and an event
 * listener, so the first read of Instance wires them up, and the finalizer removes them. Score
 * entries are keyed by 16-bit character id and room entries by character or 64-bit role id; name
 * lookups join the two lists through the role id. Mode checks read roomType and matchSubType,
 * which ResetPvpData restores to defaults.
 */
using UnityEngine;
using protocol;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class FPVPManger : IEventListener
{
    public const int BAD_NET_THRESHOLD                  = 300;  //网络环境较差的临界延迟时间值
    public const int MAX_INACTIVE_DEFORM_COUNT          = 2;    //五人运动最多禁用幻影数量
    public const int MAX_INACTIVE_SNOW_FOX_COUNT        = 2;    //五人运动最多禁用蛇影数量
    public const bool ENABlE_PVP_BALANCE                = true; //PVP平衡性改动开关
    private const int MIN_PVP_PERSON_TEAMTIPS_NUM       = 4;    //mass pvp 显示战局分数的角色数阀值
    private static FPVPManger   mInstance;

    /// <summary>
    /// Plain static switches, so any code can change them at runtime and the change applies to
    /// every caller; of these, only DISABLE_NET_PING_DISPLAY_OPTIMIZE is read in this class, where
    /// false makes GetNetDelay report the lower of the UDP and server delays.
    /// </summary>
    public static bool PVP_DEBUG_MODE = false;
    public static bool DISABLE_PVPSVR_HAND_SHAKE = false;
    public static bool DISABLE_FIX_BUNKER_NOT_MOVE_BUG = false;
    public static bool DISABLE_RADAR_MAP_OPTIMIZE = false;
    public static bool ENABLE_NEW_FREE_MOVE_CODE = true;
    public static bool DISABLE_TRY_CONNECT_PVPSVR_TWICE = false;
    public static bool DISABLE_FIX_PVP_UI_ROOT = false;
    public static bool DISABLE_PVP_SUMMON_UNIT_POOL = false;
    public static bool DISABLE_LANS_PK_DELAY_CREATE_SKILL = false;
    public static bool DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_1 = false;
    public static bool DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2 = false;
    public static bool DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_3 = false;
    public static bool DISABLE_NET_PING_DISPLAY_OPTIMIZE = false;
    public static bool DISABLE_PVP_LANSQUENET_POOL = true;

    public static FPVPManger Instance
    {
        get
        {
            // Created on first access, not at load time; because the constructor calls
            // AttachEvent, the message handlers are only registered once something reads Instance.
            if (mInstance == null)
            {
                mInstance = new FPVPManger();
            }
            return mInstance;
        }
    }

    public FPVPManger()
    {
        // Handlers are attached before any other field is set up; DataInit then fills tokenSoldier
        // with five empty slots that HandleChangeLansOptNotify later overwrites in place.
        AttachEvent();
        DataInit();
        isReEnterMatch = false;
        // Starts with the new move mode disabled, so IsNewMove returns false until this flag is
        // cleared elsewhere.
        IsDisableNewMoveMode = true;
        IsHasFreeMoveburieBomb = false;
        IsHasClearburieBomb = false;
        IsHasFreeMoveBomb = false;
        IsDisableExplosion = false;
        moveDropMsgTime = 2000;
        standFireTIme = 0.2f;
        shotMinTime = 0.2f;
        moveMinTime = 0.1f;
        buffmoveTime = 0.5f;
    }

    /// <summary>
    /// Defaults to 1, but ResetPvpData and a SetPVPMapId call with an unknown id both set it to 0.
    /// </summary>
    private int pvpMapId = 1;

    public int PVPMapId
    {
        get { return pvpMapId; }
    }

    public string PVPMapName;

    private EMatchPlayerState playerState;
    public EMatchPlayerState PlayerState
    {
        get { return playerState; }
        set { playerState = value; }
    }

    private UInt16 charactorId;
    public UInt16 CharactorId
    {
        get { return charactorId; }
        set { charactorId = value; }
    }

    public int PVPTeamNum;                     //记录自己的阵营编号
    public int SpawnCoverId;              //记录分配的掩体

    /// <summary>
    /// Players of the current match room; SetRoomPlayerData resizes it and copies into the existing
    /// objects, while AddRoomPlayerById and RemoveRoomPlayerById edit single entries.
    /// </summary>
    private List<CSMatchPlayerData> teamPlayerList = new List<CSMatchPlayerData>();
    public List<CSMatchPlayerData> TeamPlayerList
    {
        get { return teamPlayerList; }
    }

    private List<CSMatchPlayerData> roomWatchPlayerList = new List<CSMatchPlayerData>();
    public List<CSMatchPlayerData> RoomWatchPlayerList
    {
        get { return roomWatchPlayerList; }
    }

    /// <summary>
    /// One entry per character id, which FindScoreData and both Add overloads keep unique;
    /// SortPlayerScoreList reorders it in place.
    /// </summary>
    private List<PlayerScoreData> playerScoreList = new List<PlayerScoreData>();
    public List<PlayerScoreData> PlayerScoreList
    {
        get { return playerScoreList; }
    }

    /// <summary>
    /// Character ids of players who left mid-match; AddLeaveMiddlist keeps it free of duplicates
    /// and ClearLeaveMiddeList empties it.
    /// </summary>
    public List<UInt16> LeaveinMiddePlayerList = new List<UInt16>();
    public PVPMatchSubType matchSubType = PVPMatchSubType.PVP_MATCH_SUBTYPE_NONE;
    public RoomType roomType = RoomType.ROOM_TYPE_1V1_SIT;       //在线才会用到
    public float pvpGameTime = 600f;       //pvp需要打多久
    public float PVPGameTime
    {
        get { return pvpGameTime; }
    }

    private EPVPNetMode pvpNetMode;
    public EPVPNetMode PVPNetMode
    {
        get { return pvpNetMode; }
        set { pvpNetMode = value; }
    }

    public int pvpAICount;                          //离线时，要走几个AI
    public bool IsSelfCancleMatchIng;               //如果自己主动取消匹配，则返回的取消匹配响应不用提示玩家

    public int pvpBattleId;

    public bool IsTeamPVP;                          //是否是组队pvp

    public ulong roomId;                            //房间ID
    public GameObject loadingObject;                //决斗场景需要过渡，这个是过渡场景的对象
    public bool IsPvpMapLoadingFinsh;
    public GameObject gameUIOject;                  //过渡场景的加载完场景之后的回调里把gameUIOject置空
    public float highdelayNextTime;                 //上次提示高延迟的时间

    FPVPInviteManager inviteMgr = new FPVPInviteManager();
    FPVPResultManger resultMgr = new FPVPResultManger();
    FPVPJoinManager joinManager = new FPVPJoinManager();
    FPVPMatchManager mathchManager = new FPVPMatchManager();
    FPVPExceptionMgr exceptionMgr = new FPVPExceptionMgr();
    FPVPRoomManager roomMgr = new FPVPRoomManager();
    public UDPPing udpPing;
    public bool isReEnterMatch;
    public RoomType reEnterRoomType;
    public PVPMatchSubType reEnterSubRoomType = PVPMatchSubType.PVP_MATCH_SUBTYPE_NONE;
    public UInt64 lookRoleId;
    public bool isChangeObPlayer;

    public FPVPInviteManager InviteMgr
    {
        get { return inviteMgr; }
    }
    
    public FPVPResultManger ResultMgr
    {
        get { return resultMgr; }
    }

    public FPVPJoinManager JoinManager
    { 
        get { return joinManager; }
    }

    public FPVPMatchManager MathchManager
    {
        get { return mathchManager; }
    }

    public FPVPExceptionMgr ExceptionMgr
    {
        get { return exceptionMgr; }
    }

    public FPVPRoomManager RoomMgr
    {
        get { return roomMgr; }
    }

    /// <summary>
    /// Undoes the constructor's registrations; it runs only if the garbage collector reclaims this
    /// object, which cannot happen while the static mInstance still refers to it.
    /// </summary>
    ~FPVPManger()
    {
        DetachEvent();
    }

    protected void OnDestroy()
    {
    }

    private void DataInit()
    {
        // Pads tokenSoldier up to five zeroed entries, so the lineup copy in
        // HandleChangeLansOptNotify, which is bounded by tokenSoldier.Count, writes at most five
        // slots.
        while (tokenSoldier.Count < 5)
        {
            LansOptKOFBrief data = new LansOptKOFBrief();
            data.iLansID = 0;
            data.iLansWeaponID = 0;
            tokenSoldier.Add(data);
        }
    }

    /// <summary>
    /// Both conditions are needed: offline net mode alone does not count unless the global game
    /// mode is PVP.
    /// </summary>
    public bool IsOfflinePVP()
    {
        return FGlobalMiscData.Instance.IsPVPMode() && pvpNetMode == EPVPNetMode.PVP_MODE_OFFLINE;
    }

    public void SetRoomWatchPlayer(int playerCount, CSMatchPlayerData[] astOterPlayerList)
    {
        // A non-positive count returns before Clear, so the previous watch list stays as it was;
        // the copy is also bounded by the array length, e.g. count 4 with a 3-element array copies
        // 3.
        if (playerCount <= 0)
        {
            return;
        }
        roomWatchPlayerList.Clear();
        for (int i = 0; i < playerCount && i < astOterPlayerList.Length; ++i)
        {
            roomWatchPlayerList.Add(astOterPlayerList[i]);
        }
    }

    public void SetRoomPlayerData(int playerCount, CSMatchPlayerData[] astOterPlayerList)
    {
        // Counts outside 0 to 10 are logged and ignored, leaving the list unchanged; a count of 0
        // empties it.
        if (playerCount < 0 || playerCount > 10)
        {
            FDebug.LogError("invalid playerCount=" + playerCount);
            return;
        }

        // The list is grown or shrunk to exactly playerCount while keeping its existing objects,
        // so references callers already hold stay valid but their contents change in the copy
        // below.
        while (teamPlayerList.Count < playerCount)
        {
            CSMatchPlayerData newData = new CSMatchPlayerData();
            teamPlayerList.Add(newData);
        }
        while (teamPlayerList.Count > playerCount)
        {
            teamPlayerList.RemoveAt(teamPlayerList.Count - 1);
        }
        // The array must have at least playerCount elements, since this loop indexes it without
        // checking its length.
        for (int i = 0; i < playerCount; ++i)
        {
            FPVPUtil.CopyCSMatchPlayerData(teamPlayerList[i], astOterPlayerList[i]);
        }
    }

    public void ClearRoomData()
    {
        teamPlayerList.Clear();
    }

    /// <summary>
    /// Linear scan returning the first entry with this character id, or null; the result is the
    /// live list entry, so edits to it change the room data.
    /// </summary>
    public CSMatchPlayerData GetMatchPlayerDataByCharactorId(UInt16 chaid)
    {
        for (int i = 0; i < teamPlayerList.Count; ++i)
        {
            if (TeamPlayerList[i].wCharacterId == chaid)
            {
               return TeamPlayerList[i];
            }
        }
        return null;        
    }

    public CSMatchPlayerData GetMatchPlayerDataByRoleID(UInt64 roleId)
    {
        for (int i = 0; i < teamPlayerList.Count; ++i)
        {
            if (TeamPlayerList[i].ullRoleID == roleId)
            {
                return TeamPlayerList[i];
            }
        }
        return null;        
    }

    public bool RemoveRoomPlayerById(UInt64 playerId)
    {
        bool succeed = false;
        for (int i = 0; i < teamPlayerList.Count; ++i)
        {
            // The 16-bit character id is widened for comparison with the 64-bit argument, and only
            // the first match is removed; a miss is logged and returns false.
            if (teamPlayerList[i].wCharacterId == playerId)
            {
                teamPlayerList.RemoveAt(i);
                succeed = true;
                break;
            }
        }
        if (!succeed)
        {
            FDebug.Log("[PVP] Remove player by Id Failed, playerId=" + playerId);
        }
        return succeed;
    }

    public bool AddRoomPlayerById(CSMatchPlayerData playerData)
    {
        //必须先删掉，否则重新添加时不会更新CharacId
        for (int i = 0; i < teamPlayerList.Count; ++i)
        {
            // Only the first entry with the same role id is removed before the new data is
            // appended.
            if (teamPlayerList[i].ullRoleID == playerData.ullRoleID)
            {
                teamPlayerList.RemoveAt(i);
                break;
            }
        }
        // The new object goes to the end rather than back to its old index, so a re-added player
        // moves to the last position; the method always returns true.
        teamPlayerList.Add(playerData);
        return true;
    }

    /// <summary>
    /// Prefixes the text with the player's name when a non-zero character id has a score entry,
    /// then stamps it with the match timer's game time, giving "[time]:name text". An id of 0 skips
    /// the lookup, and an unknown id logs the text without a name.
    /// </summary>
    public static void Log(string log, UInt16 charactorId = 0)
    {
        if (charactorId > 0)
        {
            PlayerScoreData playerData = Instance.FindScoreData(charactorId);
            if (playerData != null)
            {
                log = playerData.PlayerName + " " + log;
            }
        }
        FPVPFileLogger.Log("[" + FMatchTimerMgr.Instance.GetGameTime() + "]:" + log);
    }

    /// <summary>
    /// Same name and time prefixing as Log, written at warning level.
    /// </summary>
    public static void LogWarning(string log, UInt16 charactorId = 0)
    {
        if (charactorId > 0)
        {
            PlayerScoreData playerData = Instance.FindScoreData(charactorId);
            if (playerData != null)
            {
                log = playerData.PlayerName + " " + log;
            }
        }
        FPVPFileLogger.LogWarning("[" + FMatchTimerMgr.Instance.GetGameTime() + "]:" + log);
    }

    public static void LogError(string log, UInt16 charactorId = 0)
    {
        if (charactorId > 0)
        {
            PlayerScoreData playerData = Instance.FindScoreData(charactorId);
            if (playerData != null)
            {
                log = playerData.PlayerName + " " + log;
            }
        }
        // Unlike Log and LogWarning, the error form appends the current stack trace after the
        // message.
        FPVPFileLogger.LogError("[" + FMatchTimerMgr.Instance.GetGameTime() + "]:" + log + Utility.GetStackTrace());
    }

    public void ClearPlayerScoreData()
    {
        playerScoreList.Clear();
    }

    /// <summary>
    /// Removes only the first entry with this character id; a missing id does nothing.
    /// </summary>
    public void RemovePlayerScoreData(UInt16 charactorId)
    {
        for (int i = 0; i < playerScoreList.Count; ++i)
        {
            if (playerScoreList[i].CharactorId == charactorId)
            {
                playerScoreList.RemoveAt(i);
                break;
            }
        }
    }

    //当charactorID已经存在时，返回false，否则返回true
    public bool AddPlayerScoreData(UInt16 charactorId, string playerName, int teamNum, UInt64 roleID = 0)
    {
        // Refuses a character id that already has a row; otherwise a score is built with only id,
        // team and role id filled in and handed to the overload below, which resolves the name.
        if (FindScoreData(charactorId) != null)
        {
            FDebug.LogForDebug(playerName + "has Exits in playerScoreList, charactorId=" + charactorId);
            return false;
        }
        CSMatchPlayerScore score = new CSMatchPlayerScore();
        score.wCharacterId = charactorId;
        score.iTeamId = teamNum;
        score.ullRoleId = roleID;

        AddPlayerScoreData(score, playerName);
        return true;
    }

    //这个函数用于添加scoreList中存在，但自己playerScoreList中没有的playerData
    public void AddPlayerScoreData(CSMatchPlayerScore score, string playerName)
    {
        // Null scores and character ids already present are ignored silently.
        if (score == null)
        {
            return;
        }
        if (FindScoreData(score.wCharacterId) != null)
        {
            return;
        }
        // In the select-mercenary PK mode a role can return under a new character id, so the first
        // row with the same role id is dropped first, leaving one score row per role.
        if(Instance.IsSelectLansPK())
        {
            for(int i = 0; i < playerScoreList.Count; ++i)
            {
                if (playerScoreList[i].roleId == score.ullRoleId)
                {
                    RemovePlayerScoreData(playerScoreList[i].CharactorId);
                    break;
                }
            }
        }
        PlayerScoreData newData = new PlayerScoreData();
        newData.KillCount = score.iPlayerKillCount;
        newData.MulitKillCount = score.iPlayerMutiKillCount;
        newData.DeathCount = score.iPlayerDeadCount;
        newData.HeadShotCount = score.iPlayerHeadShotCount;
        newData.Ischet = score.chIsCheat;
        newData.CharactorId = score.wCharacterId;
        newData.TeamNum = score.iTeamId;
        newData.roleId = score.ullRoleId;
        if (score.chIsAIPlayer == 1)
        {
            newData.isAI = true;
        }
        else
        {
            newData.isAI = false;
        }
        // Only the exact empty string triggers a lookup; a null name is stored as given. A manual
        // room takes the name from the room manager by role id, otherwise teamPlayerList is
        // scanned without stopping, so the last match wins, and if nothing matches PlayerName is
        // left unset.
        if (playerName == string.Empty)
        {
            if (Instance.roomMgr.IsInManualRoom())
            {
                CSRoomPlayerData roomPlayerData = Instance.roomMgr.GetRoomPlayerDataByRoleId(score.ullRoleId);
                if (roomPlayerData != null)
                {
                    newData.PlayerName = FTableMgr.BytesToString(ref roomPlayerData.szPlayerName);
                }
            }
            else
            {
                for (int i = 0; i < teamPlayerList.Count; ++i)
                {
                    if (teamPlayerList[i].ullRoleID == score.ullRoleId)
                    {
                        newData.PlayerName = FTableMgr.BytesToString(ref teamPlayerList[i].szPlayerName);
                    }
                }
            }
        }
        else
        {
            newData.PlayerName = playerName;
        }
        this.playerScoreList.Add(newData);
    }

    /// <summary>
    /// 根据服务器发来的战局状态消息刷新玩家数据
    /// </summary>
    /// <param name="scoreList">服务器下发的玩家战局状态数据</param>
    /// <param name="count">有效数据大小</param>
    public void RefreshPlayerScore(CSMatchPlayerScore[] scoreList, int count)
    {
        // Existing rows are updated in place and unknown character ids are added; rows absent from
        // this message are kept, not removed. The loop stops at count or the array length,
        // whichever is smaller.
        for (int i = 0; i < count && i < scoreList.Length; i++)
        {
            PlayerScoreData score = FindScoreData(scoreList[i].wCharacterId);
            if (score != null)//update score
            {
                score.KillCount = scoreList[i].iPlayerKillCount;
                score.MulitKillCount = scoreList[i].iPlayerMutiKillCount;
                score.DeathCount = scoreList[i].iPlayerDeadCount;
                score.HeadShotCount = scoreList[i].iPlayerHeadShotCount;
                score.Ischet = scoreList[i].chIsCheat;
                score.TeamNum = scoreList[i].iTeamId;
                score.roleId = scoreList[i].ullRoleId;
                if (scoreList[i].chIsAIPlayer == 1)
                {
                    score.isAI = true;
                }
                else
                {
                    score.isAI = false;
                }
            }
            else
            {
                // Passing string.Empty makes AddPlayerScoreData resolve the name from room or team
                // data.
                AddPlayerScoreData(scoreList[i], string.Empty);
            }
        }
    }

    /// <summary>
    /// First row with this character id, or null; callers get the live object and may edit it, as
    /// RefreshPlayerScore and ChangePlayerScoreDataName do.
    /// </summary>
    public PlayerScoreData FindScoreData(UInt16 charactorId)
    {
        for(int i = 0; i < playerScoreList.Count; ++i)
        {
            if(playerScoreList[i].CharactorId == charactorId)
            {
                return playerScoreList[i];
            }
        }
        return null;
    }

    public bool ChangePlayerScoreDataName(UInt16 charactorId, string newName)
    {
        PlayerScoreData scoreData = FindScoreData(charactorId);
        if (scoreData != null)
        {
            scoreData.PlayerName = newName;
            return true;
        }
        return false;
    }

    public bool IsTeamAllDead(int nTeamId)
    {
        // Returns true at most once per team within one reborn interval. Ids outside the TEAM_NUM
        // range are rejected, the mercenary KOF mode never reports an all-dead team, and neither
        // do matches with fewer than four score rows.
        if (nTeamId < 0 || nTeamId >= (int)TEAM_NUM.TEAM_NUM_END)
        {
            FDebug.LogError("IsTeamAllDead invalid teamId=" + nTeamId);
            return false;
        }
        //lansquenet kof 这个高潮太浪费时间, 屏蔽这个判断逻辑
        if (Instance.IsLansquenetKOF())
        {
            return false;
        }
        if (PlayerScoreList.Count < MIN_PVP_PERSON_TEAMTIPS_NUM)
        {
            return false;
        }

        // lastAllTeamDeadTimeList holds the Time.time of each team's last true result. E.g.
        // interval 5, last true at 100: a call at 103 returns false, one at 105 may return true
        // again.
        if (FGameManager.Instance != null && Time.time < lastAllTeamDeadTimeList[nTeamId] + FGameManager.Instance.pvpRebornInterval)
        {
            FDebug.Log("can't TeamAllDead Twice in on reborn duration");
            return false;
        }
        // Any living pawn on the team ends the check with false; a member whose pawn is not found
        // is logged and does not block, so a team with no pawns found, or no score rows at all,
        // counts as all dead.
        for (int i = 0; i < PlayerScoreList.Count; ++i)
        {
            if (playerScoreList[i] != null && playerScoreList[i].TeamNum == nTeamId)
            {
                UInt16 charactorId = playerScoreList[i].CharactorId;
                FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(charactorId);
                if (pawn != null)
                {
                    if (!pawn.isDead)
                    {
                        return false;
                    }
                }
                else
                {
                    FDebug.LogForDebug("Check IsTeamAllDead failed, charactorId=" + charactorId + " 's pawn not existed!");
                }
            }
        }
        // Recording the time only on a true result is what arms the throttle above.
        lastAllTeamDeadTimeList[nTeamId] = Time.time;
        return true;
    }

    /// <summary>
    /// Two slots indexed by team id, starting at 0, read and written only by IsTeamAllDead.
    /// </summary>
    float[] lastAllTeamDeadTimeList = new float[2];

    /// <summary>
    /// True for standalone PVE, offline PVP, or a session not entered from the front end; only an
    /// online session entered from the front end returns false.
    /// </summary>
    public static bool IsClientCalcuDamage()
    {
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            return true;
        }
        if (Instance.pvpNetMode == EPVPNetMode.PVP_MODE_OFFLINE)
        {
            return true;
        }
        if (!FGlobalMiscData.Instance.bEnterFromFrontEnd)
        {
            return true;
        }
        return false;
    }

    public void JoinMatchFailHandler(string failMsg = "")
    {
        // An empty message shows nothing; otherwise pending popups are cleared and the message is
        // put into one of two table templates, chosen by whether the global mode is PVP, and shown
        // for two seconds.
        if (failMsg != string.Empty && FPopMsgMgr.Instance != null)
        {
            FPopMsgMgr.Instance.ClearAll();
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700081), failMsg), 2.0f, 0, 0);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700140), failMsg), 2.0f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Enters offline PVP directly: sets the AI count, offline net mode and PVP game mode, then
    /// loads the scene named by PVPMapName, so SetPVPMapId must have filled that name first;
    /// ResetPvpData empties it.
    /// </summary>
    public void TestOfflinePVP(int AiCount)
    {
        pvpAICount = AiCount;
        Instance.PVPNetMode = EPVPNetMode.PVP_MODE_OFFLINE;
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FLoadReq loadReq = FResourceMgr.CreateLoadReq(PVPMapName, ELoadResType.MP_Scene);
        FResourceMgr.Instance.LoadLevel(loadReq);
    }

    public static void FriendBaseInfoToMatchPlayerData(FriendNewBaseInfo roleBaseInfo, ref CSMatchPlayerData matchPlayeData)
    {
        // Copies exactly 32 bytes of the name, so both byte arrays must hold at least 32 bytes;
        // only name and level are written into the existing match data object.
        Buffer.BlockCopy(roleBaseInfo.stRoleBaseInfo.szName, 0, matchPlayeData.szPlayerName, 0, 32);
        matchPlayeData.stRoleInfo.iLevel = roleBaseInfo.stRoleBaseInfo.iLevel;
    }

    public bool JoinPVPGameWrapper(int mapId)   
    {
        // Two delay gates: at or above the team manager's ban value the join is refused with a
        // tip; at or above BAD_NET_THRESHOLD (300) the player must confirm first. E.g. with a ban
        // of 500, 120 sends at once, 350 asks, 600 refuses.
        if(Instance.GetNetDelay() >= FTeamPVEMgr.Instance.netDelayBan)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700138), 2.0f, 0, 0);
            return false;
        }

        // The map id is stored only after the ban check, so a refused join leaves the previous id.
        pvpMapId = mapId;
        if (Instance.GetNetDelay() >= BAD_NET_THRESHOLD)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700017), POPMSG_TYPE.OK_NO, string.Empty,
                new POPMSG_CALLBACK(JoinPVPGame));
            // Returns false even though an accepted dialog still sends the match request through
            // JoinPVPGame.
            return false;
        }

        FTeamPVEMgr.Instance.NetDataMgr.SendSinglematch(0, 0, this.roomType, this.matchSubType);
        return true;
    }

    /// <summary>
    /// Dialog callback for the high-delay prompt; cancelling sends nothing, OK sends the same
    /// single-match request as the direct path, with the current room type and sub-type.
    /// </summary>
    private void JoinPVPGame(bool isConfirmed)
    {
        if (!isConfirmed)
        {
            return;
        }

        FTeamPVEMgr.Instance.NetDataMgr.SendSinglematch(0, 0, this.roomType, this.matchSubType);
    }

    public void ShowHighDelayTips()
    {
        // Shows the tip at most once per 60 seconds; a value of 0, as set by ResetPvpData, lets
        // the next call show it. The vertical offset is half the screen height times 0.185, e.g.
        // 1080 gives 540 * 0.185 = 99.9.
        if (highdelayNextTime <= 0 || highdelayNextTime <= Time.time)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50015), 
                2.0f, 0, (Screen.currentResolution.height >> 1) * 0.185f);
            highdelayNextTime = Time.time + 60;
        }
    }

    public void InitBattlUI()
    {
        // Does nothing until the player state is in-game and map loading has finished; if called
        // after each of those events, only the call made once both hold goes further.
        if (Instance.PlayerState != EMatchPlayerState.MATCH_PLAYER_STATE_INGAME || !Instance.IsPvpMapLoadingFinsh)
        {
            return;
        }
        
        if (FPopMsgMgr.Instance != null)
        {
            FPopMsgMgr.Instance.Hide();
        }

        // The loading scene object is destroyed immediately and unused assets unloaded; nulling
        // the field makes later calls skip this.
        if (Instance.loadingObject != null)
        {
            GameObject.DestroyImmediate(Instance.loadingObject);
            Instance.loadingObject = null;
            Resources.UnloadUnusedAssets();
        }

        if (gameUIOject == null)
        {
            return;
        }
        gameUIOject.SetActive(true);
        // gameUIOject is activated once and then cleared, so repeated calls return early above and
        // do not fire PLAYER_CONTROLLER_READY again.
        gameUIOject = null;

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CONTROLLER_READY, FPlayerController.Instance.MyPawn, null);//角色在UI创建之后才创建
    }

    /// <summary>
    /// An existing game manager alone counts as in game; otherwise only the loading-map and in-game
    /// states do.
    /// </summary>
    public bool IsInPVPGame()
    {
        if (FGameManager.Instance != null)
        {
            return true;
        }
        if (playerState == EMatchPlayerState.MATCH_PLAYER_STATE_LOADINGMAP || playerState == EMatchPlayerState.MATCH_PLAYER_STATE_INGAME)
        {
            return true;
        }
        return false;
    }

    public bool IsInPVPLobby()
    {
        // Relies on enum order: every state whose numeric value is at or below
        // MATCH_PLAYER_STATE_NONE counts as the lobby.
        if ((int)playerState <= (int)EMatchPlayerState.MATCH_PLAYER_STATE_NONE
           )
        {
            return true;
        }
        return false;
    }

    public void SetPVPMapId(int newMapId)
    {
        // A known id sets id, scene path and time limit from the map table. An unknown id sets the
        // id to 0 and the name to empty but leaves pvpGameTime as it was; the error is logged only
        // in PVP mode.
        tdrStruct.ResMultiPlayerMap mapData = FTableMgr.Instance.multiplayerMapTable.FindRecord(newMapId);
        if (mapData != null)
        {
            pvpMapId = newMapId;
            PVPMapName = FTableMgr.BytesToString(ref mapData.szScenePath);
            pvpGameTime = mapData.iTimeLimit;
        }
        else
        {
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                FFileLogger.LogError("invalid pvpMapId=" + newMapId);
            }
            pvpMapId = 0;
            PVPMapName = string.Empty;
        }
    }

    public void ResetPvpData(bool isLoginReset, bool isResetRoomType)
    {
        FFileLogger.Log("ResetPvpData, isLoginReset=" + isLoginReset +",isResetRoomType=" + isResetRoomType);
        pvpMapId = 0;
        PVPMapName = string.Empty;
        highdelayNextTime = 0;
        // Room type, sub-type and free-move flag are reset only when asked, so a reset without
        // isResetRoomType keeps the mode choice for the next match.
        if (isResetRoomType)
        {
            FGlobalMiscData.Instance.isFreeMoveMode = false;
            roomType = RoomType.ROOM_TYPE_1V1_SIT;       //在线才会用到
            matchSubType = PVPMatchSubType.PVP_MATCH_SUBTYPE_NONE;
        }
        isChangeObPlayer = false;
        PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_NONE;
        inviteMgr.ResetInviteManager();
        resultMgr.Reset();
        // Room data is cleared only for an observer in a manual room, and this check runs before
        // the observer flag below is set to false.
        if (roomMgr.IsInManualRoom() &&  IsObMode())
        {
            roomMgr.ClearRoomData();
        }
        roomMgr.IsObMode = false;
        roomMgr.IshalfJoin = false;
        IsHasFreeMoveburieBomb = false;
        IsHasClearburieBomb = false;
        IsHasFreeMoveBomb = false;
        // Login resets also reset the room manager's login state and the team manager's play-again
        // info.
        if (isLoginReset)
        {
            roomMgr.ResetWhenLogin();
            FTeamPVEMgr.Instance.ResetPlayAgainTeamInfo();
        }
    }

    public void ClearLeaveMiddeList()
    {
        LeaveinMiddePlayerList.Clear();
    }

    public void AddLeaveMiddlist(UInt16 CharactorId)
    {
        if(!LeaveinMiddePlayerList.Contains(CharactorId))
        {
            LeaveinMiddePlayerList.Add(CharactorId);
        }
    }

    public bool IsPlayerLeaveinMiddle(UInt16 CharactorId)
    {
        return LeaveinMiddePlayerList.Contains(CharactorId);
    }

    public bool IsNowModeStandingMode()
    {
        // The sit room types (1v1, 2v2, 4v4) count as standing mode; every other room type,
        // including all active ones, does not.
        if(roomType == RoomType.ROOM_TYPE_2V2_SIT  ||
           roomType == RoomType.ROOM_TYPE_1V1_SIT  ||
            roomType == RoomType.ROOM_TYPE_4V4_SIT)
        {
            return true;
        }

        return false;
    }
    public bool IsNow1V1Mode()
    {
        if (roomType == RoomType.ROOM_TYPE_1V1_SIT || roomType == RoomType.ROOM_TYPE_1V1_ACTIVE)
        {
            return true;
        }
        return false;
    }

    public bool IsFreeMoveMode()
    {
        // Uses the numeric range from 1V1_ACTIVE to 5V5_ACTIVE, so any value declared between them
        // also counts; IsNowTypeFreeMove applies the same range to a raw int.
        if(roomType >= RoomType.ROOM_TYPE_1V1_ACTIVE && roomType <= RoomType.ROOM_TYPE_5V5_ACTIVE)
        {
            return true;
        }
        return false;
    }

    public static bool IsNowTypeFreeMove(int iroomtype)
    {
        if (iroomtype >= (int)RoomType.ROOM_TYPE_1V1_ACTIVE && iroomtype <= (int)RoomType.ROOM_TYPE_5V5_ACTIVE)
        {
            return true;
        }
        return false;
    }

    public static bool IsPVPMode(int iroomtype)
    {
        // Accepts the numeric range from 1V1_SIT to 5V5_ACTIVE, and 4V4_SIT by a separate check
        // that covers that type whether or not its value lies inside the range.
        if(iroomtype >= (int)RoomType.ROOM_TYPE_1V1_SIT && iroomtype <= (int)RoomType.ROOM_TYPE_5V5_ACTIVE)
        {
            return true;
        }
        if (iroomtype == (int)RoomType.ROOM_TYPE_4V4_SIT)
        {
            return true;
        }
        return false;
    }

    public static bool IsTeamPVEMode(int iroomtype)
    {
        return iroomtype == (int)RoomType.ROOM_TYPE_TEAMPVE;
    }

    public bool IsMassPlayerTeam()
    {
        // With the threshold of 4, only 4v4 sit and 5v5 active qualify, since
        // GetSingleMaxPlayerNum returns at most 3 for every other type.
        return GetPlayerCountPerTeam() >= MIN_PVP_PERSON_TEAMTIPS_NUM;
    }

    public int GetPlayerCountPerTeam()
    {
        return GetSingleMaxPlayerNum(roomType);
    }

    public int GetSingleMaxPlayerNum(RoomType type)
    {
        if (type == RoomType.ROOM_TYPE_1V1_SIT || type == RoomType.ROOM_TYPE_1V1_ACTIVE)
        {
            return 1;
        }
        if (type == RoomType.ROOM_TYPE_2V2_SIT || type == RoomType.ROOM_TYPE_2V2_ACTIVE)
        {
            return 2;
        }
        if (type == RoomType.ROOM_TYPE_3V3_ACTIVE)
        {
            return 3;
        }
        if (type == RoomType.ROOM_TYPE_5V5_ACTIVE)
        {
            return 5;
        }
        if (type == RoomType.ROOM_TYPE_4V4_SIT)
        {
            return 4;
        }
        // Any room type not listed, including team PVE, falls back to one player per team.
        return 1;
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // The only handled key has an empty case, so the event is received but changes nothing,
        // and false is always returned.
        switch (key)
        {
            case TeamPVEDefs.TeamPVE_Cancle_Match:
                {
                    break;
                }
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return (int)FPriorityType.PriorityType_NORMAL;
    }

    public void AttachEvent()
    {
        // Registers the ping-address response and mercenary-lineup notification handlers plus the
        // cancel-match listener; DetachEvent removes the same three, and the finalizer calls it.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_PING_ADDR_RES, HandlePVPMsg);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHANGE_PVPLANS_OPT_NTF, HandleChangeLansOptNotify);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TeamPVE_Cancle_Match);
    }

    public void DetachEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_PING_ADDR_RES, HandlePVPMsg);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CHANGE_PVPLANS_OPT_NTF, HandleChangeLansOptNotify);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TeamPVE_Cancle_Match);
    }

    public string GetBattleTypeNameByMode(int mode)
    {
        string str = string.Empty;
        // Modes 1 and 2 use one table template and modes 3 to 6 another, each filled with a
        // team-size label; any other mode returns the empty string.
        switch (mode)
        {
            case 1:
                str = string.Format(FTableMgr.Instance.GetPopMsgStr(157), "1V1");
                break;
            case 2:
                str = string.Format(FTableMgr.Instance.GetPopMsgStr(157), "2V2");
                break;
            case 3:
                str = string.Format(FTableMgr.Instance.GetPopMsgStr(158), "1V1");
                break;
            case 4:
                str = string.Format(FTableMgr.Instance.GetPopMsgStr(158), "2V2");
                break;
            case 5:
                str = string.Format(FTableMgr.Instance.GetPopMsgStr(158), "3V3");
                break;
            case 6:
                str = string.Format(FTableMgr.Instance.GetPopMsgStr(158), "5V5");
                break;
        }

        return str;
    }

    /// <summary>
    /// 获取PING服务器地址
    /// </summary>
    public void GetPVPPingAddress()
    {
        // Only sends the request; the reply arrives in HandlePVPMsg, which starts the UDP ping
        // that GetNetDelay reads.
        CSPingAddrReq msg = new CSPingAddrReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_PING_ADDR_REQ, msg);
    }

    /// <summary>
    /// PING服务器
    /// </summary>
    public bool HandlePVPMsg(UInt16 msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)MsgID.MSGID_PING_ADDR_RES)
        {
            CSPingAddrRes tdrRes = pkg.stPingAddrRes;
            string strAddr = FTableMgr.BytesToString(ref tdrRes.szAddr);
            string[] stringList = Regex.Split(strAddr, ":", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (stringList.Length < 3)
            {
                FDebug.LogError("HandlePVPMsg failed, url=" + strAddr + " is not invalid!");
                return false;
            }

            string s = stringList[1].Substring(2, stringList[1].Length - 2);
            int output = int.Parse(stringList[2]);
            {
                // Any running ping is terminated before the new one starts, so only one UDPPing
                // instance is kept.
                if (udpPing != null)
                {
                    udpPing.TerminateThread();
                    udpPing = null;
                }
                udpPing = new UDPPing(s, output);
                udpPing.Run();
            }

            return true;
        }
        return false;
    }

    public bool HandleChangeLansOptNotify(UInt16 msgID, ref CSMsgBody pkg)
    {
        CSPVPLansOptKOFChgNtf res = pkg.stPVPLansOptKOFChgNtf;
        if (res == null)
        {
            FFileLogger.Log("FFightPrepareKOF::HandleChangeLansOptNotify() res is null");
            return false;
        }

        // A negative error code is shown as a popup looked up by that code, but processing
        // continues and the rest of the notification is still applied.
        if (res.iEno < 0)
        {
            FDebug.Log("KOF change lansquenet or weapon error, error num:" + res.iEno);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(res.iEno), 2.0f, 0, 0);
        }
        // The storage module's lineup size comes from this notification and bounds the lineup copy
        // further down.
        StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT = res.iPVPLansCount;

        freeLansList = res.astLmtTimeFreeDetail;
        int freeListLength = freeLansList != null ? freeLansList.Length : 0;
        // Clamps the free-mercenary count to the reported count, the 16-slot lastFreeLansList and
        // the actual array length, and to at least 0. E.g. reported 20 with an 18-element array
        // gives 16; a null array gives 0.
        freeLansCount = Math.Max(0, Math.Min(res.iLmtTimeFreeCnt, Math.Min(lastFreeLansList.Length, freeListLength)));
        kofSubWeaponID = res.stCurPVPLansOptKOF.iSubWeaponID;
        // cachedLansCount remembers how many slots held built data before freeLansData is grown,
        // so the slots added next are known to be blank.
        int cachedLansCount = freeLansData.Count;
        while (freeLansData.Count < freeLansCount)
        {
            freeLansData.Add(new FTempLansquenetData());
        }
        for (int i = 0; i < freeLansCount; i++)
        {
            // A slot is kept when it already held data and its mercenary id matches last time. The
            // cachedLansCount test matters because lastFreeLansList keeps ids past the current
            // count while freeLansData was trimmed: counts 3, then 1, then 3 with the same ids
            // give cachedLansCount 1, so slots 1 and 2 are rebuilt instead of left blank.
            if (i < cachedLansCount && lastFreeLansList[i] != null && lastFreeLansList[i].iLansID == freeLansList[i].iLansID)
            {
                continue;
            }
            // New data takes quality and level from the item rev table and the display name from
            // the mercenary base table, sets every equipment part to the same level, then computes
            // attributes.
            FTempLansquenetData data = new FTempLansquenetData();
            tdrStruct.ResItemRevInfo itemData = FTableMgr.Instance.itemIDRevTable.FindRecord(freeLansList[i].iRevID);
            tdrStruct.ResLansquenetBase baseData = FTableMgr.Instance.lansquenetBaseTable.FindRecord(freeLansList[i].iResID);
            data.roleName = baseData.szDisplayName;
            data.lansquenetGID = freeLansList[i].iLansID;
            data.resId = freeLansList[i].iResID;
            data.quality = itemData.iQuality;
            data.level = itemData.iLevel;
            for (int j = 0; j < data.equipmentLevel.Length; j++)
            {
                data.equipmentLevel[j] = itemData.iPartOrAttrLevel;
            }
            data.attrCalculator.CalcuLansquenet(data);
            freeLansData[i] = data;
        }
        // Records this notification's ids and remaining times for the next comparison; entries
        // past freeLansCount are left as they were.
        for (int i = 0; i < freeLansCount; i++)
        {
            if (lastFreeLansList[i] == null)
            {
                lastFreeLansList[i] = new LmtTimeFreeLans();
            }
            lastFreeLansList[i].iLansID = freeLansList[i].iLansID;
            lastFreeLansList[i].iLeftTime = freeLansList[i].iLeftTime;
        }
        // Trims extra slots so freeLansData stays index-aligned with freeLansList, which
        // findLansData relies on.
        while (freeLansData.Count > freeLansCount)
        {
            freeLansData.RemoveAt(freeLansCount);
        }
        LansOptKOFBrief[] tokenList = res.stCurPVPLansOptKOF.astLansOptKOFList;
        // Copies into the existing tokenSoldier objects, bounded by the message list, the storage
        // maximum and tokenSoldier.Count, so extra entries are ignored and uncovered slots keep
        // old values.
        for (int i = 0; i < tokenList.Length && i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT && i < tokenSoldier.Count; i++)
        {
            tokenSoldier[i].iLansID = tokenList[i].iLansID;
            tokenSoldier[i].iLansWeaponID = tokenList[i].iLansWeaponID;
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_KOF_Cfg_Update, null);
        // Returns false after a full update too, as on every path of this handler.
        return false;
    }

    public List<LansOptKOFBrief> tokenSoldier = new List<LansOptKOFBrief>();            //当前选择出战佣兵
    /// <summary>
    /// Fixed 16 slots; its length caps freeLansCount, and entries stay null until first filled.
    /// </summary>
    public LmtTimeFreeLans[] lastFreeLansList = new LmtTimeFreeLans[16];                         //上次限时免费佣兵列表
    public List<FTempLansquenetData> freeLansData = new List<FTempLansquenetData>();    //限时免费佣兵数据

    public FTempLansquenetData findLansData(int lansGID)
    {
        // Looks in the player's own mercenaries first, then in the limited-time free list by id;
        // with freeLansCount 0 the free loop never touches freeLansList, even when null.
        FTempLansquenetData data = FLansquenetManager.Instance.FindLansquenetData(lansGID);
        if (data == null)
        {
            for (int i = 0; i < freeLansCount; i++)
            {
                if (freeLansList[i].iLansID == lansGID)
                {
                    return freeLansData[i];
                }
            }
            return null;
        }
        return data;
    }

    public FTempLansquenetData findFreeData(int lansResId)
    {
        // Searches free data by resource id rather than mercenary id and returns the first match.
        for (int i = 0; i < freeLansCount; i++)
        {
            if (freeLansData[i].resId == lansResId)
            {
                return freeLansData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Set only by HandleChangeLansOptNotify; it bounds every loop over freeLansList and
    /// freeLansData.
    /// </summary>
    public int freeLansCount;
    public LmtTimeFreeLans[] freeLansList;
    public int kofSubWeaponID;
    public int moveDropMsgTime;
    public float standFireTIme;
    public float shotMinTime;
    public float moveMinTime;
    public float buffmoveTime;

    public int GetNetDelay()
    {
        // With the flag left at false, the reported delay is the lower of UDP ping and server
        // delay.
        if (!DISABLE_NET_PING_DISPLAY_OPTIMIZE)
        {
            return GetUdpAndSvrMinNetDelay();
        }

        // 2000 marks no UDP reading; UDP ping is used when enabled and present, and a value of
        // 2000 or more falls back to the match connection's delay when it is connected, otherwise
        // to the lobby connection's.
        int time = 2000;
        if (!FGlobalMiscData.Instance.IsDisableUDPPPing && udpPing != null)
        {
            time = (int)udpPing.GetPing();
        }
        if (time >= 2000)
        {
            if (FMatchMsgManager.Instance != null && FGameRoot.Instance.matchGCPConnection.GetNetState() == NetState.Connected)
            {
                time = FMatchMsgManager.Instance.GetNetDelay();
            }
            else
            {
                time = FNetMsgManager.Instance.GetNetDelay();
            }
        }
        return time;
    }

    public int GetUdpAndSvrMinNetDelay()
    {
        int time = 2000;
        int svrTime = 2000;
        if (!FGlobalMiscData.Instance.IsDisableUDPPPing && udpPing != null)
        {
            time = (int)udpPing.GetPing();
        }
        if (FMatchMsgManager.Instance != null && FGameRoot.Instance.matchGCPConnection.GetNetState() == NetState.Connected)
        {
            svrTime = FMatchMsgManager.Instance.GetNetDelay();
        }
        else
        {
            svrTime = FNetMsgManager.Instance.GetNetDelay();
        }
        // The server side is always replaced by a reading, so the result never exceeds the server
        // delay. E.g. UDP 80 and server 120 give 80; no UDP ping and server 150 give 150.
        return Mathf.Min(time, svrTime);
    }

    public void LogTime(string content)
    {
        // Appends the current system time in milliseconds to the text before writing it to the
        // file log.
        long nTickSec = ApplicationEX.GetCurrnSystemMillisecond();
        string contentLog = content + " now time" + nTickSec.ToString();
        FFileLogger.Log(contentLog);
    }

    public void ShowPVPPop()
    {
        FPopMsgMgr.Instance.Show(5f, FTableMgr.Instance.GetPopMsgStr(159), null, false);
    }

    public bool IsUnlockPVP()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            return false;
        }

        return true;
    }

    public void Update()
    {
        // Forwards a tick to the room and join managers; nothing here updates unless a caller
        // invokes this.
        if(roomMgr != null)
        {
            roomMgr.Update();
        }
        if(JoinManager != null)
        {
            JoinManager.Update();
        }
    }

    /// <summary>
    /// Bomb-state flags start false in the constructor and are cleared again by ResetPvpData.
    /// </summary>
    public bool IsHasFreeMoveburieBomb;
    public bool IsHasClearburieBomb;
    public bool IsHasFreeMoveBomb;
    public FPlayerPawn nowClearBombPawn;
    public FPlayerPawn buriedBombPawn;
    public int BombTeamNum;   //记录准备安装炸弹的队伍号
    public int LastChooseIndex;         //通知里选出的队伍号
    public bool IsDisableExplosion;
    public bool IsDisableNewMoveMode;
    public bool IsDisableKOF;
    public bool IsOpenFreeMove5V5()
    {
        // Returns the inverse of the global function-lock check for id 2; IsOpenObMode does the
        // same for id 27.
        if (FGlobalMiscData.Instance.CheckFuncLock(2) == true)
        {
            return false;
        }
        return true;
    }

    public bool IsOpenObMode()
    {
        if (FGlobalMiscData.Instance.CheckFuncLock(27) == true)
        {
            return false;
        }
        return true;
    }

    public void SortPlayerScoreList()
    {
        playerScoreList.Sort(new Comparison<PlayerScoreData>(ComparePlayerScoreData));
    }

    private int ComparePlayerScoreData(PlayerScoreData a, PlayerScoreData b)
    {
        // Orders by more kills first, then fewer deaths, then larger role id. E.g. (5 kills, 2
        // deaths) precedes (5 kills, 3 deaths), which precedes (4 kills, 0 deaths).
        if (a.KillCount > b.KillCount)
        {
            return -1;
        }
        if (a.KillCount < b.KillCount)
        {
            return 1;
        }
        //得分相同时，死亡数少的排在前面
        if (a.DeathCount > b.DeathCount)
        {
            return 1;
        }
        if (a.DeathCount < b.DeathCount)
        {
            return -1;
        }
        // The role id tie-break gives a definite order for equal kills and deaths; only identical
        // role ids compare equal.
        if (a.roleId > b.roleId)
        {
            return -1;
        }
        if (a.roleId < b.roleId)
        {
            return 1;
        }
        return 0;
    }

    public bool isUpFirstClass()
    {
        // False when result data is missing or the military rank level is below 1, true otherwise.
        if(ResultMgr == null)
        {
            return false;
        }
        if(ResultMgr.BaseData == null)
        {
            return false;
        }
        if(ResultMgr.BaseData.iMilitaryRankLevel < 1)
        {
            return false;
        }

        return true;
    }

    public bool IsSinglePlayer()
    {
        // Counts as single only for online net mode outside manual rooms and team mode; offline
        // play returns false.
        if (roomMgr.IsInManualRoom())
        {
            return false;
        }
        if(FTeamPVEMgr.Instance.IsInTeamMode())
        {
            return false;
        }
        if(pvpNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        {
            return true;
        }
        return false;
    }

    public CSMatchPlayerData GetNowLookPlayerData()
    {
        // Returns the player matching lookRoleId; if none matches, the first player becomes the
        // watched one and lookRoleId is updated so later calls return the same player. An empty
        // list returns null and leaves lookRoleId unchanged.
        for (int i = 0; i < teamPlayerList.Count; i++)
        {
            if (teamPlayerList[i].ullRoleID == Instance.lookRoleId)
            {
                return teamPlayerList[i];
            }
        }
        if (teamPlayerList.Count == 0)
        {
            return null;
        }
        Instance.lookRoleId = teamPlayerList[0].ullRoleID;
        return teamPlayerList[0];
    }

    public bool IsObMode()
    {
        return RoomMgr.IsObserver();
    }

    public int GetObserverAvaterId()
    {
        // Manual rooms read the room manager's watched player, other rooms the match list; 0 when
        // no watched player is found.
        if (RoomMgr.IsInManualRoom())
        {
            CSRoomPlayerData data = RoomMgr.GetNowLookPlayerData();
            if (data != null)
            {
                return data.stRoleInfo.iAvatarResId;
            }
        }
        else
        {
            CSMatchPlayerData data = GetNowLookPlayerData();
            if (data != null)
            {
                return data.stRoleInfo.iAvatarResId;
            }
        }
        return 0;
    }

    public bool IsBombSkill(int skillid)
    {
        return (skillid == (int)FBulletCommandType.INSTALL_BOMB || skillid == (int)FBulletCommandType.CLEAR_BORMB);
    }

    public bool IsHappyMode()
    {
        // Big-head, get-res, mercenary KOF and select-mercenary PK count here; each check already
        // returns false outside PVP mode.
        if (IsBigHeadMode() || IsGetResMode() || IsLansquenetKOF()
        ||IsSelectLansPK())
        {
            return true;
        }
        return false;
    }

    public string GetModeName()
    {
        // Sub-modes only refine the name in standing room types; in other room types only blast
        // mode gets its own name, and everything else shares one generic entry.
        if (IsNowModeStandingMode())
        {
            if (IsLansquenetKOF())
            {
                return FTableMgr.Instance.GetPopMsgStr(700558);
            }
            if (IsBigHeadMode())
            {
                return FTableMgr.Instance.GetPopMsgStr(700620);
            }
            if(IsGetResMode())
            {
                return FTableMgr.Instance.GetPopMsgStr(700621);
            }
            if(IsSelectLansPK())
            {
                return FTableMgr.Instance.GetPopMsgStr(700622);
            }
            return FTableMgr.Instance.GetPopMsgStr(700559);
        }
        if (IsBlastMode())
        {
            return FTableMgr.Instance.GetPopMsgStr(700560);
        }
        return FTableMgr.Instance.GetPopMsgStr(700561);
    }

    public bool IsBigHeadMode()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        return matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_BIYEAH_VERSUS_MODE;
    }

    public bool IsGetResMode()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        return matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_MR_POCESSOR;
    }

    public bool IsLansquenetPK()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        // Broader than the single-subtype checks: it includes the KOF, lineup-switch and
        // select-mercenary subtypes that IsLansquenetKOF, IsPKWithLans and IsSelectLansPK test one
        // at a time.
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_LANSQUENET || matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_LANSQUENET_SMALLHEAD
           || matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_SELECT_LANSQUENET_SMALLHEAD)
        {
            return true;
        }
        return false;
    }

    public bool IsLansquenetKOF()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_LANSQUENET)
         {
             return true;
         }

        return false;
    }

    public bool IsSelectLansPK()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_SELECT_LANSQUENET_SMALLHEAD)
        {
            return true;
        }

        return false;
    }

    public bool IsBlastMode()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_BOOME)
        {
            return true;
        }
        return false;
    }

    public bool IsPKWithLans()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_LANSQUENET_SMALLHEAD)
        {
            return true;
        }
        return false;
    }

    public bool IsPVPTrainMode()
    {
        // Unlike the sub-mode checks above, this and CanSwitchLansquenet test matchSubType without
        // requiring PVP game mode.
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_TRAIN
          || matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_TRAIN_MASS_FREE_CASUAL
           || matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_TRAIN_FREE_CASUAL)
        {
            return true;
        }
        return false;
    }

    public bool CanSwitchLansquenet()
    {
        if (matchSubType == PVPMatchSubType.PVP_MATCH_SUBTYPE_LANSQUENET_SMALLHEAD)
        {
            return true;
        }
        return false;
    }

    public bool IsNewMove()
    {
        return !IsDisableNewMoveMode;
    }

    public int GetSendMatchNetDelay()
    {
        int delay = 0;
        // Prefers the last match's average delay when it is positive; zero or a negative value
        // falls back to the lobby connection delay.
        int matchDelay = FMatchMsgManager.Instance.GetLastMatchAvgDelay();
        if (matchDelay > 0)
        {
            delay = matchDelay;
        }
        else
        {
            delay = FNetMsgManager.Instance.GetNetDelay();
        }
        return delay;
    }

    public bool IsMaxKill(UInt16 charactorID)
    {
        UInt16 maxCharacID = 0;
        int maxKill = 0;
        for (int i = 0, iMax = playerScoreList.Count; i < iMax; ++i)
        {
            PlayerScoreData tempScoreData = playerScoreList[i];
            // A row replaces the current best on strictly more kills, or on equal kills when it is
            // the queried character, so ties go to the queried id. E.g. A 3, B 3: querying either
            // gives true. With all kills at 0, a listed queried character returns true; an
            // unlisted one only if its id is 0.
            if (tempScoreData.KillCount > maxKill || (charactorID == tempScoreData.CharactorId && tempScoreData.KillCount == maxKill))
            {
                maxCharacID = tempScoreData.CharactorId;
                maxKill = tempScoreData.KillCount;
            }
        }
        return charactorID == maxCharacID;
    }

    public bool IsMaxResPoint(UInt16 charactorID)
    {
        UInt16 maxCharacID = 0;
        int maxResPoint = 0;
        for (int i = 0, iMax = playerScoreList.Count; i < iMax; ++i)
        {
            PlayerScoreData tempScoreData = playerScoreList[i];
            // Same tie rule as IsMaxKill, applied to GetResPoint.
            if (tempScoreData.GetResPoint > maxResPoint || (charactorID == tempScoreData.CharactorId && tempScoreData.GetResPoint == maxResPoint ))
            {
                maxCharacID = tempScoreData.CharactorId;
                maxResPoint = tempScoreData.GetResPoint;
            }
        }
        return charactorID == maxCharacID;
    }
}
