// Stands in for one client connection on the game's server: reads the client's frames, unpacks them with the protocol library and answers the login's messages, handing the rest to the part of their area of the game.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using protocol;
using tsf4g_tdr_csharp;

/// <summary>
/// Frames are a 4-byte big-endian length and the bytes. The first names the account (open id and
/// access token as UTF-8 lines); each later one is a CSPKG, answered in a CSPKG of the same kind.
/// </summary>
public partial class GameSession
{
    private readonly GameServer server;
    private readonly PacketStream stream;
    private Thread thread;
    private GuestAccount account;
    private bool loggedIn;

    public GameSession(GameServer server, Socket socket)
    {
        this.server = server;
        stream = new PacketStream(socket);
    }

    /// <summary>
    /// The account this connection signed in with; null before its first frame.
    /// </summary>
    internal GuestAccount Account
    {
        get { return account; }
    }

    public void Start()
    {
        thread = new Thread(Run);
        thread.IsBackground = true;
        thread.Name = "GameSession";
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
            // The access token on the second line is not checked: guests sign in on this machine.
            string openID = Encoding.UTF8.GetString(frame).Split('\n')[0];
            if (openID.Length == 0)
            {
                server.Log("connection without an account closed");
                return;
            }
            account = server.GetAccount(openID);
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
            server.Log("connection closed: " + e.Message);
        }
        finally
        {
            StopMttReminders();
            stream.Close();
            server.Closed(this);
        }
    }

    private void Handle(byte[] frame)
    {
        ushort msgID;
        uint seq;
        CSMsgBody body = stream.Unpack(frame, out msgID, out seq);

        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_LOGIN_REQ:
                HandleLogin(seq);
                break;
            case MsgID.MsgIDCreateRoleReq:
                HandleCreateRole(body.stCreateRoleReq, seq);
                break;
            case MsgID.MSGID_HEART_BEAT_REQ:
                HandleHeartBeat(body.stHeartBeatReq, seq);
                break;
            default:
                if (!loggedIn)
                {
                    server.Log((MsgID)msgID + " before login, not answered");
                }
                else if (!HandleRoleRequest(msgID, body, seq) && !HandleLoginRequest(msgID, body, seq)
                    && !HandleStorageRequest(msgID, body, seq) && !HandleStorageMoreRequest(msgID, body, seq)
                    && !HandleShopRequest(msgID, body, seq)
                    && !HandleSocialRequest(msgID, body, seq)
                    && !HandleTaskRequest(msgID, body, seq) && !HandlePveRequest(msgID, body, seq)
                    && !HandlePvpRequest(msgID, body, seq) && !HandlePvpMoreRequest(msgID, body, seq)
                    && !HandleSettingsRequest(msgID, body, seq) && !HandleReconnectRequest(msgID, body, seq)
                    && !HandleTitleRequest(msgID, body, seq) && !HandleTournamentRequest(msgID, body, seq)
                    && !HandleWelfareRequest(msgID, body, seq) && !HandleSocialMoreRequest(msgID, body, seq)
                    && !HandleLeagueRequest(msgID, body, seq) && !HandleRoomsRequest(msgID, body, seq)
                    && !HandleGuildRequest(msgID, body, seq)
                    && !HandleWeaponsRequest(msgID, body, seq) && !HandleVehicleRequest(msgID, body, seq) && !HandleFriendsRequest(msgID, body, seq)
                    && !HandleEventsRequest(msgID, body, seq))
                {
                    server.Log("no answer to " + (MsgID)msgID);
                }
                break;
        }
    }

    /// <summary>
    /// What the client asks for right after its login: switches, configuration and
    /// notices. This server keeps no switches, configuration or notices, so those lists come back
    /// empty.
    /// </summary>
    private bool HandleRoleRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_GLOBALFUNC_SWITCH_REQ:
                Send((ushort)MsgID.MSGID_GLOBALFUNC_SWITCH_RES, seq, new CSGlobalFuncSwitchRes());
                return true;
            case MsgID.MSGID_GLOBAL_CFG_REQ:
                Send((ushort)MsgID.MSGID_GLOBAL_CFG_RSP, seq, new CSGlobalCfgRsp());
                return true;
            case MsgID.MSGID_GET_BROADCAST_REQ:
                CSGetBroadcastRes broadcast = new CSGetBroadcastRes();
                broadcast.dwCookie = body.stGetBroadcastReq.dwCookie;
                Send((ushort)MsgID.MSGID_GET_BROADCAST_RSP, seq, broadcast);
                return true;
        }
        return false;
    }

    /// <summary>
    /// The reply carries the role as the account holds it; an account with no role yet is told
    /// so, and the client asks to create one.
    /// </summary>
    private void HandleLogin(uint seq)
    {
        CSLoginRes res = new CSLoginRes();
        res.dwSeq = seq;
        if (!account.HasRole)
        {
            res.nEno = (short)ErrorCode.RC_NO_ROLEINDB;
            res.stResult.construct(res.nEno);
            res.stResult.stLoginError.iReason = res.nEno;
            server.Log("login of " + account.OpenID + ": no role yet");
            Send((ushort)MsgID.MSGID_LOGIN_RES, seq, res);
            return;
        }
        server.CountLogin(account);
        res.nEno = (short)ErrorCode.ERR_SUCCESS;
        res.iHandShakeMagicNumber = new Random().Next(1, int.MaxValue);
        res.stResult.construct(res.nEno);
        CSRoleEnterData data = res.stResult.stRoleEnterData;
        data.ullGID = account.RoleGID;
        data.dwSvrTime = GameServer.Now();
        data.dwRoleCreateTime = account.RoleCreateTime;
        data.stRoleProfile.szOpenID = Encoding.UTF8.GetBytes(account.OpenID);
        data.stRoleProfile.szName = Encoding.UTF8.GetBytes(account.RoleName);
        data.iLoginDays = account.LoginDays;
        data.stLoginReward.iLoginDay = account.LoginDays;
        data.stLoginReward.iReceived = account.WeekGiftDay == GameServer.Today() ? 1 : 0;
        data.iHandShakeMagicNumber = res.iHandShakeMagicNumber;
        lock (account)
        {
            account.WriteEnterData(data);
            account.WritePveEnterData(data);
            account.WriteLeagueEnterData(data);
            account.WriteGuildEnterData(data);
            account.WriteVehicleEnterData(data);
            account.WriteLockCodeEnterData(data);
        }
        loggedIn = true;
        StartMttReminders();
        server.Log("login of " + account.OpenID + " as role " + account.RoleGID);
        Send((ushort)MsgID.MSGID_LOGIN_RES, seq, res);
        NotifyMatchReconnect();
        NotifyLeagues();
    }

    /// <summary>
    /// An account has one role: a second is refused, as is a name another role has. A role made
    /// here is logged in at once.
    /// </summary>
    private void HandleCreateRole(CSCreateRoleReq req, uint seq)
    {
        CSCreateRoleRes res = new CSCreateRoleRes();
        res.szRoleName = req.szRoleName;
        string name = Encoding.UTF8.GetString(req.szRoleName, 0, TdrTypeUtil.cstrlen(req.szRoleName));
        if (server.CreateRole(account, name))
        {
            res.iEno = (int)ErrorCode.ERR_SUCCESS;
        }
        else
        {
            res.iEno = account.HasRole ? (int)ErrorCode.ERR_WORLD_ONLY_ONE_ROLE : protocolMacros.CREATEROLE_ERR_HAVE_SAME_NAME;
        }
        Send((ushort)MsgID.MsgIDCreateRoleRes, seq, res);
        if (res.iEno == (int)ErrorCode.ERR_SUCCESS)
        {
            HandleLogin(seq);
        }
    }

    private void HandleHeartBeat(CSHeartBeatReq req, uint seq)
    {
        CSHeartBeatRes res = new CSHeartBeatRes();
        res.dwClientTime = req.dwClientTime;
        res.dwSvrTime = GameServer.Now();
        Send((ushort)MsgID.MSGID_HEART_BEAT_RES, seq, res);
    }

    /// <summary>
    /// Sends one message on this connection; other sessions may call it to notify this one's role.
    /// </summary>
    internal void Send(ushort msgID, uint seq, tsf4g_csharp_interface msg)
    {
        stream.Send(msgID, seq, msg);
    }
}
