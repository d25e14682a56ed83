// Stands in for the game's server: listens on this machine and answers, through the protocol library, the messages the client sends (the login here, each area of the game in a part of its own).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Listens on 127.0.0.1 at the given port and serves each connection in a <see cref="GameSession"/>.
/// Accounts live in memory for as long as this object does, across Stop and Start.
/// </summary>
public partial class GameServer
{
    private readonly int port;
    private TcpListener listener;
    private Thread acceptThread;
    private readonly List<GameSession> sessions = new List<GameSession>();
    private readonly Dictionary<string, GuestAccount> accounts = new Dictionary<string, GuestAccount>();
    private ulong nextRoleGID = 10001;

    public GameServer(int port)
    {
        this.port = port;
    }

    public void Start()
    {
        if (listener != null)
        {
            return;
        }
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        listener.Start();
        acceptThread = new Thread(AcceptLoop);
        acceptThread.IsBackground = true;
        acceptThread.Name = "GameServer:" + port;
        acceptThread.Start(listener);
        Log("listening on 127.0.0.1:" + port);
        StartCdn();
        StartPing();
        StartMatchServer();
    }

    /// <summary>
    /// Stops listening and closes every connection; the accounts stay.
    /// </summary>
    public void Stop()
    {
        if (listener == null)
        {
            return;
        }
        StopCdn();
        StopPing();
        listener.Stop();
        listener = null;
        acceptThread.Join();
        StopMatchServer();
        acceptThread = null;
        GameSession[] open;
        lock (sessions)
        {
            open = sessions.ToArray();
            sessions.Clear();
        }
        foreach (GameSession session in open)
        {
            session.Close();
        }
        Log("stopped");
    }

    /// <summary>
    /// The account for an open id, made on its first sign-in.
    /// </summary>
    public GuestAccount GetAccount(string openID)
    {
        lock (accounts)
        {
            GuestAccount account;
            if (!accounts.TryGetValue(openID, out account))
            {
                account = new GuestAccount(openID);
                accounts.Add(openID, account);
            }
            return account;
        }
    }

    /// <summary>
    /// Gives the account its role, under the given name, with the starting kit; false when it has
    /// one already or another role has the name.
    /// </summary>
    public bool CreateRole(GuestAccount account, string name)
    {
        lock (accounts)
        {
            if (account.HasRole)
            {
                return false;
            }
            if (RoleNameTaken(name))
            {
                return false;
            }
            account.RoleGID = nextRoleGID++;
            account.RoleName = name;
            account.RoleCreateTime = Now();
            account.GiveKit();
            Log("role " + account.RoleGID + " \"" + name + "\" made for " + account.OpenID);
            return true;
        }
    }

    /// <summary>Whether a role has the name (the caller holds the accounts' lock).</summary>
    private bool RoleNameTaken(string name)
    {
        foreach (GuestAccount other in accounts.Values)
        {
            if (other.HasRole && other.RoleName == name)
            {
                return true;
            }
        }
        return false;
    }

    public void CountLogin(GuestAccount account)
    {
        lock (accounts)
        {
            if (account.LastLoginDay != DateTime.UtcNow.Date)
            {
                account.CountReturn(DateTime.UtcNow.Date);
                account.LastLoginDay = DateTime.UtcNow.Date;
                account.LoginDays++;
            }
        }
    }

    /// <summary>
    /// The signed-in connection of a role, or null when it is offline.
    /// </summary>
    internal GameSession SessionOf(ulong roleGID)
    {
        lock (sessions)
        {
            foreach (GameSession session in sessions)
            {
                if (session.Account != null && session.Account.RoleGID == roleGID)
                {
                    return session;
                }
            }
        }
        return null;
    }

    public static uint Now()
    {
        return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    internal void Log(string text)
    {
        Console.WriteLine("[GameServer] " + text);
    }

    internal void Closed(GameSession session)
    {
        lock (sessions)
        {
            sessions.Remove(session);
        }
    }

    private void AcceptLoop(object state)
    {
        TcpListener listening = (TcpListener)state;
        while (true)
        {
            Socket socket;
            try
            {
                socket = listening.AcceptSocket();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            GameSession session = new GameSession(this, socket);
            lock (sessions)
            {
                sessions.Add(session);
            }
            session.Start();
        }
    }
}
