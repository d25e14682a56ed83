/*
 * Renders one recommended guild row in the guild list and lets the player apply to join it.
 * SetData resets the row, looks the guild up in FGuildManager's recommended set and fills the
 * labels. It then shows at most one of the apply button or the three status tips, chosen from
 * nJoinState and nState. The guild ID it stores in mCurGuildGID drives the join flow: a click
 * opens a yes/no confirmation, and the answer decides whether the join request is sent.
 */
using UnityEngine;
using protocol;

public class FUIGuildListItem : MonoBehaviour
{
    private const int EnsureJoinGuildTipsId = 50064;    // 是否确认加入?

    public UILabel LabelID;
    public UITexture TextureIcon;
    public UILabel LabelName;
    public UILabel LabelLevel;
    public UISprite SpriteLevel;
    public UILabel LabelActivity;
    public UILabel LabelMember;
    public UILabel LabelSlogon;
    public GameObject ApplyButton;
    public GameObject ApplySuccessTips;
    public GameObject ApplyRejectTips;
    public GameObject DisableApplyTips;

    [HideInInspector]
    public ulong mCurGuildGID;

    public void SetData(ulong guildID)
    {
        // Rows are reused by the scroll view, so the ID and all four status widgets are cleared
        // before the new guild is applied.
        mCurGuildGID = 0;
        if (ApplyButton)
            ApplyButton.SetActive(false);
        if (ApplySuccessTips)
            ApplySuccessTips.SetActive(false);
        if (DisableApplyTips)
            DisableApplyTips.SetActive(false);
        if (ApplyRejectTips)
            ApplyRejectTips.SetActive(false);

        FGuildSummaryInfo guildInfo = FGuildManager.Instance.GetRecommonGuildInfo(guildID);
        if (guildInfo != null)
        {
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
            mCurGuildGID = guildID;
            if (LabelID)
                LabelID.text = "ID：" + guildID.ToString();
            if (TextureIcon)
                FUICommon.SetItemIconByPath(TextureIcon, FGuildManager.Instance.DefaultIconPath(guildInfo.nIconIndex));
            if (LabelName)
                LabelName.text = guildInfo.strName;

            if (LabelLevel)
                LabelLevel.text = FGuildManager.getGuildLevelTypeName(guildInfo.nLevel);
            if (SpriteLevel)
                SpriteLevel.spriteName = FGuildManager.getGuildLevelTypeIcon(guildInfo.nLevel);
            if (LabelActivity)
                LabelActivity.text = guildInfo.nActivity.ToString();
            if (LabelMember)
                LabelMember.text = guildInfo.nMemberCount.ToString() + '/' + guildInfo.nMaxMemberNum.ToString();
            if (LabelSlogon)
                LabelSlogon.text = string.Format(FTableMgr.Instance.GetPopMsgStr(686), guildInfo.strSlogon);

            // Join state 0 shows the apply button unless nState is 2, in which case the disabled
            // tip shows instead; state 2 shows the success tip, state 3 shows the reject tip, and
            // any other value leaves all four hidden.
            if (guildInfo.nJoinState == 0)
            {
                if (guildInfo.nState == 2)
                {
                    if (DisableApplyTips)
                        DisableApplyTips.SetActive(true);
                }
                else
                {
                    if (ApplyButton)
                        ApplyButton.SetActive(true);
                }
            }
            else if (guildInfo.nJoinState == 2)
            {
                if (ApplySuccessTips)
                    ApplySuccessTips.SetActive(true);
            }
            else if (guildInfo.nJoinState == 3)
            {
                if (ApplyRejectTips)
                    ApplyRejectTips.SetActive(true);
            }
        }
        else
        {
            // An unknown guild hides the row and leaves mCurGuildGID at zero, so a later apply
            // click is refused.
            FFileLogger.LogError("[FUIGuildListItem]:SetData guild=" + guildID + " is not exist");
            gameObject.SetActive(false);
        }
    }

    public void ApplyJoinBtnClick()
    {
        if (mCurGuildGID == 0)
        {
            FFileLogger.LogWarning("[FUIGuildListItem]:ApplyJoinBtnClick guild = " + mCurGuildGID + " is Invalid.");
            return;
        }
        // ApplyJoinGuild runs as the popup callback and receives the player's answer.
        FPopMsgMgr.Instance.Show(EnsureJoinGuildTipsId, POPMSG_TYPE.OK_NO, string.Empty, ApplyJoinGuild);
    }

    private void ApplyJoinGuild(bool isJoin)
    {
        if (isJoin)
        {
            FFileLogger.Log("FUIGuildListItem::ApplyJoinGuild() ID=" + mCurGuildGID);
            FGuildManager.Instance.HandleApplyJoinGuildReq(mCurGuildGID);
        }
    }
}
