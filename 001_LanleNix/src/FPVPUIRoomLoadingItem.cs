/*
 * Fills one player card on the PVP loading screen and then advances its progress display. The
 * owning panel calls SetRoomPlayerInfo for manual-room players or SetMatchPlayerdata for matched
 * players, then calls SetPercent repeatedly as loading proceeds. Both fill paths hide every
 * progress sprite, reset the percent text to "0%", and set guild info, avatar images, name and VIP
 * level. Guild info comes from the guild manager for the local player and from the server data for
 * everyone else, and is hidden for the other team unless observing. The match path also resolves
 * lansquenet avatars and draws AI head icons using a list shared between cards.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FPVPUIRoomLoadingItem : MonoBehaviour {

    #region ui component

    public UITexture                    roleTex;

    public UITexture                    roleHeadTex;

    public UILabel                      VipLabel;

    public UILabel                      roleNameLabel;

    public UITexture                     guildTexture;	// 公会徽章

    public UILabel                        guildName;		// 公会名字

    public UILabel                                  loadingPercentLabel;

    /// <summary>
    /// Progress pips. SetPercent turns on the pip at index percent / 17, and both fill methods turn
    /// all of them off again.
    /// </summary>
    public GameObject[]                             percentSpriteList;

    /// <summary>
    /// Overwritten with percentSpriteList.Length whenever a fill method runs, so an inspector value
    /// does not survive a refresh.
    /// </summary>
    public int                              percentlength;

    #endregion

    /// <summary>
    /// The panel sets this just before SetMatchPlayerdata. When it is true, the match path shows
    /// the player's real name instead of the avatar name; the room path ignores it.
    /// </summary>
    [HideInInspector]
    public bool                             IsShowName = false;    //是否显示玩家名

    void Start()
    {

    }

    /// <summary>
    /// Shows the percentage text and switches on one progress sprite. Values above 100 are clamped,
    /// so the highest index reached is 100 / 17 = 5. Only the current bucket's sprite is activated
    /// here, and lower sprites stay on from earlier calls, so rising values fill the pips in: calls
    /// with 20, 40 and 60 light indices 1, 2 and 3.
    /// </summary>
    public void SetPercent( int percent)
    {
        if (percent > 100)
        {
            percent = 100;
        }
            
        if (null != loadingPercentLabel)
        {
            loadingPercentLabel.text = percent.ToString() + "%";
        }

        // Integer division puts every 17 percent in one bucket: 0–16 maps to 0, 17–33 to 1, and
        // 85–100 to 5.
        int tmpList = percent / 17;
        // Skips the sprite when the list has fewer pips than the bucket index. For example, a
        // four-pip list lights index 3 at 67 percent (67 / 17 = 3), but at 68 percent the index is
        // 4, which is skipped.
        if (tmpList < percentSpriteList.Length)
        {
            percentSpriteList[tmpList].SetActive(true);
        }
    }

    /// <summary>
    /// Entry point for manual-room players; it delegates to UpdateRoomPlayerInfo.
    /// </summary>
    public void SetRoomPlayerInfo(CSRoomPlayerData data)
    {
        UpdateRoomPlayerInfo(data);
    }

    /// <summary>
    /// Entry point for matched players. The AI icon list is passed through to InitHeadIcon, so
    /// every card the panel fills works against the same list.
    /// </summary>
    public void SetMatchPlayerdata(CSMatchPlayerData data, List<int> usedAIIconIndex)
    {
        UpdateMatchPlayerInfo(data, usedAIIconIndex);
    }

    /// <summary>
    /// Refreshes the card from manual-room data. The sprites are cleared before the null check, so
    /// a null argument still removes shown progress but keeps the previous name and images.
    /// </summary>
    public void UpdateRoomPlayerInfo(CSRoomPlayerData roomPlayerData)
    {
        /// clear last room
        for (int i = 0; i < percentSpriteList.Length; i++)
        {
            percentSpriteList[i].SetActive(false);
        }
        percentlength = percentSpriteList.Length;

        if (roomPlayerData == null)
        {
            FDebug.LogError("roomPlayerData is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }

        // The local player's guild is read from the guild manager, not from the room data.
        if (roomPlayerData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            SetMainRoleGuildInfo();
        }
        else
        {
            if (roomPlayerData.stGuildShowInfo != null)
            {
                string guildName = FTableMgr.BytesToString(ref roomPlayerData.stGuildShowInfo.szGuildName);
                if (guildTexture)
                {
                    FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(roomPlayerData.stGuildShowInfo.chBadge));
                    // The badge and the name are shown only when the guild name is non-empty, so
                    // an empty name hides both.
                    guildTexture.gameObject.SetActive(!guildName.Equals(string.Empty));
                }
                if (this.guildName)
                {
                    this.guildName.text = guildName;
                    this.guildName.gameObject.SetActive(!guildName.Equals(string.Empty));
                }
            }
            else
            {
                FFileLogger.LogError("FPVPUIRoomLoadingItem::UpdateRoomPlayerInfo() stGuildShowInfo is null");
            }
        }
        // Hides guild info for players whose team differs from the local team. In observer mode
        // this step hides nothing.
        if (FPVPManger.Instance.PVPTeamNum != roomPlayerData.iTeamID && !FPVPManger.Instance.IsObMode())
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

        // The images come from the local avatar table, keyed by the player's avatar resource id.
        // If the record is missing, the method returns before images, name, percent text and VIP
        // are set.
        ResAvatarType localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(roomPlayerData.stRoleInfo.iAvatarResId);

        if (localAvatarInfo == null)
        {
            FDebug.LogError("localAvatarInfo is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }
    
        if (roleHeadTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szHeadIconPath), roleHeadTex);
        }
        if (roleTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szCardIconPath), roleTex);
        }

        if (roleNameLabel != null)
        {
            roleNameLabel.text = FTableMgr.BytesToString(ref roomPlayerData.szPlayerName);
        }

        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = "0%";
        }


        // For the local player, VIP shows only if IsShowGameVip is set and otherwise stays 0.
        // Other players use the level sent in the room data.
        int vipLevel = 0;
        if (roomPlayerData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (FGlobalPlayerData.Instance.IsShowGameVip)
            {
                vipLevel = FGlobalPlayerData.Instance.VipLevel;
            }
        }
        else
        {
            vipLevel = roomPlayerData.iVipLevel;
        }
            
        if (VipLabel != null)
        {
            // Toggles the VIP label's parent object, so the whole VIP badge disappears for level 0
            // or below.
            if (vipLevel <= 0) {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = vipLevel.ToString();
            }
        }
    }

    /// <summary>
    /// Refreshes the card from match data. Unlike the room path, avatar data can come from a
    /// lansquenet record, and the head icon can be an AI icon or a profile picture.
    /// </summary>
    public void UpdateMatchPlayerInfo(CSMatchPlayerData matchPlayerData, List<int> usedAIIconList)
    {
        /// clear last room
        for (int i = 0; i < percentSpriteList.Length; i++)
        {
            percentSpriteList[i].SetActive(false);
        }
        percentlength = percentSpriteList.Length;
        // When PVPNetMode is 0 and the card has more than one pip, a waiting message and a hidden
        // VIP badge are set first. Valid data below overwrites the name and shows the badge again
        // for VIP above 0. Null data leaves this placeholder in place.
        if (FPVPManger.Instance.PVPNetMode == 0
            && percentSpriteList.Length > 1)
        {
            if (roleNameLabel != null)
            {
                roleNameLabel.text = FTableMgr.Instance.GetPopMsgStr(741);/* 等待玩家加入 */
            }
            if (VipLabel != null)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        // Both the player data and its role info must be present, because the role info is needed
        // later for the avatar lookup.
        if (matchPlayerData == null || matchPlayerData.stRoleInfo == null)
        {
            FDebug.LogError("matchPlayerData is null in UpdateMatchPlayerInfo FPVPUIRoomLoadingItem");
            return;
        }

        if (matchPlayerData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            SetMainRoleGuildInfo();
        }
        else
        {
            if (matchPlayerData.stGuildShowInfo != null)
            {
                string guildName = FTableMgr.BytesToString(ref matchPlayerData.stGuildShowInfo.szGuildName);
                if (guildTexture)
                {
                    FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(matchPlayerData.stGuildShowInfo.chBadge));
                    guildTexture.gameObject.SetActive(!guildName.Equals(string.Empty));
                }
                if (this.guildName)
                {
                    this.guildName.text = guildName;
                    this.guildName.gameObject.SetActive(!guildName.Equals(string.Empty));
                }
            }
            else
            {
                FFileLogger.LogError("FPVPUIRoomLoadingItem::UpdateMatchPlayerInfo() stGuildShowInfo is null");
            }
        }
        // Applies the same team filter as the room path, comparing against iTeamNum instead.
        if (FPVPManger.Instance.PVPTeamNum != matchPlayerData.iTeamNum && !FPVPManger.Instance.IsObMode())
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
        string szHeadIconPath = null;
        string szCardIconPath = null;
        string szAvatarName = null;
        // Fills the three strings from a lansquenet record or an avatar table record. If the
        // lookup fails they stay null for the steps below.
        GetAvartarInfo(matchPlayerData, ref szHeadIconPath, ref szCardIconPath, ref szAvatarName);

        if (roleHeadTex != null)
        {
            InitHeadIcon(roleHeadTex, matchPlayerData, szHeadIconPath, usedAIIconList);
        }
        if (roleTex != null)
        {
            FUICommon.LoadUITexture(szCardIconPath, roleTex);
        }

        if (roleNameLabel != null)
        {
            // Shows real names when the panel set IsShowName for this card's side, or in
            // mass-player team mode. Otherwise the avatar display name stands in.
            if (IsShowName || FPVPManger.Instance.IsMassPlayerTeam())
            {
                roleNameLabel.text = FTableMgr.BytesToString(ref matchPlayerData.szPlayerName);
            }
            else
            {
                roleNameLabel.text = szAvatarName;
            }
        }

        if (loadingPercentLabel != null)
        {
            loadingPercentLabel.text = "0%";
        }

        // Uses the same VIP rule as the room path.
        int vipLevel = 0;
        if (matchPlayerData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (FGlobalPlayerData.Instance.IsShowGameVip)
            {
                vipLevel = FGlobalPlayerData.Instance.VipLevel;
            }
        }
        else
        {
            vipLevel = matchPlayerData.iVipLevel;
        }
            
        if (VipLabel != null)
        {
            if (vipLevel <= 0) {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = vipLevel.ToString();
            }
        }
    }

    /// <summary>
    /// Chooses where the head icon comes from. In mass-player team mode, AI players get an icon
    /// index from FPVPUtil.GetRandomAIIconIndex using the shared list, and human players get their
    /// picture through MSDKUserMgr, keyed by role id. In other modes the resolved path is used:
    /// loaded by name for lansquenets and by texture path otherwise.
    /// </summary>
    void InitHeadIcon(UITexture headIconTexure, CSMatchPlayerData matchPlayerData, string resHeadIconPath, List<int> usedAIIconList)
    {
        if (FPVPManger.Instance.IsMassPlayerTeam())
        {
            if (matchPlayerData.bIsAI > 0)//大乱斗中的ai头像读表
            {
                int useAIcon = FPVPUtil.GetRandomAIIconIndex(usedAIIconList);
                string AIIconPreFix = FDefaultValues.Instance.GetString("PVPAIICON");
                // Zero-pads the index to two digits after the configured prefix: 7 becomes prefix
                // + "07", and 12 becomes prefix + "12".
                if (useAIcon < 10)
                {
                    AIIconPreFix = AIIconPreFix + "0" + useAIcon;
                }
                else
                {
                    AIIconPreFix += useAIcon;
                }
                if (headIconTexure != null)
                {
                    FUICommon.LoadUITexture(AIIconPreFix, headIconTexure);
                }
            }
            else//玩家头像
            {
                string szHeadIconPath = FTableMgr.BytesToString(ref matchPlayerData.szPicture);
                MSDKUserMgr.Instance.AddInForAndLoadIcon(matchPlayerData.ullRoleID.ToString(), false, null, null,szHeadIconPath, headIconTexure);
            }
        }
        else
        {
            // These branches draw on roleHeadTex, which is the same texture UpdateMatchPlayerInfo
            // passes in.
            if (matchPlayerData.chIsLansquenet > 0)
            {
                FUICommon.SetItemIconByName(roleHeadTex, resHeadIconPath);
            }
            else
            {
                FUICommon.LoadUITexture(resHeadIconPath, roleHeadTex);
            }
        }
    }

    /// <summary>
    /// Resolves the head icon path, card path and display name for a match player. Lansquenet
    /// players read the lansquenet base table by the carried resource id; others read the local
    /// avatar table by avatar resource id. On a failed lookup it logs and returns without assigning
    /// the ref arguments.
    /// </summary>
    void GetAvartarInfo(CSMatchPlayerData matchPlayerData, ref string szHeadIconPath, ref string szCardIconPath, ref string szAvatarName)
    {
        if (matchPlayerData.chIsLansquenet > 0)
        {
            ResLansquenetBase lansBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(matchPlayerData.stCarriedLansquenets.iResId);
            if (lansBase == null)
            {
                FDebug.LogError("lansBase is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem, lansId=" + matchPlayerData.stCarriedLansquenets.iResId);
                return;
            }
            szHeadIconPath = FTableMgr.BytesToString(ref lansBase.szIcon);
            szCardIconPath = FTableMgr.BytesToString(ref lansBase.szBodyPath);
            szAvatarName = FTableMgr.BytesToString(ref lansBase.szDisplayName);
        }
        else
        {
            ResAvatarType localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(matchPlayerData.stRoleInfo.iAvatarResId);
            if (localAvatarInfo == null)
            {
                FDebug.LogError("localAvatarInfo is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem, avatarId=" + matchPlayerData.stRoleInfo.iAvatarResId);
                return;
            }
            szHeadIconPath = FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szHeadIconPath);
            szCardIconPath = FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szCardIconPath);
            szAvatarName = FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szName);
        }

    }

    /// <summary>
    /// Fills guild info for the local player from the guild manager's own-guild summary; with no
    /// summary, both badge and name are hidden. The local variable guildName shadows the field, so
    /// the label is reached through this.guildName.
    /// </summary>
    void SetMainRoleGuildInfo()
    {
        // 工会徽章贴图、工会名字
        FGuildSummaryInfo info = FGuildManager.Instance.mSelfGuildDetailInfo;
        if (info != null)
        {
            string guildName = info.strName;
            if (guildTexture)
            {
                FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(info.nIconIndex));
                guildTexture.gameObject.SetActive(!guildName.Equals(string.Empty));
            }
            if (this.guildName)
            {
                this.guildName.text = info.strName;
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
    }
}
