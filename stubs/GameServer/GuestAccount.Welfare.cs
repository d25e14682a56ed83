// Stands in for the game server's record of a role's welfare: the week's login gift taken, its return after a long absence (returning days and daily awards), the friends it invited back and the recall awards it took.
using System;
using System.Collections.Generic;

public partial class GuestAccount
{
    /// <summary>A role whose last sign-in lies this many days back or more comes back at its next one.</summary>
    public const int AWAY_DAYS = 14;
    /// <summary>How long a return lasts: seven days, as the client counts it (FHualBackMgr.DEFAULT_SOSTENUTO_TIME).</summary>
    public const uint RETURN_SECONDS = 7 * 24 * 3600;

    /// <summary>The day whose week login gift the role has taken.</summary>
    public DateTime WeekGiftDay;
    /// <summary>When the role last came back (0: never), the login days it had before, and its login days since.</summary>
    public uint BackTime;
    public int BackContribution;
    public int BackLoginDays;
    /// <summary>The returning days whose daily award the role has taken, this return.</summary>
    public List<int> BackAwardsTaken = new List<int>();
    /// <summary>The roles the role invited back, with when it did.</summary>
    public Dictionary<ulong, uint> Invites = new Dictionary<ulong, uint>();
    /// <summary>The recall awards (by their count of recalled friends) the role has taken.</summary>
    public List<int> RecallAwardsTaken = new List<int>();

    /// <summary>
    /// A new login day: a role that signed in before and whose last sign-in lies AWAY_DAYS back
    /// or more comes back now; while the return lasts each login day is counted. Called before
    /// the last login day is moved to today.
    /// </summary>
    public void CountReturn(DateTime today)
    {
        if (LoginDays > 0 && (today - LastLoginDay).TotalDays >= AWAY_DAYS)
        {
            BackTime = GameServer.Now();
            BackContribution = LoginDays;
            BackLoginDays = 0;
            BackAwardsTaken.Clear();
        }
        if (IsBack())
        {
            BackLoginDays++;
        }
    }

    /// <summary>Whether the role came back and its return still lasts.</summary>
    public bool IsBack()
    {
        return BackTime != 0 && GameServer.Now() < BackTime + RETURN_SECONDS;
    }

    /// <summary>Whether the role has been away long enough to be invited back.</summary>
    public bool IsAway(DateTime today)
    {
        return HasRole && LoginDays > 0 && (today - LastLoginDay).TotalDays >= AWAY_DAYS;
    }
}
