// Stands in for the game server's role store: the month sign-in's extra awards a role took, and what others see of a role in its detail.
using System.Collections.Generic;
using System.Text;
using protocol;

public partial class GuestAccount
{
    /// <summary>The extra awards taken in the month of MonthSignMonth, by id.</summary>
    public List<uint> MonthSignExtras = new List<uint>();

    /// <summary>
    /// What a friend's detail shows of this role (the caller holds its lock): its name, its main
    /// role (res, level, hands), the mercenaries of its play list and its vehicle.
    /// </summary>
    public void WriteDetail(FriendDetailRes detail)
    {
        detail.ullRoleID = RoleGID;
        detail.stFriendPlayerInfo.szName = Encoding.UTF8.GetBytes(RoleName);
        if (MainRole != null)
        {
            detail.stTeamMember = MainRole;
            detail.stFriendRoleInfo.iResId = MainRole.iResId;
            detail.stFriendRoleInfo.iLevel = MainRole.iLevel;
        }
        if (PlayList.Count > 0)
        {
            detail.stFriendRoleInfo.stMainHand = Weapons.Find(delegate(WeaponDetail w) { return w.iId == PlayList[0].iMainHandID; }) ?? new WeaponDetail();
            detail.stFriendRoleInfo.stOffHand = Weapons.Find(delegate(WeaponDetail w) { return w.iId == PlayList[0].iOffHandID; }) ?? new WeaponDetail();
        }
        foreach (PlayListDetail slot in PlayList)
        {
            LansquenetDetail lans = Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == slot.iRoleID; });
            if (lans != null && detail.iLansquenetNum < detail.astFriendLansquenetInfo.Length)
            {
                FriendLansquenetInfo info = detail.astFriendLansquenetInfo[detail.iLansquenetNum++];
                info.iId = lans.iId;
                info.iResId = lans.iResId;
                info.iLevel = lans.wLevel;
                info.iQuality = lans.bQuality;
            }
        }
        if (Vehicles.Count > 0)
        {
            detail.iVehicleNum = 1;
            detail.stFriendVehicleInfo = Vehicles[0];
        }
    }
}
