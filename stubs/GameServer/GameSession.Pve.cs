// Stands in for the game's server: the answers to PVE levels, challenge, expedition, alarm and bounty.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    private static readonly Random random = new Random();
    /// <summary>The level types (ResSubLevelDesc.iLevelType) of a challenge's battle and award levels.</summary>
    private const int LEVEL_TYPE_CHALLENGE = 3;
    private const int LEVEL_TYPE_AWARD = 4;

    private bool HandlePveRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_GAME_START_REQ:
                HandleGameStart(body.stGameStartReq, seq);
                return true;
            case MsgID.MSGID_GAME_END_REQ:
                HandleGameEnd(body.stGameEndReq, seq);
                return true;
            case MsgID.MSGID_PLAYER_RECORD_REPORT:
                // A report of what the player did wants no answer, and nothing here reads it.
                return true;
            case MsgID.MSGID_QUERY_LEVELID_FORBIDDEN_REQ:
                HandleLevelForbidden(seq);
                return true;
            case MsgID.MSGID_CHLG_REQ:
                HandleChlg(body.stChlgReq, seq);
                return true;
            case MsgID.MSGID_NEW_CHLG_REQ:
                HandleNewChlg(body.stNewChlgReq, seq);
                return true;
            case MsgID.MSGID_CRUSADE_REQ:
                HandleCrusade(body.stCrusadeReq, seq);
                return true;
            case MsgID.MSGID_ALARM_GETINFO_REQ:
                HandleAlarmGetInfo(seq);
                return true;
            case MsgID.MSGID_ALARM_ACCEPT_REQ:
                HandleAlarmAccept(body.stAlarmAcceptReq, seq);
                return true;
            case MsgID.MSGID_BET_SOLO_CFG_REQ:
                HandleBetSoloCfg(seq);
                return true;
            case MsgID.MSGID_BET_SOLO_DETAIL_REQ:
                HandleBetSoloDetail(seq);
                return true;
            case MsgID.MSGID_BET_SOLO_MATCH_REQ:
                HandleBetSoloMatch(body.stBetSoloMatchReq, seq);
                return true;
            case MsgID.MSGID_BET_SOLO_CANCEL_MATCH_REQ:
                HandleBetSoloCancel(seq);
                return true;
            case MsgID.MSGID_FRIENDS_LEVEL_REQ:
                HandleFriendsLevel(body.stFriendsLevelListReq, seq);
                return true;
        }
        return false;
    }

    private static ResSubLevelDesc SubLevel(int levelID)
    {
        return GameServer.Table<ResSubLevelDesc>("ResSubLevelDesc").Find(x => x.iID == levelID);
    }

    private static int GlobalCfg(int id)
    {
        ResGlobalCfg cfg = GameServer.Table<ResGlobalCfg>("ResGlobalCfg").Find(x => x.iId == id);
        return cfg == null ? 0 : cfg.iValue;
    }

    /// <summary>
    /// Whether the level is open to the role: its required level passed, and the stars and the
    /// role level it asks for reached.
    /// </summary>
    private int LevelLock(ResSubLevelDesc level)
    {
        if (!account.HasPassed(level.iRequireSublevelId))
        {
            return (int)PveErrorReasonDef.PVE_ERR_LEVEL_LOCKED;
        }
        if (account.TotalStars() < level.iRequireStarCnt)
        {
            return (int)PveErrorReasonDef.PVE_ERR_LOCKED_STAR_CNT;
        }
        if ((account.MainRole == null ? 0 : account.MainRole.iLevel) < level.iRequireLevel)
        {
            return (int)PveErrorReasonDef.PVE_ERR_LOCKED_PLAYER_LEVEL;
        }
        return 0;
    }

    /// <summary>
    /// The play list the client starts with must be the role's: the main role with the weapons it
    /// holds.
    /// </summary>
    private bool IsOwnPlayList(PlayListDetail main)
    {
        return main != null && account.PlayList.Count > 0 && account.PlayList[0].iRoleID == main.iRoleID
            && account.PlayList[0].iMainHandID == main.iMainHandID;
    }

    /// <summary>
    /// Takes vigor and tells the client how much is left.
    /// </summary>
    private bool SpendVigor(int cost)
    {
        if (account.Vigor < cost)
        {
            return false;
        }
        account.Vigor -= cost;
        CSVigorChangeRsp vigor = new CSVigorChangeRsp();
        vigor.iCurrentPoints = account.Vigor;
        vigor.iMaxPointCount = GuestAccount.MAX_VIGOR;
        Send((ushort)MsgID.MSGID_VIGOR_CHANGE, 0, vigor);
        return true;
    }

    /// <summary>
    /// Keeps the level the role is now playing until its end, under a new battle id.
    /// </summary>
    private ulong BeginBattle(int levelID)
    {
        account.BattleLevelID = levelID;
        account.BattleID = (ulong)random.Next(1, int.MaxValue);
        return account.BattleID;
    }

    /// <summary>
    /// A level starts when it exists, is a plain level, is unlocked, has plays left today and the
    /// role has the vigor it costs; the vigor is taken and the battle kept until its end.
    /// </summary>
    private void HandleGameStart(CSGameStartReq req, uint seq)
    {
        CSGameStartRsp rsp = new CSGameStartRsp();
        lock (account)
        {
            ResSubLevelDesc level = SubLevel(req.iLevelId);
            int times;
            account.LevelTimes.TryGetValue(req.iLevelId, out times);
            if (level == null || level.iLevelType == LEVEL_TYPE_CHALLENGE || level.iLevelType == LEVEL_TYPE_AWARD)
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_LEVEL_CFG;
            }
            else if (level.iIsServerForbid != 0)
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_LEVEL_SERVER_FORBIT;
            }
            else if ((rsp.iEno = LevelLock(level)) != 0)
            {
            }
            else if (req.iPlayListCount < 1 || !IsOwnPlayList(req.astPlayList[0]))
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_PLAYERLIST;
            }
            else if (level.iTimesLimit > 0 && times >= level.iTimesLimit)
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_RAIDS_PVE_TIMES_NOT_ENOUGH;
            }
            else if (!SpendVigor(level.iCost))
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_VIGOR_NO_ENOUGH;
            }
            else
            {
                rsp.ullTCPSequency = BeginBattle(level.iID);
            }
        }
        server.Log("game start of level " + req.iLevelId + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_GAME_START_RSP, seq, rsp);
    }

    /// <summary>
    /// Ends the level the role started. A passed level is kept in the role's records (stars and
    /// best score only go up) and gives the level's reward: each award package's loot and the
    /// gold picked up, up to the level's gold limit.
    /// </summary>
    private void HandleGameEnd(CSGameEndReq req, uint seq)
    {
        CSGameEndRsp rsp = new CSGameEndRsp();
        lock (account)
        {
            BattleBrief brief = req.stBattleBrief;
            ResSubLevelDesc level = SubLevel(brief.iLevelId);
            if (level == null || account.BattleLevelID != brief.iLevelId)
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_LEVEL_ID_NOT_MATCH_SVR;
            }
            else
            {
                account.BattleLevelID = 0;
                if (brief.bPass != 0)
                {
                    LevelScore score;
                    if (!account.LevelScores.TryGetValue(level.iID, out score))
                    {
                        score = new LevelScore();
                        score.iLevelId = level.iID;
                        account.LevelScores.Add(level.iID, score);
                    }
                    score.chPass = 1;
                    score.chStar |= (sbyte)((1 << Math.Min((int)brief.bStar, 3)) - 1);
                    score.iHighScore = Math.Max(score.iHighScore, brief.iScore);
                    int times;
                    account.LevelTimes.TryGetValue(level.iID, out times);
                    account.LevelTimes[level.iID] = times + 1;
                    foreach (int package in new int[] { level.iAwardPkg1, level.iAwardPkg2, level.iAwardPkg3, level.iAwardPkg4, level.iAwardPkg5, level.iAwardPkg6 })
                    {
                        foreach (ResLootEntry loot in GameServer.Table<ResLootEntry>("ResLootEntry").FindAll(x => x.iLootId == package && package != 0))
                        {
                            if (random.Next(protocolMacros.DENOMINATOR_10000) < loot.dwChance)
                            {
                                Reward(rsp, loot.iItemId, random.Next(loot.iMin, Math.Max(loot.iMin, loot.iMax) + 1));
                            }
                        }
                    }
                    Reward(rsp, GameServer.GOLD_RESID, Math.Min(Math.Max(brief.iGold, 0), level.stScoreAndMoney.iMoneyUpLimit));
                }
            }
        }
        server.Log("game end of level " + req.stBattleBrief.iLevelId + ": " + rsp.iEno + ", " + rsp.chRewardCnt + " rewards");
        Send((ushort)MsgID.MSGID_GAME_END_RSP, seq, rsp);
    }

    /// <summary>
    /// Gives the role count of an item and lists it in the answer.
    /// </summary>
    private void Reward(CSGameEndRsp rsp, int resID, int count)
    {
        if (count <= 0 || rsp.chRewardCnt >= rsp.astRewards.Length)
        {
            return;
        }
        Give(resID, count);
        CSItemEntry entry = rsp.astRewards[rsp.chRewardCnt++];
        entry.iResId = resID;
        entry.nCnt = (short)Math.Min(count, short.MaxValue);
    }

    /// <summary>
    /// The levels the server keeps closed: those whose record says so.
    /// </summary>
    private void HandleLevelForbidden(uint seq)
    {
        CSQueryLevelIdForbiddenRsp rsp = new CSQueryLevelIdForbiddenRsp();
        foreach (ResSubLevelDesc level in GameServer.Table<ResSubLevelDesc>("ResSubLevelDesc"))
        {
            if (level.iIsServerForbid != 0 && rsp.iLevelCount < rsp.LevelForbiddenList.Length)
            {
                rsp.LevelForbiddenList[rsp.iLevelCount++] = level.iID;
            }
        }
        Send((ushort)MsgID.MSGID_QUERY_LEVELID_FORBIDDEN_RSP, seq, rsp);
    }

    /// <summary>
    /// The level records in one section of the role and of its friends.
    /// </summary>
    private void HandleFriendsLevel(CSFriendsLevelListReq req, uint seq)
    {
        CSFriendsLevelListRsp rsp = new CSFriendsLevelListRsp();
        rsp.iSectionId = req.iSectionId;
        List<GuestAccount> roles = new List<GuestAccount>();
        roles.Add(account);
        lock (account)
        {
            foreach (ulong friend in account.Friends)
            {
                roles.Add(server.AccountOfRole(friend));
            }
        }
        foreach (GuestAccount role in roles)
        {
            if (role == null || rsp.iRoleNum >= rsp.astRoleLevelNode.Length)
            {
                continue;
            }
            RoleLevelNode node = rsp.astRoleLevelNode[rsp.iRoleNum++];
            node.ullGID = role.RoleGID;
            lock (role)
            {
                foreach (LevelScore score in role.LevelScores.Values)
                {
                    if (score.iLevelId / 1000 == req.iSectionId)
                    {
                        node.stRoleLevelScore.astLeves[node.stRoleLevelScore.nCnt++] = score;
                    }
                }
            }
        }
        Send((ushort)MsgID.MSGID_FRIENDS_LEVEL_RSP, seq, rsp);
    }
}
