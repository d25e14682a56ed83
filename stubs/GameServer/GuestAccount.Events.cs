// Stands in for the game server's account store: what a role keeps of the festival's battles (the day's tries, the battle it is in), the welfare activities' tiers given, its lock code, its shakes and the gift invitation (its inviter, its invitees, the tier gifts taken).
using System;
using System.Collections.Generic;
using protocol;

public partial class GuestAccount
{
    /// <summary>How long a lock code's cancel takes to take effect.</summary>
    public const uint LOCK_CODE_CANCEL_SECONDS = 3 * 24 * 3600;

    /// <summary>The day FestivalTries counts of: the tries of each festival battle (by its id) today.</summary>
    public DateTime FestivalDay;
    public Dictionary<int, int> FestivalTries = new Dictionary<int, int>();
    /// <summary>The festival battle the level started (BattleLevelID) belongs to; 0 for none.</summary>
    public int FestivalBattle;
    /// <summary>The welfare activities' tiers given, as "activity id:tier's condition".</summary>
    public List<string> ActivityTiersGiven = new List<string>();

    /// <summary>The lock code (empty: none) and when its cancel takes effect (0: not cancelling).</summary>
    public string LockCode = "";
    public uint LockCodeCancelAt;

    /// <summary>The day ShakesToday counts the role's shakes of.</summary>
    public DateTime ShakeDay;
    public int ShakesToday;

    /// <summary>The invitation code the role accepted (its inviter's role id; 0: none), and the roles that accepted its own.</summary>
    public ulong InviterCode;
    public List<ulong> Invitees = new List<ulong>();
    /// <summary>The tier gifts taken, as "invitee role id:tier's level".</summary>
    public List<string> InviteGiftsTaken = new List<string>();

    /// <summary>Today's tries of a festival battle (the counts start again each day).</summary>
    public int FestivalTriesToday(int battleID)
    {
        if (FestivalDay != GameServer.Today())
        {
            FestivalDay = GameServer.Today();
            FestivalTries.Clear();
        }
        int tries;
        FestivalTries.TryGetValue(battleID, out tries);
        return tries;
    }

    /// <summary>Today's shakes (the count starts again each day).</summary>
    public int ShakesOfToday()
    {
        if (ShakeDay != GameServer.Today())
        {
            ShakeDay = GameServer.Today();
            ShakesToday = 0;
        }
        return ShakesToday;
    }

    /// <summary>Whether the role has a lock code; a cancel whose time has come takes it away first.</summary>
    public bool HasLockCode()
    {
        if (LockCodeCancelAt != 0 && GameServer.Now() >= LockCodeCancelAt)
        {
            LockCode = "";
            LockCodeCancelAt = 0;
        }
        return LockCode.Length > 0;
    }

    /// <summary>Seconds until a cancel takes the lock code away (0: none under way).</summary>
    public uint LockCodeCancelLeft()
    {
        return HasLockCode() && LockCodeCancelAt != 0 ? LockCodeCancelAt - GameServer.Now() : 0;
    }

    /// <summary>Writes the lock code's state into the login's role data (the caller holds the account's lock).</summary>
    public void WriteLockCodeEnterData(CSRoleEnterData data)
    {
        data.chIsPasswdActive = (sbyte)(HasLockCode() ? 1 : 0);
        data.dwPasswdCancelTime = LockCodeCancelLeft();
    }
}
