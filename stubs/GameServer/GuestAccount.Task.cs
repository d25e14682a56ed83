// Stands in for the game server's record of a role's tasks, achievements and month sign-in: progress, rewards taken and days signed, kept in memory with the account.
using System;
using System.Collections.Generic;

public partial class GuestAccount
{
    /// <summary>
    /// Progress of each task and achievement, by its table id; daily tasks start again each day.
    /// </summary>
    public Dictionary<int, int> TaskProgress = new Dictionary<int, int>();
    /// <summary>
    /// Tasks and achievements whose reward the role has taken (daily tasks: today).
    /// </summary>
    public HashSet<int> TaskAwardsTaken = new HashSet<int>();
    /// <summary>
    /// The day the daily tasks' progress and rewards belong to.
    /// </summary>
    public DateTime TaskDay;
    /// <summary>
    /// The days of the month of MonthSignMonth (its first day) the role signed in on.
    /// </summary>
    public List<int> MonthSignDays = new List<int>();
    public DateTime MonthSignMonth;
}
