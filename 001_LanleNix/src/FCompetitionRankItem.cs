/*
 * Fills one row of a competition ranking list from a CSLMRankTopItem and reacts when the row is
 * clicked. SetItemInfo has to run first: it stores the entry and whether the row belongs to the
 * area list, and OnItemClick and UpdateHead read both later. Rows for the local player are drawn
 * in white, and other rows use the public colors. A click records the role id on FCompetitionMgr,
 * then opens the team state for the local player or asks FFriendSysManager for the details of
 * anyone else.
 */
using UnityEngine;
using protocol;

public class FCompetitionRankItem : MonoBehaviour
{
    public UILabel rankLabel;
    public GameObject downGo;

    public UILabel roleName;
    public UILabel winNumValue;
    public UILabel winNumLabel;
    public UILabel winPointValue;
    public UILabel winPointLabel;

    public UITexture headIcon;
    public UILabel VipLabel;
    public GameObject VipGo;
    
    /// <summary>
    /// Each channel is an integer divided by FConstValue.PER_255. These fields are public, so
    /// values set in the inspector replace these defaults. They color only rows that are not the
    /// local player's.
    /// </summary>
    public Color Rank_Label_Other_Color = new Color(92 / FConstValue.PER_255, 134 / FConstValue.PER_255, 199 / FConstValue.PER_255, FConstValue.PER_1);
    public Color Name_Label_Other_Color = new Color(92 / FConstValue.PER_255, 134 / FConstValue.PER_255, 199 / FConstValue.PER_255, FConstValue.PER_1);
    public Color Win_Num_Label_Other_Color = new Color(54 / FConstValue.PER_255, 103 / FConstValue.PER_255, 178 / FConstValue.PER_255, FConstValue.PER_1);
    public Color Win_Point_Label_Other_Color = new Color(54 / FConstValue.PER_255, 103 / FConstValue.PER_255, 178 / FConstValue.PER_255, FConstValue.PER_1);
    public Color Win_Num_Value_Other_Color = new Color(90 / FConstValue.PER_255, 180 / FConstValue.PER_255, 1, FConstValue.PER_1);
    public Color Win_Point_Value_Other_Color = new Color(90 / FConstValue.PER_255, 180 / FConstValue.PER_255, 1, FConstValue.PER_1);
    
    /// <summary>
    /// Holds the entry from the last SetItemInfo call so that clicks and head refreshes use the
    /// same role id. It stays null until SetItemInfo runs.
    /// </summary>
    CSLMRankTopItem rankItemInfo;
    /// <summary>
    /// Decides which FCompetitionMgr field OnItemClick writes the clicked role id to.
    /// </summary>
    bool isAreaRankItem;

    private const string RANK_ONE_SPRITE_NAME = "T_ICON_Competition_09";
    private const string RANK_TWO_SPRITE_NAME = "T_ICON_Competition_10";
    private const string RANK_THREE_SPRITE_NAME = "T_ICON_Competition_11";

    public void SetItemInfo(CSLMRankTopItem itemInfo, int index, bool isAreaRank = false)
    {
        this.isAreaRankItem = isAreaRank;
        this.rankItemInfo = itemInfo;

        // A row is the local player's when its role id equals the global player gid. Every label
        // below picks white or its "Other" color from this flag.
        bool isSelf = (itemInfo.ullRoleId == FGlobalPlayerData.Instance.PlayerGid);

        if (null != this.downGo)
        {
           // Striped backdrop: rows at index 0, 2 and 4 show it, and rows at 1 and 3 hide it.
           this.downGo.SetActive(index % 2 == 0);
        }

       
        if(null != roleName)
        {
            roleName.text = FTableMgr.BytesToString(ref itemInfo.szName);
            this.roleName.color = isSelf ? Color.white : Name_Label_Other_Color;
        }

        if(null != VipLabel)
        {
            VipLabel.text = itemInfo.bGameVip.ToString();
        }

        if(null != VipGo)
        {
            // The VIP object is hidden on every call, even though VipLabel text was just set.
            VipGo.SetActive(false);   
        }

        if(null != headIcon)
        {
            FGlobalPlayerData.Instance.GetIconByRoleId(itemInfo.ullRoleId, headIcon);
        }

        if (null != this.rankLabel)
        {
            // The shown rank comes from iPlace in the entry, not from index, so index only affects
            // the striping.
            this.rankLabel.text = itemInfo.iPlace.ToString();
            this.rankLabel.color = isSelf ? Color.white : Rank_Label_Other_Color;
        }

        if (null != this.winNumLabel)
        {
            this.winNumLabel.color = isSelf ? Color.white : Win_Num_Label_Other_Color;    
        }

        if (null != this.winNumValue)
        {
            this.winNumValue.text = itemInfo.iWinTimes.ToString();
            this.winNumValue.color = isSelf ? Color.white : Win_Num_Value_Other_Color;
        }

        if (null != this.winPointLabel)
        {
            this.winPointLabel.color = isSelf ? Color.white : Win_Point_Label_Other_Color;
        }
        if (null != this.winPointValue)
        {
            this.winPointValue.text = itemInfo.iWinScore.ToString();
            this.winPointValue.color = isSelf ? Color.white : Win_Point_Value_Other_Color;
        }
    }

    void OnItemClick()
    {
        // Guards against a click that arrives before SetItemInfo has stored an entry.
        if (null == this.rankItemInfo)
        {
            FFileLogger.LogError("FCompetitionRankItem::OnItemClick() rankItemInfo is null");
            return;
        }

        if (this.isAreaRankItem)
        {
            // Area-list clicks and own-list clicks are stored in separate manager fields.
            FCompetitionMgr.Instance.ClickAreaRankItemId = this.rankItemInfo.ullRoleId;
        }
        else
        {
            FCompetitionMgr.Instance.ClickMyRankItemId = this.rankItemInfo.ullRoleId;
        }

        if (this.rankItemInfo.ullRoleId == FGlobalPlayerData.Instance.PlayerGid)
        {
            // For the local player, the team panel index is reset to 0 before the stage is
            // replaced with FFETeamState.
            FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null, null);
        }
        else
        {
            // For another player, the viewed id is recorded first, then a ReqInfoDetail friend
            // operation is sent for that role.
            FFriendSysManager.Instance.nowViewFriendId = this.rankItemInfo.ullRoleId;
            FFriendSysManager.Instance.ReqFriendOperation(null, this.rankItemInfo.ullRoleId, (int)FFriendSysManager.E_FriendOperation.ReqInfoDetail);
        }
    }

    /// <summary>
    /// Reloads the head texture for the stored entry. It reads rankItemInfo directly, so it relies
    /// on SetItemInfo having been called.
    /// </summary>
    public void UpdateHead()
    {
        if (null != this.headIcon)
        {
            FGlobalPlayerData.Instance.GetIconByRoleId(this.rankItemInfo.ullRoleId, headIcon);
        }
    }
}
