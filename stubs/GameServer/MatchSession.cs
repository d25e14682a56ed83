// Stands in for one client's match connection on the match server: the handshake, the join and the leave of the room the game server placed the role in, heartbeats, and in-match messages relayed to the room's other players. Frames as on the game server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using protocol;
using tsf4g_tdr_csharp;

/// <summary>
/// The first frame names the account (open id and access token as UTF-8 lines), as on the game
/// server; each later one is a CSPKG. The role is the one the handshake names, which must be the
/// account's own.
/// </summary>
public partial class MatchSession
{
    /// <summary>
    /// Elo, ladder exp and PVP money a win gives; a loss takes the Elo (down to 0) and gives the
    /// participation money. The military rank exp is the rank table's (GuestAccount.MatchRankExp).
    /// </summary>
    public const int WIN_ELO = 20, WIN_LADDER_EXP = 10, WIN_MONEY = 20, LOSS_MONEY = 5;
    /// <summary>
    /// The answer to a player coming back to a match that is over (the client's
    /// MATCH_ERROR_CODE.MATCH_ERR_ROOM_TIMEOUT).
    /// </summary>
    private const int MATCH_ERR_ROOM_TIMEOUT = -11402;

    private readonly MatchServer match;
    private readonly PacketStream stream;
    private Thread thread;
    private GuestAccount account;
    private ulong role;
    private MatchRoom room;
    private ushort characterID;
    private CSMatchPlayerData playerData;

    public MatchSession(MatchServer match, Socket socket)
    {
        this.match = match;
        stream = new PacketStream(socket);
    }

    public void Start()
    {
        thread = new Thread(Run);
        thread.IsBackground = true;
        thread.Name = "MatchSession";
        thread.Start();
    }

    public void Close()
    {
        stream.Close();
        thread.Join();
    }

    private void Run()
    {
        try
        {
            byte[] frame = stream.ReadFrame();
            if (frame == null)
            {
                return;
            }
            account = match.Server.GetAccount(Encoding.UTF8.GetString(frame).Split('\n')[0]);
            while ((frame = stream.ReadFrame()) != null)
            {
                Handle(frame);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (Exception e)
        {
            match.Server.Log("match connection closed: " + e.Message);
        }
        finally
        {
            stream.Close();
            QuitCustomRoom();
            // A player whose connection drops leaves its match, but for a team PVE match under
            // way: the player keeps its place there and may come back to it.
            if (room != null && !(room.IsTeamPVE && room.Started))
            {
                Leave();
            }
            match.Closed(this);
        }
    }

    private void Handle(byte[] frame)
    {
        ushort msgID;
        uint seq;
        CSMsgBody body = stream.Unpack(frame, out msgID, out seq);
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_PVPSVR_HAND_SHAKE_REQ:
                HandShake(body.stPvpSvrHandShakeReq, seq);
                break;
            case MsgID.MSGID_HEART_BEAT_REQ:
                CSHeartBeatRes beat = new CSHeartBeatRes();
                beat.dwClientTime = body.stHeartBeatReq.dwClientTime;
                beat.dwSvrTime = GameServer.Now();
                Send((ushort)MsgID.MSGID_HEART_BEAT_RES, seq, beat);
                break;
            case MsgID.MSGID_MATCH_REQ:
                HandleMatch(body.stMatchReq, seq);
                break;
            case MsgID.MSGID_ROOM_OP_REQ:
                if (!HandleRoomRequest(msgID, body, seq))
                {
                    goto default;
                }
                break;
            case MsgID.MsgID_LOGIN:
                Login(seq);
                break;
            case MsgID.MsgID_RECONNECT_REQ:
                if (body.stReconnectReq.chOperation != (sbyte)ReconnectOpType.ReconnectOpType_MultiPveRelay)
                {
                    goto default;
                }
                ComeBack(body.stReconnectReq.stReconnectDataReq.stMultiPveRelayReq, seq);
                break;
            default:
                match.Server.Log("match server: no answer to " + (MsgID)msgID);
                break;
        }
    }

    /// <summary>
    /// The role must be the account's; it plays in the room it has a place in, if any (one in
    /// none lists, makes and joins custom rooms). The answer also carries the match timings the
    /// client checks its moves and shots against.
    /// </summary>
    private void HandShake(CSPvpSvrHandShakeReq req, uint seq)
    {
        CSPvpSvrHandShakeRsp rsp = new CSPvpSvrHandShakeRsp();
        rsp.dwSeq = seq;
        MatchRoom placed = match.RoomOf(req.ullRoleID);
        if (account == null || req.ullRoleID == 0 || req.ullRoleID != account.RoleGID)
        {
            rsp.iEno = protocolMacros.PVP_ENO_INVALID_ROLE;
        }
        else
        {
            role = req.ullRoleID;
            room = placed;
            rsp.nMoveDropMsgTime = 500;
            rsp.nStandFireTime = 300;
            rsp.nShotMinTime = 100;
            rsp.nMoveMinTime = 100;
            rsp.nBuffMoveTime = 100;
        }
        Send((ushort)MsgID.MSGID_PVPSVR_HAND_SHAKE_RSP, seq, rsp);
    }

    /// <summary>
    /// A player coming back to its team PVE match signs in on a new connection instead of the
    /// handshake: the role is the account's, in the room it has a place in.
    /// </summary>
    private void Login(uint seq)
    {
        CSLoginRes res = new CSLoginRes();
        res.dwSeq = seq;
        res.nEno = (short)(account != null && account.HasRole ? ErrorCode.ERR_SUCCESS : ErrorCode.RC_NO_ROLEINDB);
        res.stResult.construct(res.nEno);
        if (res.nEno == (short)ErrorCode.ERR_SUCCESS)
        {
            role = account.RoleGID;
            room = match.RoomOf(role);
        }
        else
        {
            res.stResult.stLoginError.iReason = res.nEno;
        }
        Send((ushort)MsgID.MsgID_LOGIN_RES, seq, res);
    }

    /// <summary>
    /// The player back in its match under way takes its place again and is told where the match
    /// stands: the team's level, its side and its own character id, the time left and the team's
    /// places; a match it no longer plays in is over for it (the client's
    /// MATCH_ERROR_CODE.MATCH_ERR_ROOM_TIMEOUT).
    /// </summary>
    private void ComeBack(CSMultiPveRelayReq req, uint seq)
    {
        MatchSession before = room != null && room.RoomID == req.ullRoomID ? match.Rejoin(room, role, this) : null;
        if (before == null)
        {
            CSReconnectRsp over = new CSReconnectRsp();
            over.chOperation = (sbyte)ReconnectOpType.ReconnectOpType_MultiPveRelayRsp;
            over.iEno = MATCH_ERR_ROOM_TIMEOUT;
            Send((ushort)MsgID.MsgID_RECONNECT_RSP, seq, over);
            return;
        }
        characterID = before.characterID;
        playerData = before.playerData;
        CSReconnectNotify notify = new CSReconnectNotify();
        notify.chOperation = (sbyte)ReconnectOpType.ReconnectOpType_MultiPveRelayRsp;
        CSMultiPveRelayRsp rsp = (CSMultiPveRelayRsp)notify.stReconnectDataNotify.select(notify.chOperation);
        rsp.iMapID = room.MapID;
        rsp.wCharacterId = characterID;
        rsp.iTeamNum = playerData.iTeamNum;
        rsp.iCountDownTime = Math.Max(0, MatchServer.MATCH_DURATION - (int)(GameServer.Now() - room.StartTime));
        rsp.wPlayerSpeedRate = 100;
        List<MatchSession> players = match.Others(room, 0);
        rsp.iPlayerCount = Math.Min(players.Count, rsp.astTeamCoverInfoList.Length);
        for (int i = 0; i < rsp.iPlayerCount; i++)
        {
            rsp.astTeamCoverInfoList[i].wCharacterId = players[i].characterID;
            rsp.astTeamCoverInfoList[i].iCoverID = players[i].playerData.iCoverId;
            rsp.astTeamCoverInfoList[i].ullRoleID = players[i].role;
            rsp.astTeamCoverInfoList[i].szName = players[i].playerData.szPlayerName;
        }
        Send((ushort)MsgID.MsgID_RECONNECT, seq, notify);
    }

    private void HandleMatch(CSMatchReq req, uint seq)
    {
        if (room == null)
        {
            CSMatchRes refused = new CSMatchRes();
            refused.iEno = protocolMacros.PVP_ENO_NO_ROOM;
            refused.chOperation = req.chOperation;
            refused.stMatchCommon.wCharacterId = req.stMatchCommon.wCharacterId;
            Send((ushort)MsgID.MSGID_MATCH_RES, seq, refused);
            return;
        }
        switch ((MatchOpType)req.chOperation)
        {
            case MatchOpType.MATCH_OP_JOIN:
                Join(req.stMatchDataReq.stJoinMatchReq, seq);
                break;
            case MatchOpType.MATCH_OP_LEAVE:
                CSMatchRes res = new CSMatchRes();
                res.chOperation = req.chOperation;
                res.stMatchCommon.wCharacterId = characterID;
                res.stMatchDataRes.select(req.chOperation);
                Send((ushort)MsgID.MSGID_MATCH_RES, seq, res);
                Leave();
                break;
            default:
                Relay(req);
                break;
        }
    }

    /// <summary>
    /// The player joins its room as the player data it sends, with the character id, team side and
    /// cover the room gives it; every player of the room learns the room's players, and the match
    /// starts when all have joined.
    /// </summary>
    private void Join(CSMatchJoinMatchReq req, uint seq)
    {
        CSMatchRes res = new CSMatchRes();
        res.chOperation = (sbyte)MatchOpType.MATCH_OP_JOIN;
        CSMatchJoinMatchRsp rsp = (CSMatchJoinMatchRsp)res.stMatchDataRes.select(res.chOperation);
        rsp.ullRoomID = room.RoomID;
        ushort id = req.ullRoomId == room.RoomID ? match.Join(room, role, this) : (ushort)0;
        if (id == 0)
        {
            rsp.iEno = protocolMacros.PVP_ENO_NO_ROOM;
            Send((ushort)MsgID.MSGID_MATCH_RES, seq, res);
            return;
        }
        characterID = id;
        playerData = req.stPlayerData;
        playerData.wCharacterId = id;
        playerData.ullRoleID = role;
        playerData.iTeamNum = room.Sides[role];
        playerData.iCoverId = id;
        res.stMatchCommon.wCharacterId = id;
        rsp.stPlayerData = playerData;
        rsp.iMapResId = room.MapID != 0 ? room.MapID : req.iSelectedMapId;
        rsp.iMatchDurTime = MatchServer.MATCH_DURATION;
        rsp.nRedTeamPlayerLimit = (short)(room.IsTeamPVE ? room.Capacity : room.Capacity / 2);
        rsp.nBlueTeamPlayerLimit = (short)(room.IsTeamPVE ? 0 : room.Capacity / 2);
        Send((ushort)MsgID.MSGID_MATCH_RES, seq, res);

        List<MatchSession> players = match.Others(room, 0);
        CSMatchNotify joined = new CSMatchNotify();
        joined.chOperation = (sbyte)MatchOpType.MATCH_OP_JOIN;
        CSMatchJoinMatchNotify list = (CSMatchJoinMatchNotify)joined.stMatchDataNotify.select(joined.chOperation);
        list.iOtherPlayerCount = Math.Min(players.Count, list.astOterPlayerList.Length);
        for (int i = 0; i < list.iOtherPlayerCount; i++)
        {
            list.astOterPlayerList[i] = players[i].playerData;
            if (players[i].playerData.iTeamNum == 1)
            {
                list.nRedTeamPlayerCount++;
            }
            else
            {
                list.nBlueTeamPlayerCount++;
            }
        }
        foreach (MatchSession player in players)
        {
            player.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, joined);
        }
        if (match.ReadyToStart(room))
        {
            CSMatchNotify start = new CSMatchNotify();
            start.chOperation = (sbyte)MatchOpType.MATCH_OP_START;
            CSMatchStartMatchNotify begin = (CSMatchStartMatchNotify)start.stMatchDataNotify.select(start.chOperation);
            begin.iRoomType = room.RoomType;
            begin.iMatchSubType = room.MatchSubType;
            begin.iMapId = rsp.iMapResId;
            begin.wPlayerSpeedRate = 100;
            foreach (MatchSession player in players)
            {
                player.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, start);
            }
        }
    }

    /// <summary>
    /// The player leaves (forfeits); the others hear it, and if that ends the match every player
    /// who joined gets the result, and those still in a match under way its end, their side the
    /// winner.
    /// </summary>
    private void Leave()
    {
        MatchRoom leaving = room;
        room = null;
        List<KeyValuePair<MatchSession, bool>> results = match.Leave(leaving, role);
        List<MatchSession> others = match.Others(leaving, role);
        CSMatchNotify left = new CSMatchNotify();
        left.chOperation = (sbyte)MatchOpType.MATCH_OP_LEAVE;
        left.stMatchCommon.wCharacterId = characterID;
        ((CSMatchLeaveMatchNotify)left.stMatchDataNotify.select(left.chOperation)).wCharacterId = characterID;
        foreach (MatchSession player in others)
        {
            player.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, left);
        }
        if (results.Count > 0 && !leaving.IsTeamPVE)
        {
            SendResult(results, leaving);
        }
        if (results.Count > 0 && leaving.Started && others.Count > 0)
        {
            CSMatchNotify end = new CSMatchNotify();
            end.chOperation = (sbyte)MatchOpType.MATCH_OP_NOTIFY_END_MATCH;
            CSMatchEndMatchNotify over = (CSMatchEndMatchNotify)end.stMatchDataNotify.select(end.chOperation);
            over.chWinerTeamNum = (sbyte)others[0].playerData.iTeamNum;
            over.iMatchSubType = leaving.MatchSubType;
            over.iBattleId = (int)leaving.RoomID;
            foreach (MatchSession player in others)
            {
                player.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, end);
            }
        }
    }

    /// <summary>
    /// Each player with a result has its PVP record changed by its win or loss, the match kept in
    /// its battle record, and is told its record and every such player's.
    /// </summary>
    private static void SendResult(List<KeyValuePair<MatchSession, bool>> outcomes, MatchRoom room)
    {
        List<KeyValuePair<MatchSession, CSMatchPvpValueNotify>> results = new List<KeyValuePair<MatchSession, CSMatchPvpValueNotify>>();
        List<CSMatchPlayerData> players = new List<CSMatchPlayerData>();
        foreach (KeyValuePair<MatchSession, bool> outcome in outcomes)
        {
            players.Add(outcome.Key.playerData);
        }
        foreach (KeyValuePair<MatchSession, bool> outcome in outcomes)
        {
            results.Add(new KeyValuePair<MatchSession, CSMatchPvpValueNotify>(outcome.Key, outcome.Key.Record(outcome.Value, room, players)));
        }
        foreach (KeyValuePair<MatchSession, CSMatchPvpValueNotify> result in results)
        {
            CSMatchNotify notify = new CSMatchNotify();
            notify.chOperation = (sbyte)MatchOpType.MOT_NOTIFY_PVP_RESULT;
            notify.stMatchCommon.wCharacterId = result.Key.characterID;
            notify.stMatchDataNotify.stMatchPvpValueNotify = result.Value;
            result.Value.iAllPlayerCount = Math.Min(results.Count, result.Value.astAllPlayerPublicValue.Length);
            for (int i = 0; i < result.Value.iAllPlayerCount; i++)
            {
                CSMatchPvpPublicValue value = result.Value.astAllPlayerPublicValue[i];
                CSMatchPvpValueNotify of = results[i].Value;
                value.wCharaterId = results[i].Key.characterID;
                value.iCurLadderLevel = of.iCurLadderLevel;
                value.iChangeLadderExp = of.iIncrLadderExp;
                value.iCurMilitaryRankLevel = of.iCurMilitaryRankLevel;
            }
            result.Key.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, notify);
        }
    }

    private CSMatchPvpValueNotify Record(bool won, MatchRoom room, List<CSMatchPlayerData> players)
    {
        CSMatchPvpValueNotify value = new CSMatchPvpValueNotify();
        lock (account)
        {
            PvpBaseData pvp = account.Pvp;
            value.iIncrEloValue = won ? WIN_ELO : -Math.Min(WIN_ELO, pvp.iEloValue);
            value.iIncrLadderExp = won ? WIN_LADDER_EXP : 0;
            value.iIncrMilitaryRankExp = account.MatchRankExp(won);
            value.iIncrMoney = won ? WIN_MONEY : LOSS_MONEY;
            pvp.iEloValue += value.iIncrEloValue;
            pvp.iPVPLadderExp += value.iIncrLadderExp;
            pvp.iMilitaryRankExp += value.iIncrMilitaryRankExp;
            pvp.iPVPMoney += value.iIncrMoney;
            pvp.iPVPTotalFight++;
            if (won)
            {
                pvp.iPVPTotalWin++;
                account.PvpKD.nTotalWinCnt++;
            }
            else
            {
                account.PvpKD.nTotalLoseCnt++;
            }
            account.RiseRanks();
            account.KeepBattle(room.RoomType, won, playerData, players);
            value.iCurLadderLevel = pvp.iPVPLadderLevel;
            value.iCurLadderExp = pvp.iPVPLadderExp;
            value.iCurMilitaryRankLevel = pvp.iMilitaryRankLevel;
            value.iCurMilitaryRankExp = pvp.iMilitaryRankExp;
            value.iCurMoney = pvp.iPVPMoney;
            value.iCurEloValue = pvp.iEloValue;
            value.iCurWinCount = pvp.iPVPTotalWin;
            value.iCurMatchCount = pvp.iPVPTotalFight;
            value.iTotalKillCount = pvp.iTotalKillCount;
            value.iCurFreeMoveEloValue = pvp.iFreeModeEloValue;
            value.iFreeMoveLadderLevel = pvp.iFreeMoveLadderLevel;
            value.iFreeMoveLadderExp = pvp.iFreeMoveLadderExp;
            value.stKDRatioRecord.nTotalWinCnt = account.PvpKD.nTotalWinCnt;
            value.stKDRatioRecord.nTotalLoseCnt = account.PvpKD.nTotalLoseCnt;
        }
        KeepModeResult(won, room);
        return value;
    }

    /// <summary>
    /// An in-match message goes to the room's other players as the notice of the same operation,
    /// where the protocol has one: with what the request holds under the notice's field names.
    /// </summary>
    private void Relay(CSMatchReq req)
    {
        object from = req.stMatchDataReq.select(req.chOperation);
        CSMatchNotify notify = new CSMatchNotify();
        notify.chOperation = req.chOperation;
        notify.stMatchCommon = req.stMatchCommon;
        notify.stMatchCommon.wCharacterId = characterID;
        object to = notify.stMatchDataNotify.select(req.chOperation);
        if (from == null || to == null)
        {
            return;
        }
        foreach (FieldInfo field in to.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            FieldInfo same = from.GetType().GetField(field.Name, BindingFlags.Public | BindingFlags.Instance);
            if (same != null && same.FieldType == field.FieldType)
            {
                field.SetValue(to, same.GetValue(from));
            }
        }
        foreach (MatchSession player in match.Others(room, role))
        {
            player.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, notify);
        }
    }

    internal void Send(ushort msgID, uint seq, tsf4g_csharp_interface msg)
    {
        stream.Send(msgID, seq, msg);
    }
}
