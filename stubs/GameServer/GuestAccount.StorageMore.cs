// Stands in for the game server's role store: what the exchange store keeps of a role (today's exchanges).
using System;
using System.Collections.Generic;

public partial class GuestAccount
{
    /// <summary>The exchanges made on ExchangeDay, by the item they gave.</summary>
    public Dictionary<int, int> Exchanges = new Dictionary<int, int>();
    public DateTime ExchangeDay;

    /// <summary>How often an item was exchanged for today; a new day starts from none.</summary>
    public int ExchangedToday(int resID)
    {
        if (ExchangeDay != GameServer.Today())
        {
            ExchangeDay = GameServer.Today();
            Exchanges.Clear();
        }
        int count;
        return Exchanges.TryGetValue(resID, out count) ? count : 0;
    }
}
