// Stands in for the game's server: the server-wide side of renames (a role's or a guild's new name must be one no other role or guild has).
using System.Text;
using protocol;

public partial class GameServer
{
    /// <summary>Gives the role a new name that no role has; 0, or RENAME_ERR_ALREADY_EXIST.</summary>
    internal int RenameRole(GuestAccount account, string name)
    {
        lock (accounts)
        {
            if (RoleNameTaken(name))
            {
                return protocolMacros.RENAME_ERR_ALREADY_EXIST;
            }
            account.RoleName = name;
        }
        CaptainRenamed(account);
        Log("role " + account.RoleGID + " renamed \"" + name + "\"");
        return 0;
    }

    /// <summary>Gives the guild a new name that no guild has; 0, or RENAME_ERR_ALREADY_EXIST.</summary>
    internal int RenameGuild(GuildDetail guild, string name)
    {
        lock (guilds)
        {
            if (GuildNameTaken(name))
            {
                return protocolMacros.RENAME_ERR_ALREADY_EXIST;
            }
            guild.szName = Encoding.UTF8.GetBytes(name);
        }
        Log("guild " + guild.ullID + " renamed \"" + name + "\"");
        return 0;
    }
}
