// Stands in for the game server's role store: what the shop, lottery and VIP keep of a role.
using System.Collections.Generic;

public partial class GuestAccount
{
    /// <summary>
    /// Diamonds the role has paid for, which set its VIP level. The billing stand-in takes no
    /// payment, so it stays 0.
    /// </summary>
    public int SaveGem;
    /// <summary>The VIP levels whose gift the role has taken.</summary>
    public List<int> VipGiftsTaken = new List<int>();
    /// <summary>Draws made, by lottery table record.</summary>
    public Dictionary<int, int> LotteryDraws = new Dictionary<int, int>();
    /// <summary>Refreshes of a store's daily goods, by store.</summary>
    public Dictionary<int, int> DailyShopRefreshes = new Dictionary<int, int>();
}
