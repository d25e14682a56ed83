// Stands in for the game server's account store: one guest account per open id, held in memory, with the role it plays.
using System;

/// <summary>
/// An account signs in with its open id; it gets a role when the client asks to create one, and
/// keeps it for as long as the server runs.
/// </summary>
public partial class GuestAccount
{
    public string OpenID;
    public ulong RoleGID;
    public string RoleName;
    public uint RoleCreateTime;
    /// <summary>
    /// Days the account has logged in on, each counted once.
    /// </summary>
    public int LoginDays;
    public DateTime LastLoginDay;

    public GuestAccount(string openID)
    {
        OpenID = openID;
    }

    public bool HasRole
    {
        get { return RoleGID != 0; }
    }
}
