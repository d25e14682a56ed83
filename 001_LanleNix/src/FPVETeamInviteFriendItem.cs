/*
 * Fills one row of the team invite list with a player's name, level, power, head icon, VIP badges
 * and title, then shows at most one of the invite button, the already-invited label or nothing.
 * setItemInfo stores the row data and player id, resets the text colours and calls UpdateInfo,
 * which picks the friend, guild member or nearby player lookup from inviteFriendTag, so the tag
 * must be set before setItemInfo. On the friend path only, an offline entry greys the row and runs
 * a countdown before offering the offline invite. The two Send methods post invites for the stored
 * playerId.
 */
using UnityEngine;
using protocol;

public class FPVETeamInviteFriendItem : MonoBehaviour, IEventListener
{
    public UILabel txtLevel;
    public UILabel txtName;
    public UILabel txtBattlePower;
    public UILabel txtBattleTitle;
    public UITexture HeadIcon;
    public UILabel VipLabel;

    public GameObject HasInviteLabel;
    public GameObject busyLabel;
    public GameObject InviteButton;
    public UILabel unInviteLabel;
    public UIButton inviteButton;
    public GameObject inviteOffline;
    public FCountTime rspTime;
    public UISprite spPlatVip;
    public UITexture titleIcon;
    public UITexture titleRibbon;

    [HideInInspector]
    public MatchInviteSource inviteFriendTag = MatchInviteSource.FRIEND_INVITE;

    /// <summary>
    /// Id of the shown player, copied from data.serData.ullFriendId in setItemInfo; every lookup,
    /// icon request, team state check and invite keys on it, for guild and nearby rows as well.
    /// </summary>
    private ulong playerId;
    private FPVPFrienddata data;

    /// <summary>
    /// Friend path: looks the player up in the friend manager. When no record exists, the row still
    /// renders with the id as its name, level 0 and power 0, and the VIP badge and title stay
    /// hidden.
    /// </summary>
    public void UpdateInfoByFriend()
    {
        FriendNewBaseInfo friendInfo = null;
        friendInfo = FFriendSysManager.Instance.GetFriendById(playerId);
        if (friendInfo != null)
        {
            setItemInfo(FTableMgr.BytesToString(ref friendInfo.stRoleBaseInfo.szName), friendInfo.stRoleBaseInfo.iLevel,
                        friendInfo.stPowerInfo.dwCombatPower);
            SetPlatVIPShow(friendInfo.stRoleBaseInfo.bPlatVip);
        }
        else
        {
            setItemInfo(playerId.ToString(), 0, 0);
            FPVPFileLogger.LogError("newPlayerId=" + playerId + " has no friend info in FFriendManager");
        }

        if (HeadIcon != null)
        {
            MSDKUserMgr.Instance.GetUserIcon(playerId.ToString(), ref HeadIcon);
        }

        if (VipLabel != null)
        {
            // The parent object of the label is toggled, so a null record or a game VIP level of 0
            // or less hides the whole badge and not only its text.
            if (null == friendInfo || friendInfo.stRoleBaseInfo.bGameVip <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = friendInfo.stRoleBaseInfo.bGameVip.ToString();
            }
        }

        // All three state markers are hidden first, so the chain below leaves at most one of them
        // visible; an offline player or one already in the team shows none of them.
        HasInviteLabel.SetActive(false);
        InviteButton.SetActive(false);
        busyLabel.SetActive(false);

        // Offline is checked first. SetOfflineState greys the row and starts the offline invite
        // countdown, and its true result skips the online invite states.
        if (SetOfflineState(data))
        {
            //ignore
        }
        else if (FTeamPVEMgr.Instance.IsInNowTeam(playerId))
        {
            //ignore
        }
        else if (FTeamPVEMgr.Instance.IsRoleHasInvite(playerId))
        {
            HasInviteLabel.SetActive(true);
        }
        else
        {
            InviteButton.SetActive(true);
        }

        if (friendInfo != null)
        {
            FTitleManager.Instance.SetUITitleInfo(friendInfo.iTitleId, null, titleIcon, titleRibbon);
        }
        // The current map must have a sub-level record. If it is missing, the method returns
        // before hiding unInviteLabel and enabling inviteButton, so those keep their previous
        // state.
        tdrStruct.ResSubLevelDesc subLevelInfo = FTableMgr.Instance.subLevelDescTable.FindRecord(FTeamPVEMgr.Instance.curMapID);
        if (subLevelInfo == null)
        {
            FFileLogger.LogError("ResSubLevelDesc is null in UpdateInfo FPVETeamInviteFriendItem, mapId=" +
                                 FTeamPVEMgr.Instance.curMapID);
            return;
        }

        unInviteLabel.gameObject.SetActive(false);
        inviteButton.enabled = true;
    }

    /// <summary>
    /// Guild path: reads name, level, power, VIP and title from the guild member cache. With no
    /// cached member it logs and returns, so the texts and state markers from the previous use of
    /// this item remain.
    /// </summary>
    public void UpdateInfoByGuildMemeber()
    {
        FGuildMemberInfo memberInfo = FGuildManager.Instance.GetGuildMemberInfo(playerId);
        if (memberInfo == null)
        {
            FDebug.LogError("FGuildMemberInfo is null in FPVETeamInviteFriendItem");
            return;
        }

        setItemInfo(memberInfo.strName, memberInfo.nLevel, (uint)memberInfo.nbattlePower);

        if (HeadIcon != null)
        {
            MSDKUserMgr.Instance.GetUserIcon(playerId.ToString(), ref HeadIcon);
        }

        if (VipLabel != null)
        {
            if (memberInfo.nVipLevel <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = memberInfo.nVipLevel.ToString();
            }
        }

        SetPlatVIPShow(memberInfo.bPlatVip);

        HasInviteLabel.SetActive(false);
        InviteButton.SetActive(false);
        busyLabel.SetActive(false);

        if (FTeamPVEMgr.Instance.IsInNowTeam(playerId))
        {
            //ignore
        }
        else if (FTeamPVEMgr.Instance.IsRoleHasInvite(playerId))
        {
            HasInviteLabel.SetActive(true);
        }
        else
        {
            InviteButton.SetActive(true);
        }

        FTitleManager.Instance.SetUITitleInfo(memberInfo.sysTitleID, null, titleIcon, titleRibbon);
        tdrStruct.ResSubLevelDesc subLevelInfo = FTableMgr.Instance.subLevelDescTable.FindRecord(FTeamPVEMgr.Instance.curMapID);
        if (subLevelInfo == null)
        {
            FFileLogger.LogError("ResSubLevelDesc is null in UpdateInfo FPVETeamInviteFriendItem, mapId=" +
                                 FTeamPVEMgr.Instance.curMapID);
            return;
        }

        unInviteLabel.gameObject.SetActive(false);
        inviteButton.enabled = true;
    }

    /// <summary>
    /// Nearby path: uses the location service's cached role for this id. Unlike the other paths it
    /// never sets a title, so the title icon stays hidden by UpdateInfo.
    /// </summary>
    public void UpdateInfoByNearPerson()
    {
        CSLbsRole nearPersonInfo = FLbsManager.Instance.GetNearFriendRoleInfo(playerId);
        if (nearPersonInfo == null)
        {
            FDebug.LogError("CSLbsRole is null in FPVETeamInviteFriendItem");
            return;
        }

        setItemInfo(FTableMgr.BytesToString(ref nearPersonInfo.szName), nearPersonInfo.iLevel, nearPersonInfo.dwCombatPower);

        if (HeadIcon != null)
        {
            // The default icon is set at once, then the role's head image URL is handed to the
            // icon loader together with the target texture.
            HeadIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
            MSDKUserMgr.Instance.AddInForAndLoadIcon(nearPersonInfo.ullRoleId.ToString(), false,
                                                     FTableMgr.BytesToString(ref nearPersonInfo.szName), null,
                                                     FTableMgr.BytesToString(ref nearPersonInfo.szHeadImgUrl), HeadIcon);
        }

        if (VipLabel != null)
        {
            if (nearPersonInfo.bGameVip <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = nearPersonInfo.bGameVip.ToString();
            }
        }

        SetPlatVIPShow(nearPersonInfo.bPlatVip);

        HasInviteLabel.SetActive(false);
        InviteButton.SetActive(false);
        busyLabel.SetActive(false);

        if (FTeamPVEMgr.Instance.IsInNowTeam(playerId))
        {
            //ignore
        }
        else if (FTeamPVEMgr.Instance.IsRoleHasInvite(playerId))
        {
            HasInviteLabel.SetActive(true);
        }
        else
        {
            InviteButton.SetActive(true);
        }

        tdrStruct.ResSubLevelDesc subLevelInfo = FTableMgr.Instance.subLevelDescTable.FindRecord(FTeamPVEMgr.Instance.curMapID);
        if (subLevelInfo == null)
        {
            FDebug.LogError("ResSubLevelDesc is null in UpdateInfo FPVETeamInviteFriendItem, mapId=" +
                            FTeamPVEMgr.Instance.curMapID);
            return;
        }

        unInviteLabel.gameObject.SetActive(false);
        inviteButton.enabled = true;
    }

    /// <summary>
    /// The sprite is shown only when the global switch allows it and GetPlatVipDesc returns true
    /// for this level, using the sprite name it outputs; in every other case it is hidden.
    /// </summary>
    private void SetPlatVIPShow(int platVipLevel)
    {
        //微信平台屏蔽微信平台绿钻显示
        if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
        {
            if (spPlatVip)
            {
                spPlatVip.gameObject.SetActive(false);
            }
            return;
        }

        if (spPlatVip)
        {
            string spriteName = string.Empty;
            bool hasVal = FRoleManager.Instance.GetPlatVipDesc(platVipLevel, 0, out spriteName);
            if (FGlobalMiscData.Instance.IsShowPlatVip() && hasVal)
            {
                spPlatVip.spriteName = spriteName;
                spPlatVip.gameObject.SetActive(true);
            }
            else
            {
                spPlatVip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the platform VIP sprite and the title icon before dispatching, because some paths
    /// return early or never call SetPlatVIPShow or SetUITitleInfo and would otherwise keep a badge
    /// from the previous player. GUILD_MEMBER_INVITE and NEAR_FRIEND_INVITE have their own paths,
    /// and every other tag falls through to the friend path.
    /// </summary>
    public void UpdateInfo()
    {
        if (spPlatVip != null)
        {
            spPlatVip.gameObject.SetActive(false);
        }

        if (titleIcon != null)
        {
            titleIcon.gameObject.SetActive(false);
        }

        if (inviteFriendTag == MatchInviteSource.GUILD_MEMBER_INVITE)
        {
            UpdateInfoByGuildMemeber();
            return;
        }

        if (inviteFriendTag == MatchInviteSource.NEAR_FRIEND_INVITE)
        {
            UpdateInfoByNearPerson();
            return;
        }

        UpdateInfoByFriend();
    }

    public void setItemInfo(FPVPFrienddata data)
    {
        this.data = data;
        if (data == null)
        {
            FPVPFileLogger.LogError("PVPFriendItem FPVPFrienddata error");
            return;
        }

        // The colours are reset to white because SetOfflineState greys them for offline friends,
        // and the same item can later show an online player.
        txtName.color = Color.white;
        txtBattlePower.color = Color.white;
        txtBattleTitle.color = Color.white;
        playerId = data.serData.ullFriendId;
        UpdateInfo();
    }

    /// <summary>
    /// 设置好友离线的状态
    /// </summary>
    /// <param name="data"></param>
    private bool SetOfflineState(FPVPFrienddata data)
    {
        inviteOffline.SetActive(false);
        rspTime.gameObject.SetActive(false);
        // A status of 1 is treated as offline. The remaining cooldown is the last offline invite
        // time plus OfflineInviteCD minus the server time: last 1000, CD 300 and now 1100 give
        // 200. At now 1300 or later, or with no recorded invite, cdStart stays 0.
        if (data.serData.bStatus == 1)
        {
            txtName.color = Color.gray;
            txtBattlePower.color = Color.gray;
            txtBattleTitle.color = Color.gray;

            int cdStart = 0;
            FriendNewBaseInfo friendData = FGameRoot.Instance.friendSysManager.GetFriendById(playerId);
            if (friendData != null && friendData.stRoleBaseInfo.dwLastOffInviteTime != 0)
            {
                uint now = FGlobalPlayerData.Instance.NowServerTime;
                if (friendData.stRoleBaseInfo.dwLastOffInviteTime + FFriendSysManager.Instance.OfflineInviteCD > now)
                {
                    cdStart = (int)(friendData.stRoleBaseInfo.dwLastOffInviteTime + FFriendSysManager.Instance.OfflineInviteCD - now);
                }
            }
            // The countdown is started even when cdStart is 0; when it ends, OnRspTimeFinish hides
            // the timer and shows the offline invite control.
            rspTime.SetTime(null, cdStart, OnRspTimeFinish);
            return true;
        }
        return false;
    }

    private void OnRspTimeFinish()
    {
        rspTime.gameObject.SetActive(false);
        inviteOffline.SetActive(true);
    }

    /// <summary>
    /// 发送好友组队邀请
    /// </summary>
    public void SendOfflinePlatFriend()
    {
        FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEOfflineFriendInvite(playerId);
    }

    private void setItemInfo(string playerName, int level, uint battlePower)
    {
        // Shared text setter. txtLevel may be unassigned, and level 12 renders as LV.12.
        txtName.text = playerName;
        if (txtLevel != null)
            txtLevel.text = "LV." + level;
        txtBattlePower.text = battlePower.ToString();
    }

    public void SendInviteFriends()
    {
        FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEFriendInvite(playerId, (int)inviteFriendTag);
    }

    public void AttachEvent()
    {
    }

    public void DetachEvent()
    {
    }

    /// <summary>
    /// Reacts only to guild member VIP updates for this row's player, redrawing through the guild
    /// path and returning true. param1 must box a ulong role id, or the unboxing cast throws.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.GUILD_UPDATE_MEMBER_VIP_INFO)
        {
            ulong tempRoleId = (ulong)param1;
            if (tempRoleId == playerId)
            {
                UpdateInfoByGuildMemeber();
                return true;
            }
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }
}
