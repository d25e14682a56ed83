/*
 * Fills a list row with the invitee's name looked up by role id; if that invitee is not yet
 * flagged as invited, it sends a friend invite with argument 1 and calls SetOnePKInvitee, and an
 * unknown role id leaves the row untouched.
 */
using UnityEngine;

public class FPVPOnePKInviteeItem : MonoBehaviour
{
    public UILabel playerName;

    private global::FOnePKInvitee info;

    public void SetData(ulong roleId)
    {
        this.info = global::FTeamPVEMgr.Instance.GetOnePKInvitee(roleId);
        if (this.info != null)
        {
            this.playerName.text = this.info.name;
            if (!this.info.isInvited)
            {
                global::FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEFriendInvite(this.info.roldId, 1);
                global::FTeamPVEMgr.Instance.SetOnePKInvitee(roleId);
            }
        }
    }
}
