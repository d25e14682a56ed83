/*
 * Loading screen shown while reconnecting into a team PvE match. InitInfo fills the local player's
 * card (name, VIP, guild, avatar), then the teammate cards from the reconnect manager's cover
 * list, then the background and title of the current sub-level's chapter. SetPercent then moves
 * the percentage label and progress segments forward as loading proceeds. InitPlayerInfo hides all
 * segments, so it should run before the SetPercent calls.
 */
using UnityEngine;
using protocol;

public class FPVETeamReconnectLoading : MonoBehaviour
{
    /// <summary>
    /// Percent covered by each progress segment, 100/6, so six segments are lit at 100%; for
    /// example 50 gives (int)(50 / 16.666666) = 3.
    /// </summary>
    public const float LOADING_STEP = 16.666666f;

    /// <summary>
    /// The card row is shifted right by this many units for each teammate slot left empty.
    /// </summary>
    public const float ROLE_CARD_OFFSET = 95;

    public UITexture roleCardTex;
    public UITexture roleHeadTex;
    public UILabel VipLabel;
    public UILabel roleNameLabel;

    public UITexture guildTexture;

    public UILabel guildName;

    public TmpTeamMember playerData;

    public UILabel loadingPercentLabel;

    public GameObject[] percentSpriteList;

    public Transform roleListTrans;

    public FPVETeamReconnectLoadingMemberItem[] memberList;

    public UILabel TipsLabel;
    /// <summary>
    /// 团队模式加载界面背景图
    /// </summary>
    public UITexture teamPveLoadingBg;
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel teamPveLoadingTitle;    

    public void InitInfo()
    {
        InitPlayerInfo();
       
     
        InitTeamMemberInfo();

        //设置制定场地的加载背景图
        FSubLevel subLevelData = FSectionMgr.Instance.GetSublevel(FTeamPVEMgr.Instance.curMapID);
        // The background and title change only when both the sub-level and its chapter section are
        // found; otherwise they are left as they are.
        if (subLevelData != null)
        {
            FSection sectionData = FSectionMgr.Instance.GetSection(subLevelData.chapterId);
            if (sectionData != null)
            {
                FResourceMgr.Instance.LoadTexture(this.teamPveLoadingBg, sectionData.loadingBg);
                this.teamPveLoadingTitle.text = subLevelData.name;
            }
        }
    }

    public void InitTeamMemberInfo()
    {
        // The local player has a card of their own, so their entry is skipped here: gCount counts
        // skipped entries and later entries shift down a slot. Example with 3 slots and list [A,
        // Self, B]: slot 0 shows A, slot 1 sees Self (gCount = 1) and shows B, slot 2 has 2 + 1 =
        // 3, which is not < 3, so it is hidden.
        TeamCoverInfo[] teamerList = FMultiPVEConnectMgr.Instance.reconnectTeamerCoverInfoList;
        int gCount = 0;
        for (int i = 0; i < memberList.Length; i++)
        {
            if (i < teamerList.Length && teamerList[i].ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
            {
                gCount++;
            }
            if (i + gCount < teamerList.Length)
            {
                memberList[i].SetPlayerInfo(teamerList[i + gCount]);
                memberList[i].gameObject.SetActive(true);
            }
            else
            {
                memberList[i].gameObject.SetActive(false);
            }
        }
        // Offset equals the number of empty slots times 95; in the example above (3 - 3 + 1) * 95
        // = 95, one empty slot.
        roleListTrans.localPosition = new Vector3((memberList.Length-teamerList.Length+gCount) * ROLE_CARD_OFFSET, 0, 0);

    }

    /// <summary>
    /// Values above 100 are clamped. Segment i is lit when i is below percent / LOADING_STEP
    /// truncated to an integer.
    /// </summary>
    public void SetPercent(int percent)
    {
        if (percent > 100)
        {
            percent = 100;
        }

        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = percent.ToString() + "%";
        }

        int n = (int)(percent / LOADING_STEP);

        for (int i = 0; i < percentSpriteList.Length; i++)
        {
            percentSpriteList[i].SetActive(i < n);
        }
    }

    public void InitPlayerInfo()
    {
        for (int i = 0; i < percentSpriteList.Length; i++)
        {
            percentSpriteList[i].SetActive(false);
        }

        if (roleNameLabel != null)
        {
            roleNameLabel.text = FGlobalPlayerData.Instance.PlayerName;
        }

        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = 0.ToString()+"%";
        }

        int lVipLevel = FGlobalPlayerData.Instance.VipLevel;
        if (VipLabel != null)
        {
            // The VIP badge is hidden when the level is 0 or less, or when VIP display is turned
            // off for this player.
            if (lVipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
            {
                VipLabel.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.SetActive(true);
                VipLabel.text = lVipLevel.ToString();
            }
        }

        SetRoleIcon();
    }

    /// <summary>
    /// Fills the local player's guild and avatar widgets. The guild icon and name are hidden
    /// together when there is no guild summary or the name is empty. If the equipped avatar or its
    /// table record is missing, the method logs and returns, leaving the head and card textures
    /// untouched.
    /// </summary>
    private void SetRoleIcon()
    {
        // 没有工会的时候名字和图片一起隐藏
        FGuildSummaryInfo lGuildSumInfo = FGuildManager.Instance.mSelfGuildDetailInfo;

        if (lGuildSumInfo != null)
        {
            // This local string hides the guildName field inside the if block, which is why the
            // label is reached through this.guildName below; the else branch has no local, so
            // guildName there is the field.
            string guildName = lGuildSumInfo.strName;

            if (guildTexture)
            {
                FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(lGuildSumInfo.nIconIndex));
                guildTexture.gameObject.SetActive(!guildName.Equals(string.Empty));
            }

            if (this.guildName)
            {
                this.guildName.text = lGuildSumInfo.strName;    // 因为不可以更改工会名字，“工会”二字可以放在inspector上。
                this.guildName.gameObject.SetActive(!guildName.Equals(string.Empty));
            }
        }
        else
        {
            if (guildTexture)
            {
                guildTexture.gameObject.SetActive(false);
            }
            if (guildName)
            {
                guildName.gameObject.SetActive(false);
            }
        }

        SkinOne lAvatarInfo = StorageModule.Instance.GetEquipAvatarInfo();
        if (lAvatarInfo == null)
        {
            FFileLogger.LogError("FPVETeamReconnectLoading::SetRoleIcon() avatarInfo is null");
            return;
        }

        tdrStruct.ResAvatarType lLocalAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(lAvatarInfo.iAvatarID);
        if (lLocalAvatarInfo == null)
        {
            FFileLogger.LogError("FPVETeamReconnectLoading::SetRoleIcon() localAvatarInfo is null");
            return;
        }

        if (roleHeadTex != null)
        {
            MSDKUserMgr.Instance.GetSelfIcon(ref roleHeadTex);
        }
        if (roleCardTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref lLocalAvatarInfo.stAvatorDesc.szCardIconPath2), roleCardTex);
        }
    }

}
