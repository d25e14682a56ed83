// Stands in for the game server's role store: the tournament rounds a role signed up to, those it has started, its scores in them and the awards it took.
using System.Collections.Generic;

public partial class GuestAccount
{
    /// <summary>
    /// The rounds the role is signed up to (kept after they end, for its history), and those of
    /// them it has started. Lock the account when changing them.
    /// </summary>
    public SortedSet<ulong> MttSignups = new SortedSet<ulong>();
    public HashSet<ulong> MttStarted = new HashSet<ulong>();
    /// <summary>
    /// The role's score in each round it finished a run of (its best run), and the settled rounds
    /// whose award it has taken.
    /// </summary>
    public Dictionary<ulong, int> MttScores = new Dictionary<ulong, int>();
    public HashSet<ulong> MttAwarded = new HashSet<ulong>();
    /// <summary>The reminders sent of each round the role signed up to (a bit each).</summary>
    public Dictionary<ulong, int> MttReminded = new Dictionary<ulong, int>();
}
