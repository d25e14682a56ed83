// Stands in for the game's server: the server-wide side of renames (a role's or a guild's new name must be one no other role or guild has).
using System.Text;
using protocol;
using tsf4g_tdr_csharp;

public partial class GameServer
{
    /// <summary>Gives the role a new name that no role has; 0, or RENAME_ERR_ALREADY_EXIST.</summary>
    internal int RenameRole(GuestAccount account, string name)
    {
        lock (accounts)
        {
            foreach (GuestAccount other in accounts.Values)
            {
                if (other.HasRole && other.RoleName == name)
                {
                    return protocolMacros.RENAME_ERR_ALREADY_EXIST;
                }
            }
            account.RoleName = name;
        }
        Log("role " + account.RoleGID + " renamed \"" + name + "\"");
        return 0;
    }

    /// <summary>Gives the guild a new name that no guild has; 0, or RENAME_ERR_ALREADY_EXIST.</summary>
    internal int RenameGuild(GuildDetail guild, string name)
    {
        lock (guilds)
        {
            foreach (GuildDetail other in guilds.Values)
            {
                if (Encoding.UTF8.GetString(other.szName, 0, TdrTypeUtil.cstrlen(other.szName)) == name)
                {
                    return protocolMacros.RENAME_ERR_ALREADY_EXIST;
                }
            }
            guild.szName = Encoding.UTF8.GetBytes(name);
        }
        Log("guild " + guild.ullID + " renamed \"" + name + "\"");
        return 0;
    }
}
