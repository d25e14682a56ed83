/*
 * Plain data holders for team invitations: who invited this player and with what team, whom this
 * player invited, and one-on-one invite candidates with a name and an invited flag.
 */
using UnityEngine;
using protocol;

public class FTeamPVEInviter
{
    public ulong roleID;
    public int sourceType;
    public byte[] szName;
    public byte[] szHeadImgUrl;
    public byte bGameVip;
    public int dwCombatPower;
    public int dwFirePower;
    public int titleID;
    public TmpTeamInfo teamInfo;
}
public class FTeamPVEInvitee
{
    public ulong roleID;
}

//一挑一邀请被邀请者(开房按钮附近)，与team队无关
public class FOnePKInvitee
{
    public ulong roldId;
    public string name = string.Empty;
    public bool isInvited;
}
