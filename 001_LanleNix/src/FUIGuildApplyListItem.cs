/*
 * Fills one applicant row in the guild's apply list from FGuildManager's applicant data, and sends
 * agree or reject for that row's role ID. SetData must run first. If the applicant is missing, the
 * row is hidden, and the buttons send role ID 0.
 */
using UnityEngine;

/// <summary>
/// 申请加入公会条目
/// </summary>
public class FUIGuildApplyListItem : MonoBehaviour
{
    public UITexture TextureIcon;
    public UILabel LabelGameName;
    public UILabel LabelLevel;
    public UILabel LabelApplyTime;

    public GameObject BtnAgree;
    public GameObject BtnReject;

    /// <summary>
    /// 当前的RoleId
    /// </summary>
    private ulong mCurrentRoleID = 0;


    public void SetData(ulong ullRoleID)
    {
        // Cleared first so that a failed lookup does not leave the previous row's ID in place for
        // the buttons.
        mCurrentRoleID = 0;
        FGuildMemberInfo info = FGuildManager.Instance.GetApplyRoleInfo(ullRoleID);

        if (info == null)
        {
			FFileLogger.LogError("[FUIGuildApplyListItem]:SetData Guild=" + ullRoleID + " is not exist");
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        mCurrentRoleID = ullRoleID;

        // Each widget is optional: unassigned ones are skipped.
        if (TextureIcon)
        {
            TextureIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
        }
        if (LabelGameName)
        {
            LabelGameName.text = info.strName;
        }
        if (LabelLevel)
        {
            LabelLevel.text = "Lv." + info.nLevel;
        }
        if (LabelApplyTime)
        {
            // Elapsed seconds since the application, bucketed into under a minute, whole minutes,
            // whole hours, or one day. For example, 150 seconds gives 150/60 = 2 minutes, and 7300
            // seconds gives 2 hours. Anything over 24 hours always shows "1" day.
            int deltaSeconds = (int)(FGlobalPlayerData.Instance.NowServerTime - info.dwTime);
            string sDetalSeconds = string.Empty;

            if( deltaSeconds <= 60 )
            {
                sDetalSeconds = FTableMgr.Instance.GetPopMsgStr(429);      // 1分钟内
            }
            else if(  deltaSeconds <= 3600 )
            {
                sDetalSeconds = string.Format(FTableMgr.Instance.GetPopMsgStr(430) , (deltaSeconds/60).ToString());    //分钟前
            }
            else if( deltaSeconds <= 24*3600 )
            {
                sDetalSeconds = string.Format(FTableMgr.Instance.GetPopMsgStr(431), (deltaSeconds / 3600).ToString());    // 小时前
            }
            else
            {
                sDetalSeconds = string.Format(FTableMgr.Instance.GetPopMsgStr(675), "1");    // 1天前
            }
            LabelApplyTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(674), sDetalSeconds);
        }
    }

    /// <summary>
    /// Sends the role ID stored by the last successful SetData.
    /// </summary>
    public void OnAgreeBtnClick()
    {
        FGuildManager.Instance.HandleAddApplyRoleReq(mCurrentRoleID, true);
    }

    public void OnRejectBtnClick()
    {
        FGuildManager.Instance.HandleAddApplyRoleReq(mCurrentRoleID, false);
    }
}
