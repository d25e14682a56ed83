/*
 * Fills one row of the guild member list from FGuildManager's record for a role ID, showing the
 * name, weekly activity and title text, and hides the row when the record is missing.
 */
using UnityEngine;
using protocol;

public class FUIGuildMainMemberItem: MonoBehaviour
{
    public UILabel LabelGameName;
    public UILabel weekActivity;
    public UILabel jobLabel;

    [HideInInspector]
    public ulong mCurMemberGID;

    public void SetData(ulong ullRoleID)
    {
        // Cleared first, so a row whose record is missing keeps no stale ID.
        mCurMemberGID = 0;
        FGuildMemberInfo memberInfo = FGuildManager.Instance.GetGuildMemberInfo(ullRoleID);
        if (memberInfo == null)
        {
            FFileLogger.LogError("[FUIGuildMemberItem]:SetData ROLE=" + ullRoleID + " is not exist");
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        mCurMemberGID = ullRoleID;
        // The player's own row takes the name from FGlobalPlayerData rather than from the member
        // record.
        if (ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (LabelGameName)
                LabelGameName.text = FGlobalPlayerData.Instance.PlayerName;
        }
        else
        {
            if (LabelGameName)
                LabelGameName.text = memberInfo.strName;
        }
        
        if (weekActivity)
        {
            weekActivity.text = memberInfo.iWeekActivity.ToString();
        }

        if (jobLabel)
        {
            jobLabel.text = FGuildManager.getGuildJodString(memberInfo.nTitle);
        }
    }
}
