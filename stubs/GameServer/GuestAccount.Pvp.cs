// Stands in for the game server's account store: a role's PVP record and the team it is in.
using protocol;

public partial class GuestAccount
{
    /// <summary>
    /// Ladder and military rank, Elo, PVP money, wins and fights, as match results leave them.
    /// </summary>
    public PvpBaseData Pvp = new PvpBaseData();
    public PvpKDUnit PvpKD = new PvpKDUnit();
    /// <summary>
    /// The team the role leads or belongs to; 0 for none.
    /// </summary>
    public ulong TeamID;
}
