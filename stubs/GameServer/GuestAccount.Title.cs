// Stands in for the game server's role store: the titles a role holds, the one it wears and which of them it has seen.
using System.Collections.Generic;
using protocol;

public partial class GuestAccount
{
    /// <summary>
    /// The titles the role holds, by title id: when each expires, its state (held, or worn for the
    /// one the role wears) and whether the role has seen it. Lock the account when changing them.
    /// </summary>
    public SortedDictionary<int, TitleInfo> Titles = new SortedDictionary<int, TitleInfo>();
}
